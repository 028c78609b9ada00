namespace Limilabs.FTP.Client
{
    /// <summary>
    /// Servers that ServerTypeDetector tells apart by their welcome, and the kinds whose defaults FtpConfiguration changes.
    /// </summary>
    internal enum KnownServer
    {
        Unknown,
        ___0,
        ___,
        __,
        __0,
        ____,
        __000,
        __00_,
        __0_,
        __0__,
        ___00,
        __00,
        __0_0,
        ___0_,
        NoListParameters,
        NoStatParameters
    }
}
