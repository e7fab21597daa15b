/*
 * Reports ResultButton.Restart to resultEvent on click; with no subscriber the click does nothing.
 */
using UnityEngine;

public class ResultButtonRestart : MonoBehaviour {
    public event ResultDidCloseWithButton resultEvent;
    void OnClick() {
        if (this.resultEvent != null) {
            Debug.Log(">>>>>ResultButtonRestart");
            this.resultEvent(ResultButton.Restart);
        }
    }

}
