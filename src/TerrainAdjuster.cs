/*
 * Sets the assigned terrain's detail draw distance to 2000 every frame.
 */
using UnityEngine;

public class TerrainAdjuster : MonoBehaviour {
	
	public Terrain terrain;
	
	void Start () {
	
	}
	
	void LateUpdate () {
		terrain.detailObjectDistance = 2000f;
	}
}
