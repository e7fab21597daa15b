/*
 * Click handlers for the plane dialog's Close, Drive and Restore buttons, each raising
 * planeSceneEvent with its PlaneButton value; only Close waits before raising.
 */
using UnityEngine;

public class PlaneButtonClose : MonoBehaviour {

	public float delay = 0.8f;

	public event PlaneDidCloseWithButton planeSceneEvent;

	void OnClick()
	{
		// Close fires after delay seconds, 0.8 by default, unless delay is zero or time is
		// stopped, since Invoke runs on scaled time and would not fire at timeScale 0; IsInvoking
		// stops repeat clicks from queueing extra calls.
		if (delay > 0 && Time.timeScale > 0)
		{
            Debug.Log(">>>>>IsInvoking");
			if (!IsInvoking ("DelayCallback")) {
				Invoke ("DelayCallback", delay);
			}
		}
		else {
			DelayCallback ();
		}
	}

	void DelayCallback () {
		if (planeSceneEvent != null) {
            Debug.Log(">>>>>DelayCallback");
			planeSceneEvent (PlaneButton.Close);
		}
	}
}

public class PlaneButtonDrive : MonoBehaviour {

	public event PlaneDidCloseWithButton planeSceneEvent;

	void OnClick()
	{
		if (planeSceneEvent != null) {
            Debug.Log(">>>>>PlaneButtonDrive");
			planeSceneEvent (PlaneButton.Drive);
		}
	}
}

public class PlaneButtonRestore : MonoBehaviour {

    public event PlaneDidCloseWithButton planeSceneEvent;

    void OnClick()
    {
        if (planeSceneEvent != null)
        {
            Debug.Log(">>>>>PlaneButtonRestore");
            planeSceneEvent(PlaneButton.Restore);
        }
    }
}
