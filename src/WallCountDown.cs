/*
 * Counts down once a second from CountDown, showing each value, and enables the animator when the
 * count reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class WallCountDown : MonoBehaviour
{
    public int CountDown = 0;
    public Text txtWallCountDown;
    public Animator anim;

    void Start()
    {
        anim = GetComponent<Animator>();
        txtWallCountDown.text = CountDown.ToString();

        InvokeRepeating("CountDownTimer", 1.0f, 1.0f);
    }

    void CountDownTimer()
    {
        CountDown--;
        txtWallCountDown.text = CountDown.ToString();
        // Starting at 3, the text reads 3, 2, 1, 0 and the animator starts after three seconds; a
        // start of 0 or below passes zero without matching.
        if(CountDown == 0)
        {
            anim.enabled = true;
            CancelInvoke("CountDownTimer");
        }
    }
}
