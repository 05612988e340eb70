/*
 * Converts between the ecb enumeration and keyword strings. ToKeyword gives a keyword for Normal,
 * Left, Right, Center and Justify, null for Inherit, and throws for anything else. TryParse
 * matches text exactly and TryParseIgnoreCase lowercases it first; both return false with Normal
 * when nothing matches.
 */
using System;

static class GraphicsContentsExtensions
{
    public static string ToKeyword(DefaultOptions2.ecb value)
    {
        switch (value)
        {
            case DefaultOptions2.ecb.Normal:
                return StringDecoder2.GetString(1580697898);
            case DefaultOptions2.ecb.Left:
                return StringDecoder2.GetString(1580718322);
            case DefaultOptions2.ecb.Right:
                return StringDecoder2.GetString(1580696434);
            case DefaultOptions2.ecb.Center:
                return StringDecoder2.GetString(1580719880);
            case DefaultOptions2.ecb.Justify:
                return StringDecoder2.GetString(1580722351);
            case DefaultOptions2.ecb.Inherit:
                // Inherit gets no keyword here although both parsers accept one, so it does not
                // round-trip: ToKeyword gives null, and TryParse(null) matches no branch and
                // returns false with Normal.
                return null;
            default:
                // Any value outside the six cases above throws rather than falling back to a
                // default.
                throw new ArgumentException(StringDecoder2.GetString(1580446610));
        }
    }
    
    public static bool TryParse(string text, out DefaultOptions2.ecb value)
    {
        if (text == StringDecoder2.GetString(1580697898))
        {
            value = DefaultOptions2.ecb.Normal;
            return true;
        }
        if (text == StringDecoder2.GetString(1580718322))
        {
            value = DefaultOptions2.ecb.Left;
            return true;
        }
        if (text == StringDecoder2.GetString(1580696434))
        {
            value = DefaultOptions2.ecb.Right;
            return true;
        }
        if (text == StringDecoder2.GetString(1580719880))
        {
            value = DefaultOptions2.ecb.Center;
            return true;
        }
        if (text == StringDecoder2.GetString(1580722351))
        {
            value = DefaultOptions2.ecb.Justify;
            return true;
        }
        if (text == StringDecoder2.GetString(1580666726))
        {
            value = DefaultOptions2.ecb.Inherit;
            return true;
        }
        // The out value is Normal even on failure, so only the return value tells an unmatched
        // string apart from a real Normal.
        value = DefaultOptions2.ecb.Normal;
        return false;
    }
    
    public static bool TryParseIgnoreCase(string text, out DefaultOptions2.ecb value)
    {
        // ToLower uses the current culture and throws on null text, whereas TryParse just returns
        // false for null; only the input is lowercased, so a keyword containing capitals could
        // never match here.
        string lower = text.ToLower();
        if (lower == StringDecoder2.GetString(1580697898))
        {
            value = DefaultOptions2.ecb.Normal;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580718322))
        {
            value = DefaultOptions2.ecb.Left;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580696434))
        {
            value = DefaultOptions2.ecb.Right;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580719880))
        {
            value = DefaultOptions2.ecb.Center;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580722351))
        {
            value = DefaultOptions2.ecb.Justify;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580666726))
        {
            value = DefaultOptions2.ecb.Inherit;
            return true;
        }
        value = DefaultOptions2.ecb.Normal;
        return false;
    }
}
