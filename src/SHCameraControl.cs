/*
 * Chase camera that trails target from behind at a damped flat distance and height, following the
 * target's yaw, then looks at it. Each fixed step it eases its current height, distance and yaw
 * toward the wanted values, then rebuilds its position from them.
 */
using UnityEngine;

public class SHCameraControl : MonoBehaviour {
    public Transform target;
    public float distance = 10f;
    public float height = 4f;
    public float distanceDamping = 1f;
    public float heightDamping = 1f;
    public float rotationDamping = 1f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void FixedUpdate () {
	    Vector3 targetPos = target.position;

        Vector3 cameraPos = transform.position;
        float camHeight = cameraPos.y - targetPos.y;

        // Inside FixedUpdate, Time.deltaTime is the fixed step; with damping 1 and a 0.02 s step,
        // each step closes 2% of the height gap.
        camHeight = Mathf.Lerp(camHeight, height, Time.deltaTime * heightDamping);
 
        //calculate distance
        targetPos.y = 0f;
        cameraPos.y = 0f;
 
        float camDistance = Vector3.Distance(targetPos, cameraPos);
        camDistance = Mathf.Lerp(camDistance, distance, Time.deltaTime * distanceDamping);
 
        float wantedRotationAngle = target.eulerAngles.y;
        float currentRotationAngle = transform.eulerAngles.y;
 
        currentRotationAngle = Mathf.LerpAngle(
            currentRotationAngle, wantedRotationAngle, Time.deltaTime * rotationDamping);    
 
        // The offset is rotated by yaw only, so the target's pitch and roll never tilt it; height
        // is added back separately.
        Vector3 newCameraPos = target.position;
 
        //Calculate new position
        newCameraPos -= 
            (Quaternion.Euler(0f, currentRotationAngle, 0f) * Vector3.forward) * camDistance;
 
        newCameraPos.y += camHeight;
 
        //set new position
        transform.position = newCameraPos;
 
        //look at target
        transform.LookAt(target);
	}
}
