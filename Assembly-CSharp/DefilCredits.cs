/*
 * While the left button is held over CreditsDown or CreditsUp, moves CreditsDefil along its local
 * z by 0.05 per frame, stopping near -3.9 and -0.05.
 */
using UnityEngine;

public class DefilCredits : MonoBehaviour {
	
	void OnMouseOver()
	{
		if(!Input.GetMouseButton(0))
		{
			return;
		}
		if(transform.name == "CreditsDown")
		{
			if( GameObject.Find ("CreditsDefil").transform.localPosition.z > -3.9f)
			{
				GameObject.Find ("CreditsDefil").transform.localPosition-= new Vector3(0,0,0.05f);
			}
		}
		else if(transform.name=="CreditsUp")
		{
			if(GameObject.Find ("CreditsDefil").transform.localPosition.z < -0.05f)
			{
				GameObject.Find ("CreditsDefil").transform.localPosition+= new Vector3(0,0,0.05f);
			}
		}
	}
}
