/*
 * Keeps the game's teams, each matched to a tag, plus a static instance reference for the static
 * lookups. Awake turns enemy tags into Team references. AddToTeam and RemoveFromTeam keep each
 * team's member list, which turret targeting scans.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeamManager : MonoBehaviour {
	
	[System.Serializable]
	public class Team {
		public string tagName;
		public string[] enemyTags;
		[HideInInspector]
		[System.NonSerialized]
		public Team[] enemyTeams;
		public Color teamColor;
		public int enemyCount;
		public List<Transform> teamObjects;
		public float radarDistMult = 1f;
		
		/// <summary>
		/// Compares references in enemyTeams, so this works only after Awake has filled that array.
		/// </summary>
		public bool IsEnemy (Team enemyTeam) {
			for (int i=0; i<enemyTeams.Length; i++) {
				if (enemyTeams[i] == enemyTeam) return true;
			}
			return false;
		}
	}
	public List<Team> teams;
	
	public static TeamManager teamManager;
	
	void Awake () {
		teamManager = this;
		
		// Turns enemy tag names into Team references once. IsEnemy and turret targeting read
		// enemyTeams, and a tag with no matching team is left out.
		foreach (Team team in teams) {
			team.enemyTeams = new Team[team.enemyTags.Length];
			for (int i=0; i<team.enemyTags.Length; i++) {
				team.enemyTeams[i] = GetMyTeam(team.enemyTags[i]);
			}
			team.enemyTeams = System.Array.FindAll(team.enemyTeams, enemy => enemy != null);
		}
	}
	
	public static Team GetMyTeam (string tag) {
		if (tag != "untagged") {
			foreach (Team curTeam in teamManager.teams) {
				if (curTeam.tagName == tag) {
					return curTeam;
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// Creates the member list on first use, and returns the joined team or null when no tagName
	/// matches.
	/// </summary>
	public static Team AddToTeam (Transform teamObject) {
		if (teamObject.tag != "untagged") {
			foreach (Team curTeam in teamManager.teams) {
				if (curTeam.tagName == teamObject.tag) {
					if (curTeam.teamObjects == null) {
						curTeam.teamObjects = new List<Transform>();
					}
					curTeam.teamObjects.Add(teamObject);
					return curTeam;
				}
			}
		}
		return null;
	}
	
	public static void RemoveFromTeam (Transform teamObject) {
		foreach (Team curTeam in teamManager.teams) {
			// The tag must still match the one used when joining; otherwise another team's list is
			// searched and the object stays listed.
			if (curTeam.tagName == teamObject.tag) {
				curTeam.teamObjects.Remove(teamObject);
				break;
			}
		}
	}
}
