/// <summary>
/// Supplies CRC-32 hashing to FileHash as four checksum bytes, most significant first.
/// </summary>
internal class FtpHashProvider_CRC : FtpHashProvider
{
    public byte[] Compute(System.IO.Stream stream)
    {
        return new Crc32().ComputeHash(stream);
    }
}
