/*
 * Chooses the level-select background for SHDataShare.Instance.stageIndex from three stage
 * textures, HD or SD according to SHUtility.isHdSupported(). It then unloads the texture it
 * replaced.
 */
using UnityEngine;

public class SelectLevelBgControl : MonoBehaviour
{
    public UITexture bgTexture;

    string sdBgTextureName1 = "Backgrounds/SD/stage_a1";
    string hdBgTextureName1 = "Backgrounds/HD/stage_a1";

    string sdBgTextureName2 = "Backgrounds/SD/stage_a2";
    string hdBgTextureName2 = "Backgrounds/HD/stage_a2";
    
    string sdBgTextureName3 = "Backgrounds/SD/stage_a3";
    string hdBgTextureName3 = "Backgrounds/HD/stage_a3";

	// Use this for initialization
	void Start ()
	{
	    int stageIndex = SHDataShare.Instance.stageIndex;

        Texture backuptextrue = bgTexture.mainTexture;

        if (SHUtility.isHdSupported()) {
            // Stage indices 0 to 2 map to stage_a1 to stage_a3. Any other index keeps the current
            // texture, which then equals the backup, so nothing is unloaded.
            switch (stageIndex) {
                case 0:
                    bgTexture.mainTexture = Resources.Load(hdBgTextureName1, typeof(Texture2D)) as Texture2D;
                    break;
                case 1:
                    bgTexture.mainTexture = Resources.Load(hdBgTextureName2, typeof(Texture2D)) as Texture2D;
                    break;
                case 2:
                    bgTexture.mainTexture = Resources.Load(hdBgTextureName3, typeof(Texture2D)) as Texture2D;
                    break;
            }
        } else {
            switch (stageIndex) {
                case 0:
                    bgTexture.mainTexture = Resources.Load(sdBgTextureName1, typeof(Texture2D)) as Texture2D;
                    break;
                case 1:
                    bgTexture.mainTexture = Resources.Load(sdBgTextureName2, typeof(Texture2D)) as Texture2D;
                    break;
                case 2:
                    bgTexture.mainTexture = Resources.Load(sdBgTextureName3, typeof(Texture2D)) as Texture2D;
                    break;
            }
        }

        // A load that yields null still counts as different, so the texture is cleared and the old
        // one is unloaded.
        if (bgTexture.mainTexture != backuptextrue) {
            Resources.UnloadAsset(backuptextrue);
        }
	}
}
