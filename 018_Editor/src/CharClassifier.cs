/// <summary>
/// Static character predicates built from one another: whitespace adds tab and space to the
/// line-break set, name starts combine ASCII letters, non-ASCII characters and underscore, and name
/// characters add digits and hyphen. Each test looks at one UTF-16 code unit and keeps no state.
/// </summary>
internal static class CharClassifier {
    internal static bool IsNewlineOrFormFeed(char c) {
        switch (c) {
        case '\n':
        case '\r':
            return true;
        }
        // Code 12 is form feed, so with the switch this matches LF, CR and FF only.
        return c == 12;
    }
    internal static bool IsWhitespace(char c) {
        return IsNewlineOrFormFeed(c) || c == '\t' || c == ' ';
    }
    internal static bool IsDigit(char c) {
        // char.IsDigit accepts every Unicode decimal digit, not only 0 to 9, and IsHexDigit and
        // IsNameChar inherit that.
        return char.IsDigit(c);
    }
    internal static bool IsHexDigit(char c) {
        if (!char.IsDigit(c)) {
            if (c < 'A' || c > 'F') {
                return c >= 'a' && !(c > 'f');
            }
        }
        return true;
    }
    internal static bool IsUpperAscii(char c) {
        return c >= 'A' && !(c > 'Z');
    }
    internal static bool IsLowerAscii(char c) {
        return c >= 'a' && !(c > 'z');
    }
    internal static bool IsAsciiLetter(char c) {
        return c >= 'A' && c <= 'Z' || c >= 'a' && !(c > 'z');
    }
    internal static bool IsNonAsciiChar(char c) {
        // Covers 128 through 65534; 65535 itself is excluded.
        return c >= 128 && c < 65535;
    }
    internal static bool IsQuote(char c) {
        return c == '"' || c == '\'';
    }
    internal static bool IsNameStart(char c) {
        return IsAsciiLetter(c) || IsNonAsciiChar(c) || c == '_';
    }
    internal static bool IsNameChar(char c) {
        return IsNameStart(c) || IsDigit(c) || c == '-';
    }
    internal static bool IsControl(char c) {
        // Returns true for 0 to 8, 11, 14 to 31 and 127, leaving tab, LF, FF and CR (9, 10, 12,
        // 13) out.
        if (c < '\0' || c > 8) {
            if (c != 11) {
                if (c < 14 || c > 31) {
                    return c == 127;
                }
            }
        }
        return true;
    }
}
