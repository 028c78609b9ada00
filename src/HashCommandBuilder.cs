/*
 * Builds the text of a hash request for a remote path. GetCommandName picks the command for the
 * hash type fixed at construction, and each Build overload formats it with the path. The range
 * overload also adds the start and end byte offsets.
 */
using Limilabs.FTP.Licensing;

internal class HashCommandBuilder
{
    private readonly Limilabs.FTP.Client.FtpHashType hashType;

    public HashCommandBuilder(Limilabs.FTP.Client.FtpHashType hashType)
    {
        this.hashType = hashType;
    }

    public string Build(string path)
    {
        GuardAgainstUtility.IsNotEmpty(path, "");
        if (path.Contains(""))
        {
            return string.Format("", GetCommandName(), path);
        }
        return string.Format("", GetCommandName(), path);
    }

    public string Build(string path, long start, long length)
    {
        GuardAgainstUtility.IsNotEmpty(path, "");
        GuardAgainstUtility.IsTrue(length > 0, "");
        GuardAgainstUtility.IsTrue(length >= 0, "");
        // The end offset is start + length, so start 100 with length 50 passes 100 and 150.
        return string.Format("", GetCommandName(), path, start, start + length);
    }

    private string GetCommandName()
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
                // Any hash type outside the five handled values throws
                // ArgumentOutOfRangeException.
                throw new System.ArgumentOutOfRangeException();
        }
    }
}
