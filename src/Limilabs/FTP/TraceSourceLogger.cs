/*
 * Sends messages to one static TraceSource shared by all instances. Each constructor copies the
 * listeners from the global Trace.Listeners into that source and skips any whose name the source
 * already holds, so building several loggers adds no duplicates; the copy runs through
 * ErrorHandling.NoThrow. Enabled switches the source between Verbose and Off.
 */
using System.Diagnostics;
using System.Threading;
using System.Security.Permissions;
using System;

namespace Limilabs.FTP
{
    [ClassId(303)]
    class TraceSourceLogger : LogWriter
    {
        static readonly TraceSource Source = new TraceSource( StringDecryptor.Decrypt( "5lplqebcWXONKAehE4qA0Q==" ) );

        public TraceSourceLogger()
        {
            ErrorHandling.NoThrow(ConfigureTraceListener);
        }

        void ConfigureTraceListener()
        {
            foreach (var item in Trace.Listeners)
            {
                var listener = item as TraceListener;
                // Matching is by Name alone and is case-sensitive, so a different listener that
                // has an existing name is never added.
                if (listener != null && !this.ContainsListener(Source.Listeners, listener.Name))
                {
                    Source.Listeners.Add(listener);
                }
            }
        }

        bool ContainsListener( TraceListenerCollection listeners, string name )
        {
            foreach (var item in listeners)
            {
                var listener = item as TraceListener;
                if (listener != null && listener.Name == name)
                    return true;
            }
            return false;
        }


        public void Info(string message)
        {
            // Every event uses id 0; the decrypted format gets the thread's hash code, the local
            // time and the message as its three arguments.
            int id = 0;
            int thid = Thread.CurrentThread.GetHashCode();
            DateTime datetime = DateTime.Now;

            Source.TraceEvent(
                TraceEventType.Information,
                id, 
                StringDecryptor.Decrypt("mmonaacnX/l6QMd7yjXQOSJBgaC99ujhYjKvg6+Lkv4="),
                thid, datetime, message);
        }

        /// <summary>
        /// Both accessors first demand the UnmanagedCode permission and throw a SecurityException
        /// where it is denied. The getter reports true for any level other than Off, including
        /// levels set elsewhere.
        /// </summary>
        public static bool Enabled
        {
            [System.Security.SecuritySafeCritical]
            get
            {
                new SecurityPermission(SecurityPermissionFlag.UnmanagedCode).Demand();
                return Source.Switch.Level != SourceLevels.Off;
            }
            [System.Security.SecuritySafeCritical]
            set
            {
                new SecurityPermission(SecurityPermissionFlag.UnmanagedCode).Demand();
                Source.Switch.Level = value ? SourceLevels.Verbose : SourceLevels.Off;
            }
        }
    }
}
