/*
 * Sends library diagnostic text to a LogWriter created on first use and to subscribers of the
 * WriteLine event, but only while Enabled is true. Internal callers pass either formatted strings
 * or raw protocol bytes. Byte arrays are decoded with the Windows1252 encoder and prefixed with a
 * LogText label (data logs also get the byte count) before reaching Write. The writer is created
 * once, under a lock.
 */
using System;
using System.Text;
using Limilabs.FTP;

namespace Limilabs.FTP
{
    /// <summary>
    /// Logs all FTP comunnication
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class Log
    {
        private static readonly Encoding _encoding = MinimalEncoders.Windows1252;

        /// <summary>
        /// If enabled, Log will call every event registered with WriteLine method subscribed.
        /// </summary>
        public static event Action<string> WriteLine;

        static volatile LogWriter _writer;
        static readonly object _lock = new object();

        /// <summary>
        /// Null means not yet resolved. The first get asks TraceSourceLogger through NoThrowReturn
        /// and caches the answer. A set overrides the cache and also pushes the value to
        /// TraceSourceLogger.
        /// </summary>
        static bool? _enabled;
        /// <summary>
        /// Enables the debugging.
        /// </summary>
        public static bool Enabled
        {
            get
            {
                if (!_enabled.HasValue)
                    _enabled = ErrorHandling.NoThrowReturn(() => TraceSourceLogger.Enabled);
                return _enabled.Value;
            }
            set
            {
                _enabled = value;
                ErrorHandling.NoThrowReturn(() => TraceSourceLogger.Enabled = value);
            }
        }

        internal static void Write(string log, params object[] prms)
        {
            Write(string.Format(log, prms));
        }
        internal static void Write(string log)
        {
            if (!Enabled)
                return;

            Init();

            // Init has run, so _writer is non-null here. Event subscribers are notified after the
            // writer, inside NoThrow.
            _writer.Info(log);

            ErrorHandling.NoThrow(() => RaiseWriteLine(log));
        }
        internal static void WriteReceived(byte[] data)
        {
            if (!Enabled)
                return;

            Write(LogText.Received + _encoding.GetString(data));
        }
        internal static void WriteReceivedData(byte[] data)
        {
            if (!Enabled)
                return;

            Write(LogText.ReceivedData + data.Length + LogText.Bytes + _encoding.GetString(data));
        }
        internal static void WriteSent(byte[] data)
        {
            if (!Enabled)
                return;

            Write(LogText.Sent + _encoding.GetString(data));
        }
        internal static void WriteSentData(byte[] data)
        {
            if (!Enabled)
                return;

            Write(LogText.SentData + data.Length + LogText.Bytes + _encoding.GetString(data));

        }

        static void Init()
        {
            // Double-checked locking on the volatile _writer makes LoggerFactory.Create run once
            // even when several threads log at the same time.
            if (_writer == null)
                lock (_lock)
                    if (_writer == null)
                    {
                        _writer = LoggerFactory.Create();
                        // This nested Write re-enters Init, but _writer is already assigned, so it
                        // does not recurse and the assembly version becomes the first logged line.
                        ErrorHandling.NoThrow(() => Write(ConventionProperties.CurrentAssembly().GetName().Version.ToString()));
                    }
        }

        static void RaiseWriteLine(string line)
        {
            if (WriteLine != null)
                WriteLine(line);
        }
    }
}
