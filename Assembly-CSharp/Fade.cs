using UnityEngine;

/// <summary>
/// Full-screen overlay: the scene starts dark and clears over fadeTime. Setting faded to false
/// darkens it over fadeTime and clears it again; faded is true while the screen is clear.
/// </summary>
public class Fade : MonoBehaviour {

	public bool faded;
	public float fadeTime = 0.3f;

	private bool darkening;

	void Start () {
		faded = false;
		Color c = guiTexture.color;
		c.a = 0.5f;
		guiTexture.color = c;
	}

	void Update () {
		Color c = guiTexture.color;
		// Clear while not faded only happens once a caller has set faded to false.
		if (!faded && c.a <= 0)
			darkening = true;
		if (darkening)
			c.a = Mathf.Min(0.5f, c.a + 0.5f * Time.deltaTime / fadeTime);
		else if (!faded)
			c.a = Mathf.Max(0, c.a - 0.5f * Time.deltaTime / fadeTime);
		if (c.a >= 0.5f)
			darkening = false;
		if (!darkening && c.a <= 0)
			faded = true;
		guiTexture.color = c;
	}
}
