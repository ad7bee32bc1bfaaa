/*
 * Applies this component's fog, ambient light and skybox to the scene's RenderSettings on Awake,
 * then rebuilds the scene's lightmap set from the lightmapArray textures.
 */
using UnityEngine;

public class ChangeEnvironment : MonoBehaviour {

    public float fogDensity;
    public Color fogColor;
    public Color ambientLight;
    public Material skybox;

    public Texture2D[] lightmapArray;

    void Awake() {
        RenderSettings.fogDensity = fogDensity;
        RenderSettings.fogColor = fogColor;
        RenderSettings.ambientLight = ambientLight;
        RenderSettings.skybox = skybox;

        // The new array keeps the current lightmap count, so lightmapArray needs at least that
        // many entries; entry i becomes lightmap i's far texture.
        LightmapData[] lightmapData = new LightmapData[LightmapSettings.lightmaps.Length];

        for (int i = 0; i < LightmapSettings.lightmaps.Length; i++)
        {
            lightmapData[i] = new LightmapData();
            lightmapData[i].lightmapFar = lightmapArray[i];
        }
        LightmapSettings.lightmaps = lightmapData;
    }
}
