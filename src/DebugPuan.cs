/*
 * Prints the stored totals toplam_puan, toplam_oyun and toplam_sure from PlayerPrefs once at
 * Start. PlayerPrefs.GetInt returns 0 for a key that was never saved.
 */
using UnityEngine;

internal class DebugPuan: MonoBehaviour
{
    void Start()
    {
        _debugPuan();
    }

    void _debugPuan()
    {
        var puan = PlayerPrefs.GetInt("toplam_puan");
        var oyun = PlayerPrefs.GetInt("toplam_oyun");
        var sure = PlayerPrefs.GetInt("toplam_sure");
        print("toplam_puan: " + puan);
        print("toplam_oyun: " + oyun);
        print("toplam_sure: " + sure);
    }
}
