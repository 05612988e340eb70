/// <summary>
/// Classifies integer code points as line breaks, zero-width, Unicode or non-breaking spaces, and
/// turns them into escape strings. ClassifyWhitespace builds on IsBreakingSpace, which joins
/// IsSpace (IsUnicodeSpace plus 32) with IsNonBreakingSpace. EscapeXml hands every character
/// outside printable ASCII to ToHexEscape, and FormatUnicodeEscape pads a formatted number with
/// PadLeft. AreEqual compares two ICharSource values by their __n17d65abda7b37e58d5f04143 count and
/// then position by position.
/// </summary>
internal sealed class CharacterClassifier3 {
    /// <summary>
    /// Returns 2 for 0, 1 for 10, 4 for 9, 13 and 32, 0 for any other character IsBreakingSpace
    /// accepts (for example 160 or 0x3000), and 3 for everything else. The explicit cases are
    /// tested first, so 32 yields 4 even though IsBreakingSpace would also accept it.
    /// </summary>
    public static int ClassifyWhitespace(int c) {
        if (c != 0){
            switch (c)
            {
            case 10:
                return 1;
            case 9:
            case 13:
            case 32:
                return 4;
            default:
                if (!IsBreakingSpace(c)){
                    return 3;
                }
                return 0;
            }
        }
        return 2;
    }
    public static bool IsSpace(int c) {
        if (c != 32){
            return IsUnicodeSpace(c);
        }
        return true;
    }
    public static bool IsZeroWidth(int c) {
        if ((((c != 8203) && (c != 8288)) && (c != 0xfeff))){
            return false;
        }
        return true;
    }
    public static bool IsUnicodeSpace(int c) {
        // Accepts 0x2000 through 8203 inclusive, plus 0x3000, so 8203 counts both as a Unicode
        // space here and as zero-width in IsZeroWidth.
        if (((c < 0x2000) || (c > 8203)) && (c != 0x3000)){
            return false;
        }
        return true;
    }
    public static bool IsNonBreakingSpace(int c) {
        // 8288 and 0xFEFF appear here as well as in IsZeroWidth, so IsBreakingSpace returns true
        // for them too.
        if ((c == 160) || (c == 8239) || (c == 12288) || (c == 8288)){
            return true;
        }
        return c == 0xfeff;
    }
    public static bool IsBasicSpace(int c) {
        if (c != 32){
            return c == 160;
        }
        return true;
    }
    public static bool IsBreakingSpace(int c) {
        if (!IsSpace(c)){
            return IsNonBreakingSpace(c);
        }
        return true;
    }
    public static bool IsLineBreak(int c) {
        if ((((c != 10) && (c != 13)) && (c != 133)) && (c != 0x2028)){
            return (c == 0x2029);
        }
        return true;
    }
    /// <summary>
    /// Emits hex digits lowest nibble first, using uppercase letters for 10 to 15. For c = 0x1F the
    /// loop appends F, 1, 0, 0, giving "F100". That string goes through ValueSink.osq.efee and is
    /// then wrapped between two decoded strings.
    /// </summary>
    public static string ToHexEscape(int c) {

        int hexCodeDigit;
        var escapedSB = new System.Text.StringBuilder();
        // Six digits are written only for values above 65535; negative values also take the
        // 4-digit path.
        int digitCount = c > ushort.MaxValue ? 6 : 4;

        for (hexCodeDigit = 0; hexCodeDigit < digitCount; hexCodeDigit++)
        {

            int nibble = c & 15;

            char hexChar;

            if (nibble < 10){
                hexChar = (char) (48 + nibble);
            }
            else{
                hexChar = (char) (65 + (nibble - 10));
            }

            escapedSB.Append(hexChar);
            c = c >> 4;
        }

        return StringDecoder2.GetString(1580694272) + ValueSink.osq.efee(escapedSB.ToString()) + StringDecoder2.GetString(1580697006);
    }
    public static string EscapeXml(string s) {
        var sb = new System.Text.StringBuilder();
        // A null input yields an empty string.
        if (s != null){
            for (int i = 0; i < s.Length; i++)
            {

                char currentChar = s[i];
                // Printable ASCII 32 to 126 passes through unchanged, except '<' and '>', which
                // are excluded here, and '&', which becomes a decoded string. '<' and '>' get
                // their own decoded replacements below. Every other char, such as a control
                // character or any non-ASCII char, goes through ToHexEscape.
                if ((((currentChar >= 32) && (currentChar < 127)) && (currentChar != 60)) && (currentChar != 62)){
                    if (currentChar != 38){
                        sb.Append(currentChar);
                        continue;
                    }

                    sb.Append(StringDecoder2.GetString(1580669167));
                }
                else {
                    if (currentChar == 60){
                        sb.Append(StringDecoder2.GetString(1580669155));
                        continue;
                    }

                    if (currentChar == 62){
                        sb.Append(StringDecoder2.GetString(1580669172));
                        continue;
                    }

                    int chAsInt = currentChar;
                    sb.Append(ToHexEscape(chAsInt));
                }
            }

        }
        return sb.ToString();
    }
    /// <summary>
    /// Prepends digit until the total length reaches length. For ("1F", 4, '0') the result is
    /// "001F"; a num that is already at least length long comes back unchanged.
    /// </summary>
    public static string PadLeft(string num, int length, char digit) {

        var sb = new System.Text.StringBuilder();
        for (int i = num.Length; i < length; i++){
            sb.Append(digit);
        }

        sb.Append(num);
        return sb.ToString();
    }
    public static string FormatUnicodeEscape(int ch) {
        // Values of 1114112 (0x110000) and above return a fixed decoded string. Below that, the
        // formatted value is padded to width 4 when under 65536 and to width 6 otherwise.
        if (ch < 1114112){
            string leadingZero = ch.ToString(StringDecoder2.GetString(1580565930));
            int width;
            if (ch < 65536){
                width = 4;
            }
            else{
                width = 6;
            }

            return StringDecoder2.GetString(1580464499) + PadLeft(leadingZero, width, '0');
        }
        return StringDecoder2.GetString(1579538031);
    }
    public static bool AreEqual(ICharSource arr1, ICharSource arr2) {

        // Comparing the counts first means the loop below can index both sources up to arr1's
        // count.
        if (arr1.__n17d65abda7b37e58d5f04143() != arr2.__n17d65abda7b37e58d5f04143()){
            return false;
        }

        for (int i = 0; i < arr1.__n17d65abda7b37e58d5f04143(); i++)
        {
            if (arr1.GetCharAt(i) != arr2.GetCharAt(i)){
                return false;
            }
        }
        return true;
    }
}
