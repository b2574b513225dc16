// The mode scenes game2 adds for the other modes: "gameSurf" (the 13 surf maps with their portals and
// moving platforms), every parkour, infinite and speedrun map and "gameShowcase". One builder lays out
// a map scene (the floor, the level's tuning, a standard course under `Course`) and the map's kind
// adds its mode manager and the parts its code uses: parkour maps their teleporters, traps, start
// boxes, count-down wall and server-timed block, Operation Safebounce its own manager, Iceworld an
// `Iceworld` object, the tutorial its blocks and video panels, infinite maps the column spawner.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.Video;
using static Player.Build;

namespace Player
{
    public static partial class Scenes
    {
        static void RegisterModes()
        {
            Engine.RegisterScene(GameState.SurfSceneName, Surf);
            Engine.RegisterScene(GameState.ShowcaseSceneName, () => MapScene((c, s) => Go("GamaManagerShowcase").Add<GamaManagerShowcase>(m => m.baslangicShowcase = s)));
            foreach (var p in GameState.ParkourSceneNames)
                Engine.RegisterScene(p.Value, () => MapScene((c, s) => Parkour(p.Key, c, s)));
            foreach (var p in GameState.InfiniteSceneNames)
                Engine.RegisterScene(p.Value, () => MapScene((c, s) => Infinite(p.Key, s)));
            foreach (var p in GameState.SpeedrunSceneNames)
                Engine.RegisterScene(p.Value, () => MapScene((c, s) => Go("GamaManagerSpeedrun").Add<GamaManagerSpeedrun>(m => m.baslangic = s)));
        }

        /// <summary>A map scene: the floor, the level's tuning and a course; then the map's own parts.</summary>
        static void MapScene(Action<GameObject, Transform> parts)
        {
            Floor();
            LevelSettings();
            var course = Course("Course", Vector3.zero);
            parts(course, course.transform.Find("Start"));
        }

        /// <summary>The map list (names, skies) as the managers' prefab field holds it.</summary>
        static HaritaBilgi Maps() => Engine.Prefab(Go("HaritaBilgi").Add<HaritaBilgi>().Data("maps").gameObject).GetComponent<HaritaBilgi>();

        /// <summary>
        /// The surf maps `Surf0`..`Surf12` (courses in a row), a `Portal` on Beginner and Lantern, the
        /// portal exits `Exit0` (Ramps), `Exit1` (Lantern), `Exit2` (Hill), each turned its own way, and two
        /// moving platforms on Beginner.
        /// </summary>
        static void Surf()
        {
            Floor();
            LevelSettings();
            var maps = Maps();
            var roots = maps.IsımlerSurf.Select((n, i) => Course("Surf" + i, new Vector3(i * 300, 0, 0))).ToArray();
            foreach (int i in new[] { 0, 3 })
                Solid("Portal", roots[i], roots[i].transform.position + new Vector3(0, 5, 90)).Add<Portal>();
            var exits = new[] { (1, 90f), (3, 0f), (10, 180f) }.Select((e, k) =>
            {
                var t = Go("Exit" + k, roots[e.Item1]).transform;
                t.position = roots[e.Item1].transform.position + new Vector3(0, 8, 5);
                t.rotation = Quaternion.Euler(0, e.Item2, 0);
                return t;
            }).ToArray();
            for (int i = 0; i < 2; i++)
            {
                var p = Solid("MovingPlatform" + i, roots[0], new Vector3(10 * i, 2, 20));
                p.Add<Animator>();
                p.Add<PlatformCatcher>();
            }
            var surf = Go("GamaManagerSurf").Add<GamaManagerSurf>(m =>
            {
                m.SurfHaritalar = roots;
                m.SurfBaslangiclar = roots.Select(r => r.transform.Find("Start")).ToArray();
                m.haritaBilgiPrefab = maps;
            });
            Go("PortalManager").Add<PortalManager>(m =>
            {
                m.haritaBilgi = maps;
                m.gameManagerSurf = surf;
                m.PortalHarita = new[] { maps.IsımlerSurf[1], maps.IsımlerSurf[3], maps.IsımlerSurf[10] };
                m.PortalCikis = exits;
            });
        }

        static void Parkour(ParkourMap map, GameObject course, Transform start)
        {
            Vector3 At(float x, float y, float z) => course.transform.position + new Vector3(x, y, z);
            if (map == ParkourMap.Tutorial) { Tutorial(course, start); return; }
            if (map == ParkourMap.Iceworld) Go("Iceworld");
            if (map == ParkourMap.Safebounce) Go("GamaManagerOperation").Add<GamaManagerOperation>(m => m.baslangicOperationSafe = start);
            else Go("GamaManagerParkour").Add<GamaManagerParkour>(m => m.baslangicParkour = start);

            // Teleporters: one on to a target, one back to the start that ends the run and crowns the player.
            var target = Go("TeleportTarget", course).transform;
            target.position = At(0, 5, 120);
            target.rotation = Quaternion.Euler(0, 90, 0);
            Solid("Teleporter", course, At(0, 0, 90)).Add<Teleporter>(t => t.TeleportTarget = target);
            Solid("TeleporterKing", course, At(0, 0, 100)).Add<Teleporter>(t => { t.TeleportTarget = start; t.DieOnLevelComplete = true; t.SendKing = true; });

            // Traps, each with its trigger, played by index.
            var traps = new List<Trap>();
            var triggers = new List<TrapTrigger>();
            for (int i = 0; i < 2; i++)
            {
                var trap = Solid("Trap" + i, course, At(5, 0, 20 + 20 * i));
                trap.Add<Animator>();
                traps.Add(trap.Add<Trap>());
                var trigger = Solid("TrapTrigger" + i, course, At(-5, 0, 15 + 20 * i));
                trigger.Add<Animator>();
                triggers.Add(trigger.Add<TrapTrigger>(t => t.trap = traps[i]));
            }
            Go("TrapManager", course).Add<TrapManager>(m => { m.ListTraps = traps; m.ListTrapsTriggers = triggers; });

            // Start boxes (the one nearest the start reports deaths), the count-down wall, the server-timed block.
            Solid("StartBox", course, start.position).Add<BaslangicKutu>();
            Solid("StartBoxFar", course, At(0, 10, 400)).Add<BaslangicKutu>();
            var wall = Solid("Wall", course, At(0, 0, 110));
            wall.Add<Animator>().enabled = false;
            wall.Add<WallCountDown>(w => { w.CountDown = 5; w.txtWallCountDown = Label("txtWallCountDown", wall); });
            var swing = Solid("Swing", course, At(0, 3, 75));
            swing.Add<Animator>();
            swing.Add<ServerTimeAnimSync>();
        }

        /// <summary>
        /// The tutorial: blocks `Tutorial0`..`Tutorial2` and the last, `TutorialEnd` (-1), the video panel
        /// (`TutorialVideo` with its text and close button) and the complete panel with its close.
        /// </summary>
        static void Tutorial(GameObject course, Transform start)
        {
            var blocks = Enumerable.Range(0, 4).Select(i =>
                Solid(i < 3 ? "Tutorial" + i : "TutorialEnd", course, course.transform.position + new Vector3(0, 1, 12 + 15 * i))
                    .Add<TutorialCollusion>(t => t.TutorialIdx = i < 3 ? i : -1)).ToArray();
            var ui = UiGo("TutorialCanvas").Add<Canvas>().gameObject;
            var video = UiGo("TutorialVideo", ui);
            Picture("btnCloseVideo", video);
            var complete = UiGo("TutorialComplete", ui);
            Picture("btnCloseTutorial", complete);
            Go("GameManagerTutorial").Add<GameManagerTutorial>(m =>
            {
                // One start per block index: a fall after a block starts again past that block.
                m.baslangiclar = new List<Transform> { start, StartPoint("Start1", course, blocks[1].transform.position + new Vector3(0, 9, 5)),
                    StartPoint("Start2", course, blocks[2].transform.position + new Vector3(0, 9, 5)) };
                m.vp = video.Add<VideoPlayer>();
                m.vc = Enumerable.Range(0, 3).Select(i => new VideoClip { name = "tutorial/" + i }).ToList();
                m.txtVideo = Label("txtVideo", video);
                m.vidContainer = video;
                m.completeContainer = complete;
            });
        }

        /// <summary>An infinite map: columns (a score plane prefab) added ahead; Cyberpunk and Lava use the advanced spawner.</summary>
        static void Infinite(InfiniteMap map, Transform start)
        {
            Go("GamaManagerInfinite").Add<GamaManagerInfinite>(m => m.baslangicInfinite = start);
            var column = Engine.Prefab(ScorePlane("Column", null, Vector3.zero).gameObject);
            var spawner = Go("LevelManagerColumns");
            if (map == InfiniteMap.Cyberpunk || map == InfiniteMap.Lava)
                spawner.Add<LevelManagerColumnsAdvanced>(l => l.prefabColumns = column);
            else
                spawner.Add<LevelManagerColumns>(l => l.prefabColumns = column);
        }
    }
}
