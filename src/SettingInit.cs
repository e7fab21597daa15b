/*
 * Loads the settings dialog prefab, gives it the caller's callback and puts it at the front of the
 * dialog queue. Start subscribes to the close button's event, every press is passed to the
 * callback, and a Close press also sends a dialog-close notification.
 */
using UnityEngine;
using LitJson;

public class SettingInit : MonoBehaviour {

	public SettingDidCloseWithButton settingCallback;

	public SettingButtonClose closeButton;

	// Use this for initialization
	void Start () {
		if(null != closeButton){
			Debug.Log ("SettingPop 1111");
			closeButton.settingEvent += SettingDidCloseWithButtonCallback;
		}
	}

	void OnDestroy(){
		if(null != closeButton){
			// Unsubscribing stops the button's event from keeping a reference to this component
			// after it is destroyed.
			closeButton.settingEvent -= SettingDidCloseWithButtonCallback;
		}
	}
	
	private void SettingDidCloseWithButtonCallback (SettingButton button) {
		
		Debug.Log ("SettingPop 3333");

		if(SettingButton.Close == button) {
			SHDialogQueue.SendDialogCloseNotification (this.gameObject);
		}
		
		if(null != settingCallback){
			settingCallback(button);
		}
	}	

	public static void SettingPop(SettingDidCloseWithButton callBack) {

		Debug.Log ("SettingPop 2222");
		
		GameObject obj = Instantiate( Resources.Load( "Prefabs/UI/Setting" ) ) as GameObject;
		SettingInit settingPop = obj.GetComponent<SettingInit>();
		settingPop.settingCallback = callBack;
		
		SHMessageBox.ShareQueue.InsertDialogToFront(obj, 100);
	}
}
