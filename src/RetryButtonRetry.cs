/*
 * Reports RetryButton.Retry to resultEvent on click; without a subscriber nothing happens.
 */
using UnityEngine;

public class RetryButtonRetry : MonoBehaviour {
    public event RetryDidCloseWithButton resultEvent;
    void OnClick() {
        if (this.resultEvent != null) {
            Debug.Log(">>>>>RetryButtonRetry");
            this.resultEvent(RetryButton.Retry);
        }
    }

}
