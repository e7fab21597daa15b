/*
 * Loads the Lobby scene through the game's LoadScene and checks its stage cards, the level and
 * helicopter dialogs they open, and the money labels against progress saved beforehand. Progress
 * is written with SHUtility, PlayerPrefs or SHUserGame before Lobby() is called and read back
 * through what the lobby builds. Ui resolves paths under the UI root's anchor, and Player.Tap
 * presses cards and buttons by those same paths. Several checks read selection state from
 * SHDataShare and PlayerPrefs after a tap rather than from the screen.
 */
using UnityEngine;
using Xunit;

// Jobs 12 (stage select), 13 (level select), 14 (helicopter select), 17 (money labels) in the "Lobby" scene.
public class LobbyTests
{
	public LobbyTests() { TestHost.Reset(); Scenes.RegisterAll(); }

	/// <summary>
	/// GameObject.Find returns null when any part of the path is absent, which the Null checks on
	/// plain paths rely on.
	/// </summary>
	static GameObject Ui(string path) { return GameObject.Find("/UI Root (2D)/Camera/Anchor/" + path); }
	/// <summary>
	/// GetComponent is called on the found object, so the object must exist; Assert.Null on this
	/// form checks that the component is gone, not the object.
	/// </summary>
	static T Ui<T>(string path) where T : Component { return Ui(path).GetComponent<T>(); }
	static string Sprite(string path) { return Ui<UISprite>(path).spriteName; }
	static string Message() { return Ui<UILabel>("MessageBox(Clone)/Content").text; }

	// As the game opens it: through the loading scene.
	static void Lobby()
	{
		SHUtility.LoadScene("Lobby");
		// Two frames let the load through the loading scene finish before any card is read.
		Engine.Step(2);
	}

	[Fact]
	public void StageCardsShowLockAndStarsOpenLevelSelectAndReopenItOnceBackFromALevel()
	{
		// Stage 0 holds 3 + 2 = 5 stars, shown as 5/30; unlocking level 0 of stage 1 opens that
		// stage, while stage 2 stays locked at 0/30.
		SHUtility.setLevelStar(0, 0, 3);
		SHUtility.setLevelStar(0, 1, 2);
		SHUtility.unlockLevel(1, 0);
		Lobby();
		Assert.Equal(new[] { "stage_th1", "stage_th2", "stage_th3_1" }, new[] { Sprite("Lobby/Stage0/Thumb"), Sprite("Lobby/Stage1/Thumb"), Sprite("Lobby/Stage2/Thumb") });
		Assert.Equal(new[] { "s1", "s2_1", "s3" }, new[] { Sprite("Lobby/Stage0/Back"), Sprite("Lobby/Stage1/Back"), Sprite("Lobby/Stage2/Back") });
		Assert.Null(Ui<UISprite>("Lobby/Stage1/Lock"));
		Assert.NotNull(Ui<UISprite>("Lobby/Stage2/Lock"));
		Assert.Equal("5/30", Ui<UILabel>("Lobby/Stage0/Stars").text);
		Assert.Equal("0/30", Ui<UILabel>("Lobby/Stage2/Stars").text);
		// A locked stage only shows a message and opens no level dialog.
		Player.Tap("Lobby/Stage2");
		Assert.Equal("Stage is locked", Message());
		Assert.Null(Ui("SelectLevel(Clone)"));
		Player.Tap("Lobby/Stage1");
		Assert.Equal(1, SHDataShare.Instance.stageIndex);
		Assert.NotNull(Ui("SelectLevel(Clone)"));
		// A value of 1 makes the next lobby load reopen level select and reset it to 0, so the
		// load after that shows the bare lobby.
		SHDataShare.Instance.controlStageType = 1;
		Lobby();
		Assert.NotNull(Ui("SelectLevel(Clone)"));
		Assert.Equal(0, SHDataShare.Instance.controlStageType);
		Lobby();
		Assert.Null(Ui("SelectLevel(Clone)"));
	}

	[Fact]
	public void LevelCardsShowProgressAndOpenHelicopterSelect()
	{
		SHUtility.setLevelStar(0, 0, 3);
		SHUtility.setLevelStar(0, 1, 2);
		SHUtility.setLevelStar(0, 2, 1);
		SHUtility.unlockLevel(0, 1);
		SHUtility.unlockLevel(0, 2);
		Lobby();
		Player.Tap("Lobby/Stage0");
		// Reads the three star sprites of level card l: earned stars show star1, the rest star2.
		string[] Stars(int l) { return new[] { Sprite("SelectLevel(Clone)/L" + l + "/S1"), Sprite("SelectLevel(Clone)/L" + l + "/S2"), Sprite("SelectLevel(Clone)/L" + l + "/S3") }; }
		Assert.Equal(new[] { "star1", "star1", "star1" }, Stars(0));
		Assert.Equal(new[] { "star1", "star1", "star2" }, Stars(1));
		Assert.Equal(new[] { "star1", "star2", "star2" }, Stars(2));
		Assert.Null(Ui<UISprite>("SelectLevel(Clone)/L2/Lock"));
		// Level 3 keeps its Lock sprite and has no N1 sprite, since only levels up to 2 were
		// unlocked.
		Assert.NotNull(Ui<UISprite>("SelectLevel(Clone)/L3/Lock"));
		Assert.Null(Ui<UISprite>("SelectLevel(Clone)/L3/N1"));
		// At the default resolution, stage 0 shows name z1 and the SD background.
		Assert.Equal("z1", Sprite("SelectLevel(Clone)/Name"));
		Assert.Same(Resources.Load("Backgrounds/SD/stage_a1", typeof(Texture2D)), Ui<UITexture>("SelectLevel(Clone)/Bg").mainTexture);
		Player.Tap("SelectLevel(Clone)/L3");
		Assert.Equal("Please complete the former task first.", Message());
		Player.Tap("SelectLevel(Clone)/L2");
		Assert.Equal(2, SHDataShare.Instance.levelIndex);
		Assert.NotNull(Ui("SelectPlane(Clone)"));
		// At 1920 by 1280 with stage 2, reopening the dialog shows z3 and the HD background.
		Screen.SetResolution(1920, 1280, true);
		SHDataShare.Instance.stageIndex = 2;
		SHUtility.PopSelectLevelDlg();
		Engine.Step();
		Assert.Equal("z3", Sprite("SelectLevel(Clone)/Name"));
		Assert.Same(Resources.Load("Backgrounds/HD/stage_a3", typeof(Texture2D)), Ui<UITexture>("SelectLevel(Clone)/Bg").mainTexture);
	}

	[Fact]
	public void HelicopterSelectLocksByStarsSelectsPagesClosesAndDrives()
	{
		// 3 × 3 + 1 = 10 stars, shown against 20 on helicopter 3's price.
		foreach (int l in new[] { 0, 1, 2 }) SHUtility.setLevelStar(0, l, 3);
		SHUtility.setLevelStar(0, 3, 1);
		Lobby();
		Player.Tap("Lobby/Stage0");
		Player.Tap("SelectLevel(Clone)/L0");
		string h = "SelectPlane(Clone)/Drag/Pages/P1/";
		// Slider values come from SHConstant arrays at the helicopter's number minus one: H2 reads
		// SpeedValue[1], H1 ControlValue[0].
		Assert.Equal(SHConstant.SpeedValue[1], Ui<UISlider>(h + "H2/SB").value);
		Assert.Equal(SHConstant.ControlValue[0], Ui<UISlider>(h + "H1/CB").value);
		Assert.Equal("Volume", Ui<UILabel>(h + "H1/VL").text);
		Assert.Null(Ui<UISprite>(h + "H2/Lock"));
		Assert.Equal("plane_02_2", Sprite(h + "H2"));
		Assert.Equal("10/20", Ui<UILabel>(h + "H3/Price").text);
		Assert.Equal("plane_03_1", Sprite(h + "H3"));
		// Helicopter 1 is checked before any choice is made; a tap on the star-locked H3 shows the
		// message and moves no check.
		Assert.NotNull(Ui(h + "H1/Check"));
		Assert.Null(Ui(h + "H2/Check"));
		Player.Tap(h + "H3");
		Assert.Equal("At least 20 stars are needed to unlock this helicopter!", Message());
		Assert.Null(Ui(h + "H3/Check"));
		// Tapping H2 moves the check to it and saves 2 as the chosen helicopter.
		Player.Tap(h + "H2");
		Assert.Null(Ui(h + "H1/Check"));
		Assert.NotNull(Ui(h + "H2/Check"));
		Assert.Equal(2, PlayerPrefs.GetInt("kSelectPlane"));
		string p = "SelectPlane(Clone)/";
		// On the first page there is no Left arrow; Right moves to the second page, hides itself
		// and swaps which dot is lit.
		Assert.Null(Ui(p + "Left"));
		Assert.Equal("dian2", Sprite(p + "Dot1"));
		Player.Tap(p + "Right", 100);
		Assert.Null(Ui(p + "Right"));
		Assert.Equal(new[] { "dian1", "dian2" }, new[] { Sprite(p + "Dot1"), Sprite(p + "Dot2") });
		Player.Tap(p + "Left", 100);
		Assert.NotNull(Ui(p + "Right"));
		Assert.Null(Ui(p + "Left"));
		Player.Tap(p + "Close", 50);
		Assert.Null(Ui("SelectPlane(Clone)"));
		Assert.NotNull(Ui("SelectLevel(Clone)"));
		// With 4 saved, the reopened dialog starts on the page that has no Right arrow.
		PlayerPrefs.SetInt("kSelectPlane", 4);
		Player.Tap("SelectLevel(Clone)/L0", 100);
		Assert.Null(Ui(p + "Right"));
		// Drive leaves edit mode and loads Scene0 for stage 0.
		Player.Tap(p + "Drive", 3);
		Assert.False(SHDataShare.Instance.isEditMode);
		Assert.Equal("Scene0", Application.loadedLevelName);
	}

	[Fact]
	public void MoneyLabelsShowAndFollowValuesAndTapjoyRewardAddsGems()
	{
		GameObject coins = new GameObject("Coins"), golds = new GameObject("Golds");
		foreach (GameObject go in new[] { coins, golds })
		{
			// Inactive while its fields are set, so SHUpdateMoney reads them only when the object
			// is switched on.
			go.SetActive(false);
			UILabel label = go.AddComponent<UILabel>();
			SHUpdateMoney m = go.AddComponent<SHUpdateMoney>();
			// The coin label is left unassigned, for SHUpdateMoney to find on its object.
			if (go == golds) m.label = label;
			m.length = 4;
			m.valueKey = go == coins ? ValueKey.Coin : ValueKey.Gold;
		}
		// 1234567 coins shows as 1M at length 4, and gold with nothing saved shows 8.
		PlayerPrefs.SetFloat("kCoins", 1234567);
		coins.SetActive(true);
		golds.SetActive(true);
		Assert.Equal("1M", coins.GetComponent<UILabel>().text);
		Assert.Equal("8", golds.GetComponent<UILabel>().text);
		// 1500 shows as 2K, so the value is rounded rather than cut to 1K; 12 shows as is.
		SHUpdateMoney.SetGolds(1500);
		Assert.Equal("2K", golds.GetComponent<UILabel>().text);
		SHUpdateMoney.SetCoins(12);
		Assert.Equal("12", coins.GetComponent<UILabel>().text);

		SHUserGame.serialize(new SHUserGame { Coins = 1234, Gems = 20 });
		Lobby();
		Assert.Equal("1234", Ui<UILabel>("Lobby/Coins").text);
		Assert.Equal("20", Ui<UILabel>("Lobby/Gems").text);
		// A label built with the gold data source and updater shows 20 from the moment it is
		// created.
		UILabel found = new GameObject("Found", typeof(UILabel), typeof(SHLabelDataSourceGold), typeof(SHUpldateLabel)).GetComponent<UILabel>();
		Assert.Equal("20", found.text);
		// A gift of 5 raises gems to 25 in both labels and in the saved SHUserGame.
		GameObject.Find("Share Game object").SendMessage("giftsFromTJ", "5");
		Assert.Equal("25", Ui<UILabel>("Lobby/Gems").text);
		Assert.Equal("25", found.text);
		SHUserGame saved;
		SHUserGame.deserialize(out saved);
		Assert.Equal(25UL, saved.Gems);
	}
}
