using UnityEngine;

public class godController : MonoBehaviour
{
	//Gestion de l'état actuel du Dieu
	private enum stateGod
	{
		Neutral,
		Joy,
		Anger}
			;
	private stateGod stateCurr;
	
	//Textures de chaque état du dieu
	public Texture textJoy;
	public Texture textAng;
	public Texture textNtr;
	public Texture textBreakBlock;
	public Texture normalMap;
	public Texture textEyeNtr;
	public Texture textEyeJoy;
	public Texture textEyeAng;	
	
	private GameObject[] objects;
	
	// Use this for initialization
	void Start ()
	{
		setNeutral ();
	}
	
	public string getGodState ()
	{
		if (stateCurr == stateGod.Joy) {
			return "Joy";
		} else if (stateCurr == stateGod.Neutral) {
			return "Neutral";
		} else {
			return "Anger";
		}
	}
	
	//Méthode du joy : désactive tous les blocs traps, les blocs Priants et l'autel
	public void setJoy ()
	{
		if (stateCurr != stateGod.Joy) {

			//On désactive tous les blocs Priants
			objects = GameObject.FindGameObjectsWithTag ("prayBlock");
			foreach (GameObject t in objects) {
				t.GetComponent<blockController> ().toggleBlock ();
			}
			//On désactive tous les blocs tournants
			objects = GameObject.FindGameObjectsWithTag ("rotateBlock");
			foreach (GameObject t in objects) {
				t.GetComponent<blockController>().disableTraps();
			}
			//On désactive tous les lance-flèches
			objects = GameObject.FindGameObjectsWithTag ("ArrowLauncher");
			foreach (GameObject t in objects) {
				t.GetComponent<blockController>().stopLauncher();
			}
			//On désactive toutes les lianes mortels (en les rendant immobiles)
			objects = GameObject.FindGameObjectsWithTag ("Ronce");
			foreach (GameObject t in objects) {
				t.GetComponent<lianeController>().disableTrap();
			}
			//Changement d'état de l'autel
			GetComponent<PrayPlayer> ().onAltar = false;

			//Vérifier si l'autel est composé de deux parties, on doit donc détruire le mur blanc
			if (GetComponent<PrayPlayer> ().currAltar.GetComponent<destroyAltar> ()) {
				GetComponent<PrayPlayer> ().currAltar.GetComponent<destroyAltar> ().destroyWallsAltar ();
			}

			//Désactiver les torches
			for (int i = 0; i < GetComponent<PrayPlayer> ().currAltar.transform.childCount; i++) {
				//tester si l'objet est possède bien "torch" dans son nom.
				if (GetComponent<PrayPlayer> ().currAltar.transform.GetChild (i).name.IndexOf ("Torche") != -1) {
					//On desactive la lumière des torches
					GetComponent<PrayPlayer> ().currAltar.transform.GetChild (i).gameObject.SetActive(false);
				}
			}
			//On désactive la box collider de l'autel
			GetComponent<PrayPlayer> ().currAltar.GetComponent<BoxCollider> ().enabled = false;
			
			//On éteint l'halo de l'autel
			GetComponent<PrayPlayer> ().disableHalo ();
			
			//Changement du fond de la GUI
			GetComponent<GestionLight> ().ChangeBG ("Joy", getGodState ());
			//Changement de la musique
			if (GameObject.FindGameObjectWithTag ("MainCamera")) {

				GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<GestionMusiques> ().ChangeMusic ("Joy");

			}
			//Déterminons tous les objets situés dans le layer "Ground", et changeons tout d'abord leur texture.
			GameObject[] objInground;
			// FindGameObjectsWithinLayer returns null, not an empty array, when no object is on
			// the layer, so this loop needs at least one "Ground" object in the scene.
			objInground = FindGameObjectsWithinLayer (LayerMask.NameToLayer ("Ground"));
			for (int i=0; i<objInground.Length; i++) {
				if (objInground [i].tag != "ChangeDirection" && objInground [i].tag != "Spike") {
					objInground [i].renderer.material.mainTexture = textJoy;
					objInground [i].renderer.material.SetTexture ("_BumpMap", normalMap);
				}
				// Every Ground object needs a parent; the BreakBloc check runs even for
				// ChangeDirection and Spike tiles and reads transform.parent without a null test.
				if (objInground [i].transform.parent.name == "BreakBloc") {
					objInground [i].renderer.material.mainTexture = textBreakBlock;
				}
			}
			//changement des textures des yeux
			objects = GameObject.FindGameObjectsWithTag ("EyeText");
			
			for (int i=0; i<objects.Length; i++) {
				objects [i].renderer.material.mainTexture = textEyeJoy;
			}
			
			// A level may have no eye, as setAnger allows.
			if (GameObject.FindGameObjectWithTag ("Eye")) {
			eyeController eye = GameObject.FindGameObjectWithTag ("Eye").GetComponent<eyeController> ();
			
			// The eye slides along 0 (anger), 50 (neutral) and 100 (joy); startPos is set from the
			// state being left, so this must run before stateCurr is overwritten.
			if (stateCurr == stateGod.Neutral) {
				eye.startPos = 50;
			} else if (stateCurr == stateGod.Anger) {
				eye.startPos = 0;
			}
			eye.endPos = 100;
			eye.ChangeState = true;
			}
			stateCurr = stateGod.Joy;
		}
	}

	//Méthode de l'anger : active tous les blocs traps et les lance-flèches
	public void setAnger ()
	{
		if (stateCurr != stateGod.Anger) {
			// Coming from Joy the pray blocks were toggled off, so they are toggled back; from
			// Neutral they were never toggled, and toggling again would invert them.
			if (stateCurr != stateGod.Neutral) {
				//On réactive tous les blocs Priants
				objects = GameObject.FindGameObjectsWithTag ("prayBlock");
				foreach (GameObject t in objects) {
					t.GetComponent<blockController> ().toggleBlock ();
				}
			}
			//On active tous les blocs tournants
			objects = GameObject.FindGameObjectsWithTag ("rotateBlock");
			foreach (GameObject t in objects) {
				t.GetComponent<blockController>().activateTraps();
			}
			//On active tous les lance-flèches
			objects = GameObject.FindGameObjectsWithTag ("ArrowLauncher");
			foreach (GameObject t in objects) {
				t.GetComponent<blockController>().startLauncher();
			}
			//On active toutes les lianes mortels
			objects = GameObject.FindGameObjectsWithTag ("Ronce");
			foreach (GameObject t in objects) {
				t.GetComponent<lianeController>().activateTrap();
			}

			//Changement du fond de la GUI
			GetComponent<GestionLight> ().ChangeBG ("Anger", getGodState ());
			//Changement de la musique
			
			if (GameObject.FindGameObjectWithTag ("MainCamera")) {
				GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<GestionMusiques> ().ChangeMusic ("Anger");
			}
			
		
			//Déterminons tous les objets situés dans le layer "Ground", et changeons tout d'abord leur texture.
			GameObject[] objInground;
			objInground = FindGameObjectsWithinLayer (LayerMask.NameToLayer ("Ground"));
			for (int i=0; i<objInground.Length; i++) {
				if (objInground [i].tag != "ChangeDirection" && objInground [i].tag != "Spike") {
					objInground [i].renderer.material.mainTexture = textAng;
					objInground [i].renderer.material.SetTexture ("_BumpMap", normalMap);
				}
				if (objInground [i].transform.parent.name == "BreakBloc") {
					objInground [i].renderer.material.mainTexture = textBreakBlock;
				}
			}
			//changement des textures des yeux
			objects = GameObject.FindGameObjectsWithTag ("EyeText");
			
			for (int i=0; i<objects.Length; i++) {
				objects [i].renderer.material.mainTexture = textEyeAng;
			}
			if (GameObject.FindGameObjectWithTag ("Eye")) {
				
				eyeController eye = GameObject.FindGameObjectWithTag ("Eye").GetComponent<eyeController> ();
				// Eye runs from the previous position to 0, e.g. Joy to Anger moves it from 100 to
				// 0.
				if (stateCurr == stateGod.Neutral) {
					eye.startPos = 50;
				} else if (stateCurr == stateGod.Joy) {
					eye.startPos = 100;
				}
				eye.endPos = 0;
				eye.ChangeState = true;
			}
			// stateCurr is only updated after every effect has run, which is why calling setAnger
			// twice does nothing the second time.
			stateCurr = stateGod.Anger;
				
		}
	}

	//Méthode du neutre : change la texture des tuiles pour celle du neutre
	public void setNeutral ()
	{
		//Changement de la couleur des tuiles
		//Appeler pour chaque GameObject de la scène situés dans le layer "Ground" une méthode afin de changer tout d'abord leur texture.
		GameObject[] objInground;
		// Called from Start, so tile textures are reset to neutral whenever the scene loads; it
		// does not touch traps or the eye.
		objInground = FindGameObjectsWithinLayer (LayerMask.NameToLayer ("Ground"));
		for (int i=0; i<objInground.Length; i++) {
			if (objInground [i].tag != "ChangeDirection" && objInground [i].tag != "Spike") {
				objInground [i].renderer.material.mainTexture = textNtr;
				objInground [i].renderer.material.SetTexture ("_BumpMap", normalMap);
			}
			if (objInground [i].transform.parent.name == "BreakBloc") {
				// Only the neutral path swaps the BreakBloc shader; joy and anger keep whatever
				// shader is in place.
				objInground [i].renderer.material.shader = Shader.Find ("Transparent/Bumped Diffuse");
				objInground [i].renderer.material.mainTexture = textBreakBlock;
			}
		}
		stateCurr = stateGod.Neutral;
	}
	
	public GameObject[] FindGameObjectsWithinLayer (int layer)
	{
		
		GameObject[] goArray = FindObjectsOfType (typeof(GameObject)) as GameObject[];
        var goList = new System.Collections.Generic.List<GameObject>();
        for (int i = 0; i < goArray.Length; i++) {
            if (goArray[i].layer == layer) { goList.Add(goArray[i]); } 
        }
        // Callers index the result directly, so a scene with nothing on the layer makes them
        // throw.
        if (goList.Count == 0) { return null; }
        return goList.ToArray();
		
	}
}
