using System;
using System.IO;

namespace Limilabs.FTP.Client.Hash
{
    /// <summary>
    /// Computes hashes for given files.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class FileHash
    {
        private readonly FtpHashType hashType;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileHash" /> class.
        /// </summary>
        /// <param name="hashType">Type of the hash.</param>
        public FileHash(FtpHashType hashType)
        {
            this.hashType = hashType;
        }

        /// <summary>
        /// Computes hash for a given file.
        /// </summary>
        /// <param name="path">File path.</param>
        public byte[] Compute(string path)
        {
            using (var fileStream = System.IO.File.OpenRead(path))
            {
                return Compute(fileStream);
            }
        }

        /// <summary>
        /// Computes hash for a given file.
        /// </summary>
        /// <param name="path">File path.</param>
        /// <param name="length">First bytes length to compute hash from.</param>
        public byte[] Compute(string path, int length)
        {
            using (var fileStream = System.IO.File.OpenRead(path))
            {
                return Compute(fileStream, length);
            }
        }

        /// <summary>
        /// Computes hash for a given array of data.
        /// </summary>
        /// <param name="data">Byte array.</param>
        public byte[] Compute(byte[] data)
        {
            return Compute(new MemoryStream(data));
        }

        /// <summary>
        /// Computes hash for a given array of data.
        /// </summary>
        /// <param name="data">Byte array.</param>
        /// <param name="length">First bytes length to compute hash from.</param>
        public byte[] Compute(byte[] data, int length)
        {
            return Compute(new MemoryStream(data), length);
        }

        /// <summary>
        /// Computes hash for a given stream.
        /// </summary>
        /// <param name="stream">Input stream.</param>
        public byte[] Compute(Stream stream)
        {
            return CreateProvider(this.hashType).Compute(stream);
        }

        /// <summary>
        /// Computes hash for a given stream.
        /// </summary>
        /// <param name="stream">Input stream.</param>
        /// <param name="length">First bytes length to compute hash from.</param>
        public byte[] Compute(Stream stream, int length) {
            return CreateProvider(this.hashType).Compute(new LimitedStream(stream, length));
        }

        /// <summary>
        /// Check if a given file hash matches expected byte hash.
        /// </summary>
        /// <param name="path">File path.</param>
        /// <param name="expectedHash">Hash to compare with.</param>
        public bool IsValid(string path, byte[] expectedHash) {
            return AreEqual(Compute(path), expectedHash);
        }

        /// <summary>
        /// Check if a given files hash matches expected byte hash.
        /// </summary>
        /// <param name="path">File path.</param>
        /// <param name="length">First bytes length to compute hash from.</param>
        /// <param name="expectedHash">Hash to compare with.</param>
        public bool IsValid(string path, int length, byte[] expectedHash) {
            return AreEqual(Compute(path, length), expectedHash);
        }

        /// <summary>
        /// Check if a given stream hash matches expected byte hash.
        /// </summary>
        /// <param name="stream">Input stream.</param>
        /// <param name="expectedHash">Hash to compare with.</param>
        public bool IsValid(Stream stream, byte[] expectedHash)
        {
            return AreEqual(Compute(stream), expectedHash);
        }

        /// <summary>
        /// Check if a given stream hash matches expected byte hash.
        /// </summary>
        /// <param name="stream">Input stream.</param>
        /// <param name="length">First bytes length to compute hash from.</param>
        /// <param name="expectedHash">Hash to compare with.</param>
        public bool IsValid(Stream stream, int length, byte[] expectedHash)
        {
            return AreEqual(Compute(stream, length), expectedHash);
        }

        /// <summary>
        /// Check if a given file hash matches expected byte hash.
        /// </summary>
        /// <param name="path">File path.</param>
        /// <param name="expectedHashAsHex">Expected hash as hex string.</param>
        public bool IsValid(string path, string expectedHashAsHex)
        {
            return IsValid(path, HexHelper.FromString(expectedHashAsHex));
        }

        /// <summary>
        /// Check if a given files hash matches expected byte hash.
        /// </summary>
        /// <param name="path">File path.</param>
        /// <param name="length">First bytes length to compute hash from.</param>
        /// <param name="expectedHashAsHex">Expected hash as hex string.</param>
        public bool IsValid(string path, int length, string expectedHashAsHex) {
            return IsValid(path, length, HexHelper.FromString(expectedHashAsHex));
        }

        /// <summary>
        /// Check if a given stream hash matches expected byte hash.
        /// </summary>
        /// <param name="stream">Input stream.</param>
        /// <param name="expectedHashAsHex">Expected hash as hex string.</param>
        public bool IsValid(Stream stream, string expectedHashAsHex) {
            return IsValid(stream, HexHelper.FromString(expectedHashAsHex));
        }

        /// <summary>
        /// Check if a given stream hash matches expected byte hash.
        /// </summary>
        /// <param name="stream">Input stream.</param>
        /// <param name="length">First bytes length to compute hash from.</param>
        /// <param name="expectedHashAsHex">Expected hash as hex string.</param>
        public bool IsValid(Stream stream, int length, string expectedHashAsHex) {
            return IsValid(stream, length, HexHelper.FromString(expectedHashAsHex));
        }

        private static FtpHashProvider CreateProvider(FtpHashType hashType)
        {
            switch (hashType)
            {
                case FtpHashType.CRC:
                    return new FtpHashProvider_CRC();
                case FtpHashType.MD5:
                    return new FtpHashProvider_MD5();
                case FtpHashType.SHA1:
                    return new FtpHashProvider_SHA1();
                case FtpHashType.SHA256:
                    return new FtpHashProvider_SHA256();
                case FtpHashType.SHA512:
                    return new FtpHashProvider_SHA512();
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private static bool AreEqual(byte[] actual, byte[] expected)
        {
            if (actual.Length != expected.Length)
            {
                return false;
            }

            for (int i = 0; i < actual.Length; i++)
            {
                if (actual[i] != expected[i])
                {
                    return false;
                }
            }

            return true;
        }
    }
}
