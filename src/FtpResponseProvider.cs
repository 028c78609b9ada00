/// <summary>
/// Decodes a server response's message, read as hex text, into bytes through HexHelper.
/// </summary>
internal class FtpResponseProvider
{
    private readonly Limilabs.FTP.Client.FtpResponse response;

    public FtpResponseProvider(Limilabs.FTP.Client.FtpResponse line)
    {
        response = line;
    }

    public byte[] GetBytes()
    {
        return HexHelper.FromString(response.Message);
    }
}
