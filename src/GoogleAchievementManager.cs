using System;
using UnityEngine;

#if UNITY_ANDROID
public class GameCenterManager : MonoBehaviour
{
    private static Action jm;

    void Start()
    {       

        Debug.Log("++ GameCenterManager START");
        Debug.Log("++ GameCenterManager Android");

                
        GooglePlayGames.BasicApi.PlayGamesClientConfiguration clientConfiguration = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder().Build();

        GooglePlayGames.PlayGamesPlatform.InitializeInstance(clientConfiguration);
        GooglePlayGames.PlayGamesPlatform.Activate();
        
        UnityEngine.Social.localUser.Authenticate(ProcessAuthentication);
        

        Debug.Log("-- GameCenterManager START");
    }

    void ProcessAuthentication(bool success)
    {
        if (success)
        {
            Debug.Log("GameCenterManager: Authenticated, checking achievements");

            Debug.Log($"GameCenterManager: Social.localUser.id: {Social.localUser.id}");



            UnityMainThreadDispatcher.Instance().Enqueue(() =>
            {
                NetworkMainMenu.i.SendSaveData();                
            });
        }
        else
        {
            Debug.Log("GameCenterManager: Failed to authenticate");
        }
    }
}
#else
public class GoogleAchievementManager : MonoBehaviour
{
}
#endif
