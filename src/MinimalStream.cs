/*
 * Reads fixed-size values from a stream, either one passed in or a MemoryStream over a byte array.
 * Every read goes through Read, which loops until exactly the requested count has arrived and
 * throws if the stream ends first, so callers never get partial data. Integers are decoded with
 * BitConverter, so they follow the machine's byte order.
 */
using System;
using System.IO;
using System.Text;

internal class MinimalStream
{
    private readonly Stream baseStream;

    public MinimalStream(Stream stream)
    {
        this.baseStream = stream;
    }

    public MinimalStream(byte[] bytes)
    {
        this.baseStream = new MemoryStream(bytes);
    }

    public long Position
    {
        get
        {
            return this.baseStream.Position;
        }
    }

    public ushort ReadUInt16()
    {
        // Unsigned readers reinterpret the signed value's bits: bytes FF FF read as -1 and then
        // cast to 65535.
        return (ushort)ReadInt16();
    }

    public short ReadInt16()
    {
        return BitConverter.ToInt16(Read(2), 0);
    }

    public int ReadInt32()
    {
        return BitConverter.ToInt32(Read(4), 0);
    }

    public uint ReadUInt32()
    {
        return (uint)ReadInt32();
    }

    public long ReadInt64()
    {
        return BitConverter.ToInt64(Read(8), 0);
    }

    public ulong ReadUInt64()
    {
        return (ulong)ReadInt64();
    }

    public string ReadString(int length, Encoding encoding)
    {
        return encoding.GetString(Read(length));
    }

    public byte[] Read(long size)
    {
        byte[] bytes = new byte[size];
        int pos = 0;
        // Stream.Read may return fewer bytes than requested, so the loop keeps filling the rest of
        // the buffer; a return of 0 means end of stream and is reported with how many bytes had
        // arrived.
        while (pos < size)
        {
            int read;
            try
            {
                read = this.baseStream.Read(bytes, pos, bytes.Length - pos);
            }
            catch (Exception ex)
            {
                // Wraps the stream's exception as InnerException and adds the requested and
                // already-read counts.
                throw new Exception(string.Format("Cannot read {0} bytes ({1} has been already read).", size, pos), ex);
            }

            if (read == 0)
            {
                throw new Exception(string.Format("Cannot read {0} bytes ({1} has been already read).", size, pos));
            }

            pos += read;
        }

        return bytes;
    }

    public byte ReadByte()
    {
        int retVal;
        try
        {
            retVal = this.baseStream.ReadByte();
        }
        catch (Exception ex)
        {
            throw new Exception("Cann't read one byte.", ex);
        }

        // Stream.ReadByte returns -1 at end of stream, and that is turned into an exception
        // instead of a byte value.
        if (retVal == -1)
        {
            throw new Exception("Cannot read one byte: Unexpected end of stream.");
        }

        return (byte)retVal;
    }
}
