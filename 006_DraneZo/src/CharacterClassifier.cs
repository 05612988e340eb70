/// <summary>
/// Static predicates over integer code points that group plain and wide spaces, zero-width and
/// non-breaking characters, and line separators, plus a break classifier and a code-point-to-string
/// conversion built alongside them. ClassifyBreak depends on IsWhitespace, which joins
/// IsSpaceSeparator (itself built on IsWideSpace) with IsNonBreakingSpace.
/// </summary>
internal sealed class CharacterClassifier
{
    /// <summary>
    /// Returns 2 for code point 0, 1 for line feed, and 4 for tab, carriage return and plain space.
    /// Any other character IsWhitespace accepts, such as 160, returns 0, and everything else
    /// returns 3.
    /// </summary>
    public static int ClassifyBreak(int ch)
    {
        if(ch != 0)
        {
            switch(ch)
            {
                case 10:
                    return 1;
                case 9:
                case 13:
                case 32:
                    return 4;
                default:
                    return IsWhitespace(ch) ? 0 : 3;
            }
        }
        else
        {
            return 2;
        }
    }

    public static bool IsSpaceSeparator(int ch)
    {
        return (ch == 32) ? true : CharacterClassifier.IsWideSpace(ch);
    }

    public static bool IsZeroWidth(int ch)
    {
        if(ch != 8203 && ch != 8288)
        {
            return ch == 65279;
        }
        else
        {
            return true;
        }
    }

    public static bool IsWideSpace(int ch)
    {
        // Accepts the contiguous range 8192–8203 plus 12288; 8203 is also reported as zero-width
        // by IsZeroWidth.
        if(ch < 8192 || ch > 8203)
        {
            return ch == 12288;
        }
        else
        {
            return true;
        }
    }

    public static bool IsNonBreakingSpace(int ch)
    {
        if(ch != 160)
        {
            // 0x3000 is 12288, so that character counts as both a wide space and a non-breaking
            // one.
            if(ch != 8239 && ch != 0x3000 && ch != 8288)
            {
                return ch == 65279;
            }
            return true;
        }
        else
        {
            return true;
        }
    }

    public static bool IsSpace(int ch)
    {
        return (ch == 32 || ch == 160) ? true : false;
    }

    public static bool IsWhitespace(int ch)
    {
        return (IsSpaceSeparator(ch) || IsNonBreakingSpace(ch)) ? true : false;
    }

    public static bool IsNewlineChar(int ch)
    {
        if(ch != 10 && ch != 13 && ch != 0x85)
        {
            return ch == 0x2028 || ch == 0x2029;
        }
        else
        {
            return true;
        }
    }

    public static string CodePointToString(int codepoint)
    {
        // Negative values, values past 0x10FFFF and surrogate values 0xD800–0xDFFF yield an empty
        // string instead of reaching ConvertFromUtf32. Values up to 0xFFFF become a single char,
        // and higher ones become a surrogate pair.
        if(codepoint < 0 || codepoint > 0x10FFFF || (codepoint >= 0xD800 && codepoint <= 0xDFFF))
        {
            return "";
        }
        else if(codepoint <= 0xFFFF)
        {
            return ((char)codepoint).ToString();
        }
        else
        {
            return char.ConvertFromUtf32(codepoint);
        }
    }
}
