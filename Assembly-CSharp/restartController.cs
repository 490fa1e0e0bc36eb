/*
 * Pressing this object reloads the current level by its index.
 */
using UnityEngine;

public class restartController : MonoBehaviour {

	void OnMouseDown()
	{
		Application.LoadLevel(Application.loadedLevel);
	}
}
