using UnityEngine;
using UnityEngine.UI;
using X7.Misc;

public class OptionsIngameManager : MonoBehaviour
{
    public GameObject PanelOptionsIngame;

    public Color renkAktif, renkPasif, renkPasif2;

    public Text txtSensivity;
    public Text txtFovVal;

    public Slider sldSensivitySlider;
    public Slider sldFovSlider;

    public Image iControlBoth;
    public Image iControlJoystick, iControlTap;
    public Image iFx;
    public Image iMusic;

    public Image i180Btn;
    public Text t180Btn;

    public Image iHideGuiBtn;
    public Text tHideGuiBtn;
    public GameObject[] hideGuiObjectss;
    public Image[] hideGuiImages;
    public Image[] guiButtonImages;

    public static OptionsIngameManager i;

    public bool isShowing = false;
    private bool b_music;
    private bool b_fx;
    private bool b_hints;

    private Vector3 vel = Vector3.zero;

    public ControlTypesManager ctm;
    public Text txtNickPh;
    public Text txtNick;

    public Camera FovCamera;
    public GameObject pnlKingKose;
    public GameObject pnlKingOrta;
    public Text txtKingKose;

    void Awake()
    {
        GameState.OptionsInGame = this;
        i = this;
        if (Prefs.Sensivity < 0.5f)
        {
            Prefs.Sensivity = 1f;
        }
        if(Prefs.Fov < 10f)
        {
            Prefs.Fov = 60f;
        }
    }

    void Start()
    {
        if (Prefs.Sensivity < 0.5f)
        {
            Prefs.Sensivity = 1f;
        }
        if (Prefs.Fov < 10f)
        {
            Prefs.Fov = 60f;
        }
        GuiButtonColorChange();
        if (PanelOptionsIngame)
        {
            PanelOptionsIngame.SetActive(false);
            PanelOptionsIngame.transform.localPosition = Vector3.zero;
            UIGuncelle();
        }
        txtNickPh.text = Prefs.ServerNick;
        b_music = !(PlayerPrefs.GetString("b_music") == "False");
        b_fx = !(PlayerPrefs.GetString("b_fx") == "False");
        b_hints = Prefs.InGameHintsDisabled;
        butonlariGuncelleKaydet();
        if (GameState.mainMenuMusic)
        {
            GameState.mainMenuMusic.Yenile();
        }
    }

    public void UIGuncelle()
    {
        txtSensivity.text = Prefs.Sensivity.ToString("0.00");

        sldSensivitySlider.value = Prefs.Sensivity;
        sldFovSlider.value = Prefs.Fov;
        FovCamera.fieldOfView = Prefs.Fov;

        iControlBoth.color = renkAktif;
        iControlJoystick.color = renkAktif;
        iControlTap.color = renkAktif;

        i180Btn.color = (!Prefs.btn180Enabled ? renkPasif2 : renkAktif);
        t180Btn.text = (!Prefs.btn180Enabled ? "180 Off" : "180 On");

        iHideGuiBtn.color = !Prefs.HideGuiEnabled ? renkPasif2 : renkAktif;
        tHideGuiBtn.text = !Prefs.HideGuiEnabled ? "Hide GUI Off" : "Hide GUI On";
        HideGuiGuncelle();
    }

    public void HideGuiGuncelle()
    {
        bool hide = Prefs.HideGuiEnabled;
        foreach (GameObject go in hideGuiObjectss)
        {
            go.SetActive(!hide);
        }
        foreach (Image im in hideGuiImages)
        {
            Color c = im.color;
            if (hide)
            {
                c.a = 0;
            }
            else
            {
                c.a = 0.15f;
            }
            im.color = c;
        }
        if (string.IsNullOrEmpty(ChatServer.i.gameServerName) || txtKingKose.text == "nickname")
        {
            Debug.Log("HideGuiGuncelle offline mod");
            pnlKingKose.SetActive(false);
            pnlKingOrta.SetActive(false);
        }
        MinimapManager.i.SetMinimapStatus(!hide);
        GuiButtonColorChange();
    }

    public void GuiButtonColorChange()
    {
        string[] disableGuiButtonMaps = new string[] { "Speedrun-Starlight" };
        bool hide = Prefs.HideGuiEnabled;
        foreach(string map in disableGuiButtonMaps)
        {
            if (GameState.ServerMapIsim == map)
            {
                guiButtonImages[0].color = new Color(1f, 1f, 1f, 0.2f);
                foreach (Image item in guiButtonImages)
                {
                    if (!hide)
                    {
                        item.color = new Color(1f, 1f, 1f, 0.2f);
                    }
                }
            }
        }
    }

    public void ControlTypeDegistir(int c)
    {
        Prefs.ControlType = (ControlTypes)c;
        UIGuncelle();
        HideOptions();
    }

    public void OnBtn180Toggle()
    {
        Prefs.btn180Enabled = !Prefs.btn180Enabled;
        UIGuncelle();
    }

    public void On_HideGuiToggle()
    {
        Prefs.HideGuiEnabled = !Prefs.HideGuiEnabled;
        UIGuncelle();
    }

    public void On_SensivitySlider()
    {
        Prefs.Sensivity = sldSensivitySlider.value;
        txtSensivity.text = Prefs.Sensivity.ToString("F2");
    }

    public void On_SensivityResetClicked()
    {
        Prefs.Sensivity = 1f;
        UIGuncelle();
    }

    public void On_FovSlider()
    {
        Prefs.Fov = sldFovSlider.value;
        FovCamera.fieldOfView = Prefs.Fov;
        txtFovVal.text = Prefs.Fov.ToString("F2");
    }

    public void On_FovResetClicked()
    {
        Prefs.Fov = 60f;
        UIGuncelle();
    }

    public void ShowOptions()
    {
        isShowing = true;
        UIGuncelle();
        PanelOptionsIngame.SetActive(true);
#if UNITY_IOS || UNITY_ANDROID
        ctm.DisableAll();
#endif
        vel = GameState.playerRigidBody.m_RigidBody.velocity;
        KnifeController.i.PlayerAnimator.enabled = false;
        GameState.Paused = true;
        AudioListener.pause = true;
    }

    public void HideOptions()
    {
        isShowing = false;
        PanelOptionsIngame.SetActive(false);
#if UNITY_IOS || UNITY_ANDROID
        ctm.Reload();
#endif
        if (GameState.gameStarted)
        {
            GameState.playerRigidBody.m_RigidBody.isKinematic = false;
        }
        GameState.playerRigidBody.m_RigidBody.velocity = vel;
        KnifeController.i.PlayerAnimator.enabled = true;
        GameState.Paused = false;
        AudioListener.pause = false;
        Invoke("ctmGuncelle", 0.1f);
        Prefs.ServerNick = txtNick.text;
        Debug.Log("new nick: " + Prefs.ServerNick);
        if (Network.i != null)
        {
            Network.i.SendPlayerInfo();
        }
        if (ScoreBoardManager.i != null)
        {
            ScoreBoardManager.i.txtScoreboardNick.text = Prefs.ServerNick;
        }
    }

    void ctmGuncelle()
    {
#if UNITY_IOS || UNITY_ANDROID
        ctm.Reload();
#endif
    }


    public void OnFxClicked()
    {
        b_fx = !b_fx;
        butonlariGuncelleKaydet();
    }

    public void OnBackToMenuClicked()
    {
        GameState.LoadingManager.Goster();
        UnityEngine.SceneManagement.SceneManager.LoadScene("mainmenu");
    }

    public void OnMusicClicked()
    {
        b_music = !b_music;
        butonlariGuncelleKaydet();

        if (GameState.mainMenuMusic)
        {
			GameState.mainMenuMusic.Yenile();
        }
    }

    void butonlariGuncelleKaydet()
    {
        Color cAktif = new Color(1f, 1f, 1f, 1f);
        Color cPasif = new Color(1f, 1f, 1f, .5f);
        if (b_music)
        {
            iMusic.color = cAktif;
        }
        else
        {
            iMusic.color = cPasif;
        }
        if (b_fx)
        {
            iFx.color = cAktif;
        }
        else
        {
            iFx.color = cPasif;
        }

        PlayerPrefs.SetString("b_music", b_music.ToString());
        PlayerPrefs.SetString("b_fx", b_fx.ToString());

        if (b_hints != Prefs.InGameHintsDisabled)
        {
            Prefs.InGameHintsDisabled = b_hints;
        }
        if (AmbientAudioManager.i != null)
        {
            AmbientAudioManager amb = AmbientAudioManager.i;
            if (b_music)
            {
                amb.PlayClip();
            }
            if (!b_music)
            {
                amb.StopClip();
            }

        }
        else
        {
            Debug.LogWarning("AmbientAudioManager.i null");
        }
        AudioSource playerAudioSource = GameState.playerRigidBody.GetComponent<AudioSource>();
        if (playerAudioSource != null)
        {
            if (b_fx)
            {
                playerAudioSource.enabled = true;
            }
            if (!b_fx)
            {
                playerAudioSource.enabled = false;
            } 
        }
        else
        {
            Debug.LogWarning("GetComponent<AudioSource>() null");
        }
    }
}
