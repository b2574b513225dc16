// The "gameCasualCompetitive" mode scene that game2 adds for the casual and competitive modes: the 17
// casual maps and the competitive map (each a standard course with its start point), the floor, the
// level's tuning and ambient sound, and both modes' managers (each takes over in its own mode).
using UnityEngine;
using static Player.Build;

namespace Player
{
    public static partial class Scenes
    {
        static void CasualCompetitive()
        {
            Floor();
            LevelSettings();
            var starts = new Transform[17];
            for (int i = 0; i < starts.Length; i++)
                starts[i] = Course("Casual" + i, new Vector3(i * 200, 0, 0)).transform.Find("Start");
            var comp = Course("Competitive", new Vector3(0, 0, 500));
            Go("GameManagerCasual").Add<GameManagerCasual>(m => m.CasualBaslangiclar = starts);
            Go("GamaManagerCompetitive").Add<GamaManagerCompetitive>(m => m.baslangicCompetitive = comp.transform.Find("Start"));
        }
    }
}
