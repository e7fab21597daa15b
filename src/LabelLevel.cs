/*
 * Shows stage and level indexes as 1-based text, e.g. 0 and 2 give "1-3".
 */
using UnityEngine;

public class LabelLevel : MonoBehaviour {
	public UILabel label;

	// Use this for initialization
	void Start () {
		label.text = string.Empty + (SHDataShare.Instance.stageIndex + 1) + "-" +(SHDataShare.Instance.levelIndex+1);
	}
}
