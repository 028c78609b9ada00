/*
 * Hands a server certificate, its chain and the TLS policy errors to a validation handler, which
 * reports its verdict through the settable IsValid.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace Limilabs.FTP.Client
{
	[System.Runtime.InteropServices.ComVisible(true)]
	public class ServerCertificateValidateEventArgs : EventArgs
	{
		private X509Certificate certificate;

		private X509Chain chain;

		private System.Net.Security.SslPolicyErrors sslPolicyErrors;

		/// <summary>
		/// Defaults to false, so the certificate counts as rejected unless the handler sets IsValid
		/// to true.
		/// </summary>
		private bool isValid;

		public X509Certificate Certificate
		{
			get
			{
				return this.certificate;
			}
			private set
			{
				this.certificate = value;
			}
		}

		public X509Chain Chain
		{
			get
			{
				return this.chain;
			}
			private set
			{
				this.chain = value;
			}
		}

		public System.Net.Security.SslPolicyErrors SslPolicyErrors
		{
			get
			{
				return this.sslPolicyErrors;
			}
			private set
			{
				this.sslPolicyErrors = value;
			}
		}

		public bool IsValid
		{
			get
			{
				return this.isValid;
			}
			set
			{
				this.isValid = value;
			}
		}

		/// <summary>
		/// The constructor is internal, and the certificate data is read-only once constructed.
		/// </summary>
		internal ServerCertificateValidateEventArgs(X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
		{
			this.Certificate = certificate;
			this.Chain = chain;
			this.SslPolicyErrors = sslPolicyErrors;
		}
	}
}
