using System;
using System.IO;
using System.Net.Security;

namespace Limilabs.FTP
{
    internal static class SslStreamInspector
    {
        static SslStreamState GetState(SslStream stream)
        {
            var _buffers = ReflectionHelper.GetField(stream, "_buffers");
            if (_buffers != null)
                return FromBuffers(_buffers);

            _buffers = ReflectionHelper.GetField(stream, "_secure");
            if (_buffers != null)
                return FromSecure(stream);

            return FromInnerSslState(stream);
        }

        static SslStreamState FromBuffers(object _buffers)
        {
            var sslState = ReflectionHelper.GetProperty(_buffers, "_sslState");
            var encrypt = ReflectionHelper.GetField(ReflectionHelper.GetField(sslState, "_context"), "_handleEncrypt");
            var decrypt = ReflectionHelper.GetField(ReflectionHelper.GetField(sslState, "_context"), "_handleDecrypt");

            return new SslStreamState
                   {
                       Stream = (Stream)ReflectionHelper.GetProperty(_buffers, "_innerStream"),
                       Encrypt = new NativeMethods.SSPIHandle
                             {
                                 HandleHi = (IntPtr)ReflectionHelper.GetField(encrypt, "HandleHi"),
                                 HandleLo = (IntPtr)ReflectionHelper.GetField(encrypt, "HandleLo")
                             },
                       Decrypt = new NativeMethods.SSPIHandle
                            {
                                HandleHi = (IntPtr)ReflectionHelper.GetField(decrypt, "HandleHi"),
                                HandleLo = (IntPtr)ReflectionHelper.GetField(decrypt, "HandleLo")
                            }
                   };

        }

        static SslStreamState FromSecure(SslStream stream)
        {
            var sslState = ReflectionHelper.GetProperty(ReflectionHelper.GetField(stream, "_secure"), "_sslState");
            var encrypt = ReflectionHelper.GetField(ReflectionHelper.GetField(sslState, "Context"), "_handleEncrypt");
            var decrypt = ReflectionHelper.GetField(ReflectionHelper.GetField(sslState, "Context"), "_handleDecrypt");
            return new SslStreamState
                   {
                       Stream = (Stream)ReflectionHelper.GetField(stream, "InnerStream"),
                       Encrypt = new NativeMethods.SSPIHandle
                             {
                                 HandleHi = (IntPtr)ReflectionHelper.GetField(encrypt, "HandleHi"),
                                 HandleLo = (IntPtr)ReflectionHelper.GetField(encrypt, "HandleLo")
                             },
                       Decrypt = new NativeMethods.SSPIHandle
                            {
                                HandleHi = (IntPtr)ReflectionHelper.GetField(decrypt, "HandleHi"),
                                HandleLo = (IntPtr)ReflectionHelper.GetField(decrypt, "HandleLo")
                            }
                   };            
        }

        static SslStreamState FromInnerSslState(SslStream stream)
        {
            var innerState = ReflectionHelper.GetField(stream, "_innerSslState");
            var encrypt = ReflectionHelper.GetField(ReflectionHelper.GetField(innerState, "_securityContext"), "_handleEncrypt");
            var decrypt = ReflectionHelper.GetField(ReflectionHelper.GetField(innerState, "_securityContext"), "_handleDecrypt");

            return new SslStreamState
                   {
                       Stream = (Stream)ReflectionHelper.GetField(stream, "_innerStream"),
                       Encrypt = new NativeMethods.SSPIHandle
                             {
                                 HandleHi = (IntPtr)ReflectionHelper.GetField(encrypt, "HandleHi"),
                                 HandleLo = (IntPtr)ReflectionHelper.GetField(encrypt, "HandleLo")
                             },
                       Decrypt = new NativeMethods.SSPIHandle
                           {
                               HandleHi = (IntPtr)ReflectionHelper.GetField(decrypt, "HandleHi"),
                               HandleLo = (IntPtr)ReflectionHelper.GetField(decrypt, "HandleLo")
                           }
                   };            
        }
    }
}
