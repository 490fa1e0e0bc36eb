/*
 * On each left click, raycasts from the main camera and, when collider arc_v1 to arc_v5 is hit,
 * stores its number in CurrentLevel and shows that digit from spriteNb.
 */
using UnityEngine;

public class ChoixLevelBonus : MonoBehaviour {

	public int CurrentLevel;
	public Sprite[] spriteNb = new Sprite[10];
	
	void Update () 
	{
		if(Input.GetMouseButtonDown(0))
		{
			Ray viseur = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit objetTouche;
			
			if(Physics.Raycast(viseur, out objetTouche))
			{
				for(int i=1; i<6; i++)
				{
					if(objetTouche.collider.name == "arc_v"+i)
					{
						CurrentLevel = i;
						transform.FindChild("Level").transform.FindChild("Chiffre1").GetComponent<SpriteRenderer>().sprite = spriteNb[i];
						break;
					}
				}
			}	
		}
	}
}
