/*
 * Collects every WeaponLauncher on this object and its children in Awake, then fires the selected
 * one. SwitchWeapon cycles through the selection.
 */
using UnityEngine;

public class WeaponController : MonoBehaviour {
	
    public WeaponLauncher[] WeaponLists;
    public int CurrentWeapon;
	
	void Start () {

    }

    void Awake() {
        //Get all weapon prefab children
        if (transform.GetComponentsInChildren(typeof(WeaponLauncher)).Length > 0) {

            Component[] newWep = transform.GetComponentsInChildren(typeof(WeaponLauncher));
            WeaponLists = new WeaponLauncher[newWep.Length];

            for (int i=0; i<newWep.Length; i++) {
                WeaponLists[i] = newWep[i].GetComponent<WeaponLauncher>();
            }
        }
    }

    public void SwitchWeapon() {
        CurrentWeapon++;
        // Wraps past the last launcher: with 3 launchers, index 2 goes to 0.
        if (CurrentWeapon >= WeaponLists.Length) {
            CurrentWeapon = 0;
        }
    }

    public void LaunchWeapon() {
        if (CurrentWeapon < WeaponLists.Length && WeaponLists[CurrentWeapon] != null) {
            // Shoot receives this controller's game object.
            WeaponLists[CurrentWeapon].Shoot(gameObject);
        }
    }

    public void LaunchWeapon(int index) {
        // The index is kept as the selection even when it is past the end, in which case nothing
        // fires.
        CurrentWeapon = index;
        if (CurrentWeapon < WeaponLists.Length && WeaponLists[index] != null) {
            WeaponLists[index].Shoot(gameObject);
        }
    }
}
