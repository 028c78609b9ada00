using System.Collections.Generic;
using Limilabs.FTP;

namespace Limilabs.PublicKeyChecker
{
    [ClassId(130)]
    class LicenseSourceChain : __0___0
    {
        List<__0___0> sources;
        public List<__0___0> Sources {
            get { return sources; }
            private set { sources = value; }
        }

        public LicenseSourceChain( params __0___0[] sources ) {
            __000_00.__0( sources.Length != 0, StringDecryptor.Decrypt( "" ) );

            Sources = new List<__0___0>( sources );
        }

        public bool IsLicensePresent()
        {
            return Sources.Exists(x => x.IsLicensePresent());
        }


        public string Load() {
            foreach ( var item in Sources ) {
                if ( item.IsLicensePresent() )
                    return item.Load();
            }

            throw new System.NotSupportedException();
        }
    }
}
