/*
 * Draws a green debug line from this object to its parent every frame, including in edit mode, so
 * it needs a parent.
 */
using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class Button2DVector : MonoBehaviour {
	public Button2DVector()
	{
		
	}
	public void Main()
	{
		
	}
	public void Start () {
	}
	
	// Update is called once per frame
	public void Update () {
		Debug.DrawLine(transform.position, transform.parent.position, Color.green);
	}
}
