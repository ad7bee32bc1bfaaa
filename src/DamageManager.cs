using UnityEngine;

/// <summary>
/// Hit points of the older kit's planes. At zero every FlightOnDead on the object is told who the
/// killer was, then the object is destroyed.
/// </summary>
public class DamageManager : MonoBehaviour
{
	public int HP = 100;

	public void ApplyDamage(int damage, GameObject killer)
	{
		// Already dead and waiting for the destroy: a second hit changes nothing.
		if (HP <= 0) return;
		HP -= damage;
		if (HP <= 0)
		{
			foreach (FlightOnDead onDead in GetComponents<FlightOnDead>())
			{
				onDead.OnDead(killer);
			}
			Destroy(gameObject);
		}
	}
}
