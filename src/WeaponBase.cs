/*
 * Holds owner, target, torque settings and target tags defaulting to "Enemy", with no behaviour of
 * its own.
 */
using UnityEngine;

public class WeaponBase : BaseBehaviour {

    [HideInInspector]
    public GameObject Owner;
    [HideInInspector]
    public GameObject Target;
    public bool RigidbodyProjectile;
    public Vector3 TorqueSpeedAxis;
    public GameObject TorqueObject;
    public string[] TargetTag = {"Enemy"};

}
