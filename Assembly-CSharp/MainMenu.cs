/*
 * Releasing the mouse over this object loads the "menu principal" scene.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	
	void OnMouseUp()
	{
		Application.LoadLevel("menu principal");
	}
}
