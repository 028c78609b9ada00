/*
 * Small exception helpers that throw a formatted message, run code while discarding any Exception,
 * or retry an action until it succeeds or runs out of attempts.
 */
using System;
using Limilabs.FTP.Licensing;

internal class ErrorHandling
{
    public static void RaiseException(string format, params object[] args)
    {
        throw new Exception(string.Format(format, args));
    }

    public static void NoThrow(Action action)
    {
        try
        {
            action();
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Returns default(T), such as null or 0, when the function throws.
    /// </summary>
    public static T NoThrowReturn<T>(Func<T> action)
    {
        try
        {
            return action();
        }
        catch (Exception)
        {
        }

        return default(T);
    }

    public static void RetryOnError(Action action, int numberOfRetries)
    {
        GuardAgainstUtility.IsTrue(numberOfRetries >= 1, "numberOfRetries");
        int retryIndex = 0;
        while (true)
        {
            try
            {
                ++retryIndex;
                action();
                return;
            }
            catch (Exception)
            {
                // numberOfRetries counts all attempts, not extra ones: with 3 the action runs at
                // most three times, and the third failure is rethrown with its original stack
                // trace.
                if (numberOfRetries == retryIndex)
                {
                    throw;
                }
            }
        }
    }
}
