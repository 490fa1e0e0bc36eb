/*
 * Drives a vine trap's animation from the player's gravity direction. Once activateTrap unlocks
 * it, Update compares the player's gravVec with the stored one each frame. On a change,
 * vectorToGrav turns both gravity vectors and the vine's own up axis into direction codes 0–3.
 * stateLiane then turns those codes into vine states, and handleAnim plays up to two clips or
 * blendshape sweeps from listAnim. On the next unchanged frame handleIdle starts the matching idle
 * clip, and blendshape sweeps advance every frame through handleBlendshape.
 */
using UnityEngine;

public class lianeController : MonoBehaviour 
{
	public Vector3 gravVector;
	public Vector3 lastVector;
	
	private bool changeAnim = false;
	private int switchGravity = 0;
	private Animation anim = null;
	/// <summary>
	/// Cleared on each gravity change and set when the idle step runs, so handleIdle is called once
	/// per settled state rather than every frame.
	/// </summary>
	private bool onIdle = false;

	private bool blendshaping = false;
	private float startTime;
	/// <summary>
	/// Scratch array shared by several methods; each one reassigns it before iterating, so nothing
	/// relies on its earlier contents.
	/// </summary>
	private Component[] compo = null;

	/// <summary>
	/// Sweep rate in weight units per second: with 100 and multi 1 a 0→100 sweep takes 1 s, with
	/// multi 2 it takes 0.5 s.
	/// </summary>
	public float speedBlendshape = 100;
	public float startPos = 0;
	public float endPos = 0;

	private deathScript[] tabScripts = null;

	/// <summary>
	/// Set by activateTrap so the next handleAnim treats the previous state as 0; handleAnim clears
	/// it after one use.
	/// </summary>
	private bool overridePrevState = false;
	/// <summary>
	/// Set by disableTrap to force the next state to 0; unlike overridePrevState it stays set until
	/// activateTrap clears it.
	/// </summary>
	private bool overrideNextState = false;

	public bool lockLiane = true;

	private bool lianeActivated = false;
	private bool activated = false;
				/* 3 Gravités 	 *	 4 Position de départ de la liane
					Grav		*	 0 : Base 	| 1 : Cran 1	| 2 : Cran 2 	 | 3 : Cran 3 		  
				  0  1  2  3 		1
				* 4  5  6  7 		2
				* 8  9  10 11 		3
				* 12 13 14 15 		4
				*/						
	private string[] listAnimIdle = new string[16];

	private string lastAnimIdle = string.Empty;

	// [0] : étape suivante | [1] : étape précédente
	private string[,] listAnim = new string[16,2];

	private float multi = 1;

	void Start()
	{
		anim = GetComponent<Animation>();

		gravVector = GameObject.FindWithTag ("Player").GetComponent<gravityController>().gravVec;
		lastVector = new Vector3 (0, 0, 0);

		listAnimIdle[0] =  "IdleExtended";  listAnimIdle[1]= "Retract";      listAnimIdle[2]= "IdleRight";   listAnimIdle[3] = "IdleLeft";
		listAnimIdle[4] =  "Retract";       listAnimIdle[5]= "IdleExtended"; listAnimIdle[6]= "IdleLeft";    listAnimIdle[7] = "IdleRight";
		listAnimIdle[8] =  "IdleLeft";      listAnimIdle[9]= "IdleRight";    listAnimIdle[10]= "IdleExtended";listAnimIdle[11] = "Retract";
		listAnimIdle[12]=  "IdleRight";     listAnimIdle[13]="IdleLeft";     listAnimIdle[14]= "Retract";     listAnimIdle[15] = "IdleExtended";

		listAnim[0,0]  = "void";            listAnim[0,1]  = "void";
		listAnim[1,0]  = "blendshapeOut";   listAnim[1,1]  = "void";
		listAnim[2,0]  = "blendshapeFast";  listAnim[2,1]  = "ExtendedToLeft"; 
		listAnim[3,0]  = "blendshapeFast";  listAnim[3,1]  = "ExtendedToRight";
		listAnim[4,0]  = "blendshapeIn";    listAnim[4,1]  = "void";
		listAnim[5,0]  = "void";            listAnim[5,1]  = "void";
		listAnim[6,0]  = "ExtendedToLeft";  listAnim[6,1]  = "void";
		listAnim[7,0]  = "ExtendedToRight"; listAnim[7,1]  = "void";
		listAnim[8,0]  = "NotExtendedToLeft"; listAnim[8,1]  = "blendshapeIn";
		listAnim[9,0]  = "NotExtendedToLeft"; listAnim[9,1]  = "void";
		listAnim[10,0] = "void";            listAnim[10,1] = "void";
		listAnim[11,0] = "NotExtendedToLeft"; listAnim[11,1] = "ExtendedToRight";
		listAnim[12,0] = "NotExtendedToRight";listAnim[12,1] = "blendshapeIn";
		listAnim[13,0] = "NotExtendedToRight";listAnim[13,1] = "void";
		listAnim[14,0] = "NotExtendedToRight";listAnim[14,1] = "ExtendedToLeft";
		listAnim[15,0] = "void";            listAnim[15,1] = "void";
	}

	void Update()
	{
		changeAnim = false;

		if(blendshaping)
		{
			// Runs before the lock check, so a sweep started by disableTrap still finishes while
			// the vine is locked.
			handleBlendshape();
		}

		if(!lockLiane)
		{
			
			if(gravVector != GameObject.FindWithTag ("Player").GetComponent<gravityController>().gravVec)
			{
				lastVector = gravVector;
				gravVector = GameObject.FindWithTag ("Player").GetComponent<gravityController>().gravVec;
				changeAnim = true;
			}

			if(changeAnim)
			{

				onIdle = false;
				handleAnim(vectorToGrav(lastVector),vectorToGrav(gravVector),vectorToGrav(transform.up));

			}
			else if(!onIdle)
			{

				onIdle = true;
				int grav = vectorToGrav(gravVector);
				int liane= vectorToGrav(transform.up);

				// -1 means a vector matched no case in vectorToGrav; onIdle is already set, so
				// idle is not retried until the next gravity change.
				if(grav == -1 || liane == -1)
				{
					return;
				}
				handleIdle(grav,liane);
			}
		}
	}

	public void activateTrap()
	{

		lockLiane = false;
		overridePrevState = true;
		overrideNextState = false;
		lianeActivated = true;

		tabScripts = GetComponentsInChildren<deathScript>();
		foreach (deathScript script in tabScripts)
		{
			script.enabled = true;
		}

		compo= GetComponentsInChildren<BoxCollider>();
		foreach (BoxCollider s in compo)				
		{
			s.enabled = true; // collider 
		}
	}

	public void disableTrap()
	{
		if(lianeActivated)
		{
			lockLiane = true;
			overrideNextState = true;
			overridePrevState = false;
			lianeActivated = false;

			tabScripts = GetComponentsInChildren<deathScript>();
			foreach (deathScript script in tabScripts)
			{
				script.enabled = false;
			}
			
			compo= GetComponentsInChildren<BoxCollider>();
			foreach (BoxCollider s in compo)				
			{
				s.enabled = false; // collider 
			}
		
			// The second argument is unused because overrideNextState forces nextState to 0;
			// prevState comes from the vine's up code against the current gravity.
			handleAnim(vectorToGrav(gravVector),vectorToGrav(transform.up),vectorToGrav(transform.up));

			// Re-reads the player's gravity into gravVector and refills both tables, so Update's
			// next comparison starts from the gravity at the moment of disabling.
			Start();
		}
	}

	/// <summary>
	/// x within ±0.001 with negative y gives 0, with positive y gives 1; otherwise negative x gives
	/// 3 and positive x gives 2. For example (0,-1,0) gives 0, (1,0,0) gives 2 and the zero vector
	/// gives -1.
	/// </summary>
	private int vectorToGrav(Vector3 vectorGrav)
	{
		float threshold = 0.001f;

		if( vectorGrav.x > (0-threshold) && vectorGrav.x < (0+threshold) && vectorGrav.y < 0)
		{
			return 0;
		}
		else if( vectorGrav.x > (0-threshold) && vectorGrav.x < (0+threshold) && vectorGrav.y > 0)
		{
			return 1;
		}
		else if( vectorGrav.x < 0 && ( vectorGrav.y > (0-threshold) || vectorGrav.y < (0+threshold) ) )
		{
			return 3;
		}	
		else if( vectorGrav.x > 0 && ( vectorGrav.y > (0-threshold) || vectorGrav.y < (0+threshold) ) )
		{
			return 2;
		}

		return -1;
	}

	private string returnRightAnimIdle(int grav, int lianeUp)
	{
		return listAnimIdle[(grav*4)+lianeUp];
	}

	/// <summary>
	/// A "Retract" entry is not a clip: it starts a 0→100 blendshape sweep instead and leaves any
	/// idle clip playing.
	/// </summary>
	private void handleIdle(int grav, int lianeUp)
	{
		string animName = returnRightAnimIdle(grav,lianeUp);

		if(animName == "Retract")
		{
			startTime = Time.time;
			startPos = 0;
			endPos = 100;
			multi = 1;
			blendshaping = true;
		}
		else
		{
			if(lastAnimIdle != string.Empty)
			{
				animation.Stop(lastAnimIdle);
			}

			// Queued three times at speeds 1.8, 1.3 and 1.0, the last copy looping, so the idle
			// slows into its steady loop after any clip already playing.
			AnimationState localAnim  = anim.PlayQueued(animName);
			localAnim.speed = 1.8f;
			localAnim = anim.PlayQueued(animName);
			localAnim.speed = 1.3f;
			localAnim = anim.PlayQueued(animName);
			localAnim.speed = 1.0f;
			localAnim.wrapMode = WrapMode.Loop;
			
			lastAnimIdle = animName;			
		}
	}
	

	private string returnRightAnim(int grav, int lianeUp, int step)
	{
		if(step==0 || step==1)
			return listAnim[(grav*4)+lianeUp,step];
		else
			return "void";
	}

	private void handleAnim(int prevGrav, int currGrav, int lianeUp)
	{
		int prevState = 0; 

		if(overridePrevState)
		{
			prevState = 0;
			overridePrevState = false;
		}
		else
		{
			 prevState= stateLiane(lianeUp,prevGrav);
		}

		int nextState;

		if(overrideNextState)
		{
			nextState = 0;
		}
		else
		{
			nextState = stateLiane(lianeUp,currGrav);
		}

		string anim1 = returnRightAnim(prevState,nextState,0);
		string anim2 = returnRightAnim(prevState,nextState,1);

		Debug.Log("Premiere anim : "+anim1+" / Deuxieme anim : "+anim2);

		AnimationState aS1 = null;
		AnimationState aS2 = null;

		// The collider switch comes before the "void" check, so it applies even when the row plays
		// nothing.
		if(nextState == 0)//Extended => desactiver le collider
		{
			compo= GetComponentsInChildren<BoxCollider>();
			foreach (BoxCollider s in compo)				
			{
				s.enabled = false; // collider 
			}
		}
		else //Retractee => activer le collider
		{
			compo= GetComponentsInChildren<BoxCollider>();
			foreach (BoxCollider s in compo)				
			{
				s.enabled = true; // collider 
			}
		}

		//Premiere animation
		if(anim1 == "void")
		{
			// Each row whose first entry is "void" also has "void" second, so returning here skips
			// nothing.
			return;
		}

		if(anim1.IndexOf("blendshape")!= -1)
		{
			startTime = Time.time;
			if(anim1.IndexOf("In")!= -1)
			{
				startPos = 0;
				endPos = 100;
				multi = 1;
				blendshaping = true;
			}
			else if(anim1.IndexOf("Out")!= -1)
			{
				startPos = 100;
				endPos = 0;
				multi = 1;
				blendshaping = true;
			}
			else if(anim1.IndexOf("Fast")!= -1)
			{
				startPos = 100;
				endPos = 0;
				multi = 2;
				blendshaping = true;
			}
		}
		else
		{
			if(lastAnimIdle != string.Empty)
			{
				animation.Stop(lastAnimIdle);
				lastAnimIdle = string.Empty;
			}

			if(anim1.IndexOf("Not")!= -1) //Inverser la lecture
			{
				// A name starting with "Not" plays the clip named by the rest backwards, e.g.
				// "NotExtendedToLeft" plays "ExtendedToLeft" at speed -2.5 from 0.01 s before its
				// end.
				aS1 = anim.PlayQueued( (anim1.Substring(3)) );
				aS1.speed = -2.5f;
				aS1.time = aS1.length - 0.01f;
			}
			else
			{
				aS1 = anim.PlayQueued(anim1);
				aS1.speed = 2.5f;
			}
		}

		//Deuxieme animation
		if(anim2 == "void")
		{
			return;
		}

		if(anim2.StartsWith("blendshape"))
		{
			startTime = Time.time;
			if(anim2.EndsWith("In"))
			{
				startPos = 0;
				endPos = 100;
				multi = 1;
				blendshaping = true;
			}
			else if(anim2.EndsWith("Out"))
			{
				startPos = 100;
				endPos = 0;
				multi = 1;
				blendshaping = true;
			}
			else if(anim2.EndsWith("Fast"))
			{
				startPos = 100;
				endPos = 0;
				multi = 2;
				blendshaping = true;
			}
		}
		else if(anim2.IndexOf("Not")!= -1) //Inverser la lecture
		{
			aS2 = anim.CrossFadeQueued((anim2.Substring(3)),0.36f);
			aS2.speed = -2.5f;
			aS2.time = aS2.length - 0.01f;
		}
		else
		{
			 aS2 = anim.CrossFadeQueued(anim2,0.36f);
			 aS2.speed = 2.5f;
		}
	}
	
	/// <summary>
	/// Progress is elapsed time × multi × speedBlendshape / 100, clamped to 0–1 by Mathf.Lerp, and
	/// sets blend shape 0 on every child renderer. Example: 0.5 s at multi 1 and speed 100 gives
	/// weight 50 on a 0→100 sweep.
	/// </summary>
	private void handleBlendshape()
	{
		float echelle = ((Time.time - startTime)*multi)*speedBlendshape;
		float lerpParameter= echelle/100;
		float val = getBlendshapeValue();

		compo= GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach (SkinnedMeshRenderer s in compo)				
		{
			s.SetBlendShapeWeight(0,Mathf.Lerp(startPos, endPos, lerpParameter));
			
			// val is read before this frame's write, so the sweep ends on the frame after the
			// clamped weight lands exactly on endPos.
			if(val == endPos && val != -1)
			{
				blendshaping = false;
			}
		}
	}

	private float getBlendshapeValue()
	{
		compo= GetComponentsInChildren(typeof(SkinnedMeshRenderer));
		
		foreach (SkinnedMeshRenderer comp in compo)				
		{
			return comp.GetBlendShapeWeight(0);
		}
		return -1;
	}
	
	//Renvoie l'état de la liane dans laquelle on est, suivant la gravité associée
	private int stateLiane(int caseLiane, int grav) 
	{
		// Equal codes give 1; otherwise opposite directions (0 and 1, or 2 and 3) give 0,
		// perpendicular ones give 2 or 3, and a gravity code outside 0–3 falls to 0.
		if(caseLiane == grav) 
		{
			return 1;//'Retracted';
		}

		switch(grav) 
		{
			case 0 :
				if(caseLiane == 1)
					return 0;//'Extended';
				else if(caseLiane == 2)
					return 3;//'NotExtendedToRight';
				else
					return 2;//'NotExtendedToLeft';

			case 1 :
				if(caseLiane == 0)
					return 0;//'Extended';
				else if(caseLiane == 2)
					return 2;//'NotExtendedToLeft';
				else 
					return 3;//'NotExtendedToRight';

			case 2 :
				if(caseLiane == 0)
					return 2;//'NotExtendedToLeft';
				else if(caseLiane == 1)
					return 3;//'NotExtendedToRight';
				else
					return 0;//'Extended';

			case 3 :
				if(caseLiane == 0)
					return 3;//'NotExtendedToRight';
				else if(caseLiane == 1)
					return 2;//'NotExtendedToLeft';
				else 
					return 0;//'Extended';
			default :
				return 0;//'Extended';
		}
	}
}
