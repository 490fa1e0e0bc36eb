/*
 * Shows one of four tutorial panels, chosen by the Tuto string on the main camera's
 * script_camera_menu component and checked again every frame.
 */
using UnityEngine;

public class ChoixTuto : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// The camera is found by name on every frame, so the object must be called exactly Main
		// Camera.
		string tuto = GameObject.Find ("Main Camera").GetComponent<script_camera_menu> ().Tuto;
		// Each branch turns on its own child and turns off the other three. A Tuto value that
		// matches none of the four strings changes nothing, so the last panel shown stays visible.
		if(tuto == "tutorial1")
		{
			transform.FindChild("Tuto1").gameObject.SetActive(true);
			transform.FindChild("Tuto2").gameObject.SetActive(false);
			transform.FindChild("Tuto3").gameObject.SetActive(false);
			transform.FindChild("Tuto4").gameObject.SetActive(false);
		}
		else if(tuto == "tutorial2")
		{
			transform.FindChild("Tuto1").gameObject.SetActive(false);
			transform.FindChild("Tuto2").gameObject.SetActive(true);
			transform.FindChild("Tuto3").gameObject.SetActive(false);
			transform.FindChild("Tuto4").gameObject.SetActive(false);
		}
		else if(tuto == "tutorial3")
		{
			transform.FindChild("Tuto1").gameObject.SetActive(false);
			transform.FindChild("Tuto2").gameObject.SetActive(false);
			transform.FindChild("Tuto3").gameObject.SetActive(true);
			transform.FindChild("Tuto4").gameObject.SetActive(false);
		}
		else if(tuto == "tutorial4")
		{
			transform.FindChild("Tuto1").gameObject.SetActive(false);
			transform.FindChild("Tuto2").gameObject.SetActive(false);
			transform.FindChild("Tuto3").gameObject.SetActive(false);
			transform.FindChild("Tuto4").gameObject.SetActive(true);
		}
	}
}
