// Small working replacement of NGUI's scrolling and tweening: UIDraggablePanel, UICenterOnChild, SpringPanel, TweenAlpha (only the members the game calls)
using UnityEngine;

// A clipped panel that scrolls by moving its transform; the clip area moves the other way so it stays on screen.
public class UIDraggablePanel : MonoBehaviour
{
	public delegate void OnDragFinished();

	public OnDragFinished onDragFinished;

	public UIPanel panel
	{
		get { return GetComponent<UIPanel>(); }
	}

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		UIPanel p = panel;
		if (p != null)
		{
			Vector4 clip = p.clipRange;
			clip.x -= relative.x;
			clip.y -= relative.y;
			p.clipRange = clip;
		}
	}
}

// On a child of a draggable panel: when a drag (or spring) finishes, springs the nearest child of this object to the clip centre.
public class UICenterOnChild : MonoBehaviour
{
	public float springStrength = 8f;
	public SpringPanel.OnFinished onFinished;
	public GameObject centeredObject;

	void OnEnable()
	{
		UIDraggablePanel drag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		if (drag != null)
		{
			drag.onDragFinished = OnDragFinished;
		}
	}

	void OnDragFinished()
	{
		if (enabled)
		{
			Recenter();
		}
	}

	public void Recenter()
	{
		UIDraggablePanel drag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		if (drag == null || drag.panel == null)
		{
			return;
		}
		Vector4 clip = drag.panel.clipRange;
		Vector3 centre = new Vector3(clip.x, clip.y, 0f);
		Transform panelTransform = drag.transform;
		float best = float.MaxValue;
		Vector3 offset = Vector3.zero;
		centeredObject = null;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeSelf)
			{
				continue;
			}
			Vector3 d = panelTransform.InverseTransformPoint(child.position) - centre;
			d.z = 0f;
			if (d.sqrMagnitude < best)
			{
				best = d.sqrMagnitude;
				offset = d;
				centeredObject = child.gameObject;
			}
		}
		if (centeredObject != null)
		{
			SpringPanel.Begin(drag.gameObject, panelTransform.localPosition - offset, springStrength).onFinished = onFinished;
		}
	}
}

// Moves its object's local position toward target, exponentially by strength in real time, then stops and calls onFinished.
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;
	float mLastTime;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null)
		{
			sp = go.AddComponent<SpringPanel>();
		}
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.mLastTime = Time.realtimeSinceStartup;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		float dt = now - mLastTime;
		mLastTime = now;
		Vector3 pos = transform.localPosition;
		Vector3 next = Vector3.Lerp(pos, target, 1f - (float)System.Math.Exp(-strength * dt));
		bool done = (target - next).magnitude < 0.1f;
		if (done)
		{
			next = target;
		}
		UIDraggablePanel drag = GetComponent<UIDraggablePanel>();
		if (drag != null)
		{
			drag.MoveRelative(next - pos);
		}
		else
		{
			transform.localPosition = next;
		}
		if (done)
		{
			enabled = false;
			if (onFinished != null)
			{
				onFinished();
			}
		}
	}
}

// Each time it is enabled, fades the UIWidget (or else UIPanel) on its object from `from` to `to` over duration, then disables itself.
public class TweenAlpha : MonoBehaviour
{
	public float from = 1f;
	public float to = 1f;
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	float mFactor;
	float mLastTime;

	public float value
	{
		get
		{
			UIWidget w = GetComponent<UIWidget>();
			if (w != null)
			{
				return w.alpha;
			}
			UIPanel p = GetComponent<UIPanel>();
			return (p != null) ? p.alpha : 1f;
		}
		set
		{
			UIWidget w = GetComponent<UIWidget>();
			if (w != null)
			{
				w.alpha = value;
				return;
			}
			UIPanel p = GetComponent<UIPanel>();
			if (p != null)
			{
				p.alpha = value;
			}
		}
	}

	void OnEnable()
	{
		mFactor = 0f;
		mLastTime = Time.realtimeSinceStartup;
	}

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		float dt = ignoreTimeScale ? now - mLastTime : Time.deltaTime;
		mLastTime = now;
		mFactor = (duration > 0f) ? Mathf.Clamp01(mFactor + dt / duration) : 1f;
		value = Mathf.Lerp(from, to, mFactor);
		if (mFactor >= 1f)
		{
			enabled = false;
		}
	}
}
