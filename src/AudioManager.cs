/*
 * Gives each named sound its own AudioSource at Awake. It then plays music or effects by name only
 * when the matching saved setting is exactly the string True. Stopping a sound ignores the
 * settings.
 */
using UnityEngine.Audio;
using System;
using UnityEngine;

public class AudioManager : MonoBehaviour {

	public Sound[] listSounds;

	void Awake () {
		foreach (Sound s in listSounds) {
			// All sources sit on this object and are created in Awake, so lookups by name work
			// from Start on.
			s.soundSource = gameObject.AddComponent<AudioSource> ();
			s.soundSource.clip = s.soundClip;

			s.soundSource.volume = s.soundVolume;
			s.soundSource.pitch = s.soundPitch;
			s.soundSource.loop = s.soundLoop;
		}
	}

	public void soundMusic(string name){
		if (PlayerPrefs.GetString ("b_music") == "True") {
			// Array.Find returns the first entry with the name, so later duplicates never play. A
			// missing pref reads as empty and stays silent.
			Sound s = Array.Find (listSounds, sound => sound.soundName == name);
			if (s == null) return;
			s.soundSource.Play ();
		}
	}

	public void soundSfx(string name){
		if (PlayerPrefs.GetString ("b_fx") == "True") {
			Sound s = Array.Find (listSounds, sound => sound.soundName == name);
			if (s == null)
				return;
			s.soundSource.Play ();
		} 
	}
	public void soundStop(string name){
		Sound s = Array.Find (listSounds, sound => sound.soundName == name);
		if (s == null) return;
		s.soundSource.Stop ();
	
	}
}

[System.Serializable]   	
public class Sound {
	public string soundName;
	public AudioClip soundClip;

	[Range (0f, 1f)]
	public float soundVolume;
	[Range (0f, 1f)]
	public float soundPitch;
	public bool soundLoop;

	[HideInInspector]
	public AudioSource soundSource;
}
