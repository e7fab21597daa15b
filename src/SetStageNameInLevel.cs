/*
 * Sets the stage title sprite to "z1", "z2" or "z3" for stage index 0, 1 or 2; other indices leave
 * it unchanged.
 */
using UnityEngine;

public class SetStageNameInLevel : MonoBehaviour
{
    public UISprite stageName;
	
    // Use this for initialization
    void Start ()
    {
        int stageIndex = SHDataShare.Instance.stageIndex;
        if (stageIndex == 0) {
            stageName.spriteName = "z1";
        } else if (stageIndex == 1) {
            stageName.spriteName = "z2";
        } else if (stageIndex == 2) {
            stageName.spriteName = "z3";
        }
    }
}
