/*
 * Static helpers for blocking Stream reads: filling a buffer, demanding an exact length or a
 * single byte, draining to the end, and setting a position when the stream allows it. Read
 * failures are rethrown with the byte counts reached.
 */
using System;
using System.IO;

// ReSharper disable once CheckNamespace
namespace Limilabs.FTP
{
    internal class StreamHelper
    {
        /// <summary>
        /// Keeps reading at offset total until count bytes arrive or Read returns 0. Returns the
        /// number actually read, which is less than count only at end of stream.
        /// </summary>
        public static long ReadFully(byte[] buffer, Stream stream, long count)
        {
            int total = 0;
            while (total < count)
            {
                int read;
                try
                {
                    read = stream.Read(buffer, total, (int)(count - total));
                }
                catch (Exception ex)
                {
                    throw new Exception($"Trying to read {count} bytes. {total} received.", ex);
                }
                total += read;
                if (read == 0)
                    return total;
            }
            return total;
        }

        /// <summary>
        /// Unlike ReadFully, a short stream is an error here: the buffer is returned only when all
        /// count bytes arrived.
        /// </summary>
        public static byte[] ReadExactly(Stream stream, long count)
        {
            var buffer = new byte[count];

            var total = ReadFully(buffer, stream, count);
            if (total != count)
                throw new Exception($"Tried to read {count} bytes, only {total} received.");

            return buffer;
        }

        public static byte ReadRequiredByte(Stream stream)
        {
            int b;
            try
            {
                b = stream.ReadByte();
            }
            catch (Exception ex)
            {
                throw new Exception("No data received from Stream.", ex);
            }

            // ReadByte returns -1 at end of stream, which becomes the same exception as a read
            // failure.
            if (b == -1)
                throw new Exception("No data received from Stream.");

            return (byte)b;
        }

        public static byte[] ReadToEnd(Stream stream)
        {
            const int bufferSize = 0x4000;
            var buffer = new byte[bufferSize];

            using (var output = new MemoryStream())
            {
                int read;
                while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                    output.Write(buffer, 0, read);
                return output.ToArray();
            }
        }

        /// <summary>
        /// Does nothing for non-seekable streams and ignores any exception thrown while setting
        /// Position.
        /// </summary>
        public static void TrySetPosition(Stream stream, long position)
        {
            if (!stream.CanSeek)
                return;

            try
            {
                stream.Position = position;
            }
            catch
            {
            }
        }
    }
}
