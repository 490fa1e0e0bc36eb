/*
 * Crossfades between child AudioSources named "Music " plus a state name, and restarts the current
 * track whenever it stops. ChangeMusic picks the incoming track at zero volume, and Update then
 * fades it in over two seconds while fading the current one out. Volume comes from the
 * "MusicVolume" preference, or 0.2 when none is saved.
 */
using UnityEngine;

public class GestionMusiques : MonoBehaviour {
	
	AudioSource CurrentMusic;
	AudioSource NextMusic;
	bool Change;
	float time;
	float MusicVolume;
	int cpt;
	bool voicePlaying;

	// Use this for initialization
	void Awake () {
		CurrentMusic = transform.FindChild("Music Neutral").GetComponent<AudioSource>();
		Change = false;
		if(PlayerPrefs.HasKey("MusicVolume")){
			MusicVolume = PlayerPrefs.GetFloat("MusicVolume");
		}else{
			MusicVolume = 0.2f;
		}
		CurrentMusic.volume = MusicVolume;
		transform.FindChild("Music Joy").GetComponent<AudioSource>().volume = 0.0f;
		transform.FindChild("Music Anger").GetComponent<AudioSource>().volume = 0.0f;
		cpt = 1;
	}
	
	public void ChangeMusic (string StateGod) {
		// A crossfade still under way ends here: its incoming track becomes the current one.
		if(Change){
			CurrentMusic.volume = 0;
			CurrentMusic = NextMusic;
		}
		NextMusic = transform.FindChild("Music "+StateGod).GetComponent<AudioSource>();
		NextMusic.volume = 0;
		Change = true;
		time = 0;
	}
	// Update is called once per frame
	void Update () {
		if(Change){
			if(time <= 2){
				// time/2 goes from 0 to 1 over two seconds; at time 1 with volume 0.2, both tracks
				// sit at 0.1.
				CurrentMusic.volume = Mathf.Lerp(MusicVolume,0,time/2);
				NextMusic.volume = Mathf.Lerp(0,MusicVolume,time/2);
				time += Time.deltaTime;
			}else{
				NextMusic.volume = MusicVolume;
				CurrentMusic = NextMusic;
				Change = false;
			}
		}
		if(!CurrentMusic.isPlaying){
			// cpt starts at 1, so the first restart plays at once, the next waits 20 seconds, and
			// the two alternate from then on.
			if(cpt%2==0){
				CurrentMusic.PlayDelayed(20);
			}else{
				CurrentMusic.Play();
			}
			cpt++;
		}
	}
}
