using System.Text.RegularExpressions;
using Limilabs.FTP.Client;

/// <summary>
/// Matches names against a pattern where * stands for any text and ? for any one character.
/// </summary>
internal class WildcardMatcher : FtpItemMatcher, PathMatcher
{
    private readonly RegexMatcher matcher;

    public WildcardMatcher(string pattern, bool ignoreCase)
    {
        string regex = "^" + Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
        this.matcher = new RegexMatcher(regex, ignoreCase);
    }

    public bool Matches(FtpItem ftpItem)
    {
        return this.matcher.Matches(ftpItem);
    }

    public bool Matches(string path)
    {
        return this.matcher.Matches(path);
    }
}
