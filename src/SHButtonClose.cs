/*
 * Closes the dialog panel holding this button: after delay seconds it reports buttonType to the
 * callback, then sends the panel to the dialog queue's close notification. A second click within
 * the delay restarts the wait, and a component disabled by then sends nothing.
 */
using UnityEngine;

public class SHButtonClose : MonoBehaviour {
    public UIPanel panel;
    public SHMessageBoxDelegate callback;

    public float delay = 0.2f;
    public SHButton buttonType = SHButton.Close;

    void Start() {
        if (panel == null) {
            panel = NGUITools.FindInParents<UIPanel>(this.gameObject);
        }
    }

    void OnClick() {
        if (this.delay > 0) {
            this.CancelInvoke("DelayClose");
            this.Invoke("DelayClose", this.delay);
        } else {
            this.DelayClose();
        }
    }

    void DelayClose() {

        if (!this.enabled) {
            return;
        }
        if (null != this.callback) {
            this.callback(buttonType);
        }
        SHDialogQueue.SendDialogCloseNotification(this.panel.gameObject);
    }
}
