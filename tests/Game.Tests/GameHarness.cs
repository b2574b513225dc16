using System.Collections.Generic;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

namespace Game.Tests
{
    /// <summary>A harness that starts games as the main menu does, with the engine's log and the player's parts at hand.</summary>
    public abstract class GameHarness : Harness
    {
        protected readonly List<string> log = new List<string>();

        protected GameHarness()
        {
            Application.logMessageReceived += (text, stack, type) => log.Add(type + " " + text);
        }

        /// <summary>
        /// Starts a game from the main menu as its handlers do (to become clicks on the real menu); MAP is
        /// the casual or surf map's index, or the parkour, infinite or speedrun map's number.
        /// </summary>
        protected void Play(OyunMode mode, int map = 3, OyunSeviye level = OyunSeviye.Normal, bool random = false)
        {
            // A player who has opened this version before, so the menu keeps the saved data the test set.
            PlayerPrefs.SetInt("version", 110);
            Engine.LoadNow("mainmenu");
            Engine.Run(1);
            GameState.OyunMode = mode;
            GameState.OyunSeviye = level;
            GameState.randomMap = random;
            GameState.mapIdx = random ? -1 : map;
            GameState.ParkourMap = (ParkourMap)map;
            GameState.InfiniteMap = (InfiniteMap)map;
            GameState.SpeedrunMap = (SpeedrunMap)map;
            SceneManager.LoadScene("game2");
            Engine.Run(4);
        }

        protected static GameObject Obj(string path) => Engine.FindAny(path);
        protected static bool Active(string path) => Obj(path).activeInHierarchy;
        protected static GameObject Player => Obj("Player");
        protected static Rigidbody Body => Player.GetComponent<Rigidbody>();
        protected static RigidbodyFirstPersonController Ctrl => Player.GetComponent<RigidbodyFirstPersonController>();
        protected static GameManager Gm => GameState.gameManagerSingle;
        protected static float Forward => Player.transform.InverseTransformDirection(Body.velocity).z;

        protected void AssertNoExceptions() => Assert.DoesNotContain(log, l => l.StartsWith("Exception"));
    }
}
