/*
 * Deletes every saved PlayerPrefs key and logs a warning when called from a UI hook.
 */
using UnityEngine;

public class DebugSceneScript : MonoBehaviour {

	public void OnDeleteAllPrefs()
	{
		PlayerPrefs.DeleteAll ();
		Debug.LogWarning ("deleted all prefs");
	}

}
