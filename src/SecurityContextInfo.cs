/*
 * Mutable holder that pairs an SSPI credential handle and context handle with a stream. It does no
 * work of its own, and callers read and write the three values directly.
 */
using System.IO;

internal class SecurityContextInfo
{
	private NativeMethods.SSPIHandle credentialHandle;

	private NativeMethods.SSPIHandle contextHandle;

	private Stream stream;

	public NativeMethods.SSPIHandle CredentialHandle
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

	public NativeMethods.SSPIHandle ContextHandle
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
