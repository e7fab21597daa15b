/*
 * Turns a dragged UI knob into a stick value. OnPress and OnDrag track the touch's screen
 * position, and Update moves the knob there or eases it home. Update then clamps the knob and
 * writes axis with each component in -1..1.
 */
using UnityEngine;

public class Joystick : MonoBehaviour {

	[HideInInspector]
	public Vector2 axis = Vector2.zero;

	private Vector3 originPos;
	private float halfSize = 64.0f;
	private bool isPressed = false;
	private Camera uiCamera;
	private Vector3 touchPosition;
	
	void Start ()
	{
		originPos = transform.localPosition;
		uiCamera = GameObject.FindGameObjectWithTag("UICamera").camera;
	}

	void Update ()
	{
		if (isPressed)
		{
			if (UICamera.touchCount > 0)
			{
				transform.position = uiCamera.ScreenToWorldPoint(touchPosition);
			}
		}
		else
		{
			// Without a press the knob closes 10% of the gap each frame, so axis decays to zero
			// over several frames rather than at once.
			transform.localPosition = Vector3.Lerp(transform.localPosition, originPos, 0.1f);
		}

		Vector3 pos = transform.localPosition;
		Vector3 deltaPos = pos - originPos;
		// Axis comes from this square clamp, so a corner drag reads (1, 1); the later circle clamp
		// only moves the visible knob.
		if (deltaPos.x > halfSize)
		{
			pos.x = originPos.x + halfSize;
		}
		else if (deltaPos.x < -halfSize)
		{
			pos.x = originPos.x - halfSize;
		}
		if (deltaPos.y > halfSize)
		{
			pos.y = originPos.y + halfSize;
		}
		else if (deltaPos.y < -halfSize)
		{
			pos.y = originPos.y - halfSize;
		}

		deltaPos = pos - originPos;
		axis = deltaPos / halfSize;
		if (deltaPos.magnitude > halfSize)
		{
			deltaPos = deltaPos.normalized * halfSize;
		}
		transform.localPosition = originPos + deltaPos;
	}

	void OnPress(bool isDown)
	{
		if (isDown)
		{
			isPressed = true;
			// The event's ID is the finger's id, not its index in the touch list, and negative for
			// a mouse button.
			touchPosition = Input.mousePosition;
			for (int i = 0; i < Input.touchCount; i++)
				if (Input.GetTouch(i).fingerId == UICamera.currentTouchID) touchPosition = Input.GetTouch(i).position;
		}
		else
		{
			isPressed = false;
		}
	}

	void OnDrag(Vector2 delta)
	{
		touchPosition.x += delta.x;
		touchPosition.y += delta.y;
	}
}
