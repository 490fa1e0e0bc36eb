/*
 * While the left button is held over ClanDown or ClanUp, moves the main camera and the Defil
 * object together by 0.05 units per frame. This keeps the camera's y roughly between 5 and 8.5.
 */
using UnityEngine;

public class DefilClan : MonoBehaviour {
	
	void OnMouseOver()
	{
		if(!Input.GetMouseButton(0))
		{
			return;
		}
		if(transform.name == "ClanDown")
		{
			if( GameObject.Find ("Main Camera").transform.position.y > 5)
			{
				GameObject.Find ("Main Camera").transform.position-= new Vector3(0f, 0.05f, 0f );
				GameObject.Find ("Defil").transform.position-= new Vector3(0f, 0.05f, 0f );
			}
		}
		else if(transform.name=="ClanUp")
		{
			if(GameObject.Find ("Main Camera").transform.position.y < 8.5)
			{
				GameObject.Find ("Main Camera").transform.position+= new Vector3(0f, 0.05f, 0f );
				GameObject.Find ("Defil").transform.position+= new Vector3(0f, 0.05f, 0f );
			}
		}
	}
}
