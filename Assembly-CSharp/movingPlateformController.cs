using UnityEngine;
/// <summary>
/// Control the actions of a moving platform
/// </summary>
public class movingPlateformController : MonoBehaviour {


	public Vector3 direction;
	public float speed = 1;
    public string name;
    
    bool BossLevel;        //for the methode shooting of the Boss
    float Size;
    void Awake () 
    {
        if (GameObject.FindGameObjectWithTag("Boss") != null)
        {
            BossLevel = true;
            // Needs a first child with a BoxCollider; the cast width is its x size plus 0.1.
            Size = this.transform.GetChild(0).GetComponent<BoxCollider>().size.x + 0.1f;
        }    
	}
    
    void FixedUpdate () 
    {
        if (BossLevel)
        {

            for (int i = - (int)Size; i <= (int)Size; i = i + 2)
            {
                RaycastHit hit;
                // Size 3.1 gives i = -3, -1, 1, 3 and offsets -1.5, -0.5, 0.5, 1.5, out to the edges.
                bool wasHit = Physics.Linecast(transform.position + (i / 2f) * transform.right, transform.position + 0.8f * direction + (i / 2f) * transform.right, out hit);
                Debug.DrawLine(transform.position + (i / 2f) * transform.right, transform.position + 0.8f * direction + (i / 2f) * transform.right, Color.green);

                if (wasHit)
                { 
                    if (hit.collider.tag == "Boss")
                    {
                        //change direction
                        if (Vector3.Dot(direction, hit.collider.transform.up) < 0)
                        {
                            direction = direction * -1;
                        }
                        else if (Vector3.Dot(direction, hit.collider.transform.up) > 0) //and we are using up mode of the boss to shoot
                        {
                            if (hit.collider.GetComponent<BossController>().CheckUp == true)
                            {
                                direction = direction * -1;
                            }
                        }
                    }
                }
            }

        }
        // In FixedUpdate, Time.deltaTime is the fixed step, so at 0.02 s the move is speed * 0.1
        // per tick (speed 1 gives 0.1 units).
        rigidbody.MovePosition(rigidbody.position + speed * 50f * Time.deltaTime * 0.1f * direction);
    }
        

	// Try to change direction if we are outside limit
	void OnTriggerEnter (Collider collision)
	{
		// if we interact with a ChangeDirection
		if (collision.tag == "ChangeDirection" && transform.parent == collision.gameObject.transform.parent) {
			direction = collision.gameObject.GetComponent<triggerMovingPlateform>().newDirection;
		}
	}

	// if we interact with a obstacle change x or y direction
	void OnCollisionEnter(Collision collision) {
		// Overwrites the public name field with the tag on every collision.
		name = "" + collision.gameObject.tag;
        if ((name != "Player") && (name != "Bullet") && (name != "Boss")) 
        {
            direction = -direction;
        }
	}




}
