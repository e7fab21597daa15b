/*
 * Makes the assigned button sprite fully transparent as soon as the object starts.
 */
using UnityEngine;

public class LastPlaneAlpha : MonoBehaviour {

    public UISprite buttonSprite;

	void Start () {
        buttonSprite.alpha = 0;
	}
	
	void Update () {
	
	}
}
