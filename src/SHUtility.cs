using UnityEngine;

/// <summary>
/// Shared helpers: level progress kept in PlayerPrefs, scene loading, dialogs, screen and
/// language settings, NGUI input and interstitials. Stages and levels are zero-based.
/// </summary>
public class SHUtility
{
	#region level progress
	static string levelKey(string name, int stage, int level)
	{
		return string.Format("{0}_{1}_{2}", name, stage, level);
	}

	static bool isLevelValid(int stage, int level)
	{
		return stage >= 0 && stage < SHConstant.scenes && level >= 0 && level < SHConstant.levels;
	}

	/// <summary>
	/// Level 1-1 is always open; others open once unlockLevel has been called for them.
	/// </summary>
	public static bool isLevelUnlocked(int stage, int level)
	{
		if(!isLevelValid(stage, level)) return false;
		if(stage == 0 && level == 0) return true;

		return PlayerPrefs.GetInt(levelKey("kLevelOpen", stage, level), 0) != 0;
	}

	public static void unlockLevel(int stage, int level)
	{
		if(!isLevelValid(stage, level)) return;

		PlayerPrefs.SetInt(levelKey("kLevelOpen", stage, level), 1);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// A stage is open when its first level is.
	/// </summary>
	public static bool isSceneUnlocked(int scene)
	{
		return isLevelUnlocked(scene, 0);
	}

	public static int getLevelStar(int stage, int level)
	{
		return PlayerPrefs.GetInt(levelKey("kLevelStar", stage, level), 0);
	}

	public static void setLevelStar(int stage, int level, int stars)
	{
		PlayerPrefs.SetInt(levelKey("kLevelStar", stage, level), stars);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Best time in seconds; 0 when the level has no record.
	/// </summary>
	public static float getLevelTime(int stage, int level)
	{
		return PlayerPrefs.GetFloat(levelKey("kLevelTime", stage, level), 0f);
	}

	public static void setLevelTime(int stage, int level, float time)
	{
		PlayerPrefs.SetFloat(levelKey("kLevelTime", stage, level), time);
		PlayerPrefs.Save();
	}

	public static int getSceneStars(int scene)
	{
		int stars = 0;
		for(int level = 0; level < SHConstant.levels; level++){
			stars += getLevelStar(scene, level);
		}
		return stars;
	}

	public static int getGameStars()
	{
		int stars = 0;
		for(int scene = 0; scene < SHConstant.scenes; scene++){
			stars += getSceneStars(scene);
		}
		return stars;
	}

	/// <summary>
	/// The level after (stage, level), going on to the next stage's first level; both -1 past the
	/// last level.
	/// </summary>
	public static void getNextLevel(int stage, int level, ref int nextStage, ref int nextLevel)
	{
		nextStage = stage;
		nextLevel = level + 1;
		if(nextLevel >= SHConstant.levels){
			nextStage = stage + 1;
			nextLevel = 0;
		}
		if(!isLevelValid(stage, level) || !isLevelValid(nextStage, nextLevel)){
			nextStage = -1;
			nextLevel = -1;
		}
	}

	/// <summary>
	/// Test archive: every level open with three stars, so every stage and helicopter can be tried.
	/// </summary>
	public static void initArchiveData()
	{
		for(int stage = 0; stage < SHConstant.scenes; stage++){
			for(int level = 0; level < SHConstant.levels; level++){
				PlayerPrefs.SetInt(levelKey("kLevelOpen", stage, level), 1);
				PlayerPrefs.SetInt(levelKey("kLevelStar", stage, level), 3);
			}
		}
		PlayerPrefs.Save();
	}
	#endregion

	#region scenes and dialogs
	/// <summary>
	/// Opens the "Loading" scene, whose LoadScene component then loads sceneName; the queued dialogs go with the scene.
	/// </summary>
	public static void LoadScene(string sceneName)
	{
		SHDialogQueue.SendClearUpDialogNotification();
		SHDataShare.Instance.currentSceneName = sceneName;
		Application.LoadLevel("Loading");
	}

	public static void PopSelectLevelDlg()
	{
		GameObject dlg = Object.Instantiate(Resources.Load("Prefabs/UI/SelectLevel")) as GameObject;
		SHDialogQueue.ShareQueue.InsertDialogToFront(dlg, SHConstant.depthFullScreenDialog);
	}
	#endregion

	#region formatting and device
	/// <summary>
	/// Seconds as minutes, seconds and hundredths: 75.5 gives "01:15.50".
	/// </summary>
	public static string GetTimeStr(float time)
	{
		int hundredths = Mathf.RoundToInt(Mathf.Max(0f, time) * 100f);
		return string.Format("{0:D2}:{1:D2}.{2:D2}", hundredths / 6000, hundredths / 100 % 60, hundredths % 100);
	}

	/// <summary>
	/// HD art is used when the screen is larger than the 960 x 640 design size.
	/// </summary>
	public static bool isHdSupported()
	{
		return Screen.width > SHConstant.designWidth || Screen.height > SHConstant.designHeight;
	}

	public static void SetScreenOrientation(bool portrait)
	{
		Screen.orientation = portrait ? ScreenOrientation.Portrait : ScreenOrientation.LandscapeLeft;
	}

	/// <summary>
	/// The system language when the game has a translation for it (Chinese, Japanese, Korean),
	/// else English.
	/// </summary>
	public static SystemLanguage GetApplicationSystemLanguage()
	{
		SystemLanguage lang = Application.systemLanguage;
		if(lang == SystemLanguage.Chinese || lang == SystemLanguage.Japanese || lang == SystemLanguage.Korean){
			return lang;
		}
		return SystemLanguage.English;
	}

	/// <summary>
	/// Turns NGUI input on or off by enabling the UICamera components, only those on layerName
	/// when one is given.
	/// </summary>
	public static void SetNGUIEventEnable(bool enable, string layerName = null)
	{
		int layer = string.IsNullOrEmpty(layerName) ? -1 : LayerMask.NameToLayer(layerName);
		foreach(UICamera cam in Object.FindObjectsOfType(typeof(UICamera))){
			if(string.IsNullOrEmpty(layerName) || cam.gameObject.layer == layer){
				cam.enabled = enable;
			}
		}
	}

	/// <summary>
	/// Shows a cached interstitial, or caches one for next time; never once ads are removed.
	/// </summary>
	public static void AutoLoadInterstitial()
	{
		if(PlayerPrefs.GetInt(SHConstant.kNoAD, 0) != 0) return;

		if(DDSpread.hasCachedInterstitial()){
			DDSpread.loadChartBoost(0);
		}else{
			DDSpread.cacheInterstitial();
		}
	}
	#endregion
}
