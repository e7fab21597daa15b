/*
 * Gathers device and app queries, notifications, dialogs and sharing behind static methods. The
 * device ID and model come from Unity's SystemInfo, and the rest forward to DDApplicationAndroid.
 * Its instance methods take string messages and act on them, either by quitting the app or by
 * handing notification text and push tokens to SHDataShare.Instance.
 */
using UnityEngine;

public class DDAplication : MonoBehaviour
{
	/// <summary>
	/// Returns a constant false; no device check is made.
	/// </summary>
	public static bool isIpad()
	{
		return false;
	}
	
	public static string getDeviceID()
	{
		return SystemInfo.deviceUniqueIdentifier;
	}
	
	public static string getDeviceName()
	{
		return SystemInfo.deviceModel;
	}
	
	public static string getAppID()
	{
		return DDApplicationAndroid.getAppID();
	}
	
	public static string getAppVersion()
	{
		return DDApplicationAndroid.getAppVersion();
	}
	
	public static string getDeviceMac()
	{
		return DDApplicationAndroid.getDeviceMac();
	}
	
	public static string getCountryCode()
	{
		return DDApplicationAndroid.getCountryCode();
	}
	
	public static string getLanguageCode()
	{
		return DDApplicationAndroid.getLanguageCode();
	}
	
	public static void setApplicationBadge(uint count)
	{
		DDApplicationAndroid.setApplicationBadge(count);
	}
	
	/// <summary>
	/// The badge defaults to 1 when the caller omits it.
	/// </summary>
	public static void setLocalNotification(string content, int seconds, int notificationID, int badge = 1)
	{
		DDApplicationAndroid.setLocalNotification(content, seconds, notificationID, badge);
	}
	
	public static void cancelLocalNotification(int notificationID)
	{
		DDApplicationAndroid.cancelLocalNotification(notificationID);
	}

	public static void showMessageBox(string title, string message)
	{
		DDApplicationAndroid.showMessageBox(title, message);
	}
	
	public static void showExitConfirmDlg()
	{
		DDApplicationAndroid.showExitConfirmDlg();
	}
	
	/// <summary>
	/// Quits whatever the message says; its content is ignored.
	/// </summary>
	void confirmExitApplicatonMsg(string message)
	{
		Application.Quit();
	}
	
	private void didReceiveRemoteNotifications(string message)
	{
		SHDataShare.Instance.showNotification(message);
	}
	
	/// <summary>
	/// The received push token is passed to SHDataShare for upload to the server.
	/// </summary>
	private void didReceiveRemoteNotificationsWithToken(string token)
	{
		SHDataShare.Instance.uploadToken(token);
	}
	
	public static void setSoundPlayback()
	{
		DDApplicationAndroid.setSoundPlayback();
	}
	
	public static void savePicToAlbum(string filepath)
	{
		DDApplicationAndroid.savePicToAlbum(filepath);
	}
	
	public static void sendEmail(string address, string subject, string body, string picture)
	{
		DDApplicationAndroid.sendEmail(address, subject, body, picture);
	}
}
