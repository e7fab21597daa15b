/*
 * Exposes the ad and offer-wall commands as static calls that each pass straight to the matching
 * DDADAndroid method, with no state of its own. The one instance member turns a string message
 * into an integer reward and raises the static tapjoyEvent for listeners.
 */
using UnityEngine;

public delegate void TapjoyRewardReceived(int amount);
public class DDAD : MonoBehaviour
{
	public static event TapjoyRewardReceived tapjoyEvent;
	
	public static void loadAD()
	{
		DDADAndroid.loadAD();
	}
	
	public static void removeAD()
	{
		DDADAndroid.removeAD();
	}
	
	public static void showAD(bool show)
	{
		DDADAndroid.showAD(show);
	}	
	
	public static void moveAdTopLeft()
	{
		DDADAndroid.moveAdTopLeft();
	}
	
	public static void moveAdTopRight()
	{
		DDADAndroid.moveAdTopRight();
	}
	
	public static void moveAdBottomLeft()
	{
		DDADAndroid.moveAdBottomLeft();
	}
	
	public static void moveAdBottomRight()
	{
		DDADAndroid.moveAdBottomRight();
	}
	
	public static void showTJ()
	{
		DDADAndroid.showTJ();
	}
	
	public static bool hasCachedInterstitialAD()
	{
		return DDADAndroid.hasCachedInterstitialAD();
	}
	
	public static void showInterstitialAD()
	{
		DDADAndroid.showInterstitialAD();
	}
	
	public static void cacheInterstitialAD()
	{
		DDADAndroid.cacheInterstitialAD();
	}
	
	private void giftsFromTJ(string message)
	{
		// Nothing is raised when there are no subscribers or the message is not an integer: "25"
		// raises 25, while "abc" is dropped silently.
		if(tapjoyEvent != null)
		{
			int amount = 0;
			if(int.TryParse(message, out amount))
			{
				tapjoyEvent(amount);
			}
		}
	}
}
