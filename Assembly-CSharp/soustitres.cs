/*
 * Handles one of the subtitle colliders 1ColliderText, 2ColliderText or 3ColliderText. Entering
 * hides all three texts, shows this one's child texture and the background, restarts the timer and
 * records which step of the chain played. Update hides this texture once more than maxTime seconds
 * have passed, then restarts its own timer.
 */
using UnityEngine;

public class soustitres : MonoBehaviour {
	private float time;
	public bool played = false;
	public bool played1 = false;
	public bool played2 = false;
	public bool played3 = false;
	public	float maxTime=14.0f;
	int compteur = 1;

	// Use this for initialization
	void Start () {
	
	}

	void OnTriggerEnter(Collider collision) 
	{
		// compteur is copied from the previous collider, so the count carries along the chain:
		// 1ColliderText goes 1→2 on entry, then 2ColliderText copies 2, sets played2 and goes to
		// 3.
		if(gameObject.name == "2ColliderText")
			compteur = GameObject.Find("1ColliderText").GetComponent<soustitres>().compteur;
		if(gameObject.name == "3ColliderText")
			compteur = GameObject.Find("2ColliderText").GetComponent<soustitres>().compteur;
		
		GameObject.Find ("bg").GetComponent<GUITexture>().enabled = false;
		if(GameObject.Find("1ColliderText"))
			GameObject.Find("1ColliderText").GetComponentInChildren<GUITexture>().enabled = false;
		if(GameObject.Find("2ColliderText"))
			GameObject.Find("2ColliderText").GetComponentInChildren<GUITexture>().enabled = false;
		if(GameObject.Find("3ColliderText"))
			GameObject.Find("3ColliderText").GetComponentInChildren<GUITexture>().enabled = false;

		Debug.Log("trigger enter");
		gameObject.GetComponentInChildren<GUITexture>().enabled = true;
		time = 0;
		played = true;
		Debug.Log(gameObject.name);
		GameObject.Find ("bg").GetComponent<GUITexture>().enabled = true;
		switch(compteur)	{
				case 1 :
					played1 = true;
					compteur++;
					Debug.Log("c1");
					break;
				
				case 2:
					played2 = true;
					compteur++;
					Debug.Log("c2");
					break;
					
				case 3:
			compteur++;
					played3 = true;
					Debug.Log("c3");
					break;
		}

				Debug.Log(compteur+"ST");
	}

	// Update is called once per frame
	void Update () {
		
		if(time <= maxTime){
			time += Time.deltaTime;
		}
		
	else{
		gameObject.GetComponentInChildren<GUITexture>().enabled = false;
		// bg is hidden only when t2 and t3 both exist and both are hidden.
		if(GameObject.Find("t2") && GameObject.Find("t3"))
			if(!GameObject.Find("t2").GetComponent<GUITexture>().enabled && !GameObject.Find("t3").GetComponent<GUITexture>().enabled)
				GameObject.Find("bg").GetComponent<GUITexture>().enabled = false;
		time = 0f;
		
		}
	
	}
}
