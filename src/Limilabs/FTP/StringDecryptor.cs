/*
 * Turns base64 AES-encrypted strings back into text and caches each result under the input's hash
 * code. The static constructor derives a 16-byte key from the SHA-1 of the current assembly's
 * public key and a 16-byte IV from the SHA-1 of the total IL length of Lic's declared methods.
 * Changing either the signing key or any Lic method body therefore changes what decryption
 * produces.
 */
using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Security.Cryptography;
using Limilabs.FTP.Licensing;

namespace Limilabs.FTP
{
    [ClassId(270)]
    static class StringDecryptor
    {
        static readonly byte[] key;
        static readonly byte[] iv;

        static readonly SafeConcurrentDictionary<int, string> cache;
        #region Constructor
        static StringDecryptor()
        {
            cache = new SafeConcurrentDictionary<int, string>();
            var sha1 = SHA1.Create();
            var sha11 = sha1.ComputeHash(ConventionProperties.CurrentAssembly().GetName().GetPublicKey());
            var sha12 = sha1.ComputeHash(GetCodeLength(ConventionProperties.CurrentAssembly()));
            key = FirstBytes(sha11);
            iv = FirstBytes(sha12);
        }
        #endregion

        /// <summary>
        /// Decrypt string from bapse64 to utf-8
        /// </summary>
        public static string Decrypt(string text)
        {
            // Null text throws here. The null check treats a missing cache entry as null; two
            // threads may decrypt the same text at once, and both store the same value.
            var hash = text.GetHashCode();
            var value = cache[hash];
            if (value == null)
            {
                value = DecryptCore(text);
                cache[hash] = value;
            }
            return value;
        }

        /// <summary>
        /// Takes the first 16 of the 20 SHA-1 bytes, the size AES needs for a 128-bit key and for
        /// its block-sized IV.
        /// </summary>
        static byte[] FirstBytes(byte[] hash)
        {
            var bytes = new byte[16];
            System.Array.Copy(hash, bytes, 16);
            return bytes;
        }

        /// <summary>
        /// Sums the IL byte lengths of the methods that have a body and encodes the total as four
        /// bytes, low byte first: 300 gives 0x2C, 0x01, 0, 0.
        /// </summary>
        static byte[] GetCodeLength(Assembly assembly)
        {
            var methods = typeof(Lic).GetTypeInfo().DeclaredMethods;
            var totalLength = 0;
            foreach (var method in methods)
            {
                var body = method.GetMethodBody();
                if (body != null)
                    totalLength += body.GetILAsByteArray().Length;
            }

            return new byte[]
                       {
                           (byte) totalLength,
                           (byte)(totalLength >> 8),
                           (byte)(totalLength >> 16),
                           (byte)(totalLength >> 24),
                       };
        }

        static string DecryptCore(string text)
        {
            // Invalid base64 throws FormatException here; data that does not match this key and IV
            // can throw from the crypto stream or yield garbled text.
            var data = Convert.FromBase64String(text);

            using (var decryptor = Aes.Create().CreateDecryptor(key, iv))
            using (var dataToDecrypt = new MemoryStream(data))
            using (var reader = new StreamReader(new CryptoStream(dataToDecrypt, decryptor, CryptoStreamMode.Read), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
