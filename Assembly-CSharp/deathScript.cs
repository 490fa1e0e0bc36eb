/*
 * Kills the player on contact: a trigger or collision with a Player-tagged object sets its isDead
 * and passes along this object's DeadAnim choice. Triggers also destroy Bullet-tagged objects.
 */
using UnityEngine;


public class deathScript : MonoBehaviour
{

    private Animator anim;
    public bool DeadAnim=true; // NE animation for dead

	void OnTriggerEnter(Collider collision)
	{
		if (collision.gameObject.tag == "Player") {

            collision.gameObject.GetComponent<characterController>().DeadAnim = DeadAnim;
            collision.gameObject.GetComponent<characterController>().isDead = true;
		}

		if (collision.gameObject.tag == "Bullet") {
			
			Destroy(collision.gameObject);
		}

	}


	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "Player") {

            collision.gameObject.GetComponent<characterController>().DeadAnim = DeadAnim;
            collision.gameObject.GetComponent<characterController>().isDead = true;
        }

		
        // Unless this object is tagged Boss, a colliding object whose parent is tagged Altar and
        // whose root is not this object has that parent destroyed.
        if (transform.tag != "Boss" && collision.transform.parent != null && (collision.transform.root!= transform))
		{
			if(collision.transform.parent.tag == "Altar")
			{
				Destroy(collision.transform.parent.gameObject);
			}

	   }
	}

}
