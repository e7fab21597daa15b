/*
 * Places the main camera each frame by copying one of two anchor transforms, which FixedUpdate
 * moves around the helicopter. Touch drags arrive in deltaPos and are used once per physics step.
 * They always turn the first-person anchor, and while a touch is held they orbit the follow
 * anchor. Otherwise the follow anchor tilts with the helicopter's pitch and roll. LateUpdate then
 * picks the anchor for the chosen view mode.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {
	
	[HideInInspector]
	public Vector2 deltaPos = Vector2.zero;
	[HideInInspector]
	public Vector3 eulerAngles = Vector3.zero;
	
	public CameraPositionType currentCameraPosType = CameraPositionType.ThirdPersonFollowCamera;
	
	const float freeCameraMinAngle = 5;
	const float freeCameraMaxAngle = 85;
	
	[HideInInspector]
	public Transform plane
	;
	[HideInInspector]
	HelicopterControl planeControl;
	[HideInInspector]
	public Transform firstPersonCameraPos;
	[HideInInspector]
	public Transform thirdPersonFollowCameraPos;
	
	float distance = 1.0f;
	/// <summary>
	/// Follow-camera pitch targets in degrees. Drop is used at full positive pitch, rise at full
	/// negative pitch and steady midway; steady is also the starting pitch.
	/// </summary>
	float freeCameraDropAngle = 5.0f;
	float freeCameraSteadyAngle = 15.0f;
	float freeCameraRiseAngle = 25.0f;
	
	Vector3 rotationVector = Vector3.zero;
	Vector3 currentRotationVector = Vector3.zero;
	Vector3 currentUpwardsVector = Vector3.up;
	
	[HideInInspector]
	public bool hasFreeTouch;
	
	void Start ()
	{
		plane = GameObject.FindGameObjectWithTag ("CurrentHelicopter").transform;
		planeControl = plane.GetComponent<HelicopterControl> ();
		distance = planeControl.cameraDistance;
		firstPersonCameraPos = GameObject.FindGameObjectWithTag ("FirstPersonCamera").transform;
		thirdPersonFollowCameraPos = GameObject.FindGameObjectWithTag ("ThirdPersonFollowCamera").transform;
		
		rotationVector.x = freeCameraSteadyAngle;
		currentRotationVector = rotationVector;
		
		// Running one physics step and one late update here puts the camera on its anchor before
		// the first rendered frame.
		FixedUpdate ();
		LateUpdate ();
	}
	
	void FixedUpdate ()
	{
		if (plane != null) {
			float rotationSum = 360;
			// deltaPos is a fraction of screen width, so a drag across the whole screen adds 360
			// degrees. Vertical drag pitches and horizontal drag yaws.
			eulerAngles.x += rotationSum * -deltaPos.y;
			eulerAngles.y += rotationSum * deltaPos.x;
			
			float yMax = 60.0f;
			float xMax = 15.0f;
			eulerAngles.x = Mathf.Clamp (eulerAngles.x, -xMax, xMax);
			eulerAngles.y = Mathf.Clamp (eulerAngles.y, -yMax, yMax);
			Quaternion rotation = Quaternion.Euler (eulerAngles);
			firstPersonCameraPos.localRotation = Quaternion.Lerp (firstPersonCameraPos.localRotation, rotation, 0.2f);
		}
		
		if (plane != null) {
			if (hasFreeTouch) {
				float rotationSum = 540;
				rotationVector.x += rotationSum * -deltaPos.y;
				rotationVector.y += rotationSum * deltaPos.x;
				
				rotationVector.x = Mathf.Clamp (rotationVector.x, freeCameraMinAngle, freeCameraMaxAngle);
			} else {
				float rx = plane.eulerAngles.x;
				// eulerAngles reads 0 to 360; folding it to -180..180 makes 355 read as -5, so the
				// mapping below is symmetric.
				while (rx > 180) {
					rx -= 360;
				}
				while (rx < -180) {
					rx += 360;
				}
				// At rx = -rxMax the fraction is 0 and the target is 25. At rx = 0 it is 0.5,
				// giving 15, and at rx = rxMax it is 1, giving 5. Mathf.Lerp clamps anything
				// beyond.
				rotationVector.x = Mathf.Lerp (freeCameraRiseAngle, freeCameraDropAngle, (rx + planeControl.rxMax) / planeControl.rxMax / 2.0f);
				
				float rz = plane.eulerAngles.z;
				while (rz > 180) {
					rz -= 360;
				}
				while (rz < -180) {
					rz += 360;
				}
				rotationVector.y = Mathf.Lerp (-5, 5, (rz + planeControl.rzMax) / planeControl.rzMax / 2.0f);
			}
			
			float lerpSpeed = hasFreeTouch ? 0.2f : 0.1f;
			currentRotationVector.x = Mathf.LerpAngle (currentRotationVector.x, rotationVector.x, lerpSpeed);
			currentRotationVector.y = Mathf.LerpAngle (currentRotationVector.y, rotationVector.y, lerpSpeed);
			Quaternion rotation = Quaternion.Euler (currentRotationVector);
			
			Vector3 newPosition = plane.position;
			// The offset is built in the helicopter's local frame, so the anchor stays behind it
			// as it turns.
			newPosition -= plane.TransformDirection (rotation * (Vector3.forward * distance));
			thirdPersonFollowCameraPos.position = newPosition;
			
			Vector3 upwards = plane.TransformDirection (Vector3.up);
			currentUpwardsVector = Vector3.Lerp (currentUpwardsVector, upwards, 0.025f);
			thirdPersonFollowCameraPos.LookAt (plane, currentUpwardsVector);
		}
		
		// Cleared because drag events overwrite deltaPos rather than add to it; without this, one
		// drag would keep rotating every step.
		deltaPos = Vector2.zero;
	}
	
	void LateUpdate ()
	{	
		// plane is null after the helicopter has crashed and been destroyed, which forces the free
		// view.
		if (plane == null) {
			currentCameraPosType = CameraPositionType.ThirdPersonFreeCamera;
		}
		
		Transform cameraPos = null;
		switch (currentCameraPosType) {
		case CameraPositionType.FirstPersonCamera:
			cameraPos = firstPersonCameraPos;
			break;
		case CameraPositionType.ThirdPersonFollowCamera:
			cameraPos = thirdPersonFollowCameraPos;
			break;
		// Both third-person modes copy the same anchor.
		case CameraPositionType.ThirdPersonFreeCamera:
			cameraPos = thirdPersonFollowCameraPos;
			break;
		}
		
		transform.position = cameraPos.position;
		transform.rotation = cameraPos.rotation;
	}
}
