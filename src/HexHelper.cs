/*
 * Converts between byte arrays and hexadecimal text, writing lowercase digits and parsing either
 * case.
 */
using System.Linq;
using System.Text;

internal static class HexHelper
{
    internal static string ToString(byte[] bytes)
    {
        StringBuilder sb = new StringBuilder();

        foreach (byte b in bytes)
        {
            int k = b / 16;
            // Adding 48 maps 0 to 9 onto '0' to '9', and adding 87 maps 10 to 15 onto 'a' to 'f';
            // byte 175 gives 10 and 15, so "af".
            k += k > 9 ? 87 : 48;
            sb.Append((char)k);

            k = b % 16;
            k += k > 9 ? 87 : 48;
            sb.Append((char)k);
        }

        return sb.ToString();
    }

    internal static byte[] FromString(string s)
    {
        if (string.IsNullOrEmpty(s))
        {
            return new byte[] { };
        }

        // Each byte takes two characters, so an odd trailing character is ignored: "abc" yields
        // the single byte 0xAB.
        byte[] result = new byte[s.Length / 2];
        for (int i = 0; i < result.Length; i++)
        {
            result[i] = byte.Parse(s.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
        }

        return result;
    }
}
