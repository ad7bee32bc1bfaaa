/*
 * Keeps a list of weapons with one current index and fires the selected weapon at lockedTarget.
 * Every firing overload ends in FireWeapon(Vector3), which ignores an out-of-range index; the
 * indexed overloads also make that weapon current. The team is copied to each weapon.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponSystem : MonoBehaviour 
{	
	public List<Weapon> weapons;
	public int currentWeapon;
	public Transform lockedTarget;
	[HideInInspector] public TeamManager.Team team;

	public void AddWeapon(Weapon wep)
	{
		if(wep!=null)
		{
			weapons.Add(wep);
			wep.team = team;
		}
	}

	public void FireWeapon()
	{
		FireWeapon(Vector3.zero);
	}

	public void FireWeapon(int weaponIndex)
	{
		FireWeapon(weaponIndex, Vector3.zero);
	}

	public void FireWeapon(Vector3 baseVelocity)
	{
		if(currentWeapon>=0 && currentWeapon<weapons.Count)
		{
			weapons[currentWeapon].Fire(lockedTarget, baseVelocity);
		}
	}

	public void FireWeapon(int weaponIndex, Vector3 baseVelocity)
	{
		if(weaponIndex>=0 && weaponIndex<weapons.Count)
		{
			currentWeapon = weaponIndex;
			FireWeapon(baseVelocity);
		}
	}

	public void NextWeapon()
	{
		currentWeapon += 1;
		// Wraps past the last weapon to index 0; with an empty list it stays 0.
		if(currentWeapon >= weapons.Count)
		{
			currentWeapon = 0;
		}
	}

	public void PreviousWeapon()
	{
		currentWeapon += -1;
		// Only -1 wraps to the last index; an empty list yields -1.
		if(currentWeapon == -1)
		{
			currentWeapon = weapons.Count-1;
		}
	}

	public float ProjectileSpeed()
	{
		return weapons[currentWeapon].ProjectileSpeed();
	}

	public float ProjectileSpeed(int weaponIndex)
	{
		if(weaponIndex>=0 && weaponIndex<weapons.Count)
		{
			return weapons[weaponIndex].ProjectileSpeed();
		}
		// Falls back to the current weapon when weaponIndex is out of range.
		return ProjectileSpeed();
	}

	public void RemoveWeapon(Weapon wep)
	{
		if(weapons.Contains(wep))
		{
			weapons.Remove(wep);
		}
	}

	public void SetTeam(TeamManager.Team team)
	{
		this.team = team;
		foreach(Weapon weapon in weapons)
		{
			weapon.team = team;
		}
	}
}
