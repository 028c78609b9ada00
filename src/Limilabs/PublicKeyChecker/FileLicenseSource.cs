/*
 * Locates a license file by name, optionally inside a subdirectory, under the application domain's
 * base directory, then reports whether the file exists and reads its text.
 */
using System;
using System.IO;
using Limilabs.FTP;
using Limilabs.FTP.Licensing;

namespace Limilabs.PublicKeyChecker
{
    [ClassId(114)]
    class FileLicenseSource : ILicenseDataManager
    {
        readonly string path;

        public FileLicenseSource(string name, string directoryName = null) {
            string filename = name;

            if (!string.IsNullOrEmpty(directoryName))
                filename = Path.Combine(directoryName, filename);


            // Path.Combine drops the earlier parts when a later one is rooted, so an absolute name
            // or directoryName overrides the base directory.
            filename = Path.Combine(GetBaseDirectory(), filename);
            path = filename;
        }

        /// <summary>
        /// A null base directory or an exception falls back to one fixed decrypted path.
        /// </summary>
        static string GetBaseDirectory() {
            try {
                return AppDomain.CurrentDomain.BaseDirectory ?? StringDecryptor.Decrypt("VF10hpynatwlaLcu0G+gfw==");
            }
            catch (Exception) {
                return StringDecryptor.Decrypt("VF10hpynatwlaLcu0G+gfw==");
            }
        }

        /// <summary>
        /// Errors such as an invalid path are logged and reported as an absent file, not thrown.
        /// </summary>
        public bool IsLicensePresent()
        {
            try
            {
                return System.IO.File.Exists(path);
            }
            catch (Exception e)
            {
                Log.Write(e.Message);
                return false;
            }
        }

        [System.Security.SecuritySafeCritical]
        public string Load()
        {
            // Read access to this path is asserted first; an InvalidOperationException from Assert
            // is ignored and the read goes ahead.
            try
            {
                var filePermission = new System.Security.Permissions.FileIOPermission(System.Security.Permissions.FileIOPermissionAccess.Read, path);
                filePermission.Assert();
            }
            catch (InvalidOperationException)
            {
            }

            // Throws when the file is missing or unreadable, so check IsLicensePresent first.
            return File.ReadAllText(path);
        }

        public string GetPath() {
            return path;
        }
    }
}
