using UnityEngine;

/// <summary>
/// Shows this trigger's subtitle and its background when entered, hiding the three collider
/// subtitles, then hides both after maxTime seconds.
/// </summary>
public class triggersoustitre : MonoBehaviour {

	public float maxTime = 10f;
	private float time;
	public bool played;
	void Start () {


	}

	void OnTriggerEnter(Collider collision){
        if (GameObject.Find("1ColliderText"))
            GameObject.Find("1ColliderText").GetComponentInChildren<GUITexture>().enabled = false;
        if (GameObject.Find("2ColliderText"))
            GameObject.Find("2ColliderText").GetComponentInChildren<GUITexture>().enabled = false;
        if (GameObject.Find("3ColliderText"))
            GameObject.Find("3ColliderText").GetComponentInChildren<GUITexture>().enabled = false;
		gameObject.GetComponentInChildren<GUITexture>().enabled = true;
		time = 0;
		played = true;
		
		GameObject.Find("bg").GetComponent<GUITexture>().enabled = true;
		
	}

	// Update is called once per frame
	void Update () {

		// The timer runs from scene start and wraps every maxTime seconds whether or not the
		// trigger was entered; an entry restarts it.
		if (time <= maxTime) {

			time+= Time.deltaTime;
		} else
		{
		
		GetComponentInChildren<GUITexture>().enabled= false;
		GameObject.Find("bg").GetComponent<GUITexture>().enabled = false;
			time=0;
		}	Debug.Log (played);
			// The AudioSource is disabled every frame, so this object never plays sound itself.
			GetComponent<AudioSource>().enabled = false;
	}
	}
