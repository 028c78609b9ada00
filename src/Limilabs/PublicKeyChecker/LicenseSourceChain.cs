/*
 * Treats several license sources as one: a license is present if any source has one, and Load
 * reads from the first present source in the order given.
 */
using System.Collections.Generic;
using Limilabs.FTP;
using Limilabs.FTP.Licensing;

namespace Limilabs.PublicKeyChecker
{
    [ClassId(130)]
    class LicenseSourceChain : ILicenseDataManager
    {
        List<ILicenseDataManager> sources;
        public List<ILicenseDataManager> Sources {
            get { return sources; }
            private set { sources = value; }
        }

        public LicenseSourceChain( params ILicenseDataManager[] sources ) {
            // An empty argument list is rejected; a null array throws on Length.
            GuardAgainstUtility.IsTrue( sources.Length != 0, StringDecryptor.Decrypt( "" ) );

            // The sources are copied into a new list, so later changes to the passed array do not
            // affect the chain.
            Sources = new List<ILicenseDataManager>( sources );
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

            // Reached only when no source reports a license.
            throw new System.NotSupportedException();
        }
    }
}
