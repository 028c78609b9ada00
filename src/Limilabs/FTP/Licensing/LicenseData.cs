using System;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;
using Limilabs.PublicKeyChecker;

namespace Limilabs.FTP.Licensing
{
    [GeneratedCodeLength(950)]
    internal partial class Lic : ILicenseManager
    {
        private static string _productTitle;
        private static string _licenseFileName;
        private static DateTime ReleaseDate;
        private static LicenseStatus _status;

        private readonly ILicenseDataManager _licenseManager;
        private readonly IPublicKeyProvider _keyProvider;
        private readonly object _lock = new object();

        public static ILicenseManager Instance { get; private set; }

        static Lic()
        {
            ReadAssemblyInfo();
            Instance = new Lic(
                new LicenseSourceChain(new ILicenseDataManager[]
                    {
                        new FileLicenseSource(_licenseFileName, null),
                        new FileLicenseSource(_licenseFileName, Resources.AlternateLicenseLocation),
                        new ResourceFinder(_licenseFileName)
                    }),
                new PublicKeyProvider());
        }

        private static void ReadAssemblyInfo()
        {
            _productTitle = ConventionProperties.GetAttribute<AssemblyTitleAttribute>().Title;
            _licenseFileName = ConventionProperties.GetAttribute<LicenseFileAttribute>().Name;
            ReleaseDate = ConventionProperties.GetAttribute<BuildDateAttribute>().Date;
        }

        internal Lic(ILicenseDataManager licenseManager, IPublicKeyProvider keyProvider)
        {
            _licenseManager = licenseManager;
            _keyProvider = keyProvider;
        }

        public LicenseStatus Load()
        {
            return _status = Validate();
        }

        public LicenseStatus GetLicenseStatus()
        {
            EnsureLoaded();
            return _status;
        }

        private void EnsureLoaded()
        {
            if (_status == LicenseStatus.Unknown)
            {
                lock (_lock)
                {
                    if (_status == LicenseStatus.Unknown)
                        _status = Validate();
                }
            }
        }

        internal LicenseStatus Validate()
        {
            try
            {
                if (!IsPresent())
                    return LicenseStatus.NotPresent;

                LicenseXml xml;
                if (!TryParseXml(LoadText(), out xml))
                    return LicenseStatus.InvalidXml;

                LicensePublicKey key = GetPublicKey();
                if (!IsSignatureValid(xml, key))
                    return LicenseStatus.InvalidSignature;

                LicenseInfo info;
                if (!TryParseLicense(xml, out info))
                    return LicenseStatus.InvalidData;

                if (!IsProductValid(info))
                    return LicenseStatus.InvalidProduct;

                if (!IsReleaseValid(info))
                    return LicenseStatus.Expired;

                if (!IsNotRevoked(info))
                    return LicenseStatus.Revoked;
            }
            catch (Exception ex)
            {
                Log.Write(Resources.LogLicenseError + ex);
                return LicenseStatus.Error;
            }

            Log.Write(Resources.LogLicenseValid);
            return LicenseStatus.Valid;
        }

        private bool IsPresent()
        {
            Log.Write(Resources.LogCheckingPresence);
            return _licenseManager.IsLicensePresent();
        }

        private string LoadText()
        {
            Log.Write(Resources.LogLoadingLicense);
            return _licenseManager.Load();
        }

        private static bool TryParseXml(string text, out LicenseXml xml)
        {
            Log.Write(Resources.LogParsingXml);
            try
            {
                xml = LicenseXml.FromText(text);
            }
            catch (Exception)
            {
                xml = null;
                return false;
            }
            return true;
        }

        private LicensePublicKey GetPublicKey()
        {
            Log.Write(Resources.LogLoadingPublicKey);
            return _keyProvider.GetPublicKey();
        }

        private static bool IsSignatureValid(LicenseXml xml, LicensePublicKey key)
        {
            Log.Write(Resources.LogCheckingSignature);
            return VerifySignature(key.Algorithm, xml.XmlDocument);
        }

        private static bool TryParseLicense(LicenseXml xml, out LicenseInfo info)
        {
            Log.Write(Resources.LogParsingLicense);
            try
            {
                info = LicenseInfo.FromXml(xml.XmlDocument);
            }
            catch (Exception)
            {
                info = null;
                return false;
            }
            return true;
        }

        private bool IsProductValid(LicenseInfo info)
        {
            Log.Write(Resources.LogCheckingProductPrefix + info.Product + Resources.LogCheckingProductSuffix);
            return info.IsForProduct(_productTitle);
        }

        private bool IsReleaseValid(LicenseInfo info)
        {
            Log.Write(Resources.LogCheckingRelease);
            return info.IsValidOn(ReleaseDate);
        }

        internal bool IsNotRevoked(LicenseInfo info)
        {
            Log.Write(Resources.LogCheckingRevocation);
            return !new DirectionFolders(Resources.RevokedLicenseIds).ReadLines()
                .ConvertAll(x => new Guid(x))
                .Contains(info.Id);
        }

        internal static bool VerifySignature(AsymmetricAlgorithm key, XmlDocument document)
        {
            var namespaces = new XmlNamespaceManager(document.NameTable);
            namespaces.AddNamespace(Resources.SignaturePrefix, Resources.SignatureNamespace);

            var signedXml = new SignedXml(document) { Resolver = null };
            var signature = (XmlElement)document.SelectSingleNode(Resources.SignatureXPath, namespaces);
            if (signature == null)
                throw new Exception(Resources.SignatureNotFound);

            signedXml.LoadXml(signature);
            bool validWithKey = signedXml.CheckSignature(key);
            bool validWithRandomKey = signedXml.CheckSignature(new RSACryptoServiceProvider());
            return validWithKey && !validWithRandomKey;
        }
    }
}
