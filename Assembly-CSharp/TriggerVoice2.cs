/*
 * Plays three clips in a fixed order on the attached audio source, each once the matching played
 * flag on the soustitres component of the numbered ColliderText object is set. compteur holds the
 * next step, starting at 1, and ok stops all checks after the third clip.
 */
using UnityEngine;

public class TriggerVoice2 : MonoBehaviour {
	public AudioClip clip1;
	public AudioClip clip2;
	public AudioClip clip3;
	private bool ok;
	public GameObject prayingCharacter;
	// Use this for initialization
	private int compteur = 1;
	
	void Start () {

		audio.clip = clip1;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		Debug.Log (compteur + "TV");

		Debug.Log (GameObject.Find ("1ColliderText").GetComponent<soustitres>().played2 + "TV");
		if(ok != true)
		{
			if(compteur == 1 && GameObject.Find("1ColliderText").GetComponent<soustitres>().played1 == true)
			{
				audio.clip = clip1;
				audio.Play();	
				compteur++;
			}
			// This is tested in the same frame right after step one, so if this flag is already
			// set, clip1 is stopped at once and replaced by clip2.
			if(GameObject.Find("2ColliderText") && compteur == 2 && GameObject.Find("2ColliderText").GetComponent<soustitres>().played2 == true)
			{
				audio.Stop();
				audio.clip = clip2;
				audio.Play();	
				compteur++;
			}
			if(GameObject.Find("3ColliderText") && compteur == 3 && GameObject.Find("3ColliderText").GetComponent<soustitres>().played3 == true)
			{
				audio.Stop();
				audio.clip = clip3;
				audio.Play();	
				ok = true;
			}
		}
	}
}
