/*
 * Keeps one music player alive across scenes and plays it only in the mainmenu scene. Call Yenile
 * again after a scene or setting change.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuMusic : MonoBehaviour {
	public AudioSource audioSource;

	public void Start(){
		DontDestroyOnLoad (gameObject);
		GameState.mainMenuMusic = this;
		Yenile ();
	}

	public void Yenile(){
		// Only an explicit False turns music off, so a missing preference counts as on.
		bool muzikAcik = PlayerPrefs.GetString ("b_music") == "False" ? false : true;
		if( SceneManager.GetActiveScene ().name == "mainmenu" && muzikAcik != false){
			audioSource.Play ();
		}else {
			audioSource.Pause ();
		}
	}
		
}
