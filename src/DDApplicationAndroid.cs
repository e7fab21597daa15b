/*
 * Carries the application-level calls to the Java class named by JniCL. Each public method
 * forwards to a private one, which opens an AndroidJavaClass, calls a single static Java method
 * and disposes the handle. The getters return the Java method's string result directly. Argument
 * order and Java method names are fixed here, and the Java side must accept exactly these.
 */
using UnityEngine;

public class DDApplicationAndroid
{
	const string JniCL = "com.cocos2d.diguo.template.DDJni";
	
	private static string _getAppID()
	{
		using(AndroidJavaClass cls = new AndroidJavaClass(JniCL))
		{
			// CallStatic<string> converts the Java string return value into a C# string for the
			// caller.
			return cls.CallStatic<string>("getAppID");
		}
	}
	
	private static string _getAppVersion()
	{
		using(AndroidJavaClass cls = new AndroidJavaClass(JniCL))
		{
			return cls.CallStatic<string>("getAppVersion");
		}
	}
	
	private static string _getDeviceMac()
	{
		using(AndroidJavaClass cls = new AndroidJavaClass(JniCL))
		{
			return cls.CallStatic<string>("getDeviceMac");
		}
	}
	
	private static string _getCountryCode()
	{
		using(AndroidJavaClass cls = new AndroidJavaClass(JniCL))
		{
			return cls.CallStatic<string>("getCountryCode");
		}
	}
	
	private static string _getLanguageCode()
	{
		using(AndroidJavaClass cls = new AndroidJavaClass(JniCL))
		{
			return cls.CallStatic<string>("getLanguageCode");
		}
	}
	
	private static void _setLocalNotification(string content, int seconds, int notificationID, int badge)
	{
		using(AndroidJavaClass cls = new AndroidJavaClass(JniCL))
		{
			// Arguments reach Java in the order id, string.Empty, content, seconds, which differs
			// from this method's parameter order.
			cls.CallStatic("setLocalNotification", notificationID, string.Empty, content, seconds);
		}
	}
	
	private static void _cancelLocalNotification(int notificationID)
	{
		using(AndroidJavaClass cls = new AndroidJavaClass(JniCL))
		{
			cls.CallStatic("cancelLocalNotification", notificationID);
		}
	}

	private static void _showExitConfirmDlg()
	{
		using(AndroidJavaClass cls = new AndroidJavaClass(JniCL))
		{
			cls.CallStatic("showExitConfirmDlg");
		}
	}

	private static void _showMessageBox(string title, string message)
	{
		using(AndroidJavaClass cls = new AndroidJavaClass(JniCL))
		{
			// The Java method is named showMessageDlg, not showMessageBox, and takes the title and
			// then the message.
			cls.CallStatic("showMessageDlg", title, message);
		}
	}

	private static void _savePicToAlbum(string filepath)
	{
		using(AndroidJavaClass cls = new AndroidJavaClass(JniCL))
		{
			cls.CallStatic("savePicToAlbum", filepath);
		}
	}
	
	private static void _sendEmail(string address, string subject, string body, string picture)
	{
		using(AndroidJavaClass cls = new AndroidJavaClass(JniCL))
		{
			// The four strings are passed by position, so their order here must match the Java
			// signature.
			cls.CallStatic("sendEmail", address, subject, body, picture);
		}
	}
	
	public static string getAppID()
	{
		return _getAppID();
	}
	
	public static string getAppVersion()
	{
		return _getAppVersion();
	}
	
	public static string getDeviceMac()
	{
		return _getDeviceMac();
	}
	
	public static string getCountryCode()
	{
		return _getCountryCode();
	}
	
	public static string getLanguageCode()
	{
		return _getLanguageCode();
	}
	
	public static void setApplicationBadge(uint count)
	{
	}
	
	public static void setLocalNotification(string content, int seconds, int notificationID, int badge)
	{
		_setLocalNotification(content, seconds, notificationID, badge);
	}
	
	public static void cancelLocalNotification(int notificationID)
	{
		_cancelLocalNotification(notificationID);
	}

	public static void showExitConfirmDlg()
	{
		_showExitConfirmDlg();
	}

	public static void showMessageBox(string title, string message)
	{
		_showMessageBox(title, message);
	}

	public static void setSoundPlayback()
	{
	}

	public static void savePicToAlbum(string filepath)
	{
		_savePicToAlbum(filepath);
	}
	
	public static void sendEmail(string address, string subject, string body, string picture)
	{
		_sendEmail(address, subject, body, picture);
	}
}
