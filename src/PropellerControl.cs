/*
 * Spins this object about rotateAxis, easing toward a low speed when the helicopter has all wheels
 * down and toward a high speed otherwise. Crossing the midpoint, 2525 with the defaults, turns the
 * blur object on when speeding up and off when slowing down.
 */
using UnityEngine;

public class PropellerControl : MonoBehaviour {

	public HelicopterControl heli;

	public GameObject propeller;
	public GameObject blur;
	public Vector3 rotateAxis;
	public float lowRotatingSpeed = 1000.0f;
	public float highRotatingSpeed = 4050.0f;
	public float middleRotatingSpeed;
	private float currentRotatingSpeed;
	private PropellerState propellerState;
	
	void Start()
	{
		blur.SetActive(false);
		middleRotatingSpeed = (lowRotatingSpeed + highRotatingSpeed) * 0.5f;
	}
	
	void LateUpdate ()
	{
		float settedRotatingSpeed = heli.isGrounded ? lowRotatingSpeed : highRotatingSpeed;
		// Closes 5% of the gap per frame; the speed is in degrees per second and is scaled by
		// deltaTime below.
		currentRotatingSpeed = Mathf.Lerp(currentRotatingSpeed, settedRotatingSpeed, 0.05f);
		
		transform.Rotate(currentRotatingSpeed * rotateAxis * Time.deltaTime);

		PropellerState oldState = propellerState;
		if (currentRotatingSpeed < middleRotatingSpeed)
		{
			propellerState = PropellerState.Low;
		}
		else
		{
			propellerState = PropellerState.High;
		}
		if (oldState == PropellerState.Low && propellerState == PropellerState.High)
		{
			blur.SetActive(true);
		}
		if (oldState == PropellerState.High && propellerState == PropellerState.Low)
		{
			blur.SetActive(false);
		}
	}
}
