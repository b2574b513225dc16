/*
 * Passes the end of the case scroll animation on to the case manager.
 */
using UnityEngine;

public class KutuAnimasyonBittiKontrol : MonoBehaviour {

    public void AnimasyonBitti()
    {
        GameState.kutuManager.KutuAcAnimasyonBitti(this, null);
    }
}
