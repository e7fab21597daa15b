/*
 * Sends an event name and JSON parameter string to the Java flurryLogEvent method, opening and
 * disposing a class handle on each call.
 */
using UnityEngine;

public class DDAnalyticsAndroid
{
	const string JniCL = "com.cocos2d.diguo.template.DDJni";
	
	private static void _flurryLogEvent(string eventName, string jsonParam)
	{
		using(AndroidJavaClass cls = new AndroidJavaClass(JniCL))
		{
			cls.CallStatic("flurryLogEvent", eventName, jsonParam);
		}
	}
	
	public static void FlurryLogEvent(string eventName, string jsonParam)
	{
		_flurryLogEvent(eventName, jsonParam);
	}
}
