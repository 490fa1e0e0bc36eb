using UnityEngine;

/// <summary>
/// Pray blocks appear and disappear, rotate blocks arm and disarm their traps, and arrow launchers
/// shoot their arrow along their up axis while started.
/// </summary>
public class blockController : MonoBehaviour {

	public GameObject arrow;
	public float fireDelay = 2;
	public float arrowSpeed = 5;

	private bool launching;
	private float lastShot;

	void Update () {
		if (launching && Time.time - lastShot >= fireDelay) {
			lastShot = Time.time;
			GameObject shot = Instantiate(arrow, transform.position, transform.rotation) as GameObject;
			shot.rigidbody.velocity = transform.up * arrowSpeed;
		}
	}

	public void toggleBlock () {
		foreach (Renderer r in GetComponentsInChildren<Renderer>())
			r.enabled = !r.enabled;
		foreach (Collider c in GetComponentsInChildren<Collider>())
			c.enabled = !c.enabled;
	}

	public void activateTraps () {
		switchTraps(true);
	}

	public void disableTraps () {
		switchTraps(false);
	}

	// As lianeController does for its vines: the death scripts and their colliders go together.
	private void switchTraps (bool on) {
		foreach (deathScript script in GetComponentsInChildren<deathScript>()) {
			script.enabled = on;
			foreach (Collider c in script.GetComponents<Collider>())
				c.enabled = on;
		}
	}

	public void startLauncher () {
		launching = true;
		lastShot = Time.time;
	}

	public void stopLauncher () {
		launching = false;
	}
}
