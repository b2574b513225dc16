/*
 * Logs touch and key diagnostics every frame while the static DebugActive is true, and can load
 * TouchDebugScene. Start needs DontDestorysCanvas.i to exist already, and makes that canvas
 * visible.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TouchDebugTest : MonoBehaviour 
{
	public static bool DebugActive = true;

	void Update () 
	{
		if (!DebugActive)
			return;
		
		string info = string.Empty;

		int tapToplam = 0;

		// The logged line starts with the touch count, followed by each touch's tap count. For
		// example, "2 1 3 " means two touches with 1 and 3 taps.
		info += Input.touchCount + " ";
		for (int i=0; i<Input.touchCount; i++)
		{
			info += Input.GetTouch (i).tapCount + " ";
			tapToplam += Input.GetTouch (i).tapCount;
		}

		// This screen uses a looser trigger than TouchDebug: more than 15 taps across five or more
		// touches.
		if (tapToplam>15 && Input.touchCount>=5) 
		{
			info += "+";
			LoadTouchDebugScene ();
		}

		if (Input.GetKey (KeyCode.V)) 
		{
			info += "+V+";
			LoadTouchDebugScene ();
		}

		if (Input.GetKeyDown (KeyCode.B)) 
		{
			info += "+B+";
		}

		Debug.Log (info);
	}

	void Start()
	{
		DontDestorysCanvas.i.gameObject.SetActive (true);
	}

	void LoadTouchDebugScene ()
	{
        SceneManager.LoadScene ("TouchDebugScene");
    }
}
