/*
 * Static helpers for scores and ranks kept in PlayerPrefs. They record high scores, format play
 * time, and work out the player's rank from stored totals by walking a fixed rank table in
 * ascending order. One helper also reloads the game2 scene when fewer than two scenes are loaded.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public static class GameManagerHelpers {
    /// <summary>
    /// Score and time records are updated independently. Missing keys read as 0, so the first
    /// positive value is always stored.
    /// </summary>
    public static void ScoreRegister(int score,int scoreTime) {
        int currentscore = PlayerPrefs.GetInt("hiScore");
        int currentscoretime = PlayerPrefs.GetInt("hiTime");
        if(score>currentscore) {
            PlayerPrefs.SetInt("hiScore", score);
        }
        if(scoreTime>currentscoretime) {
            PlayerPrefs.SetInt("hiTime", scoreTime);
        }
    }

    /// <summary>
    /// Under an hour it gives mm:ss, so 125 gives 02:05. From 3600 on it gives hh:mm:ss using total
    /// hours, so 3725 gives 01:02:05 and 90000 gives 25:00:00.
    /// </summary>
    public static string FormatSeconds(int Seconds) {
        if(Seconds<3600) {
            return String.Format("{0:D2}:{1:D2}",
                             Seconds / 60 //minutes
                                 , Seconds % 60 //seconds
                             );
        }
        TimeSpan t = TimeSpan.FromSeconds(Seconds);
        return String.Format("{0:D2}:{1:D2}:{2:D2}",
                         (int)t.TotalHours,
                         t.Minutes,
                         t.Seconds,
                         t.Milliseconds);
    }

        #region Ranklar

        /// <summary>
        /// Ordered by rising thresholds. Fields left out, such as games on the first three entries,
        /// stay 0 and so always pass.
        /// </summary>
        private static List<RankOzellik> ranklar = new List<RankOzellik>() {
        new RankOzellik {
        index = 1,
        isim = "Silver I",
        total_score = 250
        },
        new RankOzellik {
        index = 2,
        isim = "Silver II",
        total_score = 1500
    },
    new RankOzellik {
        index = 3,
        isim = "Silver III",
        total_score = 2000
    },
    new RankOzellik {
        index = 4,
        isim = "Silver IV",
        total_score = 4000,
        games = 10
    },
    new RankOzellik {
        index = 5,
        isim = "Silver Bhoper",
        total_score = 7000,
        games = 20
    },
    new RankOzellik {
        index = 6,
        isim = "Silver Bhoper Master",
        total_score = 11000,
        games = 40
    },
    new RankOzellik {
        index = 7,
        isim = "Gold Bhoper I",
        total_score = 18000,
        games = 80
    },
    new RankOzellik {
        index = 8,
        isim = "Gold Bhoper II",
        total_score = 29000,
        games = 160
    },
    new RankOzellik {
        index = 9,
        isim = "Gold Bhoper III",
        total_score = 46000,
        games = 200
    },
    new RankOzellik {
        index = 10,
        isim = "Gold Bhoper Master",
        total_score = 65000,
        games = 250
    },
    new RankOzellik {
        index = 11,
        isim = "Master Bhoper 1",
        total_score = 95000,
        games = 300
    },
    new RankOzellik {
        index = 12,
        isim = "Master Bhoper 2",
        total_score = 126000,
        games = 450
    },
    new RankOzellik {
        index = 13,
        isim = "Master Bhoper Elite",
        total_score = 156000,
        games = 500
    },
    new RankOzellik {
        index = 14,
        isim = "Distinguished Master Bhoper",
        total_score = 198000,
        games = 550
    },
    new RankOzellik {
        index = 15,
        isim = "Legendary Bhoper",
        total_score = 248000,
        games = 600
    },
    new RankOzellik {
        index = 16,
        isim = "Legendary Bhop Master",
        total_score = 316000,
        games = 700
    },
    new RankOzellik {
        index = 17,
        isim = "Supreme Bhoper First Class",
        total_score = 398000,
        games = 750
    },
    new RankOzellik {
        index = 18,
        isim = "The Bhop Pro",
        total_score = 500000,
        games = 800
    }};
#endregion

	public static string RankBelirle() {

		int toplam_puan = PlayerPrefs.GetInt("toplam_puan");

		int toplam_oyun = PlayerPrefs.GetInt("toplam_oyun");

        int total_time = PlayerPrefs.GetInt("toplam_sure");

        // Taking the max with 1 avoids division by zero when no games or time are stored.
        // average_scoretime is points per stored second of play.
        int average_score = toplam_puan / Math.Max(toplam_oyun, 1);
        int average_scoretime = toplam_puan / Math.Max(total_time, 1);

        string rank = string.Empty;
        // Every entry is tested and the last one met wins. With 5000 points over 15 games, index 4
        // passes and index 5 fails on 7000, giving Silver IV. Under 250 points the result is the
        // empty string.
        foreach (var rankToCheck in ranklar) {
            if (toplam_puan >= rankToCheck.total_score
                && toplam_oyun >= rankToCheck.games
                && total_time >= rankToCheck.play_time
                && average_score >= rankToCheck.avg_score
                && average_scoretime >= rankToCheck.avg_scoretime) {
                rank = rankToCheck.isim;
            }
        }

        int rankIdx = RankIndexBul(rank);

        return rank;
    }
	/// <summary>
	/// Linear search by exact name. An unknown or empty name gives 0, which also stands for no
	/// rank.
	/// </summary>
	public static int RankIndexBul(string rank) {
        foreach (var rankOzellik in ranklar) {
            if(rank.Equals(rankOzellik.isim)) {
                return rankOzellik.index;
            }
        }
        return 0;
	}
	/// <summary>
	/// Reverse lookup by index; any index outside 1 to 18 gives the empty string.
	/// </summary>
	public static string RankBul(int rankid) {
		foreach (var rankOzellik in ranklar) {
			if(rankid == rankOzellik.index) {
				return rankOzellik.isim;
			}
		}
		return string.Empty;
	}
    /// <summary>
    /// Recomputes the rank from PlayerPrefs and returns true whenever its index differs from the
    /// caller's, whether the rank went up or down.
    /// </summary>
    public static bool rankDegisimKontrol(int suanki_rankid) {
        string rank = RankBelirle();
        int mevcut_rankid = RankIndexBul(rank);
        bool rankDegisti = false;
        if(mevcut_rankid != suanki_rankid) {
            rankDegisti = true;
        }
        return rankDegisti;
    }

    public static void EditordenBaslatmaFixi() {//sahne game2 oyun sadece fixi
        // SceneManager.LoadScene with no mode replaces every loaded scene with game2.
        if(SceneManager.sceneCount < 2) {//unity editordene baslattimizda buraya dusuyor
            SceneManager.LoadScene("game2");
            return;
        }
    }
    /// <summary>
    /// Thresholds for one rank. Every numeric field must be met or exceeded, and zero means no
    /// requirement.
    /// </summary>
    struct RankOzellik {
        public string isim;
        public int index;
        public int total_score;
        public int play_time;
        public int games;
        public int avg_score;
        public int avg_scoretime;
    }
}
