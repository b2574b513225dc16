/*
 * Registers itself in GameState as the shared loading panel and shows or hides the panel; Text
 * reads and writes its label.
 */
using UnityEngine;
using UnityEngine.UI;


public class LoadingManager : MonoBehaviour
{
    public GameObject PanelLoading;
    public Text txtLoading;

    public string Text
    {
        get
        {
            return txtLoading.text;
        }
        set
        {
            txtLoading.text = value;
        }
    }

    public void Goster()
    {
        PanelLoading.SetActive(true);
    }

    public void Gizle()
    {
        PanelLoading.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        GameState.LoadingManager = this;
        // The panel is centred and hidden at start, so it only appears when Goster is called.
        PanelLoading.transform.localPosition = Vector3.zero;
        PanelLoading.SetActive(false);
    }
}
