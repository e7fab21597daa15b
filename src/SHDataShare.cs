/*
 * Keeps process-wide client state in a lazily created singleton: the login reply, lives lists,
 * scene and level selection, queued notifications and a push token. Login runs one request at a
 * time, merges the saved game with the server's UID, fires and clears waiting callbacks, then
 * uploads the token once a UID exists. Notifications wait while a game is played, and ad and
 * reward events toggle UI input or add gems.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SHDataShare
{
	static bool m_bAppInited = false;
	public static bool IsAppInited { get {return m_bAppInited;} set {m_bAppInited=value; } }

	//editor mode
	public bool isEditMode = true;
	public string currentSceneName = "Lobby";
	
	public int levelIndex;
	public int stageIndex;
	
	public int controlStageType;
	
	// data
	public bool chartboostShown;
	public bool showLevelDialog;

	public bool IsPlayingGame;

	public SHRcvLogin rcvLogin;
	public SHRcvLives rcvAskLives;
	public SHRcvLives rcvSendLives;
	
	private List<string> notifications = new List<string>();
	
	/// <summary>
	/// The constructor is private, so Instance is the only way in. It starts from the saved game
	/// and interstitial config and subscribes to the ad and reward events once, since the instance
	/// is never replaced.
	/// </summary>
	private SHDataShare()
	{
		rcvLogin = new SHRcvLogin();
		SHUserGame.deserialize(out rcvLogin.game);
		SHChartboostConfig.deserialize(out rcvLogin.chartboost);
				
		DDAD.tapjoyEvent += new TapjoyRewardReceived(TapjoyRewardReceivedCallback);
		DDSpread.didShowInterstitialEvent += didShowInterstitial;
		DDSpread.didDismissInterstitialEvent += didDismissInterstitial;
	}
    
	static SHDataShare m_instance;
	public static event loginDidFinish loginEvent;
	public static SHDataShare Instance {
		get {
			if (m_instance == null) {
				m_instance = new SHDataShare();
			}
			
			return m_instance;
		}
	}

	static GameObject m_gameObject;
	/// <summary>
	/// Created on first use and kept across scene loads; a destroyed object compares equal to null
	/// in Unity, so it would be created again.
	/// </summary>
	public static GameObject ShareGameObject {
		get {
			if(m_gameObject == null) {
				m_gameObject = new GameObject("Share Game object");
				UnityEngine.Object.DontDestroyOnLoad(m_gameObject);
			}
			
			return m_gameObject;
		}
	}
	
	private string token;
	private bool isLogining = false;

	#region private functions
	void _login()
	{
		SHSendLogin data = new SHSendLogin();
		
		data.fillData();
		
		var net = new SHInterfaceLogin();
		
		net.loginDelegate = loginDidFinish;
		
		net.login(data);
	}
	
	void _uploadToken()
	{
		SHSendToken data = new SHSendToken();
		data.fillData();
		data.token = token;
		
		var net = new SHInterfaceUpload();
		
		net.uploadTokenDelegate = uploadTokenDidFinish;
		
		net.uploadToken(data);
	}
		
	void _showNotification()
	{
		if(notifications.Count==0){
			return;
		}
		
		foreach(var message in notifications){
			DDAplication.showMessageBox(Localization.instance.Get("Notification"), message);
		}
		
		notifications.Clear();
	}
    #endregion

    #region delegate
    private void uploadTokenDidFinish(SHInterface net, SHRcv result)
    {
    }

    private void loginDidFinish(SHInterface net, SHRcvLogin result)
    {
		isLogining = false;
		
		if(result.status == SHStatus.statusSuccess){
			SHChartboostConfig.serialize(result.chartboost);
						
			SHUserGame game = null;
            SHUserGame.deserialize(out game);
			
			// A zero UID means no account is saved yet, so the server's UID and nick are adopted
			// and written back.
			if(game.UID == 0UL){
				game.UID = result.game.UID;
				game.Nick = result.game.Nick;
				
				SHUserGame.serialize(game);
			}

			// The local save replaces the server's game data, so local progress is kept.
			result.game = game;
			
			rcvLogin = result;
			
			SHLabelDataSource.SendNotification(SHConstant.kCoins);
			SHLabelDataSource.SendNotification(SHConstant.kGolds);
		}

		// Callbacks fire once per reply and are then cleared, so a later Login must register
		// again.
		if(loginEvent!=null){
    		loginEvent(net, result);
			loginEvent = null;
		}
		
		uploadToken();
	}
	#endregion
	
	
    #region public functions
	public bool isNeedLogin()
	{
		return 0 == rcvLogin.game.UID;
	}
	
	public void Login(loginDidFinish callback)
	{
		if(callback!=null){
			// Removing first keeps a callback from being added twice when Login is called again
			// with it.
			loginEvent -= callback;
			loginEvent += callback;
		}
		
		// A call made during a pending login only registers its callback and shares the same
		// reply.
		if(!isLogining) {
			isLogining = true;
			
			_login();
		}
	}
	
	public void uploadToken()
	{
		if(string.IsNullOrEmpty(token)) return;
		
		//登录后上传
		if(rcvLogin.game.UID != 0UL){
			_uploadToken();
		}
	}
	
    /// <summary>
    /// Always stores the token; with no UID yet, loginDidFinish sends it later.
    /// </summary>
    public void uploadToken(string token)
    {
        this.token = token;

        //登录后上传
        if (rcvLogin.game.UID != 0UL) {
            _uploadToken();
        }
    }
    
	public void showNotification()
	{
		if(!IsPlayingGame){
			_showNotification();
		}
	}
	
    /// <summary>
    /// Messages queue while a game is playing and show, in order, on the next call made outside
    /// play.
    /// </summary>
    public void showNotification(string message)
    {
		notifications.Add(message);
	
		if(!IsPlayingGame){
			_showNotification();
		}
	}
	
	public void SaveGame()
	{
		SHUserGame.serialize(rcvLogin.game);
		
		SHLabelDataSource.SendNotification("Game");
	}
    #endregion
	
    #region ChartBoost
    
    private void didDismissInterstitial( string arg ){
		chartboostShown = false;
		
        SHUtility.SetNGUIEventEnable(true);
    }
    
    /// <summary>
    /// Input is off while the interstitial shows and comes back on when it is dismissed.
    /// </summary>
    void didShowInterstitial( string arg ){
		chartboostShown = true;
	
        SHUtility.SetNGUIEventEnable(false);
    }
    #endregion

    #region tapjoy
    private void TapjoyRewardReceivedCallback(int rewards)
    {
		// Gems grow by the reward count, and the game is saved at once.
		rcvLogin.game.Gems += (ulong)rewards;
        SaveGame();
    }
    #endregion
	
	/// <summary>
	/// Both getters return null, not an empty array, when there is nothing to return.
	/// </summary>
	public SHUserGame[] getAskLivesUsers()
	{
		if(rcvAskLives!=null && rcvAskLives.friends!=null && rcvAskLives.friends.Length>0){
			return rcvAskLives.friends;			
		}
		
		return null;
	}
	
	public SHUserGame[] getSendLiveUsers()
	{
		if(rcvSendLives!=null && rcvSendLives.friends!=null && rcvSendLives.friends.Length>0){
			return rcvSendLives.friends;
		}
		
		return null;
	}
}
