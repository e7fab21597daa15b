/*
 * In Awake, points the game scene's reference atlases and number font at the HD or SD resources.
 * This runs before any Start method in the scene, so UI scripts see the chosen set from their
 * first use.
 */
using UnityEngine;

/// <summary>
/// Game view init.
/// </summary>
public class GameUIInit : MonoBehaviour
{
	public UIAtlas atlasGUIRef;
	public UIAtlas atlasHelicopterRef;
	public UIAtlas atlasCommonRef;
	public UIAtlas atlasLocalRef;

	public UIFont fontNumRef;
	
	void Awake()
	{
		LoadAtlas();
	}
	
	// Use this for initialization
	void Start () {
	}
	
	void LoadAtlas()
	{
		bool bHDResource = SHUtility.isHdSupported();
		string resolute = bHDResource?"HD":"SD";
		string path = bHDResource?SHConstant.pathAtlasHD:SHConstant.pathAtlasSD;


        // Each path joins the folder, a subfolder and a name with the resolution suffix, so the SD
        // GUI atlas loads from pathAtlasSD + "GUI/GUI_SD".
        atlasGUIRef.replacement = Resources.Load(path + "GUI/GUI_" + resolute, typeof(UIAtlas)) as UIAtlas;
        atlasHelicopterRef.replacement = Resources.Load(path + "UI/Helicopter_" + resolute, typeof(UIAtlas)) as UIAtlas;
        atlasCommonRef.replacement = Resources.Load(path + "UI/Commom_" + resolute, typeof(UIAtlas)) as UIAtlas;
        atlasLocalRef.replacement = Resources.Load(path + "UI/EN_" + resolute, typeof(UIAtlas)) as UIAtlas;
        fontNumRef.replacement = Resources.Load(path + "Font/GNum_" + resolute, typeof(UIFont)) as UIFont;
	}
}
