/*
 * Computes a table-driven 32-bit CRC over bytes from a stream, a buffer or single values, keeping
 * the running value in register between calls. The constructor builds the 256-entry table from the
 * polynomial. Each update XORs one byte into the register and looks up the table, shifting right,
 * or left when reverseBits is set. Results are the complement of register, Reset restores the
 * start value, and Combine merges the CRC of a following block into register.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Limilabs.FTP
{
    [Guid("ebc25cf6-9120-4283-b972-0e5520d0000C")]
    [ComVisible(true)]
    [ClassId(1016)]
    class Crc32
    {
        uint polynomial;
        private long totalBytesRead;
        private bool reverseBits;

        private uint[] table;
        private const int BufferSize = 8192;
        uint register = 0xFFFFFFFF;

        public long TotalBytesRead
        {
            get { return totalBytesRead; }
        }

        public int Crc32Result
        {
            get { return (int)~register; }
        }

        public int GetCrc32(Stream input)
        {
            return GetCrc32AndCopy(input, null);
        }

        /// <summary>
        /// Register is not reset here, so a second call continues from the earlier data unless
        /// Reset comes first; only totalBytesRead restarts at zero. Each chunk is written to output
        /// before it is hashed, and the final zero-length read writes nothing.
        /// </summary>
        public int GetCrc32AndCopy(Stream input, Stream output)
        {
            if (input == null)
                throw new Exception(StringDecryptor.Decrypt(""));

            byte[] buffer = new byte[BufferSize];
            int readSize = BufferSize;

            totalBytesRead = 0;
            int count = input.Read(buffer, 0, readSize);
            if (output != null)
                output.Write(buffer, 0, count);

            while (count > 0)
            {
                SlurpBlock(buffer, 0, count);
                count = input.Read(buffer, 0, readSize);
                if (output != null)
                    output.Write(buffer, 0, count);
            }

            return (int)~register;
        }

        public int ComputeCrc32(int crc, byte value)
        {
            return InternalComputeCrc32((uint)crc, value);
        }

        /// <summary>
        /// Does one right-shifting table step on the caller's value without touching register,
        /// complementing or checking reverseBits; the caller applies the start value and the final
        /// complement.
        /// </summary>
        internal int InternalComputeCrc32(uint crc, byte value)
        {
            return (int)(table[(crc ^ value) & 0xFF] ^ (crc >> 8));
        }

        /// <summary>
        /// An index past the array end throws from the array access, after the earlier bytes have
        /// already changed register.
        /// </summary>
        public void SlurpBlock(byte[] block, int offset, int count)
        {
            if (block == null)
                throw new Exception(StringDecryptor.Decrypt(""));

            for (int i = 0; i < count; i++)
            {
                int x = offset + i;
                byte b = block[x];
                if (reverseBits)
                {
                    uint temp = (register >> 24) ^ b;
                    register = (register << 8) ^ table[temp];
                }
                else
                {
                    uint temp = (register & 0x000000FF) ^ b;
                    register = (register >> 8) ^ table[temp];
                }
            }
            totalBytesRead += count;
        }

        public void UpdateCRC(byte value)
        {
            if (reverseBits)
            {
                uint temp = (register >> 24) ^ value;
                register = (register << 8) ^ table[temp];
                return;
            }

            uint index = (register & 0x000000FF) ^ value;
            register = (register >> 8) ^ table[index];
        }

        /// <summary>
        /// Feeds the same byte repeat times; a zero or negative repeat leaves register unchanged.
        /// </summary>
        public void UpdateCRC(byte value, int repeat)
        {
            while (repeat-- > 0)
            {
                if (reverseBits)
                {
                    uint temp = (register >> 24) ^ value;
                    register = (register << 8) ^ table[temp >= 0 ? temp : temp + 256];
                }
                else
                {
                    uint temp = (register & 0x000000FF) ^ value;
                    register = (register >> 8) ^ table[temp >= 0 ? temp : temp + 256];
                }
            }
        }

        /// <summary>
        /// Swaps adjacent bits, then bit pairs, then nibbles, then reverses the byte order, so
        /// 0x00000001 becomes 0x80000000.
        /// </summary>
        private static uint ReverseBits(uint data)
        {
            uint ret = data;
            ret = (ret & 0x55555555) << 1 | (ret >> 1) & 0x55555555;
            ret = (ret & 0x33333333) << 2 | (ret >> 2) & 0x33333333;
            ret = (ret & 0x0F0F0F0F) << 4 | (ret >> 4) & 0x0F0F0F0F;
            ret = (ret << 24) | ((ret & 0xFF00) << 8) | ((ret >> 8) & 0xFF00) | (ret >> 24);
            return ret;
        }

        /// <summary>
        /// Spreads copies of the byte with a multiply, masks the bits in reversed positions and
        /// gathers them into the top byte with a second multiply: for 0x01, s+t is 0x80000, times
        /// 0x01001001 truncated to 32 bits is 0x80080000, and shifting by 24 gives 0x80.
        /// </summary>
        private static byte ReverseBits(byte data)
        {
            uint u = (uint)data * 0x00020202;
            uint m = 0x01044010;
            uint s = u & m;
            uint t = (u << 2) & (m << 1);
            return (byte)((0x01001001 * (s + t)) >> 24);
        }

        private void GenerateLookupTable()
        {
            table = new uint[256];
            // The byte counter wraps from 255 to 0, which ends the do-while after exactly 256
            // entries.
            byte i = 0;
            do
            {
                uint crc = i;
                for (byte j = 8; j > 0; j--)
                {
                    if ((crc & 1) == 1)
                        crc = (crc >> 1) ^ polynomial;
                    else
                        crc >>= 1;
                }

                // With reverseBits both index and value are bit-reversed, so the table suits the
                // left-shifting update.
                if (reverseBits)
                    table[ReverseBits(i)] = ReverseBits(crc);
                else
                    table[i] = crc;

                i++;
            } while (i != 0);
        }

        /// <summary>
        /// Multiplies a 32x32 bit matrix, stored one column per bit, by a vector over GF(2) by
        /// XORing the columns for each set bit.
        /// </summary>
        private uint MatrixTimes(uint[] matrix, uint vector)
        {
            uint sum = 0;
            int i = 0;
            while (vector != 0)
            {
                if ((vector & 1) == 1)
                    sum ^= matrix[i];
                vector >>= 1;
                i++;
            }
            return sum;
        }

        private void MatrixSquare(uint[] square, uint[] matrix)
        {
            for (int i = 0; i < 32; i++)
                square[i] = MatrixTimes(matrix, matrix[i]);
        }

        /// <summary>
        /// Treats register as the CRC of a first block and crc as the CRC of a following block of
        /// length bytes, and stores the CRC of both joined: the first CRC is advanced over length
        /// zero bytes, then XORed with crc. A length of 0 returns at once, leaving register
        /// unchanged and crc unused.
        /// </summary>
        public void Combine(int crc, int length)
        {
            uint[] even = new uint[32];
            uint[] odd = new uint[32];

            if (length == 0)
                return;

            uint crc1 = ~register;
            uint crc2 = (uint)crc;

            // Odd starts as the operator for one zero bit: column 0 is the polynomial and each
            // other column shifts right by one.
            odd[0] = polynomial;
            uint row = 1;
            for (int i = 1; i < 32; i++)
            {
                odd[i] = row;
                row <<= 1;
            }

            // These two squarings give the two-bit operator and then the four-bit operator, so the
            // first square in the loop yields the one-byte operator.
            MatrixSquare(even, odd);
            MatrixSquare(odd, even);

            uint len2 = (uint)length;
            // Each pass squares the operator, doubling its byte count, and applies it when the low
            // bit of len2 is set; for length 3 the one-byte and two-byte operators are both
            // applied, three bytes in all.
            do
            {
                MatrixSquare(even, odd);
                if ((len2 & 1) == 1)
                    crc1 = MatrixTimes(even, crc1);
                len2 >>= 1;

                if (len2 == 0)
                    break;

                MatrixSquare(odd, even);
                if ((len2 & 1) == 1)
                    crc1 = MatrixTimes(odd, crc1);
                len2 >>= 1;
            } while (len2 != 0);

            crc1 ^= crc2;
            register = ~crc1;
        }

        public Crc32() : this(false)
        {
        }

        public Crc32(bool reverseBits) : this(-306674912, reverseBits)
        {
        }

        public Crc32(int polynomial, bool reverseBits)
        {
            this.reverseBits = reverseBits;
            this.polynomial = (uint)polynomial;
            GenerateLookupTable();
        }

        public void Reset()
        {
            register = 0xFFFFFFFF;
        }
    }
}
