/*
 * Shows the prize scene for a won knife, spinner or glove: it hides every model, turns on the one
 * that matches, gives it the prize's materials, starts the reveal animation and opens the panel.
 * Start hides all models and the panel and centres the panel.
 */
using UnityEngine;

public class KutuBicakSahneManager : MonoBehaviour
{
    public GameObject[] Modeller;
    public ItemBilgi ItemBilgi;
    public Animator KutuAcAnimator;
    public UnityEngine.UI.Text txtIsim, txtIsimBase;

    public GameObject panelBicakSahne;

    public MeshRenderer EldivenMeshRenderer;
    public GameObject go_eldiven;

    public void DegistirEldiven(string isim, int eldivenIndex)
    {
        this.txtIsim.text = isim;
        this.txtIsimBase.text = "Glove";
        foreach (GameObject item in Modeller)
        {
            item.SetActive(false);
        }
        go_eldiven.SetActive(true);
        // Unused assets are unloaded before the new glove material is loaded from Resources by the
        // path stored at the glove index.
        Resources.UnloadUnusedAssets();
        Material mat = Resources.Load<Material>(ItemBilgi.MaterialPathEldivenler[eldivenIndex]);
        // Unity's materials property returns a copy, so slot 0 is changed on the copy and the
        // whole array is set back.
        var mats = EldivenMeshRenderer.materials;
        mats[0] = mat;
        EldivenMeshRenderer.materials = mats;
        KutuAcAnimator.SetTrigger("Oynat");

        panelBicakSahne.SetActive(true);
    }
    // Use this for initialization
    public void Start()
    {
        foreach (GameObject item in Modeller)
        {
            item.SetActive(false);
        }
        panelBicakSahne.SetActive(false);

        panelBicakSahne.transform.localPosition = Vector3.zero;
    }

    public void Degistir(string isim, string isimBase, int materyalIndex)
    {
        txtIsim.text = isim;
        txtIsimBase.text = isimBase;
        // The model is chosen by the base name, not the id; the id only indexes the material
        // arrays.
        int modelId = ItemBilgi.ModelIdGetir(isimBase);
			
        foreach (GameObject item in Modeller)
        {
            item.SetActive(false);
        }

        Modeller[modelId].SetActive(true);
        var materials = ItemBilgi.Materials;
        var materialsSap = ItemBilgi.MaterialsSap;
				var materialsSpinnerEk = ItemBilgi.MaterialsSpinnerEk;


        GameObject go = Modeller[modelId];

        MeshRenderer renderer = go.GetComponent<MeshRenderer>();


        // The butterfly model is a chain of three objects: the root and the grandchild get the
        // handle material and the middle child gets the main material.
        if (renderer.gameObject.name == "butterfly")
        {
            GameObject parentGo = renderer.gameObject;
            GameObject parentGoChild = parentGo.transform.GetChild(0).gameObject;
            GameObject parentGoGrandChild = parentGoChild.transform.GetChild(0).gameObject;

            parentGo.GetComponent<MeshRenderer>().materials = new Material[] { materialsSap[materyalIndex] };
            parentGoGrandChild.GetComponent<MeshRenderer>().materials = new Material[] { materialsSap[materyalIndex] };
            parentGoChild.GetComponent<MeshRenderer>().materials = new Material[] { materials[materyalIndex] };
        }

        else if (renderer.gameObject.name == "spinner")
        {
            Debug.LogWarning("KutuBicakSahneManager Degistir spinner");
	// The spinner needs three material slots: main, handle, then the extra spinner material from
	// the same index.
	var rendererMaterials = renderer.materials;
            rendererMaterials[0] = materials[materyalIndex];
            rendererMaterials[1] = materialsSap[materyalIndex];
						rendererMaterials[2] = materialsSpinnerEk[materyalIndex];//3. material eklendi.

            renderer.materials = rendererMaterials;
        }

        else {
            // Other models use two slots, handle first and main second, the reverse of the spinner
            // order.
            var rendererMaterials = renderer.materials;
            rendererMaterials[0] = materialsSap[materyalIndex];
            rendererMaterials[1] = materials[materyalIndex];

            renderer.materials = rendererMaterials;
        }

        KutuAcAnimator.SetTrigger("Oynat");

        panelBicakSahne.SetActive(true);
    }
}
