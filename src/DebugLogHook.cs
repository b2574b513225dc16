/*
 * Builds a newest-first text log in HandleLog by putting each entry's type and message in front of
 * the previous text and showing the result in debugText.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugLogHook : MonoBehaviour
{
    public Text debugText;
    string newtext;
    public string output = string.Empty;
    public string stack = string.Empty;

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void HandleLog(string logString, string stackTrace, LogType type)
    {
        newtext = type.ToString() + " " + logString + " \n" + newtext;
        // Cuts the text to its first 5000 characters, so the oldest entries at the end are lost
        // first.
        if (newtext.Length > 5000)
            newtext = newtext.Substring(0, 5000);
        debugText.text = newtext;
    }
}
