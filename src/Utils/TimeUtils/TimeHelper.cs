/*
 * Converts between Unix-second timestamp strings and DateTime values, measured from the epoch
 * converted to local time, and moves a DateTime to the start or end of its day. GetTime and
 * ConvertDateTime are inverses over whole seconds.
 */
using System;
using DG.Tweening;
using QFramework;
using UnityEngine;


namespace Utils.TimeUtils
{
    public class TimeHelper
    {
        public static DateTime GetTime(string timeStamp)
        {
            var dtStart = TimeZoneInfo.ConvertTime(new DateTime(1970, 1, 1), TimeZoneInfo.Utc, TimeZoneInfo.Local);
            // Appending seven zeros turns seconds into 100 ns ticks: "60" becomes 600000000 ticks,
            // one minute. The input must be all digits, so "1.5" fails to parse.
            var ticks = long.Parse(timeStamp + "0000000");
            var toNow = new TimeSpan(ticks); //这是时间戳的时间
            return dtStart.Add(toNow);
        }

        public static string ConvertDateTime(DateTime time)
        {
            var start = TimeZoneInfo.ConvertTime(new DateTime(1970, 1, 1), TimeZoneInfo.Utc, TimeZoneInfo.Local);

            // The int cast truncates, so a time 90.7 s after the epoch gives "90".
            return Convert.ToString((int)(time - start).TotalSeconds);
        }

        public static DateTime GetStartDateTime(DateTime d)
        {
            // A value already at midnight is returned unchanged.
            if (d.TimeOfDay != TimeSpan.Zero)
            {
                // The result is parsed from text, so it drops sub-second parts and does not keep
                // d's Kind.
                var yyyy = d.Year;
                var mm = d.Month;
                var dd = d.Day;
                var h = "0";
                var m = "0";
                var s = "0";
                d = Convert.ToDateTime($"{yyyy}-{mm}-{dd} {h}:{m}:{s}");
            }

            return d;
        }

        /// <summary>
        /// 23:59:59 of the same day; a value already at 23:59:59 is returned unchanged.
        /// </summary>
        public static DateTime GetEndDateTime(DateTime d)
        {
            // Any other time of day is replaced, including a time a fraction of a second past
            // 23:59:59.
            if (d.TimeOfDay != new TimeSpan(23, 59, 59))
            {
                var yyyy = d.Year;
                var mm = d.Month;
                var dd = d.Day;
                var h = "23";
                var m = "59";
                var s = "59";
                d = Convert.ToDateTime($"{yyyy}-{mm}-{dd} {h}:{m}:{s}");
            }

            return d;
        }
    }
}
