/*
 * Wraps network requests. Each interface class, when built, adds its own transport component to
 * one shared GameObject and forwards each request with a private callback. That callback re-raises
 * the reply through a public delegate, with the interface itself as sender. When an interface is
 * finalized it marks its component Unused, and the component destroys itself on its next
 * FixedUpdate.
 */
using UnityEngine;
using LitJson;

public class SHInterface {

    public int RequestID { get; set; }
	
	private static GameObject networkObject;
	public static GameObject NetworkGameObject {
		// Created on first use and kept across scene loads, so components added to it are not
		// destroyed when a scene loads.
		get {
			if( null == networkObject) {
				networkObject = new GameObject("NetworkGameObject");
				MonoBehaviour.DontDestroyOnLoad(networkObject);
			}
			return networkObject;
		}
	}
}

public class SHInterfaceLogin : SHInterface {

	private SHTransformLogin transform;
	
	public SHInterfaceLogin()
	{
		// Every new instance adds another component, so several instances each own one on the same
		// object.
		transform = NetworkGameObject.AddComponent<SHTransformLogin>();
	}
	
	~SHInterfaceLogin()
	{
		// Runs when the wrapper is garbage-collected; it only sets a flag, and the removal happens
		// later in the component's FixedUpdate.
		this.transform.Unused = true;
	}
	
    public void login(SHSendLogin data)
	{
		// The reply arrives through loginDidFinishCallback, not as a return value.
		transform.login(data, this.loginDidFinishCallback);
	}

    public loginDidFinish loginDelegate;
    /// <summary>
    /// Replaces the sender with this wrapper; with no delegate set, the result is dropped.
    /// </summary>
    private void loginDidFinishCallback(SHInterface net, SHRcvLogin result)
	{
		if (loginDelegate != null) loginDelegate(this, result);
	}

}

public class SHInterfaceUpload : SHInterface {

	private SHTransformUpload transform;
	
	public SHInterfaceUpload()
	{
		transform = NetworkGameObject.AddComponent<SHTransformUpload>();
	}
	
	~SHInterfaceUpload()
	{
		this.transform.Unused = true;
	}
	
	/// <summary>
	/// Two independent requests share one component; each has its own delegate, so their replies
	/// stay apart.
	/// </summary>
	public void uploadToken(SHSendToken data)
	{
		transform.uploadToken(data, this.uploadTokenDidFinishCallback);
	}
	
    public void bindFacebook(SHSendFacebookBind data)
    {
        transform.bindFacebook(data, this.bindFacebookDidFinishCallback);
    }

    public uploadTokenDidFinish uploadTokenDelegate;
	/// <summary>
	/// Every request below follows the same pattern: the private callback passes the result on with
	/// this as sender, or drops it if its delegate is null.
	/// </summary>
	private void uploadTokenDidFinishCallback(SHInterface net, SHRcv result)
	{
		if (uploadTokenDelegate != null) uploadTokenDelegate(this, result);
	}

    public bindFacebookDidFinish bindFacebookDelegate;
    private void bindFacebookDidFinishCallback(SHInterface net, SHRcvFacebookBind result)
    {
        if (bindFacebookDelegate != null) bindFacebookDelegate(this, result);
    }

}

public class SHInterfaceGift : SHInterface {
	
	private SHTransformGift transform;
	
	public SHInterfaceGift()
	{
		transform = NetworkGameObject.AddComponent<SHTransformGift>();
	}
	
	~SHInterfaceGift()
	{
		this.transform.Unused = true;
	}
	public void askLife(SHSendAskLife data)
	{
		transform.askLife(data, this.askLifeDidFinishCallback);
	}
    public askLifeDidFinish askLifeDelegate;
    private void askLifeDidFinishCallback(SHInterface net, SHRcv result)
    {
        if (this.askLifeDelegate != null)
            askLifeDelegate(this, result);
    }

    public void sendLife(SHSendLife data)
    {
        transform.sendLife(data, this.sendLifeDidFinishCallback);
    }
    public sendLifeDidFinish sendLifeDelegate;
    private void sendLifeDidFinishCallback(SHInterface net, SHRcv result)
    {
        if (this.sendLifeDelegate != null)
            sendLifeDelegate(this, result);
    }

    public void confirmLife(SHSendConfirmLife data)
    {
        transform.confirmLife(data, this.confirmLifeDidFinishCallback);
    }
    public confirmLifeDidFinish confirmLifeDelegate;
    private void confirmLifeDidFinishCallback(SHInterface net, SHRcvLifeConfirms result)
    {
        if (this.confirmLifeDelegate != null)
            confirmLifeDelegate(this, result);
    }

    public void lifeRequests(SHSend data)
    {
        transform.lifeRequests(data, this.lifeRequestsDidFinishCallback);
    }
    public lifeRequestsDidFinish lifeRequestsDelegate;
    private void lifeRequestsDidFinishCallback(SHInterface net, SHRcvLives result)
    {
        if (this.lifeRequestsDelegate != null)
            lifeRequestsDelegate(this, result);
    }

    public void lifeReceives(SHSend data)
    {
        transform.lifeReceives(data, this.lifeReceivesDidFinishCallback);
    }
    public lifeReceivesDidFinish lifeReceivesDelegate;
    private void lifeReceivesDidFinishCallback(SHInterface net, SHRcvLives result)
    {
        if (this.lifeReceivesDelegate != null)
            lifeReceivesDelegate(this, result);
    }

    public void sendFBLife(SHSendLife data)
    {
        transform.sendFBLife(data, this.sendFBLifeDidFinishCallback);
    }
    public sendFBLifeDidFinish sendFBLifeDelegate;
    private void sendFBLifeDidFinishCallback(SHInterface net, SHRcv result)
    {
        if (this.sendFBLifeDelegate != null)
            sendFBLifeDelegate(this, result);
    }

}

public class SHInterfaceShop : SHInterface {
	
	private SHTransformShop transform;
	
	public SHInterfaceShop()
	{
		transform = NetworkGameObject.AddComponent<SHTransformShop>();
	}
	
	~SHInterfaceShop()
	{
		this.transform.Unused = true;
	}

	public void verify(SHSendIapVerify data)
	{
		transform.verify(data, this.verifyDidFinishCallback);
	}
	public verifyDidFinish verifyDelegate;
	private void verifyDidFinishCallback(SHInterface net, SHRcvIapVerify result)
	{
		if (this.verifyDelegate != null)
			verifyDelegate(this, result);
	}
}







/// <summary>
/// hide transform detail.
/// Use "Unused = true" to destroy this component.
/// </summary>
public class SHTransform : MonoBehaviour {
	private bool m_bUnsed;
	
	public bool Unused { get { return m_bUnsed; } set { m_bUnsed = value; } }
	/// <summary>
	/// Checked every physics step; Destroy removes only this component, not the shared GameObject.
	/// </summary>
	void FixedUpdate()
	{
		if (m_bUnsed) Destroy(this);
	}
}
