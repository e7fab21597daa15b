/*
 * Binds a UISlider to the saved "kSensitivity" preference (default 0.5). When the value moves
 * enough, it saves it, plays a sound and raises valueChangedEvent.
 */
using UnityEngine;

public class SHSliderControl : MonoBehaviour
{
    UISlider slider;

    /// <summary>
    /// The last saved value. A move from 0.500 to 0.505 is ignored, while 0.500 to 0.510 is saved.
    /// </summary>
    float duplicateValue = 0;

	[Range(0, 1)]
    public float volume = 1;
	[Range(0, 2)]
    public float pitch = 1.0f;
    public AudioClip audioClip;
    public event SliderValueChanged valueChangedEvent;
	
	// Use this for initialization
	void Start ()
	{
        slider = GetComponent<UISlider>();

        duplicateValue = PlayerPrefs.GetFloat("kSensitivity", 0.5f);
        slider.value = duplicateValue;

        EventDelegate.Add(slider.onChange, OnSliderChange);
	}
	
	void OnSliderChange() {
	    if (Mathf.Abs(slider.value - duplicateValue) >= 0.01f) {
            PlayerPrefs.SetFloat("kSensitivity", slider.value);
            duplicateValue = slider.value;
	        // The sound plays only while this component is enabled.
	        if (enabled && null != audioClip) {
	            NGUITools.PlaySound(audioClip, volume, pitch);
	        }
            if (valueChangedEvent != null) {
                valueChangedEvent(slider);
            }
	    }
	}
}
