/*
 * Checks FileHash against well-known digests of short ASCII inputs for each hash type, through
 * files, byte arrays and length-limited streams. It also checks the hex comparison and the refusal
 * of an undefined type.
 */
using System;
using System.IO;
using System.Text;
using Limilabs.FTP.Client;
using Limilabs.FTP.Client.Hash;
using Xunit;

public class FileHashTests
{
    private static readonly byte[] Abc = Encoding.ASCII.GetBytes("abc");

    [Fact]
    public void ComputesAndChecksTheHashOfAFile()
    {
        // A real temporary file exercises the path-based overloads, and finally deletes it even
        // when an assertion fails.
        string path = Path.GetTempFileName();
        try
        {
            System.IO.File.WriteAllBytes(path, Abc);
            var fileHash = new FileHash(FtpHashType.SHA256);

            Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", HexHelper.ToString(fileHash.Compute(path)));
            Assert.True(fileHash.IsValid(path, "ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad"));
        }
        finally
        {
            System.IO.File.Delete(path);
        }
    }

    [Fact]
    public void CrcIsTheStandardCrc32()
    {
        // 123456789 is the standard CRC-32 check input, and cbf43926 is its check value.
        byte[] hash = new FileHash(FtpHashType.CRC).Compute(Encoding.ASCII.GetBytes("123456789"));

        Assert.Equal("cbf43926", HexHelper.ToString(hash));
    }

    [Theory]
    [InlineData("MD5", "900150983cd24fb0d6963f7d28e17f72")]
    [InlineData("SHA1", "a9993e364706816aba3e25717850c26c9cd0d89d")]
    [InlineData("SHA256", "ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad")]
    [InlineData("SHA512", "ddaf35a193617abacc417349ae20413112e6fa4e89a97ea20a9eeee64b55d39a2192992a274fc1a836ba3c23a3feebbd454d4423643ce80e2a9ac94fa54ca49f")]
    public void EachHashTypeGivesItsKnownDigest(string hashType, string expected)
    {
        var fileHash = new FileHash((FtpHashType)Enum.Parse(typeof(FtpHashType), hashType));

        Assert.Equal(expected, HexHelper.ToString(fileHash.Compute(Abc)));
    }

    [Fact]
    public void LengthLimitsTheHashToTheFirstBytes()
    {
        var fileHash = new FileHash(FtpHashType.MD5);
        // Only the first 3 bytes, abc, are hashed, so the digest equals MD5 of abc; Position 3
        // shows that nothing past the limit was read.
        var stream = new MemoryStream(Encoding.ASCII.GetBytes("abcdef"));

        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", HexHelper.ToString(fileHash.Compute(stream, 3)));
        Assert.Equal(3, stream.Position);
    }

    [Fact]
    public void IsValidComparesWithHex()
    {
        var fileHash = new FileHash(FtpHashType.MD5);

        // Upper-case hex is accepted, so the comparison ignores case, while changing only the last
        // digit makes it fail.
        Assert.True(fileHash.IsValid(new MemoryStream(Abc), "900150983CD24FB0D6963F7D28E17F72"));
        Assert.False(fileHash.IsValid(new MemoryStream(Abc), "900150983cd24fb0d6963f7d28e17f73"));
    }

    [Fact]
    public void UnknownHashTypeIsRefused()
    {
        // The cast lets any int through, so an undefined value such as 42 reaches FileHash, and
        // the test expects ArgumentOutOfRangeException.
        Assert.Throws<ArgumentOutOfRangeException>(() => new FileHash((FtpHashType)42).Compute(Abc));
    }
}
