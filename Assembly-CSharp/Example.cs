/*
 * Sets the required AudioSource's volume once, when the component starts.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Example : MonoBehaviour {

	void Start () {
		audio.volume = 5f;
	}
}
