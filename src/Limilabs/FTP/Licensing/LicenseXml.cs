using System.Xml;

namespace Limilabs.FTP.Licensing
{
    [GeneratedCodeLength(41)]
    internal class LicenseXml
    {
        public static LicenseXml FromText(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);

            return new LicenseXml
                       {
                           XmlDocument = doc
                       };
        }

        public XmlDocument XmlDocument { get; set; }
    }
}
