/*
 * Passes the player's entry into this trigger to GameState.portalManager, along with this portal
 * and the collider.
 */
using UnityEngine;

public class Portal : MonoBehaviour
{

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            Debug.Log("Player portal girdi");
            GameState.portalManager.Olay_PortalGirildi(this, other);
        }

    }

}
