/*
 * Converts between TokenKind2 values and text labels. ToLabel maps each of the twelve handled
 * kinds to a decoded string. TryParse and TryParseIgnoreCase compare their input against those
 * same decoded strings, making each the inverse of ToLabel for those kinds. Every call decodes the
 * labels again; nothing is cached.
 */
using System;

internal static class KindNames
{
    /// <summary>
    /// Any kind outside the twelve listed cases throws ArgumentException instead of returning a
    /// fallback label.
    /// </summary>
    public static string ToLabel(TokenKind2 value)
    {
        switch (value)
        {
            case TokenKind2.None:
                return StringDecoder2.DecodeString(1580699529);
            case TokenKind2.Rotate:
                return StringDecoder2.DecodeString(1580455751);
            case TokenKind2.Scale:
                return StringDecoder2.DecodeString(1580455091);
            case TokenKind2.ScaleX:
                return StringDecoder2.DecodeString(1580380615);
            case TokenKind2.ScaleY:
                return StringDecoder2.DecodeString(1580380634);
            case TokenKind2.Skew:
                return StringDecoder2.DecodeString(1580380649);
            case TokenKind2.SkewX:
                return StringDecoder2.DecodeString(1580380642);
            case TokenKind2.SkewY:
                return StringDecoder2.DecodeString(1580380662);
            case TokenKind2.Translate:
                return StringDecoder2.DecodeString(1580455770);
            case TokenKind2.TranslateX:
                return StringDecoder2.DecodeString(1580380554);
            case TokenKind2.TranslateY:
                return StringDecoder2.DecodeString(1580380565);
            case TokenKind2.TranslateZ:
                return StringDecoder2.DecodeString(1580380580);
            default:
                throw new ArgumentException(StringDecoder2.DecodeString(1580446610));
        }
    }

    /// <summary>
    /// Checks run in the same order as the cases in ToLabel, and the first equal label wins. The
    /// comparison is ordinal and case-sensitive, and a null value matches nothing, so the method
    /// returns false. Passing the exact label that ToLabel returns for Skew yields Skew and true.
    /// </summary>
    public static bool TryParse(string value, out TokenKind2 renditionClass)
    {
        if (value == StringDecoder2.DecodeString(1580699529))
        {
            renditionClass = TokenKind2.None;
            return true;
        }
        if (value == StringDecoder2.DecodeString(1580455751))
        {
            renditionClass = TokenKind2.Rotate;
            return true;
        }
        if (value == StringDecoder2.DecodeString(1580455091))
        {
            renditionClass = TokenKind2.Scale;
            return true;
        }
        if (value == StringDecoder2.DecodeString(1580380615))
        {
            renditionClass = TokenKind2.ScaleX;
            return true;
        }
        if (value == StringDecoder2.DecodeString(1580380634))
        {
            renditionClass = TokenKind2.ScaleY;
            return true;
        }
        if (value == StringDecoder2.DecodeString(1580380649))
        {
            renditionClass = TokenKind2.Skew;
            return true;
        }
        if (value == StringDecoder2.DecodeString(1580380642))
        {
            renditionClass = TokenKind2.SkewX;
            return true;
        }
        if (value == StringDecoder2.DecodeString(1580380662))
        {
            renditionClass = TokenKind2.SkewY;
            return true;
        }
        if (value == StringDecoder2.DecodeString(1580455770))
        {
            renditionClass = TokenKind2.Translate;
            return true;
        }
        if (value == StringDecoder2.DecodeString(1580380554))
        {
            renditionClass = TokenKind2.TranslateX;
            return true;
        }
        if (value == StringDecoder2.DecodeString(1580380565))
        {
            renditionClass = TokenKind2.TranslateY;
            return true;
        }
        if (value == StringDecoder2.DecodeString(1580380580))
        {
            renditionClass = TokenKind2.TranslateZ;
            return true;
        }
        // On failure the out value is None, the same value a successful match of the None label
        // produces. Callers must therefore test the return value, not the out value.
        renditionClass = TokenKind2.None;
        return false;
    }

    /// <summary>
    /// Only the input is lowered, using ToLower under the current culture, while the labels are
    /// used as decoded. A label containing upper-case letters can therefore never match here. A
    /// null str throws NullReferenceException at ToLower instead of returning false.
    /// </summary>
    public static bool TryParseIgnoreCase(string str, out TokenKind2 renditionClass)
    {
        string lower = str.ToLower();
        if (lower == StringDecoder2.DecodeString(1580699529))
        {
            renditionClass = TokenKind2.None;
            return true;
        }
        if (lower == StringDecoder2.DecodeString(1580455751))
        {
            renditionClass = TokenKind2.Rotate;
            return true;
        }
        if (lower == StringDecoder2.DecodeString(1580455091))
        {
            renditionClass = TokenKind2.Scale;
            return true;
        }
        if (lower == StringDecoder2.DecodeString(1580380615))
        {
            renditionClass = TokenKind2.ScaleX;
            return true;
        }
        if (lower == StringDecoder2.DecodeString(1580380634))
        {
            renditionClass = TokenKind2.ScaleY;
            return true;
        }
        if (lower == StringDecoder2.DecodeString(1580380649))
        {
            renditionClass = TokenKind2.Skew;
            return true;
        }
        if (lower == StringDecoder2.DecodeString(1580380642))
        {
            renditionClass = TokenKind2.SkewX;
            return true;
        }
        if (lower == StringDecoder2.DecodeString(1580380662))
        {
            renditionClass = TokenKind2.SkewY;
            return true;
        }
        if (lower == StringDecoder2.DecodeString(1580455770))
        {
            renditionClass = TokenKind2.Translate;
            return true;
        }
        if (lower == StringDecoder2.DecodeString(1580380554))
        {
            renditionClass = TokenKind2.TranslateX;
            return true;
        }
        if (lower == StringDecoder2.DecodeString(1580380565))
        {
            renditionClass = TokenKind2.TranslateY;
            return true;
        }
        if (lower == StringDecoder2.DecodeString(1580380580))
        {
            renditionClass = TokenKind2.TranslateZ;
            return true;
        }
        // Failure again gives None and false, the same as in TryParse.
        renditionClass = TokenKind2.None;
        return false;
    }
}
