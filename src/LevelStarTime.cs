/*
 * Holds three per-level time thresholds, set in the Inspector, for other scripts to read.
 */
using UnityEngine;

public class LevelStarTime : MonoBehaviour {

	public float threeStarTime = 90.0f;
	public float twoStarTime = 150.0f;

	public float timeOutTime = 2400.0f;
}
