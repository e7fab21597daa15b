/*
 * Relays interstitial show and dismiss notices to static C# events and forwards promotion calls to
 * DDSpreadAndroid. The two handlers pass the location string to subscribers and do nothing when
 * none are attached. The static methods add no logic of their own.
 */
using UnityEngine;

public delegate void didShowInterstitial(string location);
public delegate void didDismissInterstitial(string location);

public class DDSpread : MonoBehaviour
{
    public static event didShowInterstitial didShowInterstitialEvent;
    public static event didDismissInterstitial didDismissInterstitialEvent;

    void didDismissInterstitialMsg(string msg)
    {
        if(didDismissInterstitialEvent != null) {
            didDismissInterstitialEvent(msg);
        }
    }
    
    void didShowInterstitialMsg(string msg)
    {
        if(didShowInterstitialEvent != null) {
            didShowInterstitialEvent(msg);
        }
    }

    public static void showMoreApp()
    {
        DDSpreadAndroid.showMoreApp();
    }

    /// <summary>
    /// Returns the Java side's answer directly, so it reflects the native cache state at the moment
    /// of the call.
    /// </summary>
    public static bool hasCachedInterstitial()
    {
        return DDSpreadAndroid.hasCachedInterstitial();
    }

    public static void loadChartBoost(int ms)
    {
        DDSpreadAndroid.loadChartBoost(ms);
    }

    public static void cacheInterstitial()
    {
        DDSpreadAndroid.cacheInterstitial();
    }
}
