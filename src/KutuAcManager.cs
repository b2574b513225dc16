/*
 * Runs the case-opening screen for the case type in GameState.KutuCesidi: it builds weighted
 * random tables from ItemBilgi, fills a strip of 50 item cards and treats card 47 as the prize.
 * KutuAc first charges the player (a booster count, an extra case or coins), rebuilds the strip,
 * starts the scroll animation and puts the prize into the inventory or coin balance straight away.
 * KutuAcAnimasyonBitti, reached through GameState.kutuManager from an animation callback, then
 * shows the knife or glove scene, refreshes the coin text and the open button, and brings the
 * buttons back. The per-type properties at the end pick the odds, price and tables, and session
 * counters are sent as an analytics event when the screen closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class KutuAcManager : MonoBehaviour
{
    public GameObject KutuAcContent, KutuItem;
    public ItemBilgi ItemBilgi;
    public GameObject PanelKutuAc, PanelKutuAnim;
    public GameObject PanelLoading;
    /// <summary>
    /// Prize taken from card 47 of the most recently built strip; KutuAc awards it and
    /// KutuAcAnimasyonBitti shows it, so both depend on Reload having run first.
    /// </summary>
    private KutuItemBilgi secilenItem;
    public KutuBicakSahneManager bicakSahne;
    public Animator KutuKaydirAnimator;
    public GameObject BtnKutuAc,BtnKutuAcExtra;
    public Text BtnKutuAcText;
    public AudioSource AudioKutuAc;
    public Text txt_coin;
    public Text txtHeader;
    public GameObject[] CaseImages;

    /// <summary>
    /// Each entry holds the sum of the weights before it, e.g. weights {5,3,2} give {0,5,8};
    /// RastgeleItem scans these from the end to turn a roll into an index.
    /// </summary>
    private int[] bicakOlasilikKumulatif;
    private int[] bpOlasilikKumulatif;
    private int[] eldivenOlasilikKumulatif;
    private int[] spinnerOlasilikKumulatif;


    /// <summary>
    /// Sum of all weights in the matching table ({5,3,2} gives 10), used as the exclusive upper
    /// bound of the integer roll.
    /// </summary>
    private int bicakOlasilikToplam;
    private int bpOlasilikToplam;
    private int eldivenOlasilikToplam;
    private int spinnerOlasilikToplam;

    /// <summary>
    /// Session counters for the kutu_exit analytics event: cases opened, seconds on screen, and
    /// knives, coins and gloves won.
    /// </summary>
    int say_kutu, say_sn;
    int toplam_bicak, toplam_coin,toplam_glove;

    public GameObject pnlButonlarNormal;
    public GameObject imgBP;

    /// <summary>
    /// Last instance that ran Awake, set so other scripts can reach this manager without a scene
    /// lookup.
    /// </summary>
    public static KutuAcManager i;

    /// <summary>
    /// Card components of the current strip; KutuAcBosalt clears it before each new strip is built.
    /// </summary>
    private List<KutuItem> itemler = new List<KutuItem>();

    void Awake()
    {
        // KutuAnimasyonBittiKontrol finds the manager through GameState.kutuManager, so this must
        // be set before the first animation can end.
        i = this;
        GameState.kutuManager = this;
    }

    private bool initedKutu = false;
    public bool btn_kutuacaktif = false;

    void Start()
    {
        // Builds the tables and the first strip before the coin text and button are set from the
        // current balance.
        InitKutu();

        KutuResim(); //case image leri cagiyor.

        txt_coin.text = InventoryHelpers.Coin.ToString();//inventoryden coin gecmis oluyor.
        BtnKutuAc.SetActive(true);//kutu ac butonu bekliyor burada.
        BtnKutuAcYenile();//cointe gore butonu ayarliyor.

   
       
        if (GameState.mainMenuMusic) GameState.mainMenuMusic.Yenile();
        DynamicGI.UpdateEnvironment();

        // Adds one to say_sn every second, starting one second after Start, to time the visit for
        // analytics.
        InvokeRepeating("say_sure", 1f, 1f);

        // Booster cases hide the coin image and the normal button panel, and the button label
        // shows the booster count or wait time instead.
        if (GameState.KutuCesidi == KutuCesidi.Booster)
        {
            imgBP.SetActive(false);
            pnlButonlarNormal.SetActive(false);

            BtnKutuAcText.text = BoosterText();
        }
        else
        {
            imgBP.SetActive(true);
            pnlButonlarNormal.SetActive(true);
        }
    }

    /// <summary>
    /// With at least one booster case in stock this returns e.g. "3x BOOSTER CASE"; otherwise it
    /// shows how much play time is left until the timer reaches its target.
    /// </summary>
    public static string BoosterText()
    {
        if (Prefs.BoostCaseCount > 0)
        {
            return Prefs.BoostCaseCount + "x BOOSTER CASE";
        }
        else
        {
            int sure_kalan = BoostCaseManager.BoostCaseTimerTarget - Prefs.BoostCaseTimer;
            return String.Format("PLAY {0} TO GET BOOSTER CASE", TimeManager.RenderTime(sure_kalan));

        }

    }

    /// <summary>
    /// Escape leaves the screen the same way as the close button, including the analytics event.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            On_BtnClose();
        }
    }

    void say_sure()
    {
        say_sn++;
    }



    /// <summary>
    /// Rolls a random item and sends it straight to the knife scene without charging, adding to the
    /// inventory or playing the strip; names and image are looked up by id in the knife tables
    /// whatever the rolled type.
    /// </summary>
    public void DebugBicakSahne()
    {
        KutuItemBilgi item = RastgeleItem();

        secilenItem = item;
        secilenItem.isim = ItemBilgi.Isimler[item.id];
        secilenItem.isimBase = ItemBilgi.IsimlerBase[item.id];
        secilenItem.resim = ItemBilgi.Resimler[item.id];
        
        int modelId = UnityEngine.Random.Range(30, 34);
        bicakSahne.Degistir(secilenItem.isim, secilenItem.isimBase, secilenItem.id);
    }


    /// <summary>
    /// The tables must be built before Reload, because Reload rolls items from them; ItemBilgi is
    /// also handed to InventoryHelpers here before anything else runs.
    /// </summary>
    private void InitKutu()
    {
        if (initedKutu) return;

        InventoryHelpers.ItemBilgi = ItemBilgi;

        BaslangicDegerleriniAyarla();
        PanelKutuAc.transform.localPosition = Vector3.zero;
        Reload();
        BtnKutuAcYenile();

        // Header text comes from the enum name, e.g. Glove becomes "GLOVE CASE".
        txtHeader.text = string.Format("{0} CASE", GameState.KutuCesidi.ToString().ToUpper());
    }

    
    
    /// <summary>
    /// Charges the player, builds a new strip and awards its card 47 at once; the animation only
    /// shows a result that is already stored.
    /// </summary>
    public void KutuAc()
    {
        Debug.LogWarning("KutuAc()");

        bool kutuParasiKontrol = false;
        if (GameState.KutuCesidi == KutuCesidi.Booster)
        {
            kutuParasiKontrol = Prefs.BoostCaseCount > 0;

            if (!kutuParasiKontrol)
            {
                Debug.LogWarning("BoostCaseCount control gecemedi");
                return;
            }

            // Booster cases only use the stored count; coins are never checked or spent on this
            // path.
            Prefs.BoostCaseCount--;
        }
        else
        {
            // A free extra case is used before coins, so coins are taken only when ExtraCase is
            // zero or less.
            if (Prefs.ExtraCase > 0)
            {
                kutuParasiKontrol = true;
            }
            else
            {
                kutuParasiKontrol = InventoryHelpers.Coin >= KutuFiyat;
            }

            if (!kutuParasiKontrol)
            {
                Debug.LogWarning("Normal Case control gecemedi");
                return;
            }

            if (Prefs.ExtraCase > 0)
            {
                Prefs.ExtraCase--;
            }
            else if (Prefs.ExtraCase <= 0)
            {
                InventoryHelpers.Coin -= KutuFiyat;
            }
        }

        // Cleared while the strip scrolls and set again in KutuAcAnimasyonBitti.
        UnityAdsManagerKutu.i.anim_ready = false;


        // Both open buttons are hidden until the animation ends, so a second case cannot be
        // started mid-scroll.
        BtnKutuAc.SetActive(false);
        BtnKutuAcExtra.SetActive(false);

        // Reload rolls a new strip, so secilenItem below is the prize of this opening rather than
        // of the strip shown before.
        Reload();

        KutuKaydirAnimator.SetTrigger("oynat");
        AudioKutuAc.Play();
         
        print("isim: " + secilenItem.isim);
        Debug.LogWarning("secilenItem.tip: " + secilenItem.tip);
        if (secilenItem.tip == KutuItemTipi.Knife)
        {
            InventoryHelpers.InventoryEkle(secilenItem.id);
            Debug.LogWarning("secilenItem: " + secilenItem.id);

            toplam_bicak++;
        }

        if (secilenItem.tip == KutuItemTipi.Bp)
        {
            // Coins are added now, but txt_coin is only refreshed when the animation ends, so the
            // shown balance does not give away the prize early.
            InventoryHelpers.Coin += secilenItem.bp;

            toplam_coin += secilenItem.bp;
        }
        if (secilenItem.tip == KutuItemTipi.Glove)
        {
            // Gloves go into the same inventory as knives, stored with 1000 added to their id,
            // e.g. glove 4 as 1004.
            InventoryHelpers.InventoryEkle(secilenItem.id + 1000);
            Debug.LogWarning("Glove secilenItem.id " + secilenItem.id);
            toplam_glove++;
        }

        say_kutu++;
    }


    /// <summary>
    /// Called when the scroll animation ends; both parameters are ignored.
    /// </summary>
    public void KutuAcAnimasyonBitti(object gonderen, object veri)
    {
        if (secilenItem.tip == KutuItemTipi.Knife)
        {
            FindObjectOfType<AudioManager>().soundMusic("caseopen");
            bicakSahne.Degistir(secilenItem.isim, secilenItem.isimBase, secilenItem.id);

            if (GameState.AnalyticsManager != null)
            {
                GameState.AnalyticsManager.AnalyticsKutuBicakDusuruldu(secilenItem.isim, secilenItem.isimBase, secilenItem.id);
            }
        }
        if (secilenItem.tip == KutuItemTipi.Bp)
        {
            txt_coin.text = InventoryHelpers.Coin.ToString();
            if (GameState.AnalyticsManager != null)
            {
                GameState.AnalyticsManager.AnalyticsKutuBpDusuruldu(InventoryHelpers.Coin.ToString());
            }
        }

        if(secilenItem.tip==KutuItemTipi.Glove)
        {
            FindObjectOfType<AudioManager>().soundMusic("caseopen");
            Debug.LogWarning("KutuAcAnimasyonBitti Glove");
            bicakSahne.DegistirEldiven(secilenItem.isim, secilenItem.id);

        }

        // Re-checks the button after the prize and payment, since the balance or booster count has
        // changed.
        BtnKutuAcYenile();

        if (BtnKutuAc != null) BtnKutuAc.SetActive(true);
        if (BtnKutuAcExtra != null) BtnKutuAcExtra.SetActive(true);

        // Sets anim_ready back now that the strip has stopped.
        UnityAdsManagerKutu.i.anim_ready = true;
    }

    /// <summary>
    /// Shows the balance, then replaces the strip with a new one, which also picks a new
    /// secilenItem.
    /// </summary>
    public void Reload()
    {
        txt_coin.text = InventoryHelpers.Coin.ToString();
        KutuAcBosalt();
        KutuAcHazirla();
    }

    public void KutuAcBosalt()
    {
        // Only children that carry a KutuItem are destroyed, so other objects under the content
        // stay; Unity destroys them at the end of the frame, not at once.
        foreach (Transform child in KutuAcContent.transform)
        {
            KutuItem scr = child.GetComponent<KutuItem>();
            if (scr)
            {
                Destroy(child.gameObject);
            }
        }
        itemler.Clear();
    }

    /// <summary>
    /// Turns each weight list from ItemBilgi into a running-total array plus a grand total, both
    /// used by RastgeleItem.
    /// </summary>
    private void BaslangicDegerleriniAyarla()
    {
        bicakOlasilikToplam = 0;
        bpOlasilikToplam = 0;

        bicakOlasilikKumulatif = new int[ItemBilgi.Kuru1Olasilik.Length];
        bpOlasilikKumulatif = new int[ItemBilgi.KutuBpOlasilik.Length];
        eldivenOlasilikKumulatif = new int[ItemBilgi.KutuEldivenOlasiliklar.Length];
        spinnerOlasilikKumulatif = new int[ItemBilgi.KutuSpinnerOlasiliklar.Length];

        for (int i = 0; i < ItemBilgi.Kuru1Olasilik.Length; i++)
        {
            // The running total is stored before the weight is added, so entry 0 is always 0.
            bicakOlasilikKumulatif[i] = bicakOlasilikToplam;
            bicakOlasilikToplam += ItemBilgi.Kuru1Olasilik[i];
        }

        for (int i = 0; i < ItemBilgi.KutuBpOlasilik.Length; i++)
        {
            bpOlasilikKumulatif[i] = bpOlasilikToplam;
            bpOlasilikToplam += ItemBilgi.KutuBpOlasilik[i];
        }

        for (int i = 0; i < ItemBilgi.KutuEldivenOlasiliklar.Length; i++)
        {
            eldivenOlasilikKumulatif[i] = eldivenOlasilikToplam;
            eldivenOlasilikToplam += ItemBilgi.KutuEldivenOlasiliklar[i];
        }

        for (int i = 0; i < ItemBilgi.KutuSpinnerOlasiliklar.Length; i++)
        {
            spinnerOlasilikKumulatif[i] = spinnerOlasilikToplam;
            spinnerOlasilikToplam += ItemBilgi.KutuSpinnerOlasiliklar[i];
        }
    }

    /// <summary>
    /// Rolls one card: either a rare item of RareItemTipi from the current type's table or a coin
    /// reward from the BP table.
    /// </summary>
    private KutuItemBilgi RastgeleItem()
    {
        KutuItemBilgi sonuc = new KutuItemBilgi();

        // Unity's float Random.Range includes both 0 and 1.
        float rnd = UnityEngine.Random.Range(0f, 1f);

        // KutuOlasilik is the chance of a coin card: at 0.9 about one roll in ten is rare, and at
        // 0 (booster) every roll but an exact 0 is rare.
        if (rnd > KutuOlasilik)
        {
            sonuc.tip = RareItemTipi;
            // Integer Random.Range excludes its upper bound, so with total 10 the roll is 0 to 9.
            int rndKalan = UnityEngine.Random.Range(0, OlasilikToplam);
            // Walks down from the last entry and stops at the first start value not above the
            // roll: with {0,5,8}, a roll of 7 fails at 8 and stops at index 1, which covers rolls
            // 5 to 7.
            for (int i = OlasilikKumulatif.Length - 1; i >= 0; i--)
            {
                if (rndKalan >= OlasilikKumulatif[i])
                {
                    sonuc.id = i;
                    // Rare cards show only a generic label and image; card 47 gets its real name
                    // and image later in KutuAcHazirla.
                    sonuc.isim = string.Empty;
                    sonuc.isimBase = "Rare Item";
                    sonuc.resim = ItemBilgi.KutuRareResim;

                    break;
                }
            }
        }
        else
        {
            sonuc.tip = KutuItemTipi.Bp;

            // Same cumulative scan as above, over the BP table, giving the coin amount, its label
            // and its image.
            int rndKalan = UnityEngine.Random.Range(0, bpOlasilikToplam);
            for (int i = bpOlasilikKumulatif.Length - 1; i >= 0; i--)
            {
                if (rndKalan >= bpOlasilikKumulatif[i])
                {
                    sonuc.isim = ItemBilgi.KutuBpler[i].ToString();
                    sonuc.isimBase = "BP Coin";
                    sonuc.bp = ItemBilgi.KutuBpler[i];
                    sonuc.resim = ItemBilgi.KutuBpResimler[i];
                    break;
                }
            }
        }

        return sonuc;
    }

    /// <summary>
    /// Builds a fresh strip of 50 cards, with card 47 as the prize, and shifts the strip to a
    /// random start offset.
    /// </summary>
    private void KutuAcHazirla()
    {
        Vector3 KutuAnimPre = PanelKutuAnim.transform.localPosition;
        // Integer range, so the offset runs from -210 to 104.
        KutuAnimPre.x = UnityEngine.Random.Range(-210, 105);
        PanelKutuAnim.transform.localPosition = KutuAnimPre;

        for (var i = 0; i < 50; i++)
        {
            KutuItemBilgi item = RastgeleItem();


            GameObject obj = Instantiate(KutuItem);
            var kutu = obj.GetComponent<KutuItem>();

            kutu.BicakResim.sprite = item.resim;
            kutu.txt_isimbase.text = item.isimBase;
            kutu.txt_isim.text = item.isim;

            // Only card 47 is copied to secilenItem; for rare types its real name and image
            // replace the generic rare label.
            if (i == 47)
            {
                secilenItem = item;
                if (item.tip == KutuItemTipi.Knife)
                {
                    secilenItem.isim = ItemBilgi.Isimler[item.id];
                    secilenItem.isimBase = ItemBilgi.IsimlerBase[item.id];
                    secilenItem.resim = ItemBilgi.Resimler[item.id];
                }

                if (item.tip == KutuItemTipi.Glove)
                {
                    secilenItem.isim = ItemBilgi.IsimlerEldiven[item.id];
                    secilenItem.isimBase = "Glove";
                    // The glove prize takes its name from IsimlerEldiven and the image at index 0
                    // of Resimler.
                    secilenItem.resim = ItemBilgi.Resimler[0];
                }
            }

            itemler.Add(kutu);

            // Only stored here; the card's colour changes only when KutuItem.Yenile is called.
            kutu.bgColor = Color.black;
            // Passing false keeps the prefab's local position, rotation and scale under the
            // content object instead of its world position.
            obj.transform.SetParent(KutuAcContent.transform, false);
        }

        txt_coin.text = InventoryHelpers.Coin.ToString();
    }

    /// <summary>
    /// Sends the session counters as a kutu_exit custom event, then shows the loading panel and
    /// loads the main menu scene.
    /// </summary>
    public void On_BtnClose()
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("kutu", GameState.KutuCesidi.ToString());
        dict.Add("say_sn", say_sn);
        dict.Add("say_kutu", say_kutu);
        dict.Add("toplam_bicak", toplam_bicak);
        dict.Add("toplam_coin", toplam_coin);
        dict.Add("toplam_glove", toplam_glove);

        Analytics.CustomEvent("kutu_exit", dict);

        PanelLoading.SetActive(true);
        SceneManager.LoadScene("mainmenu"); //mainmenu geri gidis burada.
    }
    
    
    
    /// <summary>
    /// Compares the balance with the current type's price; for booster cases the price is 999999.
    /// </summary>
    public bool coin_yeterli
    {
        get
        {
            return InventoryHelpers.Coin >= KutuFiyat;
        }
    }

    /// <summary>
    /// Sets the open button's colour, grey or green, and btn_kutuacaktif: from the booster count
    /// for boosters, from the coin balance for other types.
    /// </summary>
    public void BtnKutuAcYenile()
    {
        if (GameState.KutuCesidi == KutuCesidi.Booster)
        {
            BtnKutuAcText.text = BoosterText();

            if (Prefs.BoostCaseCount <= 0)
            {
                BtnKutuAc.GetComponent<Image>().color = Color.gray;
                btn_kutuacaktif = false;
            }
            else
            {
                BtnKutuAc.GetComponent<Image>().color = new Color(38f / 255f, 180f / 255f, 98f / 255f);
                btn_kutuacaktif = true;
            }

            return;
        }

        // The price appears on the label only when the player cannot afford it; a green button
        // keeps its current text.
        if (InventoryHelpers.Coin < KutuFiyat)
        {
            BtnKutuAc.GetComponent<Image>().color = Color.gray;
            BtnKutuAcText.text = KutuFiyat.ToString() + "  ";

            btn_kutuacaktif = false;
        }
        else
        {
            BtnKutuAc.GetComponent<Image>().color = new Color(38f / 255f, 180f / 255f, 98f / 255f);

            btn_kutuacaktif = true;
        }
    }

    /// <summary>
    /// Shows the case picture for the type: Case uses 0, Glove 1, Spinner 2, Booster 3; other
    /// pictures are not switched off here.
    /// </summary>
    public void KutuResim()
    {
        if (GameState.KutuCesidi == KutuCesidi.Case)
        {
            CaseImages[0].SetActive(true);
        }
        if (GameState.KutuCesidi == KutuCesidi.Booster)
        {
            CaseImages[3].SetActive(true);
        }
        if (GameState.KutuCesidi == KutuCesidi.Glove)
        {
							CaseImages[1].SetActive(true);
        }
        if (GameState.KutuCesidi == KutuCesidi.Spinner)
        {
            CaseImages[2].SetActive(true);
        }
    }

    /// <summary>
    /// Chance of a coin card for each type; RastgeleItem treats anything above it as a rare roll.
    /// </summary>
    public float KutuOlasilik
    {
        get
        {
            if (GameState.KutuCesidi == KutuCesidi.Case)
            {
                return ItemBilgi.KutuBicakOlasilik;
            }
            if (GameState.KutuCesidi == KutuCesidi.Booster)
            {
                return 0;
            }
            if (GameState.KutuCesidi == KutuCesidi.Glove)
            {
               return ItemBilgi.KutuEldivenOlasilik;
            }
            if (GameState.KutuCesidi == KutuCesidi.Spinner)
            {
                return ItemBilgi.KutuSpinnerOlasilik; 
             }

            return 0;
        }
    }


    /// <summary>
    /// Booster and any type not listed get fixed prices (999999 and 100000) instead of a value from
    /// ItemBilgi.
    /// </summary>
    public int KutuFiyat
    {
        get
        {
            if (GameState.KutuCesidi == KutuCesidi.Case)
            {
                return ItemBilgi.KutuFiyatBicak;
            }
            if (GameState.KutuCesidi == KutuCesidi.Booster)
            {
                return 999999;
            }
            if (GameState.KutuCesidi == KutuCesidi.Glove)
            {
                return ItemBilgi.KutuFiyatEldiven;
            }
            if (GameState.KutuCesidi == KutuCesidi.Spinner)
            {
                return ItemBilgi.KutuFiyatSpinner;
            }

            return 100000;
        }
    }
   
    
    /// <summary>
    /// Case, Booster and Spinner roll knife-type prizes and Glove rolls gloves; any other type
    /// falls back to coin.
    /// </summary>
    public KutuItemTipi RareItemTipi
    {
        get
        {
            if (GameState.KutuCesidi == KutuCesidi.Case)
            {
                return KutuItemTipi.Knife;
            }
            if (GameState.KutuCesidi == KutuCesidi.Booster)
            {
                return KutuItemTipi.Knife;
            }
            if (GameState.KutuCesidi == KutuCesidi.Glove)
            {
                return KutuItemTipi.Glove;
            }
            if (GameState.KutuCesidi == KutuCesidi.Spinner)
            {
                return KutuItemTipi.Knife;
            }

            return KutuItemTipi.Bp;
        }
    }

    /// <summary>
    /// Booster shares the knife table with Case; a type not listed gets null.
    /// </summary>
    public int[] OlasilikKumulatif
    {
        get
        {
            if (GameState.KutuCesidi == KutuCesidi.Case)
            {
                return bicakOlasilikKumulatif;
            }
            if (GameState.KutuCesidi == KutuCesidi.Booster)
            {
                return bicakOlasilikKumulatif;
            }
            if (GameState.KutuCesidi == KutuCesidi.Glove)
            {
                return eldivenOlasilikKumulatif;
            }
            if (GameState.KutuCesidi == KutuCesidi.Spinner)
            {
                return spinnerOlasilikKumulatif;
            }
            return null;
        }
    }

    /// <summary>
    /// Must match the array returned by OlasilikKumulatif for the same type, since one bounds the
    /// roll and the other maps it to an index.
    /// </summary>
    public int OlasilikToplam
    {
        get
        {
            if (GameState.KutuCesidi == KutuCesidi.Case)
            {
                return bicakOlasilikToplam;
            }

            if (GameState.KutuCesidi == KutuCesidi.Booster)
            {
                return bicakOlasilikToplam;
            }
            if (GameState.KutuCesidi == KutuCesidi.Glove)
            {
               return eldivenOlasilikToplam;
            }
            if (GameState.KutuCesidi == KutuCesidi.Spinner)
            {
               return spinnerOlasilikToplam;
            }
            return 0;
        }
    }
}
