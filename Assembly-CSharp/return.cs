/*
 * When the object's collider is clicked, Unity loads the "choiceMode" scene in place of the
 * current one.
 */
using System;
using UnityEngine;

[Serializable]
public class @return : MonoBehaviour {

	public void Start () {

	}
	

	public void OnMouseDown()
	{
		Application.LoadLevel("choiceMode");
	}

	public void Main()
	{
	}
}
