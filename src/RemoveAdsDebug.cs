/*
 * Shows two one-letter debug flags: txtDebug shows A or a for GameState.RemoveAdsActive every
 * frame, and txtDebug2 shows P or p for Prefs.RemoveAdsBuy, first after one second and then every
 * ten. Either Text can be left unset.
 */
using UnityEngine;
using UnityEngine.UI;

class RemoveAdsDebug : MonoBehaviour
{
    public Text txtDebug;

    public Text txtDebug2;
    
    void Start()
    {
        InvokeRepeating("PrefCheck", 1,10);
    }

    private void PrefCheck()
    {
        if (txtDebug2 != null)
        {
            if (Prefs.RemoveAdsBuy)
            {
                txtDebug2.text = "P";
            }
            else
            {
                txtDebug2.text = "p";
            }
        }
    }

    void Update()
    {
        if (txtDebug != null)
        {
            if (GameState.RemoveAdsActive)
            {
                txtDebug.text = "A";
            }
            else
            {
                txtDebug.text = "a";
            }
        }
    }
}
