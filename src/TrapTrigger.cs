/*
 * Asks the server to activate the linked trap when anything enters or hits this object, at most
 * once per 10 seconds. The value sent is TrapIdx, the trap's position in TrapManager.i.ListTraps.
 * PlayTrapTrigger separately restarts this object's own animation.
 */
using UnityEngine;

public class TrapTrigger : MonoBehaviour
{
    Animator anim;
    public Trap trap;
    public int TrapIdx;

    bool aktiflesetirmeKoruma = false;

    void Start()
    {
        anim = GetComponent<Animator>();
        anim.enabled = false;
        // IndexOf returns -1 if trap is not in the list, and that -1 would be sent as the index.
        TrapIdx = TrapManager.i.ListTraps.IndexOf(trap);
    }

    [ContextMenu("PlayTrapTrigger")]
    public void PlayTrapTrigger()
    {
        anim.enabled = true;
        anim.Play(anim.GetCurrentAnimatorStateInfo(0).fullPathHash, 0, 0);
    }

    [ContextMenu("ActivateTrapTrigger")]
    public void ActivateTrapTrigger()
    {
        if (aktiflesetirmeKoruma) return;

        // The lock is set before the network check, so even a send skipped for lack of a
        // connection blocks further attempts for 10 seconds.
        aktiflesetirmeKoruma = true;
        Invoke("KorumaKaldir", 10);

        Debug.LogWarning("TrapTrigger ActivateTrapTrigger");

        if (Network.i == null || Network.i.socket.IsConnected == false)
        {
            Debug.LogWarning("TrapTrigger Network Sorunu, Trap aktifleştirilmiyor");
            return;
        }

        Network.i.SendTrapActivated(Prefs.ServerNick, TrapIdx);
    }

    void KorumaKaldir()
    {
        aktiflesetirmeKoruma = false;
    }

    public void OnTriggerEnter(Collider other)
    {
        Debug.LogWarning("TrapTrigger OnTriggerEnter");
        // Any collider triggers this, not only the player; triggers and collisions share the same
        // guarded path.
        ActivateTrapTrigger();

    }

    void OnCollisionEnter(Collision collision)
    {
        Debug.LogWarning("TrapTrigger OnCollisionEnter");
        ActivateTrapTrigger();
    }
}
