/*
 * Exposes the Windows-1252 and UTF-8 encodings; Windows-1252 is looked up by name on every access.
 */
using System.Text;

static internal class MinimalEncoders
{
    public static Encoding Windows1252
    {
        get
        {
            return Encoding.GetEncoding("windows-1252");
        }
    }

    public static Encoding Utf8
    {
        get
        {
            return System.Text.Encoding.UTF8;
        }
    }
}
