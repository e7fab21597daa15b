/*
 * Sizes adjustWiget to fill the screen space the other widgets leave, in width, height or both,
 * measured in UI units through the root's pixelSizeAdjustment. It runs on enable, in Start and in
 * Update. With runOnlyOnce it removes itself after the first Update in play mode. After each pass,
 * changedEvent receives the widget and how much its size changed.
 */
using UnityEngine;

public class SHStrechFixedSize : MonoBehaviour {
    public StrechType type = StrechType.width;
    public UIRoot root;
    public UIWidget[] wigets;
    public UIWidget adjustWiget;
    public bool runOnlyOnce = true;

    [HideInInspector]
    public event StretchFixedSizeChanged changedEvent;

	// Use this for initialization
	void Start () {
        StrechFixed();
	}

    void OnEnable() {
        // Looks up the named root object first, then falls back to searching the parents.
        if (null == root) {
            GameObject rootGameObject = GameObject.Find("UI Root (2D)");
            if (null != rootGameObject) {
                root = rootGameObject.GetComponent<UIRoot>();
            }

            if (null == root) {
                root = NGUITools.FindInParents<UIRoot>(gameObject);
            }
        }
        StrechFixed();
    }

    void Update() {
        StrechFixed();
        if (runOnlyOnce && Application.isPlaying) {
            Destroy(this);
        }
    }

    void StrechFixed() {
        // Without a root nothing is resized and no event fires.
        if (null == root) {
            return;
        }

        Vector2 val = new Vector2(adjustWiget.width, adjustWiget.height);
        if (type == StrechType.width || type == StrechType.both) {
            // With a screen 1136 wide, an adjustment of 1.0 and widgets 200 and 300 wide,
            // adjustWiget gets 636.
            int left = Mathf.FloorToInt(Screen.width * root.pixelSizeAdjustment);
            for (int i = 0; i < wigets.Length; i++) {
                left -= wigets[i].width;
            }
            adjustWiget.width = left;
        }
        if (type == StrechType.height || type == StrechType.both) {
            int left = Mathf.FloorToInt(Screen.height * root.pixelSizeAdjustment);
            for (int i = 0; i < wigets.Length; i++) {
                left -= wigets[i].height;
            }
            adjustWiget.height = left;

            if (!SHUtility.isHdSupported()) {
                // Without HD support, 2 extra units are added to the height.
                adjustWiget.height += 2;
            }
        }
        if (changedEvent != null) {
            // The offset is the new size minus the old one, so no change gives (0, 0), and the
            // event still fires.
            Vector2 ofset = new Vector2(adjustWiget.width - val.x, adjustWiget.height - val.y);
            changedEvent(adjustWiget, ofset);
        }
    }
}
