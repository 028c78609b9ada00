using System;
using System.Diagnostics;
using System.IO;
using System.Security;

namespace Limilabs.FTP.Licensing
{
    [GeneratedCodeLength(210)]
    internal class ConfigurationLicensingController
    {
        private readonly IConfigurationLicensing _configurationLicensing;
        private readonly ILicenseManager _licenseManager;

        public ConfigurationLicensingController(IConfigurationLicensing configurationLicensing, ILicenseManager licenseManager)
        {
            _configurationLicensing = configurationLicensing;
            _licenseManager = licenseManager;
        }

        [SecuritySafeCritical]
        public void OpenTrialPageInBrowser(string url)
        {
            try
            {
                OpenInBrowser(url);
            }
            catch (Exception x)
            {
                _configurationLicensing.ShowError(x.ToString());
            }
        }

        [SecurityCritical]
        private static void OpenInBrowser(string url)
        {
            Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
        }

        public void UpdateLicense(string path)
        {
            try
            {
                string saveLocation = _licenseManager.GetLicensePath();
                System.IO.File.Copy(path, saveLocation, true);

                LicenseStatus ls = _licenseManager.Load();
                string msg = string.Format(Resources.LicenseUpdateResult, saveLocation, ls);
                if (ls == LicenseStatus.Valid)
                {
                    _configurationLicensing.ShowInfo(msg);
                    _configurationLicensing.Close();
                }
                else
                {
                    _configurationLicensing.ShowError(msg);
                }
            }
            catch (Exception x)
            {
                _configurationLicensing.ShowError(x.ToString());
            }
        }

        [SecuritySafeCritical]
        public void ShowProcessName()
        {
            try
            {
                Process process = Process.GetCurrentProcess();
                if (!String.IsNullOrEmpty(process.ProcessName))
                    _configurationLicensing.ShowProcessName(process.ProcessName);
            }
            catch { }
        }
    }
}
