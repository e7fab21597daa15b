using UnityEngine;

/// <summary>
/// Added to the shared object at start-up: the Android back key (Escape) asks for the exit dialog,
/// whose confirm message reaches DDAplication.
/// </summary>
public class SHMonoBehaviour : MonoBehaviour
{
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape)){
			DDAplication.showExitConfirmDlg();
		}
	}
}
