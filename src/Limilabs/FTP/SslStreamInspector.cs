/*
 * Sends a TLS close_notify alert on an SslStream by calling Windows SSPI directly, using handles
 * that SslStream keeps in private fields. GetState reads those fields by reflection. It picks one
 * of three private layouts by which field is present and returns the SSPI credential and context
 * handles plus the stream beneath the SslStream. Shutdown then applies the shutdown control token
 * to the context, asks InitializeSecurityContext for the resulting alert message, and writes it
 * raw to that inner stream. A nonzero status from either SSPI call makes Shutdown return without
 * sending anything.
 */
using System;
using System.IO;
using System.Net.Security;
using System.Runtime.InteropServices;

namespace Limilabs.FTP
{
    internal static class SslStreamInspector
    {
        /// <summary>
        /// Sends the TLS close_notify alert through SSPI (Windows only).
        /// </summary>
        public static void Shutdown(SslStream sslStream)
        {
            const int shutdownToken = 1;        // SCHANNEL_SHUTDOWN
            const int tokenBuffer = 2;          // SECBUFFER_TOKEN
            const int contextRequest = 0xC11C;  // ISC_REQ_ sequence and replay detect, confidentiality, allocate memory, extended error, stream

            var state = GetState(sslStream);
            var credential = state.CredentialHandle;
            var context = state.ContextHandle;

            // BitConverter yields the 4 bytes of the shutdown code, matching Size = 4. That array
            // and both SecBuffer arrays are pinned so native code sees fixed addresses until the
            // finally block frees them.
            var token = GCHandle.Alloc(BitConverter.GetBytes(shutdownToken), GCHandleType.Pinned);
            var input = new[] { new NativeMethods.SecBuffer { Size = 4, Type = tokenBuffer, Data = token.AddrOfPinnedObject() } };
            // The output buffer is typed as a token but has no Data. SSPI allocates the output
            // bytes itself, so the finally block releases them with FreeContextBuffer.
            var output = new[] { new NativeMethods.SecBuffer { Type = tokenBuffer } };
            var inputHandle = GCHandle.Alloc(input, GCHandleType.Pinned);
            var outputHandle = GCHandle.Alloc(output, GCHandleType.Pinned);
            try
            {
                var inputDesc = new NativeMethods.SecBufferDesc { Count = 1, Buffers = inputHandle.AddrOfPinnedObject() };
                // Marks the context for shutdown. If SSPI rejects the token, nothing is sent.
                if (NativeMethods.ApplyControlToken(ref context, ref inputDesc) != 0)
                    return;

                var outputDesc = new NativeMethods.SecBufferDesc { Count = 1, Buffers = outputHandle.AddrOfPinnedObject() };
                int attributes;
                long expiry;
                // The same context handle is passed as both the existing and the new context, with
                // a null target name. On success output[0] holds the alert framed as a TLS record,
                // so it is written to the inner stream rather than through the SslStream.
                if (NativeMethods.InitializeSecurityContext(ref credential, ref context, null, contextRequest, 0, 0, IntPtr.Zero, 0, ref context, ref outputDesc, out attributes, out expiry) != 0 || output[0].Data == IntPtr.Zero)
                    return;

                var message = new byte[output[0].Size];
                Marshal.Copy(output[0].Data, message, 0, message.Length);
                state.Stream.Write(message, 0, message.Length);
                state.Stream.Flush();
            }
            finally
            {
                // Frees the SSPI-allocated output first, then unpins every handle, on both the
                // early-return and the success paths.
                if (output[0].Data != IntPtr.Zero)
                    NativeMethods.FreeContextBuffer(output[0].Data);
                outputHandle.Free();
                inputHandle.Free();
                token.Free();
            }
        }

        static SecurityContextInfo GetState(SslStream stream)
        {
            // The layouts are tried in order: first a non-null _buffers field, then a non-null
            // _secure field, and otherwise _innerSslState is assumed.
            var buffers = ReflectionHelper.GetFieldValue(stream, "_buffers");
            if (buffers != null)
                return FromBuffers(buffers);

            if (ReflectionHelper.GetFieldValue(stream, "_secure") != null)
                return FromSecure(stream);

            return FromInnerSslState(stream);
        }

        static SecurityContextInfo FromBuffers(object buffers)
        {
            // In this layout _sslState and _innerStream are read as properties of the _buffers
            // object, not as fields.
            var sslState = ReflectionHelper.GetPropertyValue(buffers, "_sslState");
            // Both handles come from the _context object. The one named _handleEncrypt becomes
            // CredentialHandle and _handleDecrypt becomes ContextHandle, each copied as its
            // HandleHi and HandleLo pair.
            var encrypt = ReflectionHelper.GetFieldValue(ReflectionHelper.GetFieldValue(sslState, "_context"), "_handleEncrypt");
            var decrypt = ReflectionHelper.GetFieldValue(ReflectionHelper.GetFieldValue(sslState, "_context"), "_handleDecrypt");

            return new SecurityContextInfo
                   {
                       Stream = (Stream)ReflectionHelper.GetPropertyValue(buffers, "_innerStream"),
                       CredentialHandle = new NativeMethods.SSPIHandle
                             {
                                 HandleHi = (IntPtr)ReflectionHelper.GetFieldValue(encrypt, "HandleHi"),
                                 HandleLo = (IntPtr)ReflectionHelper.GetFieldValue(encrypt, "HandleLo")
                             },
                       ContextHandle = new NativeMethods.SSPIHandle
                            {
                                HandleHi = (IntPtr)ReflectionHelper.GetFieldValue(decrypt, "HandleHi"),
                                HandleLo = (IntPtr)ReflectionHelper.GetFieldValue(decrypt, "HandleLo")
                            }
                   };

        }

        static SecurityContextInfo FromSecure(SslStream stream)
        {
            // Here the state hangs off _secure, its context member is named Context, and the
            // transport stream is read from the InnerStream field.
            var sslState = ReflectionHelper.GetPropertyValue(ReflectionHelper.GetFieldValue(stream, "_secure"), "_sslState");
            var encrypt = ReflectionHelper.GetFieldValue(ReflectionHelper.GetFieldValue(sslState, "Context"), "_handleEncrypt");
            var decrypt = ReflectionHelper.GetFieldValue(ReflectionHelper.GetFieldValue(sslState, "Context"), "_handleDecrypt");
            return new SecurityContextInfo
                   {
                       Stream = (Stream)ReflectionHelper.GetFieldValue(stream, "InnerStream"),
                       CredentialHandle = new NativeMethods.SSPIHandle
                             {
                                 HandleHi = (IntPtr)ReflectionHelper.GetFieldValue(encrypt, "HandleHi"),
                                 HandleLo = (IntPtr)ReflectionHelper.GetFieldValue(encrypt, "HandleLo")
                             },
                       ContextHandle = new NativeMethods.SSPIHandle
                            {
                                HandleHi = (IntPtr)ReflectionHelper.GetFieldValue(decrypt, "HandleHi"),
                                HandleLo = (IntPtr)ReflectionHelper.GetFieldValue(decrypt, "HandleLo")
                            }
                   };            
        }

        static SecurityContextInfo FromInnerSslState(SslStream stream)
        {
            // In the fallback layout the state is in _innerSslState, the context is in
            // _securityContext and the transport stream is in _innerStream.
            var innerState = ReflectionHelper.GetFieldValue(stream, "_innerSslState");
            var encrypt = ReflectionHelper.GetFieldValue(ReflectionHelper.GetFieldValue(innerState, "_securityContext"), "_handleEncrypt");
            var decrypt = ReflectionHelper.GetFieldValue(ReflectionHelper.GetFieldValue(innerState, "_securityContext"), "_handleDecrypt");

            return new SecurityContextInfo
                   {
                       Stream = (Stream)ReflectionHelper.GetFieldValue(stream, "_innerStream"),
                       CredentialHandle = new NativeMethods.SSPIHandle
                             {
                                 HandleHi = (IntPtr)ReflectionHelper.GetFieldValue(encrypt, "HandleHi"),
                                 HandleLo = (IntPtr)ReflectionHelper.GetFieldValue(encrypt, "HandleLo")
                             },
                       ContextHandle = new NativeMethods.SSPIHandle
                           {
                               HandleHi = (IntPtr)ReflectionHelper.GetFieldValue(decrypt, "HandleHi"),
                               HandleLo = (IntPtr)ReflectionHelper.GetFieldValue(decrypt, "HandleLo")
                           }
                   };            
        }
    }
}
