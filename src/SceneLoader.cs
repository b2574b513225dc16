/*
 * Loads a scene by name in single mode, so current scenes are replaced and only DontDestroyOnLoad
 * objects remain.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour {

	public SceneLoader ()
	{
	}

	public void LoadScene(string sceneName)
	{
		SceneManager.LoadScene (sceneName);
	}
}
