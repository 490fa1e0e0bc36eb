using UnityEngine;

public class ResetGuiPos : MonoBehaviour {
	
	/// <summary>
	/// A time of -1 means idle. Awake starts a two-second slide from y=3 that ends exactly at 0.
	/// </summary>
	public float time=-1;
	// Use this for initialization
	void Awake () {
		time = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(time>=0 && time<=2){
			transform.position = new Vector3(0, Mathf.Lerp(3, 0, time/2));
			time+=Time.deltaTime;
		}
		else if(time>2){
			transform.position = new Vector3(0, 0, 0);
			time=-1;
		}
		
		
	}
}
