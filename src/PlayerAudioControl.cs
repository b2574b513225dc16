/*
 * Plays the player's looping movement sound and drives it from the controller's ground, jump and
 * air events. Landing restarts it at full volume, a jump fades it out over 0.15 s, and leaving the
 * ground stops it. The mute and restore methods act on volume alone, and SesiAc skips the restore
 * while the rigidbody is kinematic.
 */
using System;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class PlayerAudioControl : MonoBehaviour
{
    private RigidbodyFirstPersonController rbc;
    private AudioSource audioSource;
    private float startVolume;
    private Rigidbody rb;
    public static PlayerAudioControl i;

    // Use this for initialization
    private void Start()
    {
        i = this;
        rbc = GetComponent<RigidbodyFirstPersonController>();
        rb = rbc.GetComponent<Rigidbody>();
        audioSource = GetComponent<AudioSource>();
        startVolume = audioSource.volume;

        rbc.GroundEvent += OnGroundEvent;
        rbc.JumpEvent += OnJumpEvent;
        rbc.AirEvent += OnAirEvent;

        audioSource.Stop();
    }

    public void SesiKis(){
    	audioSource.volume = 0f;
    }

    public void SesiAc(){
    	if (!rb.isKinematic)
    		audioSource.volume = startVolume;
    }

    private void OnAirEvent(object sender, EventArgs e)
    {
        audioSource.Stop();
    }

    private void OnJumpEvent(object sender, EventArgs e)
    {
        StartCoroutine(FadeOutRoutine(0.15f));
    }

    private void OnGroundEvent(object sender, EventArgs e)
    {
        // A fade still running would otherwise keep lowering the volume that was just restored.
        StopAllCoroutines();
		if (!rb.isKinematic)
			audioSource.volume = startVolume;
        if (audioSource.isActiveAndEnabled)
        {
            audioSource.Stop();
            audioSource.Play();
        }
    }

    public void FadeOut(float FadeTime)
	{
		StartCoroutine(FadeOutRoutine(FadeTime));
	}

	System.Collections.IEnumerator FadeOutRoutine(float FadeTime)
	{
		while (audioSource.volume > 0)
		{
			// Volume falls by startVolume every FadeTime seconds: startVolume 1, FadeTime 0.15 and
			// 0.015 s frames give 0.1 per frame, so about ten frames.
			audioSource.volume -= startVolume * Time.deltaTime / FadeTime;
			yield return null;
		}

		audioSource.Stop();
		audioSource.volume = startVolume;
	}

	internal void EnableSound()
	{
		audioSource.volume = startVolume;
	}

	internal void DisableSound()
	{
		// Stopping coroutines first keeps a fade from finishing by setting the volume back to
		// startVolume.
		StopAllCoroutines();
		audioSource.volume = 0;
	}
}
