/*
 * Picks the background sprite for the stage numbered sceneIndex once, in Start, and uses this
 * object's own UISprite when none is assigned. When unlocked, stages 1 to 3 get the name ending in
 * _1, and when locked they get the plain name. Stage 0 gets s1 either way, and other indices leave
 * the sprite unchanged.
 */
using UnityEngine;

public class StageBackPicSet : MonoBehaviour {
    public int sceneIndex = 0;
    public UISprite backPicSprite = null;

	// Use this for initialization
	void Start () {
	    if ( null == backPicSprite)
        {
            //just use component attaches with this script
            backPicSprite = GetComponent<UISprite>();
        }

        // If no UISprite is assigned or found on this object, the whole method does nothing.
        if (null != backPicSprite)
        {
            // Unlock state is read only this once, so the picture does not follow a later change
            // in unlock state.
            if ( SHUtility.isSceneUnlocked(sceneIndex))
            { 
                switch (sceneIndex) 
                { 
                case 0: 
                    backPicSprite.spriteName = "s1"; 
                    break; 
                case 1: 
                    backPicSprite.spriteName = "s2_1"; 
                    break; 
                case 2: 
                    backPicSprite.spriteName = "s3_1"; 
                    break; 
                case 3: 
                    backPicSprite.spriteName = "s4_1"; 
                    break;
			    default:
				    break; 
                } 
            }
            else
            {
                switch (sceneIndex)
                {
                case 0:
                    backPicSprite.spriteName = "s1";
                    break;
                case 1:
                    backPicSprite.spriteName = "s2";
                    break;
                case 2:
                    backPicSprite.spriteName = "s3";
                    break;
                case 3:
                    backPicSprite.spriteName = "s4";
                    break;
			    default:
				    break; 
                } 
            } 
            //fresh sprite for update
            backPicSprite.enabled = false;
            backPicSprite.enabled = true;
        }
	}
}
