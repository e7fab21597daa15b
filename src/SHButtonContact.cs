/*
 * Opens a mail draft to support whose subject is the localized app name, the app version and a
 * localized suggestion word.
 */
using UnityEngine;

public class SHButtonContact : MonoBehaviour {

	void OnClick () {
		string email = "support@studio.example";
        string subject = Localization.instance.Get("App Name");
		subject = subject + " (android v" + DDAplication.getAppVersion() + ") ";
		subject += Localization.instance.Get("Suggestion");
		string url = "mailto:" + email + "?subject=" + WWW.EscapeURL(subject);
		
		// EscapeURL writes spaces as '+', so these are turned into %20 for mail clients.
		Application.OpenURL(url.Replace("+", "%20"));
    }
}
