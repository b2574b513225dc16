/*
 * Shows the runtime platform's enum name, such as Android, in txtPlatform at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlatformTxt : MonoBehaviour {
    public Text txtPlatform;

	void Start () {
        txtPlatform.text = Application.platform.ToString();
    }

}
