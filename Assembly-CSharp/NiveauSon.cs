using UnityEngine;

public class NiveauSon : MonoBehaviour {
	
	public float Volume=50f;
	
	//pour mettre le niveau de son d'un slider
	bool OnTouch = false;
	Vector3 OldMousePos;

	void OnMouseDown(){
		OnTouch = true;
		OldMousePos =  Input.mousePosition;
	}
	
	void OnMouseUp(){
		OnTouch = false;
	}
	
	// Sets the volume when the scene loads
	void Start(){
		if(transform.name=="Music") {
			Volume = PlayerPrefs.GetFloat(transform.name + "Volume", Volume);
			GameObject.Find("Main Camera").GetComponent<AudioSource>().volume = Volume;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		if(OnTouch)
		{
			Vector3 newMousePos = Input.mousePosition;
			// Every 300 pixels of vertical drag move the slider one unit, with y clamped to
			// [-0.25, 0.25].
			float newY = transform.position.y + ( (newMousePos.y - OldMousePos.y)/300);
			newY = Mathf.Min(newY, 0.25f);
			newY = Mathf.Max(newY, -0.25f);
			transform.position = new Vector3(transform.position.x, newY, transform.position.z); // on ne veut se déplacer que sur y!
			// For example, y=-0.25 gives 0, y=0 gives 0.5 and y=0.25 gives 1.
			Volume = 2*(transform.position.y + 0.25f); // Transform y into a volume between 0 and 1 for future use
			OldMousePos = newMousePos;
			
			// Saved under the slider's name, e.g. "MusicVolume", and written out on every dragged
			// frame.
			PlayerPrefs.SetFloat(transform.name + "Volume", Volume);
			PlayerPrefs.Save ();
			
			
			if(transform.name=="Music") {
				GameObject.Find("Main Camera").transform.FindChild("Music").GetComponent<AudioSource>().volume = Volume;
			}
		}
	
	}
}
