/*
 * Checks game rules that need no scene. Each test first writes the state the helper reads: stored
 * totals and high scores in PlayerPrefs, or the thread's current culture. It then checks the rank
 * from those totals and its index, the time text, the kept high score and time, and whether the
 * culture counts as a GDPR region.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RuleTests : Harness
    {
        /// <summary>
        /// Score alone does not set the rank: 4000 with 9 games gives Silver III, but 10 games
        /// gives Silver IV. Likewise 500000 needs 800 games for the top rank, and below 250 the
        /// rank is empty.
        /// </summary>
        [Theory]
        [InlineData(249, 0, "", 0)]
        [InlineData(250, 0, "Silver I", 1)]
        [InlineData(4000, 9, "Silver III", 3)]
        [InlineData(4000, 10, "Silver IV", 4)]
        [InlineData(500000, 799, "Supreme Bhoper First Class", 17)]
        [InlineData(500000, 800, "The Bhop Pro", 18)]
        public void RanksNeedBothTheTotalScoreAndTheGames(int score, int games, string rank, int id)
        {
            PlayerPrefs.SetInt("toplam_puan", score);
            PlayerPrefs.SetInt("toplam_oyun", games);
            PlayerPrefs.SetInt("toplam_sure", 1);
            Assert.Equal(rank, GameManagerHelpers.RankBelirle());
            // RankIndexBul maps the rank name back to its index, so the empty rank maps to 0.
            Assert.Equal(id, GameManagerHelpers.RankIndexBul(rank));
        }

        /// <summary>
        /// Up to 3599 seconds the text is minutes and seconds only. From 3600 on, hours are added,
        /// so 3725 reads as 1 h, 2 min and 5 s.
        /// </summary>
        [Theory]
        [InlineData(0, "00:00")]
        [InlineData(3599, "59:59")]
        [InlineData(3600, "01:00:00")]
        [InlineData(3725, "01:02:05")]
        public void FormatSecondsShowsHoursFromOneHourOn(int seconds, string shown)
        {
            Assert.Equal(shown, GameManagerHelpers.FormatSeconds(seconds));
        }

        [Theory]
        [InlineData(100, 50, 100, 50)]
        [InlineData(40, 80, 70, 80)]
        public void ScoreRegisterKeepsTheHigherScoreAndTime(int score, int time, int hiScore, int hiTime)
        {
            // With 70 and 30 stored, the row (40, 80) keeps score 70 but takes time 80, so score
            // and time are compared apart.
            PlayerPrefs.SetInt("hiScore", 70);
            PlayerPrefs.SetInt("hiTime", 30);
            GameManagerHelpers.ScoreRegister(score, time);
            Assert.Equal(hiScore, PlayerPrefs.GetInt("hiScore"));
            Assert.Equal(hiTime, PlayerPrefs.GetInt("hiTime"));
        }

        /// <summary>
        /// nb-NO and de-CH count as well, so the check is not limited to EU members.
        /// </summary>
        [Theory]
        [InlineData("de-DE", true)]
        [InlineData("en-GB", true)]
        [InlineData("nb-NO", true)]
        [InlineData("de-CH", true)]
        [InlineData("en-US", false)]
        [InlineData("tr-TR", false)]
        public void GdprRegionsAreTheEuropeanCountries(string culture, bool gdpr)
        {
            // Restored in finally so later tests on this thread keep their culture even when the
            // assert fails.
            var saved = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo(culture);
            try { Assert.Equal(gdpr, AdsManagerGDPR.IsGDPRRegion()); }
            finally { CultureInfo.CurrentCulture = saved; }
        }
    }
}
