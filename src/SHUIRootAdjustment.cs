/*
 * Sets UIRoot.manualHeight so a target layout (default 960 by 640) fits the screen in the chosen
 * orientation. Awake caches the root before Start uses it. Start also turns NGUI events off when
 * SHDataShare reports chartboostShown.
 */
using UnityEngine;

/// <summary>
/// Add this script alongside UIRoot to force its content to fit the screen no matter what.
/// </summary>

public class SHUIRootAdjustment : MonoBehaviour
{
    public int targetHeight = 640;
    public int targetWidth = 960;

    public ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;

    UIRoot mRoot;

    void Awake()
    {
        mRoot = GetComponent<UIRoot>();
    }


    void Start()
    {
        if (orientation == ScreenOrientation.Portrait || orientation == ScreenOrientation.PortraitUpsideDown)
        {
            PortraitAdjustment();
        }
        else
        {
            LanscapeAdjuestment();
        }

        if (SHDataShare.Instance.chartboostShown)
        {
            SHUtility.SetNGUIEventEnable(false, "NGUI");
        }
    }

    void PortraitAdjustment()
    {
        // In portrait, a screen relatively shorter than the target gets a height of targetWidth
        // times the screen ratio.
        if (((float)Screen.height / Screen.width) < ((float)targetHeight / targetWidth))
        {
            mRoot.manualHeight = Mathf.RoundToInt(targetWidth * (((float)Screen.height / Screen.width)));
        }
        else
        {
            mRoot.manualHeight = targetHeight;
        }

    }

    void LanscapeAdjuestment()
    {
        // A 1024 by 768 landscape screen has ratio 0.75, above 0.667, so manualHeight becomes
        // round(960 × 0.75) = 720 and the 960-unit width still fits.
        if (((float)Screen.height / Screen.width) > ((float)targetHeight / targetWidth))
        {
            mRoot.manualHeight = Mathf.RoundToInt(targetWidth * (((float)Screen.height / Screen.width)));
        }
        else
        {
            mRoot.manualHeight = targetHeight;
        }
    }
}
