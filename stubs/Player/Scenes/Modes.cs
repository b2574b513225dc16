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
                Engine.RegisterScene(p.Value, () => MapScene((c, s) => Infinite(p.Key, c, s)));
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
        /// The surf maps `Surf0`..`Surf12` (courses in a row), a `Portal` (a trigger) on Beginner and Lantern,
        /// the portal exits `Exit0` (Ramps), `Exit1` (Lantern), `Exit2` (Hill) over their maps' `Block`, each
        /// turned its own way, and two moving platforms (top 9, with the catcher's trigger) beside Beginner's steps.
        /// </summary>
        static void Surf()
        {
            Floor();
            LevelSettings();
            var maps = Maps();
            var roots = maps.IsımlerSurf.Select((n, i) => Course("Surf" + i, new Vector3(i * 300, 0, 0))).ToArray();
            foreach (int i in new[] { 0, 3 })
                TriggerArea("Portal", roots[i], roots[i].transform.position + new Vector3(0, 10, 90)).Add<Portal>();
            var exits = new[] { (1, 90f), (3, 0f), (10, 180f) }.Select((e, k) =>
            {
                var t = Go("Exit" + k, roots[e.Item1]).transform;
                t.position = roots[e.Item1].transform.position + new Vector3(0, 10, 5);
                t.rotation = Quaternion.Euler(0, e.Item2, 0);
                return t;
            }).ToArray();
            for (int i = 0; i < 2; i++)
            {
                var p = Solid("MovingPlatform" + i, roots[0], roots[0].transform.position + new Vector3(12 * i - 6, 8.75f, 14), null, new Vector3(4, 0.5f, 4));
                p.Add<Collider>(c => c.isTrigger = true);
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

            // The parkour lane on the course's right (top 9), then teleporters: one on to a target block
            // facing back, one back to the start that ends the run and crowns the player.
            Block("ParkourLane", course, At(6, 9, 44), 88);
            var target = Go("TeleportTarget", course).transform;
            target.position = At(6, 10, 106);
            target.rotation = Quaternion.Euler(0, 180, 0);
            Block("TargetBlock", course, At(6, 9, 106), 8);
            Block("Teleporter", course, At(6, 9, 90), 4).Add<Teleporter>(t => t.TeleportTarget = target);
            Block("TeleporterKing", course, At(6, 9, 100), 4).Add<Teleporter>(t => { t.TeleportTarget = start; t.DieOnLevelComplete = true; t.SendKing = true; });

            // Traps hanging over the lane, each with its trigger on the lane, played by index.
            var traps = new List<Trap>();
            var triggers = new List<TrapTrigger>();
            for (int i = 0; i < 2; i++)
            {
                var trap = Solid("Trap" + i, course, At(6, 11, 20 + 20 * i));
                trap.Add<Animator>();
                traps.Add(trap.Add<Trap>());
                var trigger = TriggerArea("TrapTrigger" + i, course, At(6, 9.5f, 15 + 20 * i));
                trigger.Add<Animator>();
                triggers.Add(trigger.Add<TrapTrigger>(t => t.trap = traps[i]));
            }
            Go("TrapManager", course).Add<TrapManager>(m => { m.ListTraps = traps; m.ListTrapsTriggers = triggers; });

            // Start boxes (the one nearest the start reports deaths), the count-down wall, the server-timed block.
            TriggerArea("StartBox", course, start.position).Add<BaslangicKutu>();
            TriggerArea("StartBoxFar", course, At(0, 10, 400)).Add<BaslangicKutu>();
            var wall = Solid("Wall", course, At(6, 11, 110), null, new Vector3(6, 4, 0.5f));
            wall.Add<Animator>().enabled = false;
            wall.Add<WallCountDown>(w => { w.CountDown = 5; w.txtWallCountDown = Label("txtWallCountDown", wall); });
            var swing = Solid("Swing", course, At(6, 12, 75));
            swing.Add<Animator>();
            swing.Add<ServerTimeAnimSync>();
        }

        /// <summary>
        /// The tutorial: a lane on the course's right (top 9) of plain pieces `TutorialPath0`..`3` and the
        /// blocks `Tutorial0`..`Tutorial2` and the last, `TutorialEnd` (-1), met by running on; the video panel
        /// (`TutorialVideo` with its text and close button) and the complete panel with its close.
        /// </summary>
        static void Tutorial(GameObject course, Transform start)
        {
            Vector3 At(float x, float y, float z) => course.transform.position + new Vector3(x, y, z);
            for (int i = 0; i < 4; i++)
            {
                int idx = i < 3 ? i : -1;
                Block("TutorialPath" + i, course, At(6, 9, 15 * i + 1), 8);
                Block(i < 3 ? "Tutorial" + i : "TutorialEnd", course, At(6, 9, 15 * i + 8.5f), 7).Add<TutorialCollusion>(t => t.TutorialIdx = idx);
            }
            var ui = UiGo("TutorialCanvas").Add<Canvas>().gameObject;
            var video = UiGo("TutorialVideo", ui);
            Picture("btnCloseVideo", video);
            var complete = UiGo("TutorialComplete", ui);
            Picture("btnCloseTutorial", complete);
            Go("GameManagerTutorial").Add<GameManagerTutorial>(m =>
            {
                // One start per block index: a fall after a block starts again on the piece past that block.
                m.baslangiclar = new List<Transform> { start, StartPoint("Start1", course, At(6, 10, 31)), StartPoint("Start2", course, At(6, 10, 46)) };
                m.vp = video.Add<VideoPlayer>();
                m.vc = Enumerable.Range(0, 3).Select(i => new VideoClip { name = "tutorial/" + i }).ToList();
                m.txtVideo = Label("txtVideo", video);
                m.vidContainer = video;
                m.completeContainer = complete;
            });
        }

        /// <summary>
        /// An infinite map: no end, columns (a score plane prefab, its top at 9 where the spawner puts it)
        /// added ahead; Cyberpunk and Lava use the advanced spawner.
        /// </summary>
        static void Infinite(InfiniteMap map, GameObject course, Transform start)
        {
            Go("GamaManagerInfinite").Add<GamaManagerInfinite>(m => m.baslangicInfinite = start);
            course.transform.Find("End").gameObject.SetActive(false);
            var column = Engine.Prefab(Solid("Column", null, Vector3.zero, null, new Vector3(6, 18, 14)).Add<ScoreCollision>().gameObject);
            var spawner = Go("LevelManagerColumns");
            if (map == InfiniteMap.Cyberpunk || map == InfiniteMap.Lava)
                spawner.Add<LevelManagerColumnsAdvanced>(l => l.prefabColumns = column);
            else
                spawner.Add<LevelManagerColumns>(l => l.prefabColumns = column);
        }
    }
}
