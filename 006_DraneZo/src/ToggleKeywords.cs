/*
 * Converts between the two ToggleMode values and their keyword strings in both directions.
 */
using System;

internal static class ToggleKeywords
{
    public static String ToKeyword(ToggleMode pageSize)
    {
        if (pageSize == ToggleMode.Off)
        {
            return StringDecoder2.GetString(1580451395);
        }

        if (pageSize == ToggleMode.On)
        {
            return StringDecoder2.GetString(1580451437);
        }

        // Any value other than Off or On raises ArgumentException.
        throw new ArgumentException(StringDecoder2.GetString(1580446610));
    }

    public static bool TryParseKeyword(String value, out ToggleMode result)
    {
        if (value == StringDecoder2.GetString(1580451395))
        {
            result = ToggleMode.Off;
            return true;
        }

        if (value == StringDecoder2.GetString(1580451437))
        {
            result = ToggleMode.On;
            return true;
        }

        // On failure, result is still set to Off, so callers must test the return value rather
        // than the result.
        result = ToggleMode.Off;
        return false;
    }

    public static bool TryParseKeywordIgnoreCase(String value, out ToggleMode result)
    {
        // ToLower uses the current culture, and a null value throws here; a match succeeds only
        // against keywords stored in lower case.
        var pageSize = value.ToLower();
        if (pageSize == StringDecoder2.GetString(1580451395))
        {
            result = ToggleMode.Off;
            return true;
        }

        if (pageSize == StringDecoder2.GetString(1580451437))
        {
            result = ToggleMode.On;
            return true;
        }

        result = ToggleMode.Off;
        return false;
    }
}
