/*
 * Runs the parkour mode scene. It registers as GameState.GameManager, chooses snow and sky from
 * the loaded map, places the player and starts the shared GameManager. The sky comes either from a
 * numbered skybox through the shared manager or from the map scene's own lighting, which is
 * applied by making that scene active. Events are forwarded to the shared manager, and completion
 * also runs the fall handler.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

class GamaManagerParkour : MonoBehaviour, IGameManager {

    GameManager gm;

    public Transform baslangicParkour;

    void Awake() {
        GameManagerHelpers.EditordenBaslatmaFixi();
    }

    void Start() {
        Baglantilar();
        // The sky is set once in Start, before StartGame, so restarts through StartGame keep the
        // current sky.
        SkyBoxAyarla();
        StartGame();
    }

    public void StartGame() {

        baslangicAyarlama();

        GameState.gameManagerSingle.StartGame();

        // EditordenBaslatmaFixi runs a second time here, after the shared StartGame, in addition
        // to the call in Awake.
        GameManagerHelpers.EditordenBaslatmaFixi();
    }

    void Baglantilar() {
        GameState.GameManager = this;
        gm = GameState.gameManagerSingle;
        if ( gm == null ) {
            Debug.LogError("GamaManagerParkour couldn't find global GameManager");
        }
    }

    public void baslangicAyarlama() {

        gm.m_player.transform.position = baslangicParkour.transform.position;
        gm.m_player.transform.rotation = baslangicParkour.transform.rotation;
        gm.RandomizePlayerLocation();
        GameState.MPManager.MapChanged();
    }


    public void SkyBoxAyarla() {
        gm.ParticleKarlar.SetActive(false);
        // An object named Iceworld in the loaded scenes overrides the map choice and gives skybox
        // 3 without snow. Otherwise GameState.ParkourMap picks the branch, and only Safebounce
        // turns snow on.
        if ( GameObject.Find("Iceworld") != null ) {
            gm.SurfSkyboxAyarla(3);
        } else if ( GameState.ParkourMap == ParkourMap.Safebounce ) {
            gm.ParticleKarlar.SetActive(true);
            gm.SurfSkyboxAyarla(3);
        } else if ( GameState.ParkourMap == ParkourMap.BeyondSpace ) {
            gm.ParticleKarlar.SetActive(false);
            SceneSkyKullan();
        } else if ( GameState.ParkourMap == ParkourMap.Alter ) {
            gm.ParticleKarlar.SetActive(false);
            SceneSkyKullan();
        } else if ( GameState.ParkourMap == ParkourMap.Airdrop ) {
            gm.ParticleKarlar.SetActive(false);
            gm.SurfSkyboxAyarla(12);
        } else if ( GameState.ParkourMap == ParkourMap.Danger ) {
            // Maps that use their own scene sky keep snow off, since the first line of this method
            // already disabled it.
            SceneSkyKullan();
        } else if ( GameState.ParkourMap == ParkourMap.OnTheClouds ) {
            SceneSkyKullan();
        } else if ( GameState.ParkourMap == ParkourMap.Skyscraper ) {
            SceneSkyKullan();
        } else if ( GameState.ParkourMap == ParkourMap.TrapTest ) {
            SceneSkyKullan();

        } else {
            // Any map not listed, with no Iceworld object, gets skybox 0.
            gm.SurfSkyboxAyarla(0);
        }
    }

    public void SceneSkyKullan() {
        // Making the map's scene active makes Unity use that scene's skybox and lighting settings,
        // and UpdateEnvironment refreshes the ambient lighting from them.
        string sceneName = GameState.ParkourSceneNames[GameState.ParkourMap];
        Scene mapScene = SceneManager.GetSceneByName(sceneName);
        SceneManager.SetActiveScene(mapScene);
        DynamicGI.UpdateEnvironment();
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
        // Completion also takes the fall path, so fall handling runs after completion handling.
        Olay_OyuncuDustu(null, null);
    }
}
