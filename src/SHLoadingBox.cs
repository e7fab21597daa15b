/*
 * Shows one loading box prefab under the 2D UI anchor, slides its background up into view, and
 * offers a close button that is either visible from the start or revealed after a timeout.
 * ShowLoadingBox first destroys any existing box found by name, then instantiates, configures and
 * parents the new one. Start hides the background below its own height and wires the close button.
 * Update starts the slide-in once and counts time toward the timeout. A close click slides the
 * background out, raises cancelledEvent and destroys the object when the tween completes.
 */
using UnityEngine;

public class SHLoadingBox : MonoBehaviour
{
    public const string className = "SHLoadingBox";

    /// <summary>
    /// Seconds before the close button appears on a non-cancellable box; 0 means it never appears
    /// on its own.
    /// </summary>
    public float timeout = 0;
    public bool cancellable = false;
    public UIWidget wigetBg;
    public UILabel titleLabel;
    public UILabel contentLabel;
    public UIImageButton closeButton;

    public event SHLoadingBoxCancelled cancelledEvent;

    /// <summary>
    /// Time accumulated in Update toward timeout.
    /// </summary>
    private float pastSec = 0;
    /// <summary>
    /// Set when the slide-in tween starts, so Update starts it only once.
    /// </summary>
    private bool animating = false;

    public static void ShowLoadingBox(
		string title,
        string content,
        float timeout = 0,
        SHLoadingBoxCancelled callback = null,
        bool cancellable = false) {

        // Clearing the old box first keeps at most one box with the name className.
        DestoryLoadingBox();

		GameObject anchor = GameObject.Find("/UI Root (2D)/Camera/Anchor");
		Transform taget = (null != anchor) ? anchor.transform : null;

		// If the anchor path is not found, no box is created and the callback is never attached.
		if (null != taget){
	        GameObject loadingBox = Instantiate(Resources.Load("Prefabs/UI/LoadingBox")) as GameObject;
			Transform t = loadingBox.transform;
			// DestoryLoadingBox finds the box again through this name.
			loadingBox.name = className;

	        SHLoadingBox loadingBoxScript = loadingBox.GetComponent<SHLoadingBox>();
	        loadingBoxScript.timeout = timeout;
	        loadingBoxScript.cancellable = cancellable;
	        loadingBoxScript.titleLabel.text = title;
	        loadingBoxScript.contentLabel.text = content;
	        if (callback != null) {
	            loadingBoxScript.cancelledEvent += callback;
	        }
	        
			// Scale and position are reset after parenting, so the box sits at the anchor's origin
			// at unit scale.
			t.parent = taget;
			t.localScale = Vector3.one;
			t.localPosition = Vector3.zero;
		}
    }

    /// <summary>
    /// GameObject.Find looks only among active objects and returns the first match by name.
    /// </summary>
    public static void DestoryLoadingBox() {
        GameObject dstObj = GameObject.Find(className);
        if (null != dstObj) {
            Destroy(dstObj);
        }
    }

	private void Start ()
	{
        // The button is visible from the start only when the box is cancellable; otherwise Update
        // shows it after the timeout.
        closeButton.gameObject.SetActive(cancellable);
        SHLoadingBoxClose close = closeButton.GetComponent<SHLoadingBoxClose>();
        if (null != close) {
            close.callback += new SHMessageBoxDelegate(SHMessageBoxCallback);
        }
        if (null != wigetBg) {
            // Moves the background down by its own height, so a widget 200 high ends at y = -200
            // and Update's tween to y = 0 slides it up.
            Vector3 offset = wigetBg.transform.localPosition;
            offset.y = -wigetBg.height;
            wigetBg.transform.localPosition = offset;
        }
	}


    /// <summary>
    /// Slides the background back to -height over 0.6 s and destroys the box when that finishes.
    /// cancelledEvent fires at once, before the slide-out ends. Without wigetBg, this path does not
    /// destroy the object.
    /// </summary>
    void SHMessageBoxCallback(SHButton button) {
        if (null != wigetBg) {
            iTween.MoveTo(wigetBg.gameObject, iTween.Hash("y", -wigetBg.height, "islocal", true, "time", 0.6f, "easeType", "easeInBack", "oncompletetarget", gameObject, "oncomplete", "LoadingBoxDidDisappear"));
        }
        if (cancelledEvent != null) { 
            cancelledEvent();
        }
    }
    void LoadingBoxDidDisappear() {
        Destroy(gameObject);
    }

	// Update is called once per frame
	void Update () {
        if (null != wigetBg && !animating) {
            animating = true;
            iTween.MoveTo(wigetBg.gameObject, iTween.Hash("y", 0, "islocal", true, "time", 0.6f, "easeType", "easeOutBack"));
        }
        // Cancellable boxes already show the button, and a timeout of 0 turns the countdown off,
        // so neither needs timing.
        if (cancellable || timeout == 0) {
            return;
        }
        pastSec += Time.deltaTime;
        // With a timeout of 5, the button appears once 5 s have accumulated.
        if (pastSec >= timeout) {
            closeButton.gameObject.SetActive(true);
        }
    }

}
