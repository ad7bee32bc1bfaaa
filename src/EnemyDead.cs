/*
 * Adds ScoreAdd to the GameManager score only when the killer has a PlayerManager, then runs the
 * base death handling.
 */
using UnityEngine;

public class EnemyDead : FlightOnDead {

    public int ScoreAdd = 250;

	void Start () {
	
	}

    public override void OnDead(GameObject killer)
    {
        if (killer != null && killer.GetComponent<PlayerManager>() != null)
        {
            GameManager gm = FindObjectOfType<GameManager>();
            gm.AddScore(ScoreAdd);
        }
        base.OnDead(killer);
    }
}
