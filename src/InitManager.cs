using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class InitManager : MonoBehaviour
{
    public Text txt_loading;

    void Start()
    {
        Application.targetFrameRate = 60;
        StartCoroutine("LoadingAnim");

        Debug.Log("++ GameCenterManager START");
#if UNITY_ANDROID
        Debug.Log("++ GameCenterManager Android");
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate(ProcessAuthentication);
#endif
        Debug.Log("-- GameCenterManager START");
    }

    void ProcessAuthentication(bool success)
    {
        if (success)
        {
            Debug.Log("GameCenterManager: Social.localUser.id: " + Social.localUser.id);
        }
        else
        {
            Debug.Log("GameCenterManager: Failed to authenticate");
        }
        SceneManager.LoadSceneAsync("mainmenu");
    }

    public IEnumerator LoadingAnim()
    {
        int nokta = 0;
        while (true)
        {
            nokta++;
            string yazi = "loading";
            nokta = nokta % 4;
            for (int i = 0; i < nokta; i++)
            {
                yazi += ".";
            }
            txt_loading.text = yazi;
            yield return new WaitForSeconds(0.1f);
        }
    }
}
