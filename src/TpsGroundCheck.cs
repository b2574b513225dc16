/*
 * Each frame this works out the player's movement state from a downward raycast, the shared player
 * controller and the game mode. It then writes that state into the Animator as surf, running, idle
 * and jumping flags plus a signed speed. The flags are reset at the top of Update, and each later
 * check overrides the earlier ones.
 */
using UnityEngine;

public class TpsGroundCheck : MonoBehaviour
{
    public Animator anim;

    public bool isRunning = false;
    public bool isJumping = false;
    public bool isIdle = false;
    public bool isGroundRayCast = false;
    public bool isFalling = false;

    public float dist = 10;
    public float distRayCast = 1.1f;
    public float dist2;

    public Vector3     localPosition;
    public Vector3     d_localPosition;

    public Vector3     position;
    public Vector3     d_position;

    public Quaternion  rotation;

    public bool isOnMovingPlatform = false;

    private bool b_surf;
    private float speed;
    public float mag;

    private void OnEnable()
    {
        Debug.Log("TpsGroundCheck OnEnable");
    }

    void Update()
    {
        isRunning = false;
        isJumping = false;
        isGroundRayCast = false;


        RaycastHit hit;        
        // The ray reaches dist, but only hits nearer than distRayCast count as ground. With
        // distRayCast 1.1, a hit at 0.8 counts and a hit at 3 does not.
        if (Physics.Raycast(transform.position, Vector3.down, out hit, dist))
        {                        

            if (hit.distance < distRayCast)
            {
                isGroundRayCast = true;                    
            }
        }


        isFalling = false;        
        if (GameState.playerRigidBody.vel.y < 0)
        {
            isFalling = true;
        }

        Transform trans = GameState.playerRigidBody.gameObject.transform;

        // Previous minus current, so moving from x 0 to x 2 gives d_position.x of -2. On the first
        // frame the stored values are still zero vectors.
        d_localPosition = localPosition - trans.localPosition;
        d_position = position - trans.position;

        localPosition = trans.localPosition;
        position = trans.position;

        if (GameState.playerRigidBody.Jumping || GameState.playerRigidBody.m_Jump)
        {
            isJumping = true;
            isRunning = false;            
        }

        // Ground contact overrides the jump flags set just above.
        if (isGroundRayCast)
        {
            isJumping  = false;
            isRunning = true;
        }

        mag = GameState.playerRigidBody.mag;

        // Near-zero movement turns running off even on the ground, which makes isIdle true.
        if (GameState.playerRigidBody.mag < 0.0001)
        {
            isRunning = false;
        }

        if (anim.isInitialized == true)
        {
            b_surf = false;

            // In surf mode, jumping follows the controller's grounded flag rather than the
            // raycast.
            if (GameState.OyunMode == OyunMode.Surf )
            {
                b_surf = true;
                isJumping = !GameState.playerRigidBody.m_IsGrounded;
            }

            // Mag 10 gives speed 1.5, or -1.5 when input_y is negative.
            speed = GameState.playerRigidBody.mag * 0.15f;

            if (GameState.playerRigidBody.input_y < 0)
            {
                speed = speed * -1;
            }

            anim.SetBool("isSurfMode", b_surf);
            anim.SetBool("isRunning", isRunning);
            anim.SetBool("isIdle", !isRunning);
            anim.SetBool("isJumping", isJumping);

            anim.SetFloat("speed", speed);
        }
    }
}
