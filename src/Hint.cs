using UnityEngine;

/// <summary>
/// Per-hint layout data set in the Inspector; it holds no behaviour of its own.
/// </summary>
public class Hint : MonoBehaviour
{
	public int index;

	/// <summary>
	/// 展示hint的父节点
	/// </summary>
	public Transform parent;

	/// <summary>
	/// hint面板的位置
	/// </summary>
	public Vector3 panelPos;

	/// <summary>
	/// 箭头所在的位置
	/// </summary>
	public Vector3 directPos;

	/// <summary>
	/// 箭头旋转的角度
	/// </summary>
	public float directAngle;

	/// <summary>
	/// 是否有箭头
	/// </summary>
	public bool hasDirect = true;

	/// <summary>
	/// 展示按键的动画开始的位置
	/// </summary>
	public Vector3 handStartPos;

	/// <summary>
	/// 展示按键的动画结束的位置
	/// </summary>
	public Vector3 handEndPos;

	/// <summary>
	/// 手出现的时间
	/// </summary>
	public float handTime;

	/// <summary>
	/// 是否有按键
	/// </summary>
	public bool hasHand = true;
}
