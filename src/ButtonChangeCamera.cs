/*
 * Each click toggles the main camera's CameraControl between third-person follow and first-person
 * views; any other mode also switches to third-person follow.
 */
using UnityEngine;

public class ButtonChangeCamera : MonoBehaviour{
	CameraControl cameraControl;
	void Start()
	{
		cameraControl=Camera.main.GetComponent<CameraControl>();
	}
	void OnClick()
	{
		if(cameraControl.currentCameraPosType==CameraPositionType.ThirdPersonFollowCamera){
			cameraControl.currentCameraPosType=CameraPositionType.FirstPersonCamera;
		}else{
			cameraControl.currentCameraPosType=CameraPositionType.ThirdPersonFollowCamera;
		}
	}
}
