/*
 * Puts a clip on the main camera's AudioSource and plays it at start. The static i gives other
 * code play and stop access.
 */
using UnityEngine;

public class AmbientAudioManager : MonoBehaviour
{
	public AudioClip clip;
	public static AmbientAudioManager i;

	void Awake () {
		i = this;
	}

	// Use this for initialization
	void Start ()
	{
		Camera.main.GetComponent<AudioSource> ().clip = clip;
		Camera.main.GetComponent<AudioSource> ().Play ();
	}

	public void PlayClip ()
	{
		Camera.main.GetComponent<AudioSource> ().Play ();
	}

	public void StopClip ()
	{
		Camera.main.GetComponent<AudioSource> ().Stop ();
	}
}
