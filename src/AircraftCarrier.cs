/*
 * Moves a mobile carrier in a circle: Start records its placed position as the centre and shifts
 * it radius units along its local right axis, then Update orbits that centre at angularSpeed
 * degrees per second.
 */
using UnityEngine;

public class AircraftCarrier : MonoBehaviour
{
	/// <summary>
	/// 是否移动的航母
	/// </summary>
	public bool isMobile;

	/// <summary>
	/// 航母绕行的中心位置
	/// </summary>
	public Vector3 centerpos;

	/// <summary>
	/// 航母绕行的半径
	/// </summary>
	public float radius=500;

	/// <summary>
	/// 航母绕行的角速度
	/// </summary>
	public float angularSpeed =10;
	void Start ()
	{
		if(isMobile)
		{
			centerpos=transform.position;
			transform.position+=transform.TransformDirection(Vector3.right)*radius;
		}
	}
	
	void Update ()
	{
		if(isMobile)
		{
			transform.RotateAround(centerpos,Vector3.down,angularSpeed*Time.deltaTime);
		}
	}
	
	void OnDrawGizmosSelected()
	{
		Gizmos.color=Color.white;
		Gizmos.matrix = transform.localToWorldMatrix;
		Gizmos.DrawWireSphere(Vector3.zero,radius);
	}
}
