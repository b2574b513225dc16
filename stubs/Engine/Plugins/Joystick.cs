// Stand-in for the Standard Assets' on-screen Joystick: plain; the game turns it on and off by
// calling OnEnable/OnDisable itself.
using UnityEngine;

public class Joystick : MonoBehaviour
{
    public void OnEnable()
    {
    }

    public void OnDisable()
    {
    }
}
