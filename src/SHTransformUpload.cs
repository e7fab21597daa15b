/*
 * Uploads a push token and binds a Facebook account to the user on the server. Both requests
 * follow the same pattern: the entry method stores its callback, then either sends at once or
 * parks the request and starts a login through SHDataShare.Instance. loginDidFinishCallback sends
 * each parked request after a successful login, or answers its callback with an empty result, and
 * then drops both. Each coroutine POSTs its own fields plus the shared ones, parses the JSON reply
 * and calls its callback once. Unlike in the other transforms, the two callback fields are public.
 */
using UnityEngine;
using System.Collections;

public delegate void uploadTokenDidFinish(SHInterface net, SHRcv result);
public delegate void bindFacebookDidFinish(SHInterface net, SHRcvFacebookBind result);

public class SHTransformUpload : SHTransform
{
	//============================================================================================
	private SHSendToken tokenData;
	private SHSendFacebookBind facebookData;
	//============================================================================================
	public uploadTokenDidFinish uploadTokenDelegate;
	public bindFacebookDidFinish bindFacebookDelegate;
	//============================================================================================
	void OnDestroy()
	{
		SHDataShare.loginEvent -= loginDidFinishCallback;
	}

	private void loginDidFinishCallback(SHInterface net, SHRcvLogin result)
	{
		if(result.status == SHStatus.statusSuccess)
		{
			if(tokenData != null)
			{
				tokenData.fillData();
				StartCoroutine(_uploadToken(tokenData));			
			}
			if(facebookData != null)
			{
				facebookData.fillData();
				StartCoroutine(_bindFacebook(facebookData));			
			}
		}
		else
		{
			if(tokenData != null)
			{
				uploadTokenDelegate(null, new SHRcv());
				uploadTokenDelegate = null;
			}
			if(facebookData != null)
			{
				// Each parked request is answered separately; a request that was not parked keeps
				// its callback.
				bindFacebookDelegate(null, new SHRcvFacebookBind());
				bindFacebookDelegate = null;
			}
		}				
		tokenData = null;
		facebookData = null;
	}
	
	public void uploadToken(SHSendToken data, uploadTokenDidFinish callback)
	{
		uploadTokenDelegate = callback;
		if(SHDataShare.Instance.isNeedLogin())
		{
			tokenData = data;
			SHDataShare.Instance.Login(loginDidFinishCallback);
		}
		else
		{
			tokenData = null;
			StartCoroutine(_uploadToken(data));
		}
	}

	public void bindFacebook(SHSendFacebookBind data, bindFacebookDidFinish callback)
	{
		bindFacebookDelegate = callback;
		if(SHDataShare.Instance.isNeedLogin())
		{
			facebookData = data;
			SHDataShare.Instance.Login(loginDidFinishCallback);
		}
		else
		{
			facebookData = null;
			StartCoroutine(_bindFacebook(data));
		}
	}

	private IEnumerator _uploadToken(SHSendToken data)
	{
		string url = "https://api.service.example/user/iospush/create/v1.0";
		string token = WWW.EscapeURL(data.token);
		// The token is URL-escaped; deviceID goes in unescaped.
		string fields = string.Format("token={0:s}&deviceid={1:s}", token, data.deviceID);
		fields = fields + "&" + SHURL.commonPostFields(data);
		byte[] postData = System.Text.Encoding.UTF8.GetBytes(fields);
		WWW request = new WWW(url, postData);
		
		yield return request;
		
		if(uploadTokenDelegate != null)
		{
			SHRcv result = new SHRcv();
			SHJsonParser.parseResult(request.text, result);
			uploadTokenDelegate(null, result);
			uploadTokenDelegate = null;
		}
	}
	
	private IEnumerator _bindFacebook(SHSendFacebookBind data)
	{
		string url = "https://api.service.example/friend/bind/facebook/v1.0";
		string token = WWW.EscapeURL(data.accessToken);
		string nick = WWW.EscapeURL(data.facebookNick);
		// The access token and nickname are URL-escaped; facebookID and friendsJson are inserted
		// as is, and expireDate uses the 'f' format specifier.
		string fields = string.Format("facebookuid={0:s}&accesstoken={1:s}&expirationdate={2:f}&fbuids={3:s}&nickname={4:s}",
		                              data.facebookID, token, data.expireDate, data.friendsJson, nick);
		fields = fields + "&" + SHURL.commonPostFields(data);
		byte[] postData = System.Text.Encoding.UTF8.GetBytes(fields);
		WWW request = new WWW(url, postData);
		
		yield return request;
		
		if(bindFacebookDelegate != null)
		{
			// parseFacebookBind supplies the result through its out parameter.
			SHRcvFacebookBind result = null;
			SHJsonParser.parseFacebookBind(request.text, out result);
			bindFacebookDelegate(null, result);
			bindFacebookDelegate = null;
		}
	}
	//============================================================================================
}
