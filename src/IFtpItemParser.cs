/// <summary>
/// Contract for turning one listing line into an FtpItem; Ftp.GetList drops null results.
/// </summary>
internal interface IFtpItemParser
{
    Limilabs.FTP.Client.FtpItem Parse(string item);
}
