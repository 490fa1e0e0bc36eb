/*
 * Shows the menu's left, right and jump buttons that match the device orientation, toggled by
 * ChangeAffiche. Active records whether the buttons are currently shown. Update then does its work
 * once per toggle: it hides all three groups when the display is switched off, or chooses a layer
 * from the device orientation and shows the matching buttons when it is switched on.
 */
using UnityEngine;


public class ButtonOrientationMenu : MonoBehaviour {

	GameObject[] Left;
	GameObject[] Right;
	GameObject[] Up;

	string orientation;
	
	int Layer;

	bool Affiche = false;

	bool Active;

	public void ChangeAffiche()
	{
		Affiche = !Affiche;
	}
	
	// Use this for initialization
	void Start () {
		// The screen starts in landscape-left, so LandscapeLeft is the default layer.
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Layer = LayerMask.NameToLayer("LandscapeLeft");
	}
	
	// Update is called once per frame
	void Update () {

		if(!Affiche)
		{
			// Hiding happens once: Active is cleared afterwards, so later frames return at once.
			if(Active){
				Left = GameObject.FindGameObjectsWithTag("BoutonGauche");
				Right = GameObject.FindGameObjectsWithTag("BoutonDroit");
				Up = GameObject.FindGameObjectsWithTag("BoutonSaut");
				
				foreach(GameObject B in Left)
					B.guiTexture.enabled = false;
				foreach(GameObject B in Right)
					B.guiTexture.enabled = false;
				foreach(GameObject B in Up)
					B.guiTexture.enabled = false;

				Active = false;
			}

			return;
		}

		// Once shown, the buttons do not follow later device rotations until the display is
		// toggled off and on again.
		if(Active)return;

		Left = GameObject.FindGameObjectsWithTag("BoutonGauche");
		Right = GameObject.FindGameObjectsWithTag("BoutonDroit");
		Up = GameObject.FindGameObjectsWithTag("BoutonSaut");

		// FaceUp, FaceDown and Unknown match no case, so the previous Layer is kept.
		if(Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
		{	
			Layer = LayerMask.NameToLayer("LandscapeLeft");
		}
		else if(Input.deviceOrientation == DeviceOrientation.LandscapeRight)
		{
			Layer = LayerMask.NameToLayer("LandscapeRight");
		}
		else if(Input.deviceOrientation == DeviceOrientation.Portrait)
		{
			Layer = LayerMask.NameToLayer("Portrait");
		}
		else if(Input.deviceOrientation == DeviceOrientation.PortraitUpsideDown)
		{
			Layer = LayerMask.NameToLayer("PortraitInv");
		}
		

		
		foreach(GameObject B in Left)
		{
			if(B.layer != Layer)
				B.guiTexture.enabled = false;
			else
				B.guiTexture.enabled = true;
		}
		
		foreach(GameObject B in Right)
		{
			if(B.layer != Layer)
				B.guiTexture.enabled = false;
			else
				B.guiTexture.enabled = true;
		}
		
		foreach(GameObject B in Up)
		{
			if(B.layer != Layer)
				B.guiTexture.enabled = false;
			else
				B.guiTexture.enabled = true;
		}

		Active = true;
	}
}
