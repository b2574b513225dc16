/*
 * Copies the movement settings set in the inspector onto the player's first-person controller on
 * every frame, so changes made while playing take effect at once.
 */
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine;

public class LevelFizik : MonoBehaviour
{
    RigidbodyFirstPersonController player;
    Rigidbody rb;
    [Header("Bunny Max Hiz")]
    public float BunnyMaxHiz = 14f;
    public float SurfMaxHiz = 16f;
    public float BunnyMaxHizTap = 20f;
    public float SurfSlideMaxSpeed = 14f;
    [Header("Bunny Hiz artis")]
    public float BunnyArtisHizi = 80f;
    public float BunnysizYavaslamaHizi = 55f;

    [Header("Jump Force & Gravity")]
    public float JumpForce = 45f;
    public float Gravity = 9.8f;

    [Header("Ek ayarlar")]
    public float YerdeMaxHiz = 8f;
    public float MaxHizY = 15f;
    public float SurfMaxHizDikey = 16f;
    public float Don180MaxHiz = 8f;

    public float YerdeHizlanma = 0.1f;
    public float YerdeYavaslama = 0.1f;

    void  Start ()
    {
        // The controller comes from GameState.playerRigidBody, which must be set before this Start
        // runs.
        player = GameState.playerRigidBody;
        rb= player.GetComponent<Rigidbody>();
    }

    void  Update ()
    {
        player.YerdeMaxHiz = YerdeMaxHiz;
        player.BunnyMaxHiz = BunnyMaxHiz;
        player.MaxHizY = MaxHizY;
        player.BunnyMaxHizTap = BunnyMaxHizTap;
        player.SurfMaxHiz = SurfMaxHiz;
        player.SurfMaxHizDikey = SurfMaxHizDikey;
        player.Don180MaxHiz = Don180MaxHiz;
        player.YerdeHizlanma = YerdeHizlanma;
        player.YerdeYavaslama = YerdeYavaslama;
        player.movementSettings.JumpForce = JumpForce;
        player.SurfSlideMaxSpeed = SurfSlideMaxSpeed;
        player.BunnyArtisHizi = BunnyArtisHizi;
        player.BunnysizYavaslamaHizi = BunnysizYavaslamaHizi;


        // Sets Unity's gravity for the whole scene straight down, e.g. Gravity 9.8 gives (0, -9.8,
        // 0).
        Physics.gravity = new Vector3(0,-Gravity,0);
    }

}
