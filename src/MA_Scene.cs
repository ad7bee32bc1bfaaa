/*
 * Starting this loads the named scene; it never calls AnimationDone.
 */
using UnityEngine;

public class MA_Scene : MenuAnimation
{
    public string sceneName;

    public override void AnimationStarted()
    {
        Application.LoadLevel(sceneName);
    }
}
