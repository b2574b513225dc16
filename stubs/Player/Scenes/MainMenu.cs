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
        }
    }
}
