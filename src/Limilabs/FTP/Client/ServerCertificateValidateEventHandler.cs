namespace Limilabs.FTP.Client
{
    /// <summary>
    /// Decides whether the server's certificate is accepted.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public delegate void ServerCertificateValidateEventHandler(object sender, ServerCertificateValidateEventArgs e);
}
