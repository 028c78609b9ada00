/*
 * Keeps pairs in insertion order, duplicates allowed, and looks them up by name ignoring case,
 * returning the first match. Parse builds a collection from ';'-separated text, and Join writes it
 * back out through each pair's Format.
 */
using System;
using System.Collections.Generic;

namespace Limilabs.FTP
{
    [ClassId(364)]
    class PairCollection : IEnumerable<Pair>
    {
        readonly List<Pair> pairs = new List<Pair>();

        public int Count {
            get { return pairs.Count; }
        }

        public Pair this[ string name ] {
            get {
                // Find returns null when no name matches, which GetValue and Contains rely on.
                return pairs.Find( x => String.Compare(x.Name, name, true) == 0);
            }
        }

        public string GetValue( string name ) {
            Pair pair = this[name];

            if ( pair != null )
                return pair.Value;

            return null;
        }

        public bool Contains( string name ) {
            return this[name] != null;
        }

        public void Add( string name, string value ) {
            pairs.Add( new Pair( name, value ) );
        }

        public void Add( Pair pair ) {
            pairs.Add( pair );
        }

        /// <summary>
        /// Orders by name, then by value when names are equal; equality here is case-sensitive,
        /// while lookup ignores case.
        /// </summary>
        internal void Sort() {
            pairs.Sort( ( x, y ) => x.Name == y.Name
                ? String.Compare( x.Value, y.Value )
                : String.Compare( x.Name, y.Name ) );
        }

        internal string Join() {
            return string.Join( StringDecryptor.Decrypt( "" ), pairs.ConvertAll( x => x.Format() ).ToArray() );
        }

        internal void Remove( string name ) {
            // Removes every pair whose name matches ignoring case, not only the first.
            pairs.RemoveAll( x => String.Compare(x.Name, name, true) == 0 );
        }

        public static PairCollection Parse( string text ) {
            return Parse( text, ';' );
        }

        static PairCollection Parse( string text, char separator ) {
            PairCollection collection = new PairCollection();

            // Null or empty text gives an empty collection; otherwise every segment becomes a
            // pair, including the empty ones from ";;" or a trailing ';', which get an empty name.
            if ( string.IsNullOrEmpty( text ) )
                return collection;

            foreach ( string arg in text.Split( separator ) ) {
                collection.Add( Pair.Parse( arg ) );
            }

            return collection;
        }

        public IEnumerator<Pair> GetEnumerator()
        {
            return pairs.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return pairs.GetEnumerator();
        }
    }
}
