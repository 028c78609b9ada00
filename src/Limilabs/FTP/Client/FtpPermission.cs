#region

using System.Runtime.InteropServices;

#endregion

namespace Limilabs.FTP.Client
{
    [ComVisible(true)]
    public class FtpPermission : BasicConstant
    {
        /// <summary>
        /// Creates a new instance of Permission.
        /// </summary>
        internal FtpPermission(string name)
                : base(name)
        { }

        public static readonly FtpPermission Append        = new FtpPermission(EncodedStrings.Get("eNnbmxLSQw0LJxK1iV2weA=="));
        public static readonly FtpPermission CreateFile    = new FtpPermission(EncodedStrings.Get("QqNO6TuDQawisGN2k5OYfg=="));
        public static readonly FtpPermission Delete        = new FtpPermission(EncodedStrings.Get("o7hyUSZlMWyV1qnRksb5Tw=="));
        public static readonly FtpPermission ChangeFolder  = new FtpPermission(EncodedStrings.Get("cFT/hHYSFoRKSAAqzDKPZQ=="));
        public static readonly FtpPermission Rename        = new FtpPermission(EncodedStrings.Get("zkK5vqm++hPDiGpszy9Hvww=="));
        public static readonly FtpPermission List          = new FtpPermission(EncodedStrings.Get("lnOIsnRRhLirgvEfRUUAFw=="));
        public static readonly FtpPermission CreateFolder  = new FtpPermission(EncodedStrings.Get("w2bpZOu9/pe9/MAyRV2CAw=="));
        public static readonly FtpPermission Purge         = new FtpPermission(EncodedStrings.Get("tKNKi0kkXmMzoSKl31qYbQ=="));
        public static readonly FtpPermission Read          = new FtpPermission(EncodedStrings.Get("T4zj1dFSaKXt0qSNEicbzg=="));
        public static readonly FtpPermission Write         = new FtpPermission(EncodedStrings.Get("9LEU0Vr9jV7XO/iaQRBuHQ=="));
    }
}
