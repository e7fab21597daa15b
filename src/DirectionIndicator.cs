/*
 * Each frame, turns an arrow toward the game's current target from the current helicopter, on the
 * horizontal plane, and eases the angle toward it.
 */
using UnityEngine;

public class DirectionIndicator : MonoBehaviour {
	Transform currentPlane;
	float currentAngle;
	
	// Use this for initialization
	void Start () {
		currentPlane=GameObject.FindGameObjectWithTag("CurrentHelicopter").transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(currentPlane==null) return;
		
		Vector3 v1=currentPlane.TransformDirection(Vector3.forward);  // 飞机的前进方向。
		v1.y=0;
		v1.Normalize();
		Vector3 v2=GameManager.sharedInstance.currentTarget.transform.position-currentPlane.position;  // 飞机到目标点的方向。
		v2.y=0;
		v2.Normalize();
		
		
		// The cross product's y sign picks the side; a positive y makes the angle negative.
		int dir=Vector3.Cross(v1, v2).y>0?-1:1;
		float angle=dir*Vector3.Angle(v1, v2);
		currentAngle = Mathf.LerpAngle(currentAngle, angle,Time.deltaTime*2);
		transform.localEulerAngles=new Vector3(0,0,currentAngle);
	}
}
