using System;
using System.Reflection;
using System.Security.Cryptography;
using Limilabs.FTP;

namespace Limilabs.PublicKeyChecker
{
    [ClassId( 191 )]
    class PublicKeyProvider : ___00_0
    {
        static readonly byte[] RsaMagic = new byte[] { 0x52, 0x53, 0x41, 0x31 };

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
            __000_00._0( assembly, StringDecryptor.Decrypt( "" ) );

            return assembly.GetName().GetPublicKey();
        }

        public __000000 GetPublicKey()
        {
            var keyInBytes = StripHeader(GetAssemblyPublicKey(__00____._0()));

            RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();
            RSA.ImportCspBlob(keyInBytes);

            return new __000000() { _0 = RSA };
        }
    }
}
