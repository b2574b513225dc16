// Stand-in for the Google Play Games plug-in (GooglePlayGames, GooglePlayGames.BasicApi): the
// platform is configured and activated; signing in goes through UnityEngine.Social, which answers
// "not signed in".
namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration)
        {
        }

        public static void Activate()
        {
        }
    }
}
