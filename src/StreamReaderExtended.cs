/*
 * Reads lines that end only at the two-character "\r\n" sequence, unlike TextReader.ReadLine,
 * which also ends lines at a bare '\r' or '\n'. A lone '\r' or '\n' stays inside the returned
 * line.
 */
using System.IO;
using System.Text;

internal class StreamReaderExtended
{
    private readonly TextReader reader;
    public StreamReaderExtended(TextReader baseReader)
    {
        reader = baseReader;
    }

    public string ReadLine()
    {
        StringBuilder sb = new StringBuilder();
        int bufferCharBefore = -1;
        int bufferChar = -1;
        while (true)
        {
            bufferCharBefore = bufferChar;
            bufferChar = reader.Read();
            // At end of input any remaining text is returned without a terminator, and null comes
            // back only when no character was read for this line.
            if (bufferChar == -1)
            {
                return ToStringOrNull(sb);
            }

            sb.Append((char)bufferChar);

            // The previous character is tracked so that only '\r' directly followed by '\n' ends
            // the line; both are then dropped by shortening the builder by 2.
            if ((bufferCharBefore == '\r') && (bufferChar == '\n'))
            {
                break;
            }
        }

        sb.Length -= 2;
        return sb.ToString();
    }

    private static string ToStringOrNull(StringBuilder stringBuilder)
    {
        if (stringBuilder.Length == 0)
        {
            return null;
        }

        return stringBuilder.ToString();
    }
}
