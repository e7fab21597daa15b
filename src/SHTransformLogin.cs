/*
 * Sends the login request. login stores the callback and starts a coroutine that POSTs the device
 * and nickname fields, parses the reply into SHRcvLogin and calls the callback once.
 */
using UnityEngine;
using System.Collections;

public class SHTransformLogin : SHTransform
{
	//============================================================================================
	private loginDidFinish loginDelegate;
	//============================================================================================
	public void login(SHSendLogin data, loginDidFinish callback)
	{
		// There is no login check here, since this request is the login itself.
		loginDelegate = callback;
		StartCoroutine(_login(data));
	}
	//============================================================================================
	private IEnumerator _login(SHSendLogin data)
	{
		// Nicknames longer than 20 UTF-16 characters are cut to their first 20 before URL
		// escaping, so a 25-character name sends only 20; the escaped text can still be longer.
		string limitedNick = (data.nickName.Length > 20) ? data.nickName.Substring(0, 20) : data.nickName;
		string nick = WWW.EscapeURL(limitedNick);
		string mac = WWW.EscapeURL(data.macAddress);
		string url = "https://api.service.example/user/login/v1.0";
		string fields = string.Format("country={0:s}&deviceid={1:d}&mac={2:s}&nickname={3:s}", data.countryCode, data.deviceID, mac, nick);
		fields = fields + "&" + SHURL.commonPostFields(data);
		byte[] postData = System.Text.Encoding.UTF8.GetBytes(fields);
		WWW request = new WWW(url, postData);
		
		yield return request;
		
		if(loginDelegate != null)
		{
			SHRcvLogin result = null;
			SHJsonParser.parseLogin(request.text, out result);
			loginDelegate(null, result);
			loginDelegate = null;
		}
	}
	//============================================================================================
}
