/*
 * Serializable pairing of a MenuAnimation with the mode index and extra delay to play it with;
 * PlayAll starts each entry without a callback.
 */
using UnityEngine;

[System.Serializable]
public class MenuAnimate
{
    public MenuAnimation animation;
    public int index;
    public float delay;

    public void Play(BaseUtil.BaseDelegate onAnimDone)
    {
        animation.StartAnimating(index, onAnimDone, delay);
    }

    public static void PlayAll(MenuAnimate[] animations)
    {
        foreach(MenuAnimate a in animations)
        {
            a.Play(null);
        }
    }
}
