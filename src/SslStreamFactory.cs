/*
 * Builds TLS streams over a given inner stream and authenticates them as a client. Both steps take
 * their callbacks and settings from Configuration, which must be set before either call.
 */
using Limilabs.FTP.Client;
using System.IO;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

internal class SslStreamFactory
{
	private SSLConfiguration configuration;

	public SSLConfiguration Configuration
	{
		get
		{
			return this.configuration;
		}
		set
		{
			this.configuration = value;
		}
	}

	public SslStream Create(Stream innerStream)
	{
		// The inner stream is not left open, so it is closed along with the SSL stream.
		return new ShutdownSslStream(innerStream, leaveInnerStreamOpen: false, this.Configuration.ValidateServerCertificate, this.Configuration.SelectLocalCertificate);
	}

	public void Authenticate(SslStream sslStream)
	{
		// TargetHost supplies the server name that the handshake checks.
		sslStream.AuthenticateAsClient(this.Configuration.TargetHost, this.Configuration.ClientCertificates, this.Configuration.EnabledSslProtocols, this.Configuration.CheckCertificateRevocation);
	}
}
