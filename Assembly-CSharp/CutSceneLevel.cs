using UnityEngine;

/// <summary>
/// Cutscene camera: only the skip button shows until the skip button is pressed or duration has
/// passed, then the play buttons come back and the Main Camera takes over.
/// </summary>
public class CutSceneLevel : MonoBehaviour {

	public bool flag_controller;
	public float duration;

	private float startTime;

	void Start () {
		startTime = Time.time;
		GameObject.FindGameObjectWithTag("Boutons").GetComponent<ButtonOrientation>().SetSkip(true);
	}

	void Update () {
		if (flag_controller || Time.time - startTime > duration) {
			GameObject.FindGameObjectWithTag("Boutons").GetComponent<ButtonOrientation>().SetSkip(false);
			gameObject.SetActive(false);
		}
	}
}
