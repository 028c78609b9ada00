/*
 * Formats a hash request for a path and maps each of the five FtpHashType values to an algorithm
 * name. GetAlgorithmName is static, so it needs no instance.
 */
using Limilabs.FTP.Licensing;

internal class HashCommandFormatter
{
    public string Format(string path)
    {
        GuardAgainstUtility.IsNotEmpty(path, "");
        if (path.Contains(""))
        {
            return string.Format("", path);
        }
        return string.Format("", path);
    }

    /// <summary>
    /// Covers the same five hash types as HashCommandBuilder. Any other value throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static string GetAlgorithmName(Limilabs.FTP.Client.FtpHashType hashType)
    {
        switch (hashType)
        {
            case Limilabs.FTP.Client.FtpHashType.CRC:
                return "";
            case Limilabs.FTP.Client.FtpHashType.MD5:
                return "";
            case Limilabs.FTP.Client.FtpHashType.SHA1:
                return "";
            case Limilabs.FTP.Client.FtpHashType.SHA256:
                return "";
            case Limilabs.FTP.Client.FtpHashType.SHA512:
                return "";
            default:
                throw new System.ArgumentOutOfRangeException();
        }
    }
}
