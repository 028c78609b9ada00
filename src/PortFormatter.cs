internal class PortFormatter
{
    private readonly System.Net.IPAddress address;
    private readonly int port;

    public PortFormatter(System.Net.IPAddress ip, int port)
    {
        this.address = ip;
        this.port = port;
    }

    public string Format()
    {
        var p1 = port / 256;
        var p2 = port % 256;

        var bytes = address.GetAddressBytes();
        var ip0 = bytes[0];
        var ip1 = bytes[1];
        var ip2 = bytes[2];
        var ip3 = bytes[3];

        return string.Format("{0},{1},{2},{3},{4},{5}", ip0, ip1, ip2, ip3, p1, p2);
    }
}
