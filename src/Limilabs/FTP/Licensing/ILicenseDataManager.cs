/*
 * Contract for telling whether licence data exists and loading it as text.
 */
namespace Limilabs.FTP.Licensing
{
    internal interface ILicenseDataManager
    {
        bool IsLicensePresent();

        string Load();
    }
}
