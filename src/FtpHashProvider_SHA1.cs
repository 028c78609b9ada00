/// <summary>
/// Computes a SHA-1 digest from the stream's current position to its end, disposing the algorithm
/// object afterward.
/// </summary>
internal class FtpHashProvider_SHA1 : FtpHashProvider
{
    public byte[] Compute(System.IO.Stream stream)
    {
        using (var sha = new System.Security.Cryptography.SHA1CryptoServiceProvider())
        {
            return sha.ComputeHash(stream);
        }
    }
}
