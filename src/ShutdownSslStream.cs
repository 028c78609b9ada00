/*
 * SslStream with a platform-dependent Close. On Unix and macOS it closes directly; on other
 * platforms it first calls SslStreamInspector.Shutdown and flushes.
 */
using System.IO;
using System.Net.Security;
using Limilabs.FTP;

internal class ShutdownSslStream : SslStream
{
	public ShutdownSslStream(Stream innerStream, bool leaveInnerStreamOpen, RemoteCertificateValidationCallback userCertificateValidationCallback, LocalCertificateSelectionCallback userCertificateSelectionCallback)
		: base(innerStream, leaveInnerStreamOpen, userCertificateValidationCallback, userCertificateSelectionCallback)
	{
	}

	public override void Close()
	{
		if (System.Environment.OSVersion.Platform == System.PlatformID.MacOSX || System.Environment.OSVersion.Platform == System.PlatformID.Unix)
		{
			base.Close();
		}
		else
		{
			// The finally block closes the base stream even if the shutdown call or the flush
			// throws.
			try
			{
				SslStreamInspector.Shutdown(this);
				base.Flush();
			}
			finally
			{
				base.Close();
			}
		}
	}
}
