/*
 * Shows an update prompt from the version info in the login response. OnEnable subscribes to the
 * login event and checks right away. If login has not succeeded yet, the check waits for the
 * event. With runOnlyOnce, the static isChecked flag is shared by every instance, so the prompt
 * appears once per run across all of them.
 */
using UnityEngine;

public class SHCheckVersion : MonoBehaviour {
    public bool	runOnlyOnce = true;
    private static bool isChecked = false;

    void OnEnable() {
        SHDataShare.loginEvent += loginDidFinish;
        CheckVersion();
    }

    void OnDisable() {
        SHDataShare.loginEvent -= loginDidFinish;
    }

    private void CheckVersion() {
        SHRcvLogin rcv = SHDataShare.Instance.rcvLogin;
        if(rcv.status != SHStatus.statusSuccess) {
            return;
        }

        // This equals !runOnlyOnce || !isChecked. The flag is set even when no update is needed,
        // so any later check by a runOnlyOnce instance does nothing.
        if (!runOnlyOnce || (runOnlyOnce && !isChecked)) {
            isChecked = true;
            if (rcv.version != null && rcv.version.bNeedUpdate) {
                if (rcv.version.bForceUpdate) {
                    // Forced updates offer only OK, and its callback reopens this same box.
                    SHMessageBox.ShowMessageBox(Localization.instance.Get("Update"),
								Localization.instance.Get("The new version is released, please update!"),
                                Localization.instance.Get("OK"),
                                null,
                                ForceUpdateAppCallBack,
                                4);
                } else {
                    SHMessageBox.ShowMessageBox(Localization.instance.Get("Update"),
								Localization.instance.Get("The new version is released, please update!"),
                                Localization.instance.Get("OK"),
                                Localization.instance.Get("Cancel"),
                                UpdateAppCallBack,
                                6);
                }
            }
        }
    }
	
	private void loginDidFinish(SHInterface net, SHRcvLogin result) {
		CheckVersion();
	}

    private void UpdateAppCallBack(SHButton button) {
        // Only Yes opens the download page; Cancel just closes the box.
        if (button == SHButton.Yes) {
            Application.OpenURL(SHDataShare.Instance.rcvLogin.version.downloadURL);
        }
    }

    /// <summary>
    /// Opens the download page, then shows the box again, so a forced update prompt can never be
    /// dismissed.
    /// </summary>
    private void ForceUpdateAppCallBack(SHButton button) {
		Application.OpenURL(SHDataShare.Instance.rcvLogin.version.downloadURL);
		SHMessageBox.ShowMessageBox(Localization.instance.Get("Update"),
				Localization.instance.Get("The new version is released, please update!"),
                Localization.instance.Get("OK"),
                null,
                ForceUpdateAppCallBack,
                4);
    }
}
