/*
 * Drives a competitive round in a map scene. On Start it registers itself as
 * GameState.GameManager, sets the snow and skybox, places the player and then calls the shared
 * GameManager's StartGame. Collision, fall and completion events arrive through the IGameManager
 * methods and are forwarded to that shared manager. Completion also reports score and seconds to
 * analytics and opens the crown animation and the ranked end panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

class GamaManagerCompetitive : MonoBehaviour, IGameManager {

    GameManager gm;

    public Transform baslangicCompetitive;

    /// <summary>
    /// Set when the player falls and never cleared here, so any later sky setup picks a random
    /// skybox.
    /// </summary>
    private bool playerDustu = false;

    void Awake() {
        GameManagerHelpers.EditordenBaslatmaFixi();
    }

    void Start() {
        // Outside competitive mode this component stays idle and never registers itself.
        if ( GameState.OyunMode != OyunMode.Competitive ) {
            return;
        }
        // Must run first: gm is null until Baglantilar assigns it, and the next two calls
        // dereference it.
        Baglantilar();
        SkyBoxAyarla();
        StartGame();
    }

    void Baglantilar() {
        GameState.GameManager = this;
        gm = GameState.gameManagerSingle;
        if ( gm == null ) {
            Debug.LogError("GamaManagerCompetitive couldn't find global GameManager");
        }
    }

    public void StartGame() {

        baslangicAyarlama();

        GameState.gameManagerSingle.StartGame();
    }

    public void SkyBoxAyarla() {
        gm.ParticleKarlar.SetActive(true);



        // -1 means no sky has been chosen. For example, downRandomSky 2 with no fall gives skybox
        // 2, while -1 or an earlier fall gives a random one.
        if ( GameState.downRandomSky == -1 || playerDustu ) {
            gm.randomSkybox.SkyboxDegistirRandom();
        } else {
            gm.randomSkybox.SkyboxDegistir(GameState.downRandomSky);
        }
    }

    public void baslangicAyarlama() {

        gm.m_player.transform.position = baslangicCompetitive.transform.position;
        gm.m_player.transform.rotation = baslangicCompetitive.transform.rotation;
        gm.RandomizePlayerLocation();
        GameState.MPManager.MapChanged();
    }

    // ManageEvents

    public void Olay_CarpismaSkorKutusu(object gonderen, object veri) {
        gm.Olay_CarpismaSkorKutusu(gonderen, veri);
    }
    public void Olay_CarpismaZiplamaKutusu(object gonderen, object veri) {
        gm.Olay_CarpismaZiplamaKutusu(gonderen, veri);
    }
    public void Olay_OyuncuDustu(object gonderen, object veri) {
        playerDustu = true;
        gm.Olay_OyuncuDustu(gonderen, veri);
    }

    public void Olay_LevelTamamlandi(object gonderen, object veri) {
        gm.Olay_LevelTamamlandi(gonderen, veri);
        // Reporting is skipped when no live AnalyticsManager is registered; the end panels open
        // either way.
        if ( GameState.AnalyticsManager ) {
            GameState.AnalyticsManager.AnalyticsCompetitiveTamamlandi(gm.m_ScoreManager.Score, gm.m_TimeManager.Seconds);
        }
        gm.m_oyunSonuTacAnimasyonu.SetActive(true);
        gm.m_PanelRankedEndGame.gameObject.SetActive(true);
    }
}
