namespace Limilabs.FTP.Client
{
    /// <summary>
    /// How the lines of a folder listing are parsed.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public enum ListParserType
    {
        Auto,
        Unix,
        Dos
    }
}
