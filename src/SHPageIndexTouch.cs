/*
 * Clicking this object asks pageIndexScript to show pageIndex.
 */
using UnityEngine;

public class SHPageIndexTouch : MonoBehaviour
{
    public int pageIndex;

    public SHPageIndex pageIndexScript;

    // Use this for initialization
    void Start()
    {

    }

    void OnClick()
    {
        pageIndexScript.GotoPage(pageIndex);
    }
}
