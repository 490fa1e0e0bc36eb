using UnityEngine;
using System.Collections.Generic;

public class gravityController : MonoBehaviour
{

	//Sera toujours l'opposé du normal de la caméra, permet de gérer la gravité utilisée
public		Vector3 gravVec;
public bool grounded;

private bool ChangeBox;
private float timeBox;
private bool BoxTest;

	//Variable qui sera utilisé pour désactiver la gestion du déplacement du joueur pendant que le monde effectue sa rotation.
	[HideInInspector]
	public bool duringSwitchGrav;
	//Variable qui contiendra la valeur de la gravité la plus basse possible (sur Unity, pour les calculs)
public float gravValue = -9.81f;
//Variable permettant de prendre en compte le temps passé à appuyer sur une touche
	[HideInInspector]
private float time;

/// <summary>
/// Gravity codes: 0 down, 1 up, 2 right, 3 left; the keys, compass and tilt branches all use this
/// mapping.
/// </summary>
public int currGrav;//Le CurrGrav demarre a 0 et lors de son dechargement ainsi que lors de la montée de scene on redemarre a 0
/// <summary>
/// Tilt direction currently held by the device, using the same codes as currGrav; a tilt must be
/// held past 0.5 seconds before it turns the world.
/// </summary>
private int nextGrav;
	
	private int Orientation;//donne l'orientation de départ.

	private BoxCollider PlayerBox;
	/// <summary>
	/// False until the first FixedUpdate, so the rotation from Awake neither shrinks colliders,
	/// counts a rotation nor plays a voice line.
	/// </summary>
	private bool NotFirstRot;
	
	private GUILayer GUI;
	
	// Presses read in Update and kept for the next physics step, so none is missed between two
	// steps nor handled again when several steps run in one frame.
	private List<KeyCode> pressed = new List<KeyCode>();
	private static KeyCode[] turnKeys = {KeyCode.Z, KeyCode.S, KeyCode.Q, KeyCode.D, KeyCode.Mouse0};
	// Use this for initialization
	//Sera appelé bien avant le premier frame actualisé
	void Awake ()
	{
		GUI=Camera.main.GetComponent<GUILayer>();
		NotFirstRot=false; 
		//Change la direction de la gravité par défaut pour que le jeu démarre toujours pareil
		changeOrientation ("gravDown");
		//Met la gravité vers le bas dans la direction indiquée dans Unity.
		gravVec = transform.up * gravValue;
		time = 0;
		// Needs an object tagged "Player" at Awake; ChangeBox later restores the size shrunk in
		// changeOrientation.
		PlayerBox=GameObject.FindGameObjectWithTag ("Player").GetComponent<BoxCollider>();
	}
	
	void Update ()
	{
		foreach (KeyCode key in turnKeys) {
			if (Input.GetKeyDown (key)) {
				pressed.Add (key);
			}
		}
	}

	void FixedUpdate ()
	{
		// This step's presses; those made while praying or paused are dropped.
		List<KeyCode> keys = new List<KeyCode> (pressed);
		pressed.Clear ();
		//Si le joueur prie, il ne peut pas changer la gravité
		if (GetComponent<characterController> ().isPraying) {
			return;
		}
		if(GameObject.FindGameObjectWithTag("Boutons").GetComponent<ButtonOrientation>().EnPause)
		{
			return;
		}
		NotFirstRot=true;
		// A turn shrinks the player box by 1.6 in height and lowers its centre by 0.8; after 0.5
		// seconds it is grown back by the same amounts, and after 1 second the boss box is reset
		// to its full size.
		if(ChangeBox)
		{
			timeBox+=Time.deltaTime;
			// BoxTest stops the player box from being grown twice while waiting for the boss
			// reset; without a boss the cycle ends at 0.5 seconds.
			if(timeBox>0.5&&!BoxTest)
			{
				if(GameObject.FindGameObjectWithTag("Boss")){BoxTest=true;}
				else{ChangeBox=false;timeBox=0;}
				PlayerBox.center+=new Vector3(0,0.8f,0);
				PlayerBox.size+=new Vector3(0,1.6f,0);
			}
			else if(timeBox>1)
			{
				BoxTest=false;
				ChangeBox=false;
				timeBox=0;
				// The boss may have been destroyed since the turn.
				if(GameObject.FindGameObjectWithTag("Boss"))
				{
				GameObject.FindGameObjectWithTag("Boss").GetComponent<BoxCollider>().center=new Vector3(0,7,0);
				GameObject.FindGameObjectWithTag("Boss").GetComponent<BoxCollider>().size=new Vector3(4,12,6);
				}
				}
		}
		//Remet à chaque fin de frame la gravité indiquée plus haut
		Physics.gravity = gravVec;

		// Cleared every physics step and set again only on the step a turn happens, so other
		// scripts see it true for one step.
		duringSwitchGrav = false;

		grounded = GetComponent<characterController> ().isGrounded ();
		Orientation = GetComponent<characterController> ().pastOrientation;
		
		bool isOnAltar = GetComponent<PrayPlayer> ().onAltar;

		// Turning is only allowed while grounded on an altar; every turn below also angers the
		// god.
		if (isOnAltar && grounded) {
			//On récupère le boss
			GameObject enemy = GameObject.FindGameObjectWithTag ("Boss");
			if (keys.Contains (KeyCode.Z)) {
				//On détache le joueur de l'objet que il a précédemment porté.
				transform.parent = null;

				//On met le joueur à un endroit légèrement plus haut que le sol.
				if (currGrav == 0) {
					// Turning to the opposite side lifts the player 2 units and the boss 4 before
					// rotating, so they do not end up inside the floor; a quarter turn lifts 0.5
					// and 2, and keeping the same side lifts nothing.
					transform.Translate (0, 2, 0);
					if (enemy != null) {
						enemy.transform.Translate (0, 4, 0);
					}
				} else if (currGrav != 1) {
					transform.Translate (0, 0.5f, 0);
					if (enemy != null) {
						enemy.transform.Translate (0, 2, 0);
					}
				}
				
				//On change l'orientation du jeu
				changeOrientation ("gravUp");
				//On applique la bonne gravité
				gravVec = transform.up * gravValue;
				
				//on met a jour la direction 
				currGrav = 1;
				duringSwitchGrav = true;

			} else if (keys.Contains (KeyCode.S)) {
				//On détache le joueur de l'objet que il a précédemment porté.
				transform.parent = null;

				//On met le joueur à un endroit légèrement plus haut que le sol.
				if (currGrav == 1) {
					transform.Translate (0, 2, 0);
					if (enemy != null) {
						enemy.transform.Translate (0, 4, 0);
					}
				} else if (currGrav != 0) {
					transform.Translate (0, 0.5f, 0);
					if (enemy != null) {
						enemy.transform.Translate (0, 2, 0);
					}
				}
				//On change l'orientation du jeu
				changeOrientation ("gravDown");
				//On applique la bonne gravité
				gravVec = transform.up * gravValue;
								
				currGrav = 0;
				duringSwitchGrav = true;
			} else if (keys.Contains (KeyCode.Q)) {
				//On détache le joueur de l'objet que il a précédemment porté.
				transform.parent = null;

				//On met le joueur à un endroit légèrement plus haut que le sol.
				if (currGrav == 2) {
					transform.Translate (0, 2, 0);
					if (enemy != null) {
						enemy.transform.Translate (0, 4, 0);
					}
				} else if (currGrav != 3) {
					transform.Translate (0, 0.5f, 0);
					if (enemy != null) {
						enemy.transform.Translate (0, 2, 0);
					}
				}
				
				//On change l'orientation du jeu
				changeOrientation ("gravLeft");
				//On applique la bonne gravité
				gravVec = transform.up * gravValue;
								
				currGrav = 3;
				duringSwitchGrav = true;
			} else if (keys.Contains (KeyCode.D)) {
				//On détache le joueur de l'objet que il a précédemment porté.
				transform.parent = null;

				//On met le joueur à un endroit légèrement plus haut que le sol.
				if (currGrav == 3) {
					transform.Translate (0, 2, 0);
					if (enemy != null) {
						enemy.transform.Translate (0, 4, 0);
					}
				} else if (currGrav != 2) {
					transform.Translate (0, 0.5f, 0);
					if (enemy != null) {
						enemy.transform.Translate (0, 2, 0);
					}
				}
				//On change l'orientation du jeu
				changeOrientation ("gravRight");
				//On applique la bonne gravité
				gravVec = transform.up * gravValue;
								
				currGrav = 2 ;
				duringSwitchGrav = true;
			}
			// GUI.HitTest is called again in each test, so the compass element under the pointer
			// is looked up several times per press.
			if(keys.Contains(KeyCode.Mouse0))
			{
				Vector3 position=Input.mousePosition;
				
				if(GUI.HitTest(position))
				{
					if(GUI.HitTest(position).name=="BoussoleS")
					{
						//On détache le joueur de l'objet que il a précédemment porté.
						transform.parent = null;
						
						//On met le joueur à un endroit légèrement plus haut que le sol.
						if (currGrav == 1) {
							transform.Translate (0, 2, 0);
							if (enemy != null) {
								enemy.transform.Translate (0, 4, 0);
							}
						} else if (currGrav != 0) {
							transform.Translate (0, 0.5f, 0);
							if (enemy != null) {
								enemy.transform.Translate (0, 2, 0);
							}
						}
						//On change l'orientation du jeu
						changeOrientation ("gravDown");
						//On applique la bonne gravité
						gravVec = transform.up * gravValue;
						currGrav = 0;
						duringSwitchGrav = true;
					}
					else if(GUI.HitTest(position).name=="BoussoleN")
					{
						//On détache le joueur de l'objet que il a précédemment porté.
						transform.parent = null;
						
						//On met le joueur à un endroit légèrement plus haut que le sol.
						if (currGrav == 0) {
							transform.Translate (0, 2, 0);
							if (enemy != null) {
								enemy.transform.Translate (0, 4, 0);
							}
						} else if (currGrav != 1) {
							transform.Translate (0, 0.5f, 0);
							if (enemy != null) {
								enemy.transform.Translate (0, 2, 0);
							}
						}
						
						//On change l'orientation du jeu
						changeOrientation ("gravUp");
						//On applique la bonne gravité
						gravVec = transform.up * gravValue;
						
						//on met a jour la direction 
						currGrav = 1;
						duringSwitchGrav = true;		
						
					}
					else if(GUI.HitTest(position).name=="BoussoleO")
					{
						//On détache le joueur de l'objet que il a précédemment porté.
						transform.parent = null;
						
						//On met le joueur à un endroit légèrement plus haut que le sol.
						if (currGrav == 2) {
							transform.Translate (0, 2, 0);
							if (enemy != null) {
								enemy.transform.Translate (0, 4, 0);
							}
						} else if (currGrav != 3) {
							transform.Translate (0, 0.5f, 0);
							if (enemy != null) {
								enemy.transform.Translate (0, 2, 0);
							}
						}
						
						//On change l'orientation du jeu
						changeOrientation ("gravLeft");
						//On applique la bonne gravité
						gravVec = transform.up * gravValue;
						
						currGrav = 3;
						duringSwitchGrav = true;
					}	
					else if(GUI.HitTest(position).name=="BoussoleE")
					{
						//On détache le joueur de l'objet que il a précédemment porté.
						transform.parent = null;
						
						//On met le joueur à un endroit légèrement plus haut que le sol.
						if (currGrav == 3) {
							transform.Translate (0, 2, 0);
							if (enemy != null) {
								enemy.transform.Translate (0, 4, 0);
							}
						} else if (currGrav != 2) {
							transform.Translate (0, 0.5f, 0);
							if (enemy != null) {
								enemy.transform.Translate (0, 2, 0);
							}
						}
						//On change l'orientation du jeu
						changeOrientation ("gravRight");
						//On applique la bonne gravité
						gravVec = transform.up * gravValue;
						
						
						currGrav = 2;
						duringSwitchGrav = true;
					}
				}
			}
			//Récupérons le vecteur de l'acceleration du Devise, qui donne les valeurs pour chacun des plan
				Vector3 acc=PlayerPrefs.GetString("Grav")!="Manu" ? Input.acceleration : Vector3.zero;
			//Si le vector des y de l'accel est > ou < à 0.7, soit le device est en position de landscape, alors on change la gravité.
				if(acc.y>0.7f)
				{
				//On enregistre l'orientation de l'appareil
				PlayerPrefs.SetString ("Orientation", "LandscapeRight");
				//On verifie si l'on n'avait pas déjà une requête en cours a cette orientation
				if (nextGrav!=1)
					{
					//On y place donc la nouvelle requête
					nextGrav=1;
					//On remet le temps a 0
					time=0;
					//On verifie l'état actuelle de la gravité que le source de départ est différentes de la sortie que l'on souhaite.
					}
					else if(currGrav!=1)
					{
					//On lance un chronometre pour chaque fois qu'il n'est pas a la meme positon
					time+=Time.deltaTime;
					//Si le chrono est superieure a un certain temps alors on test
					if(time>0.5f)
							{
						//On détache le joueur de l'objet que il a précédemment porté.
						transform.parent=null;
						
						//on passe l'état a 0
						nextGrav = 0;
						//Puis on re remet le chrono a 0
						time=0;

					
					//On met le joueur à un endroit légèrement plus haut que le sol.
					if(currGrav==0)
					{
						transform.Translate (0,2,0);
						if (enemy != null) {
							enemy.transform.Translate (0, 4, 0);
						}
					}
					else if(currGrav!=1)
					{
						transform.Translate (0,0.5f,0);
						if (enemy != null) {
							enemy.transform.Translate (0, 2, 0);
						}
					}
					//On change l'orientation du jeu
					changeOrientation ("gravUp");
					//On applique la bonne gravité
					gravVec = transform.up * gravValue;

					//on met a jour la direction 
					currGrav=1;
					duringSwitchGrav=true;
					}
				}
				}
			else if(acc.y<-0.7f)
				{
				//On enregistre l'orientation de l'appareil
				PlayerPrefs.SetString ("Orientation", "LandscapeLeft");
				//On verifie si l'on n'avait pas déjà une requête en cours a cette orientation
				if (nextGrav!=0)
					{
					//On y place donc la nouvelle requête
					nextGrav=0;
					//On remet le temps a 0
					time=0;
					//On verifie l'état actuelle de la gravité que le source de départ est différentes de la sortie que l'on souhaite.
					}
					else if(currGrav!=0)
					{
					//On lance un chronometre pour chaque fois qu'il n'est pas a la meme positon
					time+=Time.deltaTime;
					//Si le chrono est superieure a un certain temps alors on test
					if(time>0.5f)
						{
						//On détache le joueur de l'objet que il a précédemment porté.
						transform.parent=null;
						
						//on passe l'état a 0
						nextGrav = 0;
						//Puis on re remet le chrono a 0
						time=0;
				
					//On met le joueur à un endroit légèrement plus haut que le sol.
					if(currGrav==1)
					{
						transform.Translate (0,2,0);
						if (enemy != null) {
							enemy.transform.Translate (0, 4, 0);
						}
					}
					else if(currGrav!=0)
					{
						transform.Translate (0,0.5f,0);
						if (enemy != null) {
							enemy.transform.Translate (0, 2, 0);
						}
					}
					//On change l'orientation du jeu
					changeOrientation ("gravDown");
					//On applique la bonne gravité
					gravVec = transform.up * gravValue;
					
					//on met a jour la direction 
					currGrav=0;
					duringSwitchGrav=true;
					}
				}
				}
			else if(acc.x<-0.7f)
				{
				//On enregistre l'orientation de l'appareil
				PlayerPrefs.SetString ("Orientation", "PortraitUpsideDown");
				//On verifie si l'on n'avait pas déjà une requête en cours a cette orientation
				if (nextGrav!=3)
					{
					//On y place donc la nouvelle requête
					nextGrav=3;
					//On remet le temps a 0
					time=0;
					//On verifie l'état actuelle de la gravité que le source de départ est différentes de la sortie que l'on souhaite.
					}
					else if(currGrav!=3)
					{
					//On lance un chronometre pour chaque fois qu'il n'est pas a la meme positon
					time+=Time.deltaTime;
					//Si le chrono est superieure a un certain temps alors on test
					if(time>0.5f)
						{
						//On détache le joueur de l'objet que il a précédemment porté.
						transform.parent=null;
						
						//on passe l'état a 0
						nextGrav = 0;
						//Puis on re remet le chrono a 0
						time=0;
						
					//On met le joueur à un endroit légèrement plus haut que le sol.
					if(currGrav==2)
					{
						transform.Translate (0,2,0);
						if (enemy != null) {
							enemy.transform.Translate (0, 4, 0);
						}
					}
					else if(currGrav!=3)
					{
						transform.Translate (0,0.5f,0);
						if (enemy != null) {
							enemy.transform.Translate (0, 2, 0);
						}
					}
					//On change l'orientation du jeu
					changeOrientation ("gravLeft");
					//On applique la bonne gravité
					gravVec = transform.up * gravValue;
					
					currGrav=3;
					duringSwitchGrav=true;
					}
				}
				}
			else if(acc.x>0.7f)
				{
				//On enregistre l'orientation de l'appareil
				PlayerPrefs.SetString ("Orientation", "Portrait");
				//On verifie si l'on n'avait pas déjà une requête en cours a cette orientation
				if (nextGrav!=2)
					{
					//On y place donc la nouvelle requête
					nextGrav=2;
					//On remet le temps a 0
					time=0;
					//On verifie l'état actuelle de la gravité que le source de départ est différentes de la sortie que l'on souhaite.
					}
					else if(currGrav!=2)
					{
					//On lance un chronometre pour chaque fois qu'il n'est pas a la meme positon
					time+=Time.deltaTime;
					//Si le chrono est superieure a un certain temps alors on test
					if(time>0.5f)
						{
						//On détache le joueur de l'objet que il a précédemment porté.
						transform.parent=null;
						
						//on passe l'état a 0
						nextGrav = 0;
						//Puis on re remet le chrono a 0
						time=0;	
						
					//On met le joueur à un endroit légèrement plus haut que le sol.
					if(currGrav==3)
					{
						transform.Translate (0,2,0);
						if (enemy != null) {
							enemy.transform.Translate (0, 4, 0);
						}
					}
					else if(currGrav!=2)
					{
						transform.Translate (0,0.5f,0);
						if (enemy != null) {
							enemy.transform.Translate (0, 2, 0);
						}
					}
					//On change l'orientation du jeu
					changeOrientation ("gravRight");
					//On applique la bonne gravité
					gravVec = transform.up * gravValue;
					
					currGrav=2;
					duringSwitchGrav=true;
					}
				}
				}
			// Held flat, the tilt must be held 0.5 seconds anew.
			else
				time=0;

			//Si la gravité a changé, on relance la simulation de la cape et le dieu se met en colère
			if (duringSwitchGrav) {
				GetComponent<clothController> ().restartSimulation ();
				GetComponent<godController>().setAnger();
			}
		}
	}
	//Permet de changer l'orientation de la caméra
	private void changeOrientation(string orientation)
	{
		Vector3 rot;
		Vector3 rotBoss=new Vector3(0,0,0);
		rot = transform.localEulerAngles;

		GameObject[] listBout = GameObject.FindGameObjectsWithTag ("Boutons");

		GameObject Boss = GameObject.FindGameObjectWithTag ("Boss");

		// Velocities are zeroed and the colliders shrunk so neither body is launched or wedged by
		// the rotation; the boss box is reduced to 4 by 1 by 1.
		if(NotFirstRot)
		{
			rigidbody.velocity=new Vector3(0,0,0);
		PlayerBox=GameObject.FindGameObjectWithTag ("Player").GetComponent<BoxCollider>();
		// Shrunk only while not already shrunk: a turn before it is grown back restarts the wait.
		if(!ChangeBox||BoxTest)
		{
		PlayerBox.center-=new Vector3(0,0.8f,0);
		PlayerBox.size-=new Vector3(0,1.6f,0);
		}
		ChangeBox=true;
		BoxTest=false;
		timeBox=0;

		if(Boss!=null)
		{
			Boss.GetComponent<Rigidbody>().velocity=new Vector3(0,0,0);
			rotBoss=Boss.transform.localEulerAngles;
			Boss.GetComponent<BoxCollider>().center=new Vector3(0,1.5f,0);
			Boss.GetComponent<BoxCollider>().size=new Vector3(4,1,1);
			}
		}

		if (NotFirstRot) {
			// NbRotate is stored in PlayerPrefs, so the rotation count persists across scenes and
			// sessions.
			PlayerPrefs.SetInt ("NbRotate", PlayerPrefs.GetInt ("NbRotate") + 1);
		}

		GameObject[] listCollSpike = GameObject.FindGameObjectsWithTag ("Spike");


		foreach (GameObject Curr in listBout) {
			Curr.GetComponent<ButtonOrientation> ().ChangeOrientation (orientation);
				}

		//Bool prennant pour valeur si une autre voix est en cours
		bool isVoicePlaying = false;
		//Objet prennant les voix
		GameObject[] obj = GameObject.FindGameObjectsWithTag ("Voice");
		//On verifie que le joueur n'est pas en pleine instruction
		foreach(GameObject voice in obj){
			// Any playing voice-tagged source blocks the random line so instructions are not
			// talked over.
			isVoicePlaying |= voice.GetComponent<AudioSource> ().isPlaying;
				}
		//Si le joueur n'éffectue pas de rotation pour la première fois et que il ne communique par sur l'un des 4 modes de voix
		if(!audio.isPlaying&&NotFirstRot&&!isVoicePlaying)
		{
			//Joue un commentaire aléatoire à chaque rotation
			AudioClip sound = Resources.Load ("Voix-off/Voix_rand/random_rotation_"+Random.Range(1,22)) as AudioClip;
			audio.clip=sound;
			audio.Play();
			GetComponent<characterController>().TimeSound=Time.time;
		}
		//Selon l'orientation voulue
		switch(orientation)
		{
		case "gravDown":
		{
			//Parcourt les collider des pics pour n'activer que ceux orientés dans le bon sens
			foreach (GameObject Curr in listCollSpike) {
				Vector3 vecTest=Curr.transform.parent.transform.up;
				// Spikes whose up vector is mostly vertical keep a collider for up or down
				// gravity; for left or right only mostly horizontal ones do.
				if(Mathf.Abs(vecTest.x)<0.5f)
				{
					Curr.GetComponent<CapsuleCollider> ().enabled = true;
				}
				else
				{
					Curr.GetComponent<CapsuleCollider> ().enabled = false;
				}
			}
			//On remet la rotation, et on la positione normalement
			rot.z = 0;
			rotBoss=new Vector3 (0, 270, 0);
		}
			break;
		case "gravUp":
		{
			//Parcourt les collider des pics pour n'activer que ceux orientés dans le bon sens
			foreach (GameObject Curr in listCollSpike) {
				Vector3 vecTest=Curr.transform.parent.transform.up;
				if(Mathf.Abs(vecTest.x)<0.5f)
				{
					Curr.GetComponent<CapsuleCollider> ().enabled = true;
				}
				else
				{
					Curr.GetComponent<CapsuleCollider> ().enabled = false;
				}
			}
			rot.z = 180;
			rotBoss=new Vector3 (180, 270, 0);
		}
			break;
		case "gravRight":
		{
			//Parcourt les collider des pics pour n'activer que ceux orientés dans le bon sens
			foreach (GameObject Curr in listCollSpike) {
				Vector3 vecTest=Curr.transform.parent.transform.up;
				if(Mathf.Abs(vecTest.y)<0.5f)
				{
					Curr.GetComponent<CapsuleCollider> ().enabled = true;
				}
				else
				{
					Curr.GetComponent<CapsuleCollider> ().enabled = false;
				}
			}
			// The sign depends on the facing sign in localScale.x and on pastOrientation parity,
			// e.g. scale 1 with Orientation 1 gives -90.
			rot.z = transform.localScale.x * 90 * Mathf.Pow (-1, Orientation);
			rotBoss=new Vector3 (90, 270, 0);
		}
			break;
		case "gravLeft":
		{
			//Parcourt les collider des pics pour n'activer que ceux orientés dans le bon sens
			foreach (GameObject Curr in listCollSpike) {
				Vector3 vecTest=Curr.transform.parent.transform.up;
				if(Mathf.Abs(vecTest.y)<0.5f)
				{
					Curr.GetComponent<CapsuleCollider> ().enabled = true;
				}
				else
				{
					Curr.GetComponent<CapsuleCollider> ().enabled = false;
				}
			}
			rot.z = transform.localScale.x * 90 * Mathf.Pow (-1, Orientation + 1);
			rotBoss=new Vector3 (270, 270, 0);
		}
			break;
		}
		transform.localEulerAngles = rot;
		if(Boss!=null)
		{
			Boss.transform.localEulerAngles=rotBoss;
		}
	}
	
}
