/*
 * A Unity component that does nothing: its only method, Main, is empty.
 */
using System;
using UnityEngine;

[Serializable]
public class guiTextScript : MonoBehaviour
{
	public void Main()
	{
	}
}
