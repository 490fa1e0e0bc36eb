/*
 * Makes the light flicker smoothly: Perlin noise sampled along time at a fixed x of 8 picks an
 * intensity between minIntensity and maxIntensity every frame.
 */
using UnityEngine;

public class glight : MonoBehaviour {

	public float minIntensity = 0.25f;
	public float maxIntensity = 2.5f;
	private float random;

	void Start () {
		random = 8;
	}
	
	// Update is called once per frame
	void Update () {
		float noise = Mathf.PerlinNoise(random, Time.time );
		light.intensity = Mathf.Lerp (minIntensity, maxIntensity, noise);
	}
}
