/*
 * Drives an FTP session over the text connection of TcpTextClient: each command goes out as one
 * line and its reply is read straight after, and most replies are checked by
 * FtpResponseValidator.EnsurePositive before the next step. Connect reads the welcome and hands
 * the detected server kind to the configuration. Login then reads the FEAT reply into Extensions.
 * AuthTLS upgrades the control stream and may set protectData, which later makes ReadData wrap
 * each passive data connection in TLS too. Listing and folder checks change the working folder
 * with CWD and restore it from PWD, so the server's current folder is state shared between calls.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace Limilabs.FTP.Client
{
    /// <summary>
    /// FTP client.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class Ftp : TcpTextClient
    {
        /// <summary>
        /// Connect passes the detected server kind to ApplyServerDefaults on this instance, and
        /// GetList and CreateParser read it on every listing.
        /// </summary>
        private readonly FtpConfiguration configuration = new FtpConfiguration();

        /// <summary>
        /// Login fills it only when the FEAT reply is positive.
        /// </summary>
        private readonly ExtensionContainer extensions = new ExtensionContainer();

        /// <summary>
        /// Set by AuthTLS once PROT P is accepted; while true, ReadData runs a TLS handshake on
        /// each data connection. Nothing in this class resets it.
        /// </summary>
        private bool protectData;

        /// <summary>
        /// Settings that change how the client talks to the server.
        /// </summary>
        public FtpConfiguration Configuration
        {
            get
            {
                return this.configuration;
            }
        }

        /// <summary>
        /// Extensions the server announced in its reply to FEAT.
        /// </summary>
        public ExtensionContainer Extensions
        {
            get
            {
                return this.extensions;
            }
        }

        public Ftp()
        {
            TrialNotifier.Instance.StartReminders();
        }

        /// <summary>
        /// Connects to the given host on port 21.
        /// </summary>
        public void Connect(string host)
        {
            // 21 is the standard FTP control port.
            this.Connect(host, 21);
        }

        /// <summary>
        /// Connects to the given host and port and reads the server's welcome.
        /// </summary>
        public override void Connect(string host, int port)
        {
            base.Connect(host, port);
            // The server speaks first, so its welcome must be read before any command; otherwise
            // the first Send would take the welcome as its own reply.
            FtpResponse welcome = this.ReadResponse();
            FtpResponseValidator.EnsurePositive(welcome);
            // The welcome text decides the server kind, and that kind is handed to the
            // configuration.
            this.Configuration.ApplyServerDefaults(new ServerTypeDetector().Detect(welcome));
        }

        /// <summary>
        /// Logs in and reads the extensions the server supports.
        /// </summary>
        public void Login(string user, string password)
        {
            FtpResponse response = this.Send("USER " + user);
            FtpResponseValidator.EnsurePositive(response);
            // A positive intermediate reply (3xx) means the server wants a password; a final
            // positive reply to USER means none is needed, so PASS is skipped.
            if (response.IsPositiveIntermediate)
            {
                FtpResponseValidator.EnsurePositive(this.Send("PASS " + password));
            }

            // A refused FEAT is not treated as an error here; it only leaves Extensions unfilled.
            FtpResponse features = this.Send("FEAT");
            if (features.IsPositive)
            {
                this.Extensions.Parse(features.Lines);
            }
        }

        /// <summary>
        /// Secures the control connection, and unless configured otherwise the data connections, with TLS.
        /// </summary>
        public void AuthTLS()
        {
            FtpResponseValidator.EnsurePositive(this.Send("AUTH TLS"));
            // The handshake starts only after the server accepts AUTH TLS. StartTLS replaces both
            // the stream and the reader, so every later command travels over TLS.
            this.StartTLS();
            if (!this.Configuration.DontSendPBSZ)
            {
                // PBSZ has to come before PROT P, the order that FTP over TLS requires.
                FtpResponseValidator.EnsurePositive(this.Send("PBSZ 0"));
            }
            if (!this.Configuration.DontSendPROTP)
            {
                FtpResponseValidator.EnsurePositive(this.Send("PROT P"));
                // Data connections are protected only after PROT P succeeds. With DontSendPROTP
                // set, listings travel unencrypted while the control channel stays on TLS.
                this.protectData = true;
            }
        }

        /// <summary>
        /// Lists the given folder.
        /// </summary>
        public List<FtpItem> GetList(string folder)
        {
            string command = "LIST";
            string previousFolder = null;
            if (!string.IsNullOrEmpty(folder))
            {
                // Servers that can't take a path after LIST are handled by switching into the
                // folder, listing it and switching back; previousFolder records where to return.
                if (this.Configuration.ListSupportsParameter)
                {
                    command += " " + folder;
                }
                else
                {
                    previousFolder = this.GetCurrentFolder();
                    FtpResponseValidator.EnsurePositive(this.Send("CWD " + folder));
                }
            }

            List<FtpItem> items = new List<FtpItem>();
            // ReadData opens the passive connection and returns the whole listing as one text
            // before any line is parsed.
            foreach (string line in Lines.ReadLinesSafe(this.ReadData(command)))
            {
                // With ListTrimStart, leading whitespace is removed before the line is used both
                // to choose a parser and to be parsed.
                string text = this.Configuration.ListTrimStart ? line.TrimStart() : line;
                // The parser is chosen per line, so in Auto mode a single listing can mix DOS and
                // Unix parsing.
                FtpItem item = this.CreateParser(text).Parse(text);
                // A null result is dropped, so lines that yield no item never reach the list.
                if (item != null)
                {
                    items.Add(item);
                }
            }

            // Restores the working folder so that later relative paths resolve as they did before
            // the listing.
            if (previousFolder != null)
            {
                FtpResponseValidator.EnsurePositive(this.Send("CWD " + previousFolder));
            }
            return items;
        }

        /// <summary>
        /// Tells whether the given folder exists on the server.
        /// </summary>
        public bool FolderExists(string folder)
        {
            // The current folder is saved first so the probe can be undone; only a successful CWD
            // needs undoing.
            string currentFolder = this.GetCurrentFolder();
            if (!this.Send("CWD " + folder).IsPositive)
            {
                // A failed CWD leaves the working folder unchanged, so nothing is restored. Any
                // refusal counts as "does not exist", whatever its reason.
                return false;
            }
            FtpResponseValidator.EnsurePositive(this.Send("CWD " + currentFolder));
            return true;
        }

        /// <summary>
        /// Gets the size of a remote file in bytes.
        /// </summary>
        public long GetFileSize(string path)
        {
            // SIZE is sent in binary mode, because in ASCII mode the reported size can differ from
            // the stored byte count.
            FtpResponseValidator.EnsurePositive(this.Send("TYPE I"));
            FtpResponse response = this.Send("SIZE " + path);
            // Only the file-status reply code is accepted; any other reply, positive or not,
            // becomes an FtpResponseException.
            if (response.Code != FtpReplyCodes.FileStatus)
            {
                throw new FtpResponseException(response);
            }
            // The message must be just the number, parsed with invariant culture; for example, a
            // message of 1024 gives 1024.
            return long.Parse(response.Message, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Searches the given remote folder.
        /// </summary>
        public List<RemoteSearchItem> Search(string remoteFolder, RemoteSearchOptions options)
        {
            // RemoteSearch receives this client, so it works over the same connection and working
            // folder.
            return new RemoteSearch(this, options).Search(remoteFolder);
        }

        /// <summary>
        /// Asks the server for the hash of a remote file.
        /// </summary>
        public byte[] GetFileHash(string remotePath, FtpHashType hashType)
        {
            // The command text depends on the hash type, and FtpResponseProvider turns the reply
            // into bytes.
            FtpResponse response = this.Send(new HashCommandBuilder(hashType).Build(remotePath));
            FtpResponseValidator.EnsurePositive(response);
            return new FtpResponseProvider(response).GetBytes();
        }

        /// <summary>
        /// Says goodbye to the server and closes the connection.
        /// </summary>
        public override void Close()
        {
            // The reply to QUIT is read but not checked, so a refusal does not keep the connection
            // open.
            this.Send("QUIT");
            base.Close();
        }

        /// <summary>
        /// Every command goes through here: one line out, then exactly one reply read, which keeps
        /// commands and replies paired.
        /// </summary>
        private FtpResponse Send(string command)
        {
            this.SendLine(command);
            return this.ReadResponse();
        }

        private FtpResponse ReadResponse()
        {
            FtpResponse response = new FtpResponse();
            // Reads through the current Reader, which after StartTLS sits on the TLS stream.
            response.Read(this.Reader);
            return response;
        }

        private string GetCurrentFolder()
        {
            FtpResponse response = this.Send("PWD");
            FtpResponseValidator.EnsurePositive(response);
            // The first quoted value in the PWD reply is taken as the folder.
            return new QuotedParser(response.Message).Parse()[0];
        }

        private IFtpItemParser CreateParser(string line)
        {
            // Unix and Dos force one parser. Auto, the default case, uses the DOS parser only for
            // lines that DosFtpItemParser.CanRead accepts, and the Unix parser for all others.
            switch (this.Configuration.ListParserType)
            {
                case ListParserType.Unix:
                    return new UnixFtpItemParser();
                case ListParserType.Dos:
                    return new DosFtpItemParser();
                default:
                    if (DosFtpItemParser.CanRead(line))
                    {
                        return new DosFtpItemParser();
                    }
                    return new UnixFtpItemParser();
            }
        }

        private string ReadData(string command)
        {
            // In passive mode the server opens a port and announces it, and the client connects to
            // that port.
            FtpResponse passive = this.Send("PASV");
            FtpResponseValidator.EnsurePositive(passive);
            // The reply holds h1,h2,h3,h4,p1,p2; the first four numbers are joined with dots to
            // form the IPv4 host.
            Match address = Regex.Match(passive.Message, @"(\d+),(\d+),(\d+),(\d+),(\d+),(\d+)");
            string host = string.Join(".", address.Groups[1].Value, address.Groups[2].Value, address.Groups[3].Value, address.Groups[4].Value);
            // The port is p1 * 256 + p2; for example, 195,80 gives 195 * 256 + 80 = 50000.
            int port = int.Parse(address.Groups[5].Value) * 256 + int.Parse(address.Groups[6].Value);

            byte[] data;
            // The data socket is opened before the command is sent, so the server has a connection
            // to transfer on.
            using (TcpClient dataClient = new TcpClient(host, port))
            {
                // The first reply, which announces the transfer, is checked before any data is
                // read.
                FtpResponseValidator.EnsurePositive(this.Send(command));
                Stream stream = dataClient.GetStream();
                // The TLS handshake on the data socket uses the same SSL settings as the control
                // connection.
                if (this.protectData)
                {
                    SslStreamFactory factory = new SslStreamFactory { Configuration = this.SSLConfiguration };
                    SslStream sslStream = factory.Create(stream);
                    factory.Authenticate(sslStream);
                    stream = sslStream;
                }
                // Reads until the server closes the data connection, which marks the end of the
                // listing.
                data = StreamHelper.ReadToEnd(stream);
                stream.Close();
            }

            // The server sends a second reply once the transfer is done. It must be read here, or
            // the next Send would take it as its own reply.
            FtpResponseValidator.EnsurePositive(this.ReadResponse());
            // Listing bytes are decoded as UTF-8.
            return MinimalEncoders.Utf8.GetString(data);
        }
    }
}
