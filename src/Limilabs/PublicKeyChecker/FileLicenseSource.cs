using System;
using System.IO;
using Limilabs.FTP;

namespace Limilabs.PublicKeyChecker
{
    [ClassId(114)]
    class FileLicenseSource : __0___0
    {
        readonly string path;

        public FileLicenseSource(string name, string directoryName = null) {
            string filename = name;

            if (!string.IsNullOrEmpty(directoryName))
                filename = Path.Combine(directoryName, filename);


            filename = Path.Combine(GetBaseDirectory(), filename);
            path = filename;
        }

        static string GetBaseDirectory() {
            try {
                return AppDomain.CurrentDomain.BaseDirectory ?? StringDecryptor.Decrypt("VF10hpynatwlaLcu0G+gfw==");
            }
            catch (Exception) {
                return StringDecryptor.Decrypt("VF10hpynatwlaLcu0G+gfw==");
            }
        }

        public bool IsLicensePresent()
        {
            try
            {
                return File.Exists(path);
            }
            catch (Exception e)
            {
                Log.__(e.Message);
                return false;
            }
        }

        [System.Security.SecuritySafeCritical]
        public string Load()
        {
            try
            {
                var filePermission = new System.Security.Permissions.FileIOPermission(System.Security.Permissions.FileIOPermissionAccess.Read, path);
                filePermission.Assert();
            }
            catch (InvalidOperationException)
            {
            }

            return __0_0_0_._0(path);
        }

        public string GetPath() {
            return path;
        }
    }
}
