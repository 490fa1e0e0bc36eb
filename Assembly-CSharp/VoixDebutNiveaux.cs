using UnityEngine;

public class VoixDebutNiveaux : MonoBehaviour {

	string voixOffKey;

	// Use this for initialization
	void Awake () {
		// Per-level key: 1 or missing plays the voice-over, 0 means it has already finished.
		voixOffKey = Application.loadedLevelName + "VoixOff";
		if(!PlayerPrefs.HasKey(voixOffKey))
		{
			PlayerPrefs.SetInt(voixOffKey,1);
			audio.Play();
		}
		else if(PlayerPrefs.GetInt(voixOffKey) == 1)
		{
			audio.Play();
		}

	}
	
	// Update is called once per frame
	void Update () {
		if(!audio.isPlaying)
		{
		// Set once the clip stops, so a restart before it ends plays it again.
		PlayerPrefs.SetInt(voixOffKey,0);
		}
	}
}
