using Limilabs.FTP;
using System.Runtime.InteropServices;

namespace Limilabs.FTP.Client
{
	[ComVisible(true)]
	public class AuthMethod : BasicConstant
	{
		public static AuthMethod SSL = new AuthMethod(_____0._0("N5B4uRuaYlyCgyJNa0oXdw=="));

		public static AuthMethod TLS = new AuthMethod(_____0._0("9sTBu7DTz5aE16hPDO+9MA=="));

		internal AuthMethod(string name)
			: base(name)
		{
		}
	}
}
