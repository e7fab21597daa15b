/*
 * Sends ad commands to an Android Java class through Unity's JNI bridge. Every public method
 * forwards to a private twin. The twin opens an AndroidJavaClass for JniCL, calls one static Java
 * method by name with the given arguments, and disposes the handle before returning, so no Java
 * reference is held between calls.
 */
using UnityEngine;

public class DDADAndroid
{
	/// <summary>
	/// Fully qualified name of the Java class that every call here goes to; DDAnalyticsAndroid and
	/// DDApplicationAndroid use the same string.
	/// </summary>
	const string JniCL = "com.cocos2d.diguo.template.DDJni";
	
	private static void _loadAD()
	{
		using(AndroidJavaClass cls = new AndroidJavaClass(JniCL))
		{
			// Java methods are looked up by this name at run time, so it must match the Java side
			// exactly.
			cls.CallStatic("loadAD");
		}
	}
	
	private static void _removeAD()
	{
		using(AndroidJavaClass cls = new AndroidJavaClass(JniCL))
		{
			cls.CallStatic("removeAD");
		}
	}
	
	private static void _showAD(bool show)
	{
		using(AndroidJavaClass cls = new AndroidJavaClass(JniCL))
		{
			cls.CallStatic("showAD", show);
		}
	}
	
	private static void _moveAdTopLeft()
	{
		using(AndroidJavaClass cls = new AndroidJavaClass(JniCL))
		{
			cls.CallStatic("moveAdTopLeft");
		}
	}
	
	private static void _moveAdTopRight()
	{
		using(AndroidJavaClass cls = new AndroidJavaClass(JniCL))
		{
			cls.CallStatic("moveAdTopRight");
		}
	}
	
	private static void _moveAdBottomLeft()
	{
		using(AndroidJavaClass cls = new AndroidJavaClass(JniCL))
		{
			cls.CallStatic("moveAdBottomLeft");
		}
	}
	
	private static void _moveAdBottomRight()
	{
		using(AndroidJavaClass cls = new AndroidJavaClass(JniCL))
		{
			cls.CallStatic("moveAdBottomRight");
		}
	}
	
	private static void _showTJ()
	{
		using(AndroidJavaClass cls = new AndroidJavaClass(JniCL))
		{
			cls.CallStatic("showTJ");
		}
	}
	
	private static bool _hasCachedInterstitialAD()
	{
		using(AndroidJavaClass cls = new AndroidJavaClass(JniCL))
		{
			// Reads the boolean the Java static method returns; the using block still disposes the
			// class handle after the return.
			return cls.CallStatic<bool>("hasCachedInterstitialAD");
		}
	}
	
	private static void _showInterstitialAD()
	{
		using(AndroidJavaClass cls = new AndroidJavaClass(JniCL))
		{
			cls.CallStatic("showInterstitialAD");
		}
	}
	
	private static void _cacheInterstitialAD()
	{
		using(AndroidJavaClass cls = new AndroidJavaClass(JniCL))
		{
			cls.CallStatic("cacheInterstitialAD");
		}
	}
	
	public static void loadAD()
	{
		_loadAD();
	}
	
	public static void removeAD()
	{
		_removeAD();
	}
	
	public static void showAD(bool show)
	{
		_showAD(show);
	}
	
	public static void moveAdTopLeft()
	{
		_moveAdTopLeft();
	}
	
	public static void moveAdTopRight()
	{
		_moveAdTopRight();
	}
	
	public static void moveAdBottomLeft()
	{
		_moveAdBottomLeft();
	}
	
	public static void moveAdBottomRight()
	{
		_moveAdBottomRight();
	}
	
	public static void showTJ()
	{
		_showTJ();
	}
	
	public static bool hasCachedInterstitialAD()
	{
		return _hasCachedInterstitialAD();
	}
	
	public static void showInterstitialAD()
	{
		_showInterstitialAD();
	}
	
	public static void cacheInterstitialAD()
	{
		_cacheInterstitialAD();
	}
}
