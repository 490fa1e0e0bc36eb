using UnityEngine;

public class debugDisplay : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// This object needs a GUIText attached.
	/// </summary>
	public void display(string obj)
	{
		gameObject.guiText.text = obj;
	}
}
