/*
 * When the object's collider is clicked, Unity replaces the current scene with the one named "Mode
 * 1".
 */
using System;
using UnityEngine;

[Serializable]
public class mode1 : MonoBehaviour {

	public void Start () {

	}
	

	public void OnMouseDown()
	{
		Application.LoadLevel("Mode 1");
	}

	public void Main()
	{
	}
}
