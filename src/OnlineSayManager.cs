/*
 * Runs the main menu's per-map online counters: InitPanels collects the panels once at Start,
 * ReloadPanels fills them from NetworkMainMenu's counts, and EmptyPanels hides them all.
 */
using UnityEngine;
using SocketIO;
using System.Collections.Generic;
using UnityEngine.UI;

public class OnlineSayManager : MonoBehaviour
{

    public static OnlineSayManager i;
    public List<PnlOnlineSay> listPnlOnlineSay;//list PnlOnlineSay
    public Text txtTotalOnline;

    void Start()
    {
        i = this;

        txtTotalOnline.gameObject.SetActive(false);

        InitPanels();
    }

    void InitPanels()
    {
        Debug.Log("InfoBas");
        listPnlOnlineSay = new List<PnlOnlineSay>();
        // FindObjectsOfTypeAll also returns inactive objects, so panels hidden in the scene are
        // still collected.
        PnlOnlineSay[] pnls = Resources.FindObjectsOfTypeAll<PnlOnlineSay>();
        Debug.Log("InfoBas2: " + pnls.Length);
        foreach (PnlOnlineSay pnl in pnls)
        {
            // Reload runs first so that panels with mainmenuElle set compute their key; only
            // panels with a non-empty key are kept, and they stay hidden until ReloadPanels shows
            // them.
            pnl.Reload();
            if (!string.IsNullOrEmpty(pnl.ServerMapIsimKontrol))
            {
                listPnlOnlineSay.Add(pnl);
                pnl.gameObject.SetActive(false);//nasil gözükceği asenkron bekleniyor. 
            }
        }
        Debug.Log("InfoBas3: " + listPnlOnlineSay.Count);
    }

    //-------- EVENT Player up

    public void ReloadPanels()
    {
        Dictionary<string, int> dict = NetworkMainMenu.i.dictMapOnline;
        txtTotalOnline.text = NetworkMainMenu.i.totalOnline + " GAMERS ONLINE";
        txtTotalOnline.gameObject.SetActive(true);
        foreach (PnlOnlineSay pnl in listPnlOnlineSay)
        {
            // A panel shows only when its key is present with a count above zero; a missing key or
            // a count of zero hides it.
            if (dict.ContainsKey(pnl.ServerMapIsimKontrol))
            {
                int say = dict[pnl.ServerMapIsimKontrol];
                if (say > 0)
                {
                    pnl.txt_onlinesay.text = say.ToString() + " Players";
                    pnl.gameObject.SetActive(true);
                }
                else
                {
                    pnl.gameObject.SetActive(false);
                }
            }
            else
            {
                pnl.gameObject.SetActive(false);
            }
        }
    }

    //-------- EVENT Player down
    public void EmptyPanels()
    {
        Debug.Log("+++ EmptyPanels");
        txtTotalOnline.text = "---";
        txtTotalOnline.gameObject.SetActive(false);
        foreach (PnlOnlineSay pnl in listPnlOnlineSay)
        {
            pnl.gameObject.SetActive(false);
        }
        Debug.Log("--- EmptyPanels");
    }
}
