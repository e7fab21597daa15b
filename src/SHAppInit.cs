/*
 * Performs one-time app startup, guarded by the shared IsAppInited flag. It picks the UI language,
 * sets orientation, attaches the ad, purchase, promotion, application and helper components to the
 * shared GameObject, and applies the saved sound setting. It then shows ads unless a purchase
 * disabled them, schedules a reminder notification and logs in. Language is set first so the
 * notification text is localized.
 */
using UnityEngine;

public class SHAppInit : MonoBehaviour
{	
	void Start()
	{
		if(!SHDataShare.IsAppInited){
			InitLanguage();
			
			SHUtility.SetScreenOrientation(false);
			
			GameObject shareGameObject = SHDataShare.ShareGameObject;
			
			//add DDUnityAD
			shareGameObject.AddComponent("DDAD");
			
			//add DDUnityIAP
			shareGameObject.AddComponent("DDIAP");
			
			//add DDUnitySpread
			shareGameObject.AddComponent("DDSpread");
			
			//add DDUnityAplication
			shareGameObject.AddComponent("DDAplication");
			
			shareGameObject.AddComponent("SHMonoBehaviour");
			
			// kSoundOn defaults to 1, so a fresh install starts with sound on; any nonzero value
			// counts as on.
			bool bSound = (PlayerPrefs.GetInt("kSoundOn",1) == 0) ? false : true;
			AudioListener.volume = bSound? 1 : 0;

			int noAD = PlayerPrefs.GetInt("kNoAD");
			if(noAD == 0) {
				DDAD.loadAD();
				DDAD.showAD(true);
				DDAD.moveAdTopRight();
			}
			
			Set7DaysNotification();
			
			// The flag is set before Login, so a later Start of this component in another scene
			// skips the whole setup.
			SHDataShare.IsAppInited = true;
			SHDataShare.Instance.Login(null);
		}
	}
	
	private void InitLanguage()
	{
		// Chinese, Japanese and Korean map to their codes; every other system language falls back
		// to "en".
		if (null != Localization.instance)
		{	
			SystemLanguage systemLang = SHUtility.GetApplicationSystemLanguage();
			if(systemLang == SystemLanguage.Chinese)
			{
				Localization.instance.currentLanguage = "zh";
			}
			else if(systemLang == SystemLanguage.Japanese)
			{
				Localization.instance.currentLanguage = "ja";
			}
			else if(systemLang == SystemLanguage.Korean)
			{
				Localization.instance.currentLanguage = "ko";
			}
			else
			{
				Localization.instance.currentLanguage = "en";
			}
		}
	}
	
	private void Set7DaysNotification()
	{
		// 7 * 24 * 60 * 60 = 604800, the delay of one week in seconds.
		DDAplication.setLocalNotification(Localization.instance.Get("You didn't drive your helicopter for long time, so let's fly skyward!"), 7 * 24 * 60 * 60, 1, 1);
	}
}
