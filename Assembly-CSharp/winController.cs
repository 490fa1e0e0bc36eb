/*
 * Marks the level exit. It records the current level index on load, lights an aura and altar
 * torches while the player stands in the trigger, and on confirmation unlocks the next level and
 * runs a short ending before the score screen. Confirmation needs a grounded player and either the
 * E key or a single held touch that hits no GUI element other than Fade. time stays -1 until
 * confirmation, then counts seconds. A pause flag on the Boutons object suspends all of Update.
 */
using UnityEngine;

public class winController : MonoBehaviour {
	public string nextLevel;
	bool OnWin;
	int currentlevel;
    public bool tuto;
    public Texture TextureBody;
    public Texture TextureCloack;
    float time;
    GUILayer GUI;
	void Awake () {

        GUI = Camera.main.GetComponent<GUILayer>();
        // A negative time means the ending has not started. Update uses this both to allow
        // confirmation and to run the countdown.
        time=-1;

        //NOMS DES NIVEAUX
        if (Application.loadedLevelName == "1_level1")
        {
            
            // Scene names map to one index: 1_level1 to 1_level10 give 1 to 10, 1_Bonus1 to
            // 1_Bonus5 give 11 to 15, and 2_level1 to 2_level10 give 16 to 25.
            currentlevel = 1;
        }else if (Application.loadedLevelName == "1_level2")
        {
            currentlevel = 2;
        }else if (Application.loadedLevelName == "1_level3")
        {
            currentlevel = 3;
        }else if (Application.loadedLevelName == "1_level4")
        {
            currentlevel = 4;
        }else if (Application.loadedLevelName == "1_level5")
        {
            currentlevel = 5;
        }else if (Application.loadedLevelName == "1_level6")
        {
            currentlevel = 6;
        }else if (Application.loadedLevelName == "1_level7")
        {
            currentlevel = 7;
        }else if (Application.loadedLevelName == "1_level8")
        {
            currentlevel = 8;
        }
        else if (Application.loadedLevelName == "1_level9")
        {
            currentlevel = 9;
        }
        else if (Application.loadedLevelName == "1_level10")
        {
            currentlevel = 10;
        }
        else if (Application.loadedLevelName == "1_Bonus1")
        {
            currentlevel = 11;
        }
        else if (Application.loadedLevelName == "1_Bonus2")
        {
            currentlevel = 12;
        }
        else if (Application.loadedLevelName == "1_Bonus3")
        {
            currentlevel = 13;
        }
        else if (Application.loadedLevelName == "1_Bonus4")
        {
            currentlevel = 14;
        }
        else if (Application.loadedLevelName == "1_Bonus5")
        {
            currentlevel = 15;
        }

        //2 NOMS 
        else if (Application.loadedLevelName == "2_level1")
        {
            currentlevel = 16;
        }
        else if (Application.loadedLevelName == "2_level2")
        {
            currentlevel = 17;
        }
        else if (Application.loadedLevelName == "2_level3")
        {
            currentlevel = 18;
        }
        else if (Application.loadedLevelName == "2_level4")
        {
            currentlevel = 19;
        }
        else if (Application.loadedLevelName == "2_level5")
        {
            currentlevel = 20;
        }
        else if (Application.loadedLevelName == "2_level6")
        {
            currentlevel = 21;
        }
        else if (Application.loadedLevelName == "2_level7")
        {
            currentlevel = 22;
        }
        else if (Application.loadedLevelName == "2_level8")
        {
            currentlevel = 23;
        }
        else if (Application.loadedLevelName == "2_level9")
        {
            currentlevel = 24;
        }
        else if (Application.loadedLevelName == "2_level10")
        {
            currentlevel = 25;
        }

        // Any other scene name leaves currentlevel at its default of 0, and that value is stored
        // too.
        PlayerPrefs.SetInt("CurrentLevel", currentlevel);
	}

void OnTriggerEnter(Collider collision)
{
    //libération de l'aura
    if (collision.tag == "Player")
    {
        // This is set before the aura check, so an exit without an aura child can still be
        // confirmed.
        OnWin = true;
        if (!transform.FindChild("aura"))
            return;

        transform.FindChild("aura").gameObject.SetActive(true);

        // Only Torches children whose name contains Altar are lit, through the particles and light
        // of their TestTorche child.
        for (int i = 0; i < transform.FindChild("Torches").transform.childCount; i++)
        {
            
            Transform go = transform.FindChild("Torches").transform.GetChild(i);
            if (go.name.IndexOf("Altar") != -1)
            {
                go.FindChild("TestTorche").GetComponent<ParticleSystem>().enableEmission = true;
                go.FindChild("TestTorche").GetComponent<Light>().enabled = true;
            }
        }
    }

}

void OnTriggerExit(Collider collision)
{
    //disparition de l'aura
    if (collision.tag == "Player")
    {

        // Leaving the trigger mirrors the entry: it cancels confirmation and turns the aura and
        // altar torches off.
        OnWin = false;
        if (!transform.FindChild("aura"))
                return;
        
        transform.FindChild("aura").gameObject.SetActive(false);

        for (int i = 0; i < transform.FindChild("Torches").transform.childCount; i++)
        {

            Transform go = transform.FindChild("Torches").transform.GetChild(i);
            if (go.name.IndexOf("Altar") != -1)
            {
                go.FindChild("TestTorche").GetComponent<ParticleSystem>().enableEmission = false;
                go.FindChild("TestTorche").GetComponent<Light>().enabled = false;
            }
        }
    }
}

	
	// Update is called once per frame
    void Update()
    {

        //pour prendre en compte les clic sur l'écran de score
        if (GameObject.FindGameObjectWithTag("Boutons").GetComponent<ButtonOrientation>().EnPause)
        {
            // Returning here also freezes the ending timer while the game is paused.
            return;
        }
        // Once confirmed, the exit sequence runs only once.
        if (OnWin && time < 0)
        {

            if (Input.touchCount == 1)
            {
                if (Input.touches[0].phase == TouchPhase.Moved || Input.touches[0].phase == TouchPhase.Stationary)
                {
                    Vector3 guiPosition = Input.touches[0].position;

                    // A null hit, or a hit on the Fade texture, means the touch is not on another
                    // GUI element such as a button.
                    if (GUI.HitTest(guiPosition) == null || GUI.HitTest(guiPosition).name == "Fade")
                    {
                        if (GameObject.FindGameObjectWithTag("Player").GetComponent<characterController>().grounded)
                        {

                            // No return follows the load call, so the steps below still run in
                            // this call for tutorial exits too.
                            if (tuto)
                            {
                                Application.LoadLevel(nextLevel);
                            }
                            // This only ever raises the unlocked level. On level 3 with LastLevel
                            // 3 it becomes 4; with LastLevel 7 it stays 7.
                            if (!PlayerPrefs.HasKey("LastLevel") || PlayerPrefs.GetInt("LastLevel") <= currentlevel)
                            {
                                PlayerPrefs.SetInt("LastLevel", currentlevel + 1);
                                PlayerPrefs.Save();
                            }
                            Destroy(GameObject.Find("Voice"));
                            if (GetComponent<AudioSource>())
                                GetComponent<AudioSource>().Play();
                            GUITexture[] textures = GameObject.Find("HUD").GetComponentsInChildren<GUITexture>();
                            foreach (GUITexture texture in textures)
                                texture.enabled = false;
                            // A mesh named Body gets TextureBody when that is set. Every other
                            // mesh, and Body when TextureBody is null, gets TextureCloack if that
                            // is set.
                            MeshRenderer[] renderers = GetComponentsInChildren< MeshRenderer>();
                            foreach (MeshRenderer meshRenderer in renderers)
                            {

                                if (meshRenderer.name == "Body" && TextureBody != null)
                                {
                                    meshRenderer.material.mainTexture = TextureBody;
                                }
                                else if (TextureCloack != null)
                                {
                                    meshRenderer.material.mainTexture = TextureCloack;
                                }

                            }
                            // Setting time to 0 makes time < 0 false, so the confirmation block is
                            // skipped from the next frame on.
                            time = 0;
                        }
                    }
                }
            }


            // The keyboard path runs the same steps. It is still tested in a frame where the touch
            // path already ran, since the outer condition is not checked again.
            if (Input.GetKey(KeyCode.E) && GameObject.FindGameObjectWithTag("Player").GetComponent<characterController>().grounded)
            {

                if (tuto)
                {
                    Application.LoadLevel(nextLevel);
                }
                if (!PlayerPrefs.HasKey("LastLevel") || PlayerPrefs.GetInt("LastLevel") <= currentlevel)
                {
                    PlayerPrefs.SetInt("LastLevel", currentlevel + 1);
                    PlayerPrefs.Save();
                }
                Destroy(GameObject.Find("Voice"));
                if (GetComponent<AudioSource>())
                    GetComponent<AudioSource>().Play();
                GUITexture[] textures = GameObject.Find("HUD").GetComponentsInChildren<GUITexture>();
                foreach (GUITexture texture in textures)
                    texture.enabled = false;
                MeshRenderer[] renderers = GetComponentsInChildren<MeshRenderer>();
                foreach (MeshRenderer meshRenderer in renderers)
                {

                    if (meshRenderer.name == "Body" && TextureBody != null)
                    {
                        meshRenderer.material.mainTexture = TextureBody;
                    }
                    else if (TextureCloack != null)
                    {
                        meshRenderer.material.mainTexture = TextureCloack;
                    }

                }
                time = 0;
            }

        }      
       

        //Désactivation de l'aura, torches et affichage des scores 
        if (time >=0)
        {
            time += Time.deltaTime;
            // After more than one second, the aura and Torches are hidden, but only when an aura
            // child exists. The score screen is then activated on every later frame.
            if (time >  1)
            {
                if (transform.FindChild("aura"))
                {
                    transform.FindChild("aura").gameObject.SetActive(false);
                    transform.FindChild("Torches").gameObject.SetActive(false);
                }
                GameObject.Find("Main Camera").transform.FindChild("EcranScores").gameObject.SetActive(true);
            }
        }
    }
}
