namespace GalnoRas.Editor.HtmlCss.Serialization
{
    using System.Diagnostics;

    /// <summary>
    /// The representation of a HTML attribute value delimiters, for example, the
    /// single &amp; double quote symbols in an HTML node attribute.
    /// </summary>
    [DebuggerDisplay("{this.ToString()}")]
    public struct QuoteType : System.IEquatable<QuoteType>
    {
        /// <summary>
        /// The State of the Quote
        /// </summary>
        private readonly bool státusz;

        /// <summary>
        /// Single quote in an HTML attribute.
        /// </summary>
        public static readonly QuoteType SingleQuote = new QuoteType(false);

        /// <summary>
        /// Double quote in an HTML attribute.
        /// </summary>
        public static readonly QuoteType DoubleQuote = new QuoteType(true);

        /// <summary>
        /// Initializes a new instance of the QuoteType struct.
        /// </summary>
        /// <param name="doubleQuote">
        /// A boolean indicating if the character is a DoubleQuote character.
        /// </param>
        private QuoteType(bool doubleQuote)
        {
            // True marks a double quote. The default struct value holds false, so
            // default(QuoteType) equals SingleQuote.
            this.státusz = doubleQuote;
        }

        /// <summary>
        /// Gets the Unicode code point of the quote.
        /// </summary>
        /// <value>The integer representation of the quote delimiter character.</value>
        public int Code
        {
            // These are the code points of '"' (34) and '\'' (39). They must stay in step with
            // Character and HtmlEncoded, which branch on the same flag.
            get { return this.státusz ? 34 : 39; }
        }

        /// <summary>
        /// Gets the character representation of the quote.
        /// </summary>
        /// <value>The char representation of the quote delimiter.</value>
        public char Character
        {
            get { return this.státusz ? '"' : '\''; }
        }

        /// <summary>
        /// Gets the HmlEncoded text of the quote.
        /// </summary>
        /// <value>The HtmlEncoded representation of the quote delimiter character in an HTML attribute.</value>
        public string HtmlEncoded
        {
            get
            {
                return this.státusz ? "&quot;" : "&apos;";
            }
        }

        /// <summary>
        /// Returns a human readable string describing the quote type.
        /// </summary>
        /// <returns>
        /// The string representations of an HTML attribute value quote.
        /// </returns>
        public override string ToString()
        {
            // DebuggerDisplay on the struct shows this text in the debugger.
            return this.státusz ? "Double Quote" : "Single Quote";
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <returns>
        /// True if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        /// <param name="other">
        /// An object to compare with this object.
        /// </param>
        public bool Equals(QuoteType other)
        {
            return this.státusz == other.státusz;
        }

        /// <summary>
        /// Determines whether the specified Object is equal to the current Object.
        /// </summary>
        /// <returns>
        /// True if the specified Object is equal to the current Object; otherwise, false.
        /// </returns>
        /// <param name="obj">The System.Object to compare with the current System.Object.</param>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            // Only a boxed QuoteType can match. A boxed char never equals a QuoteType here, even
            // though an explicit conversion exists between them.
            return obj is QuoteType && this.Equals((QuoteType)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current System.Object.
        /// </returns>
        public override int GetHashCode()
        {
            // Equal values share the flag, so their hashes agree. Only two distinct hash codes
            // ever occur.
            return this.státusz.GetHashCode();
        }

        /// <summary>
        /// The == operator.
        /// </summary>
        /// <param name="first">
        /// The first QuoteOption value.
        /// </param>
        /// <param name="second">
        /// The second QuoteOption value.
        /// </param>
        /// <returns>
        /// True is the value are equal.
        /// </returns>
        public static bool operator ==(QuoteType first, QuoteType second)
        {
            return first.Equals(second);
        }

        /// <summary>
        /// The != operator.
        /// </summary>
        /// <param name="first">
        /// The first QuoteOption value.
        /// </param>
        /// <param name="second">
        /// The second QuoteOption value.
        /// </param>
        /// <returns>
        /// True is the value are not equals.
        /// </returns>
        public static bool operator !=(QuoteType first, QuoteType second)
        {
            // Defined through == so the two operators cannot disagree.
            return !(first == second);
        }

        /// <summary>
        /// Converts the QuoteType to a Unicode string.
        /// </summary>
        /// <param name="quote">A QouteType.</param>
        /// <returns>A character representing the QuoteType.</returns>
        public static explicit operator char(QuoteType quote)
        {
            // Round-trips with the char-to-QuoteType conversion for both defined values.
            return quote.Character;
        }

        /// <summary>
        /// Converts a unicode character into a QuoteType.
        /// </summary>
        /// <param name="character">A character.</param>
        /// <returns>A QuoteType based from the character input.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// The character parameter is not a valid quote character.
        /// </exception>
        public static explicit operator QuoteType(char character)
        {
            if (character == '\'')
            {
                return QuoteType.SingleQuote;
            }

            if (character == '"')
            {
                return QuoteType.DoubleQuote;
            }

            // Every other character throws, including typographic quotes. The message shows the
            // character and its code, so 'a' gives "a (97) is not a valid quote character."
            throw new System.ArgumentOutOfRangeException(
                "character",
                character,
                $"{character} ({(int)character}) is not a valid quote character.");
        }
    }
}
