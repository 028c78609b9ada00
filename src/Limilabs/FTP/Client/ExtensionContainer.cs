/*
 * Holds the extensions a server reports and caches flags for specific ones. Parse clears the list,
 * turns each line into an FtpExtension through FtpExtensionParser, and then derives every flag and
 * the hash-type list from that list. The properties therefore reflect only the latest Parse call;
 * before the first call every flag is false and SupportedHashTypes is null.
 */
using Limilabs.FTP;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Limilabs.FTP.Client
{
	[ComVisible(true)]
	public class ExtensionContainer
	{
		private bool supportsMlst;

		private bool supportsMfmt;

		private bool supportsMdtm;

		private bool supportsUtf8;

		private bool supportsSize;

		private bool supportsRestStream;

		private bool supportsAuthSsl;

		private bool supportsAuthTls;

		private bool supportsModeZ;

		private List<FtpHashType> supportedHashTypes;

		private bool supportsClnt;

		public bool SupportsMLST { get { return this.supportsMlst; } private set { this.supportsMlst = value; } }

		public bool SupportsMFMT { get { return this.supportsMfmt; } private set { this.supportsMfmt = value; } }

		public bool SupportsMDTM { get { return this.supportsMdtm; } private set { this.supportsMdtm = value; } }

		public bool SupportsUTF8 { get { return this.supportsUtf8; } private set { this.supportsUtf8 = value; } }

		public bool SupportsSize { get { return this.supportsSize; } private set { this.supportsSize = value; } }

		public bool SupportsRestStream { get { return this.supportsRestStream; } private set { this.supportsRestStream = value; } }

		public bool SupportsAuthSSL { get { return this.supportsAuthSsl; } private set { this.supportsAuthSsl = value; } }

		public bool SupportsAuthTLS { get { return this.supportsAuthTls; } private set { this.supportsAuthTls = value; } }

		public bool SupportsModeZ { get { return this.supportsModeZ; } private set { this.supportsModeZ = value; } }

		public List<FtpHashType> SupportedHashTypes { get { return this.supportedHashTypes; } private set { this.supportedHashTypes = value; } }

		internal bool SupportsClnt { get { return this.supportsClnt; } private set { this.supportsClnt = value; } }

		internal void Parse(IEnumerable<string> lines)
		{
			// Clearing first makes repeated Parse calls replace the entries instead of adding to
			// them.
			this.extensions.Clear();
			FtpExtensionParser parser = new FtpExtensionParser();
			foreach (string text in lines)
			{
				this.extensions.Add(parser.Parse(text));
			}
			this.SupportsMLST = this.Supports(FtpExtension.MLST);
			this.SupportsMFMT = this.Supports(FtpExtension.MFMT);
			this.SupportsMDTM = this.Supports(FtpExtension.MDTM);
			this.SupportsUTF8 = this.Supports(FtpExtension.UTF8);
			this.SupportsSize = this.Supports(FtpExtension.Size);
			this.SupportsClnt = this.Supports(FtpExtension.Clnt);
			// REST stream support requires a RestExtension whose Methods contain Stream; any one
			// such entry is enough.
			this.SupportsRestStream = this.extensions.Exists(x => x is RestExtension && ((RestExtension)x).Methods.Contains(RestMethod.Stream));
			this.SupportsModeZ = this.SupportsMode(ModeMethod.ZLib);
			this.SupportsAuthSSL = this.SupportsAuth(AuthMethod.SSL);
			this.SupportsAuthTLS = this.SupportsAuth(AuthMethod.TLS);
			// This must run after the list is rebuilt because it queries Supports.
			this.SupportedHashTypes = this.GetSupportedHashTypes();
		}

		/// <summary>
		/// Returns the internal list itself. Changes a caller makes to it affect Supports, but the
		/// cached flags keep their values until the next Parse.
		/// </summary>
		public List<FtpExtension> GetExtensions()
		{
			return this.extensions;
		}

		public bool Supports(FtpExtension extension)
		{
			// Uses List.Contains, which matches a known constant against parsed entries through
			// the extension type's equality.
			return this.extensions.Contains(extension);
		}

		private List<FtpHashType> GetSupportedHashTypes()
		{
			List<FtpHashType> list = new List<FtpHashType>();
			// Hash types are appended in a fixed order (CRC, MD5, SHA1, SHA256, SHA512) for each
			// matching extension found; if none is found the list is empty.
			if (this.Supports(FtpExtension.XCRC))
			{
				list.Add(FtpHashType.CRC);
			}
			if (this.Supports(FtpExtension.XMD5))
			{
				list.Add(FtpHashType.MD5);
			}
			if (this.Supports(FtpExtension.XSHA1))
			{
				list.Add(FtpHashType.SHA1);
			}
			if (this.Supports(FtpExtension.XSHA256))
			{
				list.Add(FtpHashType.SHA256);
			}
			if (this.Supports(FtpExtension.XSHA512))
			{
				list.Add(FtpHashType.SHA512);
			}
			return list;
		}

		internal bool SupportsMode(ModeMethod method)
		{
			// Only the first ModeExtension in the list is checked; a later one that lists the
			// method is ignored.
			ModeExtension modeExtension = (ModeExtension)this.extensions.Find(x => x is ModeExtension);
			if (modeExtension == null || !modeExtension.Methods.Contains(method))
			{
				return false;
			}
			return true;
		}

		private bool SupportsAuth(AuthMethod method)
		{
			// True when any AuthExtension's Method compares equal to the requested constant with
			// ==.
			if (this.extensions.Find(x => x is AuthExtension && ((AuthExtension)x).Method == method) == null)
			{
				return false;
			}
			return true;
		}

		private readonly List<FtpExtension> extensions = new List<FtpExtension>();
	}
}
