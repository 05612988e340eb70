using System;

/// <summary>
/// Converts between BooleanFlag and its two text forms; the same pair of strings is used for output
/// and for parsing.
/// </summary>
internal static class ToggleTextConverter
{
    public static string ToText(BooleanFlag flag)
    {
        if (flag == BooleanFlag.False)
        {
            return StringDecoder2.GetString(1580451746);
        }
        if (flag == BooleanFlag.True)
        {
            return StringDecoder2.GetString(1580451763);
        }
        // Any other enum value has no text form and is rejected.
        throw new ArgumentException(StringDecoder2.GetString(1580446610));
    }

    public static bool TryParse(string text, out BooleanFlag flag)
    {
        if (text == StringDecoder2.GetString(1580451746))
        {
            flag = BooleanFlag.False;
            return true;
        }
        if (text == StringDecoder2.GetString(1580451763))
        {
            flag = BooleanFlag.True;
            return true;
        }
        // On failure the out value is still set, to False, so callers must check the return value.
        flag = BooleanFlag.False;
        return false;
    }

    public static bool TryParseIgnoreCase(string text, out BooleanFlag flag)
    {
        // Only the input is lowered, using the current culture; a null text throws here.
        string lowered = text.ToLower();
        if (lowered == StringDecoder2.GetString(1580451746))
        {
            flag = BooleanFlag.False;
            return true;
        }
        if (lowered == StringDecoder2.GetString(1580451763))
        {
            flag = BooleanFlag.True;
            return true;
        }
        flag = BooleanFlag.False;
        return false;
    }
}
