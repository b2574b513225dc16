/*
 * Drives the end-of-run scoreboard and in-game messages. Show fills in the score, the time and the
 * best score from PlayerPrefs and opens the board. Separate calls set the rank image and text,
 * show the result buttons at once or after a delay, and show timed info and winner-nick messages.
 * Awake and Start hide every panel it owns, and Start exposes the instance as i.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreBoardManager : MonoBehaviour {
	public GameObject m_ScoreBoard;
	public GameObject m_PnlResetRewarded;
	public GameObject m_PnlScoreboardButtons;
	public Text m_score;
	public Text m_hiscore;
	public Text m_time;
	
	public Image m_rankImage;
	public Image m_bestbackground;
	public RectTransform background;
	public Sprite[] replaceImages;

	public Text m_rankText;
	public Text TextRankedScore;
	public Text TextRankedTime;
	
	public Text txtCoin;
	public Text txtCoinTotal;
	public Text txtScoreboardNick;

	public AudioSource bgMusic;
	public GameObject FBLoginMessage;
	
	public RawImage BpAvatarPlayer;
	public Text txtInfo;
	public GameObject goInfo;
	public static ScoreBoardManager i;

	public Text txtKingKose;
	public Text txtKingOrta;
	public GameObject goTxtKose;
	public GameObject goTxtOrta;

	void Awake(){
		goTxtKose.SetActive(false);
		goInfo.SetActive(false);
	}
	
	// Use this for initialization
	public void Start () {
		i = this;
		goTxtOrta.SetActive(false);

		// Only x and z are zeroed; the board keeps its vertical placement.
		m_ScoreBoard.transform.localPosition = new Vector3 (0f, m_ScoreBoard.transform.localPosition.y, 0f);

		m_ScoreBoard.SetActive(false);
		if (GameState.OyunMode != OyunMode.Infinite) {
			m_PnlResetRewarded.SetActive (false);
		}
		m_PnlResetRewarded.SetActive (false);
		txtScoreboardNick.text = Prefs.ServerNick;
	}
	
	public void InfoGoster(string info, float sure, bool hide = false)
	{
		Debug.Log("InfoGoster");
		txtInfo.text = info;
		goInfo.SetActive (true);
		// sure only matters when hide is true; otherwise the message stays up.
		if (hide) {
			Invoke("infoKapat", sure);
		}
	}

	void infoKapat(){
		goInfo.SetActive (false);
	}
	
	internal void MultiLevelSonuAyarla(string nick, float time, int score)
	{
		txtKingKose.text = nick;
		txtKingOrta.text = nick;
		// The corner name stays visible, while the centre copy is hidden after 3 s.
		goTxtKose.SetActive(true);
		goTxtOrta.SetActive(true);
		
		if(OptionsIngameManager.i != null)
			OptionsIngameManager.i.HideGuiGuncelle ();

		Invoke("KingOrtaKapat", 3f);

	}

	void KingOrtaKapat(){
		goTxtOrta.SetActive (false);
	}
	
	public void RankResmiDegistir(int rank_id)
	{
		// Rank 0 hides the image, so replaceImages[0] is never shown and other ids must be below
		// its length.
		if (rank_id == 0) {
			m_rankImage.enabled=false;
		} else {
			m_rankImage.enabled = true;
			m_rankImage.sprite = replaceImages [rank_id];
		}
	}
	
	public void Show(int score, int seconds)
	{
		RefreshUI(score, seconds);

		m_ScoreBoard.SetActive(true);
	}

	public void RefreshUI(int score, int seconds)
	{
		// A missing hiScore key shows as 0.
		string hiscore = PlayerPrefs.GetInt("hiScore").ToString ();
		
		m_score.text = string.Format("{0}", score);
		m_time.text = string.Format("time: {0}", GameManagerHelpers.FormatSeconds(seconds));
		m_hiscore.text = string.Format("BEST SCORE : {0}", hiscore);
		TextRankedScore.text = score.ToString();
		TextRankedTime.text = GameManagerHelpers.FormatSeconds(seconds);
		
		m_ScoreBoard.transform.localScale = new Vector3 (1f, 1f, 1f);
	}


	public void Hide()
	{
		// Hiding the board also turns the background music back on.
		bgMusic.enabled = true;
		m_ScoreBoard.SetActive(false);
	}

	public void ShowScoreBoardButtons()
	{
		m_PnlScoreboardButtons.SetActive(true);
		
	}
	public void HideScoreBoardButtons()
	{
		m_PnlScoreboardButtons.SetActive(false);
	}

	public void ShowScoreBoardButtonsDelay(float time)
	{
		Invoke("ShowScoreBoardButtons", time);
	}

	internal void RankTextDegistir(string rank_str)
	{
		m_rankText.text = rank_str.ToUpper();
	}
}
