/*
 * Contract for showing licence errors, information and a process name, and closing.
 */
namespace Limilabs.FTP.Licensing
{
    internal interface IConfigurationLicensing
    {
        void ShowError(string message);

        void ShowInfo(string message);

        void ShowProcessName(string processName);

        void Close();
    }
}
