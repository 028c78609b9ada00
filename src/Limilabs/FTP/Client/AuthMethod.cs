/*
 * Named constant type with two static instances, SSL and TLS. The internal constructor also lets
 * AuthExtension create instances from parsed lines.
 */
using Limilabs.FTP;
using System.Runtime.InteropServices;

namespace Limilabs.FTP.Client
{
	[ComVisible(true)]
	public class AuthMethod : BasicConstant
	{
		public static AuthMethod SSL = new AuthMethod(StringDecryptor.Decrypt("N5B4uRuaYlyCgyJNa0oXdw=="));

		public static AuthMethod TLS = new AuthMethod(StringDecryptor.Decrypt("9sTBu7DTz5aE16hPDO+9MA=="));

		internal AuthMethod(string name)
			: base(name)
		{
		}
	}
}
