/*
 * Sets up a showcase scene in which the player is posed rather than played. It hides the HUD,
 * places the player at the showcase spawn, makes its rigidbody kinematic and turns off the mobile
 * stick canvas. StartGame here does not call the shared GameManager's StartGame, which the other
 * modes do. Events are still forwarded to the shared manager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

class GamaManagerShowcase : MonoBehaviour, IGameManager {

    GameManager gm;

    public Transform baslangicShowcase;

    void Awake() {
        GameManagerHelpers.EditordenBaslatmaFixi();
    }

    void Start() {
        Baglantilar();
        StartGame();

    }

    void Baglantilar() {
        GameState.GameManager = this;
        gm = GameState.gameManagerSingle;
        if ( gm == null ) {
            Debug.LogError("GamaManagerShowcase couldn't find global GameManager");
        }
    }

    public void StartGame() {

        gm.ShowcaseHudGizle();
        baslangicAyarlama();

    }

    public void baslangicAyarlama() {

        // A kinematic rigidbody is not moved by gravity or forces, so the player stays in the pose
        // set on the next lines.
        gm.m_playerRigidBody.isKinematic = true;
        gm.m_player.transform.position = baslangicShowcase.transform.position;
        gm.m_player.transform.rotation = baslangicShowcase.transform.rotation;
        gm.RandomizePlayerLocation();
        gm.m_MobileSingleStickControlCanvas.enabled = false;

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
        // Completion also takes the fall path through the shared manager.
        Olay_OyuncuDustu(null, null);
    }

    public void SkyBoxAyarla() {
        gm.SurfSkyboxAyarla(3);
    }
}
