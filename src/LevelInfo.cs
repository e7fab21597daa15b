/*
 * Drives one level tile of the current stage, whose index is read from SHDataShare. On start, an
 * unlocked tile removes its lock sprite and paints one to three filled stars, while a locked tile
 * removes its number sprites. Clicking an unlocked tile records the level in shared state and
 * opens the plane dialog through PlaneSceneInit, whose button choice comes back to
 * PlaneDidCloseWithButtonCallbackInLevel.
 */
using UnityEngine;

public class LevelInfo : MonoBehaviour {

    public int levelIndex = 0;

    public UISprite lockSprite;
    public UISprite star1;
    public UISprite star2;
    public UISprite star3;
    public UISprite levelNum1;
    public UISprite levelNum2;
    void Start()
    {
        bool isUnlocked = SHUtility.isLevelUnlocked(SHDataShare.Instance.stageIndex, levelIndex);
        if (isUnlocked)
        {
            if (null != lockSprite)
            {
                // Destroy on a component removes only the sprite component, not its GameObject.
                Destroy(lockSprite);
            }

            int numOfStart = SHUtility.getLevelStar(SHDataShare.Instance.stageIndex, this.levelIndex);
            // "star1" marks a filled star and "star2" an empty one; a count outside 1 to 3 leaves
            // all three sprites as set up in the scene.
            if (numOfStart == 3)
            {
                star1.spriteName = "star1";
                star2.spriteName = "star1";
                star3.spriteName = "star1";
            }
            else if (numOfStart == 2)
            {
                star1.spriteName = "star1";
                star2.spriteName = "star1";
                star3.spriteName = "star2";
            }
            else if (numOfStart == 1)
            {
                star1.spriteName = "star1";
                star2.spriteName = "star2";
                star3.spriteName = "star2";
            }
        }

        else
        {
            if (null != levelNum1)
            {
                Destroy(levelNum1);
            }
            if (null != levelNum2)
            {
                Destroy(levelNum2);
            }
        }
    }

    public void PlaneDidCloseWithButtonCallbackInLevel(PlaneButton button)
    {
        // Only Restore and Drive are acted on; Close or any other button does nothing here.
        if (button == PlaneButton.Restore)
        {
            Debug.Log(">>>Restor uuuu!>>>>>>");
           // iap
            SHIap.Instance.Restore();
        }
        else if (button == PlaneButton.Drive)
        {
            Debug.Log(">>>drive go go go!>>>>>>");
            // Clears edit mode, then loads the stage's scene by name, e.g. stageIndex 2 loads
            // "Scene2".
            SHDataShare.Instance.isEditMode = false; // go to game
            SHUtility.LoadScene("Scene" + SHDataShare.Instance.stageIndex);
        }
    }

    void OnClick()
    {
        bool isUnlocked = SHUtility.isLevelUnlocked(SHDataShare.Instance.stageIndex,this.levelIndex);
        if (isUnlocked)
        {
            // The level is stored before the dialog opens so that handlers run after it can read
            // which level was picked.
            SHDataShare.Instance.levelIndex = this.levelIndex;
            PlaneSceneInit.PlaneScenePop(PlaneDidCloseWithButtonCallbackInLevel, false);
        }
        else
        {
            SHMessageBox.ShowMessageBox(null, Localization.instance.Get("Please complete the former task first."), null, null, null, 5);
        }
    }
}
