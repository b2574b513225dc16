/*
 * Holds a translation key and runs Translate once on Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class TranslateTextController : MonoBehaviour
{
    public string TranslationKey;

    void Start()
    {
		Translate();		
    }

    public void Translate()
    {		
    }
}
