/*
 * Base for menu animations. StartAnimating either starts at once or waits out delay plus
 * extraDelay, counted down with MenuManager.menu.deltaTime, before setting mode and calling
 * AnimationStarted. Subclasses override AnimatingUpdate, which runs each frame while animating,
 * and call AnimationDone. AnimationDone clears animating and fires the stored callback.
 */
using UnityEngine;

public class MenuAnimation : BaseBehaviour
{
    public BaseUtil.BaseDelegate onAnimDone;
    public bool animOnStart;
    public int mode;
    public float delay;

    protected bool animating;
    protected float delayTimer;
    protected int newMode;

    void Start()
    {
        if (animOnStart) 
        { 
            // Mode reads -1 until AnimationStarted runs, and the stored mode is passed through to
            // be applied then.
            int real = mode;
            mode = -1;
            StartAnimating(real, null, 0); 
        }
    }

    public virtual void StartAnimating(int mode, BaseUtil.BaseDelegate onAnimDone, float extraDelay)
    {
        this.onAnimDone = onAnimDone;

        // With no total delay the mode is applied and started now; otherwise it waits in newMode
        // until delayTimer runs out.
        if (delay + extraDelay == 0)
        {
            this.mode = mode;
            delayTimer = 0;
            AnimationStarted();
        }
        else
        {
            newMode = mode;
            delayTimer = delay + extraDelay;
        }
    }

    void Update()
    {
        MenuAnimationUpdate();
    }

    protected void MenuAnimationUpdate()
    {
        // The animating step runs before the countdown, so a delayed start first animates on the
        // following frame.
        if (animating) { AnimatingUpdate(); }

        if (delayTimer > 0)
        {
            delayTimer -= MenuManager.menu.deltaTime;
            if (delayTimer <= 0)
            {
                mode = newMode;
                AnimationStarted();
            }
        }
    }

    protected virtual void AnimatingUpdate()
    {

    }

    protected void AnimationDone()
    {
        animating = false;
        // The callback is skipped while a delayed restart is still pending.
        if (onAnimDone != null && delayTimer <= 0) { onAnimDone(); }
    }

    public virtual void AnimationStarted()
    {
        animating = true;
    }
}
