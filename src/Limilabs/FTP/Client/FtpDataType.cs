/*
 * Defines a closed set of FtpDataType constants (Binary, Ascii, Ebcdic) on top of BasicConstant.
 * The constructor has no access modifier, so it is private and no other values can be created
 * outside this class.
 */
#region

using System.Runtime.InteropServices;

#endregion

namespace Limilabs.FTP.Client
{
    [ComVisible(true)]
    public class FtpDataType : BasicConstant
    {
        FtpDataType(string name)
                : base(name)
        {
        }

        /// <summary>
        /// Each name is computed by StringDecryptor.Decrypt during type initialization, before any
        /// of the three constants is first read.
        /// </summary>
        public static FtpDataType Binary = new FtpDataType(StringDecryptor.Decrypt("1Rky55jrmFQWQJr4LjgIeQ=="));
        public static FtpDataType Ascii  = new FtpDataType(StringDecryptor.Decrypt("B8eV+eRuLYOuT5Hf3fC3HA=="));
        public static FtpDataType Ebcdic = new FtpDataType(StringDecryptor.Decrypt("dNaoPwtu4i8jWUtgdnPGIg=="));
    }
}
