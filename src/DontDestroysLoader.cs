/*
 * Adds the DontDestroys scene on top of the current one the first time any instance starts; the
 * static loaded flag stops every later Start from adding it again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DontDestroysLoader : MonoBehaviour {

	static bool loaded;

	void Start () {
		if (!loaded) 
		{
			loaded = true;
			SceneManager.LoadScene("DontDestroys", LoadSceneMode.Additive);
		}
	}

}
