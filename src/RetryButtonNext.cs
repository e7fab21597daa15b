/*
 * Reports RetryButton.Next to resultEvent on click; without a subscriber nothing happens.
 */
using UnityEngine;

public class RetryButtonNext : MonoBehaviour {

    public event RetryDidCloseWithButton resultEvent;
    void OnClick() {
        if (this.resultEvent != null) {
            Debug.Log(">>>>>RetryButtonNext");
            this.resultEvent(RetryButton.Next);
        }
    }
}
