/*
 * Runs the operation mode scene. It registers as GameState.GameManager, places the player at the
 * operation spawn, turns on snow with skybox 3 and starts the shared GameManager. Events are
 * forwarded to that manager. Completion also runs the fall handler, reports to analytics and saves
 * a completion flag in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

class GamaManagerOperation : MonoBehaviour, IGameManager {

    GameManager gm;

    public Transform baslangicOperationSafe;
    void Awake() {
        GameManagerHelpers.EditordenBaslatmaFixi();
    }

    void Start() {
        Baglantilar();
        StartGame();
    }

    public void StartGame() {

        // Here the sky is set inside StartGame, so every restart through this method also resets
        // the snow and skybox 3.
        baslangicAyarlama();
        SkyBoxAyarla();

        GameState.gameManagerSingle.StartGame();
    }

    void Baglantilar() {
        GameState.GameManager = this;
        gm = GameState.gameManagerSingle;
        if ( gm == null ) {
            Debug.LogError("GamaManagerOperation couldn't find global GameManager");
        }
    }
    public void SkyBoxAyarla() {
        gm.ParticleKarlar.SetActive(true);
        gm.SurfSkyboxAyarla(3);
    }

    public void baslangicAyarlama() {

        gm.m_player.transform.position = baslangicOperationSafe.transform.position;
        gm.m_player.transform.rotation = baslangicOperationSafe.transform.rotation;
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
        gm.Olay_OyuncuDustu(gonderen, veri);
    }

    public void Olay_LevelTamamlandi(object gonderen, object veri) {
        gm.Olay_LevelTamamlandi(gonderen, veri);
        // Completion also takes the fall path, so the shared manager handles a fall right after
        // the completion.
        Olay_OyuncuDustu(null, null);

        if ( GameState.AnalyticsManager != null ) {
            GameState.AnalyticsManager.AnalyticsOperationTamamlandi(gm.m_ScoreManager.Score, gm.m_TimeManager.Seconds, "safebounce");
        }

        // Stored in PlayerPrefs, so the flag stays set after the game closes.
        PlayerPrefs.SetInt("OperationTamamlandiSafeBounce", 1);
    }
}
