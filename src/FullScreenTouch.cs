/*
 * Feeds full-screen drags to CameraControl as screen-width fractions, and a held press turns on
 * the free orbit.
 */
using UnityEngine;

public class FullScreenTouch : MonoBehaviour
{
	CameraControl cameraControl;
	
	float inverse;
	
	void Start ()
	{
		cameraControl = Camera.main.GetComponent<CameraControl> ();
		inverse = 1.0f / Screen.width;
	}
	
	void OnDrag (Vector2 delta)
	{
		cameraControl.deltaPos = delta * inverse;
	}
	
	void OnPress (bool isDown)
	{
		if (isDown) {
			cameraControl.hasFreeTouch = true;
		} else {
			// Releasing re-centres the first-person view.
			cameraControl.eulerAngles = Vector3.zero;
			cameraControl.hasFreeTouch = false;
		}
	}
}
