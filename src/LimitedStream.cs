/*
 * Counts down the bytes still allowed on each Read and returns 0 once that count is used up,
 * without touching the inner stream. Seeking, writing, Length and Position all throw
 * NotSupportedException.
 */
using System;
using System.IO;

/// <summary>
/// Read-only stream over another one that ends after the given number of bytes.
/// </summary>
internal class LimitedStream : Stream
{
    private readonly Stream baseStream;
    private long remaining;

    public LimitedStream(Stream stream, long length)
    {
        this.baseStream = stream;
        this.remaining = length;
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        if (this.remaining <= 0)
        {
            return 0;
        }

        // Each read asks for at most the remaining count, so the inner stream is never read past
        // the limit; for example, remaining 3 and count 4096 reads at most 3 bytes. The minimum
        // never exceeds count, so it fits in an int.
        int read = this.baseStream.Read(buffer, offset, (int)Math.Min(count, this.remaining));
        // The inner stream may return fewer bytes than asked for, so only the bytes actually read
        // are subtracted.
        this.remaining -= read;
        return read;
    }

    public override bool CanRead
    {
        get { return true; }
    }

    public override bool CanSeek
    {
        get { return false; }
    }

    public override bool CanWrite
    {
        get { return false; }
    }

    public override long Length
    {
        get { throw new NotSupportedException(); }
    }

    public override long Position
    {
        get { throw new NotSupportedException(); }
        set { throw new NotSupportedException(); }
    }

    public override void Flush()
    {
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        throw new NotSupportedException();
    }

    public override void SetLength(long value)
    {
        throw new NotSupportedException();
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        throw new NotSupportedException();
    }
}
