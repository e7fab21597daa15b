// Small working replacement of NGUI's widgets, atlases, fonts, panels and root: UIWidget, UILabel, UISprite, UITexture, UIAtlas, UIFont, UIPanel, UIRoot, UIStretch (only the members the game calls)
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
	public int depth = 0;

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}
}

public class UILabel : UIWidget
{
	public string text = "";
	public UIFont.SymbolStyle symbolStyle = UIFont.SymbolStyle.Uncolored;
}

public class UISprite : UIWidget
{
	public string spriteName;
	float mFillAmount = 1f;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIAtlas : MonoBehaviour
{
	public UIAtlas replacement;
}

public class UIFont : MonoBehaviour
{
	public enum SymbolStyle { None, Uncolored, Colored }

	public UIFont replacement;
}

public class UIPanel : MonoBehaviour
{
	public int depth = 0;
	public float alpha = 1f;
	// Centre (x, y) and size (z, w) of the clipped area, in the panel's local space.
	public Vector4 clipRange = Vector4.zero;
}

// Fixed-size scaling: the UI is manualHeight virtual pixels high whatever the screen.
public class UIRoot : MonoBehaviour
{
	public int manualHeight = 640;

	public float pixelSizeAdjustment
	{
		get { return Screen.height > 0 ? (float)manualHeight / Screen.height : 1f; }
	}
}

// Sizes the widget on the same object to a part of the screen, in the UI root's virtual pixels.
public class UIStretch : MonoBehaviour
{
	public enum Style { None, Horizontal, Vertical, Both }

	public Style style = Style.None;
	public Vector2 relativeSize = Vector2.one;

	void Update()
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget == null || style == Style.None)
		{
			return;
		}
		UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
		float adjust = (root != null) ? root.pixelSizeAdjustment : 1f;
		if (style != Style.Vertical)
		{
			widget.width = Mathf.RoundToInt(Screen.width * adjust * relativeSize.x);
		}
		if (style != Style.Horizontal)
		{
			widget.height = Mathf.RoundToInt(Screen.height * adjust * relativeSize.y);
		}
	}
}
