/*
 * Returns the reflection-based logger when it initializes, otherwise falls back to a
 * TraceSourceLogger.
 */
namespace Limilabs.FTP
{
    [ClassId(22)]
    static class LoggerFactory
    {
        public static LogWriter Create()
        {
            var log4Net = new Log4NetLogger();
            if (log4Net.Initialize())
                return log4Net;

            return new TraceSourceLogger();
        }
    }
}
