/*
 * Splits text into whitespace-separated tokens, each with the index of its first character, up to
 * a requested count; after count-1 tokens, the whole remainder becomes the last token, inner
 * whitespace included. MoveNextToken appends characters to current until it meets whitespace,
 * skips the rest of that run and returns true; Parse flushes after each token and once more at the
 * end.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Limilabs.FTP.Licensing;

namespace Limilabs.FTP
{
    [ClassId(346)]
    class WordParser
    {
        int tokenStart;
        readonly ParsingBuffer buffer;
        readonly StringBuilder current = new StringBuilder();

        public WordParser( string text ) {
            buffer = new ParsingBuffer( text );
        }

        public int Position {
            get { return buffer.Position; }
        }

        /// <summary>
        /// Parse(2) on "ab  cd ef" works like this: "ab" ends at the first space, the second space
        /// is skipped and Token(0, "ab") is stored. The inner loop then appends "cd ef" starting at
        /// index 4, and the final Flush stores Token(4, "cd ef"). Text with fewer words than count
        /// yields fewer tokens.
        /// </summary>
        public List<Token> Parse( int count ) {
            GuardAgainstUtility.IsTrue( count > 1, StringDecryptor.Decrypt( "" ) );

            List<Token> list = new List<Token>();

            while ( MoveNextToken() ) {
                Flush( list );
                if ( list.Count == count - 1 ) {
                    while ( MoveNext() ) {
                        Append();
                    }
                }
            }

            // This Flush always adds a token, so text that ends in whitespace gives an extra empty
            // token.
            Flush( list );

            return list;
        }

        void Flush( List<Token> list ) {
            // An empty token keeps the tokenStart of the previous token, or 0 if there was none.
            Token token = new Token( tokenStart, current.ToString() );

            list.Add( token );
            current.Length = 0;
        }

        public bool MoveNextToken() {
            while ( MoveNext() ) {
                // Whitespace with nothing gathered still ends a token, so leading whitespace
                // yields an empty first token.
                if ( IsWhitespace() ) {
                    SkipWhitespace();
                    return true;
                }
                else {
                    Append();
                }
            }

            return false;
        }

        void Append() {
            if ( current.Length == 0 )
                tokenStart = buffer.Position;

            current.Append( buffer.Current );
        }

        /// <summary>
        /// Looks ahead with Next so the buffer stops on the last whitespace character and the
        /// following MoveNext lands on the next word.
        /// </summary>
        void SkipWhitespace() {
            while ( IsNextWhitespace() ) {
                buffer.MoveNext();
            }
        }

        bool MoveNext() {
            if ( !buffer.MoveNext() )
                return false;

            return true;
        }

        bool IsNextWhitespace() {
            if ( buffer.Next == null )
                return false;

            return char.IsWhiteSpace( (char)buffer.Next );
        }

        bool IsWhitespace() {
            return char.IsWhiteSpace( buffer.Current );
        }
    }

    /// <summary>
    /// Read-only pair of a token's text and the index of its first character in the parsed string.
    /// </summary>
    [ClassId( 30 )]
    class Token
    {
        int position;
        string value;
        public int Position {
            get { return position; }
            private set { position = value; }
        }

        public string Value
        {
            get { return this.value; }
            private set { this.value = value; }
        }

        public Token( int position, string value ) {
            Position = position;
            Value = value;
        }
    }
}
