/*
 * On click, logs and raises settingEvent with SettingButton.Close; nothing happens without
 * subscribers.
 */
using UnityEngine;

public class SettingButtonClose : MonoBehaviour {

    public event SettingDidCloseWithButton settingEvent;

    void OnClick() {
        if (settingEvent != null) {
            Debug.Log(">>>>>SettingButtonClose");
            settingEvent(SettingButton.Close);
        }
    }
}
