/*
 * Applies TextureMask to every mask piece won on finished levels, meaning each i below LastLevel
 * whose Mask preference is 1. It is applied on both the mask_part and mask_selection_part objects.
 */
using UnityEngine;

public class MaskTextures : MonoBehaviour {
		
	
	public Texture TextureMask;
	
	// Use this for initialization
	void Start () {
		
		
		int lastlevel =1;
		if(PlayerPrefs.HasKey ("LastLevel"))
			lastlevel=PlayerPrefs.GetInt("LastLevel");
		for(int i=1; i<lastlevel; i++)		
		{
			if(PlayerPrefs.GetInt("Mask"+i)==1)
			{
				Transform tm = GameObject.Find ("mask_part_0"+i).transform;
				// Piece 1 takes the texture in its first material, and every other piece takes it
				// in its second.
				if(i==1)
				{
					tm.GetComponentInChildren<MeshRenderer>().materials[0].mainTexture=TextureMask;
				}
				else
				{
					tm.GetComponentInChildren<MeshRenderer>().materials[1].mainTexture=TextureMask;
				}
				
				tm = GameObject.Find ("mask_selection_part_0"+i).transform;
				if(i==1)
				{
					tm.GetComponentInChildren<MeshRenderer>().materials[0].mainTexture=TextureMask;
				}
				else
				{
					tm.GetComponentInChildren<MeshRenderer>().materials[1].mainTexture=TextureMask;
				}
			}
		}
		
	}
}
