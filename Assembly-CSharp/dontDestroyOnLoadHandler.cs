/*
 * Keeps one copy of this object alive across scene loads, tied to the level it first appeared in.
 * A copy created while the stored instance belongs to the same level is destroyed. Once a
 * different level is loaded, the kept copy destroys itself in Update.
 */
using UnityEngine;

public class dontDestroyOnLoadHandler : MonoBehaviour {

    private static GameObject s_instance;
    private string m_levelOrigin;

    void Awake()
    {
        m_levelOrigin = Application.loadedLevelName;
        
        if (m_levelOrigin == Application.loadedLevelName)
        {
            // Reloading the same level therefore keeps the original and discards the new copy.
            if (s_instance != null && s_instance.GetComponent<dontDestroyOnLoadHandler>().m_levelOrigin == Application.loadedLevelName)
            {
                if(transform.gameObject != s_instance)
                    Destroy(transform.gameObject);
            }
            else
            {
                s_instance = transform.gameObject;
                DontDestroyOnLoad(transform.gameObject);
            }
        }
    }
    

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Application.loadedLevelName != m_levelOrigin)
            Destroy(transform.gameObject);
	}
}
