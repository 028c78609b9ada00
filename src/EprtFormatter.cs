/// <summary>
/// Formats an address and port as the EPRT argument |protocol|address|port|. The protocol is 2 for
/// IPv6 and 1 otherwise, and the address text is upper-cased.
/// </summary>
internal class EprtFormatter
{
    private readonly System.Net.IPAddress address;
    private readonly int port;

    private bool IsIPv6
    { get { return address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6; } }

    public EprtFormatter(System.Net.IPAddress address, int port)
    {
        this.address = address;
        this.port = port;
    }

    public string Format()
    {
        var protocol = IsIPv6 ? 2 : 1;
        var text = address.ToString().ToUpperInvariant();
        return string.Format("|{0}|{1}|{2}|", protocol, text, port);
    }
}
