/// <summary>
/// Contract for turning the bytes of a stream into a hash value.
/// </summary>
internal interface FtpHashProvider
{
    byte[] Compute(System.IO.Stream stream);
}
