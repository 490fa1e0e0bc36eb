using UnityEngine;

public class ScaleGUITexture : MonoBehaviour {

	public float scale = 10;
	// Update is called once per frame
	void Update () {

		// Square inset with side Screen.width/scale, e.g. 1920/10 = 192 pixels, recomputed every
		// frame.
		GetComponent<GUITexture>().pixelInset = new Rect(0, 0, (Screen.width/scale), (Screen.width/scale));

	}
}
