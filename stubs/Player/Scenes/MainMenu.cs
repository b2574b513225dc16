// The "mainmenu" scene (filled by the main menu issue).
using UnityEngine;
using static Player.Build;

namespace Player
{
    public static partial class Scenes
    {
        static void MainMenu()
        {
            MainCamera();
            // The menu's options, which the game reads through GameState.Options (the full menu comes with its issue).
            Go("OptionsManager").Add<OptionsManager>();
        }
    }
}
