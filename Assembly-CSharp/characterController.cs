/*
 * Drives the player in fixed steps. Each step first updates grounding from downward linecasts,
 * then does one of three things: runs the death sequence that ends in a level reload, freezes
 * while paused or praying, or reads jump and left/right input from tagged GUI buttons and the
 * arrow keys. The gravity value read from gravityController.currGrav picks the axes used for
 * walking and jumping. characterCollision.Check runs before the CheckL/CheckR arrays are read to
 * allow or block a step. Animator states follow from grounded, isMoving, isJumping and the
 * BoolCrossFade/FirstCrossFade flags, and random voice clips start only when no Voice-tagged
 * source is playing.
 */
using UnityEngine;

public class characterController : MonoBehaviour {

	private Transform GroundCheckLeft;			// A position marking where to check if the player is grounder
	private Transform GroundCheckRight;			// A position marking where to check if the player is grounder
    
    public float SautlongueurX;
	public float SautlongueurY;
	public float SauthauteurX;
	public float SauthauteurY;

    public bool grounded;
	private bool groundedLeft = false;			// Whether or not the player is grounded
    private bool groundedRight = false; 
    private Animator anim;
    public bool DeadAnim=true;	              // NEW animation for dead
    /// <summary>
    /// Set by isGrounded when a probe lands on a MovingPlateform-tagged collider; FixedUpdate then
    /// parents the player to plateform so it rides along with it.
    /// </summary>
    private bool onMovingPlat;
    private Transform plateform;
    public bool isPraying=false;
    public bool isDead = false;
    public float timeDead=0;
   
    /// <summary>
    /// Time.time at which the DeadAnim death branch first ran; zero means not yet recorded, and 3 s
    /// after it the death sequence may proceed even with no ground under the player.
    /// </summary>
    private float TimeEnterDead=0;
    public bool indice=false;
	/// <summary>
	/// Time the death-branch linecasts have found ground or a hazard (or 3 s have passed); reset to
	/// 0 on any step that finds none, and the visible death sequence starts once it exceeds 0.1 s.
	/// </summary>
	public float timeDead2=0;

    private RaycastHit hitLeft;
    private RaycastHit hitRight;

    /// <summary>
    /// Read as blocking flags by the movement code: only indices 1 and 2 of CheckL and CheckR are
    /// tested, and a step is allowed only when both are 0; CheckLL, CheckP and CheckRR are not read
    /// in this class.
    /// </summary>
    public int[] CheckLL = new int[4];
	public int[] CheckL = new int[4];
	public int[] CheckP = new int[4];
	public int[] CheckR = new int[4];
	public int[] CheckRR = new int[4];

    /// <summary>
    /// 0 while not jumping, 1 from takeoff until the jump ends; it also divides the ground step
    /// through Mathf.Max(1, isJumping).
    /// </summary>
    public int isJumping = 0;
    public int isMoving = 0;
    public int pastOrientation; // nothing=0, left=1 right=2

	Vector3 movementVec;
    Vector3 jumpVec;
	/// <summary>
	/// Seconds since takeoff; zeroed only when a jump ends, so each new jump starts counting from
	/// 0.
	/// </summary>
	private float time;
	/// <summary>
	/// Height along transform.up at takeoff, the dot product of up and position; a drop of more
	/// than 1 below it ends the jump.
	/// </summary>
	private float altitude;    

	/// <summary>
	/// BoolCrossFade asks for an animation update at the next landing; FirstCrossFade lets Falling
	/// play only once per request while still airborne.
	/// </summary>
	public bool BoolCrossFade=false;
	public bool FirstCrossFade=false;
	public float timenongrounded=0;

	public float speed;
  
    public Transform PJ;
	/// <summary>
	/// Time.time of the last idle voice clip; starts at -10.
	/// </summary>
	public float TimeSound=-10;

    public AudioClip JumpSound;
    public AudioClip LandingSound;

    void Awake() {

		// Setting up all references
        anim = GameObject.FindGameObjectWithTag("Anim").GetComponent<Animator>();
		GroundCheckLeft = transform.Find("GroundCheckLeft");
		GroundCheckRight = transform.Find("GroundCheckRight");
        timeDead = 0;
    
    }
	

	void Start ()
	{
	
		// These PlayerPrefs counters are reset to 0 each time this object starts, so every scene
		// load begins them afresh.
		PlayerPrefs.SetInt("NbPriere",0);
		PlayerPrefs.SetInt("NbRotate",0);
		PlayerPrefs.SetInt("NbMasque",0);

        time = 0;

		// These assignments override any values set in the Inspector.
		speed = 3; //float variation if jump
		SauthauteurX = 2;
		SauthauteurY = 5;
		SautlongueurX = 3;
		SautlongueurY = 4;
        pastOrientation = 2;
    }
	

	
	void FixedUpdate ()
	{
		// Grounding is refreshed before the pause check, so it stays current even while paused or
		// praying.
		grounded = isGrounded();

        if(GameObject.FindGameObjectWithTag("Boutons").GetComponent<ButtonOrientation>().EnPause)
            return;

		// Airborne time counts only while no crossfade is pending; after more than 0.5 s in the
		// air without a jump, for example after walking off a ledge, a Falling crossfade is
		// requested. Being grounded or having a request pending resets the counter.
		if (!grounded && !BoolCrossFade) {
			timenongrounded += Time.deltaTime;
					if (timenongrounded > 0.5 && isJumping == 0) {
							FirstCrossFade = true;			
							BoolCrossFade =true;
						} 
				} else {
			timenongrounded = 0;		
				}

		indice = true;

        if (indice)
        {
            if (isDead)
            {
				if(DeadAnim)
				{
					if(TimeEnterDead == 0)
					{
						TimeEnterDead = Time.time;
					}
			

                int layerGround = LayerMask.NameToLayer("Ground");
                // Unlike isGrounded, these casts run from a unit above to a unit below each probe
                // and use no layer mask, so any collider can be hit; the hit is then filtered by
                // Ground layer, tag, or a parent named Killzone.
                groundedLeft = Physics.Linecast(GroundCheckLeft.position +  transform.up, GroundCheckLeft.position - transform.up, out hitLeft);
                groundedRight = Physics.Linecast(GroundCheckRight.position +  transform.up, GroundCheckRight.position - transform.up, out hitRight);

                    bool groundMiddle;
                    RaycastHit hitMiddle;
                    groundMiddle = Physics.Linecast((GroundCheckLeft.position + GroundCheckRight.position) / 2 + transform.up, ((GroundCheckLeft.position + GroundCheckRight.position) / 2) - transform.up, out hitMiddle);

                    bool validateTime = false;

					if (groundedLeft) {
                    validateTime |= (hitLeft.collider.gameObject.layer == layerGround || hitLeft.collider.tag == "rotateBlock" || hitLeft.collider.tag == "Ronce" || hitLeft.collider.tag =="Spike" || (hitLeft.collider.transform.parent!=null && hitLeft.collider.transform.parent.name == "Killzone"));
						}
					if (groundedRight) {
						validateTime |= (hitRight.collider.gameObject.layer == layerGround  || hitRight.collider.tag == "rotateBlock"|| hitRight.collider.tag == "Ronce" || hitRight.collider.tag =="Spike" || (hitRight.collider.transform.parent!=null && hitRight.collider.transform.parent.name == "Killzone"));
						}
					if (groundMiddle) {
						   validateTime |= (hitMiddle.collider.gameObject.layer == layerGround  || hitMiddle.collider.tag == "rotateBlock" || hitMiddle.collider.tag =="Ronce" || hitMiddle.collider.tag == "Spike" || (hitMiddle.collider.transform.parent != null && hitMiddle.collider.transform.parent.name == "Killzone"));
						}

                // While no ground or hazard is found under the player, the sequence waits, for at
                // most 3 s after death.
                if (validateTime || Time.time - TimeEnterDead > 3)
                {
                       
                        timeDead2+=Time.deltaTime;
                }
                else
                {
                    timeDead2 = 0;
                }

                if(timeDead2>0.1f)
                {
						// A random death clip (int bounds give 1 to 23) starts only when neither
						// this AudioSource nor any Voice-tagged source is playing; the test
						// repeats each step until the reload.
						bool isVoicePlaying=false;
						GameObject[] tb_obj = GameObject.FindGameObjectsWithTag("Voice");
						
						foreach(GameObject obj in tb_obj)
							{
							isVoicePlaying |= obj.GetComponent<AudioSource>().isPlaying;
								
							}
						if(!audio.isPlaying && !isVoicePlaying)
						{
                   			AudioClip clip = Resources.Load("Voix-off/Voix_rand/random_mort_"+Random.Range(1,24)) as AudioClip;
                 			audio.clip = clip;
                   			audio.Play();
						}
                    // Each stage fires at a fixed timeDead: Dead animation on the first step,
                    // particles after 0.1 s, hiding the idle model after 0.8 s, clearing
                    // Fade.faded after 1.3 s and reloading the current level after 1.6 s.
                    if (timeDead == 0)
                    {
                        anim.Play("Dead");
                    }
                    timeDead += Time.deltaTime;

                    if (timeDead > 0.1 && !GetComponentInChildren<ParticleSystem>().enableEmission)
                    {
                        GetComponentInChildren<ParticleSystem>().enableEmission = true;
                        GetComponentInChildren<ParticleSystem>().Play();
                    }

                    if (timeDead > 0.8 && transform.FindChild("WIP_Anim_Idle_01").gameObject.activeInHierarchy)
                    {
                        transform.FindChild("WIP_Anim_Idle_01").gameObject.SetActive(false);
                    }

                    if (timeDead > 1.3 && GameObject.Find("Fade") && GameObject.Find("Fade").GetComponent<Fade>().faded)
                    {
                        GameObject.Find("Fade").GetComponent<Fade>().faded = false;
                    }


                    if (timeDead > 1.6)
                    {
                        Application.LoadLevel(Application.loadedLevel);
                    }
                }
				}
				else
				{
					// Without DeadAnim there is no animation and no wait for ground: the fade is
					// cleared and the level reloads after 0.5 s.
					if(GameObject.Find("Fade") && GameObject.Find("Fade").GetComponent<Fade>().faded)
					{
						GameObject.Find("Fade").GetComponent<Fade>().faded = false;
					}
					timeDead+=Time.deltaTime;
					if(timeDead >0.5)
						Application.LoadLevel(Application.loadedLevel);
				}

                // Returning here keeps a dead player from moving, jumping or updating Animator
                // bools.
                return;
            }

            // Praying skips input and animation updates, but grounding was still refreshed above.
            if (isPraying)
            {
                return;
            }

           

            // Copied before isMoving is cleared below, so pastOrientation holds the last direction
            // actually walked and is never set to 0 here.
            if(isMoving != 0)
                pastOrientation = isMoving;

            // Each gravity value 0 to 3 gives a walk axis and a jump direction; for example, 0
            // makes left -x and jump +y, while 1 reverses both. Any other value keeps the previous
            // vectors, which start as zero.
            switch (GetComponent<gravityController>().currGrav)
            {
                
                case 0:
                {
                    movementVec = new Vector3(-1, 0, 0);
                    jumpVec = new Vector3(0,1,0);
                    break;
                }
                case 1:
                {
                    movementVec = new Vector3(1, 0, 0);
                    jumpVec = new Vector3(0,-1,0);
                    break;
                }
                case 2:
                {
                    movementVec = new Vector3(0, -1, 0);
                    jumpVec = new Vector3(-1,0,0);
                    break;
                }
                case 3:
                {
                    movementVec = new Vector3(0, 1, 0);
                    jumpVec = new Vector3(1,0,0);
                    break;
                }
            }

            // Runs before the CheckL/CheckR tests below read those arrays.
            GetComponent<characterCollision>().Check();
            

            if (isJumping > 0)
            {
                time += Time.deltaTime;

                //Attempt to fix slope bug
                if(time > 0.5f && grounded || Vector3.Dot(transform.up,transform.position) < altitude-1f)
                {

                    time = 0;
                    isJumping = 0;

					BoolCrossFade =true;
					FirstCrossFade = true;	
				}
            }

            // Buttons are looked up by tag every step. The arrow-key tests sit inside these loops,
            // so keyboard input works only while at least one button of that kind exists, and it
            // is applied once per such button.
            GameObject[] leftButtons = GameObject.FindGameObjectsWithTag("BoutonGauche");
            GameObject[] rightButtons = GameObject.FindGameObjectsWithTag("BoutonDroit");
            GameObject[] upButtons = GameObject.FindGameObjectsWithTag("BoutonSaut");

            foreach(GameObject obj in upButtons)
            {
                // Jump
                if(obj.guiTexture.enabled && obj.GetComponent<Button>().isActive() || Input.GetKey(KeyCode.UpArrow))
                {   
                    // Not jumping but is grounded
                    if (isJumping == 0 && grounded)
                    {
                        // Takeoff records the height that the jump-end test compares against.
                        isJumping = 1;
                        altitude = Vector3.Dot(transform.up, transform.position);
                    }


                    // Is jumping, less than 0.2s.
                    if (isJumping > 0 && time < 0.2f)
                    {
                        // For the first 0.2 s of a jump the whole velocity is replaced each step,
                        // so every component off jumpVec is zeroed; e.g. SauthauteurY 5 with a
                        // 0.02 s step gives 35*0.02*5 = 3.5 along jumpVec.
                        rigidbody.velocity = 35*Time.deltaTime*SauthauteurY*jumpVec;
                    }
                }
            }

            // Cleared after pastOrientation has taken its value, then set again from this step's
            // input.
            isMoving = 0;

            // Parenting to the platform found by isGrounded makes the player follow it; leaving it
            // detaches the player.
            if (onMovingPlat)
                transform.parent = plateform;
            else
                transform.parent = null;
            

            

			// Left moves along movementVec and right against it; e.g. speed 3 with a 0.02 s step
			// gives 0.06 per step on the ground. The Flip variants hold the same positions.
			Vector3 moveLeftVect = rigidbody.position + speed * movementVec * Time.deltaTime / Mathf.Max(1, isJumping);
			Vector3 moveLeftVectFlip = rigidbody.position + speed * movementVec * Time.deltaTime / Mathf.Max(1, isJumping);
			Vector3 moveRightVect = rigidbody.position - speed * movementVec * Time.deltaTime / Mathf.Max(1, isJumping);
			Vector3 moveRightVectFlip = rigidbody.position - speed * movementVec * Time.deltaTime / Mathf.Max(1, isJumping);
			

			if (isJumping > 0)
			{
				// While jumping the step is 0.8 of the ground step and replaces the values above,
				// e.g. 0.048 instead of 0.06.
				float factor = 0.8f;
				moveLeftVect = rigidbody.position + speed * movementVec * Time.deltaTime * factor;
				moveLeftVectFlip = rigidbody.position + speed * movementVec * Time.deltaTime * factor;
				moveRightVect = rigidbody.position - speed * movementVec * Time.deltaTime * factor;
				moveRightVectFlip = rigidbody.position - speed * movementVec * Time.deltaTime * factor;
			}

			foreach(GameObject obj in leftButtons)
			{
				//Left
				if(obj.guiTexture.enabled && obj.GetComponent<Button>().isActive()) {
					if (grounded || isJumping > 0)
					{
						// Grounded input marks walking even when the step below is blocked, so the
						// walk animation can play against an obstacle.
						if (grounded)
							isMoving = 1;

						//Check left
						if ((pastOrientation == 2 && CheckL [1] == 0 && CheckL[2] == 0) || (pastOrientation == 1 && CheckR [1] == 0 && CheckR[2] == 0))
						{
							isMoving = 1;
							// An x scale of -1 faces left and +1 faces right; any other x scale is
							// discarded.
							transform.localScale = new Vector3(-1, transform.localScale.y, transform.localScale.z); 
							rigidbody.MovePosition(moveLeftVect);
						}
					}
				}
				if(Input.GetKey(KeyCode.LeftArrow)) {
					if (grounded || isJumping > 0)
					{
						if (grounded)
							isMoving = 1;
						if ((pastOrientation == 2 && CheckL [1] == 0 && CheckL[2] == 0) || (pastOrientation == 1 && CheckR [1] == 0 && CheckR[2] == 0))
						{
							isMoving = 1;
							transform.localScale = new Vector3(-1, transform.localScale.y, transform.localScale.z); 
							rigidbody.MovePosition(moveLeftVectFlip);
						}
					}
				}

			}


			foreach(GameObject obj in rightButtons)
			{
				if(obj.guiTexture.enabled && obj.GetComponent<Button>().isActive()) {
					if (grounded || isJumping > 0)
					{
						if (grounded)
							isMoving = 2;

						// Right uses the opposite pairing: facing 2 reads CheckR and facing 1
						// reads CheckL.
						if ((pastOrientation == 2 && CheckR [1] == 0 && CheckR[2] == 0)|| (pastOrientation == 1 && CheckL [1] == 0 && CheckL[2] == 0))
						{
							isMoving = 2;
							transform.localScale = new Vector3(1, transform.localScale.y, transform.localScale.z);
	                        rigidbody.MovePosition(moveRightVect);
						}
					}
				}
				if(Input.GetKey(KeyCode.RightArrow)) {
					if (grounded || isJumping > 0)
					{
						if (grounded)
							isMoving = 2;
						if ((pastOrientation == 2 && CheckR [1] == 0 && CheckR[2] == 0) || (pastOrientation == 1 && CheckL [1] == 0 && CheckL[2] == 0))
						{
							isMoving = 2;
							transform.localScale = new Vector3(1, transform.localScale.y, transform.localScale.z);
							rigidbody.MovePosition(moveRightVectFlip);
						}
					}
				}
			}

            if (isJumping > 0)
            {
                anim.Play("Jump");
            }
		
            if (isMoving == 0)
            {
				bool isVoicePlaying=false;
				GameObject[] tb_obj = GameObject.FindGameObjectsWithTag("Voice");
				
				foreach(GameObject obj in tb_obj)
				{
					isVoicePlaying |= obj.GetComponent<AudioSource>().isPlaying;
					
				}

				// With int bounds Random.Range(1,5000) yields 1 to 4999, so an idle clip (1 to 9)
				// has about a 1-in-4999 chance per idle step.
				if(Random.Range(1,5000) == 1 && !audio.isPlaying && !isVoicePlaying)
				{
					AudioClip clip = Resources.Load("Voix-off/Voix_rand/random_bouge_"+Random.Range(1,10)) as AudioClip;
					audio.clip = clip;
					audio.Play();
					TimeSound=Time.time;
				}
			
			}

			// A pending request is resolved on landing: Walk or Idle crossfade, or Walk if still
			// flagged as jumping; then the flag and airborne timer are cleared.
			if (BoolCrossFade) {

						if (grounded) {
							
							if (isJumping == 0) {
                                    if (isMoving > 0)
                                    {
                                        anim.CrossFade("Walk", 0.1f);
                                    }
                                    else
                                    {
										anim.CrossFade("Idle",0.2f);
                                    }
                                }
							else
							{
								anim.Play ("Walk");
							}
							BoolCrossFade =false;
							timenongrounded = 0;
						} 
						else if(FirstCrossFade == true){
							// Falling plays once per request while in the air; BoolCrossFade stays
							// set until landing.
							anim.Play ("Falling");
							
							FirstCrossFade = false;
						}
			
					}

        anim.SetBool("isMoving", isMoving > 0);
        anim.SetBool("isJumping", isJumping > 0);
		}
	}

	/// <summary>
	/// Casts from one unit above each probe down to it, against the Ground layer only, and returns
	/// true if either probe hits. As a side effect it records whether a MovingPlateform is
	/// underfoot, preferring the left probe's platform.
	/// </summary>
	public bool isGrounded()
	{
		int layerGround = LayerMask.NameToLayer("Ground");
		
		groundedLeft = Physics.Linecast(GroundCheckLeft.position + transform.up, GroundCheckLeft.position, out hitLeft, 1 << layerGround);
		groundedRight = Physics.Linecast(GroundCheckRight.position + transform.up, GroundCheckRight.position, out hitRight, 1 << layerGround);

		// The drawn lines cover only the top 0.1 of each one-unit cast, nearest the probe.
		Debug.DrawLine (GroundCheckLeft.position + 0.1f*transform.up,GroundCheckLeft.position);
		Debug.DrawLine (GroundCheckRight.position + 0.1f*transform.up,GroundCheckRight.position);

        if ((groundedLeft && hitLeft.collider.gameObject.tag == "MovingPlateform") ||
            (groundedRight && hitRight.collider.gameObject.tag == "MovingPlateform"))
        {
            onMovingPlat = true;
            if (groundedLeft && hitLeft.collider.gameObject.tag == "MovingPlateform")
                plateform = hitLeft.transform;
            else
                plateform = hitRight.transform;
        }
        else
        {
            onMovingPlat = false;
            plateform = null;
        }
		return groundedLeft || groundedRight;
	}

    /// <summary>
    /// Parents the player to a MovingPlateform under either probe, with the right one winning when
    /// both hit; does nothing while airborne.
    /// </summary>
    void handleMovingPlateform()
    {
        RaycastHit plateformHit = new RaycastHit();
        bool isStandingOnPlateform = false;
        if (isGrounded())
        {
            if (groundedLeft && hitLeft.transform.tag == "MovingPlateform")
            {
                plateformHit= hitLeft;
                isStandingOnPlateform = true;
            }
            if (groundedRight && hitRight.transform.tag == "MovingPlateform")
            {
                plateformHit = hitRight;
                isStandingOnPlateform = true;
            }

            if (isStandingOnPlateform)
                transform.parent = plateformHit.transform;
            else
                transform.parent = null;
        }
        
    }

    /// <summary>
    /// True when the current direction is opposite the last facing, e.g. isMoving 1 after
    /// pastOrientation 2.
    /// </summary>
    bool Flip()
    {
        if (isMoving == 1 && pastOrientation == 2)
        {
            return true;
        }
        else if (isMoving == 2 && pastOrientation == 1)
        {
            return true;
        }
        return false;
    }
}
