using System;
using UnityEngine;
using Xunit;

// Jobs 18 (play a level), 19 (crash and time-out), 20 (tutorial), 23 (cameras), 24 (HUD), 28 (helicopter unlocked).
public class LevelTests
{
	public LevelTests() { TestHost.Reset(); Scenes.RegisterAll(); }

	// Drive's path: the chosen level and helicopter, out of edit mode, through the loading scene.
	static GameManager Play(int stage, int level, int heli)
	{
		PlayerPrefs.SetInt("kSelectPlane", heli);
		SHDataShare.Instance.stageIndex = stage;
		SHDataShare.Instance.levelIndex = level;
		SHDataShare.Instance.isEditMode = false;
		SHUtility.LoadScene("Scene" + stage);
		for (int i = 0; i < 5 && GameManager.sharedInstance == null; i++) Engine.Step();
		Engine.Step();
		return GameManager.sharedInstance;
	}

	static GameObject Go(string path) { return GameObject.Find(path); }
	static Transform Heli { get { return GameObject.FindGameObjectWithTag("CurrentHelicopter").transform; } }
	static string Text(string path) { return Go(path).GetComponent<UILabel>().text; }

	// A thumb on a stick as NGUI hands it on: press where the stick rests, drag by (x, y) of its 64-pixel range.
	static void Stick(string tag, float x, float y)
	{
		GameObject joy = GameObject.FindGameObjectWithTag(tag);
		Vector2 at = new Vector2(tag == "LeftJoystick" ? 100 : 860, 100);
		Input.SetTouches(new Touch(0, at, TouchPhase.Began));
		joy.SendMessage("OnPress", true);
		joy.SendMessage("OnDrag", new Vector2(x, y) * 64);
		Input.SetTouches(new Touch(0, at + new Vector2(x, y) * 64, TouchPhase.Moved));
	}

	static void Release(string tag)
	{
		GameObject.FindGameObjectWithTag(tag).SendMessage("OnPress", false);
		Input.SetTouches();
	}

	static void Tap()
	{
		Input.SetTouches(new Touch(0, new Vector2(480, 320), TouchPhase.Began));
		Engine.Step();
		Input.SetTouches();
	}

	// The player steers towards height y and course position z until done() (or the frames run out).
	static void Fly(float y, float z, Func<bool> done, int frames = 2000)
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

	// Over the pad and down until the helicopter stands on it.
	static void Land(GameManager gm)
	{
		Fly(10, 120, () => Mathf.Abs(Heli.position.z - 120) < 1 && Heli.GetComponent<Rigidbody>().velocity.magnitude < 1);
		Fly(0, 120, () => gm.gameState != GameState.Playing);
		Release("RightJoystick");
		Release("LeftJoystick");
	}

	[Fact]
	public void LevelIsFlownThroughHalosInOrderAndWonByLandingOnThePad()
	{
		SHUtility.setLevelTime(1, 2, 5);
		SHUtility.setLevelStar(1, 2, 1);
		GameManager gm = Play(1, 2, 2);
		Assert.NotNull(Go("level2_3(Clone)"));
		Assert.Equal(new Vector3(0, 1, 0), Heli.position);
		Assert.Null(GameObject.FindGameObjectWithTag("TakeoffPosition"));
		Assert.Equal(GameState.WaitStart, gm.gameState);
		gm.levelStarTime.threeStarTime = 10;
		Stick("RightJoystick", 0, 1);
		Engine.Step();
		Assert.Equal(GameState.Playing, gm.gameState);
		Fly(10, 0, () => gm.altitude > 8);
		Fly(10, 120, () => gm.currentPassHaloIndex == 1);
		Assert.False(gm.passhalos[0].activeSelf);
		Assert.True(gm.passhalos[2].activeSelf);
		Assert.Null(GameObject.FindGameObjectWithTag("LandPosition"));
		Fly(10, 120, () => gm.currentPassHaloIndex == 2);
		Assert.Equal("PassHalo3", gm.currentTarget.name);
		Assert.NotNull(GameObject.FindGameObjectWithTag("LandPosition"));
		Fly(10, 120, () => gm.currentTarget.name == "LandPosition");
		Assert.False(SHUtility.isLevelUnlocked(1, 3));
		Land(gm);
		Assert.Equal(GameState.WaitWin, gm.gameState);
		Engine.Step(79);
		Assert.Null(Go("Result(Clone)"));
		Engine.Step(3);
		Assert.Equal(2, gm.starNum);
		Assert.Equal(2, SHUtility.getLevelStar(1, 2));
		Assert.Equal(5, SHUtility.getLevelTime(1, 2));
		Assert.True(SHUtility.isLevelUnlocked(1, 3));
		Assert.False(Go("LandPosition").GetComponent<Renderer>().enabled);
		Assert.Equal("TIME : " + SHUtility.GetTimeStr(gm.usedTime), Text("Result(Clone)/Time"));
		Assert.Equal(GameState.GameOver, gm.gameState);
	}

	[Fact]
	public void CrashExplodesThenShowsCrashResultAndTimeOutShowsTimesUp()
	{
		GameManager gm = Play(0, 4, 3);
		Stick("RightJoystick", 0, 1);
		Engine.Step();
		Fly(3, -40, () => gm.gameState != GameState.Playing);
		Assert.Equal(GameState.Explosion, gm.gameState);
		Assert.Null(Camera.main.GetComponent<CameraControl>().plane);
		Engine.Step();
		Assert.Null(GameObject.FindGameObjectWithTag("CurrentHelicopter"));
		Transform follow = Go("ThirdPersonFollowCamera").transform;
		Assert.True(Vector3.Distance(follow.position + follow.forward * 10, Go("PlaneExplosion(Clone)").transform.position) < 0.01f);
		Engine.Step(97);
		Assert.Null(Go("Result(Clone)"));
		Engine.Step(5);
		Assert.Equal("CRASH", Text("Result(Clone)/Time"));

		gm = Play(0, 4, 3);
		gm.levelStarTime.timeOutTime = 3;
		Stick("RightJoystick", 0, 1);
		Engine.Step(149);
		Assert.Equal(GameState.Playing, gm.gameState);
		Engine.Step(5);
		Assert.Equal(GameState.GameOver, gm.gameState);
		Assert.Equal("TIME'S UP", Text("Result(Clone)/Time"));
		Assert.Equal(0, Heli.GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void TutorialHintsFreezeTimeCloseOnTheirInputAndComeAtTheirMoment()
	{
		GameManager gm = Play(0, 0, 1);
		Func<string> hint = () => Text("Hint(Clone)/Label");
		Assert.Equal(GameState.HintPower, gm.gameState);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(Localization.instance.Get("hint0"), hint());
		Vector3 hand = Go("Hand(Clone)").transform.localPosition;
		Engine.Step(10);
		Assert.NotEqual(hand, Go("Hand(Clone)").transform.localPosition);
		Stick("RightJoystick", 0, 1);
		Engine.Step();
		Assert.Equal(GameState.Playing, gm.gameState);
		Assert.Equal(1, Time.timeScale);
		Engine.Step();
		Assert.Null(Go("Hint(Clone)"));
		Fly(10, 0, () => gm.gameState != GameState.Playing);
		Assert.True(gm.altitude > 2);
		Assert.Equal(GameState.HintRotation, gm.gameState);
		Assert.Equal(0, Time.timeScale);
		Stick("RightJoystick", -1, 0);
		Engine.Step();
		Assert.Equal(GameState.Playing, gm.gameState);
		Release("RightJoystick");
		Engine.Step(97);
		Assert.Equal(GameState.Playing, gm.gameState);
		Engine.Step(4);
		Assert.Equal(GameState.HintMove, gm.gameState);
		Assert.Equal(Localization.instance.Get("hint2"), hint());
		Stick("LeftJoystick", 0, 1);
		Engine.Step();
		Release("LeftJoystick");
		Assert.Equal(GameState.Playing, gm.gameState);
		Engine.Step(197);
		Assert.Equal(GameState.Playing, gm.gameState);
		Engine.Step(4);
		Assert.Equal(GameState.HintSpeed, gm.gameState);
		Tap();
		Assert.Equal(GameState.HintDirection, gm.gameState);
		Assert.Equal(Localization.instance.Get("hint4"), hint());
		Tap();
		Assert.Equal(GameState.Playing, gm.gameState);
		Engine.Step(197);
		Assert.Equal(GameState.Playing, gm.gameState);
		Engine.Step(4);
		Assert.Equal(GameState.HintHalo, gm.gameState);
		Tap();
		Assert.Equal(GameState.HintCamera, gm.gameState);
		Tap();
		Assert.Equal(GameState.Playing, gm.gameState);
		Fly(12, 120, () => gm.gameState != GameState.Playing);
		Assert.Equal(GameState.HintLandPower, gm.gameState);
		Assert.True(gm.distance < 50 && gm.altitude > 10);
		Assert.Equal(Localization.instance.Get("hint7"), hint());
		Stick("RightJoystick", 0, -1);
		Engine.Step();
		Assert.Equal(GameState.Playing, gm.gameState);
		Assert.Equal(1, Time.timeScale);
	}
}
