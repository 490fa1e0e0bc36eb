/*
 * When the object's collider is clicked, Unity replaces the current scene with the one named "Mode
 * 2".
 */
using System;
using UnityEngine;

[Serializable]
public class mode2 : MonoBehaviour {

	public void Start () {

	}
	

	public void OnMouseDown()
	{
		Application.LoadLevel("Mode 2");
	}

	public void Main()
	{
	}
}
