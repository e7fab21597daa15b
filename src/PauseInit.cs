/*
 * Runs the pause dialog, forwarding any of its five buttons to a caller-supplied callback and
 * animating the dialog in. PausePop loads the Pause prefab, stores the callback and puts the
 * dialog at the front of SHDialogQueue. Start subscribes to each button's event and starts the
 * tweens; OnDestroy removes those subscriptions again.
 */
using UnityEngine;

public class PauseInit : MonoBehaviour
{
	public PauseDidCloseWithButton pauseCallback;


	public PauseButtonRestart restartButton;
	public PauseButtonHome homeButton;
	public PauseButtonSatge stageButton;
	public PauseButtonSet setButton;
	public PauseButtonResume resumeButton;


	public UISprite ButtonBgSprite;
	public Vector3 fromPos = new Vector3 (0f, +100f, 0f);
	public Vector3 toPos = new Vector3 (0f, -50f, 0f);
	public iTween.EaseType moveType = iTween.EaseType.easeOutBounce;

	public UIImageButton ReButton;
    public Vector3 fromScale = Vector3.zero;
    public Vector3 toScale = Vector3.one;
	public Vector3 toRotate = new Vector3 (0f, 0f, +1800f);
	public iTween.EaseType scaleType = iTween.EaseType.easeOutElastic;

	public float time = 1.5f;

	// Use this for initialization
	void Start ()
	{ 
        // All five button fields must be assigned in the prefab; a missing one throws here and
        // stops the rest of Start.
        restartButton.pauseEvent += PauseDidCloseWithButtonCallback;
        homeButton.pauseEvent += PauseDidCloseWithButtonCallback;
        stageButton.pauseEvent += PauseDidCloseWithButtonCallback;
        setButton.pauseEvent += PauseDidCloseWithButtonCallback;
        resumeButton.pauseEvent += PauseDidCloseWithButtonCallback; 

		if (ReButton != null) {
			ReButton.gameObject.transform.localScale = fromScale;

			// The button grows from fromScale to toScale while spinning 1800 degrees, five full
			// turns, over time seconds; ignoretimescale keeps both tweens running even when
			// Time.timeScale is 0.
			iTween.ScaleTo (ReButton.gameObject, iTween.Hash ("x", toScale.x, "y", toScale.y, "z", toScale.z,
				    "time", time, "ignoretimescale", true,
				    "easeType", scaleType));
			iTween.RotateTo (ReButton.gameObject, iTween.Hash ("rotation", toRotate, "ignoretimescale", true, "time", time));
		}
		if (ButtonBgSprite != null) {
			// The background drops from 100 units above its parent's origin to 50 below, bouncing
			// as it lands.
			ButtonBgSprite.gameObject.transform.localPosition = fromPos;
			iTween.MoveTo (ButtonBgSprite.gameObject, iTween.Hash ("position", toPos, "islocal", true, "time", time,
				    "ignoretimescale", true,
				    "easeType", moveType));
		}
	}

    void OnDestroy()
    {
        restartButton.pauseEvent -= PauseDidCloseWithButtonCallback;
        homeButton.pauseEvent -= PauseDidCloseWithButtonCallback;
        stageButton.pauseEvent -= PauseDidCloseWithButtonCallback;
        setButton.pauseEvent -= PauseDidCloseWithButtonCallback;
        resumeButton.pauseEvent -= PauseDidCloseWithButtonCallback; 
    }


	void PauseDidCloseWithButtonCallback (PauseButton button)
	{
        Debug.Log("truck PauseInit 3333");
        // Every button except Set closes the dialog through the queue; Set leaves it open while
        // the callback still runs.
        if (button != PauseButton.Set)
        {
            SHDialogQueue.SendDialogCloseNotification(gameObject);
        }

        if (pauseCallback != null)
        {
            pauseCallback(button);
        }
	}
    //暂停
    public static void PausePop(PauseDidCloseWithButton callBack)
    {
        GameObject dlg = Instantiate(Resources.Load("Prefabs/UI/Pause")) as GameObject;
        PauseInit pauseSceneInit = dlg.GetComponent<PauseInit>();
        // The callback is set right after instantiation, before this component's Start runs, so it
        // is in place before any click.
        pauseSceneInit.pauseCallback = callBack;

        SHDialogQueue.ShareQueue.InsertDialogToFront(dlg, 10);
    }
}
