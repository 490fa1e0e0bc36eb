using UnityEngine;

public class SaveData : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// This object survives scene loads.
		DontDestroyOnLoad(this);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
