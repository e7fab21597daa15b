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
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float mValue = 1f;

	// 0..1; a change runs onChange.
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
			EventDelegate.Execute(onChange);
		}
	}
}

// The scripts only hold and look up image buttons.
public class UIImageButton : MonoBehaviour
{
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
	// As NGUI sets it: the fingerId of the touch that sent the current event; -1, -2, -3 for the mouse's buttons.
	public static int currentTouchID = 0;

	public static int touchCount
	{
		get { return Input.touchCount; }
	}
}
