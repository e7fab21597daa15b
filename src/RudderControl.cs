/*
 * Turns a control surface from the plane's joystick x or y, picked by controlAxis, by up to
 * maxRudderAngle degrees about rotateAxis.
 */
using UnityEngine;

public class RudderControl : MonoBehaviour {

	public PlaneControl plane;
	public float maxRudderAngle = 20.0f;

	public Vector3 rotateAxis;
	public ControlAxis controlAxis;

	private Quaternion originRotation;
	
	private float currentRudderAngle;
	
	void Start()
	{
		originRotation = transform.localRotation;
	}

	void LateUpdate()
	{
		float joystickValue = 0.0f;
		if (controlAxis == ControlAxis.Horizontal)
		{
			joystickValue = plane.joystick.x;
		}
		else if (controlAxis == ControlAxis.Vertical)
		{
			joystickValue = plane.joystick.y;
		}

		float settedRudderAngle = joystickValue * maxRudderAngle;
		// Eases 5% of the gap per frame and rotates relative to the starting local rotation, so
		// the rest pose is kept.
		currentRudderAngle = Mathf.Lerp(currentRudderAngle, settedRudderAngle, 0.05f);

		transform.localRotation = originRotation * Quaternion.Euler(currentRudderAngle * rotateAxis);
	}

}
