using UnityEngine;

/// <summary>
/// Adding this component also adds an AIController.
/// </summary>
[RequireComponent (typeof (AIController))]
public class Plane_AI : MonoBehaviour
{
	void Start ()
	{	
	}
}
