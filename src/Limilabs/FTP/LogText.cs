namespace Limilabs.FTP
{
    /// <summary>
    /// Labels of the lines that Log writes.
    /// </summary>
    static class LogText
    {
        public const string Received = "S: ";
        public const string ReceivedData = "S: data, ";
        public const string Bytes = " bytes: ";
        public const string Sent = "C: ";
        public const string SentData = "C: data, ";
    }
}
