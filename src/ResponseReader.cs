/*
 * Reads server response lines and raw data blocks from a stream through a ReadableConnection, in
 * synchronous and asynchronous forms. Line reads return raw bytes, or text decoded with the
 * encoding given at construction. Each line read successfully is passed to Log. Any read failure,
 * including reaching the end with no line, is rethrown as FtpException with the original exception
 * as its inner exception.
 */
using Limilabs.FTP;

internal class ResponseReader
{
	/// <summary>
	/// The async methods append this hint to their error messages.
	/// </summary>
	private const string FirewallHint = "Please make sure that antivirus and firewall software are disabled or configured correctly.";

	private readonly ReadableConnection lineReader;

	private readonly System.Text.Encoding encoding;

	public ResponseReader(System.IO.Stream stream, System.Text.Encoding encoding)
	{
		this.encoding = encoding;
		this.lineReader = new ReadableConnection(stream);
	}

	public string ReadLine()
	{
		// Decoding starts only after ReadLineBytes returns, so read errors surface as FtpException
		// before any decoding happens.
		return this.encoding.GetString(this.ReadLineBytes());
	}

	public byte[] ReadLineBytes()
	{
		byte[] line;
		try
		{
			line = this.lineReader.ReadLine();
			// A null line means no data arrived. It is thrown inside the try so it gets the same
			// FtpException wrapping.
			if (line == null)
			{
				throw new System.Exception(StringDecryptor.Decrypt("0w3PtroaElbIwo5OracGFru7ADizSpnUpa508mwCJ1UroZM3ghPdziMgTNNSFB+3"));
			}
		}
		catch (System.Exception innerException)
		{
			throw new Limilabs.FTP.Client.FtpException(innerException.Message + StringDecryptor.Decrypt(""), innerException);
		}
		// Logging runs outside the try, so a logging failure is not wrapped.
		Limilabs.FTP.Log.WriteReceived(line);
		return line;
	}

	public async System.Threading.Tasks.Task<string> ReadLineAsync()
	{
		return this.encoding.GetString(await this.ReadLineBytesAsync());
	}

	public async System.Threading.Tasks.Task<byte[]> ReadLineBytesAsync()
	{
		byte[] line;
		try
		{
			line = await this.lineReader.ReadLineAsync();
			if (line == null)
			{
				throw new System.Exception("Tried to read a line. No data received.");
			}
		}
		catch (System.Exception innerException)
		{
			throw new Limilabs.FTP.Client.FtpException(innerException.Message + " " + FirewallHint, innerException);
		}
		Limilabs.FTP.Log.WriteReceived(line);
		return line;
	}

	public void CopyBytes(int count, System.IO.Stream destination)
	{
		try
		{
			// With logging on, the block is buffered in memory so it can be logged before it is
			// written. Otherwise the bytes go straight to destination.
			if (Limilabs.FTP.Log.Enabled)
			{
				byte[] data = this.lineReader.Read(count);
				Limilabs.FTP.Log.WriteReceivedData(data);
				destination.Write(data, 0, count);
			}
			else
			{
				this.lineReader.Read(count, destination);
			}
		}
		catch (System.Exception innerException)
		{
			throw new Limilabs.FTP.Client.FtpException(innerException.Message + StringDecryptor.Decrypt(""), innerException);
		}
	}

	public async System.Threading.Tasks.Task CopyBytesAsync(int count, System.IO.Stream destination)
	{
		try
		{
			if (Limilabs.FTP.Log.Enabled)
			{
				byte[] data = await this.lineReader.ReadAsync(count);
				Limilabs.FTP.Log.WriteReceivedData(data);
				// This write is synchronous even in the async path. Because it sits inside the
				// try, a destination failure also becomes FtpException.
				destination.Write(data, 0, count);
			}
			else
			{
				await this.lineReader.ReadAsync(count, destination);
			}
		}
		catch (System.Exception innerException)
		{
			throw new Limilabs.FTP.Client.FtpException(innerException.Message + " " + FirewallHint, innerException);
		}
	}
}
