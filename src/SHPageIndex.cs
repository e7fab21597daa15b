/*
 * Tracks which page of a horizontally dragged panel is showing and highlights the matching
 * indicator sprite. The page index is how far the clip centre has moved from its first position,
 * measured in clip widths. Jumping to a page moves the panel by the page difference times that
 * width. A request made while centring is disabled is stored and applied in Start, which then
 * enables centring; centring's finish callback refreshes the indicators.
 */
using UnityEngine;

public class SHPageIndex : MonoBehaviour {

    public UISprite[] pages;

    public string grayIcon;
    public string whiteIcon;

    public UIDraggablePanel dragScript;
    public UICenterOnChild centerScript;
    
    private int initedPageIndex = 0;
    private Vector4 firstPageClip;
	
	/// <summary>
	/// While centerScript is disabled, only the requested index is remembered.
	/// </summary>
	public void GotoPage(int pageIndex) {
	    if (centerScript.enabled) {
		    _GotoPage(pageIndex);
        }
        else {
            initedPageIndex = pageIndex;
        }
	}
	
	// Use this for initialization
	void Start () {
        centerScript.onFinished = OnFinished;
        firstPageClip = dragScript.panel.clipRange;
        _GotoPage(initedPageIndex);
        centerScript.enabled = true;
	}


    void OnFinished() {
        UpdateIconState();
    }

    void UpdateIconState() {
        // If the current index is out of range, every indicator is grey.
        int currentPage = GetCurrentPageIndex();
        for (int i = 0; i < pages.Length; i++) {
            string icon = (i == currentPage) ? whiteIcon : grayIcon;
            if (pages[i].spriteName != icon) {
                pages[i].spriteName = icon;
            }
        }
    }
    void _GotoPage(int pageIndex) {
		int currentPageIndex = GetCurrentPageIndex();

		if(currentPageIndex != pageIndex) {
            // Going from page 0 to page 2 with a clip width of 480 moves the panel by -960 on x.
            dragScript.MoveRelative(new Vector3((currentPageIndex - pageIndex) * firstPageClip.z, 0.0f, 0.0f));
            UpdateIconState();
		}
	} 

	int GetCurrentPageIndex() {
	    Vector4 clip = dragScript.panel.clipRange;
		// Rounds to the nearest page, so a panel settled a float fraction past a page is still on it.
		return Mathf.RoundToInt((clip.x - firstPageClip.x) / clip.z);
	}
}
