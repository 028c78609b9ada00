using System.IO;

internal class SecurityContextInfo
{
	private __0__00_.SSPIHandle credentialHandle;

	private __0__00_.SSPIHandle contextHandle;

	private Stream stream;

	public __0__00_.SSPIHandle CredentialHandle
	{
		get
		{
			return this.credentialHandle;
		}
		set
		{
			this.credentialHandle = value;
		}
	}

	public __0__00_.SSPIHandle ContextHandle
	{
		get
		{
			return this.contextHandle;
		}
		set
		{
			this.contextHandle = value;
		}
	}

	public Stream Stream
	{
		get
		{
			return this.stream;
		}
		set
		{
			this.stream = value;
		}
	}
}
