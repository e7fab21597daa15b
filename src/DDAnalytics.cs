/*
 * Forwards an analytics event name and JSON parameter string to DDAnalyticsAndroid.
 */
using UnityEngine;

public class DDAnalytics : MonoBehaviour
{
	public static void FlurryLogEvent(string eventName, string jsonParam = "")
	{
		DDAnalyticsAndroid.FlurryLogEvent(eventName, jsonParam);
	}
}
