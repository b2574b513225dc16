/*
 * Runs the speedrun mode scene. It registers as GameState.GameManager and as the static i, places
 * the player unless a scoreboard reward is pending, switches off snow and starts the shared
 * GameManager. After that it activates the speedrun map scene for its lighting and sets a long far
 * clip plane. Events are forwarded to the shared manager, and completion also runs the fall
 * handler.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

class GamaManagerSpeedrun : MonoBehaviour, IGameManager {
    GameManager gm;

    /// <summary>
    /// Set in Awake so other code can reach the live instance; a later instance overwrites it.
    /// </summary>
    public static GamaManagerSpeedrun i;

    public Transform baslangic;
    void Awake() {
        i = this;
        GameManagerHelpers.EditordenBaslatmaFixi();
    }

    void Start() {
        Baglantilar();
        StartGame();

        string sceneName = GameState.SpeedrunSceneNames[GameState.SpeedrunMap];
        Scene mapScene = SceneManager.GetSceneByName(sceneName);
        SceneManager.SetActiveScene(mapScene);
        DynamicGI.UpdateEnvironment();

        // The far clip plane is 3000 here, compared with 30 in infinite mode, so distant parts of
        // the map stay drawn.
        Camera.main.farClipPlane = 3000;

    }

    public void StartGame() {

        // A pending reward leaves the player in place. When baslangicAyarlama runs, it clears the
        // flag.
        if ( GameState.scoreBoardRewarded == false ) {
            baslangicAyarlama();
        }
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
        gm.ParticleKarlar.SetActive(false);
    }

    public void baslangicAyarlama() {
        GameState.scoreBoardRewarded = false;
        gm.m_player.transform.position = baslangic.transform.position;
        gm.m_player.transform.rotation = baslangic.transform.rotation;
        gm.RandomizePlayerLocation();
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
        // Completion also takes the fall path through the shared manager.
        Olay_OyuncuDustu(null, null);
    }
}
