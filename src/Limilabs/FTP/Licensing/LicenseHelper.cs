/*
 * Static entry points for license queries. GetLicensePath and GetLicenseStatus forward to
 * Lic.Instance, and UseMachineKeyStore sets the process-wide RSACryptoServiceProvider key-store
 * flag.
 */
using Limilabs.FTP.Licensing;
using System.Runtime.InteropServices;

namespace Limilabs.FTP.Licensing
{
	[ComVisible(true)]
	public abstract class LicenseHelper
	{
		public static void UseMachineKeyStore(bool value)
		{
            System.Security.Cryptography.RSACryptoServiceProvider.UseMachineKeyStore = value;
        }

		public static string GetLicensePath()
		{
			return Lic.Instance.GetLicensePath();
		}

		public static LicenseStatus GetLicenseStatus()
		{
			// The status returned by Lic.Instance is cast to LicenseStatus.
			return (LicenseStatus)Lic.Instance.GetLicenseStatus();
		}
	}
}
