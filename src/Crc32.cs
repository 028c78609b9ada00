/// <summary>
/// Computes the standard reflected CRC-32 (polynomial 0xEDB88320) over a byte range or a stream.
/// Each Compute overload first resets the shared running value, then feeds the data through Update
/// in chunks of at most 4096 bytes, and returns the complement of that value. The ComputeHash
/// overloads run the same path and return the result as four bytes, most significant first, so the
/// check string "123456789" yields CB F4 39 26.
/// </summary>
internal class Crc32
{
    private const int BufferSize = 4096;

    /// <summary>
    /// Built once when the type initializes and shared by all instances. Entry n holds the CRC of
    /// byte value n after eight shift steps.
    /// </summary>
    private static readonly uint[] Table = CreateTable();

    private uint crc;

    private void Reset()
    {
        // Starts from all ones. GetValue complements the value, so empty input gives 0.
        crc = uint.MaxValue;
    }

    public uint Compute(byte[] data, int offset, int count)
    {
        Reset();
        Update(data, offset, count);
        return GetValue();
    }

    public uint Compute(System.IO.Stream stream)
    {
        Reset();
        var buffer = new byte[BufferSize];
        int read;
        while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
        {
            Update(buffer, 0, read);
        }
        return GetValue();
    }

    public uint Compute(System.IO.Stream stream, long length)
    {
        Reset();
        var buffer = new byte[BufferSize];
        while (length > 0)
        {
            // Asks for no more than the bytes still wanted, so the stream is not read past length.
            // For example, length 5000 reads 4096 bytes and then 904.
            int read = (int)System.Math.Min(length, buffer.Length);
            read = stream.Read(buffer, 0, read);
            if (read == 0)
            {
                // If the stream ends early, the loop stops and the CRC covers only the bytes
                // actually read.
                break;
            }
            Update(buffer, 0, read);
            length -= read;
        }
        return GetValue();
    }

    public byte[] ComputeHash(byte[] data, int offset, int count)
    {
        Compute(data, offset, count);
        return GetHashBytes();
    }

    public byte[] ComputeHash(System.IO.Stream stream)
    {
        Compute(stream);
        return GetHashBytes();
    }

    public byte[] ComputeHash(System.IO.Stream stream, long length)
    {
        Compute(stream, length);
        return GetHashBytes();
    }

    private byte[] GetHashBytes()
    {
        var bytes = System.BitConverter.GetBytes(GetValue());
        // BitConverter gives little-endian bytes on common platforms, and reversing them puts the
        // high byte first.
        System.Array.Reverse(bytes);
        return bytes;
    }

    private uint GetValue()
    {
        return ~crc;
    }

    private void Update(byte[] data, int offset, int count)
    {
        int end = offset + count;
        for (int i = offset; i < end; i++)
        {
            // The low byte of the running value XOR the input byte selects a table entry, which is
            // XORed into the value shifted right by eight.
            crc = Table[((int)crc ^ data[i]) & 255] ^ crc >> 8;
        }
    }

    private static uint[] CreateTable()
    {
        var table = new uint[256];
        for (uint i = 0; i < 256; i++)
        {
            uint value = i;
            for (int bit = 0; bit < 8; bit++)
            {
                if ((value & 1) == 1)
                {
                    // When the low bit is set, shift and XOR in the reflected polynomial; this is
                    // one step of bitwise division.
                    value = 0xEDB88320 ^ value >> 1;
                }
                else
                {
                    value >>= 1;
                }
            }
            table[i] = value;
        }
        return table;
    }
}
