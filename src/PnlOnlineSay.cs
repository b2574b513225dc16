using UnityEngine;
using SocketIO;
using UnityEngine.UI;

public class PnlOnlineSay : MonoBehaviour
{

    public Text txt_onlinesay;
    //olması gereken main margin - ürettiğimiz map ismi
    public string ServerMapIsim; //map ismi - surf/projectx
    public string gameMode; //game modu - surf/bHop... lowy
    public bool mainmenuElle;

    public string ServerMapIsimKontrol;//main margin - projectx

    // Use this for initialization
    public void SetOnlineSayisi(int say)
    {
        this.txt_onlinesay.text = say.ToString() + " players";
    }

    void Start()
    {
        this.Reload();
    }

    public void Reload()
    {
        if (mainmenuElle)
        {
            string kontrol = GameState.GetServerMapIsim(this.gameMode, this.ServerMapIsim, 0, OyunSeviye.Easy);
            this.txt_onlinesay.text = kontrol;
            this.ServerMapIsimKontrol = kontrol;
        }

    }
}
