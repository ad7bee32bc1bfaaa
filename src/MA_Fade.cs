/*
 * Fades a sprite or other renderer by setting its alpha to 1 - fadeTimer / fadeTime, with the
 * timer moved each menu frame. Mode 0 counts up to fadeTime and fades out. Mode 1 starts at
 * fadeTime and counts down, so it fades in. Mode 2 settles at a quarter of fadeTime.
 */
using UnityEngine;

public class MA_Fade : MenuAnimation
{
    public float fadeTime;

    protected float fadeTimer;
    protected Renderer normalRenderer;
    protected SpriteRenderer sprRenderer;

    protected override void AnimatingUpdate() 
    {
        if (mode == 0 && fadeTimer < fadeTime)
        {
            fadeTimer += MenuManager.menu.deltaTime;
            if (fadeTimer >= fadeTime) { AnimationDone(); }
        }
        else if (mode == 1 && fadeTimer > 0)
        {
            fadeTimer -= MenuManager.menu.deltaTime;
            if (fadeTimer <= 0) { AnimationDone(); }
        }
        else if (mode == 2)
        {
            // Mode 2 holds at a quarter of fadeTime, approached from either side and clamped so
            // that the equality check can end it. For example, fadeTime 2 gives max 0.5 and alpha
            // 0.75.
            float max = fadeTime * 0.25f;
            if (fadeTimer > max)
            {
                fadeTimer = Mathf.Max(fadeTimer - MenuManager.menu.deltaTime, max);
            }
            else if (fadeTimer < max)
            {
                fadeTimer = Mathf.Min(fadeTimer + MenuManager.menu.deltaTime, max);
            }

            if (fadeTimer == max) { AnimationDone(); }
        }

        Color c = Color.white;

        // Reads the current colour first, so only alpha changes; white is used when neither
        // renderer exists.
        if (sprRenderer != null) { c = sprRenderer.color; }
        else if (normalRenderer != null) { c = normalRenderer.material.color; }

        c.a = 1 - fadeTimer / fadeTime;

        if (sprRenderer != null) { sprRenderer.color = c; }
        else if (normalRenderer != null) { normalRenderer.material.color = c; }
    }

    public override void AnimationStarted() 
    {
        base.AnimationStarted();

        // Mode 1 begins fully faded (alpha 0); other modes keep the timer where it was.
        if (mode == 1) { fadeTimer = fadeTime; }
    }

    void Awake()
    {
        BaseAwake();

        sprRenderer = GetComponent<SpriteRenderer>();

        // Prefers a SpriteRenderer; otherwise it falls back to any Renderer and tints its
        // material, enabling whichever is used.
        if (sprRenderer != null)
        {
            sprRenderer.enabled = true;
        }
        else
        {
            normalRenderer = GetComponent<Renderer>();
            normalRenderer.enabled = true;
        }
    }
}
