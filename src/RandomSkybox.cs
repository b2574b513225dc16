/*
 * Switches the skybox material, ambient intensity and reflection cubemap together from three
 * arrays that share one index, then refreshes environment lighting. The random variant picks any
 * index of HaritaSkybox and stores it in GameState.downRandomSky.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class RandomSkybox : MonoBehaviour {
	public Material[] HaritaSkybox;
	public Cubemap[] HaritaSkyboxCubemap;
	public float[] SkyboxAmbientIntensity;

	public void SkyboxDegistirRandom(){
		int rand = Random.Range(0, HaritaSkybox.Length);
		GameState.downRandomSky = rand;
		SkyboxDegistir (rand);
	}

	public void SkyboxDegistir(int idx)
	{
		RenderSettings.skybox = HaritaSkybox[idx];
		RenderSettings.ambientIntensity = SkyboxAmbientIntensity[idx];
		RenderSettings.defaultReflectionMode = DefaultReflectionMode.Custom;
		RenderSettings.customReflection = HaritaSkyboxCubemap[idx];
		DynamicGI.UpdateEnvironment();
	}

}
