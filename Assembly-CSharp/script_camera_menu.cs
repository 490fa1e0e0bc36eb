/*
 * Drives the main menu camera, the intro cinematic and the level-selection strip. Awake caches
 * each menu panel's position and shows the French or English wall from the "ST" preference. Each
 * Update handles the back key, then a mouse click, raycast and dispatched on the collider's name,
 * then a 0.4 second button highlight. It then advances whichever motion is active: a half-second
 * camera slide between panels, the timed cinematic started by "Nouvelle Partie", or a sideways
 * slide of the selection strip. The slide and the cinematic share the time field.
 */
using UnityEngine;

public class script_camera_menu : MonoBehaviour {
		
	/// <summary>
	/// Page of the selection strip: "Tuto", "Monde1" or "Monde1HC". NextLevel and PrevLevel step
	/// through them in that order.
	/// </summary>
	public string Monde = "Monde1";
	/// <summary>
	/// Start and end of the current camera move. Slides use only x and y, while the cinematic zoom
	/// uses all three axes.
	/// </summary>
	public Vector3 CurrentPos;
	public Vector3 TargetPos;
	private bool ChangePos;
	private bool Zoom;
	/// <summary>
	/// Seconds into the current slide or cinematic. A slide resets it to 0 when done, but the
	/// cinematic never does. Escape is read only while it is 0, so the back key is ignored
	/// mid-slide and once the cinematic starts.
	/// </summary>
	public float time;
	/// <summary>
	/// One-shot guards, so each timed cinematic event runs once even though Update runs every
	/// frame.
	/// </summary>
	private bool TestCin1;
	private bool TestCin2;
	private bool TestCin3;
	private bool TestCin4;
	private bool TestCin5;
	/// <summary>
	/// Subtitle images for cinematic steps 1 to 7, in French (STFR) and English (STEN). Under
	/// "OFF", neither set is shown.
	/// </summary>
	public Texture STFR1;
	public Texture STFR2;
	public Texture STFR3;
	public Texture STFR4;
	public Texture STFR5;
	public Texture STFR6;
	public Texture STFR7;
	public Texture STEN1;
	public Texture STEN2;
	public Texture STEN3;
	public Texture STEN4;
	public Texture STEN5;
	public Texture STEN6;
	public Texture STEN7;
	
	//TEXTE GALERIE IMAGES
	public string[] TexteGalerie = new string[10];
	//FIN TEXTE GALERIE IMAGES
	//Texture GALERIE TEXTURES
	public Texture[] TexGalerie = new Texture[10];
	/// <summary>
	/// Assigned to the first child's AudioSource when the cinematic starts.
	/// </summary>
	public AudioClip musiqueCinematique;
	public AudioClip bruitageMenu;
	//FIN Texture GALERIE TEXTURES
	//POSITIONS PARENTS CAMERAS
	Vector3 OptionsPos;
	Vector3 BonusPos;
	Vector3 SelectionPos;
	Vector3 PrincipalPos;
	Vector3 CreditsPos;
	Vector3 VolumePos;
	Vector3 GaleriePos;
	Vector3 ClanPos;
	//FIN POSITIONS PARENT CAMERAS
	int LastLevel;
	//GALERIE TEXTURES
	int NumGalerie;
	/// <summary>
	/// True while a gallery description is open. The next click or back press closes it before
	/// doing anything else.
	/// </summary>
	bool ReadTexte;
	//FIN GALERIE TEXTURES
	bool ChangeMonde;
	public string Tuto = "tutorial1";
	void Awake(){
		Screen.SetResolution (1280, 800, true);
		OptionsPos = GameObject.Find ("MenuOptions").transform.position;
		SelectionPos = GameObject.Find ("MenuSelection").transform.position;
		PrincipalPos = GameObject.Find ("MenuPrincipal").transform.position;
		VolumePos = GameObject.Find ("MenuVolume").transform.position;
		GaleriePos = GameObject.Find ("MenuGalerie").transform.position;
		CreditsPos = GameObject.Find ("MenuCredits").transform.position;
		ClanPos = GameObject.Find ("MenuClan").transform.position;
		BonusPos = GameObject.Find ("MenuBonus").transform.position;
		if (PlayerPrefs.HasKey ("LastLevel")) {
			LastLevel = PlayerPrefs.GetInt ("LastLevel");
		}

		// The default is written before it is read, so the HasKey check below always passes. FR
		// and OFF both show the French wall, and EN shows the English one.
		if(!PlayerPrefs.HasKey("ST")){
			PlayerPrefs.SetString("ST","FR");
		}

		// Only these three z values are zeroed. Slides keep the camera's own z anyway.
		OptionsPos.z = 0;
		SelectionPos.z = 0;
		PrincipalPos.z = 0;
		if(PlayerPrefs.HasKey("ST")){
			if(PlayerPrefs.GetString("ST")=="FR"){
				GameObject.Find("MurFR").transform.FindChild("Mur_Interface_Entier").gameObject.SetActive(true);
				GameObject.Find("MurEN").transform.FindChild("Mur_Interface_Entier").gameObject.SetActive(false);
			}else if(PlayerPrefs.GetString("ST")=="EN"){
				GameObject.Find("MurFR").transform.FindChild("Mur_Interface_Entier").gameObject.SetActive(false);
				GameObject.Find("MurEN").transform.FindChild("Mur_Interface_Entier").gameObject.SetActive(true);
			}else if(PlayerPrefs.GetString("ST")=="OFF"){
				GameObject.Find("MurFR").transform.FindChild("Mur_Interface_Entier").gameObject.SetActive(true);
				GameObject.Find("MurEN").transform.FindChild("Mur_Interface_Entier").gameObject.SetActive(false);
			}
		}
		camera.transparencySortMode = TransparencySortMode.Orthographic;
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}



	/// <summary>
	/// Button currently darkened, and the Time.time value at which it was darkened.
	/// </summary>
	GameObject CurrentButton;
	float Timer;
	// Update is called once per frame
	void Update () {
		//Gestion bouton retour Android
		if(Input.GetKeyDown(KeyCode.Escape) && time == 0){
			//Retour menu precedent
			if(TargetPos == PrincipalPos){
				Application.Quit ();
			}else{
				if(ReadTexte){
					GameObject.Find ("tableau_texte").transform.FindChild (TexteGalerie[NumGalerie-1]).gameObject.SetActive (false);
					ReadTexte = false;
				}
				// Backing out of Options or Selection always leads to the main panel. Arriving at
				// Options from Volume leaves CurrentPos at Volume, so without this the swap below
				// would return there.
				if(TargetPos == OptionsPos || TargetPos == SelectionPos){
					if(CurrentPos != PrincipalPos){
						CurrentPos = PrincipalPos;
					}
				}
				// Back means sliding from the current target to the previous position. For
				// example, at Credits (Current=Principal, Target=Credits) the swap slides back to
				// Principal.
				Vector3 Temp = TargetPos;
				TargetPos = CurrentPos;
				CurrentPos = Temp;
				ChangePos = true;
			}
		}
		//Gestion clic souris prinipale
		GameObject hit = null;
		if (Input.GetMouseButtonDown (0)) {
			if(ReadTexte){
				GameObject.Find ("tableau_texte").transform.FindChild (TexteGalerie[NumGalerie-1]).gameObject.SetActive (false);
				ReadTexte = false;
			}
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit rch;
			
			bool is_hit = Physics.Raycast(ray,out rch);
			if(is_hit){
				// A click on "Plane" ends this Update outright. That frame then skips
				// highlighting, any camera slide, the cinematic and strip movement.
				if(rch.collider.name == "Plane"){
					return;
				}
				hit = rch.collider.gameObject;
				if(rch.collider.name == "Continuer"){
					CurrentPos = PrincipalPos;
					TargetPos = SelectionPos;
					ChangePos = true;
				}else if(rch.collider.name == "Nouvelle Partie"){
					// Starts the cinematic: a zoom from wherever the camera is to a fixed point,
					// followed by the timeline in the Zoom branch.
					CurrentPos = Camera.main.transform.position;
					TargetPos = new Vector3 (0.375f, 0.0f, -0.82f);
					Zoom = true;
				}else if(rch.collider.name == "Options"){
					CurrentPos = PrincipalPos;
					TargetPos = OptionsPos;
					ChangePos = true;
				}else if(rch.collider.name == "Credits"){
					CurrentPos = PrincipalPos;
					TargetPos = CreditsPos;
					ChangePos = true;
				}else if(rch.collider.name == "Quitter"){
					Application.Quit ();
				}else if(rch.collider.name == "Volume"){
					CurrentPos = OptionsPos;
					TargetPos = VolumePos;
					ChangePos = true;
				}else if(rch.collider.name == "Galerie"){
					CurrentPos = OptionsPos;
					TargetPos = GaleriePos;
					ChangePos = true;

					// Opening the gallery always shows picture 1, with its number and title.
					NumGalerie = 1;
					GameObject.Find("MenuGalerie").transform.FindChild ("tableau").FindChild ("rock01").GetComponent<MeshRenderer>().material.mainTexture = TexGalerie[0];
					GameObject.Find ("MenuGalerie").transform.FindChild ("tableau_texte").FindChild ("NumGalerie").GetComponent<TextMesh> ().text = "1";
					GameObject.Find ("MenuGalerie").transform.FindChild ("tableau_texte").FindChild ("Titre").GetComponent<TextMesh> ().text = TexteGalerie[0];

				}else if(rch.collider.name == "RetourOptionsMenu"){
					CurrentPos = OptionsPos;
					TargetPos = PrincipalPos;
					ChangePos = true;
				}else if(rch.collider.name == "stfr"){
					PlayerPrefs.SetString("ST","FR");
					GameObject.Find("MurFR").transform.FindChild("Mur_Interface_Entier").gameObject.SetActive(true);
					GameObject.Find("MurEN").transform.FindChild("Mur_Interface_Entier").gameObject.SetActive(false);
				}else if(rch.collider.name == "sten"){
					PlayerPrefs.SetString("ST","EN");
					GameObject.Find("MurFR").transform.FindChild("Mur_Interface_Entier").gameObject.SetActive(false);
					GameObject.Find("MurEN").transform.FindChild("Mur_Interface_Entier").gameObject.SetActive(true);
				}else if(rch.collider.name == "stoff"){
					PlayerPrefs.SetString("ST","OFF");
					GameObject.Find("MurFR").transform.FindChild("Mur_Interface_Entier").gameObject.SetActive(true);
					GameObject.Find("MurEN").transform.FindChild("Mur_Interface_Entier").gameObject.SetActive(false);
				}else if(rch.collider.name == "GravAuto"){
					PlayerPrefs.SetString("Grav","Auto");
				}else if(rch.collider.name == "GravManu"){
					PlayerPrefs.SetString("Grav","Manu");
				}else if(rch.collider.name == "Facebook"){
					Application.OpenURL("https://www.facebook.com/SamplePage?fref=ts");
				}else if(rch.collider.name == "RetourVolumeOptions"){
					CurrentPos = VolumePos;
					TargetPos = OptionsPos;
					ChangePos = true;
				}else if(rch.collider.name == "ResetCache"){
					// Wipes every preference, including volume, gravity choice and LastLevel.
					PlayerPrefs.DeleteAll ();
					// Back to a first launch: French subtitles, as in Awake, and no level reached.
					PlayerPrefs.SetString("ST","FR");
					LastLevel = 0;
				}else if(rch.collider.name == "RetourCreditsMenu"){
					CurrentPos = CreditsPos;
					TargetPos = PrincipalPos;
					ChangePos = true;
				}else if(rch.collider.name == "RetourClanSelection"){
					CurrentPos = ClanPos;
					TargetPos = SelectionPos;
					ChangePos = true;
				}else if(rch.collider.name == "GRP_auk"){
					CurrentPos = ClanPos;
					TargetPos = BonusPos;
					ChangePos = true;
				}else if(rch.collider.name == "RetourBonusClan"){
					CurrentPos = BonusPos;
					TargetPos = ClanPos;
					ChangePos = true;
				}else if(rch.collider.name == "RetourGalerieOptions"){
					CurrentPos = GaleriePos;
					TargetPos = OptionsPos;
					ChangePos = true;
				}else if(rch.collider.name == "tableau_texte"){
					// Shows the description child named after the current title.
					if(NumGalerie>0){
						rch.collider.transform.FindChild (TexteGalerie[NumGalerie-1]).gameObject.SetActive (true);
						ReadTexte = true;
					}
				}else if(rch.collider.transform.parent.name == "MenuGalerie"){
					for(int i=1;i<=LastLevel;i++){
						if(rch.collider.name == "Galerie"+i){
							NumGalerie = i;
							rch.collider.transform.parent.FindChild ("tableau").FindChild ("rock01").GetComponent<MeshRenderer>().material.mainTexture = TexGalerie[i-1];
							rch.collider.transform.parent.FindChild ("tableau_texte").FindChild ("NumGalerie").GetComponent<TextMesh> ().text = "" + i;
							rch.collider.transform.parent.FindChild ("tableau_texte").FindChild ("Titre").GetComponent<TextMesh> ().text = TexteGalerie[i-1];
							break;
						}
					}
				}else if(rch.collider.name == "Tutoriel1"){
					Tuto = "tutorial1";
				}else if(rch.collider.name == "Tutoriel2"){
					Tuto = "tutorial2";
				}else if(rch.collider.name == "Tutoriel3"){
					Tuto = "tutorial3";
				}else if(rch.collider.name == "Tutoriel4"){
					Tuto = "tutorial4";
				}else if(rch.collider.name == "JouerTuto"){
					Application.LoadLevel(Tuto);
				}else if(rch.collider.name == "RetourSelectionMenu"){
					CurrentPos = SelectionPos;
					TargetPos = PrincipalPos;
					ChangePos = true;
				}else if(rch.collider.name == "Jouer"){
					if(rch.collider.transform.parent.name == "MenuClan"){
						// Maps CurrentLevel to a scene: 1–9 to "1_level1".."1_level9", 10 to
						// "1_level10", 11–15 to "1_Bonus1".."1_Bonus5", and 16–25 to
						// "2_level1".."2_level10". For example, 17 loads "2_level2". Values of 0
						// or 26 and above load nothing.
						int NiveauFinal = GameObject.Find ("MenuClan").GetComponent<ChoixLevel>().CurrentLevel;
						if(NiveauFinal == 0){
							NiveauFinal = 0;
						}else if(NiveauFinal < 10){
							Application.LoadLevel("1_level"+NiveauFinal);
						} else if(NiveauFinal == 10){
							Application.LoadLevel("1_level10");
						}else if(NiveauFinal < 16){
							Application.LoadLevel("1_Bonus"+(NiveauFinal-10));
						}else if(NiveauFinal < 26){
							Application.LoadLevel("2_level"+(NiveauFinal-15));

						}

					}else if(rch.collider.transform.parent.name == "MenuBonus"){
						// Bonus choices 1–5 load "1_Bonus1".."1_Bonus5". Any other value loads
						// nothing.
						int NiveauFinal = GameObject.Find ("MenuBonus").GetComponent<ChoixLevelBonus>().CurrentLevel;
						if(NiveauFinal == 0){
							NiveauFinal = 0;
						}else if(NiveauFinal < 6){
							Application.LoadLevel("1_Bonus"+NiveauFinal);
						}
					}

				}else if(rch.collider.name == "NextLevel"){
					if(Monde == "Monde1"){
						ChangeMonde = true;
						Monde = "Monde1HC";
					}else if(Monde == "Tuto"){
						ChangeMonde = true;
						Monde = "Monde1";
					}
				}else if(rch.collider.name == "PrevLevel"){
					if(Monde == "Monde1HC"){
						ChangeMonde = true;
						Monde = "Monde1";
						// Re-enables the panel that arriving at the other page had hidden, so it
						// shows while the strip slides back.
						GameObject.Find("SelectionNiveau").transform.FindChild("MenuSelection").gameObject.SetActive (true);
					}else if(Monde == "Monde1"){
						ChangeMonde = true;
						Monde = "Tuto";
						GameObject.Find("SelectionNiveau").transform.FindChild("MenuTuto").gameObject.SetActive (true);
					}
				}else if(rch.collider.name == "Clan"){
					CurrentPos = SelectionPos;
					TargetPos = ClanPos;
					ChangePos = true;
				}
			}
		}
		
		
		// Hit is set only by a click, so a new button is darkened on click. The else branch clears
		// the darkening once 0.4 seconds have passed without a click on a different button.
		if(hit != null && (CurrentButton == null || (CurrentButton!=null && hit.name!=CurrentButton.name))){
			if(CurrentButton!=null && CurrentButton.transform.FindChild("button_darker_tex_v1")){
				CurrentButton.transform.FindChild("button_darker_tex_v1").gameObject.SetActive(false);
			}
			CurrentButton = hit;
			Timer = Time.time;
			if(CurrentButton.transform.FindChild("button_darker_tex_v1")){
				CurrentButton.transform.FindChild("button_darker_tex_v1").gameObject.SetActive(true);
			}
			
		}else if(CurrentButton!=null && Time.time - Timer > 0.4f){
			if(CurrentButton.transform.FindChild("button_darker_tex_v1")){
				CurrentButton.transform.FindChild("button_darker_tex_v1").gameObject.SetActive(false);
			}
			CurrentButton = null;
			
		}
		
		
		//Gestion deplacements des cameras (menu principal,options, selection, galerie, credits, changement de page d'une camera)
		if(ChangePos){
			// The 2*time factor completes the move in 0.5 seconds; at time 0.25 the camera is
			// halfway. The final frame snaps exactly to the target and resets time for the next
			// move or back press.
			if(time >=0.5f){
				time = 0;
				ChangePos = false;
				transform.position = new Vector3(TargetPos.x,TargetPos.y,transform.position.z);
			}else{
				transform.position = new Vector3(Mathf.Lerp(CurrentPos.x,TargetPos.x,2*time),Mathf.Lerp(CurrentPos.y,TargetPos.y,2*time),transform.position.z );
				time += Time.deltaTime;
			}
		}else if (Zoom){
			// Cinematic timeline driven by time. The else-if chain picks one event per frame, and
			// the one-shot flags keep jumps and fades from repeating.
			if(!TestCin3){
				audio.Play ();
				transform.GetChild(0).GetComponent<AudioSource>().clip = musiqueCinematique;
				transform.GetChild(0).GetComponent<AudioSource> ().Play ();
				TestCin3 = true;
			}
			// Lerp clamps at 1 after 0.5 seconds, so the camera rests at the target until 0.6.
			if(time <= 0.6f){
				transform.position = Vector3.Lerp (CurrentPos, TargetPos, 2 * time);
			}else{
				// From 1 to 2 seconds, the border alpha rises from 0 to 0.5, and subtitle 1
				// appears for FR or EN.
				if(time > 1f &  time< 2f){
					GameObject.Find ("Bordures").GetComponent<GUITexture>().enabled = true;
					GameObject.Find ("Bordures").GetComponent<GUITexture>().color = new Color (0.5f,0.5f,0.5f, Mathf.Lerp(0f,0.5f,time-1f));
					if(PlayerPrefs.GetString("ST")== "FR"){
						displaySubtitle(STFR1);
					}else if(PlayerPrefs.GetString("ST")=="EN"){
						displaySubtitle(STEN1);
					}
				}else if(time > 12.5f && !TestCin1){
					GameObject.Find ("Mur_Interface_Entier").SetActive(false);
					TestCin1 = true;
					GameObject.Find ("Fade").GetComponent<Fade>().faded = false;
				}else if(time > 12.7f && !TestCin2){
					transform.position = new Vector3(-2.76f,0.0f,10.0f);
					TestCin2 = true;
					if(PlayerPrefs.GetString("ST")== "FR"){
						displaySubtitle(STFR2);
					}else if(PlayerPrefs.GetString("ST")=="EN"){
						displaySubtitle(STEN2);
					}
				}else if(time > 15f & time < 24f){
					if(time > 18.2f){
						if(PlayerPrefs.GetString("ST")== "FR"){
							displaySubtitle(STFR3);
						}else if(PlayerPrefs.GetString("ST")=="EN"){
							displaySubtitle(STEN3);
						}
					}
					if(time > 23f) {
						if(audio.isPlaying){
							audio.Pause();
						}
					}
					transform.position += new Vector3(Time.deltaTime/2,0f,0f);
				}else if(time > 25f && !TestCin4){
					TestCin4 = true;
					GameObject.Find ("Fade").GetComponent<Fade>().faded = false;
				}else if(time > 25.2f && !TestCin5){
					if(!audio.isPlaying){
						audio.Play ();
					}
					transform.position = new Vector3(-15.0f,0.0f,13.6f);
					TestCin5 = true;

					if(PlayerPrefs.GetString("ST")== "FR"){
						displaySubtitle(STFR4);
					}else if(PlayerPrefs.GetString("ST")=="EN"){
						displaySubtitle(STEN4);
					}
				}else if(time > 27f ){
					if(time > 49f){
						if(PlayerPrefs.GetString("ST")== "FR"){
							displaySubtitle(STFR7);
						}else if(PlayerPrefs.GetString("ST")=="EN"){
							displaySubtitle(STEN7);
						}
					}else if(time > 37f){
						if(PlayerPrefs.GetString("ST")== "FR"){
							displaySubtitle(STFR6);
						}else if(PlayerPrefs.GetString("ST")=="EN"){
							displaySubtitle(STEN6);
						}
					}else if(time > 28f){
						if(PlayerPrefs.GetString("ST")== "FR"){
							displaySubtitle(STFR5);
						}else if(PlayerPrefs.GetString("ST")=="EN"){
							displaySubtitle(STEN5);
						}
					}
					// The fade flag is cleared at 51 seconds, and the tutorial loads at 51.3.
					if(time > 51.3f){
						Application.LoadLevel ("tutorial1");
					} else if(time > 51f){
						GameObject.Find ("Fade").GetComponent<Fade>().faded = false;
					}else if(time > 46f){
						// Each Plan5 step is likewise tested from the latest threshold down. Most
						// fades finish in one second; the Fond sprites and the Plan5_02 slide take
						// two.
						GameObject.Find ("Plan5").transform.FindChild("Plan2_05").GetComponent<SpriteRenderer>().color = new Color(1,1,1,Mathf.Lerp(1,0,time-46));
						GameObject.Find ("Plan5").transform.FindChild("Plan5_02").transform.localPosition = new Vector3(Mathf.Lerp(0.47f, 4.5f, (time-46)/2),0,0.1f);
					}else if(time > 42f){
						GameObject.Find ("Plan5").transform.FindChild("Fond_01").GetComponent<SpriteRenderer>().color = new Color(1,1,1,Mathf.Lerp(1,0,(time-42)/2));
						GameObject.Find ("Plan5").transform.FindChild("Fond_02").GetComponent<SpriteRenderer>().color = new Color(1,1,1,Mathf.Lerp(1,0,(time-42)/2));
						GameObject.Find ("Plan5").transform.FindChild("Fond_03").GetComponent<SpriteRenderer>().color = new Color(1,1,1,Mathf.Lerp(1,0,(time-42)/2));
					}else if(time > 35f){
						GameObject.Find ("Plan5").transform.FindChild("Plan5_04").GetComponent<SpriteRenderer>().color = new Color(1,1,1,Mathf.Lerp(1,0,time-35));
					}else if(time > 33f){
						GameObject.Find ("Plan5").transform.FindChild("Plan5_03").GetComponent<SpriteRenderer>().color = new Color(1,1,1,Mathf.Lerp(1,0,time-33));
					}else if(time > 31f){
						GameObject.Find ("Plan5").transform.FindChild("Plan5_01").GetComponent<SpriteRenderer>().color = new Color(1,1,1,Mathf.Lerp(1,0,time-31));
					}else{
						GameObject.Find ("Plan5").transform.FindChild("Plan5_05").gameObject.SetActive(true);
						GameObject.Find ("Plan5").transform.FindChild("Plan5_06").gameObject.SetActive(true);
						GameObject.Find ("Plan5").transform.FindChild("Plan5_05").GetComponent<SpriteRenderer>().color = new Color(1,1,1,Mathf.Lerp(0,1,time-27));
						GameObject.Find ("Plan5").transform.FindChild("Plan5_06").GetComponent<SpriteRenderer>().color = new Color(1,1,1,Mathf.Lerp(0,1,time-27));
					}
				}
			}
			// Advances every frame of the cinematic, including during the zoom.
			time += Time.deltaTime;
		}

		if(ChangeMonde){
			GameObject SelectionNiveau = GameObject.Find("SelectionNiveau");
			// SelectionNiveau slides at 6 units per second, never past 0, until within 0.05 of 0,
			// then snaps to exactly 0, because a per-frame step would rarely land on the target.
			if(Monde == "Monde1"){
				if(SelectionNiveau.transform.localPosition.x < -0.05f){
					SelectionNiveau.transform.localPosition += new Vector3(Mathf.Min(6*Time.deltaTime,-SelectionNiveau.transform.localPosition.x),0,0);
				}else if(SelectionNiveau.transform.localPosition.x > 0.05f){
					SelectionNiveau.transform.localPosition -= new Vector3(Mathf.Min(6*Time.deltaTime,SelectionNiveau.transform.localPosition.x),0,0);
				}else{

					// On arrival at Monde1, the mask is turned on, the tutorial panel is hidden,
					// and GRP_auk's renderers and collider are re-enabled so it can be clicked
					// again.
					GameObject.Find ("MenuClan").transform.FindChild ("Masque").gameObject.SetActive(true);
					SelectionNiveau.transform.FindChild("MenuTuto").gameObject.SetActive(false);
					SelectionNiveau.transform.localPosition = new Vector3(0f,SelectionNiveau.transform.localPosition.y,SelectionNiveau.transform.localPosition.z);
					GameObject GRP_Auk = GameObject.Find("GRP_auk");
					for(int i=0; i<GRP_Auk.transform.childCount;i++){
						if(GRP_Auk.transform.GetChild(i).renderer){
							GRP_Auk.transform.GetChild(i).renderer.enabled = true;
						}
					}
					GRP_Auk.GetComponent<BoxCollider>().enabled = true;
					ChangeMonde = false;
				}
			}else if(Monde == "Tuto"){
				// Moves left at 6 units per second until past -2.8, then snaps to -2.85. The last
				// step can overshoot a little before the snap.
				if(SelectionNiveau.transform.localPosition.x > -2.8f){
					SelectionNiveau.transform.localPosition -= new Vector3(6*Time.deltaTime,0,0);

				}else{

					SelectionNiveau.transform.localPosition = new Vector3(-2.85f,SelectionNiveau.transform.localPosition.y,SelectionNiveau.transform.localPosition.z);

					ChangeMonde = false;
				}
			}else if(Monde == "Monde1HC"){
				// Moves right until past 2.8, then snaps to 2.85. On arrival, GRP_auk is hidden
				// and its collider disabled, so it can no longer be clicked on this page.
				if(SelectionNiveau.transform.localPosition.x < 2.8f){
					SelectionNiveau.transform.localPosition += new Vector3(6*Time.deltaTime,0,0);
				}else{
					GameObject.Find ("MenuClan").transform.FindChild ("Masque").gameObject.SetActive(false);
					SelectionNiveau.transform.FindChild("MenuTuto").gameObject.SetActive(false);
					SelectionNiveau.transform.FindChild("MenuSelection").gameObject.SetActive (false);
					SelectionNiveau.transform.localPosition = new Vector3(2.85f,SelectionNiveau.transform.localPosition.y,SelectionNiveau.transform.localPosition.z);
					GameObject GRP_Auk = GameObject.Find("GRP_auk");
					for(int i=0; i<GRP_Auk.transform.childCount;i++){
						if(GRP_Auk.transform.GetChild(i).renderer){
							GRP_Auk.transform.GetChild(i).renderer.enabled = false;
						}
					}
					GRP_Auk.GetComponent<BoxCollider>().enabled = false;
					ChangeMonde = false;
				}
			}



		}

	}
	/// <summary>
	/// Looks up "CurrentSubtitle" on every call and sets its GUITexture image.
	/// </summary>
	void displaySubtitle (Texture texture){
		GameObject.Find("CurrentSubtitle").GetComponent<GUITexture> ().texture = texture;
	}
}
