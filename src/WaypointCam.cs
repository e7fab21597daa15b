/*
 * Gathers this object's Transform, then its descendants', into a static array that FlyCam flies
 * through. When draw is set, it draws each one as editor gizmos.
 */
using UnityEngine;

public class WaypointCam : MonoBehaviour {
	public static Transform[] waypoints;
	public Color WaypointsColor = new Color(1,0,0,1);
	public bool draw = true; 

	void Awake () {
		waypoints = gameObject.GetComponentsInChildren<Transform>();
	}

	void OnDrawGizmos() {
		if(draw)
		{
			waypoints = gameObject.GetComponentsInChildren<Transform>();
			foreach (Transform waypoint in waypoints)
			{
				Gizmos.color = WaypointsColor;
				Gizmos.DrawSphere(waypoint.position, 1);
				Gizmos.color = WaypointsColor;
				Gizmos.DrawWireSphere(waypoint.position, 6);
			}
		}
	}
}
