/*
 * Shows or hides the level's on-screen buttons by comparing each button's layer with one
 * orientation layer held in Layer. ChangeOrientation chooses that layer from a gravity name and
 * places the DeadZone. SetPause and SetSkip switch between the gameplay controls and the pause or
 * skip buttons, turning on only those on Layer. Awake caches the tagged button groups so the other
 * methods can run before any orientation change. Escape pauses, and a second Escape loads the main
 * menu scene.
 */
using UnityEngine;


public class ButtonOrientation : MonoBehaviour {
	
	/// <summary>
	/// Read by Update to decide whether Escape pauses or leaves the level. It is set only through
	/// SetPause.
	/// </summary>
	public bool EnPause = false;
	
	string orientation;
	
	/// <summary>
	/// The layer whose buttons are shown. As an int field it starts at 0, so until
	/// ChangeOrientation runs, only buttons on layer 0 are shown.
	/// </summary>
	int Layer;

	GameObject DeadZone;
	
	/// <summary>
	/// Each array holds every button with one tag. FindGameObjectsWithTag returns only active
	/// objects, so ChangeOrientation searches again to pick up buttons activated since Awake.
	/// </summary>
	GameObject[] Left;
	GameObject[] Right;
	GameObject[] Up;
	GameObject[] Restart;
	GameObject[] Pause;
	GameObject[] Resume;
	GameObject[] Menu;
	GameObject[] MainMenu;
	GameObject[] Options;

	GameObject[] Skip;

	
	/// <summary>
	/// Maps "gravDown", "gravUp", "gravLeft", "gravRight" or "Hide" to a layer, then re-applies
	/// visibility for the five gameplay groups.
	/// </summary>
	public void ChangeOrientation(string Orientation)
	{
		// Nothing changes while the EcranScores child of Main Camera is active.
		if(GameObject.Find("Main Camera").transform.FindChild("EcranScores") 
		   && GameObject.Find("Main Camera").transform.FindChild("EcranScores").gameObject.activeSelf) return;

		DeadZone = GameObject.Find("DeadZone");

		Left = GameObject.FindGameObjectsWithTag("BoutonGauche");
		Right = GameObject.FindGameObjectsWithTag("BoutonDroit");
		Up = GameObject.FindGameObjectsWithTag("BoutonSaut");
		Restart = GameObject.FindGameObjectsWithTag("BoutonRestart");
		Pause = GameObject.FindGameObjectsWithTag("BoutonPause");
		Resume = GameObject.FindGameObjectsWithTag("BoutonResume");
		Menu = GameObject.FindGameObjectsWithTag("BoutonMenu");
		MainMenu = GameObject.FindGameObjectsWithTag("BoutonMainMenu");
		Options = GameObject.FindGameObjectsWithTag("BoutonOptions");
		
		Skip = GameObject.FindGameObjectsWithTag("BoutonSkip");
		
		// An unrecognised string keeps the previous Layer and DeadZone but still re-applies
		// visibility.
		if(Orientation == "gravDown")
		{
			Layer = LayerMask.NameToLayer("LandscapeLeft");
			// The GUITexture is centred on its position and sized by its scale, so it covers x
			// 0..0.3 and y 0..0.2, the bottom-left corner. The other cases use the top-right
			// (0.7..1, 0.8..1), top-left (0..0.2, 0.6..1) and bottom-right (0.8..1, 0..0.4)
			// corners.
			DeadZone.guiTexture.transform.position = new Vector3(0.15f,0.1f, -1);
			DeadZone.guiTexture.transform.localScale = new Vector3(0.3f ,0.2f, 1);
		}
		else if(Orientation == "gravUp")
		{
			Layer = LayerMask.NameToLayer("LandscapeRight");
			
			DeadZone.guiTexture.transform.position = new Vector3(0.85f,0.9f, -1);
			DeadZone.guiTexture.transform.localScale = new Vector3(0.3f ,0.2f, 1);
		}
		else if(Orientation == "gravLeft")
		{
			Layer = LayerMask.NameToLayer("PortraitInv");

			DeadZone.guiTexture.transform.position = new Vector3(0.1f,0.8f, -1);
			DeadZone.guiTexture.transform.localScale = new Vector3(0.2f ,0.4f, 1);
		}
		else if(Orientation == "gravRight")
		{

			Layer = LayerMask.NameToLayer("Portrait");
			DeadZone.guiTexture.transform.position = new Vector3(0.9f,0.2f, -1);
			DeadZone.guiTexture.transform.localScale = new Vector3(0.2f ,0.4f, 1);
		}
		else if(Orientation == "Hide")
		{
			// This hides every button on an orientation layer. Buttons on layer 0 stay visible,
			// and the DeadZone is left where it was.
			Layer = 0;
		}
		
		// Only the gameplay groups are updated here. The Resume, Menu, MainMenu, Options and Skip
		// buttons keep their current state.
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
		
		foreach(GameObject B in Restart)
		{
			if(B.layer != Layer)
				B.guiTexture.enabled = false;
			else
				B.guiTexture.enabled = true;
		}
		
		foreach(GameObject B in Pause)
		{
			if(B.layer != Layer)
				B.guiTexture.enabled = false;
			else
				B.guiTexture.enabled = true;
		}
		
		orientation = Orientation;
	}
	
	/// <summary>
	/// Awake runs before any Start, so the arrays exist when other scripts call SetPause or SetSkip
	/// early.
	/// </summary>
	void Awake()
	{
		DeadZone = GameObject.Find("DeadZone");
		
		Left = GameObject.FindGameObjectsWithTag("BoutonGauche");
		Right = GameObject.FindGameObjectsWithTag("BoutonDroit");
		Up = GameObject.FindGameObjectsWithTag("BoutonSaut");
		Restart = GameObject.FindGameObjectsWithTag("BoutonRestart");
		Pause = GameObject.FindGameObjectsWithTag("BoutonPause");
		Resume = GameObject.FindGameObjectsWithTag("BoutonResume");
		Menu = GameObject.FindGameObjectsWithTag("BoutonMenu");
		MainMenu = GameObject.FindGameObjectsWithTag("BoutonMainMenu");
		Options = GameObject.FindGameObjectsWithTag("BoutonOptions");
		
		Skip = GameObject.FindGameObjectsWithTag("BoutonSkip");
	}
	
	/// <summary>
	/// Re-applies the current Layer to the left and right buttons only, without searching the tags
	/// again.
	/// </summary>
	public void verifOrientationLeftRight()
	{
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
	}
	
	public void verifOrientationUp()
	{
		foreach(GameObject B in Up)
		{
			if(B.layer != Layer)
				B.guiTexture.enabled = false;
			else
				B.guiTexture.enabled = true;
		}
	}
	
	/// <summary>
	/// Pausing hides every gameplay button and shows the pause-menu buttons on Layer. Resuming does
	/// the reverse. Both sides use the cached arrays.
	/// </summary>
	public void SetPause(bool IsPause)
	{
		EnPause = IsPause;
		if(EnPause)
		{
			foreach(GameObject B in Left)
				B.guiTexture.enabled = false;
			foreach(GameObject B in Right)
				B.guiTexture.enabled = false;
			foreach(GameObject B in Up)
				B.guiTexture.enabled = false;
			foreach(GameObject B in Restart)
				B.guiTexture.enabled = false;
			foreach(GameObject B in Pause)
				B.guiTexture.enabled = false;
	
			foreach(GameObject B in Resume)
			{
				if(B.layer != Layer)
					B.guiTexture.enabled = false;
				else
					B.guiTexture.enabled = true;
			}

			foreach(GameObject B in Menu)
			{
				if(B.layer != Layer)
					B.guiTexture.enabled = false;
				else
					B.guiTexture.enabled = true;
			}

			foreach(GameObject B in MainMenu)
			{
				if(B.layer != Layer)
					B.guiTexture.enabled = false;
				else
					B.guiTexture.enabled = true;
			}

			foreach(GameObject B in Options)
			{
				if(B.layer != Layer)
					B.guiTexture.enabled = false;
				else
					B.guiTexture.enabled = true;
			}
		
		}
		else
		{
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
			
			foreach(GameObject B in Restart)
			{
				if(B.layer != Layer)
					B.guiTexture.enabled = false;
				else
					B.guiTexture.enabled = true;
			}
			
			foreach(GameObject B in Pause)
			{
				if(B.layer != Layer)
					B.guiTexture.enabled = false;
				else
					B.guiTexture.enabled = true;
			}

			foreach(GameObject B in Resume)
				B.guiTexture.enabled = false;
			foreach(GameObject B in Menu)
				B.guiTexture.enabled = false;
			foreach(GameObject B in MainMenu)
				B.guiTexture.enabled = false;
			foreach(GameObject B in Options)
				B.guiTexture.enabled = false;

		}
	}
	
	// Update is called once per frame
	void Update () {
		// The first Escape pauses. An Escape while paused loads "menu principal" instead of
		// resuming.
		if(Input.GetKeyDown(KeyCode.Escape) && !EnPause)
		{
			SetPause(true);

		}
		else if(Input.GetKeyDown(KeyCode.Escape) && EnPause)
		{
			Application.LoadLevel("menu principal");

		}
	}

	/// <summary>
	/// Showing Skip hides the gameplay controls. Hiding Skip shows the gameplay controls on Layer
	/// again, the same way as resuming from pause.
	/// </summary>
	public void SetSkip(bool skip){
		if(skip)
		{
			foreach(GameObject B in Skip)
			{
				if(B.layer != Layer)
					B.guiTexture.enabled = false;
				else
					B.guiTexture.enabled = true;
			}
			
			foreach(GameObject B in Left)
				B.guiTexture.enabled = false;
			foreach(GameObject B in Right)
				B.guiTexture.enabled = false;
			foreach(GameObject B in Up)
				B.guiTexture.enabled = false;
			foreach(GameObject B in Restart)
				B.guiTexture.enabled = false;
			foreach(GameObject B in Pause)
				B.guiTexture.enabled = false;
		}
		else
		{
			foreach(GameObject B in Skip)
				B.guiTexture.enabled = false;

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

			foreach(GameObject B in Restart)
			{
				if(B.layer != Layer)
					B.guiTexture.enabled = false;
				else
					B.guiTexture.enabled = true;
			}

			foreach(GameObject B in Pause)
			{
				if(B.layer != Layer)
					B.guiTexture.enabled = false;
				else
					B.guiTexture.enabled = true;
			}
		}
	}
}
