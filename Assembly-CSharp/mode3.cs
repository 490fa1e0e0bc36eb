/*
 * When the object's collider is clicked, Unity replaces the current scene with the one named "Mode
 * 3".
 */
using System;
using UnityEngine;

[Serializable]
public class mode3 : MonoBehaviour {

	public void Start () {

	}
	
	public void OnMouseDown()
	{
		Application.LoadLevel("Mode 3");
	}

	public void Main()
	{
	}
}
