/*
 * Holds the current score and, on every set, writes it to the score label and
 * GameState.ServerScore; a missing label logs an error, but the score is still stored and sent.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    public Text UITextScore;

    [SerializeField]
    private int m_score;

    public int Score
    {
        get
        {
            return m_score;
        }

        set
        {
            m_score = value;

            if (UITextScore != null)
            {
                UITextScore.text = m_score.ToString();
            }
            else
            {
                Debug.LogError("ScoreManager icin UITextScore belirtilmemis");
            }
			
			GameState.ServerScore = m_score;

        }
    }
}
