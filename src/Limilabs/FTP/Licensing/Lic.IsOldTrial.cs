/*
 * A non-valid license counts as an old trial once its build is over 365 days old.
 */
using System;

namespace Limilabs.FTP.Licensing
{
    internal partial class Lic
    {
        public bool IsOldTrial()
        {
            if (GetLicenseStatus() == LicenseStatus.Valid)
                return false;

            return (DateTime.Now - ReleaseDate > TimeSpan.FromDays(365));
        }
    }
}
