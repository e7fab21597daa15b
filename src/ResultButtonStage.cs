/*
 * Reports ResultButton.Stage to resultEvent on click; with no subscriber the click does nothing.
 */
using UnityEngine;

public class ResultButtonStage : MonoBehaviour {
    public event ResultDidCloseWithButton resultEvent;
    void OnClick() {
        if (this.resultEvent != null) {
            Debug.Log(">>>>>ResultButtonStage");
            this.resultEvent(ResultButton.Stage);
        }
    }
}
