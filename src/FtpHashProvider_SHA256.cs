/// <summary>
/// Returns the SHA-256 digest of the stream's remaining bytes and disposes the algorithm instance
/// it created.
/// </summary>
internal class FtpHashProvider_SHA256 : FtpHashProvider
{
    public byte[] Compute(System.IO.Stream stream)
    {
        using (var sha = System.Security.Cryptography.SHA256.Create())
        {
            return sha.ComputeHash(stream);
        }
    }
}
