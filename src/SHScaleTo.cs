/*
 * Scales its object from `from` to `to` with iTween. With runOnlyOnce it plays once in the first
 * LateUpdate, ignoring time scale, and then removes itself. Otherwise it replays every time the
 * object is enabled.
 */
using UnityEngine;

public class SHScaleTo : MonoBehaviour {
	public float duration = 1.2f;
	public bool runOnlyOnce = true;
	public Vector3 from = Vector3.zero;
	public Vector3 to = Vector3.one;
	public iTween.EaseType type = iTween.EaseType.easeOutElastic;

	void LateUpdate(){
		if (runOnlyOnce){
			// Resetting the scale first makes the tween start from `from`.
			transform.localScale = from;
			iTween.ScaleTo(this.gameObject, iTween.Hash("x", to.x, "y", to.y, "z", to.z, "time", duration, "easeType", type, "ignoretimescale", true));
			Destroy(this);
		}
		
	}
	
	void OnEnable(){
		if (!runOnlyOnce){
			transform.localScale = from;
			iTween.ScaleTo(gameObject, iTween.Hash("x", to.x, "y", to.y, "z", to.z, "time", duration, "easeType", type));
		}
	}
}
