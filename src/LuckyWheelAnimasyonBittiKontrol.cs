/*
 * Passes the end of the wheel animation on to the LuckyWheelManager set in the inspector.
 */
using UnityEngine;

public class LuckyWheelAnimasyonBittiKontrol : MonoBehaviour
{
    public LuckyWheelManager lwm;
    public void AnimasyonBitti()
    {
        lwm.LuckyWheelAnimasyonBitti();
    }
    
}
