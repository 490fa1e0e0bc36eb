/*
 * Drives the camera each frame unless its child named EcranScores is active. It smooth-follows a
 * target inside four edge transforms, pans with a one-finger drag and moves along z with a
 * two-finger pinch. It then places up to three background objects at the camera's x and y with
 * fixed z offsets. A drag switches follow mode off, and follow mode comes back once the
 * Player-tagged object's characterController reports isMoving or isJumping above zero. BougeLaCam
 * is a three-leg scripted pan through Pos1, Pos2 and Pos3 that uses step, startTime and the
 * distCam fields shared with Update.
 */
using UnityEngine;

public class cameraController : MonoBehaviour
{
    /// <summary>
    /// Approximate time in seconds SmoothDamp takes to reach the follow destination.
    /// </summary>
    public float dampTime = 0.15f;
	public bool unzoom = true;
	public bool auto = true;

    public Transform target;
	public Transform leftEdge;
	public Transform rightEdge;
	public Transform upEdge;
	public Transform downEdge;
	public float offsetCameraUp;
	public float offsetCameraLeft;
	public float offsetCameraRight;
	public float offsetCameraDown;
	public float delay = 2;
	/// <summary>
	/// Pinch zoom clamps camera z to the range from zoom_min to zoom_max, so with these defaults z
	/// stays between -20 and -5.
	/// </summary>
	public float zoom_max = -5;
	public float zoom_min = -20;

	private bool zoom = false;
	/// <summary>
	/// Finger spread in pixels on the previous pinch frame; the zoom step is the change from this
	/// value.
	/// </summary>
	private float ecart = 0;
	Vector3 velocity = Vector3.zero;
	/// <summary>
	/// Seconds a single touch has spent in consecutive Moved frames; panning waits until this
	/// passes 0.1.
	/// </summary>
	float time = 0;

	public bool cutscene = false;

	public bool indice = false;
	public bool flag_francis = false;

	public GameObject maCamera ;

	public Vector3 Pos1;
	public Vector3 Pos2;
	public Vector3 Pos3;
	private Vector3 PosCamera;
	public float step;

	private float startTime;
	private float journeyLength;

	public float fracJourney;

	private float distCam1;
	public float deltaDist1;

	private float distCam2;
	public float deltaDist2;

	private float distCam3;
	public float deltaDist3;

	/// <summary>
	/// Frame counters for the scripted pan: leaving step 0 takes 75 calls inside deltaDist1, and
	/// leaving step 1 takes 25 calls inside deltaDist2.
	/// </summary>
	private int compteur = 0;
	private int compteur2 = 0;

	/// <summary>
	/// Added to camera z to place each background; 44.99 keeps that background at a different depth
	/// from the two at 45.
	/// </summary>
	public float OffsetBGJoy;
	public float OffsetBGNtr;
	public float OffsetBGAng;

	private GUILayer GUI;

	// Use this for initialization
	void Start()
	{
		Screen.SetResolution(1280, 800, true);

		// Used to hit-test touches so that taps on GUI elements do not pan or zoom.
		GUI = Camera.main.GetComponent<GUILayer>();

		startTime = Time.time;

		journeyLength = Vector3.Distance (Pos1, Pos2);

		maCamera = GameObject.FindGameObjectWithTag ("MainCamera");

		step = 0;

		compteur = 0;
		compteur2 = 0;

		OffsetBGJoy = 45;
		OffsetBGNtr = 44.99f;
		OffsetBGAng = 45;
	}

	void Awake()
	{
		// With no saved key the screen goes to LandscapeLeft. A saved "LandscapeRight" flips the
		// screen to the landscape side opposite the current one and rewrites the key as
		// "LandscapeLeft", so the next launch takes the else branch. Any other saved value keeps
		// LandscapeRight if it is current, and otherwise sets LandscapeLeft.
		if(PlayerPrefs.HasKey("Orientation"))
		{
			string or = PlayerPrefs.GetString("Orientation");
			if(or == "LandscapeRight")
			{
				if(Screen.orientation == ScreenOrientation.LandscapeLeft)
				{
					Screen.orientation = ScreenOrientation.LandscapeRight;
				}
				else
				{
					Screen.orientation = ScreenOrientation.LandscapeLeft;
				}
				PlayerPrefs.SetString("Orientation", "LandscapeLeft");
			}
			else
			{
				if(Screen.orientation == ScreenOrientation.LandscapeRight)
				{
					Screen.orientation = ScreenOrientation.LandscapeRight;
				}
				else
				{
					Screen.orientation = ScreenOrientation.LandscapeLeft;
				}
			}
		}
		else
		{
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
		
		// Makes Unity sort transparent objects by depth along the view axis instead of by distance
		// from the camera position.
		camera.transparencySortMode = TransparencySortMode.Orthographic;
	}

	/// <summary>
	/// Each leg lerps from seconds since startTime divided by a fixed duration of 6, 3 or 3
	/// seconds. For example, 3 s into the first leg the camera sits halfway between Pos1 and Pos2.
	/// The leg conditions are checked one after another in a single call, so a leg that finishes
	/// lets the next leg run in that same call.
	/// </summary>
	void BougeLaCam(float delay, Vector3 Pos1, Vector3 Pos2 , Vector3 Pos3, float fracJourney )
	{
		if (step == 0) {

			//Luuma -> Statue !

			float distCovered = (Time.time - startTime) ;

			journeyLength = 6;
			// The fraction can exceed 1, but Vector3.Lerp clamps it, so the camera holds at the
			// end point while the counter builds up.
			fracJourney = distCovered / journeyLength;

			transform.position = Vector3.Lerp(Pos1, Pos2, fracJourney) ;

			// distCam1 is measured from the MainCamera-tagged object and filled in by Update just
			// before this call.
			if (distCam1 <= deltaDist1) {

				if (step == 0) {

					compteur++ ;

					if (compteur >= 75) {
						step++;
						Debug.Log ("Luuma->Statue");
						// Restarting the clock makes the next leg's fraction begin at 0.
						startTime = Time.time;
					}

				}

			}

		}
		if (step == 1) {
			
			//Statue - > Masque !

			float distCovered = (Time.time - startTime) ;

			journeyLength = 3;
			fracJourney = distCovered / journeyLength;
			
			transform.position = Vector3.Lerp(Pos2, Pos3, fracJourney) ;

			Debug.Log (distCam2);

			if (distCam2 <= deltaDist2) {
			
				if (step == 1) {
					
					compteur2++ ;
					
					if (compteur2 >= 25) {
						step++;
						Debug.Log ("Statue->Masque");
						startTime = Time.time;
					}
					
				}

			}

		}

		if (step == 2) {
			
			//Masque -> Luuma !
			
			float distCovered = (Time.time - startTime) ;

			PosCamera = maCamera.transform.position ;
			
			journeyLength = 3;
			fracJourney = distCovered / journeyLength;
			
			transform.position = Vector3.Lerp(Pos3, Pos1, fracJourney) ;
			
			if (distCam3 <= deltaDist3) {
				
				if (step == 2) {
					
					step++ ;
					Debug.Log ("Retour Luuma");
					startTime = Time.time;
					
				}
				
			}
		}
		// Final state: the flags are set again on every call and the camera is no longer moved.
		if (step == 3) {

			indice = true;

			flag_francis = true;

			Debug.Log ("step-4-Ind");

		}

	}

    // Update is called once per frame
    void Update()
	{
		// While the scores screen is shown, this returns early, so nothing moves, including the
		// backgrounds.
		if (transform.FindChild("EcranScores").gameObject.activeSelf) { 
			return;
		}

		indice = true;
        if (!indice)
		{
			distCam1 = Vector3.Distance (maCamera.transform.position, Pos2);
			distCam2 = Vector3.Distance (maCamera.transform.position, Pos3);
			distCam3 = Vector3.Distance (maCamera.transform.position, Pos1);

			BougeLaCam (delay, Pos1 , Pos2, Pos3, fracJourney);

        }

        if (indice && unzoom)
		{
			if(!auto){
				// Follow mode resumes as soon as the player reports movement or a jump.
				auto = (GameObject.FindGameObjectWithTag("Player").GetComponent<characterController>().isMoving > 0 ||
					GameObject.FindGameObjectWithTag("Player").GetComponent<characterController>().isJumping > 0 );
			}

			if(auto){
	            Vector3 point = camera.WorldToViewportPoint(target.position);
	            // delta is the offset from the world point at the viewport centre, at the target's
	            // depth, to the target. Adding it centres the target on screen, and 2 * target.up
	            // then shifts the aim two units along the target's up axis.
	            Vector3 delta = target.position - camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, point.z));
	            Vector3 destination = transform.position + delta + 2 * target.up;
	            
				// Each axis is tested on the target, not on the camera. If the target comes within
				// the offset of an edge, that axis keeps the camera's current value instead of
				// clamping. Example: leftEdge x 0 and offset 5 with target x 4 gives 4 - 5 < 0, so
				// x is frozen.
				if (target.position.x - offsetCameraLeft < leftEdge.position.x)
				{
					destination.x = transform.position.x;
				}

				if (target.position.x + offsetCameraRight > rightEdge.position.x)
				{
					destination.x = transform.position.x;
				}

				if (target.position.y - offsetCameraDown < downEdge.position.y)
				{
					destination.y = transform.position.y;
				}

				if (target.position.y + offsetCameraUp > upEdge.position.y)
				{
					destination.y = transform.position.y;
				}

				transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);

				if(GameObject.FindGameObjectWithTag("Eye") != null){
	                GameObject.FindGameObjectWithTag("Eye").GetComponent<eyeController>().CamPos = transform.position + target.up ;
	            }
			}

            if ( Input.touchCount == 1 )
			{
				// Panning runs only when the touch hits no GUI element, or hits the one named
				// Fade.
				if (GUI.HitTest (Input.touches[0].position) == null || GUI.HitTest (Input.touches[0].position).name == "Fade")
				{
	                // dragging camera.
	                if (Input.touches[0].phase == TouchPhase.Moved)
					{
						time += Time.deltaTime;
						if(time > 0.1f){
							// The finger delta is scaled by deltaTime, by 1.5 and by z / -10, so
							// at z -20 the pan is twice as fast as at z -10. Subtracting it moves
							// the camera against the finger.
							Vector3 camPos = transform.position - new Vector3((Input.touches[0].deltaPosition.x * Time.deltaTime) * 1.5f * transform.position.z / -10,
		                                                              (Input.touches[0].deltaPosition.y * Time.deltaTime) * 1.5f * transform.position.z / -10, 0);
	                        
                            auto = false;

							// Unlike follow mode, these checks use the proposed camera position
							// itself.
							if (camPos.x - offsetCameraLeft < leftEdge.position.x)
							{
								camPos.x = transform.position.x;
							}
			                        
							if (camPos.x + offsetCameraRight > rightEdge.position.x)
							{
								camPos.x = transform.position.x;
							}
			                        
							if (camPos.y - offsetCameraDown < downEdge.position.y)
							{
								camPos.y = transform.position.y;
							}

							if (camPos.y + offsetCameraUp > upEdge.position.y)
							{
								camPos.y = transform.position.y;
							}

							transform.position = camPos;
						}
	                   }
					else
					{
						// Any non-Moved phase restarts the 0.1 s delay.
						time = 0;
					}
	               }
	        }
	        else if( Input.touchCount == 2)
			{
                if (Input.touches[0].phase == TouchPhase.Began || Input.touches[1].phase == TouchPhase.Began )
				{
	                zoom = true;
	                ecart = (Input.touches[0].position - Input.touches[1].position).magnitude;
	            }

                if (Input.touches[0].phase == TouchPhase.Ended || Input.touches[1].phase == TouchPhase.Ended)
				{
	                zoom = false;
	                ecart = 0;
	            }

                // && binds tighter than ||, so the pinch is cancelled if either finger rests on a
                // GUI element other than Fade.
                if (GUI.HitTest (Input.touches[0].position) != null && GUI.HitTest (Input.touches[0].position).name != "Fade" || GUI.HitTest (Input.touches[1].position) != null && GUI.HitTest (Input.touches[1].position).name != "Fade" )
				{
					zoom = false;
				}
	            
                if (zoom)
				{
	                Vector3 spread = Input.touches[0].position - Input.touches[1].position;
	                               
	                // Each pixel of spread change moves z by 1/50. For example, the fingers
	                // spreading 100 px moves z from -10 to -8 before the clamps apply.
	                float cameraZpos = Mathf.Min(zoom_max, transform.position.z + ((spread.magnitude - ecart) / 50));
	                cameraZpos = Mathf.Max(zoom_min, cameraZpos);
	                transform.position = new Vector3(transform.position.x, transform.position.y, cameraZpos);
	               
	                // Resetting the baseline makes the next frame use only its own spread change.
	                ecart = spread.magnitude;
	            
	        	}
			}
			
		}

		// GameObject.Find runs twice per background, and a missing background is skipped.
		if(GameObject.Find("BG_Joy")!=null)GameObject.Find("BG_Joy").transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + OffsetBGJoy);
		if(GameObject.Find("BG_Ntr")!=null)GameObject.Find("BG_Ntr").transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + OffsetBGNtr);
		if(GameObject.Find("BG_Ang")!=null)GameObject.Find("BG_Ang").transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + OffsetBGAng);

	}
}
