// Small working replacement of NGUI's controls and event plumbing: EventDelegate, UISlider, UIImageButton, UIScrollBar, UIGrid, UICamera (only the members the game calls)
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;

	public EventDelegate(Callback callback)
	{
		mCallback = callback;
	}

	public void Execute()
	{
		if (mCallback != null)
		{
			mCallback();
		}
	}

	public static void Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null || callback == null)
		{
			return;
		}
		foreach (EventDelegate d in list)
		{
			if (d.mCallback == callback)
			{
				return;
			}
		}
		list.Add(new EventDelegate(callback));
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
		{
			return;
		}
		foreach (EventDelegate d in list.ToArray())
		{
			d.Execute();
		}
	}
}

public class UISlider : MonoBehaviour
{
	// The slider whose onChange is running.
	public static UISlider current;

	public List<EventDelegate> onChange = new List<EventDelegate>();
	float mValue = 1f;

	// 0..1; a change runs onChange with current set to this slider.
	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v)
			{
				return;
			}
			mValue = v;
			if (current == null)
			{
				current = this;
				EventDelegate.Execute(onChange);
				current = null;
			}
		}
	}
}

// Shows normalSprite, hoverSprite while hovered, pressedSprite while pressed, on target.
public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;

	void OnHover(bool isOver)
	{
		SetSprite(isOver ? hoverSprite : normalSprite);
	}

	void OnPress(bool pressed)
	{
		SetSprite(pressed ? pressedSprite : normalSprite);
	}

	void SetSprite(string spriteName)
	{
		UISprite sprite = (target != null) ? target : GetComponent<UISprite>();
		if (sprite != null && !string.IsNullOrEmpty(spriteName))
		{
			sprite.spriteName = spriteName;
		}
	}
}

public class UIScrollBar : MonoBehaviour
{
	public enum Direction { Horizontal, Vertical }

	public Direction direction = Direction.Horizontal;
}

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
}

// The UI camera's event component; the host sends the touch events (OnPress/OnDrag/OnClick) itself.
public class UICamera : MonoBehaviour
{
	// Index (for Input.GetTouch) of the touch that sent the current event.
	public static int currentTouchID = 0;

	public static int touchCount
	{
		get { return Input.touchCount; }
	}
}
