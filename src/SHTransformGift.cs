/*
 * Sends six friend-life requests to the game server; each has a public entry method, a parked-data
 * field, a callback field and a coroutine. An entry method stores the callback. It then either
 * starts the coroutine at once or, when SHDataShare.Instance reports that a login is needed, parks
 * the request and asks SHDataShare to log in with loginDidFinishCallback. When login finishes,
 * each parked request is refilled and sent, or on failure its callback gets an empty result; all
 * parked requests are then dropped. Each coroutine POSTs form fields with WWW, waits, parses the
 * JSON reply and calls the callback once before clearing it.
 */
using UnityEngine;
using System.Collections;

public delegate void askLifeDidFinish(SHInterface net, SHRcv result);
public delegate void sendLifeDidFinish(SHInterface net, SHRcv result);
public delegate void confirmLifeDidFinish(SHInterface net, SHRcvLifeConfirms result);
public delegate void lifeRequestsDidFinish(SHInterface net, SHRcvLives result);
public delegate void lifeReceivesDidFinish(SHInterface net, SHRcvLives result);
public delegate void sendFBLifeDidFinish(SHInterface net, SHRcv result);

public class SHTransformGift : SHTransform
{
	//============================================================================================
	private SHSendAskLife askLifeData;
	/// <summary>
	/// A non-null Data field is a request parked until login finishes. There is one slot per kind,
	/// so a second parked request of the same kind replaces the first.
	/// </summary>
	private SHSendLife sendLifeData;
	private SHSendConfirmLife confirmLifeData;
	private SHSend lifeRequestsData;
	private SHSend lifeReceivesData;
	private SHSendLife sendFBLifeData;
	//============================================================================================
	private askLifeDidFinish askLifeDelegate;
	/// <summary>
	/// Each callback is cleared after it is invoked, so a request kind reports at most once per
	/// stored callback.
	/// </summary>
	private sendLifeDidFinish sendLifeDelegate;
	private confirmLifeDidFinish confirmLifeDelegate;
	private lifeRequestsDidFinish lifeRequestsDelegate;
	private lifeReceivesDidFinish lifeReceivesDelegate;
	private sendFBLifeDidFinish sendFBLifeDelegate;
	//============================================================================================
	void OnDestroy()
	{
		// A static event keeps references to its handlers, so this component's handler is removed
		// when it is destroyed.
		SHDataShare.loginEvent -= loginDidFinishCallback;
	}
	//============================================================================================
	private void loginDidFinishCallback(SHInterface net, SHRcvLogin result)
	{
		if(result.status == SHStatus.statusSuccess)
		{
			if(askLifeData != null)
			{
				// fillData is called on the parked request after login succeeds and before it is
				// sent.
				askLifeData.fillData();
				StartCoroutine(_askLife(askLifeData));			
			}
			if(sendLifeData != null)
			{
				sendLifeData.fillData();
				StartCoroutine(_sendLife(sendLifeData));			
			}
			if(confirmLifeData != null)
			{
				confirmLifeData.fillData();
				StartCoroutine(_confirmLife(confirmLifeData));			
			}
			if(lifeRequestsData != null)
			{
				lifeRequestsData.fillData();
				StartCoroutine(_lifeRequests(lifeRequestsData));			
			}
			if(lifeReceivesData != null)
			{
				lifeReceivesData.fillData();
				StartCoroutine(_lifeReceives(lifeReceivesData));			
			}
			if(sendFBLifeData != null)
			{
				sendFBLifeData.fillData();
				StartCoroutine(_sendFBLife(sendFBLifeData));			
			}
		}
		else
		{
			if(askLifeData != null)
			{
				// On login failure, each parked request's callback gets a new empty result and a
				// null net. The callback is then cleared so a coroutine cannot call it again.
				askLifeDelegate(null, new SHRcv());
				askLifeDelegate = null;
			}
			if(sendLifeData != null)
			{
				sendLifeDelegate(null, new SHRcv());
				sendLifeDelegate = null;
			}
			if(confirmLifeData != null)
			{
				confirmLifeDelegate(null, new SHRcvLifeConfirms());
				confirmLifeDelegate = null;
			}
			if(lifeRequestsData != null)
			{
				lifeRequestsDelegate(null, new SHRcvLives());
				lifeRequestsDelegate = null;
			}
			if(lifeReceivesData != null)
			{
				lifeReceivesDelegate(null, new SHRcvLives());
				lifeReceivesDelegate = null;
			}
			if(sendFBLifeData != null)
			{
				sendFBLifeDelegate(null, new SHRcv());
				sendFBLifeDelegate = null;
			}
		}
		// Cleared after either branch so a later login completion does not send or fail these
		// requests a second time.
		askLifeData = null;
		sendLifeData = null;
		confirmLifeData = null;
		lifeRequestsData = null;
		lifeReceivesData = null;
		sendFBLifeData = null;
	}
	//============================================================================================
	public void askLife(SHSendAskLife data, askLifeDidFinish callback)
	{
		// The callback is stored before branching. A later call of the same kind replaces it, and
		// any earlier coroutine of that kind then reports to the newer callback.
		askLifeDelegate = callback;
		if(SHDataShare.Instance.isNeedLogin())
		{
			askLifeData = data;
			SHDataShare.Instance.Login(loginDidFinishCallback);
		}
		else
		{
			// Discards any request of this kind parked by an earlier call, so a pending login will
			// not send it as well.
			askLifeData = null;
			StartCoroutine(_askLife(data));
		}
	}
	//============================================================================================
	public void sendLife(SHSendLife data, sendLifeDidFinish callback)
	{
		sendLifeDelegate = callback;
		if(SHDataShare.Instance.isNeedLogin())
		{
			sendLifeData = data;
			SHDataShare.Instance.Login(loginDidFinishCallback);
		}
		else
		{
			sendLifeData = null;
			StartCoroutine(_sendLife(data));
		}
	}
	//============================================================================================
	public void confirmLife(SHSendConfirmLife data, confirmLifeDidFinish callback)
	{
		confirmLifeDelegate = callback;
		if(SHDataShare.Instance.isNeedLogin())
		{
			confirmLifeData = data;
			SHDataShare.Instance.Login(loginDidFinishCallback);
		}
		else
		{
			confirmLifeData = null;
			StartCoroutine(_confirmLife(data));
		}
	}
	//============================================================================================
	public void lifeRequests(SHSend data, lifeRequestsDidFinish callback)
	{
		lifeRequestsDelegate = callback;
		if(SHDataShare.Instance.isNeedLogin())
		{
			lifeRequestsData = data;
			SHDataShare.Instance.Login(loginDidFinishCallback);
		}
		else
		{
			lifeRequestsData = null;
			StartCoroutine(_lifeRequests(data));
		}
	}
	//============================================================================================
	public void lifeReceives(SHSend data, lifeReceivesDidFinish callback)
	{
		lifeReceivesDelegate = callback;
		if(SHDataShare.Instance.isNeedLogin())
		{
			lifeReceivesData = data;
			SHDataShare.Instance.Login(loginDidFinishCallback);
		}
		else
		{
			lifeReceivesData = null;
			StartCoroutine(_lifeReceives(data));
		}
	}
	//============================================================================================
	public void sendFBLife(SHSendLife data, sendFBLifeDidFinish callback)
	{
		sendFBLifeDelegate = callback;
		if(SHDataShare.Instance.isNeedLogin())
		{
			sendFBLifeData = data;
			SHDataShare.Instance.Login(loginDidFinishCallback);
		}
		else
		{
			sendFBLifeData = null;
			StartCoroutine(_sendFBLife(data));
		}
	}
	//============================================================================================
	private IEnumerator _askLife(SHSendAskLife data)
	{
		string url = "https://api.service.example/friend/asklife/v1.0";
		// The body is "fbuids=" plus friendsJson as is, then "&" and the shared fields from
		// SHURL.commonPostFields, all encoded as UTF-8.
		string fields = string.Format("fbuids={0:s}", data.friendsJson);
		fields = fields + "&" + SHURL.commonPostFields(data);
		byte[] postData = System.Text.Encoding.UTF8.GetBytes(fields);
		WWW request = new WWW(url, postData);
		
		// Yielding the WWW suspends the coroutine until the response arrives; request.text is read
		// only after that.
		yield return request;
		
		// The null check skips parsing when the callback was already used or never set.
		if(askLifeDelegate != null)
		{
			SHRcv result = new SHRcv();
			SHJsonParser.parseResult(request.text, result);
			askLifeDelegate(null, result);
			askLifeDelegate = null;
		}
	}
	//============================================================================================
	private IEnumerator _sendLife(SHSendLife data)
	{
		string url = "https://api.service.example/friend/givelife/v1.0";
		// Uses the key fuids here, while the ask and Facebook requests use fbuids.
		string fields = string.Format("fuids={0:s}", data.friendsJson);
		fields = fields + "&" + SHURL.commonPostFields(data);
		byte[] postData = System.Text.Encoding.UTF8.GetBytes(fields);
		WWW request = new WWW(url, postData);
		
		yield return request;
		
		if(sendLifeDelegate != null)
		{
			SHRcv result = new SHRcv();
			SHJsonParser.parseResult(request.text, result);
			sendLifeDelegate(null, result);
			sendLifeDelegate = null;
		}
	}
	//============================================================================================
	private IEnumerator _confirmLife(SHSendConfirmLife data)
	{
		string url = "https://api.service.example/friend/givelife/accept/v1.0";
		string fields = string.Format("fuids={0:s}", data.friendsJson);
		fields = fields + "&" + SHURL.commonPostFields(data);
		byte[] postData = System.Text.Encoding.UTF8.GetBytes(fields);
		WWW request = new WWW(url, postData);
		
		yield return request;
		
		if(confirmLifeDelegate != null)
		{
			SHRcvLifeConfirms result = null;
			// parseLifeConfirms supplies the result through its out parameter, so result starts as
			// null.
			SHJsonParser.parseLifeConfirms(request.text, out result);
			confirmLifeDelegate(null, result);
			confirmLifeDelegate = null;
		}
	}
	//============================================================================================
	private IEnumerator _lifeRequests(SHSend data)
	{
		string url = "https://api.service.example/friend/asklife/received/v1.0";
		// The body holds only the shared fields, with no fields specific to this request.
		string fields = SHURL.commonPostFields(data);
		byte[] postData = System.Text.Encoding.UTF8.GetBytes(fields);
		WWW request = new WWW(url, postData);
		
		yield return request;
		
		if(lifeRequestsDelegate != null)
		{
			SHRcvLives result = null;
			// Both the request list and the receive list are parsed by parseLifeReceives into
			// SHRcvLives.
			SHJsonParser.parseLifeReceives(request.text, out result);
			lifeRequestsDelegate(null, result);
			lifeRequestsDelegate = null;
		}
	}
	//============================================================================================
	private IEnumerator _lifeReceives(SHSend data)
	{
		string url = "https://api.service.example/friend/givelife/list/v1.0";
		string fields = SHURL.commonPostFields(data);
		byte[] postData = System.Text.Encoding.UTF8.GetBytes(fields);
		WWW request = new WWW(url, postData);
		
		yield return request;
		
		if(lifeReceivesDelegate != null)
		{
			SHRcvLives result = null;
			SHJsonParser.parseLifeReceives(request.text, out result);
			lifeReceivesDelegate(null, result);
			lifeReceivesDelegate = null;
		}
	}
	//============================================================================================
	private IEnumerator _sendFBLife(SHSendLife data)
	{
		string url = "https://api.service.example/friend/fblife/v1.0";
		// Same body layout as the ask request: fbuids with friendsJson, then the shared fields.
		string fields = string.Format("fbuids={0:s}", data.friendsJson);
		fields = fields + "&" + SHURL.commonPostFields(data);
		byte[] postData = System.Text.Encoding.UTF8.GetBytes(fields);
		WWW request = new WWW(url, postData);
		
		yield return request;
		
		if(sendFBLifeDelegate != null)
		{
			SHRcv result = new SHRcv();
			SHJsonParser.parseResult(request.text, result);
			sendFBLifeDelegate(null, result);
			sendFBLifeDelegate = null;
		}
	}
	//============================================================================================
}
