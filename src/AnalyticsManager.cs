/*
 * Keeps one AnalyticsManager alive across scene loads and publishes it through
 * GameState.AnalyticsManager, where the mode controllers check for it before reporting. Each
 * report method writes its event name and values to the Unity console as warnings, while
 * AnalyticsOyunBaslatildi and AnalyticsPlayerDustu do nothing with their arguments.
 */
using System;
using UnityEngine;

public class AnalyticsManager : MonoBehaviour {

    public HaritaBilgi haritaBilgi;

    private void Awake() {
        // Unity's bool conversion treats a destroyed object as false, so a new instance claims the
        // slot only when no live manager is registered; a later copy, for example from reloading
        // the scene that holds it, destroys itself.
        if (!GameState.AnalyticsManager) {
            DontDestroyOnLoad(transform.gameObject);
            GameState.AnalyticsManager = this;
            Debug.Log("GameState.AnalyticsManager: " + GameState.AnalyticsManager);
        } else {
            Debug.Log("GameState.AnalyticsManager Destroy");
            Destroy(this.gameObject);
        }

        
    }

    /// <summary>
    /// Start runs after every Awake in the scene, so the surviving instance writes itself into the
    /// slot once more.
    /// </summary>
    private void Start() {
        GameState.AnalyticsManager = this;
    }

    public void AnalyticsOyunBaslatildi() {
    }

    public void AnalyticsPlayerDustu( int score,int seconds,string lastPlane) {
    }
    public void AnalyticsCompetitiveTamamlandi(int score, int seconds) {
        Debug.LogWarning("AnalyticsCompetitiveTamamlandi");
        Debug.LogWarning(String.Format("{0} {1}", score, seconds));
    }
    public void AnalyticsCasualTamamlandi(int score, int seconds) {
        Debug.LogWarning("AnalyticsCasualTamamlandi");
        Debug.LogWarning(String.Format("{0} {1}", score, seconds));
    }
    /// <summary>
    /// operationName is accepted, but only score and seconds reach the log.
    /// </summary>
    public void AnalyticsOperationTamamlandi(int score, int seconds, string operationName) {
        Debug.LogWarning("AnalyticsOperationTamamlandi");
        Debug.LogWarning(String.Format("{0} {1}", score, seconds));
    }
    public void AnalyticsKutuBicakDusuruldu(string secilenItemIsim, string secilenItemIsimBase, int secilenItemId) {
        Debug.LogWarning("AnalyticsKutuBicakDusuruldu");
        Debug.LogWarning(String.Format("{0} {1} {2}", secilenItemIsim,secilenItemIsimBase,secilenItemId));
    }
    public void AnalyticsKutuBpDusuruldu(string bp) {
        Debug.LogWarning("AnalyticsKutuBpDusuruldu");
        Debug.LogWarning(String.Format("{0}", bp));
    }
    public void AnalyticsFBLogin(string fbUserId,string facebookIsim, int fbArkadaslarCount,int fbScore) {
        Debug.LogWarning("AnalyticsFBLogin");
        Debug.LogWarning(String.Format("{0} {1} {2} {3}", fbUserId, facebookIsim, fbArkadaslarCount, fbScore));
    }
}
