/*
 * Makes a bobbing, spinning trigger marker. It swaps its box collider for a sphere trigger, and
 * entering it sets GameManager.hasHitArrow and moves the marker to layer 10 until exit.
 */
using UnityEngine;

public class JiantouMove : MonoBehaviour {

	// Use this for initialization
	void Start () {
		iTween.MoveBy(gameObject,iTween.Hash("z",4,"easeType","linear","loopType","pingPong"));
		BoxCollider b = GetComponent<BoxCollider>();
		DestroyImmediate(b);
		SphereCollider s = gameObject.AddComponent<SphereCollider>();
		s.radius=22.5f;
		s.center = new Vector3(0,0,8);
		s.isTrigger = true;

	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(Vector3.up,90*Time.deltaTime);
	}
	
	void OnTriggerEnter(Collider c)
	{
		gameObject.layer = 10;
		GameManager.sharedInstance.hasHitArrow = true;
	}
	
	void OnTriggerExit(Collider c)
	{
		gameObject.layer = 0;
	}
}
