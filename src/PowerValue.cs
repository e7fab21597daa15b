/*
 * Each frame, copies the attached slider's value into the tagged current plane's powerValue, after
 * forcing the slider to zero once the game is over.
 */
using UnityEngine;

public class PowerValue : MonoBehaviour {

	private PlaneControl currentPlane;
	private UISlider slider;

	void Start()
	{
		currentPlane = GameObject.FindGameObjectWithTag("CurrentPlane").GetComponent<PlaneControl>();
		slider = GetComponent<UISlider>();
		slider.value = 0.0f;
	}

	void Update()
	{
		if (currentPlane == null) return;

		if (GameManager.sharedInstance.gameState == GameState.GameOver)
		{
			slider.value = 0.0f;
		}

		currentPlane.powerValue = slider.value;
	}
}
