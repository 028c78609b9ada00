using System;

namespace Limilabs.FTP.Licensing
{
    internal partial class Lic
    {
        public string GetLicensePath()
        {
            return GetLDM(_licenseManager).GetLicensePath();
        }

        private static LicenseDataManager GetLDM(ILicenseDataManager ldm)
        {
            var oldm = ldm as LicenseDataManager;
            if (oldm != null)
                return oldm;

            var cldm = ldm as CompositeLicenseManager;
            if (cldm == null)
                throw new Exception("Unsupported ILicenseManager.");

            var mldm = cldm.LicenseManagers.Find(x => x as LicenseDataManager != null);
            return (LicenseDataManager)mldm;
        }
    }
}
