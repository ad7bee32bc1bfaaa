using UnityEngine;
[RequireComponent(typeof(Light))]
public class FlashLight : MonoBehaviour {
	public float LightMult = 2.0f;
	 
	// Update is called once per frame
	void Update () {
			if (light != null)
			{
				// Fades LightMult units per second, e.g. 2 takes 1 to 0 in half a second.
				light.intensity -= LightMult*Time.deltaTime;
			}
	}
}
