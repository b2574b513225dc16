/*
 * On collision, moves the player to TeleportTarget's position and rotation and stops their motion.
 * Two flags can also set GameState.DieOnLevelComplete and send the level result to the server.
 */
using System;
using UnityEngine;

public class Teleporter : MonoBehaviour
{
    public Transform TeleportTarget;
    public bool DieOnLevelComplete;
    public bool SendKing;

    void OnCollisionEnter(Collision col)
    {
        Debug.LogWarning("Teleporter OnCollisionEnter");
        if (col.gameObject.CompareTag("Player"))
        {
            // The transform moved is the one on GameState.playerRigidBody, not the colliding
            // object's.
            Transform playerTransform = GameState.playerRigidBody.gameObject.transform;

            playerTransform.position = TeleportTarget.position;
            playerTransform.rotation = TeleportTarget.rotation;



           // Clearing velocity after the move means the player arrives at rest.
           GameState.playerRigidBody.GetComponent<Rigidbody>().velocity = Vector3.zero;

            if (DieOnLevelComplete)
            {
                // This only ever sets the flag to true; nothing here clears it.
                GameState.DieOnLevelComplete = true;
            }

            if (SendKing)
            {
                // The send needs Network.i and a connected socket; otherwise it is skipped without
                // a message.
                if (Network.i != null && Network.i.socket.IsConnected)
                {
                    Network.i.SendLevelComplete(Prefs.ServerNick, GameState.gameManagerSingle.m_ScoreManager.Score, GameState.gameManagerSingle.m_TimeManager.Seconds);
                    Debug.LogWarning("Teleporter SendKing");
                }
            }

        }

    }
}
