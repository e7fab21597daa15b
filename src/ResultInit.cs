/*
 * Shows the level result dialog and plays the star award. ResultPop instantiates the Result prefab
 * and copies outcome, star count, time and callback into private fields before Start runs. Start
 * hides the three gold stars, listens to four buttons, and sets the title and time text for a win
 * or a loss, with the best time read for the current stage and level. On a win the stars arrive as
 * a chain of iTween completion callbacks: each step plays the previous star's sound and animates
 * the next star only while StarNum is larger. Any button closes the dialog, then reports to the
 * caller.
 */
using UnityEngine;

public class ResultInit : MonoBehaviour {

    public ResultDidCloseWithButton resultCallBack;
    public ResultButtonNext nextButton;
    public ResultButtonHome homeButton;
    public ResultButtonStage stageButton;
    public ResultButtonRestart restartButton;

    ResultType resultType;
    bool IsWin;
    int StarNum = 0;
    float LevelTime;

    public TweenAlpha star1, star2, star3;

    public UISprite TitleSprite;
    public UISprite GoldStar1Sprite;
    public UISprite GoldStar2Sprite;
    public UISprite GoldStar3Sprite;


    public UILabel TimeLable;
    public UILabel BestTimeLable;
    public AudioClip fx_star1;
    public AudioClip fx_star2;
    public AudioClip fx_star3;
    /// <summary>
    /// Stars start four times their size and shrink to normal over time seconds with scaleType.
    /// </summary>
    Vector3 fromScale = 4.0f * Vector3.one;
    Vector3 toScale = Vector3.one;
	public float delay = 1.2f;
    iTween.EaseType scaleType = iTween.EaseType.easeInCubic;
    float time = 0.4f;

	void Start () {

        this.GoldStar1Sprite.enabled = false;
        this.GoldStar2Sprite.enabled = false;
        this.GoldStar3Sprite.enabled = false;

        nextButton.resultEvent += new ResultDidCloseWithButton(ResultDidCloseWithButtonCallBack);
        homeButton.resultEvent += new ResultDidCloseWithButton(ResultDidCloseWithButtonCallBack);
        stageButton.resultEvent += new ResultDidCloseWithButton(ResultDidCloseWithButtonCallBack);
        restartButton.resultEvent += new ResultDidCloseWithButton(ResultDidCloseWithButtonCallBack);

        Debug.Log("IsWin = "+ IsWin);
        Debug.Log("StarNum = " + StarNum);
        Debug.Log("LevelTime = " + LevelTime);
        Debug.Log("resultType = " + resultType);
        if (IsWin) {
			TitleSprite.spriteName = "ywin";


            // Invoke counts scaled time, so a paused game holds the stars back; CancelInvoke keeps
            // a single pending start.
            if (delay > 0.0f) {
                CancelInvoke("GoldStar1Process");
                Invoke("GoldStar1Process", delay);
            } else {
                GoldStar1Process();            
            }


			TimeLable.text = "TIME : " + SHUtility.GetTimeStr(LevelTime);
		} else {
			TitleSprite.spriteName = "ylose";
            
            // Other result types keep the text the prefab already has.
            if (resultType == ResultType.TimeUp) {
                TimeLable.text =  "TIME'S UP";
            } else if (resultType == ResultType.Crash) {
                TimeLable.text = "CRASH";
            }

		}
        // This local hides the time field only inside Start.
        float time = SHUtility.getLevelTime(SHDataShare.Instance.stageIndex, SHDataShare.Instance.levelIndex);

        BestTimeLable.text = "BEST TIME :"+ SHUtility.GetTimeStr(time);
		
	}


    /// <summary>
    /// Example with StarNum 2: star 1 shrinks in, GoldStar2Process plays fx_star1 and shrinks in
    /// star 2, GoldStar3Process plays fx_star2 and stops, so fx_star3 never plays. With StarNum 0
    /// nothing is shown or played.
    /// </summary>
    void GoldStar1Process() {
       
        if (StarNum > 0) {
            this.GoldStar1Sprite.gameObject.transform.localScale = this.fromScale;

            // When the scale ends, oncomplete calls GoldStar2Process on this dialog's object;
            // ignoretimescale lets it run while paused.
            iTween.ScaleTo(GoldStar1Sprite.gameObject, iTween.Hash(
                                                            "scale", this.toScale,
                                                                "time", this.time,
                                                                "easeType", this.scaleType,
                                                                "oncomplete", "GoldStar2Process",
                                                                "ignoretimescale", true,
                                                                "oncompletetarget", gameObject));

            // Enabling the TweenAlpha starts its fade as the sprite appears.
            this.star1.enabled = true;
            this.GoldStar1Sprite.enabled = true;
        }


    }

    void GoldStar2Process() {
        // Star 1's sound plays once its animation ends, even when StarNum is 1 and the chain stops
        // here.
        NGUITools.PlaySound(fx_star1);

        if (StarNum > 1) {
            Debug.Log("ssususu");
            this.GoldStar2Sprite.gameObject.transform.localScale = this.fromScale;
            
            iTween.ScaleTo(GoldStar2Sprite.gameObject, iTween.Hash(
                                                            "scale", this.toScale,
                                                            "time", this.time,
                                                            "easeType", this.scaleType,
                                                            "oncomplete", "GoldStar3Process",
                                                            "ignoretimescale", true,
                                                            "oncompletetarget", gameObject));
            
            this.star2.enabled = true;

            this.GoldStar2Sprite.enabled = true;

        }
        
    }

    void GoldStar3Process() {
        // Star 2's sound plays once its animation ends, even when no third star follows.
        NGUITools.PlaySound(fx_star2);

        if (StarNum > 2) {
            this.GoldStar3Sprite.gameObject.transform.localScale = this.fromScale;
            
            iTween.ScaleTo(GoldStar3Sprite.gameObject, iTween.Hash(
                                                          "scale", this.toScale,
                                                            "time", this.time,
                                                            "ignoretimescale", true,
                                                          "easeType", this.scaleType,
                                                          "oncomplete", "PlayStarSound",
                                                          "oncompletetarget", gameObject));
            this.star3.enabled = true;

            this.GoldStar3Sprite.enabled = true;

        }
        
    }

    /// <summary>
    /// Reached only after all three stars have landed.
    /// </summary>
    void PlayStarSound() {
        NGUITools.PlaySound(fx_star3);
    }
    void OnDestroy() {
        nextButton.resultEvent -= new ResultDidCloseWithButton(ResultDidCloseWithButtonCallBack);
        homeButton.resultEvent -= new ResultDidCloseWithButton(ResultDidCloseWithButtonCallBack);
        stageButton.resultEvent -= new ResultDidCloseWithButton(ResultDidCloseWithButtonCallBack);
        restartButton.resultEvent -= new ResultDidCloseWithButton(ResultDidCloseWithButtonCallBack);
    }

    /// <summary>
    /// Closes the dialog first, then passes the button on.
    /// </summary>
    private void ResultDidCloseWithButtonCallBack(ResultButton button) {
        SHDialogQueue.SendDialogCloseNotification(this.gameObject);

        if (resultCallBack != null) {
            resultCallBack(button);
        }
    }



    public static void ResultPop(ResultType resultType,bool isLevelWin, int levelStarNum, float levelUseTime, ResultDidCloseWithButton callBack) {
        GameObject ResultObject = Instantiate(Resources.Load("Prefabs/UI/Result")) as GameObject;
        ResultInit init = ResultObject.GetComponent<ResultInit>();
        init.resultCallBack = callBack;
        init.resultType = resultType;
        init.IsWin = isLevelWin;
        init.StarNum = levelStarNum;
        init.LevelTime = levelUseTime;
        SHMessageBox.ShareQueue.InsertDialogToFront(ResultObject, 100);
    }
}
