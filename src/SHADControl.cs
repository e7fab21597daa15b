/*
 * Shows, hides and moves the banner ad as this component is enabled and disabled, with one layout
 * while enabled and another while disabled. Every path first reads the kNoAD preference. Once that
 * value is nonzero, the component leaves ads alone and removes itself in Start.
 */
using UnityEngine;

public class SHADControl : MonoBehaviour 
{
	public 	bool hideADWhileEnabled;
	public 	bool hideADWhileDisabled = true;
	public 	ADLayout layout;
	public 	ADLayout layoutDisabled;

	public ADLayout LayoutAD
	{
		get { return layout; }
		// Assigning a different layout while enabled reruns OnEnable, so the ad moves at once;
		// assigning the same value does nothing.
		set
		{
			if(value != layout)
			{
				layout = value;
				if(enabled)
					this.OnEnable();
			}
        }
    }
	
	// Use this for initialization
	void Start () 
	{
		int noAD = PlayerPrefs.GetInt("kNoAD");
		if(noAD != 0) {
			Destroy(this);
		}
	}
	
	void OnEnable()
	{
		int noAD = PlayerPrefs.GetInt("kNoAD");
		if(noAD == 0) {
			DDAD.showAD( !hideADWhileEnabled );
			
			if(!hideADWhileEnabled)
			{
				layoutAD(layout);
			}
		}
	}
	
	void OnDisable()
	{		
		int noAD = PlayerPrefs.GetInt("kNoAD");
		if(noAD == 0) {
			if(hideADWhileDisabled)
			{
				DDAD.showAD(false);
			}
			
			// This runs even when hideADWhileDisabled is false, so an ad left visible still moves
			// to layoutDisabled.
			layoutAD(layoutDisabled);
		}
	}
	
	private void layoutAD(ADLayout layout)
	{
		// Layout values other than the four corners fall through without moving the ad.
		switch(layout)
		{
			case ADLayout.topLeft :
				DDAD.moveAdTopLeft();
				break;
				
			case ADLayout.topRight :
				DDAD.moveAdTopRight();
				break;
				
			case ADLayout.bottomLeft :
				DDAD.moveAdBottomLeft();
				break;
				
			case ADLayout.bottomRight :
				DDAD.moveAdBottomRight();
				break;
		}
	}
}
