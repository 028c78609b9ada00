/*
 * Contract for supplying the public key used by licence checks.
 */
namespace Limilabs.FTP.Licensing
{
    internal interface IPublicKeyProvider
    {
        LicensePublicKey GetPublicKey();
    }
}
