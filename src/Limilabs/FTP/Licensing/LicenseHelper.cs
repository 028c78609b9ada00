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
			return ___0_0_.____0.GetLicensePath();
		}

		public static LicenseStatus GetLicenseStatus()
		{
			return (LicenseStatus)___0_0_.____0.GetLicenseStatus();
		}
	}
}
