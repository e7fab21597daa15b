/*
 * Pages a horizontally dragged NGUI panel with two arrow buttons and two page dots. The current
 * page is worked out from how far the panel's clip has moved since Start, in whole clip widths, so
 * each page is taken as one clip wide. SHArrowLeft and SHArrowRight call the shift methods through
 * the SHArrowControlIer base. LateUpdate refreshes arrows and dots each frame, and Start opens on
 * the second page when the stored plane selection is above 3.
 */
using UnityEngine;

/// <summary>
/// Lets arrow buttons hold any controller; by default neither shift moves anything.
/// </summary>
public class SHArrowControlIer : MonoBehaviour {

    public virtual void ShitLeft() { }
    public virtual void ShitRight() { }

    public virtual bool CanShitLeft() { return false; }
    public virtual bool CanShiftRight() { return false; }

}

public class SHArrowControl : SHArrowControlIer {

    public Transform transPages;
    public UIImageButton arrowLeft;
    public UIImageButton arrowRight;
    public UIDraggablePanel dragScript;
    public UICenterOnChild centerScript;

    public UISprite dian1;
    public UISprite dian2;

    public float springStrength = 8f;
    [HideInInspector]
    public int gotoPage;
    Vector4 firstPageClip;

    public override bool CanShitLeft()
    {
        return (this.GetCurrentPageIndex() > 0);
    }

    public override bool CanShiftRight()
    {
        return (this.GetCurrentPageIndex() + 1 < this.transPages.childCount);
    }

    public override void ShitLeft()
    {
        if (this.CanShitLeft())
        {
            this.GotoPage(this.GetCurrentPageIndex() - 1, true, this.springStrength);
        }
    }

    public override void ShitRight()
    {
        if (this.CanShiftRight())
        {
            this.GotoPage(this.GetCurrentPageIndex() + 1, true, this.springStrength);
        }
    }

    void LateUpdate() {
        this.UpdateArrowState();
    }

    void Start() {
        this.centerScript.onFinished = this.OnFinished;
        // Recorded before any move; page indices are measured from this clip.
        this.firstPageClip = this.dragScript.panel.clipRange;

        int index = PlayerPrefs.GetInt("kSelectPlane", 0);
        if (index > 3) {
            gotoPage = 1;
        } else {
            gotoPage = 0;
        }

        // Page 0 needs no move, and a page past the last child is ignored.
        if (0 != this.gotoPage && this.gotoPage < this.transPages.childCount){
            this.GotoPage(this.gotoPage, true, this.springStrength);
        }
        Debug.Log(">>>gotoPage()" +gotoPage);
        centerScript.enabled = true;
    }

    void OnFinished() {
        UpdateArrowState();
    }

    void onSpringFinished() {
        dragScript.onDragFinished();
    }

    void UpdateArrowState() {
        arrowLeft.gameObject.SetActive(CanShitLeft());
        arrowRight.gameObject.SetActive(CanShiftRight());

        int index = GetCurrentPageIndex();
        if (index == 0) {
            // Only two dots: page 0 shows one pattern, any other page the swapped one.
            dian1.spriteName = "dian2";
            dian2.spriteName = "dian1";
        } else {
            dian1.spriteName = "dian1";
            dian2.spriteName = "dian2";
        }

      
    }

    void GotoPage(int pageIndex, bool animation=true, float spring=0) {

        int cIndex = GetCurrentPageIndex();

        if (cIndex != pageIndex){
            // Going from page 0 to 1 with clip width 960 gives x -960, moving the panel left by
            // one page.
            Vector3 vec3 = new Vector3((cIndex - pageIndex) * firstPageClip.z, 0, 0);
            if (animation){
                Vector3 pos = this.dragScript.gameObject.transform.localPosition + vec3;
                SpringPanel.Begin(this.dragScript.gameObject, pos, spring).onFinished = this.onSpringFinished;
            }else{
                this.dragScript.MoveRelative(vec3);
                this.UpdateArrowState();
            }
        }
    }

    int GetCurrentPageIndex() {
        Vector4 vector = this.dragScript.panel.clipRange;
        // Example: start x 0, width 960 and clip x 960 gives page 1; mid-drag at 500 also rounds
        // to 1.
        return Mathf.RoundToInt((vector.x - this.firstPageClip.x) / vector.z);
    }
}
