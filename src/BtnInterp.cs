/*
 * Lets a UI button flip the interp flag on the scene's Network object and shows the flag's current
 * value in a label.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnInterp : MonoBehaviour
{
    Network net;
    public Text txt_interp;

    // Use this for initialization
    void Start()
    {
        net = FindObjectOfType<Network>();
        txt_interp.text = "interp " + net.interp;
    }

    public void On_btnInterp()
    {
        net.interp = !net.interp;
        txt_interp.text = "interp " + net.interp;
    }
}
