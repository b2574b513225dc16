/*
 * Launches the player upward when they collide with this object, and first sets MaxHizY on their
 * RigidbodyFirstPersonController according to the pad's strength. It then notifies
 * JumpforceCollisionEvent subscribers, the player rigid body and the game manager, in that order.
 */
using System;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class JumpForce : MonoBehaviour
{

    public float JumpForcePower = 30;

    public event EventHandler JumpforceCollisionEvent;

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            Debug.Log("jumpforce.");
            Rigidbody rb = col.gameObject.GetComponent<Rigidbody>();
            RigidbodyFirstPersonController rigidbodyFirstPersonController =
               col.gameObject.GetComponent<RigidbodyFirstPersonController>();

            // Lifts the player 0.05 units before the impulse is applied.
            col.transform.Translate(0, 0.05f, 0);

            // Pads stronger than 15 set MaxHizY to 100 and all others set it to 15; the default
            // power of 30 takes the first branch.
            if (JumpForcePower > 15)
            {
                rigidbodyFirstPersonController.MaxHizY = 100;
            }
            else
            {
                rigidbodyFirstPersonController.MaxHizY = 15;
            }

            // Vertical speed is reset to 0.2 first, so the VelocityChange of JumpForcePower times
            // 1.5 (45 for the default) is added to a known value rather than to the current fall
            // or rise.
            rb.velocity = new Vector3(rb.velocity.x, 0.2f, rb.velocity.z);

            rb.AddForce(Vector3.up * JumpForcePower * 1.5f, ForceMode.VelocityChange);

            if (JumpforceCollisionEvent != null)
                JumpforceCollisionEvent(this, EventArgs.Empty);

            GameState.playerRigidBody.aktif180Sifirla(this, null);

            GameState.GameManager.Olay_CarpismaZiplamaKutusu(this, null);
        }
    }

}
