/*
 * Byte-array helpers for comparing, joining, slicing, XOR-combining and swapping adjacent bytes.
 * Each method that returns an array allocates a new one, while XORBlock instead changes its data
 * argument in place.
 */
using System;

internal static class BytesExtensions
{
    public static bool ValueEquals(this byte[] bytes1, byte[] bytes2)
    {
        // The same reference, including two nulls, counts as equal before any null or length check
        // is made.
        if (bytes1 == bytes2)
        {
            return true;
        }

        if ((bytes1 == null) || (bytes2 == null))
        {
            return false;
        }

        if (bytes1.Length != bytes2.Length)
        {
            return false;
        }

        for (int i = 0; i < bytes1.Length; i++)
        {
            if (bytes1[i] != bytes2[i])
            {
                return false;
            }
        }

        return true;
    }

    public static byte[] Concat(this byte[] leftBytes, byte[] rightBytes)
    {
        byte[] result = new byte[leftBytes.Length + rightBytes.Length];
        Buffer.BlockCopy(leftBytes, 0, result, 0, leftBytes.Length);
        Buffer.BlockCopy(rightBytes, 0, result, leftBytes.Length, rightBytes.Length);
        return result;
    }

    /// <summary>
    /// The result length follows leftBytes, so rightBytes must be at least as long or indexing it
    /// throws IndexOutOfRangeException.
    /// </summary>
    public static byte[] XOR(this byte[] leftBytes, byte[] rightBytes)
    {
        byte[] result = new byte[leftBytes.Length];
        for (int i = 0; i < result.Length; i++)
        {
            result[i] = (byte)(leftBytes[i] ^ rightBytes[i]);
        }

        return result;
    }

    /// <summary>
    /// For each of length positions this does data[dataOffset+i] ^= cipherText[cipherTextOffset+i],
    /// changing data in place; the offsets are local copies, so the caller's values are unchanged.
    /// </summary>
    public static void XORBlock(this byte[] cipherText, int cipherTextOffset, int length, byte[] data, int dataOffset)
    {
        for (int i = 0; i < length; i++)
        {
            data[dataOffset++] ^= cipherText[cipherTextOffset++];
        }
    }

    public static byte[] SwapPairs(this byte[] bytes)
    {
        if (bytes == null)
        {
            return null;
        }

        byte[] result = new byte[bytes.Length];
        // Walks in steps of two and swaps each pair, so {1,2,3,4,5} becomes {2,1,4,3,5}; an odd
        // trailing byte is copied as it is, and the method returns at that point.
        for (int i = 0; i < bytes.Length; i += 2)
        {
            if (i == (bytes.Length - 1))
            {
                result[i] = bytes[i];
                return result;
            }
            else
            {
                result[i] = bytes[i + 1];
                result[i + 1] = bytes[i];
            }
        }

        return result;
    }

    public static byte[] GetPart(this byte[] bytes, int length)
    {
        return bytes.GetPart(0, length);
    }

    /// <summary>
    /// Takes the last length bytes: for a 10-byte array and length 3 it copies offsets 7 to 9.
    /// </summary>
    public static byte[] GetEndPart(this byte[] bytes, int length)
    {
        return bytes.GetPart(bytes.Length - length, length);
    }

    public static byte[] GetPart(this byte[] bytes, int offset, int length)
    {
        byte[] result = new byte[length];
        Buffer.BlockCopy(bytes, offset, result, 0, length);
        return result;
    }
}
