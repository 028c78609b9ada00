/*
 * Adapts a caller's delegate into an FtpItem matcher. The delegate and each item pass through
 * GuardAgainstUtility.IsNotNull before the delegate decides the match.
 */
using System;
using Limilabs.FTP.Client;
using Limilabs.FTP.Licensing;

internal class FtpItemFuncMatcher : FtpItemMatcher
{
    private readonly Func<FtpItem, bool> func;

    public FtpItemFuncMatcher(Func<FtpItem, bool> func)
    {
        GuardAgainstUtility.IsNotNull(func, "func");

        this.func = func;
    }

    public bool Matches(FtpItem ftpItem)
    {
        GuardAgainstUtility.IsNotNull(ftpItem, "ftpItem");

        return this.func(ftpItem);
    }
}
