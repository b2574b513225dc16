/*
 * Runs the casual game mode on top of the shared GameManager. Start does nothing unless the mode
 * is Casual. Otherwise it wires up references, sets score multipliers, widens platforms for easy
 * mode, picks the skybox and places the player. Collision and level events are forwarded to the
 * shared manager, and a fall or a completion marks the player as fallen so the next start picks a
 * random map and skybox.
 */
using UnityEngine;
internal class GameManagerCasual : MonoBehaviour,IGameManager {
    private bool easyModeScaleYapildi;
    private GameObject[] m_CasualKutular;
    public Transform[] CasualBaslangiclar;
    private GameManager gm;
    private bool playerDustu;
    /// <summary>
    /// Easy-mode width factor: ScaleBuyut multiplies by it and ScaleResetle divides by it, so a
    /// platform 4 units wide becomes 5 and then returns to 4.
    /// </summary>
    private float KolayModeScale = 1.25f;
    private float KolayBpCarpan = 0.5f ;
    private float KolaySkorCarpan = 0.35f;
    void Awake() {
        GameManagerHelpers.EditordenBaslatmaFixi();
    }
    void Start () {
        // Cleared before the mode check so that baslangicAyarlama can run once for this scene.
        GameState.b_casualBaslangicAyarlandi = false;
        if(GameState.OyunMode != OyunMode.Casual)return;
        // Baglantilar must run first, because every later step reads gm.
        Baglantilar();
        SkorBPCarpanlari();
        ScaleBuyut();
        SkyBoxAyarla();
        StartGame();
        WaterMarkAyarla();

    }
    private void Baglantilar() {
        // Registers this object as the scene's IGameManager, and takes the shared GameManager and
        // every object tagged kutular.
        GameState.GameManager = this;
        gm = GameState.gameManagerSingle;
        m_CasualKutular = GameObject.FindGameObjectsWithTag("kutular");
        if(gm == null){
            Debug.LogError("GameManagerCasual couldn't find global GameManager");
        }
        if(m_CasualKutular.Length == 0) {
            Debug.LogError("m_CasualKutular not found, please report to drarotor");
        }
    }
    public void StartGame() {
        GameState.b_levelTamamlandi = false;
        baslangicAyarlama();
        GameState.gameManagerSingle.StartGame();
        WaterMarkAyarla();
    }
    public void Olay_LevelTamamlandi(object gonderen,object veri) {
        gm.Olay_LevelTamamlandi(gonderen,veri);
        // Completing a level also goes through the fall handler, which sets playerDustu so the
        // next start is randomized.
        Olay_OyuncuDustu(null, null);
        if(GameState.AnalyticsManager!=null)
            GameState.AnalyticsManager.AnalyticsCasualTamamlandi(gm.m_ScoreManager.Score, gm.m_TimeManager.Seconds);
    }
    public void SkyBoxAyarla() {
        gm.ParticleKarlar.SetActive(true);
        // A stored sky index is reused only on a fresh start. A value of -1, or an earlier fall,
        // picks a random skybox.
        if(GameState.downRandomSky == -1 || playerDustu){
            gm.randomSkybox.SkyboxDegistirRandom();
        }
        else {
            gm.randomSkybox.SkyboxDegistir(GameState.downRandomSky);
        }
    }
    public void baslangicAyarlama() {
        // Guarded by a static flag that Start clears, so repeated StartGame calls in the same
        // scene place the player only once.
        if(GameState.b_casualBaslangicAyarlandi)
            return;
        GameState.b_casualBaslangicAyarlandi = true;
        // A new map index is drawn only when randomMap is set and either the player fell or no map
        // has been chosen yet.
        if(playerDustu || GameState.mapIdx==-1) {
            if(GameState.randomMap) {
                print("GameState.OyunMode == OyunMode.Casual");
                GameState.mapIdx = Random.Range(0, CasualBaslangiclar.Length);
            }
        }
        int idx = GameState.mapIdx;
        gm.m_player.transform.position = CasualBaslangiclar[idx].position;
        gm.m_player.transform.rotation = CasualBaslangiclar[idx].rotation;
        // The spawn pose is copied from the chosen start point before GameManager randomizes the
        // location and the multiplayer manager is told about the map.
        gm.RandomizePlayerLocation();
        GameState.MPManager.MapChanged();
    }
    void WaterMarkAyarla() {
        if(GameState.OyunSeviye == OyunSeviye.Easy) {
            gm.btnEasy.SetActive(true);
        }
        else {
            gm.btnPro.SetActive(true);
        }
    }
    void SkorBPCarpanlari() {
        // Normal resets both multipliers to 1. Easy sets score to 0.35 and BP to 0.5, so 1000
        // points become 350. Any other level leaves both unchanged.
        if(GameState.OyunSeviye == OyunSeviye.Normal) {
            gm.SkorCarpan=1.0f;
            gm.BpCarpan=1.0f;
        }
        else if(GameState.OyunSeviye == OyunSeviye.Easy) {
            gm.SkorCarpan = KolaySkorCarpan;
            gm.BpCarpan = KolayBpCarpan;
        }
    }
    void ScaleResetle() {
        if(!easyModeScaleYapildi)
            return;
        for(int i=0;i<m_CasualKutular.Length;i++) {
            // Scales each direct child of a kutular object, or that child's own children when it
            // has any. Only x and z change, so height stays the same.
            foreach(Transform scalechilds in m_CasualKutular[i].transform) {
                if(scalechilds.childCount>0) {
                    foreach(Transform child in scalechilds) {
                        var scale = child.localScale;
                        scale.z = scale.z / KolayModeScale;
                        scale.x = scale.x / KolayModeScale;
                        child.localScale = scale;
                    }
                }
                else{
                    var scale = scalechilds.localScale;
                    scale.z = scale.z / KolayModeScale;
                    scale.x = scale.x / KolayModeScale;
                    scalechilds.localScale = scale;
                }
            }
        }
        easyModeScaleYapildi = false;
    }
    void ScaleBuyut() {
        // The flag stops scaling from compounding: without it, two calls would give a factor of
        // 1.5625.
        if(GameState.OyunSeviye != OyunSeviye.Easy || easyModeScaleYapildi)
            return;
        for(int i = 0; i < m_CasualKutular.Length; i++) {
            foreach(Transform scalechilds in m_CasualKutular[i].transform) {
                if(scalechilds.childCount>0) {
                    foreach(Transform child in scalechilds) {
                        var scale = child.localScale;
                        scale.z = scale.z * KolayModeScale;
                        scale.x = scale.x * KolayModeScale;
                        child.localScale = scale;
                    }
                } else {
                    var scale = scalechilds.localScale;
                    scale.z = scale.z * KolayModeScale;
                    scale.x = scale.x * KolayModeScale;
                    scalechilds.localScale = scale;
                }
            }
        }
        easyModeScaleYapildi = true;
    }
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
}
