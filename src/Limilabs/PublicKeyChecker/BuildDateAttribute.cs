/*
 * Assembly attribute whose date is parsed from its string argument with one exact decrypted format
 * under the invariant culture; a string that does not match throws FormatException when the
 * attribute is constructed.
 */
using System;
using Limilabs.FTP;

namespace Limilabs.PublicKeyChecker
{
    [AttributeUsage( AttributeTargets.Assembly, Inherited = true, AllowMultiple = false )]
    [ClassId(15)]
    class BuildDateAttribute : Attribute
    {
        DateTime date;
        public DateTime Date {
            get { return date; }
            set { date = value; }
        }

        public BuildDateAttribute(string date) {
            Date = DateTime.ParseExact(date, StringDecryptor.Decrypt("ilVWj5Rf/LESBpa9odylzeSzeIZe5dlPW89btlqTBGY="), System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
