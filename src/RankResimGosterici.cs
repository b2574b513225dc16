/*
 * Shows the sprite for a rank id on this object's Image and hides the Image for rank 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankResimGosterici : MonoBehaviour
{
    public Sprite[] replaceImages;
    public Image m_rankImage;

    public void Start()
    {
        m_rankImage = GetComponent<Image>();
    }

    public void RankResmiDegistir(int rank_id)
    {
        // Rank n uses replaceImages[n], so index 0 is never shown, and the array must be longer
        // than the highest rank.
        if (rank_id == 0)
        {
            m_rankImage.enabled = false;
        }
        else
        {
            m_rankImage.enabled = true;
            m_rankImage.sprite = replaceImages[rank_id];
        }
    }


}
