static internal class CryptoStringRes
{
    static internal readonly byte[] CRLF = new byte[] { 13, 10 };
}
