/*
 * Forwards in-app purchase requests to static methods of a Java class through Unity's Android JNI
 * bridge. Each public method calls a private twin. That twin opens a fresh AndroidJavaClass for
 * the class named in JniCL, makes one static call with the optional product key, and disposes the
 * reference when its using block ends. No result comes back through these calls.
 */
using UnityEngine;

public class DDIAPAndroid
{
    private const string JniCL = "com.cocos2d.fendetec.template.DDJni";

    private static void _restore() {
    	using (AndroidJavaClass currentActivityClass = new AndroidJavaClass(JniCL)) {
	        currentActivityClass.CallStatic("restorePurchase");
	    }
    }

    private static void _startPurchase(string iapKey) {
    	using (AndroidJavaClass currentActivityClass = new AndroidJavaClass(JniCL)) {
	        currentActivityClass.CallStatic("startPurchase", iapKey);
	    }
    }
    
    private static void _startConsumptionPurchase(string iapKey) {
    	using (AndroidJavaClass currentActivityClass = new AndroidJavaClass(JniCL)) {
	        currentActivityClass.CallStatic("startConsumptionPurchase", iapKey);
	    }
    }

    public static void restore() {
        _restore();
    }

    public static void startPurchase(string iapKey) {
        _startPurchase(iapKey);
    }
    
    public static void startConsumptionPurchase(string iapKey) {
        _startConsumptionPurchase(iapKey);
    }
}
