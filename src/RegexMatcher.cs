/*
 * Matches FTP items by name, or plain path strings, against one regular expression built at
 * construction, optionally ignoring case. It serves both matcher interfaces.
 */
using System.Text.RegularExpressions;
using Limilabs.FTP.Client;
using Limilabs.FTP.Licensing;

internal class RegexMatcher : FtpItemMatcher, PathMatcher
{
    private readonly Regex regex;

    public RegexMatcher(string regex)
        : this(regex, false)
    { }

    public RegexMatcher(string regex, bool ignoreCase)
    {
        GuardAgainstUtility.IsNotNull(regex, "regex");

        RegexOptions regexOptions = RegexOptions.None;
        if (ignoreCase)
        {
            regexOptions |= RegexOptions.IgnoreCase;
        }

        this.regex = new Regex(regex, regexOptions);
    }

    public bool Matches(FtpItem ftpItem)
    {
        GuardAgainstUtility.IsNotNull(ftpItem, "ftpItem");

        // Only the item's Name is tested. Regex.IsMatch accepts a match anywhere in it unless the
        // pattern is anchored.
        return Matches(ftpItem.Name);
    }

    public bool Matches(string path)
    {
        GuardAgainstUtility.IsNotNull(path, "path");

        return regex.IsMatch(path);
    }
}
