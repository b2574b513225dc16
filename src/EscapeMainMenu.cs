/*
 * Loads the "mainmenu" scene on the frame Escape is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EscapeMainMenu : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("mainmenu");
        }
    }
}
