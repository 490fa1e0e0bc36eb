/*
 * Restarts the attached audio with the given clip and counts plays in compteur, which
 * voice_tuto2_altar2 reads.
 */
using UnityEngine;

public class voice_tuto2_eye : MonoBehaviour {

	public AudioClip clip1;
	public AudioClip clip2;
	public int compteur;
	
	public void PlaySound (AudioClip sound) {		
		audio.Stop ();
		audio.clip = sound;
		audio.Play();
		compteur++;
		Debug.Log (compteur);
	}
}
