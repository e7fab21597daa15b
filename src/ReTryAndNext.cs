/*
 * Shows the retry dialog with its two buttons sliding in. RetryAndNextPop sets the caller's
 * callback and whether the next level is open before Start runs; Start then places Retry at
 * fromPos1 and Next at fromPos2 and tweens them to toPos1 and toPos2. When the next level is
 * closed the Next script is destroyed instead, so that button neither moves nor reports clicks.
 * Either button closes the dialog and then reports which one was pressed.
 */
using UnityEngine;

public class ReTryAndNext : MonoBehaviour {

    public RetryDidCloseWithButton RetryCallBack;

    public RetryButtonRetry RetryButton;
    public RetryButtonNext NextButton;


    /// <summary>
    /// Local positions: Retry comes in from the left, Next from the right and 40 units lower.
    /// </summary>
    public Vector3 fromPos1 = new Vector3(-780, 0, 0);

    public Vector3 toPos1 = new Vector3(-180, 0, 0);

    public Vector3 fromPos2 = new Vector3(780, -40, 0);
    public Vector3 toPos2 = new Vector3(180, -40, 0);

    bool isNextOpen = true;

    public float time = 1.5f;
    
    public iTween.EaseType moveType = iTween.EaseType.easeOutBounce;

    void Start() {
        RetryButton.resultEvent += new RetryDidCloseWithButton(RetryDidCloseWithButtonnCallBack);
        NextButton.resultEvent += new RetryDidCloseWithButton(RetryDidCloseWithButtonnCallBack);

        if (RetryButton != null) {
            RetryButton.gameObject.transform.localPosition = this.fromPos1;

            // ignoretimescale keeps the slide running while the game is paused.
            iTween.MoveTo(RetryButton.gameObject, iTween.Hash(
                "position", toPos1,
                "islocal", true,
                "time", time,
                "ignoretimescale", true,
                            "easeType", moveType));
        }

        if (NextButton != null) {
            NextButton.gameObject.transform.localPosition = this.fromPos2;
            if (isNextOpen) {

                iTween.MoveTo(NextButton.gameObject, iTween.Hash(
                                                        "position", toPos2,
                                                        "islocal", true, 
                                                        "time", time,
                                                             "ignoretimescale", true,
                                                        "easeType", moveType));

            } else {
                Debug.Log("uuuuuuuu");
                // Destroy removes only the RetryButtonNext component; its GameObject stays at
                // fromPos2.
                Destroy(NextButton);
            }
        }
    }

    void OnDestroy() {
        RetryButton.resultEvent -= new RetryDidCloseWithButton(RetryDidCloseWithButtonnCallBack);
        NextButton.resultEvent -= new RetryDidCloseWithButton(RetryDidCloseWithButtonnCallBack);
    }

    private void RetryDidCloseWithButtonnCallBack(RetryButton button) {
        // The dialog is closed before the caller hears which button was pressed.
        SHDialogQueue.SendDialogCloseNotification(this.gameObject);

        if (RetryCallBack != null) {
            RetryCallBack(button);
        }
    }


    public static void RetryAndNextPop(bool isOpenNextlevel, RetryDidCloseWithButton callBack) {
        GameObject ResultObject = Instantiate(Resources.Load("Prefabs/UI/Retry")) as GameObject;
        ReTryAndNext init = ResultObject.GetComponent<ReTryAndNext>();
        init.RetryCallBack = callBack;
        init.isNextOpen = isOpenNextlevel;
        SHDialogQueue.ShareQueue.InsertDialogToFront(ResultObject, 100);
    }
}
