/*
 * Replays the animator's current state from its start on request; the animator stays disabled from
 * Start until PlayTrap first runs.
 */
using UnityEngine;

public class Trap : MonoBehaviour
{
    Animator anim;

    void Start()
    {
        anim = GetComponent<Animator>();
        anim.enabled = false;
    }

    [ContextMenu("PlayTrap")]
    public void PlayTrap()
    {
        anim.enabled = true;
        anim.Play(anim.GetCurrentAnimatorStateInfo(0).fullPathHash, 0, 0);
    }

    
}
