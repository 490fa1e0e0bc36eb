using UnityEngine;

/// <summary>
/// On the hero: standing grounded on an altar, E or a tap on no GUI element but "Fade" starts a
/// prayer; once prayTime has passed the god turns to joy.
/// </summary>
public class PrayPlayer : MonoBehaviour {

	public bool onAltar;
	public GameObject currAltar;
	public bool donePraying;
	public float prayTime = 2;

	private float prayStart;
	private GUILayer GUI;

	void Start () {
		GUI = Camera.main.GetComponent<GUILayer>();
	}

	void Update () {
		characterController character = GetComponent<characterController>();
		if (character.isPraying) {
			if (Time.time - prayStart >= prayTime) {
				character.isPraying = false;
				donePraying = true;
				GetComponent<godController>().setJoy();
			}
			return;
		}
		if (onAltar && character.grounded && !GameObject.FindGameObjectWithTag("Boutons").GetComponent<ButtonOrientation>().EnPause && prayAsked()) {
			character.isPraying = true;
			prayStart = Time.time;
			PlayerPrefs.SetInt("NbPriere", PlayerPrefs.GetInt("NbPriere") + 1);
		}
	}

	// E pressed, or a single touch ending on no GUI element, or only on the "Fade" overlay.
	bool prayAsked () {
		if (Input.GetKeyDown(KeyCode.E))
			return true;
		if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Ended) {
			Vector3 guiPosition = Input.GetTouch(0).position;
			return GUI.HitTest(guiPosition) == null || GUI.HitTest(guiPosition).name == "Fade";
		}
		return false;
	}

	void OnTriggerEnter (Collider collision) {
		if (collision.tag == "Altar") {
			onAltar = true;
			currAltar = collision.gameObject;
			donePraying = false;
		}
	}

	void OnTriggerExit (Collider collision) {
		if (collision.tag == "Altar")
			onAltar = false;
	}

	public void disableHalo () {
		Behaviour halo = currAltar.GetComponent("Halo") as Behaviour;
		if (halo != null)
			halo.enabled = false;
	}
}
