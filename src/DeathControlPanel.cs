/*
 * Lists death names as children of this panel and removes each after DestroyTime seconds. Start
 * clears any placeholder children and sets the static instance that AddDeath uses.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeathControlPanel : MonoBehaviour {

    public static DeathControlPanel i;

    public GameObject panelItem;
    private float DestroyTime = 3;

    void Start () {
        i = this;
        foreach (Transform child in transform)// clean childs
        {
            Destroy(child.gameObject);
        }
    }

    public static void AddDeath(string name)
    {
        GameObject panel = Instantiate(i.panelItem);

        DeathControlPanelItem panelClass = panel.GetComponent<DeathControlPanelItem>();
    
        // SetParent adds the entry as the last child, so the newest name appears at the end,
        // unlike the chat list.
        panel.transform.SetParent(i.transform, false);
        panelClass.txt_namedeath.text = name;
        panelClass.StartDestroy(i.DestroyTime);
    }

}
