/*
 * Builds each route's ordered waypoint list from its numerically named children and adds every
 * route to a static list. FindNearestRoute searches that list, and FindNearestWaypoint searches a
 * single route. Each route adds itself in Awake and removes itself in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class PatrolRoute : MonoBehaviour 
{
	public enum Types { Path, Restart, PingPong, OneShot }
	public enum Sequence { Normal, Random }

	public List<Transform> waypoints;
	public Types patrolType;
	public Sequence patrolSequence;
	public static List<PatrolRoute> routes;

	/// <summary>
	/// The route's own waypoints, as MotionControls steps through them.
	/// </summary>
	public Transform[] patrolPoints
	{
		get { return waypoints.ToArray(); }
	}
	
	/// <summary>
	/// Each pass picks the child with the smallest numeric name above the last one picked, so
	/// children named 3, 1 and 10 come out as 1, 3, 10. A name that is not an integer makes
	/// int.Parse throw. Duplicate numbers are taken once, and numbers of zero or less are never
	/// picked because lastIndex starts at 0.
	/// </summary>
	protected void AssembleRoute()
	{
		waypoints = new List<Transform>();
		
		int lastIndex = 0;
		for(int i = 0; i < transform.childCount; i ++)
		{
			int mindex = int.MaxValue; 
			Transform mtrf = null;
			
			//looking for smallest numder (but this number should be higher then last)
			foreach(Transform child in transform)
			{
				int cindex = int.Parse(child.name);
				
				if(cindex < mindex && cindex > lastIndex)
				{
					mindex = cindex;
					mtrf = child;
				}
			}
			
			if(mtrf != null)
			{
				if(mtrf.renderer != null)
				{
					// Renderers of picked waypoints are hidden.
					mtrf.renderer.enabled = false;
				}
				
				waypoints.Add(mtrf);
				lastIndex = mindex;
			}
		}
	}
	
	private void Awake()
	{
		if(routes == null)
		{
			routes = new List<PatrolRoute>();
		}
		
		routes.Add(this);
		
		waypoints = new List<Transform>();
		AssembleRoute();
	}
	
	public static PatrolRoute FindNearestRoute(Transform trf, out int waypointIndex)
	{
		if(routes != null)
		{		
			float distance = float.MaxValue;
			PatrolRoute result = null;
			int foundWaypointIndex = -1;
			
			foreach(PatrolRoute route in routes)
			{
				for(int i = 0; i < route.waypoints.Count; i ++)
				{
					// The score is squared distance times (1 − facing dot), so at distance 10 a
					// point dead ahead scores 0, one at 90° scores 100 and one behind scores 200,
					// which favours points in front.
					float angle = Vector3.Dot(trf.forward, (route.waypoints[i].position - trf.position).normalized);
					float useDistance = (route.waypoints[i].position - trf.position).sqrMagnitude *  (1 - angle);
					
					if(useDistance < distance)
					{
						distance = useDistance;
						result = route;
						foundWaypointIndex = i;
					}
				}
			}
			
			// If every route is empty, the result is null with an index of −1.
			waypointIndex = foundWaypointIndex;
			
			return result;
		}
		else
		{
			waypointIndex = 0;
			return null;
		}
	}
	
	public int FindNearestWaypoint(Vector3 position)
	{
		float mindistance = float.MaxValue;
		int resultIndex = -1;
		
		for(int i = 0; i <  waypoints.Count; i ++)
		{
			float distance = (waypoints[i].position - position).sqrMagnitude;
			
			if(distance < mindistance)
			{
				mindistance = distance;
				resultIndex = i;
			}
		}
		
		// Returns −1 when the route has no waypoints.
		return resultIndex;
	}
	
	
	
	private void OnDestroy()
	{
		routes.Remove(this);
	}
}
