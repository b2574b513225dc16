/*
 * A persistent singleton that, while the static DebugActive is true, watches multi-touch tap
 * gestures and keys. It either loads TouchDebugScene or toggles the shared DontDestorysCanvas.
 * Start hides that canvas first, so it begins hidden.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TouchDebug : MonoBehaviour
{
	public static bool DebugActive = false;
	bool debugToggled;
	public static TouchDebug i;

	void Awake()
	{
		if (!i) 
		{
            i = this;
			DontDestroyOnLoad(gameObject);
        }
        else
        {
			Destroy(gameObject);
        }
	}

	void Start()
	{
		if (DontDestorysCanvas.i!=null) 
		{
			DontDestorysCanvas.i.gameObject.SetActive (false);
		}
	}

	void Update()
    {
		if (!DebugActive)
			return;
		
		// Adds up the tap counts of all current touches. For example, five fingers each tapped
		// three times sum to 15.
		int tapToplam = 0;
		for (int i=0; i<Input.touchCount; i++) 
		{
			tapToplam += Input.GetTouch (i).tapCount;
		}

		// Five touches summing exactly 15 taps load the debug scene. This check and the V key have
		// no hold-off, so the load is requested on every frame the condition holds.
		if (tapToplam == 15 && Input.touchCount == 5)
		{
			LoadTouchDebugScene();
        }

		if (Input.GetKey (KeyCode.V))
		{
			LoadTouchDebugScene();
		}

        // Four touches summing exactly 15 (for example 4, 4, 4, 3), or the B key, toggle the
        // canvas. debugToggled then blocks another toggle until debugToggleKapa runs 2 seconds
        // later.
        if (tapToplam == 15 && Input.touchCount==4 && !debugToggled)
        {
            ToggleDebugCanvas();
            debugToggled = true;

            Invoke("debugToggleKapa", 2);
        }

        if (Input.GetKey(KeyCode.B) && !debugToggled)
        {
            ToggleDebugCanvas();
            debugToggled = true;

            Invoke("debugToggleKapa", 2);
        }
    }

    void debugToggleKapa()
    {
        debugToggled = false;
    }

	void ToggleDebugCanvas()
    {
		Debug.Log ("ToggleDebugInfoTxt");
		if (DontDestorysCanvas.i!=null) 
		{
			// Sets the canvas to the opposite of its current active state, so each call flips its
			// visibility.
			DontDestorysCanvas.i.gameObject.SetActive (!DontDestorysCanvas.i.isActiveAndEnabled);
		}
    }

	void LoadTouchDebugScene ()
	{
        SceneManager.LoadScene ("TouchDebugScene");
    }
}
