internal class ServerTypeDetector
{
	public ___00_0_ Detect(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return ___00_0_._0;
		}
		if (text.Contains(_____0._0("")))
		{
			return ___00_0_.___0;
		}
		if (text.Contains(_____0._0("q61K7FOtfFWuGi3yulCpPA==")))
		{
			return ___00_0_.___;
		}
		if (text.Contains(_____0._0("awStr3hyiHDP+pfu6WisLw==")))
		{
			return ___00_0_.__;
		}
		if (text.Contains(_____0._0("9x0ido7/zacfBsmeOuIm0g==")))
		{
			return ___00_0_.__0;
		}
		if (text.Contains(_____0._0("")))
		{
			return ___00_0_.____;
		}
		if (text.Contains(_____0._0("")))
		{
			return ___00_0_.__000;
		}
		if (text.Contains(_____0._0("")))
		{
			return ___00_0_.__00_;
		}
		if (text.Contains(_____0._0("")))
		{
			return ___00_0_.__0_;
		}
		if (text.Contains(_____0._0("")))
		{
			return ___00_0_.__0__;
		}
		if (text.Contains(_____0._0("5BPUX/Wvud3JDMpTitifxQ==")))
		{
			return ___00_0_.___00;
		}
		if (text.Contains(_____0._0("")))
		{
			return ___00_0_.__00;
		}
		if (text.Contains(_____0._0("JE72uM+OGxoAbp6KdsPOWQ==")))
		{
			return ___00_0_.__0_0;
		}
		if (text.Contains(_____0._0("")))
		{
			return ___00_0_.___0_;
		}
		return ___00_0_._0;
	}

	public ___00_0_ Detect(Limilabs.FTP.Client.FtpResponse response)
	{
		___00_0_ result = this.Detect(response.Message);
		if (result == ___00_0_._0)
		{
			return this.Detect(response.EndLine);
		}
		return result;
	}
}
