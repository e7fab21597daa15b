/*
 * Sets the main camera's view mode from which of three buttons, told apart by GameObject name, was
 * clicked.
 */
using UnityEngine;

public class ChangeCamera : MonoBehaviour
{
	CameraControl cameraControl;
	
	void Start ()
	{
		cameraControl = Camera.main.GetComponent<CameraControl> ();
	}
	
	void OnClick ()
	{
		// Any other name leaves the mode unchanged.
		if (name == "ButtonC1") {
			cameraControl.currentCameraPosType = CameraPositionType.FirstPersonCamera;
		} else if (name == "ButtonC2") {
			cameraControl.currentCameraPosType = CameraPositionType.ThirdPersonFollowCamera;
		} else if (name == "ButtonC3") {
			cameraControl.currentCameraPosType = CameraPositionType.ThirdPersonFreeCamera;
		}
	}
}
