/*
 * Spins the object about its y axis at 150 degrees per second, advancing in FixedUpdate by the
 * fixed timestep.
 */
using UnityEngine;

public class RotateItems : MonoBehaviour
{

    void FixedUpdate()
    {
        Vector3 rot = transform.rotation.eulerAngles;
        rot.y += Time.fixedDeltaTime * 150.0f;
        transform.rotation = Quaternion.Euler(rot);
    }

}
