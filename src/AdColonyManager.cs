using UnityEngine;

public class AdColonyManager : MonoBehaviour
{
    /// <summary>
    /// Seconds to wait, once the scene starts, before the rewarded ad may show.
    /// </summary>
    int bekleme = 60;

    /// <summary>
    /// Seconds left until the rewarded ad may show: zero or below means it may. It counts down
    /// once a second and stops at zero.
    /// </summary>
    public int KalanSure { get; private set; }

    void Awake()
    {
        KalanSure = bekleme;
    }

    void Start()
    {
        InvokeRepeating("SureAzalt", 1f, 1f);
    }

    void SureAzalt()
    {
        if (KalanSure > 0)
        {
            KalanSure--;
        }
    }
}
