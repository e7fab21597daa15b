/*
 * Holds server endpoint paths and query-string templates for requests; commonPostFields fills the
 * shared template from an SHSend.
 */
using UnityEngine;

public class SHURL
{
	public const string URL_ROOT = "http://game.example";
	
	public const string ResDir = "/StreamingAssets";

	/// <summary>
	/// Placeholders run in this order: language, device type, user ID, session ID and version; only
	/// the version is URL-escaped.
	/// </summary>
	public const string URL_COMMON = "lang={0:s}&devicetype={1:d}&userid={2:d}&sessionid={3:s}&version={4:s}";

	public const string URL_LOGIN = "/user/login/v1.0";
	public const string URL_ASKFOR_LIFE = "/friend/asklife/v1.0";
	public const string URL_LIFE_REQUEST = "/friend/asklife/received/v1.0";
	public const string URL_SEND_LIFE = "/friend/givelife/v1.0";
	public const string URL_RECEIVE_LIFE = "/friend/givelife/list/v1.0";
	public const string URL_ACCPET_LIFE = "/friend/givelife/accept/v1.0";
	public const string URL_FB_SEND_LIFE = "/friend/fblife/v1.0";
	public const string URL_FACEBOOK_BIND = "/friend/bind/facebook/v1.0";
	public const string URL_UPLOAD_SCORE = "/ranking/upload/levelscore/v1.0";
	public const string URL_FRIENDS_SCORE = "/ranking/level/friend/v1.0";
	public const string URL_IAP_VERIFY = "/goods/androidverify/v1.0";
	public const string URL_UPLOAD_TOKEN = "/user/iospush/create/v1.0";

	/// <summary>
	/// Same template as URL_COMMON.
	/// </summary>
	public const string URL_FIELDS_COMMON = "lang={0:s}&devicetype={1:d}&userid={2:d}&sessionid={3:s}&version={4:s}";
	public const string URL_FIELDS_LOGIN = "country={0:s}&deviceid={1:d}&mac={2:s}&nickname={3:s}";
	public const string URL_FIELDS_UPLOAD_TOKEN = "token={0:s}&deviceid={1:s}";

	/// <summary>
	/// expirationdate uses fixed-point format to match the double expireDate in SHSendFacebookBind.
	/// </summary>
	public const string URL_FIELDS_FACEBOOK_BLIND = "facebookuid={0:s}&accesstoken={1:s}&expirationdate={2:f}&fbuids={3:s}&nickname={4:s}";

	public const string URL_FIELDS_ASKFOR_LIFE = "fbuids={0:s}";
	public const string URL_FIELDS_SEND_LIFE = "fuids={0:s}";
	public const string URL_FIELDS_ACCEPT_LIFE = "fuids={0:s}";
	public const string URL_FIELDS_FB_SEND_LIFE = "fbuids={0:s}";

	/// <summary>
	/// lv takes the levelID built by SHSendLevelScore or SHSendLevelRanking, for example 1003.
	/// </summary>
	public const string URL_FIELDS_UPLOAD_SCORE = "lv={0:d}&score={1:d}";
	public const string URL_FIELDS_FRIENDS_SCORE = "lv={0:d}&page={1:d}";

	public const string URL_FIELDS_IAP_VERIFY = "receiptdata={0:s}&goodtype={1:d}&orderid={2:s}";

	/// <summary>
	/// Device type is an enum, so the d format writes its numeric value rather than its name;
	/// fillData has already turned a null session ID into an empty string.
	/// </summary>
	public static string commonPostFields(SHSend data)
	{
		string version = WWW.EscapeURL(data.version);
		return string.Format(SHURL.URL_COMMON, data.languageCode, data.deviceType, data.uid, data.sessionID, version);
	}
}
