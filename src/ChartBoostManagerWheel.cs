/*
 * Registers itself in GameState at Start for the lucky-wheel screen. Its ad calls only log their
 * own names, and GosterRewardAd also stores the autoSpin flag it is given.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChartBoostManagerWheel : MonoBehaviour
{
    public LuckyWheelManager luckyWheelManager;
    bool odulVerildi, autoSpin;
    void Start()
    {
        GameState.ChartBoostManagerWheel = this;
    }

    void OdulVerildiSifirla()
    {
        odulVerildi = false;
    }

    public void GosterRewardAd(bool _autoSpin = false)
    {
        autoSpin = _autoSpin;
        Debug.Log("GosterRewardAd");
    }

    public void GosterInterstitial()
    {
        Debug.Log("GosterInterstitial");
    }

}
