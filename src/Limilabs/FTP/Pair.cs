/*
 * Holds a read-only name and value that are parsed from text or formatted back into it.
 */
using System;

namespace Limilabs.FTP
{
    [ClassId(119)]
    class Pair {
        string pairName;
        public string Name {
            get { return pairName; }
            private set { pairName = value; }
        }
        string pairValue;
        public string Value {
            get { return pairValue; }
            private set { pairValue = value; }
        }

        public Pair( string name, string value ) {
            Name = name;
            Value = value;
        }

        internal string Format() {
            return string.Format( StringDecryptor.Decrypt( "38WoaIEGosemezQIiDkn+Q==" ), Name, Value );
        }

        /// <summary>
        /// Splits only at the first '=', so "a=b=c" gives the name "a" and the value "b=c"; text
        /// with no '=' becomes the whole name. Null text throws from IndexOf.
        /// </summary>
        internal static Pair Parse( string text ) {
            if ( text.IndexOf( '=' ) > -1 ) {
                string[] args = text.Split( new char[] { '=' }, 2 );
                string key = args[0];
                string value = args[1];

                return new Pair( key, value );
            }

            return new Pair( text, StringDecryptor.Decrypt( "" ) );
        }
    }
}
