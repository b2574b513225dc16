/*
 * Holds an inspector-filled array of cape materials.
 */
using UnityEngine;

public class ItemBilgiCapeMaterials : MonoBehaviour
{
    public Material[] MaterialsCape;
}
