/*
 * Picks a level by mouse raycast: while the left button is held, hitting a collider with one of
 * the listed names stores that name, and hitting "Jouer" loads the stored scene. Nothing loads
 * until a level has been picked.
 */
using UnityEngine;

public class scriptselectionniveau : MonoBehaviour {
	public string Level;
	private string Levelajouer = string.Empty; 
	private bool levelClicked;
	
	
	void Update(){
		// Reset each frame so only this frame's hit can store a new name.
		levelClicked=false;
		if (Input.GetKey(KeyCode.Mouse0))
		{
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			bool raySuccess = Physics.Raycast(ray, out hit);
			
			if(raySuccess)
			{
				if(hit.collider.name=="1_level1"){
					levelClicked=true;
				}
			
				if(hit.collider.name=="1_level2"){
					levelClicked=true;
				}
				if(hit.collider.name=="1_level3"){
					levelClicked=true;
				}
				if(hit.collider.name=="1_level4"){
					levelClicked=true;
				}
				if(hit.collider.name=="1_level5"){
					levelClicked=true;
				}
				if(hit.collider.name=="1_level6"){
					levelClicked=true;
				}
				if(hit.collider.name=="1_level7"){
					levelClicked=true;
				}
				if(hit.collider.name=="1_level8"){
					levelClicked=true;
				}
				if(hit.collider.name=="1_level9"){
					levelClicked=true;
				}
				if(hit.collider.name=="1_level10"){
					levelClicked=true;
				}
				if(hit.collider.name=="1_Bonus1"){
					levelClicked=true;
				}
				if(hit.collider.name=="1_Bonus2"){
					levelClicked=true;
				}
				if(hit.collider.name=="1_Bonus4"){
					levelClicked=true;
				}
				
				// Levelajouer keeps its value between frames, so the level is picked on one press
				// and "Jouer" clicked on a later one.
				if(hit.collider.name=="Jouer" && Levelajouer != string.Empty){
					Application.LoadLevel(Levelajouer);
				}
				
				
			}
			if (levelClicked==true)
				{
				// Level is only logged; the scene to load comes from the collider name.
				Debug.Log("Level loade :" +Level);
			
			Vector3 TouchPosition = new Vector3();
				if (Input.touchCount == 1) // si un doigt touche l'écran
       { 
                if (Input.touches[0].phase == TouchPhase.Moved || Input.touches[0].phase == TouchPhase.Stationary)
                {
                    //Déplacement
						
                    TouchPosition = Input.touches[0].position;
						
                }
				}
				// Reached only when levelClicked is set, which needs a successful raycast, so hit is
				// filled here.
				Levelajouer = hit.collider.name;
			}
		}
	}
}
