/*
 * SSL helpers that check whether SslStream can be found, strip a trailing "-S" from protocol
 * names, and attach a certificate check to a TcpTextClient.
 */
using System;
using System.Net.Security;
using Limilabs.FTP.Client;

internal static class SslHelper
{
    public static bool HasRequiredClasses()
    {
        return Type.GetType("System.Net.Security.SslStream") != null;
    }

    public static string RemoveSslPostfix(string protocolName)
    {
        if (protocolName.EndsWith("-S"))
        {
            // For "FTP-S" this returns "FTP".
            return protocolName.Substring(0, protocolName.Length - 2);
        }

        return protocolName;
    }

    public static void AllowSelfSignedCertificate(TcpTextClient client)
    {
        if (!HasRequiredClasses())
        {
            return;
        }

        client.ServerCertificateValidate += (sender, args) =>
        {
            const SslPolicyErrors ignoredErrors = SslPolicyErrors.RemoteCertificateChainErrors;
            // Masks out the chain-error flag and accepts only if no other flag remains, so a
            // self-signed certificate passes while a name mismatch or a missing certificate still
            // fails.
            args.IsValid = (args.SslPolicyErrors & ~ignoredErrors) == SslPolicyErrors.None;
        };
    }
}
