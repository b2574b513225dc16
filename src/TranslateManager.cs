/*
 * Registers itself in Managers on Start and records the system language. Lookups return the
 * Russian table for every language and give an empty string, with a logged error, for a missing
 * key.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TranslateManager : MonoBehaviour
{
	public static Dictionary<string, string> getTranslations(SystemLanguage lang)
	{
		if (lang == SystemLanguage.Russian)
			return TranslateContents.Russian;

		return TranslateContents.Russian;
	}


	public SystemLanguage lang;

    void Start()
    {		
		Managers.TranslateManager = this;
		lang = Application.systemLanguage;
	}

	public string getTranslation(string str)
	{
		Dictionary<string, string> currentdict = getTranslations(lang);
		// An empty string is returned for both a missing table and a missing key, so callers
		// cannot tell a failure from a real empty value.
		if(currentdict == null)
		{
			Debug.LogWarning("TRANSLATE: "+ lang + " icin dict yok");
			return string.Empty;
		}

		if (!currentdict.ContainsKey(str))
		{
			Debug.LogError("TRANSLATE: "+ str + " icin ceviri yok");
			return string.Empty;
		}
		
		return currentdict[str];
	}

	public void FindTextComponents()
	{

		// Only logs each Text component's current content.
		Text[]texts = FindObjectsOfType<Text>();
		
		
		foreach(Text t in texts)
		{
			Text txt = t.GetComponent<Text>();
			

			Debug.Log("Translate: "+txt.text);
		}
	}
}
