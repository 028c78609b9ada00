using System;
using Limilabs.FTP.Client;

internal class FtpItemFuncMatcher : FtpItemMatcher
{
    private readonly Func<FtpItem, bool> func;

    public FtpItemFuncMatcher(Func<FtpItem, bool> func)
    {
        Guard.NotNull(func, "func");

        this.func = func;
    }

    public bool Matches(FtpItem ftpItem)
    {
        Guard.NotNull(ftpItem, "ftpItem");

        return this.func(ftpItem);
    }
}
