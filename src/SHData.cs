/// <summary>
/// Reply payloads from the server: SHRcv carries a status and message, and each subclass adds the
/// fields of one request's answer. SHDataShare keeps the login reply as rcvLogin, with the locally
/// saved game swapped in, and returns the lives replies' friend arrays only when they are
/// non-empty.
/// </summary>
public class SHRcv
{
	public SHStatus status;
	public string message;
}

public class SHRcvLogin : SHRcv
{
	public bool bUnderMaintain;

	public uint secondsPerLife;
	public SHUserGame game;
	public SHAppVersion version;
	public SHChartboostConfig chartboost;
	public SHAD ad;
	
	public SHStageInfo stage;
	public SHTapjoyConfig tapjoy;
	public SHUserInfo user;
	public string sessionID;
}

public class SHRcvIapVerify : SHRcv
{
	public SHTypeIapVerify result;
}

public class SHRcvFacebookBind : SHRcv
{
	public SHUserGame game;
	public SHUserGame[] friends;	
}

public class SHRcvLifeAsk : SHRcv
{
	public SHUserGame[] friends;
}

public class SHRcvLives : SHRcv
{
	public SHUserGame[] friends;

}

public class SHRcvLifeConfirms : SHRcv
{
	public uint lives;
}

public class SHRcvLevelRanking : SHRcv
{
	public SHRankMe me;
	public SHRankWithin100[] within100;
	public SHRankBeyond100 beyond200;
	public SHRankBeyond100 beyond300;
	public SHRankBeyond100 beyond500;
	public bool bMore;
}
