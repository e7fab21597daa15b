using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 10 (message box, dialog queue), 11 (loading box), 16 (settings), 25 (pause), 26 (result), 27 (retry/next).
public class DialogTests
{
	/// <summary>
	/// Each test gets cleared engine state, the game's scenes registered and a fresh UI root whose
	/// anchor the dialogs attach to.
	/// </summary>
	public DialogTests() { TestHost.Reset(); Scenes.RegisterAll(); Scenes.BuildUIRoot(); }

	static GameObject Child(GameObject go, string path) { Transform t = go.transform.Find(path); return t ? t.gameObject : null; }
	static void Tap(GameObject go, string path) { Child(go, path).SendMessage("OnClick"); }
	static T Get<T>(GameObject go, string path) where T : Component { return Child(go, path).GetComponent<T>(); }
	static Transform anchor { get { return GameObject.Find("/UI Root (2D)/Camera/Anchor").transform; } }
	/// <summary>
	/// Single throws when no child or several children under the anchor are active, so this also
	/// asserts that exactly one dialog is visible.
	/// </summary>
	static GameObject Shown() { return anchor.Cast<Transform>().Single(t => t.gameObject.activeSelf).gameObject; }

	[Fact]
	public void MessageBoxShowsMaskedButtonsCallsBackWithPressedButtonThenCloses()
	{
		// Each case pairs a button mask with the children expected to survive it, the button
		// tapped and the value the callback must receive.
		var cases = new (int mask, string kept, string tap, SHButton pressed)[] {
			(SHMessageBox.maskYES_CLOSE, "Close OK OKLabel", "OK", SHButton.Yes),
			(SHMessageBox.maskYES_NO, "OK OKLabel Cancel CancelLabel", "Cancel", SHButton.No),
			(SHMessageBox.maskALL, "Close OK OKLabel Cancel CancelLabel", "Close", SHButton.Close),
			(SHMessageBox.maskCLOSE, "Close", "Close", SHButton.Close) };
		foreach (var c in cases)
		{
			List<SHButton> got = new List<SHButton>();
			SHMessageBox.ShowMessageBox("Title", "Body", "Yes", "No", got.Add, c.mask);
			Engine.Step();
			GameObject box = Shown();
			foreach (string n in new[] { "Close", "OK", "OKLabel", "Cancel", "CancelLabel" })
				Assert.Equal(c.kept.Split(' ').Contains(n), Child(box, n) != null);
			Assert.Equal("Title", Get<UILabel>(box, "Title").text);
			Assert.Equal("Body", Get<UILabel>(box, "Content").text);
			if (c.kept.Contains("OK"))
			{
				Assert.Equal("Yes", Get<UILabel>(box, "OKLabel").text);
				// With both buttons kept, OK sits at x = -100; alone, it is centred at 0.
				Assert.Equal(c.kept.Contains("Cancel") ? -100f : 0f, Child(box, "OK").transform.localPosition.x);
			}
			if (c.kept.Contains("Cancel")) Assert.Equal("No", Get<UILabel>(box, "CancelLabel").text);
			Tap(box, c.tap);
			// The callback has not fired 5 frames after the tap. By frame 12 it has fired once
			// with the pressed button, and the box is destroyed.
			Engine.Step(5);
			Assert.Empty(got);
			Engine.Step(7);
			Assert.Equal(new[] { c.pressed }, got);
			// A destroyed Unity object compares as false, which is how destruction is checked
			// throughout.
			Assert.False(box);
		}
	}

	[Fact]
	public void DialogQueueShowsFrontOnlyInsertsAndBringsToFrontRemovesAndClearsUp()
	{
		SHDialogQueue q = SHDialogQueue.ShareQueue;
		// Three bare dialogs, each carrying the UIPanel whose depth the queue sets.
		GameObject[] d = "ABC".Select(n => { GameObject g = new GameObject(n.ToString()); g.AddComponent<UIPanel>(); return g; }).ToArray();
		q.AddDialog(d[0], 1);
		q.AddDialog(d[1], 2);
		// Only the first queued dialog is shown, and the second waits inactive.
		Assert.Equal(d[0], Shown());
		Assert.False(d[1].activeSelf);
		// Inserting at the front shows the new dialog at the given depth 100, and the dialog it
		// displaced is taken off the anchor.
		q.InsertDialogToFront(d[2], 100);
		Assert.Equal(d[2], Shown());
		Assert.Equal(100, d[2].GetComponent<UIPanel>().depth);
		Assert.Null(d[0].transform.parent);
		// Bringing the waiting dialog forward shows it. A close notification destroys it one frame
		// later, and the inserted dialog shows again.
		q.BringDialogToFront(d[1]);
		Assert.Equal(d[1], Shown());
		SHDialogQueue.SendDialogCloseNotification(d[1]);
		Engine.Step();
		Assert.False(d[1]);
		Assert.Equal(d[2], Shown());
		// The clear-up notification destroys every remaining dialog on the next frame.
		SHDialogQueue.SendClearUpDialogNotification();
		Engine.Step();
		Assert.True(!d[0] && !d[2]);
	}

	[Fact]
	public void LoadingBoxIsOneAtATimeRevealsCloseByTimeoutOrAtOnceAndCancelSlidesOut()
	{
		SHLoadingBox.ShowLoadingBox("Wait", "first", 1f);
		Engine.Step();
		// A second request while a box is up reuses it: the text changes and the anchor still
		// holds one child.
		SHLoadingBox.ShowLoadingBox("Wait", "second", 1f);
		Engine.Step();
		GameObject box = Shown();
		Assert.Equal("second", Get<UILabel>(box, "Bg/Content").text);
		Assert.Equal(1, anchor.childCount);
		// With a 1 s timeout, Close is still hidden 45 frames later and shown after 55, with the
		// panel resting at y = 0.
		Engine.Step(45);
		Assert.False(Child(box, "Bg/Close").activeSelf);
		Engine.Step(10);
		Assert.True(Child(box, "Bg/Close").activeSelf);
		Assert.Equal(0f, Child(box, "Bg").transform.localPosition.y);

		int cancels = 0;
		// A zero timeout with the last argument true shows Close at once. Tapping it runs the
		// cancel action once, and the box slides below y = 0 and is gone within 35 frames.
		SHLoadingBox.ShowLoadingBox("Wait", "third", 0f, () => cancels++, true);
		Engine.Step();
		box = Shown();
		Assert.True(Child(box, "Bg/Close").activeSelf);
		Engine.Step(40);
		Tap(box, "Bg/Close");
		Assert.Equal(1, cancels);
		Engine.Step(20);
		Assert.True(box && Child(box, "Bg").transform.localPosition.y < 0f);
		Engine.Step(15);
		Assert.False(box);

		// A scene without the NGUI anchor shows no box.
		GameObject.Find("UI Root (2D)").SetActive(false);
		SHLoadingBox.ShowLoadingBox("Wait", "none");
		Assert.Null(GameObject.Find(SHLoadingBox.className));
	}

	[Fact]
	public void SettingsSaveSoundAndSensitivityMailContactShowVersionAndClose()
	{
		List<SettingButton> got = new List<SettingButton>();
		SettingInit.SettingPop(got.Add);
		Engine.Step();
		GameObject dlg = Shown();
		Assert.Equal("v1.0", Get<UILabel>(dlg, "Version").text);
		Tap(dlg, "Sound");
		// Each Sound tap flips the saved kSoundOn flag, the listener volume and the sprite
		// together.
		Assert.Equal((0, 0f, "off"), (PlayerPrefs.GetInt("kSoundOn", 1), AudioListener.volume, Get<UISprite>(dlg, "Sound").spriteName));
		Tap(dlg, "Sound");
		Assert.Equal((1, 1f, "on"), (PlayerPrefs.GetInt("kSoundOn", 1), AudioListener.volume, Get<UISprite>(dlg, "Sound").spriteName));
		UISlider slider = Get<UISlider>(dlg, "Sensitivity");
		Assert.Equal(0.5f, slider.value);
		// A move of 0.005 from the default 0.5 is not saved, while a move to 0.8 is.
		slider.value = 0.505f;
		Assert.False(PlayerPrefs.HasKey("kSensitivity"));
		slider.value = 0.8f;
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("kSensitivity"));
		Tap(dlg, "Contact");
		// Contact opens a single mail link whose subject carries the platform and version, with
		// spaces escaped as %20.
		Assert.Equal("mailto:support@studio.example?subject=Helicopter%20(android%20v1.0)%20Suggestion", Application.openedURLs.Single());
		Tap(dlg, "Close");
		Engine.Step();
		Assert.Equal(new[] { SettingButton.Close }, got);
		Assert.False(dlg);
	}

	static void Near(Vector3 want, GameObject go, string path) { Assert.True(Vector3.Distance(want, Child(go, path).transform.localPosition) < 0.1f); }
	/// <summary>
	/// Dialogs are instantiated from prefabs, so their objects carry Unity's (Clone) suffix.
	/// </summary>
	static GameObject Find(string name) { return GameObject.Find(name + "(Clone)"); }
	static SHDataShare Share { get { return SHDataShare.Instance; } }

	static void Play(int stage, int level) { LevelTests.Play(stage, level, 2); }

	// Taps the button and checks that the scene was (re)loaded.
	static void Loads(GameObject dlg, string button, string scene)
	{
		// This object must vanish when the tapped button loads a scene. That proves a real reload
		// even when the same scene name comes back.
		GameObject old = new GameObject("old scene");
		Tap(dlg, button);
		Engine.Step(2);
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.False(old);
	}

	static GameObject Pause()
	{
		// The in-game pause button opens the Pause dialog one frame later.
		GameObject.Find("ButtonPause").SendMessage("OnClick");
		Engine.Step();
		return Find("Pause");
	}

	[Fact]
	public void PauseStopsTimeAndSoundResumeRestoresThemAndMenuReachesGameManager()
	{
		// As a player reaches the level: lobby, stage 2, level 1, Drive (the lobby's dialogs go with its scene).
		SHUtility.unlockLevel(1, 0);
		Application.LoadLevel("Lobby");
		Engine.Step();
		Player.Tap("Lobby/Stage1", 5);
		Player.Tap("SelectLevel(Clone)/L0", 5);
		Player.Tap("SelectPlane(Clone)/Drive", 5);
		Assert.Equal("Scene1", Application.loadedLevelName);
		AudioSource heli = GameObject.FindGameObjectWithTag("CurrentHelicopter").audio;
		heli.volume = 0.7f;
		Time.timeScale = 0.5f;
		GameObject pause = Pause();
		// Pausing zeroes both the time scale and the helicopter's volume, and Resume restores the
		// exact prior 0.5 and 0.7.
		Assert.Equal((0f, 0f), (Time.timeScale, heli.volume));
		Tap(pause, "Bg/Set");
		Engine.Step();
		// The settings dialog opens over the pause dialog without closing it.
		Assert.True(pause.activeSelf);
		Tap(Find("Setting"), "Close");
		Engine.Step();
		Assert.Null(Find("Setting"));
		Tap(pause, "Resume");
		Engine.Step();
		Assert.Equal((0.5f, 0.7f), (Time.timeScale, heli.volume));
		Assert.False(pause);
		// Stage returns to the lobby with level selection open and Home returns without it. Every
		// exit resets the time scale to 1.
		Loads(Pause(), "Bg/Stage", "Lobby");
		Assert.Equal((true, 1f), (Find("SelectLevel") != null, Time.timeScale));
		Play(1, 0);
		Loads(Pause(), "Bg/Restart", "Scene1");
		Assert.Equal(1f, Time.timeScale);
		Loads(Pause(), "Bg/Home", "Lobby");
		Assert.Equal((false, 1f), (Find("SelectLevel") != null, Time.timeScale));
	}

	static GameObject Result(ResultType type, bool win, int stars)
	{
		// 75.5 s is the run time the result dialog shows, and the game manager's callback handles
		// its buttons.
		ResultInit.ResultPop(type, win, stars, 75.5f, GameManager.sharedInstance.ResultDidCloseWithButtonCallback);
		Engine.Step();
		return Find("Result");
	}

	[Fact]
	public void ResultShowsTitleTimesAndStarsInTurnAndItsButtonsReachGameManager()
	{
		Play(1, 0);
		SHUtility.setLevelTime(1, 0, 70f);
		GameObject res = Result(ResultType.Crash, false, 0);
		// A crash shows the lose title, CRASH in place of a time, and the stored best of 70 s
		// formatted as 01:10.00.
		Assert.Equal(("ylose", "CRASH", "BEST TIME :01:10.00"), (Get<UISprite>(res, "Title").spriteName, Get<UILabel>(res, "Time").text, Get<UILabel>(res, "Best").text));
		Loads(res, "Restart", "Scene1");
		res = Result(ResultType.TimeUp, false, 0);
		Assert.Equal("TIME'S UP", Get<UILabel>(res, "Time").text);
		Loads(res, "Stage", "Lobby");
		Assert.NotNull(Find("SelectLevel"));
		Play(1, 0);
		res = Result(ResultType.Win, true, 2);
		Assert.Equal(("ywin", "TIME : 01:15.50"), (Get<UISprite>(res, "Title").spriteName, Get<UILabel>(res, "Time").text));
		// Stars render as * when enabled and - otherwise, in Star1 to Star3 order.
		string stars() { return string.Concat("123".Select(n => Get<UISprite>(res, "Star" + n).enabled ? "*" : "-")); }
		Assert.Equal("---", stars());
		// Stars appear one at a time: the first after 62 frames and the second 25 frames later.
		// With 2 earned, the third never lights.
		Engine.Step(62);
		Assert.Equal("*--", stars());
		Engine.Step(25);
		Assert.Equal("**-", stars());
		Engine.Step(40);
		Assert.Equal("**-", stars());
		// With time stopped, Next still opens the plane picker, and closing that picker brings up
		// the retry dialog. So these transitions do not wait on scaled time.
		Time.timeScale = 0f;
		Tap(res, "Next");
		Engine.Step(42);
		Tap(Find("SelectPlane"), "Close");
		Engine.Step(42);
		Assert.True(Find("Retry").activeSelf);
		Loads(Result(ResultType.Win, true, 3), "Home", "Lobby");
		Assert.Null(Find("SelectLevel"));
	}

	static GameObject Retry(bool next)
	{
		ReTryAndNext.RetryAndNextPop(next, GameManager.sharedInstance.RetryDidCloseWithButtonCallback);
		Engine.Step();
		return Find("Retry");
	}

	[Fact]
	public void RetryAndNextSlideInHideNextWithoutNextLevelAndLoadTheChosenLevel()
	{
		// Without a next level, Next gets no RetryButtonNext and stays off screen at x = 780,
		// while Retry slides from -780 to -180 over 80 frames.
		Play(0, 9);
		GameObject dlg = Retry(false);
		Near(new Vector3(-780, 0, 0), dlg, "Retry");
		Engine.Step(80);
		Near(new Vector3(-180, 0, 0), dlg, "Retry");
		Near(new Vector3(780, -40, 0), dlg, "Next");
		Assert.Null(Get<RetryButtonNext>(dlg, "Next"));
		// Retry reloads the same level, keeping stage 0, level 9 in the shared data.
		Loads(dlg, "Retry", "Scene0");
		Assert.Equal((0, 9), (Share.stageIndex, Share.levelIndex));
		dlg = Retry(true);
		Engine.Step(80);
		// With a next level, Next slides in to x = 180 and loads stage 1, level 0, the level that
		// follows 0, 9.
		Near(new Vector3(180, -40, 0), dlg, "Next");
		Loads(dlg, "Next", "Scene1");
		Assert.Equal((1, 0), (Share.stageIndex, Share.levelIndex));
	}
}
