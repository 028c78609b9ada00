namespace Limilabs.FTP.Client
{
    /// <summary>
    /// What a remote search does with symbolic links.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public enum SearchSymlinkAction
    {
        Skip,
        Throw,
        Follow
    }
}
