using System.Collections.Generic;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class GameTests : Harness
    {
        readonly List<string> errors = new List<string>();

        public GameTests()
        {
            Application.logMessageReceived += Log;
        }

        void Log(string text, string stack, LogType type)
        {
            if (type == LogType.Exception) errors.Add(text + stack);
        }

        /// <summary>Starts a game from the main menu as its handlers do (to become clicks on the real menu).</summary>
        void Play(OyunMode mode, int map = 3, OyunSeviye level = OyunSeviye.Normal, bool random = false)
        {
            Engine.LoadNow("mainmenu");
            Engine.Run(1);
            GameState.OyunMode = mode;
            GameState.OyunSeviye = level;
            GameState.randomMap = random;
            GameState.mapIdx = random ? -1 : map;
            SceneManager.LoadScene("game2");
            Engine.Run(4);
        }

        [Fact]
        public void Smoke()
        {
            Play(OyunMode.Casual);
            Do("wait 3");
            System.Console.WriteLine(string.Join("\n", errors));
            Assert.Empty(errors); }
        void Dummy() {
        }
    }
}
