/*
 * Flips the main volume when started and plays the off or on animation set matching the result; on
 * Start it plays the set matching the current volume.
 */
using UnityEngine;

public class MA_SoundToggle : MenuAnimation
{
    public MenuAnimate[] animateSoundOff;
    public MenuAnimate[] animateSoundOn;

    void Start()
    {
        AnimateSoundResult();
    }

    protected void AnimateSoundResult()
    {
        if (GameSounds.gameSounds.mainVolume == 0)
        {
            foreach (MenuAnimate a in animateSoundOff)
            {
                a.Play(null);
            }
        }
        else
        {
            foreach (MenuAnimate a in animateSoundOn)
            {
                a.Play(null);
            }
        }
    }

    public override void AnimationStarted()
    {
        // 1 - volume swaps 0 and 1; any other value becomes its complement, e.g. 0.3 becomes 0.7.
        GameSounds.gameSounds.mainVolume = 1 - GameSounds.gameSounds.mainVolume;

        AnimateSoundResult();
        AnimationDone();
    }
}
