/*
 * When target comes within range, hides it, plays onFail and reports mission failure. The failed
 * flag stops this from running twice.
 */
using UnityEngine;

public class FailWhenInRange : BaseBehaviour {

    public Transform target;
    public float range;
    public MenuAnimate onFail;

    protected bool failed;


    void Update()
    {
        if (!failed && target != null)
        {
            // Squared lengths avoid a square root, so range 5 trips below 25.
            if ((target.position - myTransform.position).sqrMagnitude < range * range)
            {
                failed = true;
                target.gameObject.SetActive(false);
                onFail.Play(null);
                LevelControl.control.MissionFailed();
            }
        }
    }
}
