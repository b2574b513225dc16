using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ModeTests : GameHarness
    {
        public static IEnumerable<object[]> Maps() =>
            Enumerable.Range(0, 13).Select(i => new object[] { OyunMode.Surf, i, "gameSurf" })
                .Concat(GameState.ParkourSceneNames.Select(p => new object[] { OyunMode.Parkour, (int)p.Key, p.Value }))
                .Concat(GameState.InfiniteSceneNames.Select(p => new object[] { OyunMode.Infinite, (int)p.Key, p.Value }))
                .Concat(GameState.SpeedrunSceneNames.Select(p => new object[] { OyunMode.Speedrun, (int)p.Key, p.Value }))
                .Append(new object[] { OyunMode.Showcase, 0, "gameShowcase" });

        [Theory]
        [MemberData(nameof(Maps))]
        public void EveryMapLoadsWithThePlayerAtItsStart(OyunMode mode, int map, string scene)
        {
            Play(mode, map);
            Assert.Contains("loaded: game2, " + scene, Do("scene"));
            var start = Obj(mode == OyunMode.Surf ? "/Surf" + map + "/Start" : "/Course/Start").transform.position;
            Assert.InRange(Vector3.Distance(start, Player.transform.position), 0f, 1.6f);
            Assert.DoesNotContain(log, l => l.StartsWith("Exception") || l.StartsWith("Error"));
        }
    }
}
