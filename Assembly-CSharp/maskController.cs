/*
 * On the first trigger contact by the Player, the mask adds one to the saved NbMasque count, plays
 * any attached sound and reparents itself to the main camera. Update then hides its aura and
 * slides it over 2 s to 1.6 units along the player's up plus 4 on the camera's z. It holds until
 * 2.5 s, drifts 3 units further up and is destroyed after 3.5 s.
 */
using UnityEngine;

public class maskController : MonoBehaviour {
	bool Dead = false ;
	float time = 0 ;

	Vector3 PosInit;
	Vector3 PosTarget;
	
	void Start () {
		
		this.transform.FindChild("aura").gameObject.SetActive(true);
		
	}

	void OnTriggerEnter(Collider collision) {
		
		if(collision.tag == "Player" && !Dead){
			PlayerPrefs.SetInt("NbMasque", PlayerPrefs.GetInt("NbMasque")+1) ;
			
			time = 0;
			Dead = true ;	
			//Play Sound
      if(GetComponent<AudioSource>()) GetComponent<AudioSource>().Play();
			transform.parent = GameObject.Find("Main Camera").transform;
			
			PosInit = this.transform.localPosition;
			PosTarget = 1.6f * GameObject.FindGameObjectWithTag("Player").transform.up + new Vector3(0,0,4);
		}
	}
	
	void Update () {
		if(Dead){
			this.transform.FindChild("aura").gameObject.SetActive(false);
			
			if(time <= 2f)
				this.transform.localPosition = Vector3.Lerp(PosInit,PosTarget,time/2f);
			else if(time >= 2.5f)
				this.transform.localPosition = Vector3.Lerp(PosTarget,PosTarget + 3 * GameObject.FindGameObjectWithTag("Player").transform.up ,time - 2.5f);
			
			if(time>3.5f)
				Destroy(this.gameObject);
			
			
			
			time+=Time.deltaTime;
		}
	}
}
