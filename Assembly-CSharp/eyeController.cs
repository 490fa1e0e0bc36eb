/*
 * Moves an eye toward a point built from CamPos and the player's up axis, adds a slow random
 * drift, and keeps its right axis pointing away from the player. It can also animate a blend
 * shape. A tap or click on an Eye collider plays a voice clip and moves its target depth forward
 * by one.
 */
using UnityEngine;

public class eyeController : MonoBehaviour {
	Vector3 Destination = new Vector3(0,0,-100); 
	public float offset = 4;
	public Vector3 CamPos;
	float fracDist;
	public float startPos;
	public float endPos;
	public bool ChangeState;
	GUILayer GUI;
	float m_positionOeilTouch;
	float m_oldOeilPos;
	float time=6;
	Vector3 Rand=Vector3.zero;
	// Use this for initialization

	void Awake () {


	
		GUI = Camera.main.GetComponent<GUILayer>();
		
		// The starting z is the resting depth; m_positionOeilTouch is the current target depth,
		// and it returns to rest once the eye gets within 0.1 of a raised target.
		m_positionOeilTouch=transform.position.z;
		m_oldOeilPos=m_positionOeilTouch;

	}
	// Update is called once per frame
	void Update () {

		if(m_positionOeilTouch!=m_oldOeilPos){
			if(Mathf.Abs(transform.position.z-m_positionOeilTouch) < 0.1f){
				m_positionOeilTouch=m_oldOeilPos;
			}
				
		}

		if(Destination != CamPos){
			Destination = CamPos;
			Destination.z=m_positionOeilTouch;
			// The target sits offset units along the player's up axis; since Destination then
			// differs from CamPos, it is rebuilt on nearly every frame.
			Destination += offset*GameObject.FindGameObjectWithTag("Player").transform.up;
	
		}
			Vector3 player = GameObject.FindGameObjectWithTag("Player").transform.position;
		Vector3 diffposition= Destination-transform.position;
		if(diffposition.magnitude<=0.1f){
			diffposition.x=0;
			diffposition.y=0;
		}
		
                // Each frame the eye covers a share of the remaining distance, at a rate of 2 per
                // second; near the target only x and y stop, while z keeps closing.
                transform.position += 2*(diffposition) * Time.deltaTime;
		// time starts at 6, so the first frame picks a drift. Each drift lasts about 5 s and is
		// scaled by 2.5-|time-2.5|, which peaks at 2.5 s and is 0 at both ends.
		if(time>5){
			time=0;
			Rand.x=Random.Range(-0.5f,0.5f);
			Rand.y=Random.Range(-0.5f,0.5f);

		}else{
			time+=Time.deltaTime;
			transform.position+=(2.5f-Mathf.Abs(time-2.5f))*Time.deltaTime*Rand;
		}
	
		transform.right = transform.position-player;
	
		if(ChangeState){
			
			// fracDist grows by half per second, so blend shape 0 goes from startPos to endPos
			// over 2 s, then resets.
			fracDist+=Time.deltaTime/2;
			SkinnedMeshRenderer[] skins = GetComponentsInChildren<SkinnedMeshRenderer>();
			foreach(SkinnedMeshRenderer skin in skins)
			{
				
				skin.SetBlendShapeWeight(0,Mathf.Lerp(startPos,endPos,fracDist));
			}
			if (fracDist>1){
				ChangeState = false;
				fracDist  = 0;		
				}

		}
		if(((Input.touchCount==1)&&(Input.touches[0].phase==TouchPhase.Began))||(Input.GetKeyDown(KeyCode.Mouse0))){
			Vector3 touch;
			if(Input.touchCount==1)
					touch = Input.touches[0].position;
			else
					touch = Input.mousePosition;
			Ray ray = Camera.main.ScreenPointToRay(touch);
			RaycastHit hit;
			bool isRaycasted = Physics.Raycast(ray,out hit);
			// Clicks that land on a GUI element are ignored, except the one named Fade.
			if(GUI.HitTest(touch)==null || GUI.HitTest(touch).name=="Fade")
			{
				if(isRaycasted && hit.collider.name.IndexOf("Eye")!=-1){
					
					AudioSource playerSound = GameObject.FindGameObjectWithTag("Player").GetComponent<AudioSource>();
					bool isVoicePlaying=false;
					GameObject[] tb_obj = GameObject.FindGameObjectsWithTag("Voice");
					
					foreach(GameObject obj in tb_obj)
					{
						isVoicePlaying |= obj.GetComponent<AudioSource>().isPlaying;
						
					}
					
					Debug.Log("Test play : " + isVoicePlaying + " isPlaying : " + playerSound.isPlaying);

					if(!playerSound.isPlaying && !isVoicePlaying)
					{
						string soundName = "Voix-off/Voix_rand/random_oeil_"+Random.Range(1,9);
						AudioClip clip = Resources.Load(soundName) as AudioClip;
						Debug.Log("SoundName : "+soundName + " AudioClip : "+clip);
						playerSound.clip = clip;
						playerSound.Play();
					}
					// The depth rises by one only while the result stays below 8.
					if(m_positionOeilTouch+1 < 8){
						m_positionOeilTouch= m_positionOeilTouch+1;
					}
				}
			}
		}
	
	}
}
