/*
 * Knocks an altar, and the walls behind it, over with physics. On start it finds four named corner
 * children and casts one unit along +z from each, collecting any wall objects hit.
 * destroyWallsAltar then works in one of two ways. If walls were found, it gives each wall's
 * parent a new Rigidbody and a push, and the altar follows more than one second later from Update.
 * If no wall was found, the altar is pushed at once.
 */
using UnityEngine;

public class destroyAltar : MonoBehaviour {

    // check 
    private Transform checkTopLeft;
    private Transform checkTopRight;
    private Transform checkBottomLeft;
    private Transform checkBottomRight;

    /// <summary>
    /// Grows by one per probe that hits, so it holds 0 to 4 entries, and the same wall can appear
    /// more than once.
    /// </summary>
    private GameObject[] m_wallArray = new GameObject[] { };

    /// <summary>
    /// Applied to each wall parent, and three times over to the altar: (0,0,300) with the default.
    /// </summary>
    public Vector3 m_pushForce = new Vector3(0, 0, 100);
    private bool m_startDestruction;
    private float m_timerDestructionAltar;

	// Use this for initialization
	void Start () {

        // Children are matched by exact name; all four must exist, since getWallsBehind reads each
        // probe's position.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).name == "CheckTopLeft")
                checkTopLeft = transform.GetChild(i);
            if (transform.GetChild(i).name == "CheckTopRight")
                checkTopRight = transform.GetChild(i);
            if (transform.GetChild(i).name == "CheckBottomLeft")
                checkBottomLeft = transform.GetChild(i);
            if (transform.GetChild(i).name == "CheckBottomRight")
                checkBottomRight = transform.GetChild(i);
        }

        getWallsBehind();
	}
	
	// Update is called once per frame
	void Update () {
        // The timer starts once removeWalls sets the flag; removeAltar clears it, so the altar is
        // pushed only once.
        if(m_startDestruction)
            m_timerDestructionAltar += Time.deltaTime;
        if (m_startDestruction && m_timerDestructionAltar > 1)
            removeAltar();
	}

    void getWallsBehind()
    {
        RaycastHit hit;
        
        // Each check will detect the walls behind the Altar.
        
        bool hitTopLeft = Physics.Raycast(checkTopLeft.position, new Vector3(0, 0, 1), out hit, 1);
        if (hitTopLeft)
        {
            System.Array.Resize<GameObject>(ref m_wallArray,m_wallArray.Length +1);
            m_wallArray[m_wallArray.Length -1] = hit.transform.gameObject;
        }


        bool hitTopRight = Physics.Raycast(checkTopRight.position, new Vector3(0, 0, 1), out hit, 1);
        if (hitTopRight)
        {
            System.Array.Resize<GameObject>(ref m_wallArray, m_wallArray.Length + 1);
            m_wallArray[m_wallArray.Length - 1] = hit.transform.gameObject;
        }


        bool hitBottomLeft = Physics.Raycast(checkBottomLeft.position, new Vector3(0, 0, 1), out hit, 1);
        if (hitBottomLeft)
        {
            System.Array.Resize<GameObject>(ref m_wallArray, m_wallArray.Length + 1);
            m_wallArray[m_wallArray.Length - 1] = hit.transform.gameObject;
        }


        bool hitBottomRight = Physics.Raycast(checkBottomRight.position, new Vector3(0, 0, 1), out hit, 1);
        if (hitBottomRight)
        {
            System.Array.Resize<GameObject>(ref m_wallArray, m_wallArray.Length + 1);
            m_wallArray[m_wallArray.Length - 1] = hit.transform.gameObject;
        }

        

    }

    public void destroyWallsAltar()
    { 
        setCorrectPushForce();

        if (m_wallArray.Length != 0)
        {
            removeWalls();
        }
        else
        {
            removeAltar();
        }
    }

    private void removeWalls()
    {
        for (int i = 0; i < m_wallArray.Length; i++)
        {
            // Each hit wall must have a parent; the Rigidbody and push go to that parent, not to
            // the hit object.
            m_wallArray[i].transform.parent.gameObject.AddComponent("Rigidbody");
            m_wallArray[i].transform.parent.gameObject.rigidbody.AddForce(m_pushForce);
        }
        m_startDestruction = true;
    }

    private void removeAltar()
    {
        // Requires a child named aura, which is hidden before the push.
        transform.FindChild("aura").gameObject.SetActive(false); 
        gameObject.AddComponent("Rigidbody");
        // The push is applied at the midpoint of the two left probes, with three times the wall
        // force.
        gameObject.rigidbody.AddForceAtPosition(3 * m_pushForce, new Vector3((checkBottomLeft.position.x + checkTopLeft.position.x) / 2, (checkBottomLeft.position.y + checkTopLeft.position.y) / 2, (checkBottomLeft.position.z + checkTopLeft.position.z) / 2));
        m_startDestruction = false;
    }

    private void setCorrectPushForce()
    {
    }

}
