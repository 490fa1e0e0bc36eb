/*
 * Shows a timed chain of subtitle textures: FirstText until Time1, SecondText until Time2,
 * ThirdText until Time3 if that object exists, after which the background and later texts are
 * hidden. The clock is static and the object survives scene loads, so every instance follows one
 * shared schedule. Entering this object's trigger shows its own child texture and the background.
 */
using UnityEngine;

public class sousTitreChain : MonoBehaviour {
	public float Time1 = 15;
	public float Time2 = 27.5f;
	public float Time3 = 27.5f;


	/// <summary>
	/// Seconds counted by Update, shared by all instances.
	/// </summary>
	static float time = 0;
	// Frame of the clock's last step, so it moves once a frame however many instances there are.
	static int lastFrame = -1;

	// Use this for initialization
	void Start () {
		GameObject.Find("FirstText").GetComponentInChildren<GUITexture>().enabled = false;
		GameObject.Find("SecondText").GetComponentInChildren<GUITexture>().enabled = false;
		// ThirdText is optional; every access to it is guarded by a Find check.
		if(GameObject.Find("ThirdText"))
			GameObject.Find("ThirdText").GetComponentInChildren<GUITexture>().enabled = false;
	
	}
	
	void Awake() {
		DontDestroyOnLoad (this.gameObject);
	}


	void OnTriggerEnter(Collider collision) 	{
			
			gameObject.GetComponentInChildren<GUITexture>().enabled = true;
			GameObject.Find ("bg").GetComponent<GUITexture>().enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		// With the defaults, the first text shows for the first 15 s and the second until 27.5 s.
		if(time <= Time1){
		if(!GameObject.Find("FirstText").GetComponentInChildren<GUITexture>().enabled){
					GameObject.Find("FirstText").GetComponentInChildren<GUITexture>().enabled = true;
				}
		}
				
		else if(time >= Time1 && time <= Time2){
			GameObject.Find("FirstText").GetComponentInChildren<GUITexture>().enabled = false;
							GameObject.Find("SecondText").GetComponentInChildren<GUITexture>().enabled = true;
						}
		else if (time >= Time2 && time <= Time3 && GameObject.Find("ThirdText")){
				GameObject.Find("SecondText").GetComponentInChildren<GUITexture>().enabled = false;
					GameObject.Find("ThirdText").GetComponentInChildren<GUITexture>().enabled = true;
		}
		
		else{
			GameObject.Find("bg").GetComponent<GUITexture>().enabled = false;
			GameObject.Find("SecondText").GetComponentInChildren<GUITexture>().enabled = false;
			if(GameObject.Find("ThirdText"))
				GameObject.Find("ThirdText").GetComponentInChildren<GUITexture>().enabled = false;
		}
		if(Time.frameCount != lastFrame){
			lastFrame = Time.frameCount;
			time+= Time.deltaTime;	
		}
	}
}
