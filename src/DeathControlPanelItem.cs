/*
 * One death entry that holds its name text and destroys its own GameObject after the delay passed
 * to StartDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeathControlPanelItem : MonoBehaviour {

    public Text txt_namedeath;

    public void StartDestroy(float sec)
    {
        Invoke("_Destroy", sec);
    }

    private void _Destroy()
    {
        Destroy(this.gameObject);
    }
}
