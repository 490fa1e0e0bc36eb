/*
 * Builds the end-of-level score screen once in Awake. It reads the level's prayer, rotation and
 * mask counts from PlayerPrefs and shows them as two-digit sprites. It then moves the End object
 * into the screen, grades the run with CalculScore and stores the best grade. Update then slides
 * the screen down from y = 3 to 0 over two seconds.
 */
using UnityEngine;

public class GestionEcranScores : MonoBehaviour {
	
	int currentlevel;
	float time;
	
	public Texture SoleilBronze;
	public Texture SoleilArgent;
	public Texture SoleilOr;
	public Texture SoleilDiamant;
	
	public Sprite[] spriteNb = new Sprite[10];
	
	private int NbPriere;
	private int NbRotate;
	private int NbMasque;
	
	// Use this for initialization
	void Awake(){
		// CurrentLevel picks the mask piece to show and is added to the end of the per-level Mask
		// and Score keys.
		currentlevel = PlayerPrefs.GetInt("CurrentLevel");
		NbMasque = PlayerPrefs.GetInt ("NbMasque");
		// NbMasque is treated as 0 or 1. When it is 1, this level's mask is recorded as won;
		// otherwise Mask is only created as 0, so a mask won earlier is never cleared.
		if(NbMasque==1){
			transform.FindChild("MasqueDevant").transform.FindChild("mask_part_0"+currentlevel).gameObject.SetActive(true);
			PlayerPrefs.SetInt("Mask"+currentlevel,1);
		}
		else if(!PlayerPrefs.HasKey("Mask"+currentlevel))
		{
			PlayerPrefs.SetInt("Mask"+currentlevel,0);
		}
		NbPriere = PlayerPrefs.GetInt ("NbPriere");
		NbRotate = PlayerPrefs.GetInt ("NbRotate");
		// The counts are capped at 99, in storage as well, so each one fits in two digit sprites.
		if(NbPriere>99){
			PlayerPrefs.SetInt ("NbPriere",99);
			NbPriere=99;
		}
		if(NbRotate>99){
			PlayerPrefs.SetInt ("NbRotate",99);
			NbRotate=99;
		}
		
		// For 57 rotations, Chiffre1 gets spriteNb[5] and Chiffre2 gets spriteNb[7].
		transform.FindChild ("NbRotations").transform.FindChild ("Chiffre1").GetComponent<SpriteRenderer> ().sprite = spriteNb [NbRotate / 10];
		transform.FindChild ("NbRotations").transform.FindChild ("Chiffre2").GetComponent<SpriteRenderer> ().sprite = spriteNb [NbRotate % 10];
		transform.FindChild ("NbPrieres").transform.FindChild ("Chiffre1").GetComponent<SpriteRenderer> ().sprite = spriteNb [NbPriere / 10];
		transform.FindChild ("NbPrieres").transform.FindChild ("Chiffre2").GetComponent<SpriteRenderer> ().sprite = spriteNb [NbPriere % 10];
		GameObject.FindGameObjectWithTag("Boutons").GetComponent<ButtonOrientation>().ChangeOrientation("Hide"); // cache les boutons rotations et prieres
		
		
		// The End object is moved under this screen at a fixed local position and rotation, and
		// its winController is disabled after the GUI textures are switched on.
		Transform girafe = GameObject.Find("End").transform;
		girafe.parent = transform;
		girafe.localPosition = new Vector3(-2.4f,-1,4.2f);
		girafe.localEulerAngles = new Vector3(0,0,0);
		
		foreach(GUITexture GUIComponent in transform.GetComponentsInChildren<GUITexture>())
		{
			GUIComponent.enabled=true;
		}
		
		girafe.GetComponent<winController>().enabled = false;
		
		int score = CalculScore();
		if(score==1){
			transform.FindChild("Soleil").GetComponent<MeshRenderer>().material.mainTexture=SoleilBronze;
		}else if(score==2){
			transform.FindChild("Soleil").GetComponent<MeshRenderer>().material.mainTexture=SoleilArgent;
		}else if(score==3){
			transform.FindChild("Soleil").GetComponent<MeshRenderer>().material.mainTexture=SoleilOr;
		}else if(score==4){
			transform.FindChild("Soleil").GetComponent<MeshRenderer>().material.mainTexture=SoleilDiamant;
		}
			
		// A grade equal to the stored one still counts, so the prayer and rotation records below
		// can improve without a better grade. Each record keeps only its lowest value for each
		// scene name.
		if(!PlayerPrefs.HasKey("Score"+currentlevel) || PlayerPrefs.GetInt("Score"+currentlevel)<=score)// on sauvegarde le score en l'ecrasant s'il etait inferieur
		{
			PlayerPrefs.SetInt("Score"+currentlevel,score);
			if(!PlayerPrefs.HasKey(Application.loadedLevelName+"NbPriere") || PlayerPrefs.GetInt(Application.loadedLevelName+"NbPriere")>NbPriere)
			{
				PlayerPrefs.SetInt (Application.loadedLevelName+"NbPriere", NbPriere);
			}
			if(!PlayerPrefs.HasKey(Application.loadedLevelName+"NbRotate") || PlayerPrefs.GetInt(Application.loadedLevelName+"NbRotate")>NbRotate)
			{
				PlayerPrefs.SetInt (Application.loadedLevelName+"NbRotate", NbRotate);
			}
			PlayerPrefs.Save();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// time starts at 0, and y goes from 3 to 0 over two seconds; for example, at time 1 it is
		// 1.5.
		if(time<=2){
			transform.localPosition = new Vector3(0,Mathf.Lerp(3, 0, time/2),0);
			time+=Time.deltaTime;
		}
		
		
	}
	
	/// <summary>
	/// Grades a run from 1 to 4 by comparing prayers plus rotations with a reference total for each
	/// scene. Scene names not listed get 4.
	/// </summary>
	int CalculScore(){
		string Niveau = Application.loadedLevelName;
		int NbPriereUn=0;
		int NbPriereDeux=0;
		if(Niveau == "1_level1")
		{
			// Each pair uses its first factor when NbMasque is 1 and its second when it is 0. For
			// example, 1_level3 with the mask gives 3 and 4, a reference total of 7.
			NbPriereUn = NbMasque*1 + (1-NbMasque)*1;
			NbPriereDeux = NbMasque*2 + (1-NbMasque)*0;
		}

		else if(Niveau == "1_level2")
		{
			NbPriereUn = NbMasque*0 + (1-NbMasque)*0;
			NbPriereDeux = NbMasque*2 + (1-NbMasque)*2;
		}

		else if(Niveau == "1_level3")
		{
			NbPriereUn = NbMasque*3 + (1-NbMasque)*0;
			NbPriereDeux = NbMasque*4 + (1-NbMasque)*2;
		}

		else if(Niveau == "1_level4")
		{
			NbPriereUn = NbMasque*0 + (1-NbMasque)*1;
			NbPriereDeux = NbMasque*7 + (1-NbMasque)*2;
		}

		else if(Niveau == "1_level5")
		{
			NbPriereUn = NbMasque*2 + (1-NbMasque)*1;
			NbPriereDeux = NbMasque*6 + (1-NbMasque)*1;
		}

		else if(Niveau == "1_level6")
		{
			NbPriereUn = NbMasque*4 + (1-NbMasque)*2;
			NbPriereDeux = NbMasque*8 + (1-NbMasque)*3;
		}

		else if(Niveau == "1_level7")
		{	
			NbPriereUn = NbMasque*3 + (1-NbMasque)*2;
			NbPriereDeux = NbMasque*3 + (1-NbMasque)*1;
		}

		else if(Niveau == "1_level8")
		{
			NbPriereUn = NbMasque*3 + (1-NbMasque)*1;
			NbPriereDeux = NbMasque*7 + (1-NbMasque)*2;
		}

		else if(Niveau == "1_level9")
		{
			NbPriereUn = NbMasque*2 + (1-NbMasque)*2;
			NbPriereDeux = NbMasque*5 + (1-NbMasque)*1;
		}

		else if(Niveau == "2_level1")
		{
			NbPriereUn = NbMasque*2 + (1-NbMasque)*1;
			NbPriereDeux = NbMasque*6 + (1-NbMasque)*3;
		}

		else if(Niveau == "2_level2")
		{
			NbPriereUn = NbMasque*2 + (1-NbMasque)*5;
			NbPriereDeux = NbMasque*5 + (1-NbMasque)*2;
		}

		else if(Niveau == "2_level3")
		{
			NbPriereUn = NbMasque*2 + (1-NbMasque)*5;
			NbPriereDeux = NbMasque*9 + (1-NbMasque)*2;
		}

		else if(Niveau == "2_level4")
		{
			NbPriereUn = NbMasque*4 + (1-NbMasque)*7;
			NbPriereDeux = NbMasque*7 + (1-NbMasque)*4;
		}

		else if(Niveau == "2_level5")
		{
			NbPriereUn = NbMasque*2 + (1-NbMasque)*0;
			NbPriereDeux = NbMasque*3 + (1-NbMasque)*1;
		}

		else if(Niveau == "2_level6")
		{
			NbPriereUn = NbMasque*3 + (1-NbMasque)*3;
			NbPriereDeux = NbMasque*4 + (1-NbMasque)*1;
		}

		else if(Niveau == "2_level7")
		{
			NbPriereUn = NbMasque*3 + (1-NbMasque)*3;
			NbPriereDeux = NbMasque*4 + (1-NbMasque)*2;
		}

		else if(Niveau == "2_level8")
		{
			NbPriereUn = NbMasque*4 + (1-NbMasque)*3;
			NbPriereDeux = NbMasque*4 + (1-NbMasque)*4;
		}

		else if(Niveau == "2_level9")
		{
			NbPriereUn = NbMasque*1 + (1-NbMasque)*1;
			NbPriereDeux = NbMasque*4 + (1-NbMasque)*1;
		}
		else
		{
			return 4;
		}
		

		// With a reference of 7: more than 14 moves gives 1, 11 to 14 gives 2, 8 to 10 gives 3,
		// and 7 or fewer gives 4 only with the mask, otherwise 3.
		if(NbPriere + NbRotate > 2*(NbPriereUn+NbPriereDeux))
		{
			return 1;
		}
		else if(NbPriere + NbRotate > 1.5f*(NbPriereUn+NbPriereDeux))
		{
			return 2;
		}
		else if(NbPriere + NbRotate > (NbPriereUn+NbPriereDeux))
		{
			return 3;
		}
		else if(NbMasque==1)
		{
			return 4;
		}
		else
		{
			return 3;
		}

	}
}
