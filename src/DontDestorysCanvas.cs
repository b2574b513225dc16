/*
 * Keeps the first instance of this canvas alive across scene loads and destroys any later copy, so
 * the static i always points at the surviving one.
 */
using UnityEngine;
using UnityEngine.UI;

public class DontDestorysCanvas : MonoBehaviour
{
    public static DontDestorysCanvas i;

	private void Awake()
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
}
