using System;

namespace BelreRo
{
    public class TimeFormat
    {
        // "mm:ss:fff", the form the personal bests and leaderboards show
        public static string Timespan_To_String(TimeSpan time)
        {
            // TotalMinutes is used, so 1 h 5 min shows as 65, not 05.
            return ((int)time.TotalMinutes).ToString("00") + ":" + time.Seconds.ToString("00") + ":" + time.Milliseconds.ToString("000");
        }
    }
}
