/*
 * Sorts a format-pattern token into a category using a one-byte type code. The high nibble picks
 * the category: 0x1_ is date/time, 0x2_ is number and 0x30 is plain text. Within 0x1_, bit 0x08
 * splits date codes (0x11–0x14) from time codes (0x19–0x1B). PrepareNextToken clears the code
 * before the next token is typed.
 */
namespace Aspose.Cells.Format
{
    internal class FormatPatternTokenInfo
    {
        internal const byte TOKEN_UNKNOWN = 0;

        internal const byte TOKEN_DATE_YEAR = 0x11;
        internal const byte TOKEN_DATE_MONTH = 0x12;
        internal const byte TOKEN_DATE_DAY = 0x13;
        internal const byte TOKEN_DATE_G = 0x14; // 'g'

        internal const byte TOKEN_TIME_HOUR = 0x19;
        internal const byte TOKEN_TIME_MINUTE = 0x1A;
        internal const byte TOKEN_TIME_SECOND = 0x1B;

        internal const byte TOKEN_NUMBER_ZERO = 0x21;
        internal const byte TOKEN_NUMBER_SHARP = 0x22;
        internal const byte TOKEN_NUMBER_PLUS = 0x23;
        internal const byte TOKEN_NUMBER_MINUS = 0x24;
        internal const byte TOKEN_NUMBER_E = 0x25;

        internal const byte TOKEN_PLAINTEXT = 0x30;

        internal byte TokenType;

        public void PrepareNextToken()
        {
            // Zero matches none of the masks below, so every Is* property reads false until a new
            // type is assigned.
            TokenType = TOKEN_UNKNOWN;
        }

        internal bool IsDateTime
        {
            get { return (TokenType & 0xf0) == 0x10; }
        }

        internal bool IsDate
        {
            // Mask 0xf8 keeps bit 3, so a time code fails here; e.g. TOKEN_TIME_HOUR 0x19 & 0xf8 =
            // 0x18, not 0x10.
            get { return (TokenType & 0xf8) == 0x10; }
        }

        internal bool IsTime
        {
            get { return (TokenType & 0xf8) == 0x18; }
        }

        internal bool IsNumber
        {
            // The plus, minus and E tokens (0x23–0x25) also count as numbers here.
            get { return (TokenType & 0xf0) == 0x20; }
        }
    }
}
