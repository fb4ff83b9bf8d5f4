/*
 * Converts between DateTime values and milliseconds since the Unix epoch in UTC. getDate turns a
 * millisecond count back into local time; for example, 1500 becomes the epoch plus 1.5 seconds,
 * shown in the local zone.
 */
using UnityEngine;
using System;

public static class DateTimeUtility
{
    private static readonly DateTime Jan1st1970 = new DateTime
    (1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// 时间戳
    /// </summary>
    /// <returns></returns>
    public static long CurrentTimeMillis()
    {
        return (long)(DateTime.UtcNow - Jan1st1970).TotalMilliseconds;
    }
    public static long getLong(System.DateTime dateTime)
    {
        // ToUniversalTime treats a DateTime of Unspecified kind as local time before the
        // subtraction.
        return (long)(dateTime.ToUniversalTime() - Jan1st1970).TotalMilliseconds;
    }
    public static System.DateTime getDate(long currentTimeMillis)
    {
        return Jan1st1970.Add(new TimeSpan(currentTimeMillis * TimeSpan.TicksPerMillisecond)).ToLocalTime();
    }
}
