/*
 * Only makes sure a PlayerManager is on the same object; both methods are empty.
 */
using UnityEngine;

[RequireComponent (typeof (PlayerManager))]
public class Plane_Player : MonoBehaviour
{
	void Start ()
	{	
	}
	
	void Update () 
	{
	}
}
