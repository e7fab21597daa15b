/*
 * Drives the native bridge against a recorder: calls made toward the Java side are logged in
 * AndroidLog.Calls with banner and dialog flags, and messages back are delivered through
 * AndroidLog.UnitySendMessage or a dialog answer. A local GameServerStub takes the game's
 * requests, its address passed through the GAME_SERVER_URL environment variable before start-up
 * runs. The tests cover start-up, the loading scene, unlock purchase and restore, purchase
 * history, banner layout and the back key. Each test begins with TestHost.Reset and
 * AndroidLog.Reset, so call lists compared by count or content start from this test's own calls.
 */
using System;
using System.Globalization;
using com.cocos2d;
using GameServer;
using UnityEngine;
using Xunit;
using Billing = com.cocos2d.fendetec.template.DDJni;

// Jobs 1 (app start-up), 2 (loading scene), 15 (purchases and restore), 29 (ads, analytics, app info), 34 (back key).
public class NativeTests
{
	public NativeTests() { TestHost.Reset(); AndroidLog.Reset(); }

	static GameServerStub Serve()
	{
		// The variable is set before SHAppInit is created, so its login goes to the stub; callers
		// dispose the stub with using.
		GameServerStub s = GameServerStub.Start();
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", s.Url);
		return s;
	}

	static void Until(Func<bool> done)
	{
		// Steps at most 300000 frames and stops early once done returns true; it never fails
		// itself, so the assert after it reports a timeout.
		for (int i = 0; i < 300000 && !done(); i++) Engine.Step();
	}

	static GameObject Share() { return SHDataShare.ShareGameObject; }

	[Fact]
	public void AppInitSetsLanguageLandscapeNativePartsBannerReminderAndLoginOnce()
	{
		// Saved and restored in finally, so the ja-JP culture set below does not leak into other
		// tests.
		CultureInfo ui = CultureInfo.CurrentUICulture;
		using (GameServerStub server = Serve())
			try
			{
				CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
				new GameObject("Init").AddComponent<SHAppInit>();
				Engine.Step();
				// A ja-JP UI culture selects the ja language.
				Assert.Equal("ja", Localization.instance.currentLanguage);
				Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
				GameObject share = GameObject.Find("Share Game object");
				Assert.NotNull(share.GetComponent<DDAD>());
				Assert.NotNull(share.GetComponent<DDIAP>());
				Assert.NotNull(share.GetComponent<DDSpread>());
				Assert.NotNull(share.GetComponent<DDAplication>());
				Assert.NotNull(share.GetComponent<SHMonoBehaviour>());
				Assert.True(AndroidLog.BannerLoaded && AndroidLog.BannerVisible);
				Assert.Equal("TopRight", AndroidLog.BannerPosition);
				// The reminder delay is 7 × 24 × 3600 = 604800 seconds, one week.
				Assert.Contains("setLocalNotification(1,,You didn't drive your helicopter for long time, so let's fly skyward!," + 7 * 24 * 3600 + ")", AndroidLog.Calls);
				Until(() => server.Requests.Count > 0);
				Assert.Equal("/user/login/v1.0", server.Requests[0].Key);
				// A second SHAppInit must make no native calls and add no second DDAD.
				int calls = AndroidLog.Calls.Count;
				new GameObject("Init2").AddComponent<SHAppInit>();
				Engine.Step();
				Assert.Equal(calls, AndroidLog.Calls.Count);
				Assert.Single(share.GetComponents<DDAD>());
			}
			finally { CultureInfo.CurrentUICulture = ui; }
	}

	[Fact]
	public void AppInitWithAdsRemovedShowsNoBanner()
	{
		using (Serve())
		{
			// With ads removed, no banner is loaded or shown and loadAD is never called, yet the
			// reminder is still set once.
			PlayerPrefs.SetInt(SHConstant.kNoAD, 1);
			new GameObject("Init").AddComponent<SHAppInit>();
			Engine.Step();
			Assert.False(AndroidLog.BannerLoaded || AndroidLog.BannerVisible);
			Assert.DoesNotContain("loadAD()", AndroidLog.Calls);
			Assert.Single(AndroidLog.Notifications);
		}
	}

	[Fact]
	public void LoadingSceneLoadsTheSceneNamedInDataShare()
	{
		Scenes.RegisterAll();
		// Registered after RegisterAll so this stand-alone Scene1 builds just one marker object
		// named Level.
		Engine.RegisterScene("Scene1", () => new GameObject("Level"));
		SHDataShare.Instance.currentSceneName = "Scene1";
		Application.LoadLevel("Loading");
		Engine.Step();
		Assert.Equal("Scene1", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Level"));
		Assert.Null(GameObject.Find("Loading"));
	}

	// Helicopter 6 made bought-only as SHConstant.unLockType marks it; its card tapped in the lobby's helicopter select.
	[Fact]
	public void UnlockPurchaseNeedsPaymentAndRestoreButtonWithNothingBoughtChangesNothing()
	{
		// Index 5 is helicopter 6's entry.
		SHConstant.unLockType[5] = -1;
		Scenes.RegisterAll();
		Application.LoadLevel("Lobby");
		Engine.Step();
		Player.Tap("Lobby/Stage0", 5);
		Player.Tap("SelectLevel(Clone)/L0", 5);
		string h6 = "SelectPlane(Clone)/Drag/Pages/P2/H6";
		GameObject Card(string part) { return GameObject.Find("/UI Root (2D)/Camera/Anchor/" + h6 + part); }
		// H1 is chosen first so that an unpaid purchase can be shown to leave the choice at 1.
		Player.Tap("SelectPlane(Clone)/Drag/Pages/P1/H1");
		int restored = 0;
		SHIap.restoreEvent += (e, items) => restored++;
		// An unpaid purchase only starts the purchase call: nothing is unlocked, the lock stays,
		// the choice stays 1 and the banner stays loaded.
		Player.Tap(h6);
		Assert.Contains("startPurchase(" + SHConstant.keyIAPUnLock + ")", AndroidLog.Calls);
		Assert.Equal(0, PlayerPrefs.GetInt(SHConstant.kUnLock) + PlayerPrefs.GetInt(SHConstant.kNoAD));
		Assert.NotNull(Card("/Lock").GetComponent<UISprite>());
		Assert.Equal(1, PlayerPrefs.GetInt("kSelectPlane"));
		Assert.True(AndroidLog.BannerLoaded);

		// Restore with nothing bought fires restoreEvent once and changes no flags.
		Player.Tap("SelectPlane(Clone)/Restore", 2);
		Assert.Contains("restorePurchase()", AndroidLog.Calls);
		Assert.Equal(1, restored);
		Assert.Equal(0, PlayerPrefs.GetInt(SHConstant.kUnLock) + PlayerPrefs.GetInt(SHConstant.kNoAD));
		Assert.True(AndroidLog.BannerLoaded);

		// Once paid, both the unlock and no-ads flags are set, the banner is unloaded, the lock is
		// removed and helicopter 6 is chosen and checked.
		Billing.SetNextPurchasePaid(true);
		Player.Tap(h6);
		Assert.Equal(1, PlayerPrefs.GetInt(SHConstant.kUnLock));
		Assert.Equal(1, PlayerPrefs.GetInt(SHConstant.kNoAD));
		Assert.False(AndroidLog.BannerLoaded);
		Assert.Null(Card("/Lock").GetComponent<UISprite>());
		Assert.Equal(6, PlayerPrefs.GetInt("kSelectPlane"));
		Assert.True(Card("/Check").activeSelf);
	}

	[Fact]
	public void PurchaseHistoryIsKeptPerUserByOrder()
	{
		DDIAPItem item;
		DDIAP.addHistory(7, 1, 2, SHConstant.keyIAPUnLock, "r1", "o1");
		// The second call repeats order o1 for user 7; after o1 is removed, the next query returns
		// o2, so the duplicate leaves nothing behind.
		DDIAP.addHistory(7, 1, 2, SHConstant.keyIAPUnLock, "r1", "o1");
		DDIAP.addHistory(7, 1, 3, SHConstant.keyIAPUnLock, "r2", "o2");
		DDIAP.addHistory(8, 1, 4, SHConstant.keyIAPUnLock, "r3", "o3");
		Assert.True(DDIAP.queryHistory(7, out item));
		Assert.Equal("o1", item.OrderID);
		Assert.Equal("r1", item.Receipt);
		// Unknown users get false, and removals for user 7 leave user 8's record alone.
		Assert.False(DDIAP.queryHistory(9, out item));
		DDIAP.removeHistory(7, "o1");
		Assert.True(DDIAP.queryHistory(7, out item));
		Assert.Equal("o2", item.OrderID);
		DDIAP.removeHistory(7, "o2");
		Assert.False(DDIAP.queryHistory(7, out item));
		Assert.True(DDIAP.queryHistory(8, out item));
	}

	[Fact]
	public void NativeCallsReachTheJavaSideAndItsMessagesReachTheGame()
	{
		DDAD.loadAD();
		DDAD.showAD(false);
		DDAD.moveAdBottomLeft();
		DDAD.showTJ();
		DDAD.cacheInterstitialAD();
		Assert.True(DDAD.hasCachedInterstitialAD());
		DDAD.showInterstitialAD();
		DDSpread.showMoreApp();
		// The two calls log different sequences: the first ends in cacheInterstitial, the second
		// in a load call with argument 0.
		SHUtility.AutoLoadInterstitial();
		SHUtility.AutoLoadInterstitial();
		DDAnalytics.FlurryLogEvent("Win", "{\"level\":1}");
		DDAplication.setLocalNotification("Fly", 60, 2);
		DDAplication.cancelLocalNotification(2);
		DDAplication.showMessageBox("T", "M");
		DDAplication.savePicToAlbum("p.png");
		DDAplication.sendEmail("a@b", "S", "B", "p.png");
		Assert.Equal(new[] { "loadAD()", "showAD(False)", "moveAdBottomLeft()", "showTJ()", "cacheInterstitialAD()", "hasCachedInterstitialAD()",
			"showInterstitialAD()", "showMoreApp()", "hasCachedInterstitial()", "cacheInterstitial()", "hasCachedInterstitial()", "loadChartBoost(0)",
			"flurryLogEvent(Win,{\"level\":1})", "setLocalNotification(2,,Fly,60)", "cancelLocalNotification(2)", "showMessageDlg(T,M)",
			"savePicToAlbum(p.png)", "sendEmail(a@b,S,B,p.png)" }, AndroidLog.Calls);
		Assert.Equal(com.cocos2d.diguo.template.DDJni.getAppVersion(), DDAplication.getAppVersion());
		// With ads removed, AutoLoadInterstitial makes no native call, so the count stays at the
		// 18 listed above.
		PlayerPrefs.SetInt(SHConstant.kNoAD, 1);
		SHUtility.AutoLoadInterstitial();
		Assert.Equal(18, AndroidLog.Calls.Count);

		UICamera ui = Scenes.BuildUIRoot().transform.parent.GetComponent<UICamera>();
		Share().AddComponent<DDAD>();
		Share().AddComponent<DDSpread>();
		ulong gems = SHDataShare.Instance.rcvLogin.game.Gems;
		// "25" adds 25 gems while "x" adds nothing, in memory and in the saved record.
		AndroidLog.UnitySendMessage(AndroidLog.UnityObject, "giftsFromTJ", "25");
		AndroidLog.UnitySendMessage(AndroidLog.UnityObject, "giftsFromTJ", "x");
		// The UI camera is disabled while an interstitial shows and enabled again on dismissal.
		AndroidLog.UnitySendMessage(AndroidLog.UnityObject, "didShowInterstitialMsg", "Default");
		Engine.Step();
		SHUserGame saved;
		SHUserGame.deserialize(out saved);
		Assert.Equal(gems + 25, saved.Gems);
		Assert.Equal(gems + 25, SHDataShare.Instance.rcvLogin.game.Gems);
		Assert.False(ui.enabled);
		AndroidLog.UnitySendMessage(AndroidLog.UnityObject, "didDismissInterstitialMsg", "Default");
		Engine.Step();
		Assert.True(ui.enabled);
	}

	[Fact]
	public void AdControlShowsMovesAndHidesBannerByLayoutsAndGoesWithAdsRemoved()
	{
		GameObject panel = new GameObject("Panel");
		panel.SetActive(false);
		SHADControl ad = panel.AddComponent<SHADControl>();
		ad.layout = ADLayout.bottomRight;
		// The disabled layout is where the banner goes when the panel is switched off: it hides
		// and moves to TopRight.
		ad.layoutDisabled = ADLayout.topRight;
		panel.SetActive(true);
		Assert.True(AndroidLog.BannerVisible);
		Assert.Equal("BottomRight", AndroidLog.BannerPosition);
		// Setting LayoutAD moves the shown banner at once.
		ad.LayoutAD = ADLayout.topLeft;
		Assert.Equal("TopLeft", AndroidLog.BannerPosition);
		panel.SetActive(false);
		Assert.False(AndroidLog.BannerVisible);
		Assert.Equal("TopRight", AndroidLog.BannerPosition);

		PlayerPrefs.SetInt(SHConstant.kNoAD, 1);
		int calls = AndroidLog.Calls.Count;
		// With ads removed, the new SHADControl destroys itself within a frame without a native
		// call; Unity's overloaded == makes the destroyed component equal null.
		SHADControl gone = new GameObject("Panel2").AddComponent<SHADControl>();
		Engine.Step();
		Assert.True(gone == null);
		Assert.Equal(calls, AndroidLog.Calls.Count);
	}

	[Fact]
	public void BackKeyAsksForExitDialogWhoseConfirmQuits()
	{
		Share().AddComponent<DDAplication>();
		Share().AddComponent<SHMonoBehaviour>();
		Engine.Step();
		// Escape opens the exit dialog; answering no does not quit after 2 frames, while a second
		// Escape answered yes quits.
		Input.PressKey(KeyCode.Escape);
		Engine.Step();
		Assert.True(AndroidLog.ExitDialogOpen);
		AndroidLog.AnswerExitDialog(false);
		Engine.Step(2);
		Assert.False(Application.quitCalled);
		Input.PressKey(KeyCode.Escape);
		Engine.Step();
		AndroidLog.AnswerExitDialog(true);
		Engine.Step();
		Assert.True(Application.quitCalled);
	}
}
