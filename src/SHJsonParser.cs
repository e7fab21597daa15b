using LitJson;

/// <summary>
/// Turns server replies into their SHRcv classes. A reply that is empty or not JSON gives a new
/// object whose status is statusNone, never null, so callers only test status.
/// </summary>
public class SHJsonParser
{
	static T parse<T>(string text) where T : SHRcv, new()
	{
		T result = null;
		if(!string.IsNullOrEmpty(text)){
			try{
				result = JsonMapper.ToObject<T>(text);
			}catch(System.Exception){
				result = null;
			}
		}
		return result != null ? result : new T();
	}

	/// <summary>
	/// Fills status and message of a reply object the caller made.
	/// </summary>
	public static void parseResult(string text, SHRcv result)
	{
		if(result == null) return;

		SHRcv rcv = parse<SHRcv>(text);
		result.status = rcv.status;
		result.message = rcv.message;
	}

	public static void parseLogin(string text, out SHRcvLogin result)
	{
		result = parse<SHRcvLogin>(text);
	}

	public static void parseIapVerify(string text, out SHRcvIapVerify result)
	{
		result = parse<SHRcvIapVerify>(text);
	}

	public static void parseFacebookBind(string text, out SHRcvFacebookBind result)
	{
		result = parse<SHRcvFacebookBind>(text);
	}

	public static void parseLifeConfirms(string text, out SHRcvLifeConfirms result)
	{
		result = parse<SHRcvLifeConfirms>(text);
	}

	public static void parseLifeReceives(string text, out SHRcvLives result)
	{
		result = parse<SHRcvLives>(text);
	}
}
