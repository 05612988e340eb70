/// <summary>
/// Parses an unsigned integer from a string in base 16 after a two-character prefix, base 8 after a
/// leading zero, and otherwise base 10. The out flag hasPrefix reports whether a prefix was
/// consumed.
/// </summary>
internal sealed class NumberParser {
    public Maybe<uint> ParseUnsigned(string uri, out bool hasPrefix) {
        hasPrefix = false;
        CharCursor3 path = new CharCursor3(uri);
        path.Advance();
        int num = 10;
        int num2 = 0;
        if (path.Length() >= 2 && path.Matches(StringDecoder2.GetString(1580464394), true)) {
            hasPrefix = true;
            num = 16;
            num2 = 2;
            path.Advance();
            path.Advance();
        } else if (path.Length() >= 2 && path.CurrentCodePoint() == 48) {
            hasPrefix = true;
            num = 8;
            num2 = 1;
            path.Advance();
        }
        if (path.AtEnd()) {
            return new Maybe<uint>(0u);
        }
        if (!path.MatchClass(num)) {
            return new Maybe<uint>();
        }
        // Parsing starts after the prefix, so "017" becomes "17" in base 8, which gives 15.
        return new Maybe<uint>(System.Convert.ToUInt32(uri.Substring(num2), num));
    }
}
