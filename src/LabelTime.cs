/*
 * Shows remaining time as minutes:seconds, so 125.7 s displays "2:5", with no zero padding.
 */
using UnityEngine;

public class LabelTime : MonoBehaviour
{
	
	public UILabel label;
	
	void Update () {
		int m=0;
		int s=Mathf.FloorToInt(GameManager.sharedInstance.surplusTime);
		m=s/60;
		s%=60;					
		label.text=m+":"+s;
	}
}
