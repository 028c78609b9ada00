/*
 * Contract for loading a licence and reporting its status and path.
 */
namespace Limilabs.FTP.Licensing
{
    internal interface ILicenseManager
    {
        LicenseStatus Load();

        LicenseStatus GetLicenseStatus();

        string GetLicensePath();

        bool IsOldTrial();
    }
}
