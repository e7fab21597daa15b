/*
 * Chooses the arrow control's starting page from the saved "kSelectPlane" value before the page
 * starts.
 */
using UnityEngine;

public class PageInit : MonoBehaviour {

    public SHArrowControl arrowContrl;
    void Awake()
    {
        int levelInit = PlayerPrefs.GetInt("kSelectPlane",1);
        // The key defaults to 1 when unset; values below 3 give page 0, 3–4 page 1, 5–6 page 2,
        // 7–8 page 3, and 9 or more page 4.
        if (levelInit < 3)
        {
            arrowContrl.gotoPage = 0; 
        }
        else if (levelInit < 5)
        {
            arrowContrl.gotoPage = 1; 

        }
        else if (levelInit < 7)
        {
            arrowContrl.gotoPage = 2;

        }
        else if (levelInit < 9)
        {
            arrowContrl.gotoPage = 3;

        }
        else
        {
            arrowContrl.gotoPage = 4; 
        }
    }
}
