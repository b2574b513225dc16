/*
 * Handles UI button callbacks: plain and rewarded restarts through GameState.GameManager, leaving
 * for the main menu, starting a random mode from the menu, and turning left/right tap buttons into
 * a steering value. Scene changes set hedefSahne, show the loading screen and call sahneYukle 0.01
 * seconds later through Invoke. The tap buttons set two flags that UpdateTapX folds into tapX,
 * which other code reads through the static GetTapX once Start has set i.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

class ButonManager : MonoBehaviour
{
    string hedefSahne;

    /// <summary>
    /// The tap buttons only ever give -1, 0 or +1, but OnTapController can store any float here.
    /// </summary>
    public float tapX = 0;//+sag -sol

    public static ButonManager i;

    public bool b_tabright = false;
    /// <summary>
    /// b_tableft starts true while tapX starts at 0; the two only agree once UpdateTapX first runs.
    /// </summary>
    public bool b_tableft = true;

    public void OnTryAgain()
    {
        // A plain retry clears both the rewarded flag and the level-complete flag, whereas
        // OnRewardedButton sets only the rewarded flag and leaves b_levelTamamlandi as it is.
        GameState.scoreBoardRewarded = false;

        GameState.b_levelTamamlandi = false;

        GameState.GameManager.StartGame();
    }

    public void OnRewardedButton()
    {
        GameState.scoreBoardRewarded = true;

        GameState.GameManager.StartGame();
    }

    void sahneYukle()
    {
        SceneManager.LoadScene(hedefSahne);
    }

    void Update()
    {
        // On Android, Unity reports the back key as KeyCode.Escape, so it also leads to the menu.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnMainMenu();
        }
    }

    public void OnMainMenu()
    {
        GameState.gameManagerSingle.AnalyticsBolumdenCikildi();
        GameState.gameManagerSingle.m_ScoreBoardManager.m_ScoreBoard.SetActive(false);

        hedefSahne = "mainmenu";
        GameState.LoadingManager.Text = "Loading menu, please wait.";
        GameState.LoadingManager.Goster();
        Invoke("sahneYukle", 0.01f);
    }

    public void btn_reklamtest()
    {
        GameState.ReklamInterstitial.btn_test();
    }

    public void btn_reklamtest2()
    {
        Debug.Log("btn_reklamtest2");
        GameState.ReklamInterstitial.YeniReklamAl(null, null);
    }

    public void OnRandomClicked()//Ana menüde rastgele oyun ac
    {
        GameState.ScoreboardRandom = true;

        // The float range includes both ends; the shared bounds 20, 40, 60 and 80 go to the
        // earlier branch because the else-if chain stops at the first match, so each mode gets
        // about a fifth of the draws.
        float rndseed = Random.Range(0f, 100f);

        if (rndseed >= 0 && rndseed <= 20)
        {
            // The cast truncates, so a draw below 1 gives 0 and a draw from 1 to just under 2
            // gives 1; only an exact 2 gives 2.
            float random = Random.Range(0f, 2f);
            GameState.OyunSeviye = (OyunSeviye)((int)random);
            GameState.OyunMode = OyunMode.Casual;
            GameState.randomMap = false;
            // The integer Random.Range excludes its maximum, so mapIdx falls between 0 and 16.
            GameState.mapIdx = Random.Range(0, 17);
        }
        else if (rndseed >= 20 && rndseed <= 40)
        {
            GameState.OyunMode = OyunMode.Parkour;
            int parkourLenght = System.Enum.GetNames(typeof(ParkourMap)).Length;
            // The index maps to a real enum member only if the enum's values run 0, 1, 2 and so on
            // in declaration order.
            int randomIntParkour = Random.Range(0, parkourLenght);
            GameState.ParkourMap = (ParkourMap)randomIntParkour;
        }
        else if (rndseed >= 40 && rndseed <= 60)
        {
            GameState.randomMap = false;
            GameState.OyunMode = OyunMode.Surf;
            GameState.mapIdx = -1;
        }
        else if (rndseed >= 60 && rndseed <= 80)
        {
            GameState.OyunMode = OyunMode.Infinite;
            int infiniteLength = System.Enum.GetNames(typeof(InfiniteMap)).Length;
            int randomIntInfinite = Random.Range(0, infiniteLength);
            GameState.InfiniteMap = (InfiniteMap)randomIntInfinite;
        }
        else if (rndseed >= 80 && rndseed <= 100)
        {
            GameState.OyunMode = OyunMode.Speedrun;
            int speedrunLength = System.Enum.GetNames(typeof(SpeedrunMap)).Length;
            int randomIntSpeedrun = Random.Range(0, speedrunLength);
            GameState.SpeedrunMap = (SpeedrunMap)randomIntSpeedrun;
        }

        GameState.gameManagerSingle.m_ScoreBoardManager.m_ScoreBoard.SetActive(false);
        hedefSahne = "game2";
        GameState.LoadingManager.Text = "Loading, please wait.";
        GameState.LoadingManager.Goster();
        Invoke("sahneYukle", 0.01f);
    }

    /// <summary>
    /// static -1 +1
    /// </summary>
    /// <returns></returns>
    public static float GetTapX()
    {
        // If no ButonManager has run Start yet, i is null and this throws NullReferenceException.
        return i.tapX;
    }

    public void OnTapController(float f)
    {
        Debug.LogWarning("OnTapController ff" + f);
        Debug.LogWarning(f);
        tapX = f;
    }

    void Start()
    {
        i = this;
    }

    public void ResetTapController()
    {
        // The null check is on the static i, but the flags cleared are this instance's, which
        // brings tapX back to 0.
        if (i != null)
        {
            b_tableft = false;
            b_tabright = false;
            UpdateTapX();
        }
    }

    public void OnTabControllerLeft(bool b)
    {
        b_tableft = b;                
        UpdateTapX();
    }

    public void OnTabControllerRight(bool b)
    {
        b_tabright = b;                
        UpdateTapX();
    }

    public void DisableTapMode()
    {
        GameState.TapMode = false;
    }

    void UpdateTapX()
    {
        // Both held or both released give 0, and a single side gives -1 for left or +1 for right.
        // For example, holding left gives -1, and pressing right as well drops it to 0.
        if (b_tabright && b_tableft)
        {
            tapX = 0;
        }
        if (b_tabright == false && b_tableft == false)
        {
            tapX = 0;
        }
        if (b_tableft && !b_tabright)
        {
            tapX = -1;
        }
        if (b_tabright && !b_tableft)
        {
            tapX = +1;
        }
    }

}
