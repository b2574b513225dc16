/*
 * Replays a trap by index when the network reports it. ListTraps and ListTrapsTriggers are
 * parallel lists, so the same index must point to a matching trap and trigger in both.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrapManager : MonoBehaviour
{
    public static TrapManager i = null;
    public List<Trap> ListTraps;
    public List<TrapTrigger> ListTrapsTriggers;
    void Awake()
    {
        i = this;
    }

    public void OnNetworkTrap(int trapIdx)
    {
        ListTraps[trapIdx].PlayTrap();
        ListTrapsTriggers[trapIdx].PlayTrapTrigger();
    }
}
