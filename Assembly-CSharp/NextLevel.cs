/*
 * On mouse release, loads the scene named by End's winController.nextLevel.
 */
using UnityEngine;

public class NextLevel : MonoBehaviour {

	void OnMouseUp(){
		Application.LoadLevel(GameObject.Find("End").GetComponent<winController>().nextLevel);
	}
}
