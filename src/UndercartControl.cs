using UnityEngine;

/// <summary>
/// Sits on a plane's landing gear and receives PlaneControl's OperateUndercart message: PackUp
/// turns the gear by packUpAngles from its start rotation over duration seconds, LayDown turns it
/// back.
/// </summary>
public class UndercartControl : MonoBehaviour {

	public Vector3 packUpAngles = new Vector3(-90.0f, 0.0f, 0.0f);
	public float duration = 1.0f;

	[HideInInspector]
	public UndercartInstruction state = UndercartInstruction.LayDown;

	private Quaternion layDownRotation;
	// 0 laid down, 1 packed up.
	private float progress = 0.0f;

	void Awake()
	{
		layDownRotation = transform.localRotation;
	}

	void OperateUndercart(UndercartInstruction instruction)
	{
		state = instruction;
	}

	void Update()
	{
		float target = (state == UndercartInstruction.PackUp) ? 1.0f : 0.0f;
		if (progress == target) return;

		progress = Mathf.MoveTowards(progress, target, duration > 0.0f ? Time.deltaTime / duration : 1.0f);
		transform.localRotation = layDownRotation * Quaternion.Slerp(Quaternion.identity, Quaternion.Euler(packUpAngles), progress);
	}
}
