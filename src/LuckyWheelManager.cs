/*
 * Runs the lucky-wheel screen. Spending a wheel credit picks one of twelve wheel segments at
 * random, rotates the wheel image to that segment and resolves it into a prize through
 * OlasilikManager. The prize can be a knife, a glove, a spinner draw or a coin amount, and it goes
 * to the inventory at once. LuckyWheelAnimasyonBitti later shows the prize and restores the
 * button, reading the secilenItem stored during the spin. A once-per-second tick decides whether a
 * rewarded video may grant an extra credit after the bonus countdown runs out. Start must run
 * first, since it builds the OlasilikManager the spin uses.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LuckyWheelManager : MonoBehaviour
{
    public ItemBilgi ItemBilgi;
    public GameObject PanelLoading;
    private KutuItemBilgi secilenItem;
    public KutuBicakSahneManager bicakSahne;
    public GameObject BtnKutuAc;
    public Text BtnKutuAcText;
    public AudioSource AudioKutuAc;
    public Text txt_coin;
    public Text txtHeader;
    public Animator LuckyWheelAnimator;
    public int WheelFiyat;
    public GameObject imgWheel;
    private OlasilikManager olasilikManager;

    public Text txt_wheelcredit;
    public Text txt_nextcredit;
    public Text txt_nextbonus;
    public Text lbl_nextbonus;
    public Text txt_bonusdesc;
    public Text txt_reklamvar;
    public GameObject go_RewardedAd_banner;
    public GameObject btn_extraspin;

    bool spinning = false;

    /// <summary>
    /// Remaining bonus countdown, 1200 minus the stored timer; it goes negative once the timer
    /// passes 1200, e.g. a timer of 1500 gives -300, which KalanSureGuncelle treats as the
    /// countdown having run out.
    /// </summary>
    public int WheelCreditBonusKalanSure
    {
        get
        {
            return 1200 - Prefs.LuckyWheelTimer;
        }
    }

    /// <summary>
    /// Grants one wheel credit for a watched rewarded video and restarts the countdown: with the
    /// timer at 0 the remaining value is back to 1200, so the next tick hides the extra-spin button
    /// again.
    /// </summary>
    public void OdulluVideoIzlendi()
    {
        Prefs.LuckyWheelTimer = 0;
        InventoryHelpers.WheelCredit++;
        InventoryHelpers.WheelCreditBonusSonEklenme = GameUtils.unixTime;

        BtnKutuAcYenile();
        ReloadCoinText();
    }

    public void KalanSureGuncelle()
    {
        if (WheelCreditBonusKalanSure < 0 && Advertisements.Instance.IsRewardVideoAvailable())
        {
            // The spinning check keeps the offer hidden while a spin is still animating, because
            // the credit for that spin was already spent and the count can read zero.
            if(InventoryHelpers.WheelCredit <= 0 && !spinning)
            {
                btn_extraspin.SetActive(true);  //zero spins and a rewarded video is available, so the player can spin
            }
            else
            {
                btn_extraspin.SetActive(false); //if player has spins, hide rewarded ads
            }
        }
        else
        {
            go_RewardedAd_banner.SetActive(false);
            btn_extraspin.SetActive(false);
        }

        txt_nextbonus.gameObject.SetActive(true);
        lbl_nextbonus.gameObject.SetActive(true);

        txt_nextbonus.text = GameUtils.KalanSureText(WheelCreditBonusKalanSure);

        // Cleared first so the hint disappears once the countdown reaches zero or below.
        txt_bonusdesc.text = string.Empty;
        if (WheelCreditBonusKalanSure > 0)
        {
            txt_bonusdesc.text = "You must play " + TimeManager.RenderTime(WheelCreditBonusKalanSure) + " minutes to turn the wheel.";
        }
    }

    public void ReloadCoinText()
    {
        txt_coin.text = InventoryHelpers.Coin.ToString();
        txt_wheelcredit.text = InventoryHelpers.WheelCredit.ToString();
    }
    /// <summary>
    /// Sets the final rotation directly from the segment index, with twelve 30-degree slices and
    /// the angle centred in each: index 0 gives 15 degrees and index 11 gives 345; the trigger then
    /// plays the spin.
    /// </summary>
    public void LuckyWheelCevir(int idx_sonuc)
    {
        int aci = 15 + idx_sonuc * 30;
        imgWheel.transform.rotation = Quaternion.Euler(0, 0, aci);
        LuckyWheelAnimator.SetTrigger("oynat");
    }

    /// <summary>
    /// Only presentation, sounds and analytics happen here, because the prize was already credited
    /// in On_BtnLuckyWheel; it reads secilenItem, so SecilenItemBelirle must have run for this
    /// spin.
    /// </summary>
    public void LuckyWheelAnimasyonBitti()
    {
        Debug.LogWarning("Lucky Wheel animasyon bitti.");
        if (secilenItem.tip == KutuItemTipi.Knife)
        {
            bicakSahne.Degistir(secilenItem.isim, secilenItem.isimBase, secilenItem.id);
            Object.FindObjectOfType<AudioManager>().soundMusic("caseopen"); //play case open sound

            if (GameState.AnalyticsManager != null)
            {
                GameState.AnalyticsManager.AnalyticsKutuBicakDusuruldu(secilenItem.isim, secilenItem.isimBase, secilenItem.id);
            }
        }

        // Coins were added at spin time, so the counter is only refreshed here to reveal the new
        // total.
        if (secilenItem.tip == KutuItemTipi.Bp)
        {
            txt_coin.text = InventoryHelpers.Coin.ToString();
            if (GameState.AnalyticsManager != null)
            {
                GameState.AnalyticsManager.AnalyticsKutuBpDusuruldu(InventoryHelpers.Coin.ToString());
            }
        }

        if (secilenItem.tip == KutuItemTipi.Glove)
        {
            Object.FindObjectOfType<AudioManager>().soundMusic("caseopen"); //play case open sound
            bicakSahne.DegistirEldiven(secilenItem.isim, secilenItem.id);
        }
        // Clearing spinning lets KalanSureGuncelle offer the rewarded extra spin again on its next
        // tick.
        spinning = false;
        BtnKutuAcYenile();
        if (BtnKutuAc != null)
        {
            BtnKutuAc.SetActive(true);
        }
    }

    /// <summary>
    /// Maps a segment index to a prize; WheelItemTipleri needs at least twelve entries because the
    /// index ranges from 0 to 11. Knife, glove and spinner set GameState.KutuCesidi before drawing,
    /// since OlasilikManager reads it to choose its weight table. An entry matching none of the
    /// cases leaves secilenItem as it was.
    /// </summary>
    private void SecilenItemBelirle(int carkid)
    {
        string secilenTip = WheelItemTipleri[carkid];
        if (secilenTip == "knife")
        {
            GameState.KutuCesidi = KutuCesidi.Knife;
            int itemId = olasilikManager.RastgeleItemId();
            secilenItem = olasilikManager.ItemBilgiGetir(itemId);
        }
        if (secilenTip == "glove")
        {
            GameState.KutuCesidi = KutuCesidi.Glove;
            int itemId = olasilikManager.RastgeleItemId();
            secilenItem = olasilikManager.ItemBilgiGetir(itemId);
        }
        if (secilenTip == "spinner")
        {
            // Spinner segments draw from the spinner weights, but ItemBilgiGetir treats this kind
            // as a knife, so the prize is filled from the knife lists.
            GameState.KutuCesidi = KutuCesidi.Spinner;
            int itemId = olasilikManager.RastgeleItemId();
            secilenItem = olasilikManager.ItemBilgiGetir(itemId);
        }
        // Coin segments carry their amount after the prefix, e.g. "bp50" becomes 50 through
        // Replace and int.Parse; no item is drawn.
        if (secilenTip.StartsWith("bp"))
        {
            secilenItem = new KutuItemBilgi();
            secilenItem.tip = KutuItemTipi.Bp;
            secilenItem.bp = int.Parse(secilenTip.Replace("bp", string.Empty));
        }
    }
    public string[] WheelItemTipleri;
    /// <summary>
    /// Spends one credit and credits the prize here, before the animation ends; the button is
    /// hidden until LuckyWheelAnimasyonBitti shows it again.
    /// </summary>
    public void On_BtnLuckyWheel()
    {
        txt_coin.text = InventoryHelpers.Coin.ToString();

        //normally button will be hidden if no wheel credits, but just in case
        if (InventoryHelpers.WheelCredit > 0)
        {
            BtnKutuAc.SetActive(false);
            InventoryHelpers.WheelCredit--;
            ReloadCoinText();
            spinning = true;

            LuckyWheelAnimator.SetTrigger("oynat");
            AudioKutuAc.Play();

            // Integer Random.Range excludes the upper bound, so carkid runs from 0 to 11, matching
            // the twelve slices in LuckyWheelCevir.
            int carkid = UnityEngine.Random.Range(0, 12);
            LuckyWheelCevir(carkid);
            // Rotation and prize selection share carkid, so the wheel stops on the segment that is
            // actually awarded.
            SecilenItemBelirle(carkid);

            Debug.LogWarning("secilenItem.tip: " + secilenItem.tip);
            if (secilenItem.tip == KutuItemTipi.Knife)
            {
                InventoryHelpers.InventoryEkle(secilenItem.id);
                Debug.LogWarning("secilenItem: " + secilenItem.id);
            }
            if (secilenItem.tip == KutuItemTipi.Bp)
            {
                Debug.LogWarning("secilenItem.bp: " + secilenItem.bp);
                InventoryHelpers.Coin += secilenItem.bp;
            }
            if (secilenItem.tip == KutuItemTipi.Glove)
            {
                InventoryHelpers.InventoryEkle(secilenItem.id + 1000); // gloves are stored with an offset of 1000
                Debug.LogWarning("Glove secilenItem.id " + secilenItem.id);
            }
        }
    }

    /// <summary>
    /// Registers itself in GameState, starts the one-second countdown tick and builds the
    /// probability tables before any spin can be made.
    /// </summary>
    void Start()
    {
        GameState.luckyWheelManager = this;

        // InvokeRepeating finds the method by its string name, so renaming KalanSureGuncelle stops
        // the tick without a compile error.
        InvokeRepeating("KalanSureGuncelle", 0f, 1f);

        InitKutu();

        txt_coin.text = InventoryHelpers.Coin.ToString();
        BtnKutuAc.SetActive(true);
        BtnKutuAcYenile();

        if (GameState.mainMenuMusic)
        {
            GameState.mainMenuMusic.Yenile();
        }

        DynamicGI.UpdateEnvironment();


        //Give one free spin
        if (!Prefs.FreeWheelSpended)
        {
            // Pushes the timer far past 1200 so the remaining time is negative and the rewarded
            // extra spin can be offered right away; the flag makes this happen only once.
            Prefs.LuckyWheelTimer = 999999;
            Prefs.FreeWheelSpended = true;
        }
    }

    List<KutuItem> itemler = new List<KutuItem>();
    bool initedKutu = false;

    void InitKutu()
    {
        if (!initedKutu)
        {
            go_RewardedAd_banner.SetActive(false);
            btn_extraspin.SetActive(false);

            txt_nextbonus.gameObject.SetActive(false);
            lbl_nextbonus.gameObject.SetActive(false);

            // Shares the item tables with InventoryHelpers and the new OlasilikManager;
            // BaslangicDegerleriniAyarla must run before any RastgeleItemId call, because the
            // cumulative tables are built there.
            InventoryHelpers.ItemBilgi = this.ItemBilgi;

            olasilikManager = new OlasilikManager();
            olasilikManager.ItemBilgi = this.ItemBilgi;
            olasilikManager.BaslangicDegerleriniAyarla();
            ReloadCoinText();
            BtnKutuAcYenile();
        }
    }
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            On_BtnClose();
        }
    }
    public void On_BtnClose()
    {
        PanelLoading.SetActive(true);
        SceneManager.LoadScene("mainmenu");
    }
    /// <summary>
    /// Restyles the spin button for the current credit count by changing only its colour and label;
    /// On_BtnLuckyWheel checks the credit again itself.
    /// </summary>
    public void BtnKutuAcYenile()
    {
        if (InventoryHelpers.WheelCredit <= 0)
        {
            BtnKutuAc.GetComponent<Image>().color = Color.gray;
            BtnKutuAcText.text = "NO WHEEL CREDIT";
        }
        else
        {
            BtnKutuAc.GetComponent<Image>().color = new Color(38f / 255, 180f / 255, 98f / 255);
            BtnKutuAcText.text = "TURN THE WHEEL";
        }
    }
}
