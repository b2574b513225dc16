/*
 * Shows a rewarded video and, when it completes, triggers the lucky wheel reward on the assigned
 * LuckyWheelManager. The odulVerildi flag makes sure a completion grants at most once per 30
 * seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
 
public class ReklamButtonManagerUnity : MonoBehaviour 
{
    public LuckyWheelManager luckyWheelManager;
    private bool odulVerildi = false;

    void OnEnable ()
    {
        Log ("ReklamButtonManager OnEnable");
    }

    void Start () 
    {
        
    }
    
    void OnDisable ()
    {
        Log ("ReklamButtonManager OnDisable");
    }
    
    public void ShowRewardBasedVideo()     //Reward Base Reklamı Gösterme Kodu
    {
        Debug.LogWarning("ShowRewardBasedVideo");

        // Players with remove-ads active skip the video and get the reward straight away, through
        // the same path as a finished video.
        if (GameState.RemoveAdsActive)
        {
            rewardedCompete(true);
            return;
        }


        // If no video is ready, the call only logs a warning and no reward is given.
        if (Advertisements.Instance.IsRewardVideoAvailable()) 
        {
            Advertisements.Instance.ShowRewardedVideo(rewardedCompete);
        } 
        else
        {
            Debug.LogWarning("ShowRewardBasedVideo not ready");
        }

    }
    
    private void rewardedCompete(bool completed)
    {
        if (completed) {
            Log("rewardedCompete: Odul verilmeli");
            // A second completion within 30 seconds of a reward is ignored, because the flag is
            // cleared only by the delayed OdulVerildiSifirla.
            if (!odulVerildi) 
            {
                odulVerildi = true;
                luckyWheelManager.OdulluVideoIzlendi ();
                luckyWheelManager.On_BtnLuckyWheel ();

                // Invoke looks the method up by its string name, so renaming OdulVerildiSifirla
                // would silently stop the flag from being cleared.
                Invoke ("OdulVerildiSifirla", 30f);
            }
        }
    }
    
    private void OdulVerildiSifirla ()
    {
        odulVerildi = false;
    }
    
    void Log(string str)
    {
        Debug.Log (str);
    }

}
