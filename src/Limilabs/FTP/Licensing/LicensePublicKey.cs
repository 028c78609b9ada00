using System.Security.Cryptography;

namespace Limilabs.FTP.Licensing
{
    [GeneratedCodeLength(15)]
    internal class LicensePublicKey
    {
        public AsymmetricAlgorithm Algorithm { get; set; }
    }
}
