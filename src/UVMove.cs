/*
 * Scrolls the material's main texture offset by speed units per second.
 */
using UnityEngine;

public class UVMove : MonoBehaviour
{
	private Material mat;
	public Vector2 speed=Vector2.one*0.1f;
	void Start()
	{
		mat = GetComponent<MeshRenderer>().material;
	}

	void Update()
	{
		mat.mainTextureOffset+=speed*Time.deltaTime;
	}
}
