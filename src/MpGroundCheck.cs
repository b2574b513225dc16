/*
 * Turns a networked player's position updates into animator parameters. SetPosition and
 * SetLocalPosition keep each new value and its change since the previous call; each frame Update
 * casts a ray down to choose grounded, jumping or idle, derives a speed from the smaller of the
 * two changes and passes state and speed to the Animator.
 */
using System;
using UnityEngine;

public class MpGroundCheck : MonoBehaviour
{
    public Animator anim;
    public bool isRunning;
    public bool isJumping;
    public bool isIdle;
    public float dist = 10f;
    public float dist2;
    public float distRayCast = 1.1f;

    public Vector3 localPosition;
    public Vector3 d_localPosition;

    public Vector3 position;
    public Vector3 d_position;

    public Quaternion rotation;
    public bool isOnMovingPlatform;

    public float mag_deltalocalPos;
    public float mag_deltaPos;
    public float magmin;
    public float moveAngle, localMoveAngle;

    void Update()
    {
        isIdle = false;

        RaycastHit hit;

        // No hit within dist, or a hit at distRayCast (1.1 by default) or farther, counts as
        // jumping; only a closer hit counts as grounded.
        if (Physics.Raycast(transform.position, Vector3.down, out hit, dist))
        {
            if (hit.distance < distRayCast)
            {
                isJumping = false;
                isRunning = true;
                dist2 = hit.distance;

                mag_deltalocalPos = d_localPosition.magnitude;
                mag_deltaPos = d_position.magnitude;

                magmin = System.Math.Min(d_localPosition.magnitude, d_position.magnitude);

                // Idle when the smaller change between the last two updates is below 0.01 units.
                if (magmin < 0.01)
                {
                    isRunning = false;
                    isIdle = true;
                }

                moveAngle = Vector3.Angle(d_position, transform.forward);
                localMoveAngle = Vector3.Angle(d_localPosition, transform.forward);
            }
            else
            {
                isJumping = true;
                isRunning = false;
            }
        }
        else
        {
            isJumping = true;
            isRunning = false;
        }

        if (anim.isInitialized)
        {
            var isSurfMode = GameState.OyunMode == OyunMode.Surf;
            // magmin keeps its last grounded value while airborne. E.g. a change of 0.2 gives
            // speed 1.5, turned to -1.5 when the local move direction is more than 90 degrees from
            // forward, that is, moving backwards.
            var animSpeedFactor = magmin * 7.5f;

            if(localMoveAngle > 90f) {
                animSpeedFactor *= -1;
            }

            anim.SetBool("isSurfMode", isSurfMode);
            anim.SetBool("isRunning", isRunning);
            anim.SetBool("isIdle", isIdle);
            anim.SetBool("isJumping", isJumping);
            anim.SetFloat("speed", animSpeedFactor);
        }
    }

    internal void SetLocalPosition(Vector3 localPosition)
    {
        // The change is between consecutive calls, not frames, and Update keeps reading it until
        // the next call.
        d_localPosition = localPosition - this.localPosition;
        this.localPosition = localPosition;
    }

    internal void SetPosition(Vector3 position)
    {
        d_position = position - this.position;
        this.position = position;
    }

    internal void SetRotation(Quaternion rotation)
    {
        this.rotation = rotation;
    }

    internal void SetIsOnMovingPlatform(bool v)
    {
        this.isOnMovingPlatform = v;
    }
}
