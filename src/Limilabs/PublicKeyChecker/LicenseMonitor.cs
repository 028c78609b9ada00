using System;
using System.Threading;
using Limilabs.FTP;

namespace Limilabs.PublicKeyChecker
{
    [ClassId(135)]
    class LicenseMonitor
    {
        static readonly object SyncRoot = new object();
        readonly __0____ license;
        readonly Action<__0____> onInvalid;
        volatile bool started;

        public LicenseMonitor(__0____ license, Action<__0____> onInvalid) {
            this.license = license;
            this.onInvalid = onInvalid;
        }

        internal void Start()
        {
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

        static void StartThread( ThreadStart start ) {
            var thread = new Thread( start );
            thread.SetApartmentState( ApartmentState.STA );
            thread.IsBackground = true;
            thread.Start();
        }

        void Run()
        {
            while (license.GetLicenseStatus() != ___0000.____)
            {
                onInvalid.Invoke(license);
            }
        }
    }
}
