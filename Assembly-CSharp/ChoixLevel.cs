/*
 * Drives a level-select screen. Start reads saved progress from PlayerPrefs to hide the chef and
 * auk groups. Each left click raycasts from the main camera to pick a level from the clicked
 * character or part, using the world named on script_camera_menu. The picked level in CurrentLevel
 * is shown as digit sprites, with its saved rotation and prayer counts and medal read from
 * PlayerPrefs keys built from the level number. Every frame the matching mask part is pulled
 * forward on z.
 */
using UnityEngine;

public class ChoixLevel : MonoBehaviour {

	/// <summary>
	/// Highest reached level from the LastLevel key, 1 when nothing is saved; only read in Start.
	/// </summary>
	private int LastLevel;
	public int CurrentLevel;
	public Sprite[] spriteNb = new Sprite[10];

	void Start () {
		CurrentLevel = 0;
		if(PlayerPrefs.HasKey("LastLevel"))
		{
			LastLevel = PlayerPrefs.GetInt("LastLevel");
		}else{
			LastLevel = 1;
		}
		// Below level 10 both groups stay hidden. From 10 on, the auk group is hidden once any of
		// Mask1 to Mask9 is not 1 (GetInt gives 0 for a missing key), so it shows only when all
		// nine are set.
		if(LastLevel < 10)
		{
			transform.FindChild("GRP_chef").gameObject.SetActive(false);
			transform.FindChild("GRP_auk").gameObject.SetActive(false);
		}else{
			for(int i=1; i<10; i++)
			{
				if(PlayerPrefs.GetInt("Mask"+i) != 1)
				{
					if(transform.FindChild("GRP_auk").gameObject.activeSelf)
						transform.FindChild("GRP_auk").gameObject.SetActive(false);
					break;
				}
			}
		}
	}

	void Update () 
	{
		if(Input.GetMouseButtonDown(0))
		{
			Ray viseur = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit objetTouche;
			
			if(Physics.Raycast(viseur, out objetTouche))
			{
				// Clicking GRP_pnj03 or part_03 selects level 3 in Monde1 and level 18 (3+15) in
				// Monde1HC; both show the single digit 3 with the second digit hidden.
				for(int i=1; i<10; i++)
				{
					if( objetTouche.collider.name == "GRP_pnj0"+i || objetTouche.collider.name == "part_0"+i )
					{
						if(GameObject.Find("Main Camera").GetComponent<script_camera_menu>().Monde == "Monde1")
						{
							CurrentLevel = i;
							transform.FindChild("Level").transform.FindChild("Chiffre2").gameObject.SetActive(false);
							transform.FindChild("Level").transform.FindChild("Chiffre1").GetComponent<SpriteRenderer>().sprite = spriteNb[i];
						}else if(GameObject.Find("Main Camera").GetComponent<script_camera_menu>().Monde == "Monde1HC")
						{
							CurrentLevel = i+15;
							transform.FindChild("Level").transform.FindChild("Chiffre2").gameObject.SetActive(false);
							transform.FindChild("Level").transform.FindChild("Chiffre1").GetComponent<SpriteRenderer>().sprite = spriteNb[i];
						}
						break;
					}
				}	
				// The chef is level 10 in Monde1 and 25 in Monde1HC; both display as the digits 1
				// and 0.
				if(objetTouche.collider.name == "GRP_chef")
				{
					if(GameObject.Find("Main Camera").GetComponent<script_camera_menu>().Monde == "Monde1")
					{
						CurrentLevel = 10;
						transform.FindChild("Level").transform.FindChild("Chiffre2").gameObject.SetActive(true);
						transform.FindChild("Level").transform.FindChild("Chiffre1").GetComponent<SpriteRenderer>().sprite = spriteNb[1];
						transform.FindChild("Level").transform.FindChild("Chiffre2").GetComponent<SpriteRenderer>().sprite = spriteNb[0];
					}else if(GameObject.Find("Main Camera").GetComponent<script_camera_menu>().Monde == "Monde1HC")
					{
						CurrentLevel = 25;
						transform.FindChild("Level").transform.FindChild("Chiffre2").gameObject.SetActive(true);
						transform.FindChild("Level").transform.FindChild("Chiffre1").GetComponent<SpriteRenderer>().sprite = spriteNb[1];
						transform.FindChild("Level").transform.FindChild("Chiffre2").GetComponent<SpriteRenderer>().sprite = spriteNb[0];
					}
				}
				// A click that hits none of the above keeps the previous CurrentLevel, so its
				// stats are redrawn; until a first pick it stays 0 and nothing is shown.
				if(CurrentLevel > 0)
				{
					string txt = string.Empty;
					// Levels 1 to 10 use prefix 1_level plus the number, and 11 to 25 use 2_level
					// plus the number minus 15, so 18 gives 2_level3 and 25 gives 2_level10; from
					// 26 the prefix stays empty.
					if(CurrentLevel < 10)
					{
						txt = "1_level"+CurrentLevel;
					}else{
						if(CurrentLevel == 10)
						{
							txt = "1_level10";
						}else{
							if(CurrentLevel < 26)
							{
								txt = "2_level"+(CurrentLevel-15);
							}
						}
					}
					if(txt.Length > 0)
					{
						// -1 marks a missing count and hides both of its digits.
						int NbRotate = -1;
						int NbPriere = -1;
						if(PlayerPrefs.HasKey(txt+"NbRotate"))
							NbRotate = PlayerPrefs.GetInt(txt+"NbRotate");
						if(PlayerPrefs.HasKey(txt+"NbPriere"))
							NbPriere = PlayerPrefs.GetInt(txt+"NbPriere");
						if(NbRotate == -1)
						{
							transform.FindChild("NbRotations").transform.FindChild("Chiffre1").gameObject.SetActive(false);
							transform.FindChild("NbRotations").transform.FindChild("Chiffre2").gameObject.SetActive(false);
						}else{
							transform.FindChild("NbRotations").transform.FindChild("Chiffre1").gameObject.SetActive(true);
							transform.FindChild("NbRotations").transform.FindChild("Chiffre2").gameObject.SetActive(true);
							// Tens then units: a count of 37 shows spriteNb[3] and spriteNb[7].
							transform.FindChild("NbRotations").transform.FindChild("Chiffre1").GetComponent<SpriteRenderer>().sprite = spriteNb[NbRotate/10];
							transform.FindChild("NbRotations").transform.FindChild("Chiffre2").GetComponent<SpriteRenderer>().sprite = spriteNb[NbRotate%10];
						}
						if(NbPriere == -1)
						{
							transform.FindChild("NbPrieres").transform.FindChild("Chiffre1").gameObject.SetActive(false);
							transform.FindChild("NbPrieres").transform.FindChild("Chiffre2").gameObject.SetActive(false);
						}else{
							transform.FindChild("NbPrieres").transform.FindChild("Chiffre1").gameObject.SetActive(true);
							transform.FindChild("NbPrieres").transform.FindChild("Chiffre2").gameObject.SetActive(true);
							transform.FindChild("NbPrieres").transform.FindChild("Chiffre1").GetComponent<SpriteRenderer>().sprite = spriteNb[NbPriere/10];
							transform.FindChild("NbPrieres").transform.FindChild("Chiffre2").GetComponent<SpriteRenderer>().sprite = spriteNb[NbPriere%10];
						}
						// All medals are hidden first, so only the one for a saved Score of 1 to 4
						// shows; any other value or no key shows none.
						transform.FindChild("01_Score_Bronze").gameObject.SetActive(false);
						transform.FindChild("02_Score_Argent").gameObject.SetActive(false);
						transform.FindChild("03_Score_Or").gameObject.SetActive(false);
						transform.FindChild("04_Score_Diamant").gameObject.SetActive(false);
						if(PlayerPrefs.HasKey("Score"+CurrentLevel))
						{
							int Score = PlayerPrefs.GetInt("Score"+CurrentLevel);
							if(Score == 1)
							{
								transform.FindChild("01_Score_Bronze").gameObject.SetActive(true);
							}else if(Score == 2)
							{
								transform.FindChild("02_Score_Argent").gameObject.SetActive(true);
							}else if(Score == 3)
							{
								transform.FindChild("03_Score_Or").gameObject.SetActive(true);
							}else if(Score == 4)
							{
								transform.FindChild("04_Score_Diamant").gameObject.SetActive(true);
							}
						}
					}
				}
			}	
		}
		// While mask_part_01 exists, the mask part numbered CurrentLevel gets z -0.1 and all
		// others z 0; with CurrentLevel 0 or 18 none matches.
		if(GameObject.Find("mask_part_01"))
		{
			for(int i=1; i<10;i++)
			{
				Transform mask_part = GameObject.Find("mask_part_0"+(i)).transform;
				if((i) == CurrentLevel)
				{
					mask_part.localPosition = new Vector3(mask_part.localPosition.x,mask_part.localPosition.y,-0.1f);
				}else{
					mask_part.localPosition -= new Vector3(0,0,mask_part.localPosition.z);
				}
			}
		}
	}
}
