/*
 * Holds constant texts for licence checking: file and folder names, format strings with {0} and
 * {1} placeholders, one log line per checking step, the XML signature namespace and XPath, and key
 * values with error texts for five key checks and one key token check.
 */
namespace Limilabs.FTP.Licensing
{
    /// <summary>
    /// Texts and settings that the licence code reads.
    /// </summary>
    internal static class Resources
    {
        public const string AlternateLicenseLocation = "License";
        public const string RevokedLicenseIds = "RevokedLicenseIds.txt";

        /// <summary>
        /// {0} is filled with the name ending being searched for.
        /// </summary>
        public const string LicenseResourceNotFound = "No license resource ending with '{0}' was found.";
        /// <summary>
        /// {0} is the target path and {1} the resulting licence status.
        /// </summary>
        public const string LicenseUpdateResult = "The license was copied to '{0}'. License status: {1}.";

        public const string LogCheckingPresence = "License: checking whether a license is present.";
        public const string LogLoadingLicense = "License: loading the license.";
        public const string LogParsingXml = "License: parsing the license XML.";
        public const string LogLoadingPublicKey = "License: loading the public key.";
        public const string LogCheckingSignature = "License: checking the signature.";
        public const string LogParsingLicense = "License: reading the license data.";
        /// <summary>
        /// The product name goes between this prefix and LogCheckingProductSuffix; for example,
        /// product X gives License: checking the product 'X'.
        /// </summary>
        public const string LogCheckingProductPrefix = "License: checking the product '";
        public const string LogCheckingProductSuffix = "'.";
        public const string LogCheckingRelease = "License: checking that the license covers this release.";
        public const string LogCheckingRevocation = "License: checking that the license is not revoked.";
        public const string LogLicenseValid = "License: the license is valid.";
        public const string LogLicenseError = "License: error while checking the license: ";

        /// <summary>
        /// The ds prefix in SignatureXPath resolves only if this prefix is bound to
        /// SignatureNamespace, the XML Signature namespace.
        /// </summary>
        public const string SignaturePrefix = "ds";
        public const string SignatureNamespace = "http://www.w3.org/2000/09/xmldsig#";
        public const string SignatureXPath = "//ds:Signature";
        public const string SignatureNotFound = "The license has no signature.";

        public const string CodeSizeMismatch = "The licensing code has been modified.";
        public const string DelayedCodeSizeMismatch = "The licensing code has been modified.";

        // The maker's public key and its token are not part of this project: each value below stands
        // for them and can never match a real key (a key blob never starts with 0xFF, a token has 8 bytes),
        // so the checks fail closed.
        public const string KeyCheckAKey = "/w==";
        /// <summary>
        /// Checks A to D each pair a pattern with a replacement, here - and +.
        /// </summary>
        public const string KeyCheckAPattern = "-";
        public const string KeyCheckAReplacement = "+";
        public const string KeyCheckAError = "The assembly's public key is not the expected one (A).";

        public const string KeyCheckBKey = "/w==";
        public const string KeyCheckBPattern = "-";
        public const string KeyCheckBReplacement = "+";
        public const string KeyCheckBError = "The assembly's public key is not the expected one (B).";

        public const string KeyCheckCKey = "/w==";
        public const string KeyCheckCPattern = "-";
        public const string KeyCheckCReplacement = "+";
        public const string KeyCheckCError = "The assembly's public key is not the expected one (C).";

        public const string KeyCheckDKey = "/w==";
        public const string KeyCheckDPattern = "-";
        public const string KeyCheckDReplacement = "+";
        public const string KeyCheckDError = "The assembly's public key is not the expected one (D).";

        public const string KeyCheckEKey = "/w==";
        /// <summary>
        /// Check E builds its error text by replacing {key} and {check} in KeyCheckEError, which
        /// gives the same sentence as checks A to D, ending in (E).
        /// </summary>
        public const string KeyCheckEPattern1 = "{key}";
        public const string KeyCheckEReplacement1 = "public key";
        public const string KeyCheckEPattern2 = "{check}";
        public const string KeyCheckEReplacement2 = "E";
        public const string KeyCheckEError = "The assembly's {key} is not the expected one ({check}).";

        public const string KeyTokenCheckToken = "////////////";
        public const string KeyTokenCheckError = "The assembly's public key token is not the expected one.";
    }
}
