using UnityEngine;

/// <summary>
/// In-game on-screen button, placed where the control editor saved it.
/// </summary>
public class Button : MonoBehaviour {

	void Start () {
		// Same keys as ButtonMenu; PosY is always saved with PosX.
		if(PlayerPrefs.HasKey(transform.name+"PosX"))
		{
			transform.position = new Vector3(PlayerPrefs.GetFloat(transform.name+"PosX"),PlayerPrefs.GetFloat(transform.name+"PosY"),transform.position.z);
		}
	}

	// True while a touch that has not ended, or the held left mouse button, is over the button.
	public bool isActive () {
		foreach (Touch touch in Input.touches)
			if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled && guiTexture.HitTest(touch.position))
				return true;
		return Input.GetMouseButton(0) && guiTexture.HitTest(Input.mousePosition);
	}
}
