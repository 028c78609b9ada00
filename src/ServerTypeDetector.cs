/*
 * Guesses the server product from response text. It checks the text for a fixed series of marker
 * substrings and returns the KnownServer value paired with the first marker found. The response
 * overload tries the message first and falls back to the end line.
 */
using Limilabs.FTP;
using Limilabs.FTP.Client;

internal class ServerTypeDetector
{
	public KnownServer Detect(string text)
	{
		// Null or empty text yields Unknown without testing any marker.
		if (string.IsNullOrEmpty(text))
		{
			return KnownServer.Unknown;
		}
		// Checks run from top to bottom and the first contained marker wins, so text that holds
		// several markers maps to the earliest one.
		if (text.Contains(StringDecryptor.Decrypt("")))
		{
			return KnownServer.___0;
		}
		if (text.Contains(StringDecryptor.Decrypt("q61K7FOtfFWuGi3yulCpPA==")))
		{
			return KnownServer.___;
		}
		if (text.Contains(StringDecryptor.Decrypt("awStr3hyiHDP+pfu6WisLw==")))
		{
			return KnownServer.__;
		}
		if (text.Contains(StringDecryptor.Decrypt("9x0ido7/zacfBsmeOuIm0g==")))
		{
			return KnownServer.__0;
		}
		if (text.Contains(StringDecryptor.Decrypt("")))
		{
			return KnownServer.____;
		}
		if (text.Contains(StringDecryptor.Decrypt("")))
		{
			return KnownServer.__000;
		}
		if (text.Contains(StringDecryptor.Decrypt("")))
		{
			return KnownServer.__00_;
		}
		if (text.Contains(StringDecryptor.Decrypt("")))
		{
			return KnownServer.__0_;
		}
		if (text.Contains(StringDecryptor.Decrypt("")))
		{
			return KnownServer.__0__;
		}
		if (text.Contains(StringDecryptor.Decrypt("5BPUX/Wvud3JDMpTitifxQ==")))
		{
			return KnownServer.___00;
		}
		if (text.Contains(StringDecryptor.Decrypt("")))
		{
			return KnownServer.__00;
		}
		if (text.Contains(StringDecryptor.Decrypt("JE72uM+OGxoAbp6KdsPOWQ==")))
		{
			return KnownServer.__0_0;
		}
		if (text.Contains(StringDecryptor.Decrypt("")))
		{
			return KnownServer.___0_;
		}
		return KnownServer.Unknown;
	}

	public KnownServer Detect(Limilabs.FTP.Client.FtpResponse response)
	{
		// The end line is consulted only when the message yields Unknown, so a match in the
		// message takes precedence.
		KnownServer result = this.Detect(response.Message);
		if (result == KnownServer.Unknown)
		{
			return this.Detect(response.EndLine);
		}
		return result;
	}
}
