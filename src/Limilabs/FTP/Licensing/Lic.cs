/*
 * Resolves the license file path by picking the file-based source out of the configured license
 * sources.
 */
using System;
using Limilabs.PublicKeyChecker;

namespace Limilabs.FTP.Licensing
{
    internal partial class Lic
    {
        public string GetLicensePath()
        {
            return GetLDM(_licenseManager).GetPath();
        }

        private static FileLicenseSource GetLDM(ILicenseDataManager ldm)
        {
            var oldm = ldm as FileLicenseSource;
            if (oldm != null)
                return oldm;

            var cldm = ldm as LicenseSourceChain;
            if (cldm == null)
                throw new Exception("Unsupported ILicenseManager.");

            // Find returns the first file source, so the default chain yields the one built with a
            // null location.
            var mldm = cldm.Sources.Find(x => x as FileLicenseSource != null);
            return (FileLicenseSource)mldm;
        }
    }
}
