using System.IO;
using System.Net.Security;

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
			try
			{
				__0__0_0._0(this);
				base.Flush();
			}
			finally
			{
				base.Close();
			}
		}
	}
}
