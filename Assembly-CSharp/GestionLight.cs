/*
 * Animates mood changes. ChangeBG fades in the background for the new state and records the
 * current and target colours of the first three lights under the "Lights" object. Update then
 * blends both over about one second of game time. The two blends run independently, each with its
 * own flag and timer.
 */
using UnityEngine;

public class GestionLight : MonoBehaviour {

	public Color ColorAnger1;
	public Color ColorAnger2;
	public Color ColorAnger3;
	
	public Color ColorJoy1;
	public Color ColorJoy2;
	public Color ColorJoy3;
	
	/// <summary>
	/// Start colours taken from the lights when ChangeBG is called.
	/// </summary>
	Vector3 Color1;
	Vector3 Color2;
	Vector3 Color3;
	
	/// <summary>
	/// Target colours copied from the Joy or Anger inspector colours. For any other state the
	/// previous targets stay.
	/// </summary>
	Vector3 ColorCible1;
	Vector3 ColorCible2;
	Vector3 ColorCible3;

	GameObject BackGround;

	Light[] ListLight;

	bool ChangeColor = false;
	bool ChangeBackGround = false;

	float time =0;
	float time2 =0;

	/// <summary>
	/// Only Neutral→Joy, Neutral→Anger, Joy→Anger and Anger→Joy start a background fade. Any other
	/// pair still starts the light blend.
	/// </summary>
	public void ChangeBG(string StateGod, string oldStateGod){

		cameraController BG = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<cameraController> ();

		// All three offsets are reset first, so only the incoming background keeps the 44.99 value
		// set below.
		BG.OffsetBGJoy = 45;
		BG.OffsetBGAng = 45;
		BG.OffsetBGNtr = 45;

		if(oldStateGod == "Neutral")
		{
			if(StateGod == "Joy")
			{
				ChangeBackGround = true;
				time2 = 0;
				GameObject.Find("BG_Ang").renderer.enabled = false;
				BackGround = GameObject.Find("BG_Joy");
				BackGround.renderer.enabled = true;
				BG.OffsetBGJoy = 44.99f;
				// The background starts fully transparent, and Update raises its alpha from 0 to
				// 1.
				BackGround.renderer.material.color = new Color(1,1,1,0);
			}
			else if(StateGod == "Anger")
			{
				ChangeBackGround = true;
				time2 = 0;
				GameObject.Find("BG_Joy").renderer.enabled = false;
				BackGround = GameObject.Find("BG_Ang");
				BackGround.renderer.enabled = true;
				BG.OffsetBGAng = 44.99f;
				BackGround.renderer.material.color = new Color(1,1,1,0);
			}
			


		}
		else if(oldStateGod == "Joy")
		{
			if(StateGod == "Anger")
			{
				ChangeBackGround = true;
				time2 = 0;
				GameObject.Find("BG_Ntr").renderer.enabled = false;
				BackGround = GameObject.Find("BG_Ang");
				BackGround.renderer.enabled = true;
				BG.OffsetBGAng = 44.99f;
				BackGround.renderer.material.color = new Color(1,1,1,0);
			}

		}
		else if(oldStateGod == "Anger" && StateGod == "Joy")
		{
			ChangeBackGround = true;
			time2 = 0;
			GameObject.Find("BG_Ntr").renderer.enabled = false;
			BackGround = GameObject.Find("BG_Joy");
			BackGround.renderer.enabled = true;
			BG.OffsetBGJoy = 44.99f;
			BackGround.renderer.material.color = new Color(1,1,1,0);
		}
		// An empty light list skips the colour blend. Otherwise the code reads indexes 0 to 2, so
		// at least three lights are needed.
		if(ListLight.Length==0) return;
		ChangeColor = true;
		time = 0;


		Color1 = new Vector3(ListLight[0].color.r, ListLight[0].color.g, ListLight[0].color.b);
		Color2 = new Vector3(ListLight[1].color.r, ListLight[1].color.g, ListLight[1].color.b);
		Color3 = new Vector3(ListLight[2].color.r, ListLight[2].color.g, ListLight[2].color.b);
		
		if(StateGod == "Joy")
		{
			ColorCible1 = new Vector3(ColorJoy1.r, ColorJoy1.g, ColorJoy1.b);
			ColorCible2 = new Vector3(ColorJoy2.r, ColorJoy2.g, ColorJoy2.b);
			ColorCible3 = new Vector3(ColorJoy3.r, ColorJoy3.g, ColorJoy3.b);
		}
		else if(StateGod == "Anger")
		{

			ColorCible1 = new Vector3(ColorAnger1.r, ColorAnger1.g, ColorAnger1.b);
			ColorCible2 = new Vector3(ColorAnger2.r, ColorAnger2.g, ColorAnger2.b);
			ColorCible3 = new Vector3(ColorAnger3.r, ColorAnger3.g, ColorAnger3.b);
		}



	}

	// Use this for initialization
	void Start () {
		// Includes lights on every child, at any depth, of the object named "Lights".
		ListLight = GameObject.Find("Lights").GetComponentsInChildren<Light>();
	}
	
	// Update is called once per frame
	void Update () {
		// At 60 fps, time rises by about 0.0167 per frame, so the blend takes about 60 frames.
		if(ChangeColor && time <= 1)
		{
			Vector3 Interpolation = Vector3.Lerp(Color1,ColorCible1,time);
			ListLight[0].color = new Color(Interpolation.x, Interpolation.y, Interpolation.z);
			
			Interpolation = Vector3.Lerp(Color2,ColorCible2,time);
			ListLight[1].color = new Color(Interpolation.x, Interpolation.y, Interpolation.z);
			
			Interpolation = Vector3.Lerp(Color3,ColorCible3,time);
			ListLight[2].color = new Color(Interpolation.x, Interpolation.y, Interpolation.z);

			time += Time.deltaTime;
		}
		else if(time > 1 )
		{
			time = 0;
			ChangeColor = false;
		}

		if(ChangeBackGround && time2 <= 1)
		{
			BackGround.renderer.material.color = new Color(1,1,1,time2);
			time2 += Time.deltaTime;
		}
		else if(time2 > 1 )
		{
			// Alpha is set to exactly 1 at the end, because the last step in the loop can stop
			// just below 1.
			BackGround.renderer.material.color = new Color(1,1,1,1);
			time2 = 0;
			ChangeBackGround = false;
		}
	}
}
