/*
 * Shows sprites[mode] when started and finishes at once; the SpriteRenderer is fetched on Awake.
 */
using UnityEngine;

public class MA_Sprite : MenuAnimation
{
    public Sprite[] sprites;

    protected SpriteRenderer sprRenderer;

    public override void AnimationStarted()
    {
        sprRenderer.sprite = sprites[mode];
        AnimationDone();
    }

    void Awake()
    {
        BaseAwake();
        sprRenderer = GetComponent<SpriteRenderer>();
    }
}
