/*
 * Spins its object about the z axis at angelPerSecond degrees per second. When loadingTexts is
 * set, its alpha pulses between 0.1 and 1.
 */
using UnityEngine;

public class SHLoadingIcon : MonoBehaviour {
    public UISprite icon;
    public UIWidget loadingTexts;
    public float angelPerSecond = 360;

    /// <summary>
    /// Sign of the per-second alpha change: -1 while fading out, 1 while fading in.
    /// </summary>
    int forwards = -1;

	void Start () {
        if (null == icon) {
            icon = GetComponent<UISprite>();
            if (null == icon) {
                // Without a sprite, only this component is removed.
                Destroy(this);
            }
        }
	}


	void Update () {
	    if (null != loadingTexts) {
            loadingTexts.alpha += forwards * Time.deltaTime;
            if (loadingTexts.alpha >= 1.0f) {
                forwards = -1;
            } else if (loadingTexts.alpha <= 0.1f) {
                forwards = 1;
            }
        }
        gameObject.transform.Rotate(0, 0, -angelPerSecond * Time.deltaTime);
    }
}
