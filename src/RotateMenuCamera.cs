/*
 * Sways the camera about the y axis at one degree per second, one way for the first 10 seconds of
 * each 20-second cycle and the other way for the next 10.
 */
using UnityEngine;

public class RotateMenuCamera : MonoBehaviour
{

    public float MinSec = 0;

    void Update()
    {
        MinSec += Time.deltaTime;

        if (MinSec >= 10)
            transform.Rotate(Vector3.down, Time.deltaTime);
        else
            transform.Rotate(Vector3.up, Time.deltaTime);


        if (MinSec >= 20)
            MinSec = 0;
    }

}
