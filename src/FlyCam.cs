/*
 * Flies this object around the waypoint loop in WaypointCam's static array, which WaypointCam must
 * fill first. Each frame it turns part way toward the current waypoint and moves along its own
 * forward axis, so it curves in rather than snapping. Once within magnitudeMax, it targets the
 * next waypoint and wraps to index 0.
 */
using UnityEngine;

public class FlyCam : MonoBehaviour {
	private int currentWaypoint = 0;
	public float rotateSpeed = 1f;
	public float moveSpeed = 10f;
	public float magnitudeMax = 10f;

	void Update () {

		if(WaypointCam.waypoints.Length > 0)
		{
			// This distance is measured before this frame's turn and move, and in local space, so
			// the object's scale alters it.
			Vector3 relativePos = transform.InverseTransformPoint(new Vector3(WaypointCam.waypoints[currentWaypoint].position.x,
			                                     WaypointCam.waypoints[currentWaypoint].position.y,
			                                     WaypointCam.waypoints[currentWaypoint].position.z));
		
			Vector3 waypointsPos = new Vector3(WaypointCam.waypoints[currentWaypoint].position.x,
			                                   WaypointCam.waypoints[currentWaypoint].position.y,
			                                   WaypointCam.waypoints[currentWaypoint].position.z);
			
			
			Quaternion targetRotation = Quaternion.LookRotation(waypointsPos - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * rotateSpeed);
			Vector3 forwardRotation = transform.TransformDirection(Vector3.forward);
			transform.position += forwardRotation * moveSpeed * Time.deltaTime;
			
			if (relativePos.magnitude < magnitudeMax)
			{
				currentWaypoint++;
				if(currentWaypoint >= WaypointCam.waypoints.Length)
				{
					currentWaypoint = 0;
				}
			}
		}
	}
}
