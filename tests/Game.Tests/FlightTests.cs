/*
 * Flies the helicopter prefab and a plane built by hand through whole flights, stepping the engine
 * frame by frame and asserting on position, rotation, velocity and part state between steps. The
 * helicopter is driven through real Joystick components fed with simulated touches and OnPress
 * messages. The plane is steered by writing PlaneControl.joystick directly and throttled through a
 * UISlider. Make and Box build tagged objects with colliders; Heli and Wheel assemble the rest of
 * each rig on top of them.
 */
using UnityEngine;
using Xunit;

// Jobs 21 (helicopter flight) and 22 (plane flight).
public class FlightTests
{
	/// <summary>
	/// xUnit builds a fresh instance for each test, so the reset runs before every test and no
	/// scene objects or input carry over.
	/// </summary>
	public FlightTests() { TestHost.Reset(); }

	static GameObject Make(string name, string tag, Vector3 pos)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.position = pos;
		return go;
	}

	static void Box(GameObject go, Vector3 size, bool trigger)
	{
		BoxCollider b = go.AddComponent<BoxCollider>();
		b.size = size;
		b.isTrigger = trigger;
	}

	// Presses the stick and drags its knob to (x, y) of its half size, as a touch on the UI camera does;
	// another finger rests first in the touch list, so the stick's finger 0 is not at index 0.
	static void Push(Joystick j, float x, float y)
	{
		// Finger 0 lands at (480 + 64x, 320 + 64y), so Push(j, 0, 1) puts it at (480, 384) and
		// Push(j, 1, 0) at (544, 320).
		Input.SetTouches(new Touch(1, new Vector2(100, 100), TouchPhase.Stationary), new Touch(0, new Vector2(480 + 64 * x, 320 + 64 * y), TouchPhase.Moved));
		// The touches are set before the press message is sent, so they are already in Input when
		// the stick handles it; a release is sent separately as OnPress false.
		j.SendMessage("OnPress", true);
	}

	/// <summary>
	/// Filled by Heli and used by both helicopter tests to push or release a stick; the plane test
	/// leaves them unset.
	/// </summary>
	Joystick left, right;

	// UI camera, both sticks, a ground box tagged groundTag and the helicopter prefab at pos.
	GameObject Heli(Vector3 pos, string groundTag)
	{
		Make("UICamera", "UICamera", Vector3.zero).AddComponent<Camera>().orthographicSize = 320;
		left = Make("L", "LeftJoystick", Vector3.zero).AddComponent<Joystick>();
		right = Make("R", "RightJoystick", Vector3.zero).AddComponent<Joystick>();
		// The ground's top is at y = 0 (centre -0.5 plus half of the 1-unit height); its tag comes
		// from the caller, so one rig serves both landing on an airport and touching down
		// elsewhere.
		Box(Make("Ground", groundTag, new Vector3(0, -0.5f, 0)), new Vector3(1000, 1, 1000), false);
		// Resources.Load returns a plain Object, hence the cast of the instantiated copy.
		return (GameObject)Object.Instantiate(Resources.Load("Prefabs/Heli/Heli1"), pos, Quaternion.identity);
	}

	[Fact]
	public void HelicopterLiftsOffHoversTiltsYawsAndLands()
	{
		// Spawned one unit above the ground's top; the landing check at the end expects it back at
		// y = 1.
		GameObject heli = Heli(new Vector3(0, 1, 0), "Airport");
		HelicopterControl hc = heli.GetComponent<HelicopterControl>();
		Transform t = heli.transform;
		GameObject blur = t.Find("Rotor/Blur").gameObject;
		// Fifty frames with no input: it must be resting on the ground with the rotor blur hidden.
		Engine.Step(50);
		Assert.True(hc.isGrounded);
		Assert.False(blur.activeSelf);

		// Full up on the right stick: within 250 frames it must leave the ground, climb above 2,
		// show the blur and raise the engine pitch above 1.1.
		Push(right, 0, 1);
		Engine.Step(250);
		Assert.False(hc.hasGrounded);
		Assert.True(t.position.y > 2);
		Assert.True(blur.activeSelf);
		Assert.True(heli.audio.pitch > 1.1f);

		right.SendMessage("OnPress", false);
		// After release, 1000 frames let it settle; over the next 100 frames its height may drift
		// by no more than 0.1 either way.
		Engine.Step(1000);
		float y = t.position.y;
		Engine.Step(100);
		Assert.InRange(t.position.y - y, -0.1f, 0.1f);

		// Full forward on the left stick must tilt it 15 to 25 degrees about x and reach a forward
		// speed of 20 without passing maxHorizontalSpeed.
		Push(left, 0, 1);
		Engine.Step(150);
		Assert.InRange(t.eulerAngles.x, 15, 25);
		Assert.True(t.position.z > 30);
		Assert.InRange(heli.rigidbody.velocity.z, 20, hc.maxHorizontalSpeed);
		left.SendMessage("OnPress", false);
		Engine.Step(200);

		float heading = t.eulerAngles.y;
		// A quarter sideways push must leave the heading within half a degree, while a full push
		// turns it by more than 10 degrees in the same 50 frames.
		Push(right, 0.25f, 0);
		Engine.Step(50);
		Assert.InRange(Mathf.DeltaAngle(heading, t.eulerAngles.y), -0.5f, 0.5f);
		Push(right, 1, 0);
		Engine.Step(50);
		Assert.True(Mathf.DeltaAngle(heading, t.eulerAngles.y) > 10);

		// Full down lands it on Airport-tagged ground without a crash, at y = 1 within 0.01; the
		// blur goes off only after the stick is released.
		Push(right, 0, -1);
		Engine.Step(500);
		Assert.True(hc.isGrounded);
		Assert.False(hc.isCrashed);
		Assert.InRange(t.position.y, 0.99f, 1.01f);
		right.SendMessage("OnPress", false);
		Engine.Step(50);
		Assert.False(blur.activeSelf);
	}

	[Fact]
	public void HelicopterCrashesOnTouchingDownOffTheAirport()
	{
		// Spawned 3 above ground that is not tagged Airport: after 50 idle frames it is not
		// crashed, but a descent with the stick down ends grounded and crashed.
		HelicopterControl hc = Heli(new Vector3(0, 3, 0), "Untagged").GetComponent<HelicopterControl>();
		Engine.Step(50);
		Assert.False(hc.isCrashed);
		Push(right, 0, -1);
		Engine.Step(150);
		Assert.True(hc.isGrounded);
		Assert.True(hc.isCrashed);
	}

	static WheelCollider Wheel(Transform plane, Vector3 pos)
	{
		// The position is set before parenting, and assigning transform.parent keeps the world
		// position, so each wheel sits where it was placed relative to the plane at (0, 1, 0).
		GameObject w = Make("Wheel", "Wheel", pos);
		w.transform.parent = plane;
		return w.AddComponent<WheelCollider>();
	}

	[Fact]
	public void PlaneSpeedsUpLiftsOffSteersAndPacksUpAfterLeavingTheAirport()
	{
		GameObject gm = new GameObject("GameManager");
		// The component is added while the object is inactive, so its Awake and Start do not run,
		// yet PlaneControl can still reach it through sharedInstance.
		gm.SetActive(false);
		GameManager.sharedInstance = gm.AddComponent<GameManager>();
		Box(Make("Runway", "Airport", new Vector3(0, -0.5f, 0)), new Vector3(1000, 1, 1000), false);
		// A trigger volume spanning y 0 to 20; leaving it upward means passing y = 20, hence the
		// check for a height above 21 before the gear's state is read as PackUp.
		Box(Make("Airport", "Airport", new Vector3(0, 10, 0)), new Vector3(100, 20, 300), true);
		GameObject plane = Make("Plane", "CurrentPlane", new Vector3(0, 1, 0));
		plane.AddComponent<Rigidbody>().angularDrag = 3;
		plane.AddComponent<AudioSource>();
		PlaneControl pc = plane.AddComponent<PlaneControl>();
		pc.planeID = 1;
		Transform t = plane.transform;
		pc.frontWheel = Wheel(t, new Vector3(0, 0.6f, 2));
		pc.backLeftWheel = Wheel(t, new Vector3(-1, 0.6f, -1));
		pc.backRightWheel = Wheel(t, new Vector3(1, 0.6f, -1));
		// Created at the front wheel's spot and then parented, so its local rotation can be read
		// once the gear has packed up.
		UndercartControl gear = Make("Gear", "Untagged", new Vector3(0, 0.6f, 2)).AddComponent<UndercartControl>();
		gear.transform.parent = t;
		RudderControl rudder = Make("Rudder", "Untagged", new Vector3(0, 1.5f, -3)).AddComponent<RudderControl>();
		rudder.transform.parent = t;
		rudder.plane = pc;
		rudder.rotateAxis = Vector3.up;
		GameObject throttle = new GameObject("Power");
		UISlider slider = throttle.AddComponent<UISlider>();
		// Setting slider.value below is the throttle input for the whole flight.
		throttle.AddComponent<PowerValue>();
		Engine.Step(25);
		// After 25 frames at rest, all wheels must be down and the speed near zero.
		Assert.True(pc.isFullyGrounded);
		Assert.True(plane.rigidbody.velocity.magnitude < 0.1f);

		slider.value = 1;
		// Full throttle with the stick at half back: after 50 frames it still has all wheels down
		// and a forward speed of 5 to 11.
		pc.joystick = new Vector2(0, -0.5f);
		Engine.Step(50);
		Assert.True(pc.isFullyGrounded);
		Assert.InRange(plane.rigidbody.velocity.z, 5, 11);
		while (pc.isGrounded) Engine.Step();
		Assert.InRange(plane.rigidbody.velocity.magnitude, 12, 12.5f);
		Assert.Equal(UndercartInstruction.LayDown, gear.state);
		Engine.Step(250);
		Assert.True(t.position.y > 21);
		Assert.Equal(UndercartInstruction.PackUp, gear.state);
		// Fifty more frames turn the packed gear to about 270 degrees about its local x.
		Engine.Step(50);
		Assert.InRange(gear.transform.localEulerAngles.x, 269, 271);

		// Full right stick must turn the heading by 20 to 90 degrees within 100 frames and swing
		// the rudder more than 15 degrees about its local y.
		pc.joystick = new Vector2(1, 0);
		Engine.Step(100);
		Assert.InRange(t.eulerAngles.y, 20, 90);
		Assert.True(rudder.transform.localEulerAngles.y > 15);
	}
}
