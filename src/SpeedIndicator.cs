using UnityEngine;

public class SpeedIndicator : MonoBehaviour {
	HelicopterControl currentPlane;
	
	// Use this for initialization
	void Start () {
		currentPlane=GameObject.FindGameObjectWithTag("CurrentHelicopter").GetComponent<HelicopterControl>();
	}
	
	// Update is called once per frame
	void Update () {
		if(currentPlane==null) return;
		
		float s=currentPlane.rigidbody.velocity.magnitude;
		// The needle reads -90 degrees at suitableSpeed, e.g. twice that speed gives -180. It
		// stops at -300, about 3.33 times suitableSpeed.
		float angle=-90f/currentPlane.suitableSpeed*s;
		if(angle<-300){angle=-300;}
		transform.localEulerAngles=new Vector3(0,0,angle);
	}
}
