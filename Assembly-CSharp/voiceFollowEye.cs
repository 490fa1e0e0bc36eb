/*
 * Keeps one voice object alive across scene loads outside tutorial levels and destroys later
 * duplicates. Each frame it moves the object onto the Eye-tagged object, and it removes the object
 * when the main menu loads.
 */
using UnityEngine;

public class voiceFollowEye : MonoBehaviour {

	public static GameObject s_instance = null;
	void Awake()
	{
        // In scenes whose name contains tutorial, no singleton is registered, so the object is
        // neither kept across loads nor deduplicated.
        if(Application.loadedLevelName.IndexOf("tutorial") == -1) //Ne passe pas par cette section de code dans les niveaux de tuto
        {
            if (s_instance != null)
            {
                if (gameObject != s_instance)
                {
                    Destroy(transform.gameObject);
                }
            }
            else
            {
                s_instance = gameObject;
                DontDestroyOnLoad(transform.gameObject);
            }
        }
	}

	void Update ()
    {
        if (Application.loadedLevelName == "menu principal")
        {
            Destroy(transform.gameObject);
        }
        transform.position = GameObject.FindGameObjectWithTag("Eye").transform.position;
	}
}
