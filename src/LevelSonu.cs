/*
 * Ends the level when the player collides with it. It raises LevelSonuEvent, calls aktif180Sifirla
 * and Olay_LevelTamamlandi, and then sends the server nick, score and seconds when Network.i
 * exists.
 */
using System;
using UnityEngine;

public class LevelSonu : MonoBehaviour
{
    public static int KaydedilenPuan;
    public int EkPuan;
    
    public event EventHandler LevelSonuEvent;

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.CompareTag("Player"))
        {

            if (LevelSonuEvent != null)
                LevelSonuEvent(this, EventArgs.Empty);

            GameState.playerRigidBody.aktif180Sifirla(this,null);
            GameState.GameManager.Olay_LevelTamamlandi(this, null);

            // Only Network.i being non-null is checked here, not the socket's connection state.
            if (Network.i != null)
            {
                Network.i.SendLevelComplete(Prefs.ServerNick, GameState.gameManagerSingle.m_ScoreManager.Score, GameState.gameManagerSingle.m_TimeManager.Seconds);
            }
        }
    }
}
