using UnityEngine;

public class QuestManager : MonoBehaviour
{
    public static QuestManager i;

    [Header("Debug")]
    [SerializeField] int gameCount;
    [SerializeField] int score;
    [SerializeField] int playTime;
    [SerializeField] int levelComplete;

    void Awake()
    {
        i = this;
    }

    void Start()
    {
        ReloadQuestData();
    }

    /// <summary>
    /// Reads the daily quest counters that GameManager adds to at the end of each game.
    /// </summary>
    public void ReloadQuestData()
    {
        gameCount = Prefs.QuestDailyGameCount;
        score = Prefs.QuestDailyScore;
        playTime = Prefs.QuestDailyPlayTime;
        levelComplete = Prefs.QuestDailyLevelComplete;
    }
}
