/*
 * On mouse release, tells the parent's ButtonOrientation to pause or resume, depending on this
 * button's tag. Any other tag does nothing.
 */
using UnityEngine;

public class Pause : MonoBehaviour {
	
	void OnMouseUp()
	{
		if(transform.tag == "BoutonPause")	
			transform.parent.gameObject.GetComponent<ButtonOrientation>().SetPause(true);
		else if(transform.tag == "BoutonResume")
			transform.parent.gameObject.GetComponent<ButtonOrientation>().SetPause(false);
	}
}
