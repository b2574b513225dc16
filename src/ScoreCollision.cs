/*
 * Scores when the player lands on a score box other than the last one touched. It raises
 * ScoreCollisionEvent, records this box in GameState, calls aktif180Sifirla and
 * Olay_CarpismaSkorKutusu, and sets SurfSliding from the box's tag.
 */
using System;
using UnityEngine;

public class ScoreCollision : MonoBehaviour
{
    public float SkorCarpani = 1;
    public static string LastPlane;
    public static string goLast;

    public static GameObject LastTrigger;

    public event EventHandler ScoreCollisionEvent;

    void OnCollisionEnter(Collision col)
    {

        // LastPlane and LastTrigger update on every collision, including those from objects other
        // than the player.
        LastPlane = gameObject.name;

        // LastTrigger is shared by every box, so touching the same box twice in a row scores once,
        // and the first collision of a run never scores because LastTrigger is still null.
        if (LastTrigger != null && LastTrigger != gameObject && col.gameObject.CompareTag("Player"))
        {
            if (ScoreCollisionEvent != null)
                ScoreCollisionEvent(this, EventArgs.Empty);

            GameState.LastPlane = gameObject.name;
            GameState.goLastPlane = gameObject;

            GameState.playerRigidBody.aktif180Sifirla(this,null);
            
            GameState.GameManager.Olay_CarpismaSkorKutusu(this,null);

            if (tag == "surfslide")
            {
                Debug.LogWarning("++ +surfslide");
                GameState.SurfSliding = true;
            }
            else
            {
                GameState.SurfSliding = false;
            }
        }
        LastTrigger = gameObject;

    }
}
