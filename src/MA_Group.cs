/*
 * Starts every child animation at once and reports itself done only after each child has called
 * back AnimateDone, which is counted in done.
 */
using UnityEngine;

public class MA_Group : MenuAnimation
{
    public MenuAnimate[] animateGroup;

    protected int done;

    public void AnimateDone() 
    {
        done++;
        if (done == animateGroup.Length) 
        {
            AnimationDone(); 
        }
    }

    public override void AnimationStarted() 
    {
        base.AnimationStarted();

        done = 0;

        foreach(MenuAnimate a in animateGroup)
        {
            a.Play(AnimateDone);
        }
    }
}
