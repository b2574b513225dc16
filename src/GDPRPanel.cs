/*
 * Drives the consent panel. On start it shows the panel only to users in the listed region who
 * have not yet answered, and it grants consent automatically everywhere else. The two accept
 * buttons record personalized or non-personalized consent. initAdsWithGDPR keeps polling until an
 * answer exists and only then initializes ads.
 */
using UnityEngine;


public class GDPRPanel : MonoBehaviour {
    public GameObject go_GDPRPanel;
    public GameObject go_PersonalizedAccepted;
    public GameObject go_RandomAccepted;
    public GameObject go_btnGDPRSettings;
    public static GDPRPanel i;

    void Start() {
        i = this;
        if(Advertisements.Instance.UserConsentWasSet()) {//tümüne onay vermiş set edilmiş
            go_GDPRPanel.SetActive(false);
        } else {
            if(AdsManagerGDPR.IsGDPRRegion()) {
                go_GDPRPanel.SetActive(true);
            } else {
                go_GDPRPanel.SetActive(false);
                Advertisements.Instance.SetUserConsent(true);
            }
        }
        // The settings button is hidden outside the region, whatever the consent state.
        if(go_btnGDPRSettings != null && !AdsManagerGDPR.IsGDPRRegion()) {
            go_btnGDPRSettings.SetActive(false);
        }
    }
    public void On_GdprPersonalizedAccepted_Clicked() {
        Advertisements.Instance.SetUserConsent(true);//initilze sonrasi cagirmamak gerek
        go_GDPRPanel.SetActive(false);
        go_PersonalizedAccepted.SetActive(true);
        UnityMainThreadDispatcher.Instance().Enqueue(() => {//savedataya onay bilgisi yazılsın diye
            NetworkMainMenu.i.SendSaveData();
        });
    }
    public void On_GdprRandomAccepted_Clicked() {
        // Declining only sets consent to false; unlike the personalized path, it does not queue a
        // save.
        Advertisements.Instance.SetUserConsent(false);
        go_GDPRPanel.SetActive(false);
        go_RandomAccepted.SetActive(true);
    }
    public void On_GdprLearnMore_Clicked() {
        Application.OpenURL("http://game-site.example/gdprlearnmore.html");
    }
    public void initAdsWithGDPR() {
        Debug.LogWarning("initAdsWithGDPR");
        // Checks once per second, starting after one second, and stops itself after the first call
        // that reaches Initialize.
        InvokeRepeating("routineinitAdsWithGDPR", 1,1);
    }
    void routineinitAdsWithGDPR() {
        Debug.LogWarning("routineinitAdsWithGDPR");
        if(Advertisements.Instance.UserConsentWasSet()) {
            Advertisements.Instance.Initialize();
            Debug.LogWarning("routineinitAdsWithGDPR init");
            CancelInvoke("routineinitAdsWithGDPR");
        } else {
            Debug.LogWarning("routineinitAdsWithGDPR gdpr bekliyor");
        }
    }
}
