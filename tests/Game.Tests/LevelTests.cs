/*
 * Plays whole levels through the loading scene and checks game state, targets, timers, stars,
 * saved progress, cameras and HUD labels as frames are stepped. Play writes the chosen helicopter
 * into PlayerPrefs and the stage, level and edit flag into SHDataShare before loading "Scene" +
 * stage, then returns the GameManager the level publishes. Player helpers move sticks, fly until a
 * condition holds and land, and each test reads state between those steps. Go, Text and Heli look
 * objects up by path or tag on every use, so they see objects created or destroyed since the last
 * call.
 */
using System;
using UnityEngine;
using Xunit;

// Jobs 18 (play a level), 19 (crash and time-out), 20 (tutorial), 23 (cameras), 24 (HUD), 28 (helicopter unlocked).
public class LevelTests
{
	/// <summary>
	/// RegisterAll makes the game's scenes loadable by name, which Play and the result flow depend
	/// on.
	/// </summary>
	public LevelTests() { TestHost.Reset(); Scenes.RegisterAll(); }

	// Drive's path: the chosen level and helicopter, out of edit mode, through the loading scene.
	internal static GameManager Play(int stage, int level, int heli)
	{
		PlayerPrefs.SetInt("kSelectPlane", heli);
		SHDataShare.Instance.stageIndex = stage;
		SHDataShare.Instance.levelIndex = level;
		SHDataShare.Instance.isEditMode = false;
		SHUtility.LoadScene("Scene" + stage);
		// Waits up to five frames for the level to set GameManager.sharedInstance, then one more
		// frame; if it never appears, Play returns null.
		for (int i = 0; i < 5 && GameManager.sharedInstance == null; i++) Engine.Step();
		Engine.Step();
		return GameManager.sharedInstance;
	}

	static GameObject Go(string path) { return GameObject.Find(path); }
	/// <summary>
	/// Found by tag on every access, so it follows whichever helicopter is in the scene now.
	/// </summary>
	static Transform Heli { get { return GameObject.FindGameObjectWithTag("CurrentHelicopter").transform; } }
	static string Text(string path) { return Go(path).GetComponent<UILabel>().text; }

	[Fact]
	public void LevelIsFlownThroughHalosInOrderAndWonByLandingOnThePad()
	{
		// The saved time stays 5 while the saved stars go from 1 to 2, so the two records are
		// updated separately.
		SHUtility.setLevelTime(1, 2, 5);
		SHUtility.setLevelStar(1, 2, 1);
		GameManager gm = Play(1, 2, 2);
		// Level index 2 loads the prefab named level2_3; the helicopter stands at (0, 1, 0) and no
		// object tagged TakeoffPosition remains.
		Assert.NotNull(Go("level2_3(Clone)"));
		Assert.Equal(new Vector3(0, 1, 0), Heli.position);
		Assert.Null(GameObject.FindGameObjectWithTag("TakeoffPosition"));
		Assert.Equal(GameState.WaitStart, gm.gameState);
		// Lowered before play starts, so this run earns 2 stars rather than 3.
		gm.levelStarTime.threeStarTime = 10;
		// The first stick input must move the game from WaitStart to Playing within one frame.
		Player.Stick("RightJoystick", 0, 1);
		Engine.Step();
		Assert.Equal(GameState.Playing, gm.gameState);
		Player.Fly(10, 0, () => gm.altitude > 8);
		// Each Fly call keeps flying until its condition holds; passing halo 0 hides it and shows
		// halo 2, while the landing pad appears only once the index reaches 2 and PassHalo3 is the
		// target.
		Player.Fly(10, 120, () => gm.currentPassHaloIndex == 1);
		Assert.False(gm.passhalos[0].activeSelf);
		Assert.True(gm.passhalos[2].activeSelf);
		Assert.Null(GameObject.FindGameObjectWithTag("LandPosition"));
		Player.Fly(10, 120, () => gm.currentPassHaloIndex == 2);
		Assert.Equal("PassHalo3", gm.currentTarget.name);
		Assert.NotNull(GameObject.FindGameObjectWithTag("LandPosition"));
		Player.Fly(10, 120, () => gm.currentTarget.name == "LandPosition");
		// The next level unlocks only on the win, not on reaching the pad.
		Assert.False(SHUtility.isLevelUnlocked(1, 3));
		Player.Land(gm, 120);
		Assert.Equal(GameState.WaitWin, gm.gameState);
		// The result panel must be absent 79 frames after WaitWin begins and present 3 frames
		// later, which fixes the delay inside that window.
		Engine.Step(79);
		Assert.Null(Go("Result(Clone)"));
		Engine.Step(3);
		Assert.Equal(2, gm.starNum);
		Assert.Equal(2, SHUtility.getLevelStar(1, 2));
		Assert.Equal(5, SHUtility.getLevelTime(1, 2));
		Assert.True(SHUtility.isLevelUnlocked(1, 3));
		// The pad's renderer is hidden once the level is won.
		Assert.False(Go("LandPosition").GetComponent<Renderer>().enabled);
		Assert.Equal("TIME : " + SHUtility.GetTimeStr(gm.usedTime), Text("Result(Clone)/Time"));
		Assert.Equal(GameState.GameOver, gm.gameState);
	}

	[Fact]
	public void CrashExplodesThenShowsCrashResultAndTimeOutShowsTimesUp()
	{
		// Fly here stops as soon as play ends, which must be by crashing into Explosion; the main
		// camera's CameraControl has dropped its plane by then.
		GameManager gm = Play(0, 4, 3);
		Player.Stick("RightJoystick", 0, 1);
		Engine.Step();
		Player.Fly(3, -40, () => gm.gameState != GameState.Playing);
		Assert.Equal(GameState.Explosion, gm.gameState);
		Assert.Null(Camera.main.GetComponent<CameraControl>().plane);
		// One frame later the helicopter is gone and the follow camera aims at the explosion from
		// 10 units away: its position plus 10 along forward lands on the blast within 0.01.
		Engine.Step();
		Assert.Null(GameObject.FindGameObjectWithTag("CurrentHelicopter"));
		Transform follow = Go("ThirdPersonFollowCamera").transform;
		Assert.True(Vector3.Distance(follow.position + follow.forward * 10, Go("PlaneExplosion(Clone)").transform.position) < 0.01f);
		// No result after 98 frames, one by 103, showing CRASH where the time would be.
		Engine.Step(97);
		Assert.Null(Go("Result(Clone)"));
		Engine.Step(5);
		Assert.Equal("CRASH", Text("Result(Clone)/Time"));

		// Play reloads the same level; with timeOutTime 3, play is still on after 149 frames and
		// over 5 frames later, with TIME'S UP shown and the engine volume at 0.
		gm = Play(0, 4, 3);
		gm.levelStarTime.timeOutTime = 3;
		Player.Stick("RightJoystick", 0, 1);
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
		// Checks that the hint for key "hint" + i is shown in the given state with time frozen at
		// timeScale 0.
		Action<GameState, int> shows = (state, i) =>
		{
			Assert.Equal(state, gm.gameState);
			Assert.Equal(0, Time.timeScale);
			Assert.Equal(Localization.instance.Get("hint" + i), Text("Hint(Clone)/Label"));
		};
		// After the closing input: one frame resumes play at timeScale 1, sticks are released,
		// play must last frames - 2 steps in all and the next hint must be up by frames + 2;
		// closes(100) means still playing at 98 and hinted by 102.
		Action<int> closes = (frames) =>
		{
			Engine.Step();
			Assert.Equal(GameState.Playing, gm.gameState);
			Assert.Equal(1, Time.timeScale);
			Player.Release("RightJoystick");
			Player.Release("LeftJoystick");
			Engine.Step(frames - 3);
			Assert.Equal(GameState.Playing, gm.gameState);
			Engine.Step(4);
		};
		shows(GameState.HintPower, 0);
		// The hand's position changes over 10 frames even though timeScale is 0.
		Vector3 hand = Go("Hand(Clone)").transform.localPosition;
		Engine.Step(10);
		Assert.NotEqual(hand, Go("Hand(Clone)").transform.localPosition);
		Player.Stick("RightJoystick", 0, 1);
		Engine.Step();
		Assert.Equal(GameState.Playing, gm.gameState);
		Engine.Step();
		// The hint object is gone one frame after play resumes.
		Assert.Null(Go("Hint(Clone)"));
		// Climbs until the next hint stops play, by which time altitude is above 2.
		Player.Fly(10, 0, () => gm.gameState != GameState.Playing);
		Assert.True(gm.altitude > 2);
		shows(GameState.HintRotation, 1);
		// A plain touch leaves the rotation hint open; only a sideways stick closes it.
		Player.Touch();
		shows(GameState.HintRotation, 1);
		Player.Stick("RightJoystick", -1, 0);
		closes(100);
		shows(GameState.HintMove, 2);
		Player.Stick("LeftJoystick", 0, 1);
		closes(200);
		shows(GameState.HintSpeed, 3);
		// A touch closes the speed hint and the direction hint follows at once, with no frames of
		// play between.
		Player.Touch();
		shows(GameState.HintDirection, 4);
		// A touch that begins at (480, 320) closes the direction hint.
		Input.SetTouches(new Touch(0, new Vector2(480, 320), TouchPhase.Began));
		closes(200);
		shows(GameState.HintHalo, 5);
		// Touches close the halo hint and then the camera hint, after which play resumes with no
		// further hint.
		Player.Touch();
		shows(GameState.HintCamera, 6);
		Player.Touch();
		Assert.Equal(GameState.Playing, gm.gameState);
		// Flown until the next hint; it must come within 50 of the target and above altitude 10,
		// and it is the landing hint that a stick down closes.
		Player.Fly(12, 120, () => gm.gameState != GameState.Playing);
		Assert.True(gm.distance < 50 && gm.altitude > 10);
		shows(GameState.HintLandPower, 7);
		Player.Stick("RightJoystick", 0, -1);
		Engine.Step();
		Assert.Equal(GameState.Playing, gm.gameState);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void CamerasFollowSwitchTurnOrbitAndFlyBy()
	{
		Play(1, 2, 2);
		Transform cam = Camera.main.transform, follow = Go("ThirdPersonFollowCamera").transform, cockpit = Go("Cockpit").transform;
		Vector3 back = follow.position - Heli.position;
		// The main camera starts on the follow camera, 14 units from the helicopter (to three
		// decimals), behind it by more than 13 in z and above it by more than 3.
		Assert.Equal(follow.position, cam.position);
		Assert.Equal(14, back.magnitude, 3);
		Assert.True(back.z < -13 && back.y > 3);
		// ButtonC1 moves the view to the cockpit; ButtonCamera goes back to follow, and a second
		// click switches again before the drag below.
		Go("ButtonC1").SendMessage("OnClick");
		Engine.Step();
		Assert.Equal(cockpit.position, cam.position);
		Go("ButtonCamera").SendMessage("OnClick");
		Engine.Step();
		Assert.Equal(follow.position, cam.position);
		Go("ButtonCamera").SendMessage("OnClick");
		GameObject touch = Go("FullScreenTouch");
		touch.SendMessage("OnPress", true);
		// A 96-pixel drag held for 40 frames turns the cockpit to 36 degrees about y (within 1),
		// and the main camera copies its rotation.
		touch.SendMessage("OnDrag", new Vector2(96, 0));
		Engine.Step(40);
		Assert.Equal(36, cockpit.localEulerAngles.y, 1);
		Assert.Equal(cockpit.rotation, cam.rotation);
		touch.SendMessage("OnPress", false);
		Engine.Step();
		// With ButtonC3, a 160-pixel drag swings the camera more than 12 units left of the
		// helicopter in x; 80 frames after release it is back within 0.5 and the cockpit angles
		// return to zero.
		Go("ButtonC3").SendMessage("OnClick");
		touch.SendMessage("OnPress", true);
		touch.SendMessage("OnDrag", new Vector2(160, 0));
		Engine.Step(40);
		Assert.True(cam.position.x - Heli.position.x < -12);
		touch.SendMessage("OnPress", false);
		Engine.Step(80);
		Assert.True(Mathf.Abs(cam.position.x - Heli.position.x) < 0.5f);
		Assert.True(Vector3.Distance(cockpit.localEulerAngles, Vector3.zero) < 0.1f);

		// Two children: W1 at (0, 0, 40) and W2 at (40, 0, 40), 40 apart, so FlyBy can never be
		// within 10 of both at once.
		GameObject path = new GameObject("Waypoints");
		for (int i = 1; i <= 2; i++)
		{
			Transform w = new GameObject("W" + i).transform;
			w.position = new Vector3(i == 1 ? 0 : 40, 0, 40);
			w.parent = path.transform;
		}
		path.AddComponent<WaypointCam>();
		Transform fly = new GameObject("FlyBy").AddComponent<FlyCam>().transform;
		Transform chase = new GameObject("Chase").transform;
		chase.position = new Vector3(30, 20, -50);
		chase.gameObject.AddComponent<SHCameraControl>().target = Heli;
		int w1 = 0, w2 = 0;
		// Records the first frame FlyBy comes within 10 of W1, then the first within 10 of W2,
		// stopping after 600 frames; W2 must come later, so the path is taken in order.
		for (int i = 1; i < 600 && w2 == 0; i++)
		{
			Engine.Step();
			if (w1 == 0 && Vector3.Distance(fly.position, Go("W1").transform.position) < 10) w1 = i;
			if (w1 > 0 && Vector3.Distance(fly.position, Go("W2").transform.position) < 10) w2 = i;
		}
		Assert.True(w1 > 0 && w2 > w1);
		// The chase camera must settle at the helicopter plus (0, 4, -10) within 0.6 and face it
		// within 0.1 degrees.
		Assert.True(Vector3.Distance(Heli.position + new Vector3(0, 4, -10), chase.position) < 0.6f);
		Assert.True(Vector3.Angle(chase.forward, Heli.position - chase.position) < 0.1f);
	}

	[Fact]
	public void HudShowsLevelTimeStarsAltitudeDistanceNeedlesAndLift()
	{
		GameManager gm = Play(1, 2, 2);
		// Stage 1, level 2 shows as 2-3; time, distance and altitude labels start at 40:0, 120 and
		// 0, with the LastPlane sprite fully transparent.
		Assert.Equal("2-3", Text("Level"));
		Assert.Equal("40:0", Text("Time"));
		Assert.Equal("120", Text("Distance"));
		Assert.Equal("0", Text("Altitude"));
		Assert.Equal(0, Go("LastPlane").GetComponent<UISprite>().alpha);
		// With thresholds 2 and 10, Star2 fills as (10 - usedTime) / 8; at usedTime 6.5 that is
		// 3.5 / 8 = 0.4375, while Star3 is already empty.
		gm.levelStarTime.threeStarTime = 2;
		gm.levelStarTime.twoStarTime = 10;
		Player.Stick("RightJoystick", 0, 1);
		Engine.Step();
		Player.Fly(10, 20, () => gm.usedTime > 6);
		Assert.Equal("39:53", Text("Time"));
		Assert.True(Mathf.Abs(int.Parse(Text("Altitude")) - gm.altitude) < 1 && gm.altitude > 3);
		Assert.True(Mathf.Abs(int.Parse(Text("Distance")) - gm.distance) < 1 && gm.distance < 110);
		Assert.Equal(0, Go("Star3").GetComponent<UISprite>().fillAmount);
		Assert.Equal((10 - gm.usedTime) / 8, Go("Star2").GetComponent<UISprite>().fillAmount, 2);
		Assert.Equal(1, Go("Star1").GetComponent<UISprite>().fillAmount);
		HelicopterControl heli = Heli.GetComponent<HelicopterControl>();
		float speed = heli.rigidbody.velocity.magnitude;
		Assert.True(speed > 5);
		// The needle turns -90 degrees times speed over suitableSpeed, wrapped into 0 to 360; at
		// exactly suitableSpeed it reads 270.
		Assert.Equal(Mathf.Repeat(-90 * speed / heli.suitableSpeed, 360), Go("Speed/Needle").transform.localEulerAngles.z, 1);
		Assert.Equal("stable lift force: " + heli.stableLiftForce + "\nsetted lift force: " + heli.settedLiftForce + "\ncurrent lift force: " + heli.currentLiftForce, Text("LiftLabel"));
		// The direction needle stays within 3 degrees of zero in this flight and moves past 5 once
		// the right stick turns the helicopter for 50 frames.
		Assert.True(Mathf.Abs(Mathf.DeltaAngle(0, Go("Direction/Needle").transform.localEulerAngles.z)) < 3);
		Player.Stick("RightJoystick", 1, 0);
		Engine.Step(50);
		Assert.True(Mathf.DeltaAngle(0, Go("Direction/Needle").transform.localEulerAngles.z) > 5);
	}

	[Fact]
	public void WinReachingANewStarThresholdNamesTheUnlockedHelicopterThenShowsTheResult()
	{
		// Three stars on each of levels 0 to 2 before this win, so the win on level 3 pushes the
		// star total past an unlock point.
		for (int l = 0; l < 3; l++) SHUtility.setLevelStar(0, l, 3);
		GameManager gm = Play(0, 3, 2);
		Player.Stick("RightJoystick", 0, 1);
		Engine.Step();
		Player.Fly(10, 0, () => gm.altitude > 8);
		Player.Fly(10, 120, () => gm.currentTarget.name == "LandPosition");
		Player.Land(gm, 120);
		// 85 frames after landing the game is in UnlockHint with the message box up and no result;
		// OK brings the result within 15 frames.
		Engine.Step(85);
		Assert.Equal(GameState.UnlockHint, gm.gameState);
		Assert.Equal("Helicopter OH-6 is unlocked.", Text("MessageBox(Clone)/Content"));
		Assert.Null(Go("Result(Clone)"));
		Go("MessageBox(Clone)/OK").SendMessage("OnClick");
		Engine.Step(15);
		Assert.Equal("TIME : " + SHUtility.GetTimeStr(gm.usedTime), Text("Result(Clone)/Time"));
	}
}
