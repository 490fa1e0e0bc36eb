/*
 * Asks SoundOeil to play its second clip once while a collider stays in this trigger.
 */
using UnityEngine;

public class voice_tuto2_altar2 : MonoBehaviour {
	
	public GameObject prayingCharacter;
	public bool test2;

	/// <summary>
	/// Since &amp;&amp; binds tighter than ||, the E key needs exactly one earlier play on
	/// SoundOeil, while a single ended touch skips that count.
	/// </summary>
	void OnTriggerStay(){
				
				//2ème fois
				if (test2 == false && (Input.GetKey(KeyCode.E) && GameObject.Find("SoundOeil").GetComponent<voice_tuto2_eye>().compteur == 1 || Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Ended)) {
						GameObject.Find ("SoundOeil").GetComponent<voice_tuto2_eye> ().PlaySound (GameObject.Find ("SoundOeil").GetComponent<voice_tuto2_eye> ().clip2);
						test2 = true;
				}
		}
}
