using System;
using System.Threading;

namespace Limilabs.FTP.Licensing
{
    [GeneratedCodeLength(107)]
    internal static class DelayedCheckScheduler
    {
        private static bool _started;
        private static readonly object _lock = new object();

        public static void Start()
        {
            if (!_started)
            {
                lock (_lock)
                {
                    if (!_started)
                    {
                        _started = true;
                        RunLater(DelayedCodeSizeCheck.Check);
                    }
                }
            }
        }

        private static void RunLater(Action action)
        {
            new Thread(() =>
                {
                    Thread.Sleep(TimeSpan.FromMinutes(17));
                    action();
                }) { IsBackground = true }.Start();
        }

        internal delegate void Action();
    }
}
