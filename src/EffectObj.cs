/*
 * Pooled effect whose light dims by lightMult per second on each physics step. ResetAll stores the
 * first intensity it sees, with -1 meaning unset, and restores that value on reuse.
 */
using UnityEngine;

public class EffectObj : ResourcePoolObj {

    public float lightMult = 2.0f;

    protected float originalIntensity = -1;

    protected override void BaseFixedUpdate()
    {
        base.BaseFixedUpdate();
        light.intensity -= lightMult * Time.deltaTime;
    }

    public override void ResetAll()
    {
        base.ResetAll();
        if (originalIntensity == -1)
        {
            originalIntensity = light.intensity;
        }
        light.intensity = originalIntensity;
    }

   

}
