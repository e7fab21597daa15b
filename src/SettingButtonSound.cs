/*
 * Toggles the "kSoundOn" preference (1 means on, the default) on click, shows the on or off sprite
 * and sets AudioListener.volume to 1 or 0. Start applies the saved state.
 */
using UnityEngine;

public class SettingButtonSound : MonoBehaviour {
    public UISprite soundSwitch;

    // Use this for initialization
    void Start()
    {
        UpdateState();
    }

    void UpdateState() {
        // Any nonzero stored value counts as on.
        bool playAudio = (PlayerPrefs.GetInt("kSoundOn", 1) == 0) ? false : true;
        if (playAudio) {
            soundSwitch.spriteName = "on";
        }
        else {
            soundSwitch.spriteName = "off";
        }
        AudioListener.volume = playAudio ? 1.0f : 0.0f;
    }

    void OnClick() {
        bool playAudio = (PlayerPrefs.GetInt("kSoundOn", 1) == 0) ? false : true;
        playAudio = !playAudio;

        // The preference is saved before UpdateState reads it back.
        PlayerPrefs.SetInt("kSoundOn", playAudio ? 1 : 0);
        PlayerPrefs.Save();
        UpdateState();
        AudioListener.volume = playAudio ? 1.0f : 0.0f;
    }
}
