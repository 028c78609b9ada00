/*
 * Splits text into tokens at spaces, keeping a double-quoted section as one token with its spaces
 * and turning a doubled quote inside quotes into one literal quote. MoveNextToken gathers
 * characters into current and returns true when a token ends; Parse stores each one and finally
 * the leftover. The quote state and current are fields, so one instance parses its text once.
 */
using System.Collections.Generic;
using System.Text;

namespace Limilabs.FTP
{
    [ClassId(368)]
    class QuotedParser
    {
        readonly ParsingBuffer buffer;
        bool inQuotes;
        readonly StringBuilder current = new StringBuilder();

        public QuotedParser( string text ) {
            buffer = new ParsingBuffer( text );
        }

        public int Position {
            get { return buffer.Position; }
        }

        /// <summary>
        /// For the text a "b c" d the loop yields "a" at the space and "b c" at the closing quote,
        /// and "d" is added after the loop, giving three tokens; an unclosed quote runs to the end
        /// of the text.
        /// </summary>
        public List<string> Parse() {
            List<string> list = new List<string>();

            while ( MoveNextToken() )
                Flush( list );

            if ( current.Length > 0 )
                Flush( list );

            return list;
        }

        void Flush( List<string> list ) {
            list.Add( current.ToString() );
            current.Length = 0;
        }

        public bool MoveNextToken() {
            while ( buffer.MoveNext() ) {
                if ( inQuotes ) {
                    if ( IsQuote() ) {
                        // A doubled quote advances to the second quote, which the Append below
                        // adds as a literal character.
                        if ( IsNextQuote() ) {
                            buffer.MoveNext();
                        }
                        else {
                            // The closing quote ends the token even when current is empty, so ""
                            // yields an empty token.
                            inQuotes = false;
                            return true;
                        }
                    }

                    current.Append( buffer.Current );
                }
                else if ( !inQuotes ) {
                    // Only ' ' separates tokens; tabs and other whitespace stay part of the token.
                    if ( IsSpace() ) {
                        if ( current.Length <= 0 )
                            continue;

                        return true;
                    }

                    // A quote right after text ends that text as its own token, so ab"c" gives
                    // "ab" and "c".
                    if ( IsQuote() ) {
                        inQuotes = true;

                        if ( current.Length <= 0 )
                            continue;

                        return true;
                    }

                    current.Append( buffer.Current );
                }
            }

            return false;
        }

        bool IsQuote() {
            return buffer.Current == '"';
        }

        bool IsNextQuote() {
            return buffer.Next == '"';
        }

        bool IsSpace() {
            return buffer.Current == ' ';
        }
    }
}
