/*
 * Defines the FtpPermission constants, which are BasicConstant values used as the element type of
 * FtpItem.Permissions. The constructor is internal, so only library code can create names beyond
 * the ten declared here. The fields are readonly, so the shared instances cannot be reassigned.
 */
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

        /// <summary>
        /// Every name comes from StringDecryptor.Decrypt in a static field initializer, so all ten
        /// are built during type initialization, before any of them is first read.
        /// </summary>
        public static readonly FtpPermission Append        = new FtpPermission(StringDecryptor.Decrypt("eNnbmxLSQw0LJxK1iV2weA=="));
        public static readonly FtpPermission CreateFile    = new FtpPermission(StringDecryptor.Decrypt("QqNO6TuDQawisGN2k5OYfg=="));
        public static readonly FtpPermission Delete        = new FtpPermission(StringDecryptor.Decrypt("o7hyUSZlMWyV1qnRksb5Tw=="));
        public static readonly FtpPermission ChangeFolder  = new FtpPermission(StringDecryptor.Decrypt("cFT/hHYSFoRKSAAqzDKPZQ=="));
        public static readonly FtpPermission Rename        = new FtpPermission(StringDecryptor.Decrypt("zkK5vqm++hPDiGpszy9Hvww=="));
        public static readonly FtpPermission List          = new FtpPermission(StringDecryptor.Decrypt("lnOIsnRRhLirgvEfRUUAFw=="));
        public static readonly FtpPermission CreateFolder  = new FtpPermission(StringDecryptor.Decrypt("w2bpZOu9/pe9/MAyRV2CAw=="));
        public static readonly FtpPermission Purge         = new FtpPermission(StringDecryptor.Decrypt("tKNKi0kkXmMzoSKl31qYbQ=="));
        public static readonly FtpPermission Read          = new FtpPermission(StringDecryptor.Decrypt("T4zj1dFSaKXt0qSNEicbzg=="));
        public static readonly FtpPermission Write         = new FtpPermission(StringDecryptor.Decrypt("9LEU0Vr9jV7XO/iaQRBuHQ=="));
    }
}
