/*
 * Builds an RSA provider from the current assembly's public key. The key is checked for a 4-byte
 * marker at offset 20, its first 12 bytes are cut off, and the rest is imported as a CSP key blob.
 */
using System;
using System.Reflection;
using System.Security.Cryptography;
using Limilabs.FTP;
using Limilabs.FTP.Licensing;

namespace Limilabs.PublicKeyChecker
{
    [ClassId( 191 )]
    class PublicKeyProvider : IPublicKeyProvider
    {
        static readonly byte[] RsaMagic = new byte[] { 0x52, 0x53, 0x41, 0x31 };

        /// <summary>
        /// A null or empty key and a key without the marker both throw. Dropping 12 bytes puts the
        /// marker at offset 8 of the result; a 30-byte key gives an 18-byte buffer that starts with
        /// original byte 12.
        /// </summary>
        static byte[] StripHeader(byte[] publicKey) {
            if ( publicKey == null || publicKey.Length == 0 )
                throw new Exception( StringDecryptor.Decrypt( "2DF6Dgta+ZYw2Z9IaN6FnYrsut0uWAy0ljWo/BewrDc=" ) );

            if ( !ContainsAt( publicKey, RsaMagic, 20 ) )
                throw new Exception( StringDecryptor.Decrypt( "" ) );

            byte[] buffer = new byte[publicKey.Length - 12];
            Array.Copy( publicKey, 12, buffer, 0, buffer.Length );

            return buffer;
        }

        static bool ContainsAt( byte[] data, byte[] pattern, int offset )
        {
            // A pattern that runs past the end of data counts as a mismatch, so a key shorter than
            // 24 bytes fails the check instead of throwing.
            if (offset + pattern.Length > data.Length)
                return false;

            for (int i = 0; i < pattern.Length; ++i)
            {
                if (data[offset + i] != pattern[i])
                    return false;
            }
            return true;
        }

        static byte[] GetAssemblyPublicKey( Assembly assembly ) {
            GuardAgainstUtility.IsNotNull( assembly, StringDecryptor.Decrypt( "" ) );

            return assembly.GetName().GetPublicKey();
        }

        public LicensePublicKey GetPublicKey()
        {
            var keyInBytes = StripHeader(GetAssemblyPublicKey(ConventionProperties.CurrentAssembly()));

            RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();
            // ImportCspBlob throws a CryptographicException when the bytes do not form a valid
            // blob.
            RSA.ImportCspBlob(keyInBytes);

            return new LicensePublicKey() { Algorithm = RSA };
        }
    }
}
