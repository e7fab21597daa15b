/*
 * Runs the plane selection dialog. PlaneScenePop instantiates the SelectPlane prefab, hands it the
 * caller's callback and the in-game flag, and puts it at the front of the dialog queue. Start
 * listens to the close, drive and restore buttons and hides the drive button in game; each press
 * is forwarded to the caller, and only Close also asks the queue to close the dialog.
 */
using UnityEngine;

public class PlaneSceneInit : MonoBehaviour {

    public PlaneDidCloseWithButton planeCloseCallback;
    public PlaneButtonClose closeButton;
    public PlaneButtonDrive driveButton;
    public PlaneButtonRestore restoreButton;
    public UISprite DriveButtonS;
    bool InGame = false;
    public SHADControl adControl;
    void Awake()
    {
        // Outside the Lobby level the ad is moved to the bottom right.
        if (Application.loadedLevelName != "Lobby")
        {
            adControl.layout = ADLayout.bottomRight;
        }
    }
	// Use this for initialization
	void Start () {
        closeButton.planeSceneEvent += new PlaneDidCloseWithButton(PlaneDidCloseWithButtonCallback);
        driveButton.planeSceneEvent += new PlaneDidCloseWithButton(PlaneDidCloseWithButtonCallback);
        restoreButton.planeSceneEvent += new PlaneDidCloseWithButton(PlaneDidCloseWithButtonCallback);

        if (InGame) {
            DriveButtonS.alpha = 0.0f;
            DriveButtonS.gameObject.SetActive(false);
        
        }

	}

    void OnDestroy() {
        closeButton.planeSceneEvent -= new PlaneDidCloseWithButton(PlaneDidCloseWithButtonCallback);
        driveButton.planeSceneEvent -= new PlaneDidCloseWithButton(PlaneDidCloseWithButtonCallback);
        restoreButton.planeSceneEvent -= new PlaneDidCloseWithButton(PlaneDidCloseWithButtonCallback);
    }

    void PlaneDidCloseWithButtonCallback(PlaneButton button) {
        if (button == PlaneButton.Close) {
            SHDialogQueue.SendDialogCloseNotification(gameObject);
        }
        if (planeCloseCallback != null) {
            Debug.Log("PlaneDidCloseWithButtonCallback   planeCloseCallback");
            planeCloseCallback(button);
        }
    }


    public static void PlaneScenePop(PlaneDidCloseWithButton callBack, bool isInGame) {
        GameObject PlaneScene = Instantiate(Resources.Load("Prefabs/UI/SelectPlane")) as GameObject;
        PlaneSceneInit init = PlaneScene.GetComponent<PlaneSceneInit>();
        init.planeCloseCallback = callBack;
        // Awake has already run inside Instantiate but Start has not, so Start sees this flag.
        init.InGame = isInGame;
        SHDialogQueue.ShareQueue.InsertDialogToFront(PlaneScene, 10);
    }
}
