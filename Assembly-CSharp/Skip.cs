/*
 * Releasing the mouse sets flag_controller on the CamCutscene object's CutSceneLevel.
 */
using UnityEngine;

public class Skip : MonoBehaviour {
	
	void OnMouseUp()
	{
		GameObject.FindGameObjectWithTag("CamCutscene").GetComponent<CutSceneLevel>().flag_controller = true;
	}
}
