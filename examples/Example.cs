using System;
using Limilabs.FTP.Client;
using Limilabs.FTP.Client.Hash;

// Prints the hash of a file as hex, then whether FileHash.IsValid agrees with that hex.
internal static class Example
{
    private static int Main(string[] args)
    {
        if (args.Length != 2)
        {
            Console.Error.WriteLine("usage: Example.exe FILE CRC|MD5|SHA1|SHA256|SHA512");
            return 2;
        }

        var fileHash = new FileHash((FtpHashType)Enum.Parse(typeof(FtpHashType), args[1], true));
        string hex = BitConverter.ToString(fileHash.Compute(args[0])).Replace("-", "").ToLowerInvariant();

        Console.WriteLine(hex);
        Console.WriteLine("IsValid: " + fileHash.IsValid(args[0], hex));
        return 0;
    }
}
