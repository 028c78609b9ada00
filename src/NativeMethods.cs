/*
 * Declares P/Invoke entry points and sequential-layout structs for secur32, so SSPI handles and
 * buffer descriptors can be passed to native code by reference.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// The Windows SSPI (secur32) calls that close a TLS session with close_notify.
/// </summary>
internal static class NativeMethods
{
    /// <summary>
    /// Two pointer-sized halves of an SSPI handle, kept in native field order.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct SSPIHandle
    {
        public IntPtr HandleHi;
        public IntPtr HandleLo;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct SecBuffer
    {
        public int Size;
        public int Type;
        public IntPtr Data;
    }

    /// <summary>
    /// Buffers points to an unmanaged array of Count SecBuffer entries.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct SecBufferDesc
    {
        public int Version;
        public int Count;
        public IntPtr Buffers;
    }

    [DllImport("secur32.dll")]
    internal static extern int ApplyControlToken(ref SSPIHandle context, ref SecBufferDesc input);

    [DllImport("secur32.dll", CharSet = CharSet.Unicode)]
    internal static extern int InitializeSecurityContext(ref SSPIHandle credential, ref SSPIHandle context, string targetName, int contextRequest, int reserved1, int targetDataRepresentation, IntPtr input, int reserved2, ref SSPIHandle newContext, ref SecBufferDesc output, out int contextAttributes, out long expiry);

    [DllImport("secur32.dll")]
    internal static extern int FreeContextBuffer(IntPtr buffer);
}
