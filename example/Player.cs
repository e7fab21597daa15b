using System;
using UnityEngine;

// A scripted player: taps as NGUI's UICamera hands them on, and a thumb on the level's joysticks.
public static class Player
{
	public static void Tap(string path, int frames = 1)
	{
		GameObject.Find("/UI Root (2D)/Camera/Anchor/" + path).SendMessage("OnClick");
		Engine.Step(frames);
	}

	// A touch on the screen for one frame.
	public static void Touch()
	{
		Input.SetTouches(new Touch(0, new Vector2(480, 320), TouchPhase.Began));
		Engine.Step();
		Input.SetTouches();
	}

	// A thumb on a stick as NGUI hands it on: press where the stick rests, drag by (x, y) of its 64-pixel range.
	public static void Stick(string tag, float x, float y)
	{
		GameObject joy = GameObject.FindGameObjectWithTag(tag);
		Vector2 at = new Vector2(tag == "LeftJoystick" ? 100 : 860, 100);
		Input.SetTouches(new Touch(0, at, TouchPhase.Began));
		joy.SendMessage("OnPress", true);
		joy.SendMessage("OnDrag", new Vector2(x, y) * 64);
		Input.SetTouches(new Touch(0, at + new Vector2(x, y) * 64, TouchPhase.Moved));
	}

	public static void Release(string tag)
	{
		GameObject.FindGameObjectWithTag(tag).SendMessage("OnPress", false);
		Input.SetTouches();
	}

	static Transform Heli { get { return GameObject.FindGameObjectWithTag("CurrentHelicopter").transform; } }

	// Steers towards height y and course position z until done() (or the frames run out).
	public static void Fly(float y, float z, Func<bool> done, int frames = 2000)
	{
		for (int i = 0; i < frames && !done(); i++)
		{
			Transform h = Heli;
			Vector3 v = h.GetComponent<Rigidbody>().velocity;
			Stick("RightJoystick", 0, Mathf.Clamp((y - h.position.y) * 0.5f - v.y * 0.3f, -1, 1));
			Stick("LeftJoystick", 0, Mathf.Clamp((z - h.position.z) * 0.05f - v.z * 0.08f, -1, 1));
			Engine.Step();
		}
	}

	// Over the pad at (z) and down until the level is no longer being played.
	public static void Land(GameManager gm, float z)
	{
		Fly(10, z, () => Mathf.Abs(Heli.position.z - z) < 1 && Heli.GetComponent<Rigidbody>().velocity.magnitude < 1);
		Fly(0, z, () => gm.gameState != GameState.Playing);
		Release("RightJoystick");
		Release("LeftJoystick");
	}
}
