// The player's scene registry: every scene the game loads by name, built in code from the game's
// own components as the engine's scenes held them.
using StandIn;

namespace Player
{
    public static partial class Scenes
    {
        public static void RegisterAll()
        {
            Ui.Clear();
            Engine.RegisterScene("init", Init);
            Engine.RegisterScene("mainmenu", MainMenu);
            Engine.RegisterScene("kutu", Kutu);
            Engine.RegisterScene("wheel", Wheel);
            Engine.RegisterScene("game2", Game2);
            Engine.RegisterScene("gameCasualCompetitive", CasualCompetitive);
            Engine.RegisterScene("DontDestroys", DontDestroys);
            Engine.RegisterResource("mainmenumusic", MainMenuMusicPrefab);
            RegisterModes();
            Engine.RegisterScene("serverlist", ServerList);
            Engine.RegisterScene("mpmenu", MpMenu);
            Engine.RegisterScene("Menu", MpMenu);
            RegisterDebug();
        }
    }
}
