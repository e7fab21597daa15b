/*
 * Shows GameManager's altitude, rounded to a whole number, every frame.
 */
using UnityEngine;

public class LabelAltitude : MonoBehaviour
{
	public UILabel label;


	void Update () {
		int altitude=Mathf.RoundToInt(GameManager.sharedInstance.altitude);
		label.text=""+altitude;
	}
}
