/*
 * Runs a small per-frame animation on a GameObject, chosen by type: a decaying Perlin-noise shake,
 * a fade of a particle material's _TintColor alpha, or an endless noise drift. The static helpers
 * add a new component to the target and record the starting position or alpha, and Update then
 * drives it. The timed actions write their end state and destroy the component, and each call adds
 * an independent component.
 */
using UnityEngine;

public class SHAction : MonoBehaviour 
{	
	public enum ActionType
	{
		SmoothShakePosition,	//smooth
		ParticleFadeTo,
		SmoothRandomMove,		//smooth
	}
	
	public ActionType type;
	
	public float			time;
	public float			timeCount;
	
	public Vector3			originalPosition;
	public bool				isLocal;
	public float			speed;
	public Vector3			amount;
	
	public float			originalAlpha;
	public float			toAlpha;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch(type)
		{
			case ActionType.SmoothShakePosition:
			{
				// Noise is sampled at Time.time times speed, with no per-component offset, so
				// components with the same speed follow the same path.
				float noiseSpeed = Time.time * speed;
				Vector3 noisePosition = new Vector3(Mathf.PerlinNoise(noiseSpeed, 0),
													Mathf.PerlinNoise(0, noiseSpeed),
													Mathf.PerlinNoise(noiseSpeed, noiseSpeed));
				// PerlinNoise gives values around 0..1; subtracting 0.5 and doubling centres them
				// on zero, roughly -1..1 per axis, before scaling by amount.
				noisePosition -= new Vector3(0.5f, 0.5f, 0.5f);
				noisePosition *= 2.0f;
				// The offset shrinks linearly to zero over time. With amount (1,0,0) and time 2,
				// the factor at timeCount 0.5 is 0.75, so x swings about ±0.75.
				noisePosition.Scale( amount * (1.0f - timeCount/time) );
				if(isLocal) transform.localPosition = originalPosition + noisePosition;
				else transform.position = originalPosition + noisePosition;
				
				timeCount += Time.deltaTime;
				// Once timeCount passes time, the exact original position is written back before
				// the component removes itself, so no leftover offset remains.
				if(timeCount > time)
				{
					if(isLocal) transform.localPosition = originalPosition;
					else transform.position = originalPosition;
					Destroy(this);
				}
			}
			break;
			
			case ActionType.ParticleFadeTo:
			{
				// Lerp clamps its fraction at 1, so a frame that overshoots time never goes past
				// toAlpha.
				float alpha = Mathf.Lerp(originalAlpha, toAlpha, timeCount/time);
				Color color = renderer.material.GetColor("_TintColor");
				color.a = alpha;
				renderer.material.SetColor("_TintColor", color);
				
				timeCount += Time.deltaTime;
				if(timeCount > time)
				{
					color.a = toAlpha;
					renderer.material.SetColor("_TintColor", color);
					Destroy(this);
				}
			}
			break;
			
			case ActionType.SmoothRandomMove:
			{
				float noiseSpeed = Time.time * speed;
				Vector3 noisePosition = new Vector3(Mathf.PerlinNoise(noiseSpeed, 0),
													Mathf.PerlinNoise(0, noiseSpeed),
													Mathf.PerlinNoise(noiseSpeed, noiseSpeed));
				noisePosition -= new Vector3(0.5f, 0.5f, 0.5f);
				noisePosition *= 2.0f;
				noisePosition.Scale( amount );
				// This case has no end and ignores isLocal: it writes world position every frame
				// until the component is destroyed.
				transform.position = originalPosition + noisePosition;
			}
			break;
		}
	}
	
	public static void SmoothShakePosition(GameObject go, Vector3 amount, float speed, float time, bool isLocal = false)
	{
		SHAction action = go.AddComponent<SHAction>();
		action.type = ActionType.SmoothShakePosition;
		action.time = time;
		action.timeCount = 0;
		action.isLocal = isLocal;
		action.originalPosition = isLocal ? go.transform.localPosition : go.transform.position;
		action.speed = speed;
		action.amount = amount;
	}
	
	public static void ParticleFadeTo(GameObject go, float alpha, float time)
	{
		SHAction action = go.AddComponent<SHAction>();
		action.type = ActionType.ParticleFadeTo;
		action.time = time;
		action.timeCount = 0;
		// The starting alpha is read from the material when the helper is called, so the fade
		// begins from the current tint.
		action.originalAlpha = go.renderer.material.GetColor("_TintColor").a;
		action.toAlpha = alpha;	
	}
	
	public static void SmoothRandomMove(GameObject go, Vector3 amount, float speed)
	{
		SHAction action = go.AddComponent<SHAction>();
		action.type = ActionType.SmoothRandomMove;
		action.originalPosition = go.transform.position;
		action.speed = speed;
		action.amount = amount;
	}
}
