using UnityEngine;

/// <summary>
/// Tutorial variant: only follows the "Eye" object, with no persistence.
/// </summary>
public class voiceFollowEyeTuto : MonoBehaviour {

	// Update is called once per frame
	void Update () {

		transform.position = GameObject.FindGameObjectWithTag("Eye").transform.position;
	}
}
