/*
 * Extension entry whose Parse keeps the base parsing and then wraps the same raw line in a new
 * AuthMethod, which is exposed through Method.
 */
using Limilabs.FTP;
using System.Runtime.InteropServices;

namespace Limilabs.FTP.Client
{
	[ComVisible(true)]
	public class AuthExtension : FtpExtension
	{
		private AuthMethod method;

		public AuthMethod Method { get { return this.method; } private set { this.method = value; } }

		internal AuthExtension()
			: base(StringDecryptor.Decrypt("Q3T2E5I2f9D7vC8Xsna7Zw=="))
		{
		}

		internal override void Parse(string line)
		{
			base.Parse(line);
			// The AuthMethod name is the full line passed in, not a part cut out of it.
			Method = new AuthMethod(line);
		}
	}
}
