/*
 * Counts liveTime down each frame and destroys the object only once, at zero or below.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
	public float liveTime;
	public bool destroyed;
	void Update()
	{
		liveTime-=Time.deltaTime;
		if(liveTime<=0)
		{
			destroyNow();
		}
	}
	
	public void destroyNow()
	{
		if(!destroyed)
		{
			destroyed=true;
			GameObject.Destroy(gameObject);
		}
	}
}
