/*
 * Wraps a Stream with a 32 KB read-ahead buffer and serves two kinds of reads from it:
 * CRLF-terminated lines and exact byte counts. Both kinds draw from the same _buffer, _position
 * and _length, so bytes fetched ahead while reading a line are handed out by a later Read rather
 * than lost. The synchronous and asynchronous methods follow the same logic and share that state,
 * so calls on one instance must not overlap. End of stream shows up as a null line or as an
 * exception from a block read.
 */
using System;
using System.IO;
using Limilabs.FTP.Licensing;

namespace Limilabs.FTP
{
    /// <summary>
    /// Buffered reader over a stream.
    /// </summary>
    internal class ReadableConnection
    {
        /// <summary>
        /// Unread bytes always lie in _buffer from _position up to _length. When the two meet, the
        /// next read refills the buffer from index 0.
        /// </summary>
        const int bufferSize = 32768;
        const int cr = 13;
        const int lf = 10;

        /// <summary>
        /// Internal buffer filled from the source stream.
        /// </summary>
        readonly byte[] _buffer = new byte[bufferSize];
        /// <summary>
        /// Stream to read from.
        /// </summary>
        readonly Stream source;
        /// <summary>
        /// Number of valid bytes in the buffer.
        /// </summary>
        int _length;
        /// <summary>
        /// Position of reading within the buffer.
        /// </summary>
        int _position;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="source">Where to read from.</param>
        public ReadableConnection(Stream source)
        {
            GuardAgainstUtility.IsNotNull(source, "Stream source can not be null");
            this.source = source;
        }

        /// <summary>
        /// Refills only once every buffered byte is consumed, with a single source.Read. Returns
        /// false when that read reports end of stream, leaving _position and _length both zero.
        /// </summary>
        bool FillBuffer()
        {
            if (_position == _length)
            {
                _position = 0;
                _length = source.Read(_buffer, 0, _buffer.Length);
                if (_length == 0)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Copies at most count bytes and never more than is already buffered, so it can return
        /// fewer bytes than asked without reading the source again; callers loop. At end of stream
        /// it throws instead of returning 0.
        /// </summary>
        int ReadBuffered(byte[] result, int count)
        {
            if (!FillBuffer())
                throw new Exception("No content received from Stream.");

            var copied = Math.Min(_length - _position, count);
            Array.Copy(_buffer, _position, result, 0, copied);
            _position += copied;
            return copied;
        }
        /// <summary>
        /// Returns the next byte as 0 to 255, or -1 at end of stream, in the manner of
        /// Stream.ReadByte.
        /// </summary>
        int ReadBufferedByte()
        {
            if (!FillBuffer())
                return -1;

            return _buffer[_position++];
        }

        /// <summary>
        /// Reads a line terminated with CRLF from the input stream.
        /// </summary>
        /// <returns>Content read.</returns>
        public byte[] ReadLine()
        {
            var s = new MemoryStream();
            // pb holds the previous byte so a CR LF pair split across buffer refills is still
            // detected; -1 means no byte yet.
            var pb = -1;

            while(true)
            {
                var b = pb;
                try
                {
                    b = ReadBufferedByte();
                }
                catch (Exception ex)
                {
                    // Puts the partial line, decoded with Windows1252, into the exception message
                    // to show how far the reply got.
                    var read = MinimalEncoders.Windows1252.GetString(s.ToArray());
                    throw new Exception($"Tried to read a line. Only '{read}' received.", ex);
                }

                // At end of stream a line in progress is returned as it is, without stripping, and
                // an empty one becomes null. So null marks a closed stream, while a bare CR LF
                // line comes back as an empty array.
                if (b == -1)
                {
                    if (s.Length == 0)
                        return null;
                    return s.ToArray();
                }

                s.WriteByte((byte)b);

                // Only a CR immediately followed by LF ends the line; a lone CR or LF stays in the
                // content.
                if (pb == cr && b == lf)
                    break;
                pb = b;
            }

            // Drops the trailing CR LF. For input "220 Ready" plus CR LF, the stream holds 11
            // bytes and 9 are returned.
            s.SetLength(s.Length - 2);
            return s.ToArray();
        }

        /// <summary>
        /// Reads content of the input stream.
        /// </summary>
        /// <param name="count">Length of content to retrieve.</param>
        /// <returns>Content read.</returns>
        public byte[] Read(int count)
        {
            var bytes = new byte[count];

            // The MemoryStream wraps bytes directly, so the block read fills the returned array in
            // place; count 0 yields an empty array.
            var output = new MemoryStream(bytes);
            Read(count, output);

            return bytes;
        }

        /// <summary>
        /// Reads content of the input stream.
        /// </summary>
        /// <param name="count">Length of content to retrieve.</param>
        /// <param name="output">Where to put read data.</param>
        public void Read(int count, Stream output)
        {
            // Copies through a 4096-byte chunk. For count 10000 the requests are 4096, 4096 and
            // 1808 bytes. Each can be answered with fewer bytes when the internal buffer holds
            // less, and the loop then asks again.
            var buffer = new byte[4096];

            var total = 0;
            while (total < count)
            {
                int read;
                try
                {
                    var request = count - total;
                    if (request > buffer.Length)
                        request = buffer.Length;

                    read = ReadBuffered(buffer, request);
                    output.Write(buffer, 0, read);
                }
                catch (Exception ex)
                {
                    // A short stream makes ReadBuffered throw, so it ends up here with the number
                    // of bytes delivered so far. Those bytes stay written to output.
                    throw new Exception($"Tried to read {count} bytes, only {total} received.", ex);
                }
                if (read == 0)
                    throw new Exception($"Tried to read {count} bytes, only {total} received.");

                total += read;
            }
        }

        async System.Threading.Tasks.Task<bool> FillBufferAsync()
        {
            if (_position == _length)
            {
                _position = 0;
                _length = await source.ReadAsync(_buffer, 0, _buffer.Length);
                if (_length == 0)
                    return false;
            }
            return true;
        }
        async System.Threading.Tasks.Task<int> ReadBufferedAsync(byte[] result, int count)
        {
            if (!await FillBufferAsync())
                throw new Exception("No data received from Stream.");

            var copied = Math.Min(_length - _position, count);
            Array.Copy(_buffer, _position, result, 0, copied);
            _position += copied;
            return copied;
        }
        async System.Threading.Tasks.Task<int> ReadBufferedByteAsync()
        {
            if (!await FillBufferAsync())
                return -1;

            return _buffer[_position++];
        }

        /// <summary>
        /// Asynchronously reads a line terminated with CRLF from the input stream.
        /// </summary>
        /// <returns>Content read.</returns>
        public async System.Threading.Tasks.Task<byte[]> ReadLineAsync()
        {
            // Mirrors ReadLine: the same CR LF detection, the same stripping, and null for an
            // empty closed stream.
            var s = new MemoryStream();
            var pb = -1;

            while (true)
            {
                var b = pb;
                try
                {
                    b = await ReadBufferedByteAsync();
                }
                catch (Exception ex)
                {
                    var read = MinimalEncoders.Windows1252.GetString(s.ToArray());
                    throw new Exception($"Tried to read a line. Only '{read}' received.", ex);
                }

                if (b == -1)
                {
                    if (s.Length == 0)
                        return null;
                    return s.ToArray();
                }

                s.WriteByte((byte)b);

                if (pb == cr && b == lf)
                    break;
                pb = b;
            }

            s.SetLength(s.Length - 2);
            return s.ToArray();
        }

        /// <summary>
        /// Asynchronously reads content of the input stream.
        /// </summary>
        /// <param name="count">Length of content to retrieve.</param>
        /// <returns>Content read.</returns>
        public async System.Threading.Tasks.Task<byte[]> ReadAsync(int count)
        {
            // Fills and returns an array of exactly count bytes through the block overload below.
            var buffer = new byte[count];
            await ReadAsync(count, new MemoryStream(buffer));
            return buffer;
        }

        /// <summary>
        /// Asynchronously reads content of the input stream.
        /// </summary>
        /// <param name="count">Length of content to retrieve.</param>
        /// <param name="destination">Where to put read data.</param>
        public async System.Threading.Tasks.Task ReadAsync(int count, Stream destination)
        {
            // Uses the same chunking and error reporting as Read(int, Stream), but writes each
            // chunk with WriteAsync.
            var buffer = new byte[4096];

            var total = 0;
            while (total < count)
            {
                int read;
                try
                {
                    var request = count - total;
                    if (request > buffer.Length)
                        request = buffer.Length;

                    read = await ReadBufferedAsync(buffer, request);
                    await destination.WriteAsync(buffer, 0, read);
                }
                catch (Exception ex)
                {
                    throw new Exception($"Tried to read {count} bytes, only {total} received.", ex);
                }
                if (read == 0)
                    throw new Exception($"Tried to read {count} bytes, only {total} received.");

                total += read;
            }
        }
    }
}
