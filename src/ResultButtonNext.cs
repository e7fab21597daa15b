using UnityEngine;

/// <summary>
/// Reports Next after a delay so the click feedback can play first.
/// </summary>
public class ResultButtonNext : MonoBehaviour {

    public float delay = 0.8f;
    public event ResultDidCloseWithButton resultEvent;
    void OnClick() {
        // Invoke runs on scaled time, so a paused game (timeScale 0) reports at once.
        if (delay > 0.0f && Time.timeScale > 0.0f) {
            // Repeated taps during the delay do not queue a second report.
            if (IsInvoking("DelayClose") == false) {
                Invoke("DelayClose", delay);
            }
        } else {
            DelayClose();
        }
    }

    void DelayClose() {
        if (this.resultEvent != null) {
            Debug.Log(">>>>>ResultButtonNext");
            this.resultEvent(ResultButton.Next);
        }
    }
}
