/*
 * In Awake, swaps the lobby's stage, helicopter and local reference atlases to HD or SD versions,
 * using the same path and suffix scheme as the game UI.
 */
using UnityEngine;

/// <summary>
/// lobby view init.
/// </summary>
public class LobbyUIInit : MonoBehaviour
{
	public UIAtlas atlasStageLevelRef;	
	public UIAtlas atlasHelicopterRef;
	public UIAtlas atlasLocalRef;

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

        // On HD, for example, this loads pathAtlasHD + "UI/StageLevel_HD".
        atlasStageLevelRef.replacement = Resources.Load(path + "UI/StageLevel_" + resolute, typeof(UIAtlas)) as UIAtlas;
        atlasHelicopterRef.replacement = Resources.Load(path + "UI/Helicopter_" + resolute, typeof(UIAtlas)) as UIAtlas;
        atlasLocalRef.replacement = Resources.Load(path + "UI/EN_" + resolute, typeof(UIAtlas)) as UIAtlas;
	}
}
