using UnityEngine;

/// <summary>
/// The older kit's launcher: Shoot spawns its WeaponBase prefab at this transform, no faster than
/// FireRate, with Owner set to the shooter.
/// </summary>
public class WeaponLauncher : MonoBehaviour
{
	public WeaponBase Missile;
	public float FireRate = 0.1f;

	protected float nextFireTime;

	public void Shoot(GameObject owner)
	{
		if (Time.time >= nextFireTime)
		{
			nextFireTime = Time.time + FireRate;
			GameObject bullet = (GameObject)Instantiate(Missile.gameObject, transform.position, transform.rotation);
			bullet.GetComponent<WeaponBase>().Owner = owner;
		}
	}
}
