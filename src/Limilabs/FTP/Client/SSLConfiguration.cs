/*
 * Collects the TLS settings for a client connection: target host, client certificates, allowed
 * protocols, revocation checking, a local certificate selection callback and a server certificate
 * validation event. ValidateServerCertificate matches the shape of
 * RemoteCertificateValidationCallback. It either defers to the event's subscribers or accepts only
 * certificates with no policy errors.
 */
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;

namespace Limilabs.FTP.Client
{
	[System.Runtime.InteropServices.ComVisible(true)]
	public class SSLConfiguration
	{
		private string targetHost;

		private bool checkCertificateRevocation;

		private X509CertificateCollection clientCertificates;

		private SslProtocols enabledSslProtocols;

		public LocalCertificateSelectionCallback SelectLocalCertificate;

		public string TargetHost
		{
			get
			{
				return this.targetHost;
			}
			set
			{
				this.targetHost = value;
			}
		}

		public bool CheckCertificateRevocation
		{
			get
			{
				return this.checkCertificateRevocation;
			}
			set
			{
				this.checkCertificateRevocation = value;
			}
		}

		public X509CertificateCollection ClientCertificates
		{
			get
			{
				return this.clientCertificates;
			}
			private set
			{
				this.clientCertificates = value;
			}
		}

		public SslProtocols EnabledSslProtocols
		{
			get
			{
				return this.enabledSslProtocols;
			}
			set
			{
				this.enabledSslProtocols = value;
			}
		}

		public event ServerCertificateValidateEventHandler ServerCertificateValidate;

		/// <summary>
		/// Starts with an empty certificate collection, no revocation check, and only TLS 1.1 and
		/// 1.2 enabled.
		/// </summary>
		internal SSLConfiguration()
		{
			this.ClientCertificates = new X509CertificateCollection();
			this.CheckCertificateRevocation = false;
			this.EnabledSslProtocols = (SslProtocols.Tls11 | SslProtocols.Tls12);
		}

		internal bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			if (this.ServerCertificateValidate != null)
			{
				bool result = true;
				// Each subscriber gets its own fresh args, so one handler's verdict cannot carry
				// into the next. A single false rejects the certificate even if every other
				// handler accepts it.
				foreach (ServerCertificateValidateEventHandler handler in this.ServerCertificateValidate.GetInvocationList())
				{
					ServerCertificateValidateEventArgs args = new ServerCertificateValidateEventArgs(certificate, chain, sslPolicyErrors);
					handler(sender, args);
					if (!args.IsValid)
					{
						result = false;
					}
				}
				return result;
			}
			// With no subscribers, any policy error, such as a name mismatch, rejects the
			// certificate.
			return sslPolicyErrors == SslPolicyErrors.None;
		}

		/// <summary>
		/// Fills TargetHost only when it is null or empty, so a value set explicitly is kept.
		/// </summary>
		internal void SetDefaultTargetHost(string host)
		{
			if (string.IsNullOrEmpty(this.TargetHost))
			{
				this.TargetHost = host;
			}
		}
	}
}
