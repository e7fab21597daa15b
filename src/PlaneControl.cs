/*
 * Flies a fixed-wing plane: FixedUpdate turns powerValue (written by the power slider) and the
 * joystick into accelerations. These hold a target forward speed, build lift with speed and bank
 * the turns. On the ground below speedLaunch only the nose wheel steers, and rotation about X and
 * Z stays frozen from the step all wheels touch until the step none do. Airport trigger entry and
 * exit schedule lowering and raising of the undercart at least four seconds apart, and collisions
 * set isCrashed.
 */
using UnityEngine;

public class PlaneControl : MonoBehaviour {
	
	[HideInInspector]
	public Vector2 joystick = Vector2.zero;

	private float settedPlaneSpeed;

	[HideInInspector]
	public float powerValue;

	private float steerAngularSpeed;

	[HideInInspector]
	public bool isGrounded = true;
	private bool isGroundedLast = true;
	[HideInInspector]
	public bool isFullyGrounded = true;
	private bool isFullyGroundedLast = true;

	public int planeID;
	
	public float rzMax = 30.0f;
	public float rxMax = 30.0f;
	public float cameraDistance = 28.0f;
	public float speedMax = 40.0f;
	public float turnRoundDuration = 10.0f;

	[HideInInspector]
	public float speedLaunch = 16.0f;

	private const float k_sl = 0.3f;
	private const float k_nr = 5.0f;
	private const float b_nr = 0.0f;
	
	private float normalResistanceFactor = 2.0f;
	private const float tangentResistanceFactor = 0.2f;

	public float originPosY;

	public WheelCollider frontWheel;
	public WheelCollider backLeftWheel;
	public WheelCollider backRightWheel;
	public Transform wheelColliders;

	private UndercartInstruction undercartState = UndercartInstruction.LayDown;

	[HideInInspector]
	public bool isCrashed = false;

	private float timeCount = 0.0f;

	private const float brakeDamp = 0.1f;
	
	void Start()
	{
		// With speedMax 40 and turnRoundDuration 10: speedLaunch = 12, steerAngularSpeed = π/10 ≈
		// 0.314 rad/s, and normalResistanceFactor ≈ 1.57.
		speedLaunch = k_sl * speedMax;
		steerAngularSpeed = Mathf.PI / turnRoundDuration;
		normalResistanceFactor = k_nr * steerAngularSpeed;
		
		rigidbody.centerOfMass = Vector3.zero;
		rigidbody.constraints = 	RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		audio.Play();

		// These planes start silent; Update raises their volume with speed, reaching full volume
		// at speedMax × 0.2, i.e. 8 for speedMax 40.
		if (planeID == 5 || planeID == 6 || planeID == 7 || planeID == 8 || planeID == 9)
		{
			audio.volume = 0.0f;
		}
	}

	void Update()
	{
		if (Time.timeScale <= 0) return;

		timeCount += Time.deltaTime;
		float relativeSpeed = rigidbody.velocity.magnitude;
		if (planeID == 1)
		{
			audio.pitch = Mathf.Lerp(0.8f, 1.4f, relativeSpeed / speedMax);
		}
		else if (planeID == 2)
		{
			audio.pitch = Mathf.Lerp(0.8f, 1.4f, relativeSpeed / speedMax);
		}
		else if (planeID == 3)
		{
			audio.pitch = Mathf.Lerp(0.8f, 1.6f, relativeSpeed / speedMax);
		}
		else if (planeID == 4)
		{
			audio.pitch = Mathf.Lerp(0.8f, 1.6f, relativeSpeed / speedMax);
		}
		else if (planeID == 5)
		{
			audio.pitch = Mathf.Lerp(0.8f, 1.4f, relativeSpeed / speedMax);
			audio.volume = Mathf.Lerp(0.0f, 1.0f, relativeSpeed / (speedMax * tangentResistanceFactor));
		}
		else if (planeID == 6)
		{
			audio.pitch = Mathf.Lerp(0.8f, 1.4f, relativeSpeed / speedMax);
			audio.volume = Mathf.Lerp(0.0f, 1.0f, relativeSpeed / (speedMax * tangentResistanceFactor));
		}
		else if (planeID == 7)
		{
			audio.pitch = Mathf.Lerp(0.8f, 1.4f, relativeSpeed / speedMax);
			audio.volume = Mathf.Lerp(0.0f, 1.0f, relativeSpeed / (speedMax * tangentResistanceFactor));
		}
		else if (planeID == 8 || planeID == 9)
		{
			audio.pitch = Mathf.Lerp(1.0f, 2.0f, relativeSpeed / speedMax);
			audio.volume = Mathf.Lerp(0.0f, 1.0f, relativeSpeed / (speedMax * tangentResistanceFactor));
		}
	}

	void FixedUpdate() {
		if (GameManager.sharedInstance.gameState == GameState.GameOver) return;

		settedPlaneSpeed = powerValue * speedMax;

		isGrounded = frontWheel.isGrounded || backLeftWheel.isGrounded || backRightWheel.isGrounded;
		isFullyGrounded = frontWheel.isGrounded && backLeftWheel.isGrounded && backRightWheel.isGrounded;

		Vector3 deltaVelocity = rigidbody.velocity;
		deltaVelocity.y = 0.0f;
		float relativeSpeed = deltaVelocity.magnitude;
		deltaVelocity.Normalize();

		if (!isGrounded)
		{
			// In the air, heading snaps to the direction of horizontal velocity each step, so the
			// nose follows the flight path.
			Vector3 deltaRotation = transform.eulerAngles;
			if (relativeSpeed > 0.0f)
			{
				deltaRotation.y = Quaternion.LookRotation(deltaVelocity).eulerAngles.y;
			}
			transform.eulerAngles = deltaRotation;
		}

		// While any wheel touches, positive pitch input is dropped.
		if (isGrounded && joystick.y > 0.0f)
		{
			joystick.y = 0.0f;
		}
		// Attitude torque acts only in the air or above launch speed. It applies 0.1 of velocity
		// change per degree of error, with the angle wrapped to ±180°.
		if (!isGrounded || relativeSpeed > speedLaunch)
		{
			Quaternion deltaRotation = transform.rotation;
			Quaternion toRotation = Quaternion.Euler(joystick.y * rxMax, transform.eulerAngles.y, -joystick.x * rzMax);
			Quaternion deltaRelativeRotation = Quaternion.Inverse(deltaRotation) * toRotation;
			float angle = 0.0f;
			Vector3 axis = Vector3.zero;
			deltaRelativeRotation.ToAngleAxis(out angle, out axis);
			while (angle > 180.0f) angle -= 360.0f;
			while (angle < -180.0f) angle += 360.0f;
			if (Mathf.Abs(angle) > float.Epsilon)
				rigidbody.AddRelativeTorque(axis * angle * brakeDamp, ForceMode.VelocityChange);
		}

		Vector3 deltaRelativeVelocity = transform.InverseTransformDirection(rigidbody.velocity);
		float deltaRelativeVelocityX = deltaRelativeVelocity.z;
		float deltaRelativeVelocityY = deltaRelativeVelocity.y;

		// In the air the target speed never drops below 0.8 × speedLaunch, which is 9.6 at
		// speedMax 40, even at zero power.
		if (!isGrounded && settedPlaneSpeed < speedLaunch * 0.8f && GameManager.sharedInstance.gameState != GameState.GameOver)
		{
			settedPlaneSpeed = speedLaunch * 0.8f;
		}

		float fromFrontForce = tangentResistanceFactor * deltaRelativeVelocityX;
		float settedFontForce = tangentResistanceFactor * settedPlaneSpeed;

		// Pushes forward speed toward the target with a gain of 0.2 per second rather than
		// setting it at once.
		rigidbody.AddRelativeForce(Vector3.forward * (settedFontForce - fromFrontForce), ForceMode.Acceleration);
		
		// Lift grows linearly with total speed, and Lerp caps it at full gravity once speed
		// reaches speedLaunch; e.g. a speed of 6 out of 12 gives half gravity.
		float upForce = Mathf.Lerp(0.0f, -Physics.gravity.y, rigidbody.velocity.magnitude / speedLaunch);
		rigidbody.AddForce(Vector3.up * upForce, ForceMode.Acceleration);

		// Damps velocity along the body's up axis by normalResistanceFactor, applying only the
		// world-vertical part of that force.
		float fromTopForce = normalResistanceFactor * -deltaRelativeVelocityY;
		rigidbody.AddForce(Vector3.up * transform.TransformDirection(Vector3.up * fromTopForce).y, ForceMode.Acceleration);

		if (!isGrounded)
		{
			// A sideways acceleration of speed × steerAngularSpeed is the centripetal value for
			// that turn rate. Full stick therefore turns the velocity 180° in turnRoundDuration
			// seconds.
			Vector3 steerDirection = Vector3.Cross(Vector3.up, deltaVelocity);
			float steerValue = relativeSpeed * steerAngularSpeed;
			rigidbody.AddForce(steerDirection * steerValue * joystick.x, ForceMode.Acceleration);

			frontWheel.steerAngle = 0.0f;
		}
		else 
		{
			if (relativeSpeed < speedLaunch)
			{
				// Nose wheel steering shrinks from 30° at rest to 5° as speed nears speedLaunch,
				// and the wheel locks straight above it.
				float maxSteerAngle = Mathf.Lerp(30.0f, 5.0f, relativeSpeed / speedLaunch);
				frontWheel.steerAngle = joystick.x * maxSteerAngle;
			}
			else
			{
				frontWheel.steerAngle = 0.0f;
			}
		}

		// With zero power on the ground, a drag of 0.1 acts as a brake.
		if (powerValue <= 0.0f && isGrounded)
		{
			rigidbody.drag = brakeDamp;
		}
		else
		{
			rigidbody.drag = 0.0f;
		}

		// Triggered by a change from the previous step's flags: rotation is freed on leaving the
		// ground and re-frozen only when all three wheels are down.
		if (isGroundedLast && !isGrounded)
		{
			rigidbody.constraints = RigidbodyConstraints.None;
		}
		if (!isFullyGroundedLast && isFullyGrounded)
		{
			rigidbody.constraints = 	RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		}
		isGroundedLast = isGrounded;
		isFullyGroundedLast = isFullyGrounded;
	}

	void OnCollisionEnter(Collision c) {
		Debug.Log(">>>OnCollisionEnter");

		foreach (ContactPoint contact in c.contacts) {
			print(contact.thisCollider.name + " hit " + contact.otherCollider.name);

			// Any contact other than a Wheel on an Airport sets isCrashed; nothing in this class
			// clears it.
			if (contact.thisCollider.tag != "Wheel" || contact.otherCollider.tag != "Airport")
			{
				isCrashed = true;
			}
		}
	}

	void OnTriggerEnter(Collider c) {
		if (c.tag != "Airport") return;

		// The state flips at once, so repeated triggers do not queue more calls. The delay keeps
		// undercart operations at least 4 s apart; e.g. 1.5 s after the last one, it waits 2.5 s.
		if (undercartState == UndercartInstruction.PackUp)
		{
			undercartState = UndercartInstruction.LayDown;

			float deltaTime = 0.0f;
			if (timeCount < 4.0f)
			{
				deltaTime = 4.0f - timeCount;
			}
			Invoke("LayDownUndercart", deltaTime);

			Debug.Log(">>>lay down undercart");
		}
	}

	void OnTriggerExit(Collider c) {
		if (c.tag != "Airport") return;

		if (undercartState == UndercartInstruction.LayDown)
		{
			undercartState = UndercartInstruction.PackUp;

			float deltaTime = 0.0f;
			if (timeCount < 4.0f)
			{
				deltaTime = 4.0f - timeCount;
			}
			Invoke("PackUpUndercart", deltaTime);

			Debug.Log(">>>pack up undercart");
		}
	}

	private void LayDownUndercart()
	{
		// Sends the instruction to every OperateUndercart receiver on this object and its
		// children, then restarts the 4 s spacing timer.
		BroadcastMessage("OperateUndercart", UndercartInstruction.LayDown);
		
		timeCount = 0.0f;
	}

	
	private void PackUpUndercart()
	{
		BroadcastMessage("OperateUndercart", UndercartInstruction.PackUp);
		
		timeCount = 0.0f;
	}
}
