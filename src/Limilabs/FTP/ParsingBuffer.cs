/*
 * Read cursor over a fixed string that starts before the first character, at -1. MoveNext advances
 * and reports whether Current can be read; Next peeks one character ahead and returns null past
 * the end.
 */
using Limilabs.FTP.Licensing;

namespace Limilabs.FTP
{
    [ClassId(206)]
    class ParsingBuffer
    {
        readonly string text;
        int position;
        public int Position {
            get { return position; }
            private set { position = value; }
        }

        public ParsingBuffer( string text ) {
            GuardAgainstUtility.IsNotNull( text, StringDecryptor.Decrypt("")  );
            this.text = text;
            Reset();
        }

        public char Current
        {
            // Throws while Position is -1 or at the end, so read it only after MoveNext has
            // returned true.
            get { return text[Position]; }
        }

        public char? Next
        {
            get {
                int index = Position + 1;
                if ( index >= text.Length )
                    return null;

                return text[index];
            }
        }

        /// <summary>
        /// At -1 HasCurrent holds, so the first call always advances; on empty text it moves to 0
        /// and returns false. Once at the end it stops moving, so Position never passes
        /// text.Length.
        /// </summary>
        public bool MoveNext() {
            if ( IsAtEnd() )
                return false;

            Position++;
            return HasCurrent();
        }

        internal bool IsAtEnd() {
            return !HasCurrent();
        }

        internal bool HasCurrent() {
            return Position < text.Length;
        }

        public void Reset() {
            Position = -1;
        }

        public override string ToString() {
            // Clamped to 0 so the marker still goes before the first character when MoveNext has
            // not yet been called.
            int position = System.Math.Max( Position, 0 );
            return text.Substring( 0, position ) + StringDecryptor.Decrypt( "o++l5Z+ZiYSUObbMebqVVA==" ) + text.Substring( position );
        }
    }
}
