/// <summary>
/// Holds the two-byte CR LF sequence, carriage return 13 followed by line feed 10.
/// </summary>
static internal class LineBreak
{
    static internal readonly byte[] CRLF = new byte[] { 13, 10 };
}
