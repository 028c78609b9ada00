/*
 * Runs a background thread that keeps calling onInvalid while the license status is anything other
 * than Valid, and that ends once the status is Valid. Start launches that thread at most once per
 * instance.
 */
using System;
using System.Threading;
using Limilabs.FTP;
using Limilabs.FTP.Licensing;

namespace Limilabs.PublicKeyChecker
{
    [ClassId(135)]
    class LicenseMonitor
    {
        /// <summary>
        /// Static, so every instance takes the same lock, while each instance keeps its own started
        /// flag.
        /// </summary>
        static readonly object SyncRoot = new object();
        readonly ILicenseManager license;
        readonly Action<ILicenseManager> onInvalid;
        volatile bool started;

        public LicenseMonitor(ILicenseManager license, Action<ILicenseManager> onInvalid) {
            this.license = license;
            this.onInvalid = onInvalid;
        }

        internal void Start()
        {
            // The volatile read skips the lock after the first start, and the second check inside
            // the lock stops two racing callers from both starting a thread.
            if (!started)
            {
                lock (SyncRoot)
                {
                    if (!started)
                    {
                        started = true;
                        StartThread(Run);
                    }
                }
            }
        }

        /// <summary>
        /// A background thread does not keep the process alive; the apartment state is set before
        /// Start.
        /// </summary>
        static void StartThread( ThreadStart start ) {
            var thread = new Thread( start );
            thread.SetApartmentState( ApartmentState.STA );
            thread.IsBackground = true;
            thread.Start();
        }

        void Run()
        {
            // There is no delay between checks, so onInvalid sets how often the status is read.
            while (license.GetLicenseStatus() != LicenseStatus.Valid)
            {
                onInvalid.Invoke(license);
            }
        }
    }
}
