/*
 * Shows the equipped knife on the player: Yenile activates one model from Modeller, fires that
 * model's animator trigger and applies matching materials, and in scene game2 the player's first
 * material becomes the equipped glove's. The model comes from the knife's base name through
 * ItemBilgi.ModelIdGetir unless knifePicsModelId overrides it. In bicakResimMode the animator is
 * skipped and materyal_index picks the materials instead of the equipped knife.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class KnifeController : MonoBehaviour
{
    public GameObject[] Modeller;
    public SkinnedMeshRenderer PlayerMeshRenderer;
    public ItemBilgi ItemBilgi;
    public Animator PlayerAnimator;

    private enum ModelBilgi
    {
        M9Bayonet = 0,
        Karambit = 1,
        Watch = 2
    }

    private MeshRenderer rendBicak;
    private MeshRenderer rendSaat;

    private  SkinnedMeshRenderer rendBicakResimMode;

    public float changeInterval = 2.0f;

    public int materyal_index;

    public int knifePicsModelId = -1;
    public bool bicakResimMode;
    /// <summary>
    /// Renderer.materials returns a copy, so slot 0 is replaced in the copy and the array assigned
    /// back; the path is loaded through Resources and must lie in a Resources folder.
    /// </summary>
    public void eldivenMaterialDuzenle() {

        if (SceneManager.GetActiveScene().name == "game2")
        {
            var eldiven_material = Resources.Load<Material>(this.ItemBilgi.MaterialPathEldivenler[InventoryHelpers.aktifEldiven]);

            var materials = PlayerMeshRenderer.materials;
            materials[0] = eldiven_material;

            PlayerMeshRenderer.materials = materials;

        }

        
    }

    public void Yenile()
    {
        // Same key that InventoryHelpers.aktifBicak writes; 0 when unset.
        int bicakIdx = PlayerPrefs.GetInt("aktifbicak");

        var bicakBase = this.ItemBilgi.IsimlerBase[bicakIdx];
        var modelId = this.ItemBilgi.ModelIdGetir(bicakBase);

        // Any value of 0 or more replaces the looked-up model id.
        if( knifePicsModelId >= 0 )
        {
            modelId = knifePicsModelId;
        }

        modelleriGizle();
        Modeller[modelId].SetActive(true);

        GameObject bicakObj = Modeller[modelId];

        // MateryalDegistir reads rendBicak, so it must be set here before either call below.
        rendBicak = bicakObj.GetComponent<MeshRenderer>();

        if (!bicakResimMode)
        {
            var animTrigerStr = this.ItemBilgi.IsimlerBaseTekil[modelId];
            if (PlayerAnimator != null)
            {                
                PlayerAnimator.SetTrigger(animTrigerStr);
            }
            else
            {
                print("PlayerAnimator null");
            }
            MateryalDegistir(bicakIdx);
        }
        else
        {
            MateryalDegistir(materyal_index);
        }
    }

    void Start () {
        
        this.Yenile();
        eldivenMaterialDuzenle();

        i = this;
    }

    public static KnifeController i;

    void modelleriGizle()
    {
        foreach (var modelObj in Modeller)
        {
            modelObj.SetActive(false);
        }
    }

    /// <summary>
    /// Chooses slots by the shown model's object name: butterfly sets single materials on the
    /// object, its child 1 and that child's child 1; eldiven swaps slot 0 for a glove material from
    /// Resources; a spinner name needs at least three slots; any other model needs two,
    /// MaterialsSap in slot 0 and Materials in slot 1.
    /// </summary>
    public void MateryalDegistir(int m_index)
    {        
        if (rendBicak.gameObject.name == "butterfly")
        {
            var parentGo = rendBicak.gameObject;
            var parentGoChild1 = parentGo.transform.GetChild(1).gameObject;
            var metal = parentGoChild1.transform.GetChild(1).gameObject;

            parentGo.GetComponent<MeshRenderer>().materials = new Material[] { this.ItemBilgi.MaterialsSap[m_index] };
            metal.GetComponent<MeshRenderer>().materials = new Material[] { this.ItemBilgi.MaterialsSap[m_index] };
            parentGoChild1.GetComponent<MeshRenderer>().materials = new Material[] { this.ItemBilgi.Materials[m_index] };

        }
        else if (rendBicak.gameObject.name == "eldiven")
        {
            var materials = rendBicak.materials;
            materials[0] = Resources.Load<Material>(this.ItemBilgi.MaterialPathEldivenler[m_index]);
            rendBicak.materials = materials;
        }
        else if (rendBicak.gameObject.name.StartsWith("spinner"))
        {
            var materialsSpin = rendBicak.materials;
            materialsSpin[0] = this.ItemBilgi.Materials[m_index];
            materialsSpin[1] = this.ItemBilgi.MaterialsSap[m_index];
            materialsSpin[2] = this.ItemBilgi.MaterialsSpinnerEk[m_index];
            rendBicak.materials = materialsSpin;
        }
        else
        {
            var materials = rendBicak.materials;
            materials[0] = this.ItemBilgi.MaterialsSap[m_index];
            materials[1] = this.ItemBilgi.Materials[m_index];
            rendBicak.materials = materials;
        }
    }
    
}
