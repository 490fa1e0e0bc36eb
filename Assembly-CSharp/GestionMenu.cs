using UnityEngine;

public class GestionMenu : MonoBehaviour {
	
	// Use this for initialization
	void Awake () {
	}
}
