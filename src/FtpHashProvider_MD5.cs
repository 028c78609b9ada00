/// <summary>
/// Computes an MD5 digest from the stream's current position to its end, then disposes the
/// algorithm object.
/// </summary>
internal class FtpHashProvider_MD5 : FtpHashProvider
{
    public byte[] Compute(System.IO.Stream stream)
    {
        using (var md5 = new System.Security.Cryptography.MD5CryptoServiceProvider())
        {
            return md5.ComputeHash(stream);
        }
    }
}
