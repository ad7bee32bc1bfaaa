/*
 * Each frame it restores the Awake-time rotation, then turns the object about z opposite to the
 * target's z angle. For example, a target at 30 degrees gives base minus 30.
 */
using UnityEngine;

public class MatchRotation : BaseBehaviour
{
    public Transform target;
    protected Quaternion baseRotation;

    void Awake()
    {
        BaseAwake();
        baseRotation = myTransform.rotation;
    }

    void Update()
    {
        if (target != null)
        {
            myTransform.rotation = baseRotation;
            Vector3 e = myTransform.eulerAngles;
            e.z -= target.eulerAngles.z;
            myTransform.eulerAngles = e;
        }
    }
}
