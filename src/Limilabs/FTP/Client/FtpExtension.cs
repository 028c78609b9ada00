/*
 * Represents server feature names as FtpExtension constants and turns one feature reply line into
 * an extension object. FtpExtensionParser.Parse splits the line at the first space into a name and
 * an optional argument. Create picks a specialised subclass when the name matches Mode, Rest, MLST
 * or Auth, and otherwise a plain FtpExtension. A present argument is then handed to that object's
 * virtual Parse.
 */
#region

using System;
using System.Runtime.InteropServices;

#endregion

namespace Limilabs.FTP.Client
{
    /// <summary>
    /// http://www.faqs.org/rfcs/rfc3659.html
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    public class FtpExtension : BasicConstant
    {
        internal FtpExtension(string name)
                : base(name)
        { }

        /// <summary>
        /// Does nothing in the base class, so a plain extension keeps only its name; subclasses can
        /// override it to read the text after the feature name.
        /// </summary>
        internal virtual void Parse(string rawReply)
        { }

        /// <summary>
        /// These shared instances serve as reference names. The parser compares against their Name
        /// but always returns a new object, so parsed arguments never alter these statics.
        /// </summary>
        public static RestExtension Rest        = new RestExtension();
        public static MLSTExtension MLST        = new MLSTExtension();
        public static FtpExtension MFMT         = new FtpExtension(StringDecryptor.Decrypt("zQu6DeXPONcofTiwKdDMBA=="));
        public static FtpExtension MDTM         = new FtpExtension(StringDecryptor.Decrypt("cvaDPTipc2q+7c3Ade4YpA=="));
        public static FtpExtension UTF8         = new FtpExtension(StringDecryptor.Decrypt("nXKXIrKkh3TUN4iVM6ZV1Q=="));
        public static FtpExtension Size         = new FtpExtension(StringDecryptor.Decrypt("→i+ǉ5勯"));
        public static FtpExtension Clnt         = new FtpExtension(StringDecryptor.Decrypt("嚂⯱癊⪈뉓븠˳銗턥㚈쫃ꮲ覎쬐"));
        public static ModeExtension Mode        = new ModeExtension();
        public static AuthExtension Auth        = new AuthExtension();
        public static FtpExtension XCRC         = new FtpExtension(StringDecryptor.Decrypt("寘䇏Ꙛ꿆詬芓ꄧꈻ"));
        public static FtpExtension XMD5         = new FtpExtension(StringDecryptor.Decrypt("ꮞ齹賻祫"));
        public static FtpExtension XSHA1        = new FtpExtension(StringDecryptor.Decrypt("XBiHKN+7HvZlakJeyFAp1w=="));
        public static FtpExtension XSHA256      = new FtpExtension(StringDecryptor.Decrypt("Ꜹﾊ㒘ϫ倀羳渮ൎ휧홐棎ꂅﾪꁬᰖ"));
        public static FtpExtension XSHA512      = new FtpExtension(StringDecryptor.Decrypt("·㾥Ė儛밨춸浊ꏎ馭쑼獔䙑巉굫癋"));
    }

    internal class FtpExtensionParser
    {
        /// <summary>
        /// Names are tested with StringHelperExtensions.ValueEquals in a fixed order. Any name that
        /// matches none of the four, including an unknown feature, falls back to a plain
        /// FtpExtension carrying that name.
        /// </summary>
        FtpExtension Create(string name)
        {
            if (StringHelperExtensions.ValueEquals(name, FtpExtension.Mode.Name))
                return new ModeExtension();
            if (StringHelperExtensions.ValueEquals(name, FtpExtension.Rest.Name))
                return new RestExtension();
            if (StringHelperExtensions.ValueEquals(name, FtpExtension.MLST.Name))
                return new MLSTExtension();
            if (StringHelperExtensions.ValueEquals(name, FtpExtension.Auth.Name))
                return new AuthExtension();
            return new FtpExtension(name);
        }

        public FtpExtension Parse(string reply)
        {
            // The limit of 2 keeps later spaces inside the argument. For example, "A B C" gives
            // name "A" and argument "B C", while a reply without a space gives only a name and a
            // null argument, so Parse is skipped.
            var pair = reply.Split(new[] { ' ' }, 2);
            string name = pair[0];
            string arg = (pair.Length == 2) ? pair[1] : null;

            var extension = Create(name);

            if (arg != null)
                extension.Parse(arg);

            return extension;
        }
    }
}
