/*
 * While a collider stays in this trigger after the linked character has finished praying, asks
 * SoundOeil to play its first clip, only once because of test.
 */
using UnityEngine;

public class voice_tuto2_altar1 : MonoBehaviour {

	public GameObject prayingCharacter;
	public bool test;

	void OnTriggerStay(){

		//1ère fois
		if (test == false && prayingCharacter.GetComponent<PrayPlayer>().donePraying == true) {
			GameObject.Find("SoundOeil").GetComponent<voice_tuto2_eye>().PlaySound(GameObject.Find("SoundOeil").GetComponent<voice_tuto2_eye>().clip1);
			test=true;
		}
	}
}
