/*
 * Holds the TCP connection, the current stream and a ResponseReader over it. Connect creates all
 * three, StartTLS swaps the stream and reader for TLS ones, SendLine writes to whichever stream is
 * current, and Dispose closes the stream and client. Ftp builds on it and reads replies through
 * Reader.
 */
using System;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;

namespace Limilabs.FTP.Client
{
    /// <summary>
    /// Line-based text connection to a server over TCP, which can be secured with TLS.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class TcpTextClient : IDisposable
    {
        private TcpClient client;

        /// <summary>
        /// Either the raw network stream or, after StartTLS, the SslStream that wraps it; SendLine
        /// and the reader must use the same one.
        /// </summary>
        private Stream stream;

        /// <summary>
        /// Recreated whenever the stream changes, since a reader on the old stream would read
        /// beneath TLS.
        /// </summary>
        private ResponseReader reader;

        private SSLConfiguration sslConfiguration;

        /// <summary>
        /// TLS settings used when the connection is secured.
        /// </summary>
        public SSLConfiguration SSLConfiguration
        {
            get
            {
                return this.sslConfiguration;
            }
            private set
            {
                this.sslConfiguration = value;
            }
        }

        internal ResponseReader Reader
        {
            get
            {
                return this.reader;
            }
        }

        /// <summary>
        /// Raised to decide whether the server's certificate is accepted.
        /// </summary>
        public event ServerCertificateValidateEventHandler ServerCertificateValidate
        {
            // Handlers are stored on SSLConfiguration, which exists from construction, so they can
            // be added before Connect.
            add
            {
                this.SSLConfiguration.ServerCertificateValidate += value;
            }
            remove
            {
                this.SSLConfiguration.ServerCertificateValidate -= value;
            }
        }

        public TcpTextClient()
        {
            this.SSLConfiguration = new SSLConfiguration();
        }

        /// <summary>
        /// Connects to the given host and port.
        /// </summary>
        public virtual void Connect(string host, int port)
        {
            // The host name is recorded as the default TLS target before the socket is opened.
            this.SSLConfiguration.SetDefaultTargetHost(host);
            this.client = new TcpClient(host, port);
            this.stream = this.client.GetStream();
            this.reader = new ResponseReader(this.stream, MinimalEncoders.Utf8);
        }

        internal void StartTLS()
        {
            SslStreamFactory factory = new SslStreamFactory { Configuration = this.SSLConfiguration };
            // The SslStream wraps the existing stream, so TLS runs over the same TCP connection.
            SslStream sslStream = factory.Create(this.stream);
            factory.Authenticate(sslStream);
            this.stream = sslStream;
            // A new reader is needed because the old one still reads the unencrypted stream.
            this.reader = new ResponseReader(this.stream, MinimalEncoders.Utf8);
        }

        internal void SendLine(string line)
        {
            // The line is encoded as UTF-8 and logged without its line break; CRLF is then
            // appended to end the command.
            byte[] data = MinimalEncoders.Utf8.GetBytes(line);
            Log.WriteSent(data);
            data = data.Concat(LineBreak.CRLF);
            this.stream.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Closes the connection.
        /// </summary>
        public virtual void Close()
        {
            this.Dispose();
        }

        public void Dispose()
        {
            // Both fields stay null until Connect, so Close and Dispose also work on a client that
            // never connected.
            if (this.stream != null)
            {
                this.stream.Close();
            }
            if (this.client != null)
            {
                this.client.Close();
            }
        }
    }
}
