/*
 * Outcomes of a licence check: valid, missing, or the kind of failure found.
 */
using System.Runtime.InteropServices;

namespace Limilabs.FTP.Licensing
{
    [ComVisible(true)]
    public enum LicenseStatus
    {
        Unknown,
        Valid,
        NotPresent,
        InvalidXml,
        InvalidSignature,
        InvalidData,
        InvalidProduct,
        Expired,
        Revoked,
        Error
    }
}
