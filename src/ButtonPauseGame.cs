/*
 * On click, outside an explosion, saves the time scale, freezes time, silences the plane and opens
 * the pause dialog.
 */
using UnityEngine;

public class ButtonPauseGame : MonoBehaviour
{
	void OnClick()
	{
		if(GameManager.sharedInstance.gameState==GameState.Explosion){
			return;
		}
		
		GameManager.sharedInstance.lastTimeScale=Time.timeScale;
		
		Time.timeScale=0;
		
		GameManager.sharedInstance.TurnOffPlaneSound();
		
		PauseInit.PausePop(GameManager.sharedInstance.PauseDidCloseWithButtonCallback);
	}
}
