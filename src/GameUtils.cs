/*
 * Time helpers: the current Unix time in whole seconds, and a remaining-time value formatted as
 * hours, minutes and seconds.
 */
using System;

public static class GameUtils
{
    public static int unixTime { get { var timeSpan = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)); return (int)timeSpan.TotalSeconds; } }

    public static string KalanSureText(int kalanSure)
    {
        // Hours wrap at a full day, so 90061 seconds shows as 01:01:01. Zero or negative input
        // gives 00:00:00.
        if (kalanSure > 0)
        {
            TimeSpan t = TimeSpan.FromSeconds(kalanSure);
            return string.Format("{0:D2}:{1:D2}:{2:D2}",
                           t.Hours,
                           t.Minutes,
                           t.Seconds);
        }
        else
            return "00:00:00";
    }
}
