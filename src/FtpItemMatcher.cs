/*
 * Contract for deciding whether a listed FTP item meets a condition.
 */
using Limilabs.FTP.Client;

internal interface FtpItemMatcher
{
    bool Matches(FtpItem ftpItem);
}
