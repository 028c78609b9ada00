namespace Limilabs.FTP.Client
{
    /// <summary>
    /// Hash algorithms used to check files.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public enum FtpHashType
    {
        CRC,
        MD5,
        SHA1,
        SHA256,
        SHA512
    }
}
