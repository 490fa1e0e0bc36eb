/*
 * On the first trigger entry by any collider, plays this object's audio and disables the
 * AudioSources on three linked objects. Later entries do nothing.
 */
using UnityEngine;

public class triggervoiceover : MonoBehaviour {

	public GameObject triggerVoixA;
	public GameObject triggerVoixB;
	public GameObject triggerVoixC;
	// Use this for initialization
	bool played;
	void Start ()
	{
		played = false;
	}

	void OnTriggerEnter () {
			if (played != true) {
				audio.Play ();
				played=true;
			triggerVoixA.GetComponent<AudioSource>().enabled = false;
			triggerVoixB.GetComponent<AudioSource>().enabled = false;
			triggerVoixC.GetComponent<AudioSource>().enabled = false;
			}

	}
}
