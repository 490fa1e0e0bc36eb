/*
 * A drag-movable on-screen button. Pressing it swaps to its "_ontouch" texture and records the
 * mouse position. Each frame while it is held, the button moves by the mouse movement as a
 * fraction of the screen, clamped so the whole button stays on screen, and the new position is
 * saved to PlayerPrefs under keys built from its name. Start loads both textures from Resources
 * and restores any saved position.
 */
using UnityEngine;

public class ButtonMenu : MonoBehaviour {
	
	// Textures
	Texture OnTouch;
	Texture NotOnTouch;
	
	bool onTouch;
	
	GUILayer GUI;
	
	Vector3 OldMousePos;
	
	void OnMouseDown()
	{
		onTouch = true;
		guiTexture.texture = OnTouch;
		// Starting point for the per-frame movement in Update; without it the first frame would
		// jump by the distance from an old position.
		OldMousePos = Input.mousePosition;
	}
	
	void OnMouseUp()
	{
		onTouch = false;
		guiTexture.texture = NotOnTouch;
	}
	
	// Use this for initialization
	void Start () {
		GUI = Camera.main.GetComponent<GUILayer>();
		

		// The path comes from the object's tag and name, e.g. tag "BoutonSaut" and name "Jump"
		// load "Button/BoutonSaut/Jump_ontouch" and "Button/BoutonSaut/Jump".
		OnTouch = (Texture)Resources.Load("Button/"+transform.tag+"/"+transform.name+"_ontouch");
		NotOnTouch = (Texture)Resources.Load("Button/"+transform.tag+"/"+transform.name);
		guiTexture.texture = NotOnTouch;


		// Only the X key is checked. Update always saves X and Y together.
		if(PlayerPrefs.HasKey(transform.name+"PosX"))
		{
			transform.position = new Vector3(PlayerPrefs.GetFloat(transform.name+"PosX"),PlayerPrefs.GetFloat(transform.name+"PosY"),transform.position.z);
		}
	}
	 
	
	// Update is called once per frame
	void Update () {
		if (onTouch)
		{
			Vector3 PosMouse = Input.mousePosition;
			Vector3 PosObject = transform.position;
			
			// The movement is in viewport units, e.g. a 100-pixel drag on an 800-pixel-wide screen
			// moves the button by 0.125.
			float MoveX = (PosMouse.x - OldMousePos.x) / Screen.width;
			float MoveY = (PosMouse.y - OldMousePos.y) / Screen.height;
			
			PosObject += new Vector3(MoveX,MoveY,0.0f);
			
			// The button is centred on its position and is as wide as localScale, so with scale
			// 0.2 its x is kept in [0.1, 0.9] and both edges stay inside 0..1.
			PosObject.x = Mathf.Max(transform.localScale.x/2,PosObject.x);
			PosObject.x = Mathf.Min(1 - transform.localScale.x/2,PosObject.x);
			
			PosObject.y = Mathf.Max(transform.localScale.y/2,PosObject.y);
			PosObject.y = Mathf.Min(1 - transform.localScale.y/2,PosObject.y);
			
			transform.position = PosObject;
			
			PlayerPrefs.SetFloat(transform.name+"PosX",transform.position.x);
			PlayerPrefs.SetFloat(transform.name+"PosY",transform.position.y);
			PlayerPrefs.Save();
			
			// The next frame then measures only the new movement.
			OldMousePos = PosMouse;
		}
	}
}
