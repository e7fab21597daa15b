/*
 * Flies a rigidbody helicopter from two tagged on-screen joysticks, applying every force as an
 * acceleration. Each physics step CalcLiftForce turns right-stick y into a target lift, and
 * currentLiftForce eases toward it. Left-stick tilt and right-stick yaw act unless all four wheels
 * are down. Body tilt becomes horizontal thrust only when no wheel touches. Linear drag caps
 * speed, and the trigger and collision callbacks keep the landing-zone count and the crash flag.
 */
using UnityEngine;

/// <summary>
/// Steers a helicopter from two on-screen joysticks: the left one tilts the body, the right one
/// sets lift (y) and yaw (x); all forces are applied as accelerations, so mass plays no part.
/// </summary>
public class HelicopterControl : MonoBehaviour {

	public float posY;

	[HideInInspector]
	public float stableLiftForce;
	[HideInInspector]
	public float settedLiftForce;
	[HideInInspector]
	public float currentLiftForce;
	private float partGravityForce;
	private float fullGravityForce;
	private float minRealLiftForce;
	private float maxRealLiftForce;


	public bool isOnLandPosition
	{
		get { return contactNum > 0; }
	}

	public float cameraDistance = 14.0f;

	public WheelCollider wheelFL;
	public WheelCollider wheelFR;
	public WheelCollider wheelBL;
	public WheelCollider wheelBR;


	[HideInInspector]
	public Joystick leftJoystick;
	[HideInInspector]
	public Joystick rightJoystick;

	[HideInInspector]
	public bool isGrounded = true;
	[HideInInspector]
	public bool hasGrounded = true;
	public float maxLiftForce = 2.0f;
	public float maxMoveForce = 100.0f;
	public float maxVerticalSpeed = 5.0f;
	public float maxHorizontalSpeed = 40.0f;
	private float verticalResistanceFactor = 1.0f;
	private float horizontalResistanceFactor = 1.0f;

	[HideInInspector]
	public float suitableSpeed;


	[HideInInspector]
	public float rzMax = 20.0f;
	[HideInInspector]
	public float rxMax = 20.0f;

	[HideInInspector]
	public bool isCrashed = false;
	private int contactNum = 0;
	
	void Start ()
	{
		rigidbody.centerOfMass = Vector3.zero;
		
		leftJoystick = GameObject.FindGameObjectWithTag("LeftJoystick").GetComponent<Joystick>();
		rightJoystick = GameObject.FindGameObjectWithTag("RightJoystick").GetComponent<Joystick>();

		// Lift bounds in m/s²: the grounded base is half gravity and the airborne base is full
		// gravity. With gravity 9.81 and maxLiftForce 2, the span is 4.905 to 11.81, which Update
		// uses to normalize engine pitch.
		partGravityForce = -Physics.gravity.y * 0.5f;
		fullGravityForce = -Physics.gravity.y;
		minRealLiftForce = partGravityForce;
		maxRealLiftForce = fullGravityForce + maxLiftForce;
		
		CalcLiftForce();
		currentLiftForce = settedLiftForce;
		
		// Drag equals the peak control force at the speed limit: 2/5 = 0.4 cancels a net lift of 2
		// at 5 m/s, and 100/40 = 2.5 caps full thrust at 40 m/s.
		verticalResistanceFactor = maxLiftForce / maxVerticalSpeed;
		horizontalResistanceFactor = maxMoveForce / maxHorizontalSpeed;

		suitableSpeed = Mathf.Sqrt(maxVerticalSpeed * maxVerticalSpeed + maxHorizontalSpeed * maxHorizontalSpeed) * 0.3f;
		
		audio.Play();
	}

	void Update ()
	{
		audio.pitch = Mathf.Lerp(1.0f, 1.2f, (currentLiftForce - minRealLiftForce) / (maxRealLiftForce - minRealLiftForce));
	}
	
	void FixedUpdate ()
	{
		isGrounded = wheelFL.isGrounded && wheelFR.isGrounded && wheelBL.isGrounded && wheelBR.isGrounded;
		hasGrounded = wheelFL.isGrounded || wheelFR.isGrounded || wheelBL.isGrounded || wheelBR.isGrounded;

		CalcLiftForce();
		// Moves 0.7·dt of the remaining gap each step, so throttle changes take seconds to settle.
		currentLiftForce = Mathf.Lerp(currentLiftForce, settedLiftForce, Time.fixedDeltaTime * 0.7f);
		
		if (!isGrounded)
		{
			Quaternion deltaRotation = transform.rotation;
			Quaternion toRotation = Quaternion.Euler(leftJoystick.axis.y * rxMax, transform.eulerAngles.y, -leftJoystick.axis.x * rzMax);
			Quaternion deltaRelativeRotation = Quaternion.Inverse(deltaRotation) * toRotation;
			float angle = 0.0f;
			Vector3 axis = Vector3.zero;
			deltaRelativeRotation.ToAngleAxis(out angle, out axis);
			while (angle > 180.0f) angle -= 360.0f;
			while (angle < -180.0f) angle += 360.0f;
			if (Mathf.Abs(angle) > float.Epsilon)
				rigidbody.AddRelativeTorque(axis * angle * 0.05f, ForceMode.Acceleration);

			float horizontal = rightJoystick.axis.x;
			// Stick x below 0.3 in magnitude gives no yaw.
			rigidbody.AddTorque(Vector3.up * 1.6f * (Mathf.Abs(horizontal) < 0.3f ? 0.0f : horizontal), ForceMode.Acceleration);
		}

		// Lift stays along world up, so tilting the body does not reduce it.
		rigidbody.AddForce(Vector3.up * currentLiftForce, ForceMode.Acceleration);


		if (!hasGrounded)
		{
			// The horizontal part of the body's up vector has length sin(tilt). Dividing by
			// sin(20°) ≈ 0.342 makes a 10° tilt give 0.51 of maxMoveForce, and tilts past 20° are
			// clamped to full.
			Vector3 moveDirection = transform.TransformDirection(Vector3.up);
			moveDirection.y = 0.0f;
			moveDirection /= Mathf.Sin(rxMax * Mathf.Deg2Rad);
			float maxRelativeValue = moveDirection.magnitude;
			moveDirection = moveDirection.normalized * (maxRelativeValue > 1.0f ? 1.0f : maxRelativeValue);

			rigidbody.AddForce(moveDirection * maxMoveForce, ForceMode.Acceleration);
		}


		Vector3 deltaVelocity = rigidbody.velocity;
		rigidbody.AddForce(deltaVelocity.y * Vector3.down * verticalResistanceFactor, ForceMode.Acceleration);
		deltaVelocity.y = 0.0f;
		rigidbody.AddForce(-deltaVelocity * horizontalResistanceFactor, ForceMode.Acceleration);
	}

	void OnCollisionEnter(Collision c) {
		Debug.Log(">>>OnCollisionEnter");
		
		foreach (ContactPoint contact in c.contacts) {
			print(contact.thisCollider.name + "(" + contact.thisCollider.tag + ") hit " + contact.otherCollider.name + "(" + contact.otherCollider.tag + ")");

			// Each contact overwrites isCrashed, so the last one in the list decides; only a Wheel
			// against an Airport, either way round, leaves it false.
			if ((contact.thisCollider.tag == "Wheel" && contact.otherCollider.tag == "Airport") ||
			    (contact.thisCollider.tag == "Airport" && contact.otherCollider.tag == "Wheel")) {
				isCrashed = false;
			} else {
				isCrashed = true;
			}
		}
	}

	void OnTriggerEnter(Collider c) {
		print("TriggerEnter: " + c.name + "(" + c.tag + ")");

		if (c.tag == "LandPosition") {
			// Counted rather than flagged, so overlapping LandPosition triggers keep
			// isOnLandPosition true until all of them are left.
			contactNum++;
		}
	}

	void OnTriggerExit(Collider c) {
		if (c.tag == "LandPosition") {
			contactNum--;
		}
		Debug.Log("contactNum: " + contactNum);
	}

	private void CalcLiftForce()
	{
		// On the ground only upward stick counts, and full stick reaches gravity plus
		// maxLiftForce, the same as the airborne maximum. In the air, stick y in -1..1 gives
		// gravity ± maxLiftForce, so zero stick hovers.
		stableLiftForce = isGrounded ? partGravityForce : fullGravityForce;
		settedLiftForce = isGrounded ? stableLiftForce + Mathf.Clamp(rightJoystick.axis.y, 0.0f, 1.0f) * (fullGravityForce - partGravityForce + maxLiftForce) : stableLiftForce + rightJoystick.axis.y * maxLiftForce;
	}
}
