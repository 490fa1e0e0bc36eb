/*
 * Flickers the attached light: each frame it samples Perlin noise at a fixed x of 8 along time and
 * maps the result between minIntensity and maxIntensity.
 */
using UnityEngine;

public class light : MonoBehaviour
{
	private float random;
	public float minIntensity = 0.25f;
	public float maxIntensity = 2.5f;
	
	void Start () 
	{
		random = 8;
	}
	
	void Update () 
	{
		float noise= Mathf.PerlinNoise(random, Time.time);
		light.intensity= Mathf.Lerp(minIntensity, maxIntensity, noise);
	}

}
