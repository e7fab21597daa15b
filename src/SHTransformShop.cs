/*
 * Verifies an Android purchase receipt with the server. verify stores the callback and either
 * sends at once or, when a login is needed, parks the request and logs in first.
 * loginDidFinishCallback then refills and sends the request, or on failure reports an empty
 * SHRcvIapVerify. The coroutine POSTs the receipt, goods type and order ID and passes the parsed
 * result to the callback once.
 */
using UnityEngine;
using System.Collections;

public delegate void verifyDidFinish(SHInterface net, SHRcvIapVerify result);

public class SHTransformShop : SHTransform
{
	//============================================================================================
	private SHSendIapVerify verifyData;
	//============================================================================================
	private verifyDidFinish verifyDelegate;
	//============================================================================================
	void OnDestroy()
	{
		SHDataShare.loginEvent -= loginDidFinishCallback;
	}
	//============================================================================================
	private void loginDidFinishCallback(SHInterface net, SHRcvLogin result)
	{
		if(result.status == SHStatus.statusSuccess)
		{
			if(verifyData != null)
			{
				verifyData.fillData();
				StartCoroutine(_verify(verifyData));			
			}
		}
		else
		{
			if(verifyData != null)
			{
				// A failed login gives the callback a new empty result and then clears it.
				verifyDelegate(null, new SHRcvIapVerify());
				verifyDelegate = null;
			}
		}				
		// The parked request is dropped after either branch so it is not handled twice.
		verifyData = null;
	}
	//============================================================================================
	public void verify(SHSendIapVerify data, verifyDidFinish callback)
	{
		verifyDelegate = callback;
		if(SHDataShare.Instance.isNeedLogin())
		{
			verifyData = data;
			SHDataShare.Instance.Login(loginDidFinishCallback);
		}
		else
		{
			verifyData = null;
			StartCoroutine(_verify(data));
		}
	}
	//============================================================================================
	private IEnumerator _verify(SHSendIapVerify data)
	{
		string url = "https://api.service.example/goods/androidverify/v1.0";
		// The receipt is URL-escaped because it goes into a form-encoded body; goodtype is
		// formatted as an integer.
		string receipt = WWW.EscapeURL(data.receipt);
		string fields = string.Format("receiptdata={0:s}&goodtype={1:d}&orderid={2:s}", receipt, data.type, data.orderID);
		fields = fields + "&" + SHURL.commonPostFields(data);
		byte[] postData = System.Text.Encoding.UTF8.GetBytes(fields);
		WWW request = new WWW(url, postData);
		
		yield return request;
		
		if(verifyDelegate != null)
		{
			SHRcvIapVerify result = null;
			SHJsonParser.parseIapVerify(request.text, out result);
			verifyDelegate(null, result);
			verifyDelegate = null;
		}
	}
	//============================================================================================
}
