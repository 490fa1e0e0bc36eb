/*
 * Sets up the nine GRP_pnj0N groups from the saved LastLevel, which is 1 if unset. Groups below it
 * are retextured, the one equal to it is left alone, and those above it are hidden with their box
 * colliders disabled.
 */
using UnityEngine;

public class ClanTextures : MonoBehaviour {
		
	public Texture[] TabTexture=new Texture[20];
	
	// Use this for initialization
	void Start () {
				
		int lastlevel =1;
		if(PlayerPrefs.HasKey ("LastLevel"))
			lastlevel=PlayerPrefs.GetInt("LastLevel");
		for(int i=1; i<=9; i++)
		{
			Transform tm = transform.FindChild("GRP_pnj0"+i);
			if(i<lastlevel)
			{
				foreach(MeshRenderer mr in tm.GetComponentsInChildren<MeshRenderer>())
				{
					if(mr.name == "Body")
					{
						// TabTexture holds two slots per group. For example, i = 3 gives the Body
						// mesh index 4 and every other mesh index 5.
						mr.material.mainTexture=TabTexture[2*(i-1)];
					}
					else
					{
						mr.material.mainTexture=TabTexture[2*i-1];
					}
				}
			}
			else if (i>lastlevel)
			{
				foreach(MeshRenderer mr in tm.GetComponentsInChildren<MeshRenderer>())
				{
					mr.enabled=false;
				}
				foreach(BoxCollider box in tm.GetComponentsInChildren<BoxCollider>())
				{
					box.enabled=false;
				}
				
			}
				
			
		}
		
	}
}
