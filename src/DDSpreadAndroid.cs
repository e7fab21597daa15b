/*
 * Bridges promotion and interstitial-ad calls to static methods of the same Java class used for
 * purchases. Each public method forwards to a private twin, which opens an AndroidJavaClass, makes
 * one static call and disposes it on leaving the using block.
 */
using UnityEngine;

public class DDSpreadAndroid
{
    private const string JniCL = "com.cocos2d.fendetec.template.DDJni";

    private static void _showMoreApp()
    {
        using (AndroidJavaClass currentActivityClass = new AndroidJavaClass(JniCL)) {
            currentActivityClass.CallStatic("showMoreApp");
        }
    }

    private static bool _hasCachedInterstitial()
    {
        using (AndroidJavaClass currentActivityClass = new AndroidJavaClass(JniCL)) {
            // This is the only call here that returns data: the Java method's boolean is read
            // through the generic CallStatic and handed back unchanged.
            return currentActivityClass.CallStatic<bool>("hasCachedInterstitial");
        }
    }

    private static void _loadChartBoost(int ms)
    {
        using (AndroidJavaClass currentActivityClass = new AndroidJavaClass(JniCL)) {
            // The int argument goes to Java as is; this code sets no unit for it.
            currentActivityClass.CallStatic("loadChartBoost", ms);
        }
    }

    private static void _cacheInterstitial()
    {
        using (AndroidJavaClass currentActivityClass = new AndroidJavaClass(JniCL)) {
            currentActivityClass.CallStatic("cacheInterstitial");
        }
    }

    public static void showMoreApp()
    {
       _showMoreApp();
    }

    public static bool hasCachedInterstitial()
    {
       return _hasCachedInterstitial();
    }

    public static void loadChartBoost(int ms)
    {
        _loadChartBoost(ms);
    }

    public static void cacheInterstitial()
    {
        _cacheInterstitial();
    }
}
