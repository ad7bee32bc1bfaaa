/*
 * Scales the object toward openScale in mode 1, and back to its Awake-time scale in any other
 * mode, at scaleSpeed per menu second, finishing on arrival.
 */
using UnityEngine;

public class MA_Scaling : MenuAnimation
{
    public Vector3 openScale;
    public float scaleSpeed;

    protected Vector3 originalScale;

    protected override void AnimatingUpdate() 
    {
        Vector3 target = originalScale;
        
        if (mode == 1) { target = openScale; }

        myTransform.localScale = Vector3.MoveTowards(myTransform.localScale, target, scaleSpeed * MenuManager.menu.deltaTime);

        if (myTransform.localScale == target) { AnimationDone(); }
    }

    void Awake()
    {
        BaseAwake();

        // Captured before any animation runs, so the closed scale is the authored one.
        originalScale = myTransform.localScale;
    }
}
