/*
 * Moves the object toward movePoints[mode], in local or world space according to notLocal, and
 * finishes on arrival. Either axis can be held still with moveX or moveY. With both off it neither
 * moves nor calls AnimationDone.
 */
using UnityEngine;

public class MA_Moving : MenuAnimation
{
    public Transform[] movePoints;
    public float moveSpeed;
    public bool notLocal;
    public bool moveX = true;
    public bool moveY = true;

    protected override void AnimatingUpdate() 
    {
        if (moveX || moveY)
        {
            // mode doubles as the index into movePoints, so it must stay below its length.
            Vector3 target = movePoints[mode].localPosition;
            if (notLocal) { target = movePoints[mode].position; }

            // A held axis keeps the item's own value, in the same space as the target.
            Vector3 v = notLocal ? myTransform.position : myTransform.localPosition;
            if (!moveX) 
            { 
                target.x = v.x; 
            }
            if (!moveY) 
            { 
                target.y = v.y;
            }

            if (!notLocal)
            {
                // A positive moveSpeed steps at most moveSpeed * menu deltaTime per frame; zero or
                // less snaps straight to the target in one frame.
                if (moveSpeed > 0)
                {
                    myTransform.localPosition = Vector3.MoveTowards(myTransform.localPosition, target, moveSpeed * MenuManager.menu.deltaTime);
                }
                else
                {
                    myTransform.localPosition = target;
                }
            }
            else
            {
                if (moveSpeed > 0)
                {
                    myTransform.position = Vector3.MoveTowards(myTransform.position, target, moveSpeed * MenuManager.menu.deltaTime);
                }
                else
                {
                    myTransform.position = target;
                }
            }

            // MoveTowards lands exactly on the target once within one step, and Vector3 ==
            // compares with a small tolerance, so arrival is detected.
            Vector3 current = notLocal ? myTransform.position : myTransform.localPosition;
            if (current == target) { AnimationDone(); }
        }
    }
}
