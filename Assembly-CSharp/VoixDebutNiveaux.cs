using UnityEngine;

public class VoixDebutNiveaux : MonoBehaviour {

	string name;

	// Use this for initialization
	void Awake () {
		// Per-level key: 1 or missing plays the voice-over, 0 means it has already finished.
		name = Application.loadedLevelName + "VoixOff";
		if(!PlayerPrefs.HasKey(name))
		{
			PlayerPrefs.SetInt(name,1);
			audio.Play();
		}
		else if(PlayerPrefs.GetInt(name) == 1)
		{
			audio.Play();
		}

	}
	
	// Update is called once per frame
	void Update () {
		if(!audio.isPlaying)
		{
		// Set once the clip stops, so a restart before it ends plays it again.
		PlayerPrefs.SetInt(name,0);
		}
	}
}
