/*
 * Gives the current local and UTC time, or a value frozen by FreezeTime or FreezeTimeUtc until the
 * returned object is disposed. The frozen values are static, so a freeze affects every caller, and
 * disposing any returned object clears both.
 */
using System;

internal class DateTimeProvider : IDisposable
{
    static DateTime? frozenNow;
    static DateTime? frozenUtcNow;

    public static IDisposable FreezeTime(DateTime newDateTime)
    {
        frozenNow = newDateTime;
        return new DateTimeProvider();
    }

    public static IDisposable FreezeTimeUtc(DateTime newDateTime)
    {
        frozenUtcNow = newDateTime;
        return new DateTimeProvider();
    }

    public static DateTime Now
    {
        get
        {
            return frozenNow ?? System.DateTime.Now;
        }
    }

    public static DateTime UtcNow
    {
        get
        {
            return frozenUtcNow ?? System.DateTime.UtcNow;
        }
    }

    public void Dispose()
    {
        frozenNow = null;
        frozenUtcNow = null;
    }
}
