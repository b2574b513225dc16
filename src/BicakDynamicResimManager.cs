/*
 * At Start, creates one BicakResim copy for each index from MateryelIndexBaslangic to
 * MateryelIndexSon inclusive. Each copy's KnifeController is put in picture mode with ModelID and
 * a wrapped material index, and the copies are laid out on a five-column grid.
 */
using UnityEngine;
public class BicakDynamicResimManager : MonoBehaviour
{
    public GameObject BicakResim;
    public int ModelID = 1;
    public int MateryelIndexBaslangic = 10;
    public int MateryelIndexSon = 19;
    public ItemBilgi ItemBilgi;
    private float x = 0, z = 0;
    void Start()
    {
        for (var i = MateryelIndexBaslangic; i <= MateryelIndexSon; i++)
        {
            var bicakObj = Instantiate(BicakResim);
            var bicak = bicakObj.GetComponent<KnifeController>();

            // This wraps the index into the Materials range, so with 8 materials index 10 becomes
            // 2. An empty Materials array makes the modulo throw.
            int matIndex = i % ItemBilgi.Materials.Length;
            bicak.bicakResimMode = true;
            bicak.materyal_index = matIndex;
            bicak.knifePicsModelId = ModelID;
            bicakObj.transform.position = new Vector3(x, 0, z);
            x += 5;
            // The grid runs x through 0, 5, 10, 15 and 20. At 25, x wraps back to 0 and z steps 5
            // back.
            if (x >= 25) { z -= 5; x %= 25; }
        }
    }
    void Update()
    {

    }
}
