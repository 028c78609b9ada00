using System;

internal class DateTimeMoq : IDisposable
{
    static DateTime? statDateTime;
    static DateTime? statUtcNow;

    public static IDisposable FreezeTime(DateTime newDateTime)
    {
        statDateTime = newDateTime;
        return new DateTimeMoq();
    }

    public static IDisposable FreezeTimeUtc(DateTime newDateTime)
    {
        statUtcNow = newDateTime;
        return new DateTimeMoq();
    }

    public static DateTime DateTime
    {
        get
        {
            return statDateTime ?? System.DateTime.Now;
        }
    }

    public static DateTime UtcNow
    {
        get
        {
            return statUtcNow ?? System.DateTime.UtcNow;
        }
    }

    public void Dispose()
    {
        statDateTime = null;
        statUtcNow = null;
    }
}
