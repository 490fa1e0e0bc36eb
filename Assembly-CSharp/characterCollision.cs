/*
 * Casts twenty line segments from the character against colliders on the Ground layer. Each hit is
 * recorded as 1 in one of five four-slot arrays, which are then passed to the characterController
 * on the same object. When the hits show the character pressed from opposite sides, the current
 * scene is reloaded. Awake must run before Check, because Check dereferences the child transforms
 * that Awake looks up under Checks. Start turns off physics contacts between the Ground and Cloth
 * layers.
 */
using UnityEngine;

public class characterCollision : MonoBehaviour
{	
	//Checkers
	Transform LL1Check;
	/// <summary>
	/// Probe end points. Each segment starts at the character's position raised 0, 0.5, 1 or 1.5
	/// units along its own up axis and ends at one of these transforms.
	/// </summary>
	Transform LL2Check;
	Transform LL3Check;
	Transform LL4Check;
	
	Transform L1Check;
	Transform L2Check;
	Transform L3Check;
	Transform L4Check;
	
	Transform P1Check;
	Transform P2Check;
	Transform P3Check;
	Transform P4Check;
	
	Transform R1Check;
	Transform R2Check;
	Transform R3Check;
	Transform R4Check;
	
	Transform RR1Check;
	Transform RR2Check;
	Transform RR3Check;
	Transform RR4Check;
	
	/// <summary>
	/// Flags indexed by probe number minus one, 1 for a hit and 0 for none. Check reuses these same
	/// array instances on every call.
	/// </summary>
	int[] CheckLL = new int[4];
	int[] CheckL = new int[4];
	int[] CheckP = new int[4];
	int[] CheckR = new int[4];
	int[] CheckRR = new int[4];

	void Awake()
	{
		// Each path looks for a child named Checks and then its named child. A missing object
		// leaves the field null, which Check does not guard against.
		LL1Check = transform.Find("Checks/LL1Check");
		LL2Check = transform.Find("Checks/LL2Check");
		LL3Check = transform.Find("Checks/LL3Check");
		LL4Check = transform.Find("Checks/LL4Check");
		
		L1Check = transform.Find("Checks/L1Check");
		L2Check = transform.Find("Checks/L2Check");
		L3Check = transform.Find("Checks/L3Check");
		L4Check = transform.Find("Checks/L4Check");
		
		P1Check = transform.Find("Checks/P1Check");
		P2Check = transform.Find("Checks/P2Check");
		P3Check = transform.Find("Checks/P3Check");
		P4Check = transform.Find("Checks/P4Check");
		
		R1Check = transform.Find("Checks/R1Check");
		R2Check = transform.Find("Checks/R2Check");
		R3Check = transform.Find("Checks/R3Check");
		R4Check = transform.Find("Checks/R4Check");
		
		RR1Check = transform.Find("Checks/RR1Check");
		RR2Check = transform.Find("Checks/RR2Check");
		RR3Check = transform.Find("Checks/RR3Check");
		RR4Check = transform.Find("Checks/RR4Check");
	}

    void Start()
	{
		// This setting is global, so it affects every object on these two layers, not only this
		// character.
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Ground"), LayerMask.NameToLayer("Cloth"));
    }

	public void Check()
	{
		// Clearing first means a probe that misses this call cannot keep a hit from an earlier
		// call.
		for (int i = 0; i < 4; i++) {
			CheckLL [i] = 0;
			CheckL [i] = 0;
			CheckP [i] = 0;
			CheckR [i] = 0;
			CheckRR [i] = 0;
		}

		RaycastHit theHit;
		bool test;

		// Shifting 1 by the layer index builds a mask that keeps every probe to the Ground layer
		// alone.
		int layerWall = LayerMask.NameToLayer("Ground");
		
		test = Physics.Linecast(transform.position, LL1Check.position, out theHit, 1 << layerWall);
		
		// Linecast reports the first Ground collider crossing the segment, and the extra test also
		// requires that collider to be enabled. The red line goes to the hit object's origin, not
		// to the hit point, and the green line shows the whole probe; both are debug drawing only.
		if(test && theHit.collider.enabled){
			
			CheckLL[0] = 1;
			Debug.DrawLine (transform.position, theHit.collider.gameObject.transform.position,Color.red);
			Debug.DrawLine (transform.position, LL1Check.position,Color.green);
		}

		// In each group, probe 2 starts 1.5 units up, probe 3 starts 0.5 up, and probes 1 and 4
		// start at the feet, except as noted for L, P and R.
		test = Physics.Linecast(transform.position + 1.5f*transform.up, LL2Check.position, out theHit, 1 << layerWall);
		
		if(test && theHit.collider.enabled){
			
			CheckLL[1] = 1;
			
			Debug.DrawLine (transform.position + 1.5f*transform.up, theHit.collider.gameObject.transform.position,Color.red);
			Debug.DrawLine (transform.position + 1.5f*transform.up, LL2Check.position,Color.green);
		}
		
		
		
		test = Physics.Linecast(transform.position + 0.5f*transform.up, LL3Check.position, out theHit, 1 << layerWall);
		
		if(test && theHit.collider.enabled){
			
			CheckLL[2] = 1;
			Debug.DrawLine (transform.position + 0.5f*transform.up, theHit.collider.gameObject.transform.position,Color.red);
			Debug.DrawLine (transform.position + 0.5f*transform.up, LL3Check.position,Color.green);
		}
		
		
		
		test = Physics.Linecast(transform.position , LL4Check.position, out theHit, 1 << layerWall);
		
		if(test && theHit.collider.enabled){
			
			CheckLL[3] = 1;
			Debug.DrawLine (transform.position , theHit.collider.gameObject.transform.position,Color.red);
			Debug.DrawLine (transform.position , LL4Check.position,Color.green);
		}

		test = Physics.Linecast(transform.position , L1Check.position, out theHit, 1 << layerWall);
		
		if(test && theHit.collider.enabled){
			
			CheckL[0] = 1;
			Debug.DrawLine (transform.position , theHit.collider.gameObject.transform.position,Color.red);
			Debug.DrawLine (transform.position , L1Check.position,Color.green);
		}
		
		
		
		test = Physics.Linecast(transform.position + 1.5f*transform.up, L2Check.position, out theHit, 1 << layerWall);
		
		if(test && theHit.collider.enabled){
			
			CheckL[1] = 1;
			Debug.DrawLine (transform.position + 1.5f*transform.up, theHit.collider.gameObject.transform.position,Color.red);
			Debug.DrawLine (transform.position + 1.5f*transform.up, L2Check.position,Color.green);
		}
		
		
		
		test = Physics.Linecast(transform.position + 0.5f*transform.up, L3Check.position, out theHit, 1 << layerWall);
		
		// L3 and R3 are the only probes that skip Spike-tagged colliders. Because Linecast returns
		// only the first hit, a spike in front of a wall leaves this flag at 0.
		if(test && theHit.collider.enabled && theHit.collider.gameObject.tag != "Spike"){
			
			CheckL[2] = 1;
			Debug.DrawLine (transform.position + 0.5f*transform.up, theHit.collider.gameObject.transform.position,Color.red);
			Debug.DrawLine (transform.position + 0.5f*transform.up, L3Check.position,Color.green);
		}
		
		
		
		// L4 starts 0.5 units up, unlike LL4, which starts at the feet.
		test = Physics.Linecast(transform.position + 0.5f*transform.up, L4Check.position, out theHit, 1 << layerWall);
		
		if(test && theHit.collider.enabled){
			
			CheckL[3] = 1;
			Debug.DrawLine (transform.position + 0.5f*transform.up, theHit.collider.gameObject.transform.position,Color.red);
			Debug.DrawLine (transform.position + 0.5f*transform.up, L4Check.position,Color.green);
		}


		// P1 and P4 start one unit up, while P2 and P3 start at the feet.
		test = Physics.Linecast(transform.position + transform.up, P1Check.position, out theHit, 1 << layerWall);
		
		if(test && theHit.collider.enabled){
			
			CheckP[0] = 1;
			Debug.DrawLine (transform.position + transform.up, theHit.collider.gameObject.transform.position,Color.red);
			Debug.DrawLine (transform.position + transform.up, P1Check.position,Color.green);
		}
		
		
		
		test = Physics.Linecast(transform.position , P2Check.position, out theHit, 1 << layerWall);
		
		if(test && theHit.collider.enabled){
			
			CheckP[1] = 1;
			Debug.DrawLine (transform.position , theHit.collider.gameObject.transform.position,Color.red);
			Debug.DrawLine (transform.position , P2Check.position,Color.green);
		}
		
		
		
		test = Physics.Linecast(transform.position , P3Check.position, out theHit, 1 << layerWall);
		
		if(test && theHit.collider.enabled){
			
			CheckP[2] = 1;
			Debug.DrawLine (transform.position , theHit.collider.gameObject.transform.position,Color.red);
			Debug.DrawLine (transform.position , P3Check.position,Color.green);
		}
		
		
		
		test = Physics.Linecast(transform.position + transform.up, P4Check.position, out theHit, 1 << layerWall);
		
		if(test && theHit.collider.enabled){
			
			CheckP[3] = 1;
			Debug.DrawLine (transform.position + transform.up, theHit.collider.gameObject.transform.position,Color.red);
			Debug.DrawLine (transform.position + transform.up, P4Check.position,Color.green);
		}
		
		
		test = Physics.Linecast(transform.position , R1Check.position, out theHit, 1 << layerWall);
		
		if(test && theHit.collider.enabled){
			
			CheckR[0] = 1;
			Debug.DrawLine (transform.position , theHit.collider.gameObject.transform.position,Color.red);
			Debug.DrawLine (transform.position , R1Check.position,Color.green);
		}
		
		
		
		test = Physics.Linecast(transform.position + 1.5f*transform.up, R2Check.position, out theHit, 1 << layerWall);
		
		if(test && theHit.collider.enabled){
			
			CheckR[1] = 1;
			Debug.DrawLine (transform.position + 1.5f*transform.up, theHit.collider.gameObject.transform.position,Color.red);
			Debug.DrawLine (transform.position + 1.5f*transform.up, R2Check.position,Color.green);
		}
		
		
		
		test = Physics.Linecast(transform.position + 0.5f*transform.up, R3Check.position, out theHit, 1 << layerWall);
		
		if(test && theHit.collider.enabled && theHit.collider.gameObject.tag != "Spike"){
			
			CheckR[2] = 1;
			Debug.DrawLine (transform.position + 0.5f*transform.up, theHit.collider.gameObject.transform.position,Color.red);
			Debug.DrawLine (transform.position + 0.5f*transform.up, R3Check.position,Color.green);
		}
		
		
		
		// R4 starts 0.5 units up, matching L4.
		test = Physics.Linecast(transform.position + 0.5f*transform.up, R4Check.position, out theHit, 1 << layerWall);
		
		if(test && theHit.collider.enabled){
			
			CheckR[3] = 1;
			Debug.DrawLine (transform.position + 0.5f*transform.up, theHit.collider.gameObject.transform.position,Color.red);
			Debug.DrawLine (transform.position + 0.5f*transform.up, R4Check.position,Color.green);
		}


		test = Physics.Linecast(transform.position, RR1Check.position, out theHit, 1 << layerWall);
		
		if(test && theHit.collider.enabled){
			
			CheckRR[0] = 1;
			Debug.DrawLine (transform.position, theHit.collider.gameObject.transform.position,Color.red);
			Debug.DrawLine (transform.position, RR1Check.position,Color.green);
		}
		
		
		
		test = Physics.Linecast(transform.position + 1.5f*transform.up, RR2Check.position, out theHit, 1 << layerWall);
		
		if(test && theHit.collider.enabled){
			
			CheckRR[1] = 1;
			Debug.DrawLine (transform.position + 1.5f*transform.up, theHit.collider.gameObject.transform.position,Color.red);
			Debug.DrawLine (transform.position + 1.5f*transform.up, RR2Check.position,Color.green);
		}
		
		
		
		test = Physics.Linecast(transform.position + 0.5f*transform.up, RR3Check.position, out theHit, 1 << layerWall);
		
		if(test && theHit.collider.enabled){
			
			CheckRR[2] = 1;
			Debug.DrawLine (transform.position + 0.5f*transform.up, theHit.collider.gameObject.transform.position,Color.red);
			Debug.DrawLine (transform.position + 0.5f*transform.up, RR3Check.position,Color.green);
		}
		
		
		
		test = Physics.Linecast(transform.position , RR4Check.position, out theHit, 1 << layerWall);
		
		if(test && theHit.collider.enabled){
			
			CheckRR[3] = 1;
			Debug.DrawLine (transform.position , theHit.collider.gameObject.transform.position,Color.red);
			Debug.DrawLine (transform.position , RR4Check.position,Color.green);
		}


		//Send Raycast Results
		GetComponent<characterController>().CheckLL = CheckLL;
		// Arrays are reference types, so the controller holds these same instances and sees them
		// rewritten on the next Check.
		GetComponent<characterController>().CheckL = CheckL;
		GetComponent<characterController>().CheckP = CheckP;
		GetComponent<characterController>().CheckR = CheckR;
		GetComponent<characterController>().CheckRR = CheckRR;

		// Game over means both P1 and P4 hit, or one of L2 or L4 hits together with one of R2 or
		// R4. For example, L4 and R2 both hitting triggers it, but L2 alone does not.
		bool gameover =  CheckP[0]==1 && CheckP[3]==1;
		gameover |= (CheckL[1]==1 || CheckL[3]==1) && (CheckR[1]==1 || CheckR[3]==1);

		if(gameover){
			// Reloading by the loaded level index restarts the current scene from scratch.
			Application.LoadLevel(Application.loadedLevel);
		}
	}
}
