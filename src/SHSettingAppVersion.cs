/*
 * Writes "v" followed by DDAplication.getAppVersion() into a label, using its own UILabel when
 * none is assigned.
 */
using UnityEngine;

public class SHSettingAppVersion : MonoBehaviour {
    public UILabel label;

	// Use this for initialization
	void Start () {
	    if (null == label) {
	        label = GetComponent<UILabel>();
        }
        if (null != label) {
            label.text = string.Format("v{0}", DDAplication.getAppVersion());
        }
	}
}
