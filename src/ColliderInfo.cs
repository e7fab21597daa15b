/*
 * Counts ongoing collisions; hasContact is true while at least one collision has entered without
 * exiting.
 */
using UnityEngine;

public class ColliderInfo : MonoBehaviour
{
	int contactNum;
	
	[HideInInspector]
	public bool hasContact{
		get{
			return contactNum > 0;
		}
	}
	
	void OnCollisionEnter (Collision c)
	{
		contactNum++;
		Debug.Log (">>>---");
		
	}
	
	void OnCollisionExit (Collision c)
	{
		contactNum--;
	}
}
