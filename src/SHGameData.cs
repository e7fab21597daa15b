using UnityEngine;
using LitJson;

/// <summary>
/// The player's game: server UID and nick, coins and gems. Kept in PlayerPrefs under its own keys
/// (SHUpdateMoney keeps its float coins under kCoins/kGolds apart from these).
/// </summary>
public class SHUserGame
{
	public ulong UID;
	public string Nick;
	public ulong Coins;
	public ulong Gems;

	const string kUID = "kGameUID";
	const string kNick = "kGameNick";
	const string kCoins = "kGameCoins";
	const string kGems = "kGameGems";

	public static void serialize(SHUserGame game)
	{
		if(game == null) return;

		// ulong does not fit PlayerPrefs' int, so numbers are kept as text.
		PlayerPrefs.SetString(kUID, game.UID.ToString());
		PlayerPrefs.SetString(kNick, game.Nick != null ? game.Nick : string.Empty);
		PlayerPrefs.SetString(kCoins, game.Coins.ToString());
		PlayerPrefs.SetString(kGems, game.Gems.ToString());
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Never gives null: with nothing saved it is a new game (UID 0, default coins and gems).
	/// </summary>
	public static void deserialize(out SHUserGame game)
	{
		game = new SHUserGame();
		game.UID = getULong(kUID, 0UL);
		game.Nick = PlayerPrefs.GetString(kNick, string.Empty);
		game.Coins = getULong(kCoins, SHConstant.defaultCoins);
		game.Gems = getULong(kGems, SHConstant.defaultGolds);
	}

	static ulong getULong(string key, ulong defaultValue)
	{
		ulong value;
		return ulong.TryParse(PlayerPrefs.GetString(key, string.Empty), out value) ? value : defaultValue;
	}
}

/// <summary>
/// Chartboost settings from the login reply, kept in PlayerPrefs as JSON.
/// </summary>
public class SHChartboostConfig
{
	const string kConfig = "kChartboostConfig";

	public static void serialize(SHChartboostConfig config)
	{
		if(config == null) return;

		PlayerPrefs.SetString(kConfig, JsonMapper.ToJson(config));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Never gives null: nothing saved or unreadable text gives a new config.
	/// </summary>
	public static void deserialize(out SHChartboostConfig config)
	{
		config = null;
		string json = PlayerPrefs.GetString(kConfig, string.Empty);
		if(!string.IsNullOrEmpty(json)){
			try{
				config = JsonMapper.ToObject<SHChartboostConfig>(json);
			}catch(System.Exception){
			}
		}
		if(config == null){
			config = new SHChartboostConfig();
		}
	}
}

public class SHAppVersion
{
	public bool bNeedUpdate;
	public bool bForceUpdate;
	public string downloadURL;
}

// Parts of the replies that the game does not read yet.
public class SHAD
{
}

public class SHStageInfo
{
}

public class SHTapjoyConfig
{
}

public class SHUserInfo
{
}

public class SHRankMe
{
}

public class SHRankWithin100
{
}

public class SHRankBeyond100
{
}
