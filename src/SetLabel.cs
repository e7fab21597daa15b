/*
 * Shows the current helicopter's stable, target and current lift on the attached label each frame,
 * one value per line. It skips frames while the helicopter reference is null.
 */
using UnityEngine;

public class SetLabel : MonoBehaviour {

	private UILabel label;
	private HelicopterControl helicopterControl;

	void Start ()
	{
		helicopterControl = GameObject.FindGameObjectWithTag("CurrentHelicopter").GetComponent<HelicopterControl>();
		label = GetComponent<UILabel>();
	}
	
	void Update ()
	{
		if (helicopterControl == null) return;

		string text = "stable lift force: " + helicopterControl.stableLiftForce + "\nsetted lift force: " + helicopterControl.settedLiftForce + "\ncurrent lift force: " + helicopterControl.currentLiftForce;
		label.text = text;
	}
}
