using UnityEngine;

public class StageInfo : MonoBehaviour
{
    public int sceneIndex = 0;
    public UIImageButton button = null;
    public UISprite LockSprite = null;
    public UISprite StageTHSprite = null;

    // Use this for initialization
    void Start()
    {
	    //configured with current index, button is locked or unlocked by user record file
        bool isUnlocked = SHUtility.isSceneUnlocked(sceneIndex);

        // The unlock state is read once here; OnClick checks it again rather than reusing this
        // value.
        if (null == button)
        {
            //just use component attache with this script
            button = GetComponent<UIImageButton>();
        }

        //current Scene is unlocked
        if (null != LockSprite && isUnlocked)
        {
            // This removes only the UISprite component, not its GameObject; locked cards keep it.
            Destroy(LockSprite);
        }

        if (null != StageTHSprite)
        {
            // Only scenes 0 to 2 have thumbnail names here; locked scene 0 and other indices keep
            // the sprite set in the scene.
            if (isUnlocked)
            {
                if (0 == sceneIndex)
                {
                    StageTHSprite.spriteName = "stage_th1";
                }
                else if (1 == sceneIndex)
                {
                    StageTHSprite.spriteName = "stage_th2";
                }
                else if (2 == sceneIndex)
                {
                    StageTHSprite.spriteName = "stage_th3";
                }
            }
            else
            {
                //lock picture for scene card
                if (1 == sceneIndex)
                {
                    StageTHSprite.spriteName = "stage_th2_1";
                }
                else if (2 == sceneIndex)
                {
                    StageTHSprite.spriteName = "stage_th3_1";
                }
            }

        }
    }

    void OnClick()
    {
        if (SHUtility.isSceneUnlocked(sceneIndex))
        {
            // Stored before the dialog is popped so the stage is already set when it appears.
            SHDataShare.Instance.stageIndex = sceneIndex;
            SHUtility.PopSelectLevelDlg();
        }
        else
        {
            //popout message box
            SHMessageBox.ShowMessageBox(null, Localization.instance.Get("Stage is locked"), null, null);
        }
    }
}
