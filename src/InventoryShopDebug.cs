/*
 * Keeps a ShopManager reference in the public field sm, set in the inspector.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InventoryShopDebug : MonoBehaviour
{
    public ShopManager sm;

    void OnGUI()
    {
    }
}
