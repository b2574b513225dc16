/*
 * Counts whole seconds with InvokeRepeating and shows them in UITextTime, starting from Start.
 * StartTimer and ResetTimer cancel any pending repeat first, so calling them again never runs two
 * counters at once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TimeManager : MonoBehaviour
{
    public Text UITextTime;
    public int Seconds;

    void Start()
    {
        StartTimer();
    }

    void Update()
    {
    }

    public void ResetTimer()
    {
        // Resetting also stops the count, and StartTimer must be called to resume it.
        CancelInvoke();
        Seconds = 0;
        RenderTimer();
    }

    void RenderTimer()
    {
        UITextTime.text = RenderTime(Seconds);
    }

    public static string RenderTime(int seconds)
    {
        if (seconds < 3600)
        {
            // Under an hour the time shows as MM:SS, so 125 gives 02:05. From 3600 up TimeSpan
            // gives HH:MM:SS, so 3725 gives 01:02:05.
            return string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
        }
        else
        {
            TimeSpan t = TimeSpan.FromSeconds(seconds);
            return string.Format("{0:D2}:{1:D2}:{2:D2}",
                t.Hours, t.Minutes, t.Seconds, t.Milliseconds);
        }
    }

    public void StartTimer()
    {
        CancelInvoke();
        InvokeRepeating("saniyearttir", 1, 1f);
        RenderTimer();
    }
    public void StopTimer()
    {
        CancelInvoke();
    }

    void saniyearttir()
    {
        Seconds += 1;
        RenderTimer();
    }
}
