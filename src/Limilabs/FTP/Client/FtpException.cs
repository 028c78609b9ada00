/*
 * Exception type for FTP client failures. Its message, format and inner-exception constructors are
 * internal, so only library code raises it, while callers can catch it and serialize it.
 */
#region

using System;
using System.Runtime.InteropServices;

#endregion

namespace Limilabs.FTP.Client
{
    /// <summary>
    /// [Serializable] works together with the protected constructor below. The constructors add no
    /// fields, so only base Exception state is carried.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    public class FtpException : Exception
    {
        /// <summary>
        /// Exception description.
        /// </summary>
        internal FtpException(string message)
            : base(message)
        { }

        /// <summary>
        /// Exception description.
        /// </summary>
        internal FtpException(string format, params object[] args)
            : base(string.Format(format, args))
        { }

        /// <summary>
        /// Exception description and inner exception.
        /// </summary>
        internal FtpException(string message, Exception innerException)
            : base(message, innerException)
        { }

        /// <summary>
        /// Used during deserialization; it hands info and context to Exception and restores nothing
        /// of its own.
        /// </summary>
        protected FtpException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
