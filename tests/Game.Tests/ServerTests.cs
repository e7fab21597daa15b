using System;
using System.Collections.Generic;
using System.Linq;
using com.cocos2d;
using GameServer;
using UnityEngine;
using Xunit;

// Jobs 3 (login), 4 (push token), 5 (remote notification), 6 (Facebook bind), 7 (friends' lives), 8 (receipt check), 9 (version check); SHJsonParser.
public class ServerTests : IDisposable
{
	readonly GameServerStub server = GameServerStub.Start();

	public ServerTests()
	{
		TestHost.Reset();
		AndroidLog.Reset();
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
	}

	public void Dispose() { server.Stop(); }

	/// <summary>
	/// Steps at most 100 frames, then asserts, so a callback that never comes fails the test
	/// instead of hanging it.
	/// </summary>
	static void Until(Func<bool> done) { for (int i = 0; i < 100 && !done(); i++) Engine.Step(); Assert.True(done()); }
	string[] Paths() { lock (server.Requests) return server.Requests.Select(r => r.Key).ToArray(); }
	Dictionary<string, string> Form(int i) { lock (server.Requests) return server.Requests[i].Value; }
	/// <summary>
	/// Returns the same object so a send can be built, filled and passed in one expression.
	/// </summary>
	static T Filled<T>(T d) where T : SHSend { d.fillData(); return d; }
	static GameObject Child(GameObject go, string name) { Transform t = go.transform.Find(name); return t ? t.gameObject : null; }
	static void Java(string method, string text) { AndroidLog.UnitySendMessage(AndroidLog.UnityObject, method, text); }

	// the fields a SHURL format names with their unescaped values, plus the common fields
	static Dictionary<string, string> Fields(SHSend d, string format, params object[] v)
	{
		// String values are URL-escaped before formatting, so an ampersand in a nickname stays
		// inside its field; ParseForm then decodes the result, giving the values the server should
		// see.
		Func<object[], string, string> f = (a, s) => string.Format(s, a.Select(x => x is string ? WWW.EscapeURL((string)x) : x).ToArray());
		return GameServerStub.ParseForm(f(v, format) + "&" + f(new object[] { d.languageCode, d.deviceType, d.uid, d.sessionID, d.version }, SHURL.URL_FIELDS_COMMON));
	}

	[Fact]
	public void LoginKeepsUidAndNickTellsLabelsCallsListenersOnceAndSurvivesFailure()
	{
		List<string> told = new List<string>();
		SHLabelDataSource.dataChangedEvent += told.Add;
		List<SHStatus> first = new List<SHStatus>(), second = new List<SHStatus>();
		// Makes the first login fail, so the first listener sees statusFailed and the game still
		// needs a login.
		server.FailNext = true;
		SHDataShare.Instance.Login((n, r) => first.Add(r.status));
		Until(() => first.Count > 0);
		Assert.True(SHDataShare.Instance.isNeedLogin());
		Assert.Equal(SHConstant.defaultCoins, SHDataShare.Instance.rcvLogin.game.Coins);
		Assert.Empty(told);
		SHDataShare.Instance.Login((n, r) => second.Add(r.status));
		// Called while the second login is still running; the path log must still show only one
		// more URL_LOGIN request.
		SHDataShare.Instance.Login(null);
		Until(() => second.Count > 0);
		// Extra frames let any late duplicate callback arrive, so the single-entry asserts below
		// would catch it.
		Engine.Step(5);
		Assert.Equal(new[] { SHStatus.statusFailed }, first);
		Assert.Equal(new[] { SHStatus.statusSuccess }, second);
		Assert.Equal(new[] { SHURL.URL_LOGIN, SHURL.URL_LOGIN }, Paths());
		SHUserGame saved;
		SHUserGame.deserialize(out saved);
		Assert.Equal(10001UL, saved.UID);
		Assert.Equal(SystemInfo.deviceModel, saved.Nick);
		Assert.Equal(saved.UID, SHDataShare.Instance.rcvLogin.game.UID);
		// Labels hear about coins and then golds, and only after the successful login.
		Assert.Equal(new[] { SHConstant.kCoins, SHConstant.kGolds }, told);
	}

	[Fact]
	public void PushTokenIsUploadedAfterLoginThenAtOnce()
	{
		SHDataShare.ShareGameObject.AddComponent<DDAplication>();
		Java("didReceiveRemoteNotificationsWithToken", "tok+/=");
		// A token that arrives before any login is held; nothing is sent in these frames.
		Engine.Step(3);
		Assert.Empty(Paths());
		SHDataShare.Instance.Login(null);
		Until(() => Paths().Length == 2);
		Assert.Equal(new[] { SHURL.URL_LOGIN, SHURL.URL_UPLOAD_TOKEN }, Paths());
		Assert.Equal("tok+/=", Form(1)["token"]);
		Assert.Equal("10001", Form(1)["userid"]);
		// Once the player is logged in, a new token goes out straight away without another login.
		Java("didReceiveRemoteNotificationsWithToken", "tok2");
		Until(() => Paths().Length == 3);
		Assert.Equal("tok2", Form(2)["token"]);
	}

	[Fact]
	public void RemoteNotificationShowsNativeBoxOrWaitsForTheLevelToEnd()
	{
		SHDataShare.ShareGameObject.AddComponent<DDAplication>();
		Java("didReceiveRemoteNotifications", "Fly!");
		Engine.Step();
		Assert.Equal(new[] { "Notification: Fly!" }, AndroidLog.MessageDialogs);
		Scenes.RegisterAll();
		SHDataShare.Instance.isEditMode = false;
		// With edit mode off, Scene0 is a level in play, and a notification that arrives now must
		// wait.
		Application.LoadLevel("Scene0");
		Engine.Step(2);
		Java("didReceiveRemoteNotifications", "Later");
		Engine.Step();
		Assert.Single(AndroidLog.MessageDialogs);
		Application.LoadLevel("Lobby");
		// No step comes between loading the Lobby and this check, so the held notification appears
		// as part of the level change itself.
		Assert.Equal(new[] { "Notification: Fly!", "Notification: Later" }, AndroidLog.MessageDialogs);
	}

	[Fact]
	public void BindFacebookLogsInFirstPostsSHURLFieldsAndParsesReply()
	{
		SHSendLogin login = Filled(new SHSendLogin());
		login.nickName = "Ann & Bob's copter no. 7";
		SHRcvLogin rcv = null;
		new SHInterfaceLogin { loginDelegate = (n, r) => rcv = r }.login(login);
		Until(() => rcv != null);
		// The 24-character nickname reaches the server cut to its first 20 characters, "Ann &
		// Bob's copter n".
		Assert.Equal(Fields(login, SHURL.URL_FIELDS_LOGIN, login.countryCode, login.deviceID, login.macAddress, "Ann & Bob's copter n"), Form(0));
		SHSendFacebookBind bind = new SHSendFacebookBind { facebookID = "fb1", facebookNick = "Ann & Bob", accessToken = "a+b/c=", expireDate = 1.5, friendsJson = "[\"f1\",\"f2\"]" };
		SHRcvFacebookBind got = null;
		new SHInterfaceUpload { bindFacebookDelegate = (n, r) => got = r }.bindFacebook(bind);
		Until(() => got != null);
		// Binding starts a fresh login even though one was already done, and the bind then carries
		// that second login's session, session2.
		Assert.Equal(new[] { SHURL.URL_LOGIN, SHURL.URL_LOGIN, SHURL.URL_FACEBOOK_BIND }, Paths());
		Assert.Equal("session2", bind.sessionID);
		Assert.Equal(Fields(bind, SHURL.URL_FIELDS_FACEBOOK_BLIND, "fb1", "a+b/c=", 1.5, "[\"f1\",\"f2\"]", "Ann & Bob"), Form(2));
		Assert.Equal(SHStatus.statusSuccess, got.status);
		Assert.Equal(10001UL, got.game.UID);
		Assert.Equal(new[] { "Friend f1", "Friend f2" }, got.friends.Select(f => f.Nick));
	}

	[Fact]
	public void GiftRequestsLogInFirstReachTheirUrlsParseRepliesAndFailWithLogin()
	{
		SHInterfaceGift gift = new SHInterfaceGift();
		Dictionary<string, SHRcv> got = new Dictionary<string, SHRcv>();
		gift.askLifeDelegate = (n, r) => got["ask"] = r;
		gift.sendLifeDelegate = (n, r) => got["send"] = r;
		gift.confirmLifeDelegate = (n, r) => got["confirm"] = r;
		gift.lifeRequestsDelegate = (n, r) => got["requests"] = r;
		gift.lifeReceivesDelegate = (n, r) => got["receives"] = r;
		gift.sendFBLifeDelegate = (n, r) => got["fb"] = r;
		Action all = () =>
		{
			gift.askLife(Filled(new SHSendAskLife { friendsJson = "[\"f1\"]" }));
			gift.sendLife(Filled(new SHSendLife { friendsJson = "[7,8]" }));
			gift.confirmLife(Filled(new SHSendConfirmLife { friendsJson = "[9]" }));
			gift.lifeRequests(Filled(new SHSend()));
			gift.lifeReceives(Filled(new SHSend()));
			gift.sendFBLife(Filled(new SHSendLife { friendsJson = "[\"f2\"]" }));
		};
		// Only the login fails: all six gift calls share it and fail with it, so none of them
		// reaches the server.
		server.FailNext = true;
		all();
		Until(() => got.Count == 6);
		Assert.All(got.Values, r => Assert.NotEqual(SHStatus.statusSuccess, r.status));
		Assert.Equal(new[] { SHURL.URL_LOGIN }, Paths());
		got.Clear();
		all();
		Until(() => got.Count == 6);
		Assert.All(got.Values, r => Assert.Equal(SHStatus.statusSuccess, r.status));
		Assert.Equal(1u, ((SHRcvLifeConfirms)got["confirm"]).lives);
		string[] urls = { SHURL.URL_LOGIN, SHURL.URL_ASKFOR_LIFE, SHURL.URL_SEND_LIFE, SHURL.URL_ACCPET_LIFE, SHURL.URL_LIFE_REQUEST, SHURL.URL_RECEIVE_LIFE, SHURL.URL_FB_SEND_LIFE };
		// Skip(1) drops the failed login; the order of the six gift requests is not fixed, so both
		// sides are sorted.
		Assert.Equal(urls.OrderBy(u => u), Paths().Skip(1).OrderBy(u => u));
		got.Clear();
		gift.lifeRequests(Filled(new SHSend()));
		gift.lifeReceives(Filled(new SHSend()));
		Until(() => got.Count == 2);
		// Requests and receives reflect the earlier ask for f1 and the send to 7 and 8.
		Assert.Equal("Friend f1", ((SHRcvLives)got["requests"]).friends.Single().Nick);
		Assert.Equal(new ulong[] { 7, 8 }, ((SHRcvLives)got["receives"]).friends.Select(f => f.UID));
	}

	[Fact]
	public void ReceiptCheckLogsInFirstParsesVerdictAndFailsWithLogin()
	{
		List<SHRcvIapVerify> got = new List<SHRcvIapVerify>();
		SHInterfaceShop shop = new SHInterfaceShop { verifyDelegate = (n, r) => got.Add(r) };
		Func<string, SHSendIapVerify> receipt = s => Filled(new SHSendIapVerify { receipt = s, type = SHTypeIapGoods.goodsUnlock, orderID = "o1" });
		server.FailNext = true;
		shop.verify(receipt("r+/="));
		// A failed login gives a verify reply with verifyNone and a status other than success.
		Until(() => got.Count == 1);
		shop.verify(receipt("r+/="));
		Until(() => got.Count == 2);
		// No extra login appears for this call, so the session from the second receipt check is
		// reused.
		shop.verify(receipt("bad"));
		Until(() => got.Count == 3);
		Assert.NotEqual(SHStatus.statusSuccess, got[0].status);
		Assert.Equal(new[] { SHTypeIapVerify.verifyNone, SHTypeIapVerify.verifyValid, SHTypeIapVerify.verifyInvalid }, got.Select(r => r.result));
		Assert.Equal(new[] { SHURL.URL_LOGIN, SHURL.URL_LOGIN, SHURL.URL_IAP_VERIFY, SHURL.URL_IAP_VERIFY }, Paths());
		// The plus, slash and equals signs in the receipt survive escaping unchanged.
		Assert.Equal("r+/=", Form(2)["receiptdata"]);
	}

	[Fact]
	public void VersionCheckAfterLoginAsksOnceAndForcedBoxReopens()
	{
		GameObject anchor = Scenes.BuildUIRoot();
		Func<GameObject> box = () => anchor.transform.childCount == 1 ? anchor.transform.GetChild(0).gameObject : null;
		server.NeedUpdate = true;
		SHCheckVersion check = new GameObject("Check").AddComponent<SHCheckVersion>();
		Engine.Step();
		// Before any login there is no version info, so no box is shown.
		Assert.Null(box());
		SHDataShare.Instance.Login(null);
		Until(() => box() != null);
		Engine.Step();
		GameObject first = box();
		// An optional update offers OK and Cancel but no Close.
		Assert.True(Child(first, "OK") && Child(first, "Cancel") && !Child(first, "Close"));
		Child(first, "OK").SendMessage("OnClick");
		Engine.Step(15);
		Assert.Equal(new[] { server.DownloadURL }, Application.openedURLs);
		Assert.Null(box());
		// Turning the checker off and on again does not show a second box, because by default it
		// asks only once.
		check.enabled = false;
		check.enabled = true;
		Engine.Step();
		Assert.Null(box());
		server.ForceUpdate = true;
		SHDataShare.Instance.Login(null);
		Until(() => SHDataShare.Instance.rcvLogin.version.bForceUpdate);
		// Allowing the check to run again lets the forced update show its box.
		check.runOnlyOnce = false;
		check.enabled = false;
		check.enabled = true;
		Engine.Step();
		GameObject forced = box();
		Assert.True(Child(forced, "OK") && !Child(forced, "Cancel") && !Child(forced, "Close"));
		Child(forced, "OK").SendMessage("OnClick");
		Engine.Step(15);
		Assert.Equal(2, Application.openedURLs.Count);
		// After OK on a forced box the download opens, and then a new box replaces the old one, so
		// the player cannot go on.
		Assert.True(box() && box() != forced);
	}

	[Fact]
	public void ParserGivesNonSuccessNeverNullForEmptyOrBrokenReply()
	{
		// Covers a missing reply, an empty reply, text that is not JSON, cut-off JSON and a JSON
		// array where an object is expected.
		foreach (string text in new[] { null, "", "not json", "{\"status\":", "[1,2]" })
		{
			SHRcvLogin login;
			SHRcvIapVerify verify;
			SHRcvFacebookBind bind;
			SHRcvLifeConfirms confirms;
			SHRcvLives lives;
			SHRcv plain = new SHRcv();
			SHJsonParser.parseLogin(text, out login);
			SHJsonParser.parseIapVerify(text, out verify);
			SHJsonParser.parseFacebookBind(text, out bind);
			SHJsonParser.parseLifeConfirms(text, out confirms);
			SHJsonParser.parseLifeReceives(text, out lives);
			SHJsonParser.parseResult(text, plain);
			// IsAssignableFrom also fails on null, so every parser must give back an object, and
			// its status must not be success.
			Assert.All(new SHRcv[] { login, verify, bind, confirms, lives, plain }, r => Assert.NotEqual(SHStatus.statusSuccess, Assert.IsAssignableFrom<SHRcv>(r).status));
		}
	}
}
