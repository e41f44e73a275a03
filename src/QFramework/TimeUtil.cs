using System;

namespace QFramework
{
    public static class TimeUtil
    {
        /// <summary>
        /// Unix time now: seconds (ten digits) when tenBits, else milliseconds.
        /// </summary>
        public static long GetTimeStamp(bool tenBits)
        {
            var span = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return tenBits ? (long)span.TotalSeconds : (long)span.TotalMilliseconds;
        }
    }
}
