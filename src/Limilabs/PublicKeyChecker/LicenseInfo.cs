/*
 * Maps between license XML and fields. FromXml checks for a root node, reads Id, Product and the
 * three fields as required text and ValidTo as optional. ToXml builds a document with one root
 * element and one child per value. IsForProduct and IsValidOn then test a parsed license against a
 * product name and a date.
 */
using System;
using System.Xml;
using System.Globalization;
using Limilabs.FTP;

namespace Limilabs.PublicKeyChecker
{
    [ClassId(570)]
    class LicenseInfo
    {
        public Guid Id;
        public string Product;
        public DateTime? ValidTo;
        public string Field1;
        public string Field2;
        public string Field3;

        /// <summary>
        /// The comparison is exact and case-sensitive.
        /// </summary>
        public bool IsForProduct(string product) {
            return Product == product;
        }

        /// <summary>
        /// A license with no ValidTo is never valid; the comparison is inclusive, so a date equal
        /// to ValidTo passes, time of day included.
        /// </summary>
        public bool IsValidOn(DateTime date)
        {
            if (ValidTo == null)
                return false;

            return date <= ValidTo;
        }

        /// <summary>
        /// Throws when the root node is missing or a required node is absent, when the Id text is
        /// not a Guid, or when ValidTo does not match its exact format.
        /// </summary>
        public static LicenseInfo FromXml(XmlDocument document) {
            if (document.SelectSingleNode(StringDecryptor.Decrypt("PlIJ+7uXpc33My6HVKGcajUHGpg6W9ZSG0/xXNW07b924uadGgrVIMJI1sqKKVj+")) == null) {
                throw new Exception(StringDecryptor.Decrypt( "" ));
            }

			return new LicenseInfo() {

				Id = new Guid( GetRequiredText( document, StringDecryptor.Decrypt( "ntC68A2NaTesAUUsVgDareRheKSOaKPlIn1lmk8dbT2tzZfK8HrFzsPKI/4gCbc5" ) ) ),
				Product = GetRequiredText( document, StringDecryptor.Decrypt( "t7rWaXntKdvQpMSBclYrb1KuHpZlrjHXnLaHVK53aYU=" ) ),
				ValidTo = ReadValidTo( document ),
				Field1 = GetRequiredText( document, StringDecryptor.Decrypt( "tmwT2c71wcve26gyyuVDuzD5H05072f85cV39fPzOpI=" ) ),
				Field2 = GetRequiredText( document, StringDecryptor.Decrypt( "30lVjV/FIfnj2xVau8PmzzD5H05072f85cV39fPzOpI=" ) ),
				Field3 = GetRequiredText( document, StringDecryptor.Decrypt( "IZEqTVspk5qYDAAdXDJ0plpWXIROfMTixsOWbd62Iag8r/tdvhXSRhPLksRTWhbO" ) )
			};
        }

        /// <summary>
        /// A missing node yields null rather than an exception; text that is present must match the
        /// exact decrypted format under the invariant culture.
        /// </summary>
        static DateTime? ReadValidTo(XmlDocument document) {
            string value = GetOptionalText( document, StringDecryptor.Decrypt( "o56sWvnpR9Gy6J4FiUWUG+7qiFcG8sC2J3dkDIV7S+QXyBnWQaoMZ7CfvozZMd4w" ) );
            if ( value == null)
                return null;

            return DateTime.ParseExact(value, StringDecryptor.Decrypt( "NFs3wYRLwsrRdX2iKrOK6BAptoyGumOar6aEjJXLGvw=" ), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// ValidTo.Value throws InvalidOperationException when ValidTo is null, so only a license
        /// with an expiry can be written.
        /// </summary>
        public XmlDocument ToXml()
        {
            XmlDocument xml = new XmlDocument();
            XmlElement root = xml.CreateElement(StringDecryptor.Decrypt("b0etfu8jaa9Fn3akd+edzg=="));
            xml.AppendChild(root);

			AddElement( root, StringDecryptor.Decrypt( "ntC68A2NaTesAUUsVgDareRheKSOaKPlIn1lmk8dbT2tzZfK8HrFzsPKI/4gCbc5" )
														, Id.ToString() );

			AddElement( root, StringDecryptor.Decrypt( "t7rWaXntKdvQpMSBclYrb1KuHpZlrjHXnLaHVK53aYU=" )
														, Product );

			AddElement( root, StringDecryptor.Decrypt( "tmwT2c71wcve26gyyuVDuzD5H05072f85cV39fPzOpI=" )
														, ValidTo.Value.ToString(StringDecryptor.Decrypt("QUn9rB3VrPObSyc3Trx1x9Axlne0yrZQ1YKZcfRF9oM=")) );

			AddElement( root, StringDecryptor.Decrypt( "tmwT2c71wcve26gyyuVDuzD5H05072f85cV39fPzOpI=" )
														, Field1 );

			AddElement( root, StringDecryptor.Decrypt( "30lVjV/FIfnj2xVau8PmzzD5H05072f85cV39fPzOpI=" )
														, Field2 );

			AddElement( root, StringDecryptor.Decrypt( "IZEqTVspk5qYDAAdXDJ0plpWXIROfMTixsOWbd62Iag8r/tdvhXSRhPLksRTWhbO" )
														, Field3 );

            return xml;
        }

        /// <summary>
        /// SelectSingleNode takes the first match, and InnerText joins all descendant text.
        /// </summary>
        static string GetOptionalText(XmlDocument document, string xpath) {
            XmlNode node = document.SelectSingleNode(xpath);

            if (node == null)
                return null;

            return node.InnerText;
        }

        /// <summary>
        /// The exception message ends with the XPath that found nothing, showing which value is
        /// absent.
        /// </summary>
        static string GetRequiredText(XmlDocument document, string xpath) {
            XmlNode node = document.SelectSingleNode(xpath);
            if (node == null)
                throw new Exception(StringDecryptor.Decrypt("Y/BjSAyaceoqhO3JQG6MEA==") + xpath);

            return node.InnerText;
        }

		/// <summary>
		/// Each element is appended after the ones before it, so child order follows the call order
		/// in ToXml.
		/// </summary>
		static void AddElement( XmlNode parent, string name, string text ) {

			XmlElement value = parent.OwnerDocument.CreateElement( name );
			value.InnerText = text;
			parent.AppendChild( value );
		}
    }
}
