/*
 * Sets the tear factor of each InteractiveCloth among this object's children to 1, then back to 0.
 */
using UnityEngine;

public class clothController : MonoBehaviour {

	Component[] compo;


	public void restartSimulation(){

		compo = GetComponentsInChildren<InteractiveCloth>();
		
		foreach(InteractiveCloth cloth in compo){
			cloth.tearFactor=1f;
			cloth.tearFactor=0f;
		}

		

	}
}
