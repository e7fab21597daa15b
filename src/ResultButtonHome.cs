/*
 * Reports ResultButton.Home to resultEvent on click; with no subscriber the click does nothing.
 */
using UnityEngine;

public class ResultButtonHome : MonoBehaviour {
    public event ResultDidCloseWithButton resultEvent;
    void OnClick() {
        if (this.resultEvent != null) {
            Debug.Log(">>>>>ResultButtonHome");
            this.resultEvent(ResultButton.Home);
        }
    }

}
