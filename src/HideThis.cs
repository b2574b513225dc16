/*
 * Deactivates its GameObject thisTime seconds after its first physics step while active. Because
 * HideThisItem resets the flag, the countdown starts again whenever the object is next active.
 */
using UnityEngine;

public class HideThis : MonoBehaviour
{
    public int thisTime;
    bool controlStart = true;

    void FixedUpdate()
    {
        if (controlStart)
        {
            Invoke("HideThisItem", thisTime); controlStart = false;
        }
    }

    public void HideThisItem()
    {
        controlStart = true; this.gameObject.SetActive(false);
    }

}
