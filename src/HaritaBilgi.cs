/*
 * Holds map data set in the inspector. It covers names and preview sprites for the regular and
 * surf maps, spawn points for each mode, the container object for each map group, and the skybox
 * material, cubemap and ambient intensity for each surf map. It has no logic of its own.
 */
using UnityEngine;

public class HaritaBilgi : MonoBehaviour
{
    public string[] Isımler;
    public Sprite[] Resimler;

    public Transform[] Baslangiclar;
    public Transform[] SurfBaslangiclar;

    public Transform baslangicShowcase;
    public Transform baslangicCompetitive;
    public Transform baslangicOperationSafe;
    public Transform baslangicHighline;

    public GameObject SurfHaritalarContainer;
    public GameObject CasualHaritalarContainer;
    public GameObject OperasyonHaritalarContainer;
    public GameObject HighlineHaritalarContainer;

    //_____Surf Haritaları_____
    public string[] IsımlerSurf;
    public Sprite[] ResimlerSurf;
    public GameObject[] SurfHaritalar;

    public Material[] SurfHaritaSkybox;
    public Cubemap[] SurfHaritaSkyboxCubemap;
    public float[] SurfSkyboxAmbientIntensity;

}
