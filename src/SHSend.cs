/// <summary>
/// Request payloads sent to the server. fillData fills the shared fields from the app and from the
/// current login state in SHDataShare, sending a null session ID as empty; subclasses call it first
/// and then add their own fields. Level score and ranking requests encode stage and level into one
/// levelID.
/// </summary>
public class SHSend
{
	public ulong uid;
	public string version;
	public string sessionID;
	public string languageCode;

	public SHTypeDevice deviceType;

	public virtual void fillData()
	{
		version = DDAplication.getAppVersion();
		languageCode = DDAplication.getLanguageCode();
		uid = SHDataShare.Instance.rcvLogin.game.UID;
		sessionID = SHDataShare.Instance.rcvLogin.sessionID!=null ? SHDataShare.Instance.rcvLogin.sessionID : string.Empty;
		deviceType = SHTypeDevice.deviceAndroid;
	}
}

public class SHSendToken : SHSend
{
	public string token;
	public string deviceID;
	
	public override void fillData()
	{
		base.fillData();
		deviceID = DDAplication.getDeviceID();
	}
}

public class SHSendLogin : SHSend
{
	public string nickName;
	public string deviceID;
	public string macAddress;
	public string countryCode;
		
	/// <summary>
	/// Fills the data.
	/// </summary>
	public override void fillData()
	{
		base.fillData();
		
		string prefsMac = UnityEngine.PlayerPrefs.GetString(SHConstant.kDeviceMac, string.Empty);
		
		deviceID = DDAplication.getDeviceID();
		nickName = DDAplication.getDeviceName();
		macAddress = string.IsNullOrEmpty(prefsMac) ? DDAplication.getDeviceMac() : prefsMac;
		countryCode = DDAplication.getCountryCode();
		
		// The device ID wins when present and overwrites the MAC; otherwise the MAC fills both, so
		// an empty ID and MAC m give m for both.
		if(!string.IsNullOrEmpty(deviceID)){
			macAddress = deviceID;
		}else if(!string.IsNullOrEmpty(macAddress)){
			deviceID = macAddress;
		}
		
		// Caches the first non-empty value, which may be the device ID, so later logins reuse it
		// as the MAC fallback.
		if(string.IsNullOrEmpty(prefsMac) && !string.IsNullOrEmpty(macAddress)){
			UnityEngine.PlayerPrefs.SetString(SHConstant.kDeviceMac, macAddress);
			UnityEngine.PlayerPrefs.Save();
		}
	}
}

public class SHSendIapVerify : SHSend
{
	public string receipt;
	public SHTypeIapGoods type;
	public string orderID;
}

/// <summary>
/// 向后台提交绑定Facebook帐号数据
/// </summary>
public class SHSendFacebookBind : SHSend
{
	public string facebookID;
	public string facebookNick;
	public string accessToken;
	public double expireDate;
	public string friendsJson;
}

public class SHSendAskLife : SHSend
{
	public string friendsJson;
}

public class SHSendLife : SHSend
{
	public string friendsJson;
}

public class SHSendConfirmLife : SHSend
{
	public string friendsJson;
}

public class SHSendLevelScore : SHSend
{
	public uint levelID = 1;
	public ulong score = 0UL;

	public SHSendLevelScore(uint stages, uint levels)
	{
		// Zero-based indexes map to (stage+1)*1000 + (level+1): stage 0, level 2 gives 1*1000+3 =
		// 1003.
		levelID = (stages + 1) * 1000 + (levels+1);
	}
}

public class SHSendLevelRanking : SHSend
{
	public uint levelID;
	public uint pageIndex;

	public SHSendLevelRanking(uint stages, uint levels)
	{
		pageIndex = 0;
		levelID = (stages + 1) * 1000 + (levels + 1);
	}
}
