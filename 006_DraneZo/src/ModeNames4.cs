/*
 * Converts between ValueSource.ExportMode values and their text names. ModeToString returns the
 * name for a mode, and the two TryParse methods do the reverse, one with an exact comparison and
 * one after lowering the input. Both parsers narrow the candidates by string length and first
 * character before comparing against the decoded names. Both report failure by returning false
 * with Option0.
 */
using System;

internal static class ModeNames4
{
    /// <summary>
    /// Option6 maps to null rather than to a name, and any value outside Option0 to Option6 throws
    /// ArgumentException. Formatting Option6 therefore cannot be parsed back; parsing yields
    /// Option6 only from a separate decoded name.
    /// </summary>
    public static string ModeToString(ValueSource.ExportMode src)
    {
        switch (src)
        {
            case ValueSource.ExportMode.Option0:
                return StringDecoder2.GetString(1580296286);
            case ValueSource.ExportMode.Option1:
                return StringDecoder2.GetString(1580296297);
            case ValueSource.ExportMode.Option2:
                return StringDecoder2.GetString(1580296316);
            case ValueSource.ExportMode.Option3:
                return StringDecoder2.GetString(1580656938);
            case ValueSource.ExportMode.Option4:
                return StringDecoder2.GetString(1580296304);
            case ValueSource.ExportMode.Option5:
                return StringDecoder2.GetString(1580722351);
            case ValueSource.ExportMode.Option6:
                return null;
            default:
                throw new ArgumentException(StringDecoder2.GetString(1580446610));
        }
    }

    /// <summary>
    /// Null or unmatched input returns false with Option0. A real Option0 match also yields
    /// Option0, so callers must check the return value. String comparison here is ordinal and
    /// case-sensitive.
    /// </summary>
    public static bool TryParseExactMode(string src, out ValueSource.ExportMode value)
    {
        if (src != null)
        {
            char c;
            // A candidate is fully compared only when the length and first character already fit.
            // For example, any input of length 7 fails at once.
            switch (src.Length)
            {
                case 10:
                    c = src[0];
                    if (c == 'd' && src == StringDecoder2.GetString(1580296286))
                    {
                        value = ValueSource.ExportMode.Option0;
                        return true;
                    }
                    if (c == 'n' && src == StringDecoder2.GetString(1580666726))
                    {
                        value = ValueSource.ExportMode.Option6;
                        return true;
                    }
                    break;
                case 6:
                    c = src[0];
                    if (c == 'm' && src == StringDecoder2.GetString(1580296297))
                    {
                        value = ValueSource.ExportMode.Option1;
                        return true;
                    }
                    if (c == 's' && src == StringDecoder2.GetString(1580656938))
                    {
                        value = ValueSource.ExportMode.Option3;
                        return true;
                    }
                    break;
                case 5:
                    c = src[0];
                    if (c == 'r' && src == StringDecoder2.GetString(1580296316))
                    {
                        value = ValueSource.ExportMode.Option2;
                        return true;
                    }
                    if (c == 's' && src == StringDecoder2.GetString(1580296304))
                    {
                        value = ValueSource.ExportMode.Option4;
                        return true;
                    }
                    break;
                // Length 4 has a single candidate, so there is no first-character check.
                case 4:
                    if (src == StringDecoder2.GetString(1580722351))
                    {
                        value = ValueSource.ExportMode.Option5;
                        return true;
                    }
                    break;
            }
        }
        value = ValueSource.ExportMode.Option0;
        return false;
    }

    /// <summary>
    /// Matches without regard to case by lowering the input first. A null input returns false,
    /// with Option0 as the output value.
    /// </summary>
    public static bool TryParseModeIgnoreCase(string src, out ValueSource.ExportMode value)
    {
        // ToLower uses the current culture's casing rules. The lowered text then goes through the
        // same length, first-character and name checks as TryParseExactMode.
        string text = src != null ? src.ToLower() : null;
        if (text != null)
        {
            char c;
            switch (text.Length)
            {
                case 10:
                    c = text[0];
                    if (c == 'd' && text == StringDecoder2.GetString(1580296286))
                    {
                        value = ValueSource.ExportMode.Option0;
                        return true;
                    }
                    if (c == 'n' && text == StringDecoder2.GetString(1580666726))
                    {
                        value = ValueSource.ExportMode.Option6;
                        return true;
                    }
                    break;
                case 6:
                    c = text[0];
                    if (c == 'm' && text == StringDecoder2.GetString(1580296297))
                    {
                        value = ValueSource.ExportMode.Option1;
                        return true;
                    }
                    if (c == 's' && text == StringDecoder2.GetString(1580656938))
                    {
                        value = ValueSource.ExportMode.Option3;
                        return true;
                    }
                    break;
                case 5:
                    c = text[0];
                    if (c == 'r' && text == StringDecoder2.GetString(1580296316))
                    {
                        value = ValueSource.ExportMode.Option2;
                        return true;
                    }
                    if (c == 's' && text == StringDecoder2.GetString(1580296304))
                    {
                        value = ValueSource.ExportMode.Option4;
                        return true;
                    }
                    break;
                case 4:
                    if (text == StringDecoder2.GetString(1580722351))
                    {
                        value = ValueSource.ExportMode.Option5;
                        return true;
                    }
                    break;
            }
        }
        value = ValueSource.ExportMode.Option0;
        return false;
    }
}
