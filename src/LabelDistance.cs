/*
 * Shows GameManager's distance, rounded to a whole number, every frame.
 */
using UnityEngine;

public class LabelDistance : MonoBehaviour
{
	public UILabel label;


	void Update () {
		int distance=Mathf.RoundToInt(GameManager.sharedInstance.distance);
		label.text=""+distance;
	}
}
