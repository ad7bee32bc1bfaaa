/*
 * Tints the scene fog toward the sun light's color as the active camera turns toward the sun, and
 * restores the starting fog color outside sunLightAngle.
 */
using UnityEngine;

public class SunFog : MonoBehaviour {

	public Light sunLight;
	public float sunLightAngle;

	public FlightView view;

	protected Color originalFog;

	void Start() {
		originalFog = RenderSettings.fogColor;
		view = FindObjectOfType<FlightView>();
	}

	void Update() {
		FogUpdate();
	}

	protected void FogUpdate() {
		if (view != null) {
			Camera camera = view.GetActiveCamera();
			if (camera != null) {
				float angleBetween = Quaternion.Angle(Quaternion.LookRotation(camera.transform.forward), Quaternion.LookRotation(sunLight.transform.forward * -1f));
				if (angleBetween < sunLightAngle) {
					// The mix falls linearly from 1 when looking straight at the sun to 0 at the
					// cone's edge; for example, 15 degrees off within a 60 degree cone gives 0.75.
					float mixAmount = 1f - (angleBetween / sunLightAngle);
					RenderSettings.fogColor = Color.Lerp(originalFog, sunLight.color, mixAmount);
				} else {
					RenderSettings.fogColor = originalFog;
				}
			}
		}
	}

}
