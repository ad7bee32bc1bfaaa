using UnityEngine;

/// <summary>
/// Adding this component also adds a CustomAIController.
/// </summary>
[RequireComponent (typeof (CustomAIController))]
public class Plane_AI : MonoBehaviour
{
	void Start ()
	{	
	}
}
