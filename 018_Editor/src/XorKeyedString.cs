/*
 * Derives per-position byte tables from a key string and uses them to produce single characters at
 * a given offset, either mixed with an input character or from the tables alone.
 */
using System.Text;

    internal sealed class XorKeyedString : CharTransformer
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="XorKeyedString"/> class.
        /// </summary>
        /// <param name="key">The key the transformation tables are derived from.</param>
        internal XorKeyedString(string key) : base(key)
        {
            // Encoding.ASCII turns each non-ASCII character into a question mark. The key needs at
            // least as many characters as each table is long, or indexing throws.
            var asciiBytes = Encoding.ASCII.GetBytes(key);
            for (var i = 0; i < Primary.Length; i++)
            {
                Primary[i] = (byte)(CipherConstants.seedTable[0, i] ^ asciiBytes[i]);
            }

            for (var i = 0; i < Secondary.Length; i++)
            {
                // The OR with 0b1100 sets bits 2 and 3 in every Secondary entry.
                Secondary[i] = (byte)(CipherConstants.seedTable[0, i] & asciiBytes[i] | 0b_0000_1100);
            }
        }

        #endregion

        #region Abstract member implementation

        /// <inheritdoc />
        internal override char XorChar(string value, int offset)
        {
            var result = (char)(Primary[offset] ^ value[offset]);

            return result;
        }

        /// <inheritdoc />
        internal override char OrChar(string value, int offset)
        {
            // The input string is not read here; the result depends only on the offset and the
            // tables.
            var result = (char)(Secondary[offset] | CipherConstants.seedTable[1, offset]);

            return result;
        }

        /// <inheritdoc />
        internal override char SelectChar(string value, int offset)
        {
            // Offsets divisible by three, such as 0 or 3, take the first branch, and others such
            // as 4 take the second. The shift and the remainder are applied before the OR.
            var result = offset % 3 == 0
                ? (char)(Secondary[offset] | CipherConstants.seedTable[1, offset] << 2)
                : (char)(Tertiary[offset] | CipherConstants.seedTable[0, offset] % 2);

            return result;
        }

        #endregion

        #region Overridden factory method

        /// <inheritdoc />
        internal override CharTransformer CreateFor(string value)
        {
            return new XorKeyedString(value);
        }

        #endregion // Overridden factory method
    }
