// Plain stand-in of the app's Java side (com.cocos2d.*.DDJni): ads, billing, app info, notifications and dialogs, recorded for tests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.NetworkInformation;
using System.Text.Json;
using UnityEngine;

namespace com.cocos2d
{
	// What the Java side was asked, and its UnitySendMessage, delivered on the next Engine frame as Unity does
	public static class AndroidLog
	{
		public const string UnityObject = "Share Game object";
		const string PumpName = "AndroidJavaSide";

		// "method(arg1,arg2)" for every call except the app-info getters
		public static readonly List<string> Calls = new List<string>();
		public static bool BannerLoaded;
		public static bool BannerVisible;
		public static string BannerPosition = string.Empty;
		public static bool InterstitialCached;
		public static bool ChartboostCached;
		// id -> content of the scheduled local notifications
		public static readonly Dictionary<int, string> Notifications = new Dictionary<int, string>();
		// "title: message" of the open native message boxes
		public static readonly List<string> MessageDialogs = new List<string>();
		public static bool ExitDialogOpen;

		static readonly Queue<string[]> messages = new Queue<string[]>();

		public static void Reset()
		{
			Calls.Clear();
			BannerLoaded = BannerVisible = InterstitialCached = ChartboostCached = ExitDialogOpen = false;
			BannerPosition = string.Empty;
			Notifications.Clear();
			MessageDialogs.Clear();
			messages.Clear();
			com.cocos2d.fendetec.template.DDJni.SetNextPurchasePaid(false);
			com.cocos2d.fendetec.template.DDJni.SetNextRestoreItems();
		}

		public static void Record(string method, params object[] args)
		{
			Calls.Add(method + "(" + string.Join(",", args) + ")");
		}

		public static void UnitySendMessage(string objectName, string method, string text)
		{
			if (GameObject.Find(PumpName) == null)
			{
				messages.Clear();
				GameObject go = new GameObject(PumpName);
				UnityEngine.Object.DontDestroyOnLoad(go);
				go.AddComponent<AndroidMessagePump>();
			}
			messages.Enqueue(new string[] { objectName, method, text });
		}

		internal static void Deliver()
		{
			for (int n = messages.Count; n > 0; n--)
			{
				string[] m = messages.Dequeue();
				GameObject go = GameObject.Find(m[0]);
				if (go != null) go.SendMessage(m[1], m[2]);
			}
		}

		// the exit dialog's buttons: confirm sends confirmExitApplicatonMsg, which quits
		public static void AnswerExitDialog(bool confirm)
		{
			if (!ExitDialogOpen) return;
			ExitDialogOpen = false;
			if (confirm) UnitySendMessage(UnityObject, "confirmExitApplicatonMsg", string.Empty);
		}

		internal static string Setting(string name, string fallback)
		{
			string v = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(v) ? fallback : v;
		}

		internal static string Json(Dictionary<string, object> data)
		{
			return JsonSerializer.Serialize(data);
		}
	}

	public class AndroidMessagePump : MonoBehaviour
	{
		void Update()
		{
			AndroidLog.Deliver();
		}
	}
}

namespace com.cocos2d.diguo.template
{
	public static class DDJni
	{
		public static void loadAD()
		{
			AndroidLog.Record("loadAD");
			AndroidLog.BannerLoaded = true;
		}

		public static void removeAD()
		{
			AndroidLog.Record("removeAD");
			AndroidLog.BannerLoaded = AndroidLog.BannerVisible = false;
		}

		public static void showAD(bool show)
		{
			AndroidLog.Record("showAD", show);
			AndroidLog.BannerVisible = show;
		}

		public static void moveAdTopLeft()
		{
			Move("TopLeft");
		}

		public static void moveAdTopRight()
		{
			Move("TopRight");
		}

		public static void moveAdBottomLeft()
		{
			Move("BottomLeft");
		}

		public static void moveAdBottomRight()
		{
			Move("BottomRight");
		}

		static void Move(string position)
		{
			AndroidLog.Record("moveAd" + position);
			AndroidLog.BannerPosition = position;
		}

		public static void showTJ()
		{
			AndroidLog.Record("showTJ");
		}

		public static bool hasCachedInterstitialAD()
		{
			AndroidLog.Record("hasCachedInterstitialAD");
			return AndroidLog.InterstitialCached;
		}

		public static void showInterstitialAD()
		{
			AndroidLog.Record("showInterstitialAD");
			AndroidLog.InterstitialCached = false;
		}

		public static void cacheInterstitialAD()
		{
			AndroidLog.Record("cacheInterstitialAD");
			AndroidLog.InterstitialCached = true;
		}

		public static void flurryLogEvent(string eventName, string jsonParam)
		{
			AndroidLog.Record("flurryLogEvent", eventName, jsonParam);
		}

		public static string getAppID()
		{
			return AndroidLog.Setting("APP_ID", "com.example.helicopter");
		}

		public static string getAppVersion()
		{
			return AndroidLog.Setting("APP_VERSION", "1.0");
		}

		public static string getDeviceMac()
		{
			string mac = AndroidLog.Setting("DEVICE_MAC", string.Empty);
			if (mac != string.Empty) return mac;
			foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
			{
				byte[] b = ni.GetPhysicalAddress().GetAddressBytes();
				if (ni.NetworkInterfaceType != NetworkInterfaceType.Loopback && b.Length == 6)
					return BitConverter.ToString(b).Replace('-', ':');
			}
			return "02:00:00:00:00:00";
		}

		public static string getCountryCode()
		{
			string name = CultureInfo.CurrentCulture.Name;
			int dash = name.LastIndexOf('-');
			return AndroidLog.Setting("COUNTRY_CODE", dash > 0 ? name.Substring(dash + 1) : "US");
		}

		public static string getLanguageCode()
		{
			string lang = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
			return AndroidLog.Setting("LANGUAGE_CODE", lang == "iv" || lang == string.Empty ? "en" : lang);
		}

		public static void setLocalNotification(int notificationID, string title, string content, int seconds)
		{
			AndroidLog.Record("setLocalNotification", notificationID, title, content, seconds);
			AndroidLog.Notifications[notificationID] = content;
		}

		public static void cancelLocalNotification(int notificationID)
		{
			AndroidLog.Record("cancelLocalNotification", notificationID);
			AndroidLog.Notifications.Remove(notificationID);
		}

		public static void showExitConfirmDlg()
		{
			AndroidLog.Record("showExitConfirmDlg");
			AndroidLog.ExitDialogOpen = true;
		}

		public static void showMessageDlg(string title, string message)
		{
			AndroidLog.Record("showMessageDlg", title, message);
			AndroidLog.MessageDialogs.Add(title + ": " + message);
		}

		public static void savePicToAlbum(string filepath)
		{
			AndroidLog.Record("savePicToAlbum", filepath);
		}

		public static void sendEmail(string address, string subject, string body, string picture)
		{
			AndroidLog.Record("sendEmail", address, subject, body, picture);
		}
	}
}

namespace com.cocos2d.fendetec.template
{
	// Billing answers unpaid unless a test asked for the next answer to be paid
	public static class DDJni
	{
		static bool nextPurchasePaid;
		static string[] nextRestoreItems = new string[0];
		static int orders;

		public static void SetNextPurchasePaid(bool paid)
		{
			nextPurchasePaid = paid;
		}

		public static void SetNextRestoreItems(params string[] iapKeys)
		{
			nextRestoreItems = iapKeys;
		}

		public static void restorePurchase()
		{
			AndroidLog.Record("restorePurchase");
			List<object> items = new List<object>();
			foreach (string key in nextRestoreItems)
				items.Add(new Dictionary<string, object> { { "IapKey", key }, { "Receipt", "receipt-" + key } });
			nextRestoreItems = new string[0];
			AndroidLog.UnitySendMessage(AndroidLog.UnityObject, "restoreDidFinishedMsg",
				AndroidLog.Json(new Dictionary<string, object> { { "error", string.Empty }, { "items", items } }));
		}

		public static void startPurchase(string iapKey)
		{
			AndroidLog.Record("startPurchase", iapKey);
			Purchase(iapKey);
		}

		public static void startConsumptionPurchase(string iapKey)
		{
			AndroidLog.Record("startConsumptionPurchase", iapKey);
			Purchase(iapKey);
		}

		static void Purchase(string iapKey)
		{
			bool paid = nextPurchasePaid;
			nextPurchasePaid = false;
			string order = paid ? "order-" + (++orders) : string.Empty;
			AndroidLog.UnitySendMessage(AndroidLog.UnityObject, "purchaseDidFinishedMsg", AndroidLog.Json(new Dictionary<string, object> {
				{ "error", paid ? string.Empty : "not paid" }, { "order", order }, { "receipt", paid ? "receipt-" + iapKey : string.Empty } }));
		}

		public static void showMoreApp()
		{
			AndroidLog.Record("showMoreApp");
		}

		public static bool hasCachedInterstitial()
		{
			AndroidLog.Record("hasCachedInterstitial");
			return AndroidLog.ChartboostCached;
		}

		public static void loadChartBoost(int ms)
		{
			AndroidLog.Record("loadChartBoost", ms);
		}

		public static void cacheInterstitial()
		{
			AndroidLog.Record("cacheInterstitial");
			AndroidLog.ChartboostCached = true;
		}
	}
}
