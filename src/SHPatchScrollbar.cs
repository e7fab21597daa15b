using UnityEngine;

public class SHPatchScrollbar : MonoBehaviour
{
    public UIGrid grid;
    public UIPanel clipedPanel;

    public UIScrollBar scrollbar;

	// Use this for initialization
	void Start ()
	{
        if (null == scrollbar) {
            scrollbar = GetComponent<UIScrollBar>();
        }

        if (null != scrollbar) {
            Vector4 clip = clipedPanel.clipRange;
            int c = grid.transform.childCount;
            // This is how many whole cells fit in the clip. Example: a 300-high clip with 100-high
            // cells gives 3.
            int a = scrollbar.direction == UIScrollBar.Direction.Vertical ? (int)(clip.w / grid.cellHeight) : (int)(clip.z / grid.cellWidth);
            // The scrollbar is enabled only when there are more children than visible cells.
            scrollbar.enabled = c > a;
        }
	}
}
