/*
 * Click handlers for the five pause-dialog buttons, each raising its own pauseEvent with one
 * PauseButton value: Home, Restart, Continue for resume, Stage and Set. The UI calls OnClick as a
 * message on click, and PauseInit subscribes to all five events.
 */
using UnityEngine;

public class PauseButtonHome : MonoBehaviour
{
	public event PauseDidCloseWithButton pauseEvent;

	void OnClick ()
	{
		// With no subscriber the click is ignored, so a button outside a PauseInit dialog does
		// nothing.
		if (pauseEvent != null) {
            Debug.Log(">>>>>PauseButtonHome");
			pauseEvent (PauseButton.Home);
		}
	}
}

public class PauseButtonRestart : MonoBehaviour
{
	public event PauseDidCloseWithButton pauseEvent;

	void OnClick ()
	{
		if (pauseEvent != null) {
            Debug.Log(">>>>>PauseButtonRestart");
			pauseEvent (PauseButton.Restart);
		}
	}
}
public class PauseButtonResume : MonoBehaviour
{
	public event PauseDidCloseWithButton pauseEvent;

	void OnClick ()
	{
		if (pauseEvent != null) {
            Debug.Log(">>>>>PauseButtonResume");
			pauseEvent (PauseButton.Continue);
		}
	}
}

public class PauseButtonSatge : MonoBehaviour
{
	public event PauseDidCloseWithButton pauseEvent;

	void OnClick ()
	{
		if (pauseEvent != null) {
            Debug.Log(">>>>>PauseButtonSatge");
			pauseEvent (PauseButton.Stage);
		}
	}
}
public class PauseButtonSet : MonoBehaviour
{
	public event PauseDidCloseWithButton pauseEvent;

	void OnClick ()
	{
		if (pauseEvent != null) {
            Debug.Log(">>>>>PauseButtonSet");
			pauseEvent (PauseButton.Set);
		}
	}
}
