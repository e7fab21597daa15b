/*
 * Runs one level: it loads the level's time limits, places the helicopter on the takeoff marker
 * and drives play through the gameState machine in Update. Awake resets everything, so the
 * helicopter control exists before Start, which may open the tutorial. Tutorial states stop time
 * with timeScale 0, show hint widgets and wait for a stick position or a tap before returning to
 * Playing. Playing tracks time, distance and altitude and moves on to crash, timeout or landing.
 * ShowNextPassHaloNew advances the halo route that ends at the landing pad, and the popup
 * callbacks decide which scene loads next.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour {
    /// <summary>
    /// Set in Awake so other components can reach the running manager.
    /// </summary>
    public static GameManager sharedInstance;
	const float distanceThreshold = 20.0f;
	
	[HideInInspector]
	public GameObject[] passhalos;
	
	[HideInInspector]
	public int currentPassHaloIndex;
	[HideInInspector]
	public GameObject currentTarget;
	
	Transform currentPlaneTransform;
	PlaneControl currentPlaneControl;
	
	HelicopterControl currentHeliControl;
	
	Transform landPositionTransform;
	
	[HideInInspector]
	public GameState gameState = GameState.WaitStart;
	
	[HideInInspector]
	public LevelStarTime levelStarTime;
	
	[HideInInspector]
	public float distance;
	[HideInInspector]
	public float altitude;
	[HideInInspector]
	public float usedTime;
	[HideInInspector]
	public float surplusTime;
	[HideInInspector]
	public int starNum;
	
	/// <summary>
	/// Seconds spent in Explosion and WaitWin before the result popup opens.
	/// </summary>
	float explosionTimeCount;
	float winTimeCount;
	
    public AudioClip fx_explosion;
    public AudioClip fx_best_score;
	
	/// <summary>
	/// Time scale restored when the pause popup's Continue is chosen.
	/// </summary>
	[HideInInspector]
	public float lastTimeScale = 1.0f;
	
	void Awake ()
	{
        sharedInstance = this;
		// Done in Awake so that levelStarTime, the landing pad and currentHeliControl are ready
		// when Start runs.
		ResetGame ();
	}
	
	/// <summary>
	/// hints and hintWidgets stay null unless the tutorial starts; the null check on hints in
	/// Playing keeps hints off in every other level.
	/// </summary>
	Hint[] hints;
	/// <summary>
	/// Tutorial step counter. It indexes both hints and SHConstant.hints, so the Hint components
	/// line up with the steps in order.
	/// </summary>
	int currentHintIndex;
	List<GameObject> hintWidgets;
	float hintTimeCount;
	
	GameObject currentTargetCopy;
	
	[HideInInspector]
	public bool hasHitArrow;
	
	void Start ()
	{
		// Remote notifications wait while a level is played and are shown when it is left.
		SHDataShare.Instance.IsPlayingGame = true;
		// The tutorial runs only on the first level of the first stage with stored helicopter
		// choice 1, which is also the default when nothing is stored.
		if (SHDataShare.Instance.stageIndex == 0 && SHDataShare.Instance.levelIndex == 0 && PlayerPrefs.GetInt ("kSelectPlane", 1) == 1) {
			hintWidgets = new List<GameObject> ();
			hints = GameObject.Find ("/Hints").GetComponents<Hint> ();
			gameState = GameState.HintPower;
			// With timeScale 0, physics and Time.deltaTime stop, but Update still runs and reads
			// the joysticks.
			Time.timeScale = 0;
			CreateHint ();
			currentHeliControl.audio.volume = 0.0f;
		}
	}
	
	void Update ()
	{		
		switch (gameState) {
		case GameState.HintPower:
			// Each stick-driven hint waits for a set deflection, here the right stick pushed fully
			// up; step 1 then waits in Playing.
			if (currentHeliControl.rightJoystick.axis.y >= 1.0f) {
				Time.timeScale = 1.0f;
				foreach (GameObject go in hintWidgets) {
					Destroy (go);
				}
				hintWidgets.Clear ();
				currentHintIndex++;
				gameState = GameState.Playing;
				
				currentHeliControl.audio.volume = 1.0f;
			}
			break;
		case GameState.HintRotation:
			if (currentHeliControl.rightJoystick.axis.x <= -0.5f) {
				Time.timeScale = 1.0f;
				foreach (GameObject go in hintWidgets) {
					Destroy (go);
				}
				hintWidgets.Clear ();
				currentHintIndex++;
				gameState = GameState.Playing;
				hintTimeCount = 0;
				
				currentHeliControl.audio.volume = 1.0f;
			}
			
			break;
		case GameState.HintMove:
			if (currentHeliControl.leftJoystick.axis.y >= 1.0f) {
				Time.timeScale = 1.0f;
				foreach (GameObject go in hintWidgets) {
					Destroy (go);
				}
				hintWidgets.Clear ();
				currentHintIndex++;
				gameState = GameState.Playing;
				hintTimeCount = 0;
				
				currentHeliControl.audio.volume = 1.0f;
			}
			
			break;
		case GameState.HintSpeed:
			// Tap-driven hints move on when a touch begins. The speed hint chains straight into
			// the direction hint without restoring time.
			if (Input.touchCount > 0) {
				Touch touch = Input.GetTouch (0);
				if (touch.phase == TouchPhase.Began) {
					foreach (GameObject go in hintWidgets) {
						Destroy (go);
					}
					hintWidgets.Clear ();
					currentHintIndex++;
					gameState = GameState.HintDirection;
					CreateHint ();
				}
			}
			
			break;
		case GameState.HintDirection:
			if (Input.touchCount > 0) {
				Touch touch = Input.GetTouch (0);
				if (touch.phase == TouchPhase.Began) {
					Time.timeScale = 1;
					foreach (GameObject go in hintWidgets) {
						Destroy (go);
					}
					hintWidgets.Clear ();
					currentHintIndex++;
					gameState = GameState.Playing;
					hintTimeCount = 0;
					
					currentHeliControl.audio.volume = 1.0f;
				}
				
			}
			break;
			
		// The halo hint likewise chains into the camera hint while time stays stopped.
		case GameState.HintHalo:
			if (Input.touchCount > 0) {
				Touch touch = Input.GetTouch (0);
				if (touch.phase == TouchPhase.Began) {
					foreach (GameObject go in hintWidgets) {
						Destroy (go);
					}
					hintWidgets.Clear ();
					currentHintIndex++;
					gameState = GameState.HintCamera;
					CreateHint ();
				}
			}
			
			break;
			
		case GameState.HintCamera:
			if (Input.touchCount > 0) {
				Touch touch = Input.GetTouch (0);
				if (touch.phase == TouchPhase.Began) {
					Time.timeScale = 1.0f;
					foreach (GameObject go in hintWidgets) {
						Destroy (go);
					}
					hintWidgets.Clear ();
					currentHintIndex++;
					gameState = GameState.Playing;
					hintTimeCount = 0;
					
					currentHeliControl.audio.volume = 1.0f;
				}
				
			}
			break;
		case GameState.HintLandPower:
			if (currentHeliControl.rightJoystick.axis.y < -0.5f) {
				Time.timeScale = 1;
				foreach (GameObject go in hintWidgets) {
					Destroy (go);
				}
				hintWidgets.Clear ();
				currentHintIndex++;
				gameState = GameState.Playing;
				hintTimeCount = 0;
				
				currentHeliControl.audio.volume = 1.0f;
			}
			break;
		case GameState.WaitStart:
			// Play begins once the right stick moves up at all.
			if (currentHeliControl.rightJoystick.axis.y > 0) {
				gameState = GameState.Playing;
			}
			break;
		case GameState.Playing:
			PlayingGame ();
			// Step 1 triggers above altitude 2. Steps 2, 3 and 5 trigger 2, 4 and 4 seconds after
			// the previous hint closed, and step 7 triggers within 50 of the pad above altitude
			// 10. Steps 4 and 6 come from the chained tap hints, and step 8 ends the tutorial.
			if (hints != null) {
				hintTimeCount += Time.deltaTime;
				if (currentHintIndex == 1 && altitude > 2) {
					gameState = GameState.HintRotation;
					Time.timeScale = 0;
					CreateHint ();
					currentHeliControl.audio.volume = 0.0f;
				} else if (currentHintIndex == 2 && hintTimeCount > 2.0f) {
					gameState = GameState.HintMove;
					Time.timeScale = 0;
					CreateHint ();
					currentHeliControl.audio.volume = 0.0f;
				} else if (currentHintIndex == 3 && hintTimeCount > 4.0f) {
					gameState = GameState.HintSpeed;
					Time.timeScale = 0;
					CreateHint ();
					currentHeliControl.audio.volume = 0.0f;
				} else if (currentHintIndex == 5 && hintTimeCount > 4.0f) {
					gameState = GameState.HintHalo;
					Time.timeScale = 0.0f;
					CreateHint ();
					currentHeliControl.audio.volume = 0.0f;
				} else if (currentHintIndex == 7 && distance < 50 && altitude > 10) {
					gameState = GameState.HintLandPower;
					Time.timeScale = 0;
					CreateHint ();
					currentHeliControl.audio.volume = 0.0f;
				}
				
			}
			break;
		case GameState.WaitWin:
			winTimeCount += Time.deltaTime;
			// 1.6 seconds of scaled time on the pad pass before the win is counted.
			if (winTimeCount > 1.6f) {
				
				
				int gameStars = SHUtility.getGameStars ();
				// Unlock states of the six helicopter types are taken before and after
				// HandleGameWin stores the new stars; type 0 counts as always unlocked.
				bool[] oldLockTypes = new bool[6];
				oldLockTypes [0] = true;
				for (int i = 1; i < 6; i++) {
					oldLockTypes [i] = gameStars >= SHConstant.unLockType [i];
				}
				
				HandleGameWin ();
				gameStars = SHUtility.getGameStars ();
				
				bool[] newLockTypes = new bool[6];
				newLockTypes [0] = true;
				for (int i = 1; i < 6; i++) {
					newLockTypes [i] = gameStars >= SHConstant.unLockType [i];
				}
				
				// Finds the first type this win unlocked. If stars rise from below
				// SHConstant.unLockType[2] to at least it, findex is 2 and the unlock message
				// shows first.
				int findex = -1;
				for(int i = 1; i < 6; ++i)
				{
					if(!oldLockTypes[i] && newLockTypes[i])
					{
						findex = i;
						break;
					}
				}
				
				if(findex >= 0)
				{
					gameState = GameState.UnlockHint;
					string tip = string.Format(Localization.instance.Get("Helicopter {0} is unlocked."), SHConstant.planeName[findex]);
					// The message box's callback goes on to ResultGameWin, so the result popup
					// still follows.
					SHMessageBox.ShowMessageBox(null, tip, null, null, HintUnlockMsgCallback, 5);
				}
				else
				{
					ResultGameWin();
				}
			}
			break;
		case GameState.Explosion:
			explosionTimeCount += Time.deltaTime;
			// Two seconds after the crash, the explosion gives way to the crash result.
			if (explosionTimeCount > 2.0f) {
				gameState = GameState.GameOver;
				SHUtility.AutoLoadInterstitial();
				ResultInit.ResultPop (ResultType.Crash, false, 0, usedTime, ResultDidCloseWithButtonCallback);
			}
			break;
		case GameState.GameOver:
			break;
		}
	}
	
	public void HintUnlockMsgCallback(SHButton button)
	{
		ResultGameWin();
	}

	void CreateHint ()
	{
		Hint hint = hints [currentHintIndex];
		
		//createPanel
		GameObject panel = Object.Instantiate (Resources.Load ("Prefabs/GUI/Hint")) as GameObject;
		panel.transform.parent = hint.parent;
		panel.transform.localPosition = hint.panelPos;
		panel.transform.localScale = Vector3.one;
		
		Transform direct = panel.transform.FindChild ("Direct");
		direct.localPosition = hint.directPos;
		direct.localEulerAngles = Vector3.forward * hint.directAngle;
		if (!hint.hasDirect) {
			direct.gameObject.SetActive (false);
		}
		
		Transform label = panel.transform.FindChild ("Label");

        // The label shows the localized string for this step's key in SHConstant.hints.
        label.GetComponent<UILabel>().text = Localization.instance.Get(SHConstant.hints[currentHintIndex]);
		
		// Every widget created goes into hintWidgets, so the dismissing branch in Update destroys
		// it.
		hintWidgets.Add (panel);
		
		if (!hint.hasHand) {
			return;
		}
		//createHand
		GameObject hand = Object.Instantiate (Resources.Load ("Prefabs/GUI/Hand")) as GameObject;
		hand.transform.parent = hint.parent;
		hand.transform.localPosition = hint.handStartPos;
		hand.transform.localScale = Vector3.one;
		
		// ignoretimescale keeps the hand looping between its start and end positions while
		// timeScale is 0.
		iTween.MoveTo (hand, iTween.Hash (
            "position", hint.handEndPos,
            "islocal", true,
            "easetype", iTween.EaseType.linear,
            "time", hint.handTime,
            "looptype", iTween.LoopType.loop,
            "ignoretimescale", true));
		
		hintWidgets.Add (hand);
	}
	
	void CalculateDistance ()
	{
		// Measured on the ground plane only: with the helicopter at (3, 50, 4) and the pad at (0,
		// 0, 0), the distance is 5 whatever the height.
		Vector3 pos = currentPlaneTransform.position;
		pos.y = 0;
		
		Vector3 target = landPositionTransform.position;
		target.y = 0;
		
		// Rounded to a whole number but stored as a float.
		distance = Mathf.RoundToInt (Vector3.Distance (pos, target));
	}
	
	void PlayingGame ()
	{
		// Both timers run on scaled time, so they stop while timeScale is 0.
		usedTime += Time.deltaTime;
		surplusTime -= Time.deltaTime;
		
		CalculateDistance ();
		
		RaycastHit hit;
		// The mask keeps every layer except 2 and 9, because -1 has all bits set and subtracting
		// 1<<2 and 1<<9 clears those two. altitude subtracts posY, the same offset added at
		// takeoff, and keeps its last value when nothing is hit below.
		if (Physics.Raycast (currentPlaneTransform.position, Vector3.down, out hit, Mathf.Infinity, (-1) - (1 << 2) - (1 << 9))) {
			altitude = hit.distance - currentHeliControl.posY;
		}
		
		// These keys open a result popup directly, leaving gameState as it is.
		if (Input.GetKeyDown ("w")) {
			int totalScore = 3;
			ResultInit.ResultPop (ResultType.Win, true, totalScore, usedTime, ResultDidCloseWithButtonCallback);
		} else if (Input.GetKeyDown ("c")) {
			ResultInit.ResultPop (ResultType.Crash, false, 0, usedTime, ResultDidCloseWithButtonCallback);
		} else if (Input.GetKeyDown ("t")) {
			ResultInit.ResultPop (ResultType.TimeUp, false, 0, usedTime, ResultDidCloseWithButtonCallback);
		}
		
		// In one step a crash takes precedence over timeout and landing.
		if (currentHeliControl.isCrashed) {
			gameState = GameState.Explosion;
			audio.clip = fx_explosion;
			audio.Play ();
			
			CameraControl cameraControl = Camera.main.GetComponent<CameraControl> ();
			// Clearing plane stops CameraControl from following the destroyed helicopter and
			// switches it to the free view.
			cameraControl.plane = null;
			
			Vector3 cameraPos = cameraControl.thirdPersonFollowCameraPos.position;
			Vector3 cameraForward = cameraControl.thirdPersonFollowCameraPos.TransformDirection (Vector3.forward);
			
			// The explosion is spawned 10 units ahead of the follow camera, so it appears in view.
			Vector3 explosionPos = cameraPos + 10.0f * cameraForward;
			
			Object.Instantiate (Resources.Load ("Prefabs/Effect/PlaneExplosion"), explosionPos, Quaternion.identity);
			Destroy (currentHeliControl.gameObject);
		} else if (usedTime > levelStarTime.timeOutTime) {
			TurnOffPlaneSound ();
			gameState = GameState.GameOver;
			SHUtility.AutoLoadInterstitial();
			ResultInit.ResultPop (ResultType.TimeUp, false, 0, usedTime, ResultDidCloseWithButtonCallback);
			surplusTime = 0;
		} else if (currentHeliControl.isOnLandPosition && currentHeliControl.isGrounded && currentTarget.tag == "LandPosition") {
			gameState = GameState.WaitWin;
		}
	}
	
	void HandleGameWin ()
	{
		TurnOffPlaneSound ();
		currentHeliControl.rigidbody.velocity = Vector3.zero;
		
		// Checked in order. With threeStarTime 40 and twoStarTime 60, 35 seconds gives 3 stars, 50
		// gives 2 and 70 gives 1.
		if (usedTime < levelStarTime.threeStarTime) {
			starNum = 3;
		} else if (usedTime < levelStarTime.twoStarTime) {
			starNum = 2;
		} else {
			starNum = 1;
		}
		
		int nextStageIndex = -1;
		int nextLevelIndex = -1;
		
		SHUtility.getNextLevel(SHDataShare.Instance.stageIndex, SHDataShare.Instance.levelIndex, ref nextStageIndex, ref nextLevelIndex);
		// nextStageIndex stays negative when no next level is reported, so nothing is unlocked
		// then.
		if(nextStageIndex >= 0)
		{
			SHUtility.unlockLevel(nextStageIndex, nextLevelIndex);
		}
		
		float bestTime = SHUtility.getLevelTime(SHDataShare.Instance.stageIndex, SHDataShare.Instance.levelIndex);
		// A stored time of 0 or less counts as no record, so any finishing time becomes the best.
		if(bestTime <= 0){
			bestTime = Mathf.Infinity;
		}
		
		if(usedTime < bestTime)
		{
			SHUtility.setLevelTime(SHDataShare.Instance.stageIndex, SHDataShare.Instance.levelIndex, usedTime);
		}
		
		// Stars are stored only when they beat the previous best.
		int bestStars = SHUtility.getLevelStar(SHDataShare.Instance.stageIndex, SHDataShare.Instance.levelIndex);
		if(starNum > bestStars)
		{
			SHUtility.setLevelStar(SHDataShare.Instance.stageIndex, SHDataShare.Instance.levelIndex, starNum);
		}
		
		landPositionTransform.GetComponent<Renderer> ().enabled = false;
	}
	
	void ResultGameWin()
	{
		audio.clip = fx_best_score;
		audio.Play();
		
		// In GameOver, Update does nothing more for this level.
		gameState = GameState.GameOver;
		SHUtility.AutoLoadInterstitial();
		ResultInit.ResultPop (ResultType.Win, true, starNum, usedTime, ResultDidCloseWithButtonCallback);
	}
	
	public void RetryDidCloseWithButtonCallback(RetryButton button)
	{
		int nextStage = -1;
		int nextLevel = -1;	
		// Retry reloads the current stage's scene. Next first moves the shared indices to the
		// following level, then loads that stage's scene.
		SHUtility.getNextLevel(SHDataShare.Instance.stageIndex, SHDataShare.Instance.levelIndex, ref nextStage, ref nextLevel);
		
		if(button == RetryButton.Retry)
		{
			Debug.Log(">>>retry");
		}
		else if(button == RetryButton.Next)
		{
			Debug.Log(">>>next");
			SHDataShare.Instance.stageIndex = nextStage;
			SHDataShare.Instance.levelIndex = nextLevel;
		}
		SHUtility.LoadScene("Scene" + SHDataShare.Instance.stageIndex);
	}
	
	public void PlaneDidCloseWithButtonCallback(PlaneButton button)
	{
		if(button == PlaneButton.Close)
		{
			Debug.Log(">>>close shop");
			
			int nextStage = -1;
			int nextLevel = -1;
			SHUtility.getNextLevel(SHDataShare.Instance.stageIndex, SHDataShare.Instance.levelIndex, ref nextStage, ref nextLevel);
			
			Debug.Log(SHDataShare.Instance.stageIndex+"/"+SHDataShare.Instance.levelIndex);
			Debug.Log(nextStage+"/"+nextLevel);
			
			// Next is offered only when a following level exists and is unlocked.
			bool nextUnlock = false;
			if (nextStage < 0) {
				nextUnlock = false;	
			}
			else
			{
				nextUnlock = SHUtility.isLevelUnlocked(nextStage, nextLevel);
			}

			
			ReTryAndNext.RetryAndNextPop(nextUnlock, RetryDidCloseWithButtonCallback);
		}
		else if(button == PlaneButton.Restore)
		{
			Debug.Log(">>>shop restore");
			
			SHIap.Instance.Restore();
		}
	}
	public void ResultDidCloseWithButtonCallback(ResultButton button)
	{
		if(button == ResultButton.Home)
		{
			Debug.Log(">>>back home");
			SHUtility.LoadScene("Lobby");
		}
		else if(button == ResultButton.Next)
		{
			Debug.Log(">>>go to next level");
			PlaneSceneInit.PlaneScenePop(PlaneDidCloseWithButtonCallback, true);
		}
		else if(button == ResultButton.Restart)
		{
			// Restart goes through the pause handler, which resets timeScale before reloading.
			PauseDidCloseWithButtonCallback(PauseButton.Restart);
		}
		else if(button == ResultButton.Stage)
		{
			Debug.Log(">>>select stage");
			// Stage differs from Home only by setting controlStageType to 1 before loading the
			// lobby.
			SHDataShare.Instance.controlStageType = 1;
			SHUtility.LoadScene("Lobby");
		}
	}
	
	public void SettingDidCloseWithButtonCallback(SettingButton button)
	{
		Debug.Log(">>>close setting");
	}
	
	public void PauseDidCloseWithButtonCallback(PauseButton button)
	{
		if(button == PauseButton.Continue)
		{
			Debug.Log(">>>resume game");
			// Restores the stored time scale and the helicopter volume saved by TurnOffPlaneSound.
			Time.timeScale = lastTimeScale;
			
			TurnOnPlaneSound ();
		}
		else if(button == PauseButton.Home)
		{
			Debug.Log(">>>back home");
			// Time.timeScale carries over scene loads, so it is reset to 1 before leaving.
			Time.timeScale = 1;
			SHUtility.LoadScene("Lobby");
		}
		else if(button == PauseButton.Restart)
		{
			Debug.Log(">>>reset game");
			Time.timeScale = 1;
			SHUtility.LoadScene("Scene" + SHDataShare.Instance.stageIndex);
		}
		else if(button == PauseButton.Set)
		{
			Debug.Log(">>>setting");
			SettingInit.SettingPop(SettingDidCloseWithButtonCallback);
		}
		else if(button == PauseButton.Stage)
		{
			Debug.Log(">>>select stage");
			Time.timeScale = 1;
			SHDataShare.Instance.controlStageType = 1;
			SHUtility.LoadScene("Lobby");
		}
	}
	
	public void ResetGame ()
	{
		// In edit mode, star times come from a LevelData-tagged object in the scene, or from a
		// fresh LevelStarTime with its defaults when there is none.
		if (SHDataShare.Instance.isEditMode) {
			GameObject levelInfo = GameObject.FindGameObjectWithTag ("LevelData");
			
			if (levelInfo != null) {
				levelStarTime = levelInfo.GetComponent<LevelStarTime> ();
			}
			
			if (levelStarTime == null) {
				levelStarTime = gameObject.AddComponent<LevelStarTime> ();

			}
		} else {
			// Indices are zero-based but names are one-based: stage 0, level 2 loads
			// LevelData/level1/level1_3.
			string stageStr = "" + (SHDataShare.Instance.stageIndex + 1);
			string levelStr = "" + (SHDataShare.Instance.levelIndex + 1);
			
			string prefabName = "level" + stageStr + "_" + levelStr;
			
			GameObject levelInfo = Object.Instantiate(Resources.Load("LevelData/level" + stageStr + "/" + prefabName)) as GameObject;
			levelStarTime = levelInfo.GetComponent<LevelStarTime> ();
		}
		
		passhalos = GameObject.FindGameObjectsWithTag ("PassHalo");

		// The pad is found before it is deactivated, since tag lookup skips inactive objects; it
		// stays hidden until the last halo is reached.
		GameObject landPosition = GameObject.FindGameObjectWithTag ("LandPosition");
		UVMove uvmove = landPosition.AddComponent<UVMove> ();
		uvmove.speed = new Vector2 (0, -1);
		landPositionTransform = landPosition.transform;
		landPosition.SetActive (false);
		
		//helicopter
		GameObject currentPlane = GameObject.FindGameObjectWithTag ("CurrentHelicopter");
		
		// A helicopter already in the scene is used as it is; otherwise the one stored in
		// PlayerPrefs is spawned, with index 1 as the default.
		if (currentPlane == null) {
			int helicopterIndex = PlayerPrefs.GetInt ("kSelectPlane", 1);
			currentPlane = Object.Instantiate (Resources.Load ("Prefabs/Heli/Heli" + helicopterIndex)) as GameObject;
		}
		
		currentPlaneTransform = currentPlane.transform;
		currentHeliControl = currentPlane.GetComponent<HelicopterControl>();

		GameObject takeoffPositionobj = GameObject.FindGameObjectWithTag ("TakeoffPosition");
		float posY = currentHeliControl.posY;
		Vector3 takeOffPositionPos = takeoffPositionobj.transform.position;
		// Raised by posY, the offset PlayingGame subtracts from the ground distance, so altitude
		// starts near 0.
		takeOffPositionPos.y += posY;
		
		currentPlane.transform.position = takeOffPositionPos;
		currentPlane.transform.rotation = takeoffPositionobj.transform.rotation;
		takeoffPositionobj.SetActive (false);
		
		usedTime = 0;
		surplusTime = levelStarTime.timeOutTime;
		
		CalculateDistance ();
		
		gameState = GameState.WaitStart;
	}
	
	void OnDestroy ()
	{
		SHDataShare.Instance.IsPlayingGame = false;
		SHDataShare.Instance.showNotification ();
	}
	
	public void ShowNextPassHaloNew ()
	{
		Color lastColor = Color.green;
		lastColor.a = 0.5f;
		Color currentColor = Color.yellow;
		currentColor.a = 0.5f;
		
		// Each call targets the halo at the new index and turns it green, and shows the one after
		// it in yellow; at the last halo the pad appears in yellow. With 3 halos, going from index
		// 1 to 2 targets halo 2 and shows the pad. The next call finds 3 out of range, targets the
		// pad, sets the index back to 2 and turns the pad green.
		currentPassHaloIndex ++;
		if (currentPassHaloIndex < passhalos.Length) {
			passhalos [currentPassHaloIndex].GetComponent<Renderer> ().material.SetColor ("_TintColor", lastColor);
			currentTarget = passhalos [currentPassHaloIndex];
			if (currentPassHaloIndex + 1 < passhalos.Length) {
				passhalos [currentPassHaloIndex + 1].SetActive (true);
				passhalos [currentPassHaloIndex + 1].GetComponent<Renderer> ().material.SetColor ("_TintColor", currentColor);
			}
			
			if (currentPassHaloIndex == passhalos.Length - 1) {
				landPositionTransform.gameObject.SetActive (true);
				landPositionTransform.GetComponent<Renderer> ().material.SetColor ("_TintColor", currentColor);
			}
		} else {
			// With no halos, the first call lands here and sets the index to -1.
			currentTarget = landPositionTransform.gameObject;
			currentPassHaloIndex = passhalos.Length - 1;
			landPositionTransform.GetComponent<Renderer> ().material.SetColor ("_TintColor", lastColor);
		}
	}
	
	/// <summary>
	/// Volume saved by TurnOffPlaneSound. A second TurnOffPlaneSound call before TurnOnPlaneSound
	/// stores 0.
	/// </summary>
	float planeSoundVolume;
	
	public void TurnOnPlaneSound ()
	{
		currentHeliControl.audio.volume = planeSoundVolume;
	}
	
	public void TurnOffPlaneSound ()
	{
		planeSoundVolume = currentHeliControl.audio.volume;
		currentHeliControl.audio.volume = 0;
	}
}
