/*
 * Provides static text rules: a lookup table of allowed token characters, counters for token and
 * white-space runs from an offset, and date formatting and parsing with fixed decoded formats in
 * the invariant culture.
 */
using System;
using System.Globalization;
using System.Text;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using DraneZo;
using DraneZo.Text;
using DraneZo.Facades;

internal static class TokenRules
{
    /// <summary>
    /// Built once by BuildTokenTable when the class initialises, before IsTokenChar can read it.
    /// </summary>
    private static readonly bool[] tokenChars
        = BuildTokenTable();

    /// <summary>
    /// The fixed set of exact formats TryParseDate accepts.
    /// </summary>
    private static readonly string[] dateFormats = new[]
    {
        StringDecoder2.GetString(1580273481), StringDecoder2.GetString(1580273515), StringDecoder2.GetString(1580273423), StringDecoder2.GetString(1580273426), StringDecoder2.GetString(1580273467), StringDecoder2.GetString(1580273627), StringDecoder2.GetString(1580273661), StringDecoder2.GetString(1580273542), StringDecoder2.GetString(1580273581),
        StringDecoder2.GetString(1580273224), StringDecoder2.GetString(1580273257), StringDecoder2.GetString(1580273266), StringDecoder2.GetString(1580273515), StringDecoder2.GetString(1580273170), StringDecoder2.GetString(1580273426)
    };

    private static bool[] BuildTokenTable()
    {
        // Indexed by the character itself, so it covers codes 0 to 127. Codes 33 to 126 start as
        // allowed, and codes 0 to 32 and 127 stay false.
        bool[] array = new bool[128];
        for (int i = 33; i < 127; i++)
        {
            array[i] = true;
        }

        // Seventeen individual codes are then excluded from the allowed range.
        array[40] = false;
        array[41] = false;
        array[60] = false;
        array[62] = false;
        array[64] = false;
        array[44] = false;
        array[59] = false;
        array[58] = false;
        array[92] = false;
        array[34] = false;
        array[47] = false;
        array[91] = false;
        array[93] = false;
        array[63] = false;
        array[61] = false;
        array[123] = false;
        array[125] = false;
        return array;
    }

    public static bool IsTokenChar(char ch)
    {
        // Characters above 127 are never token characters.
        if (ch <= '\u007f')
        {
            return tokenChars[ch];
        }

        return false;
    }

    /// <summary>
    /// Returns the length of the token run starting at offset: "abc def" at offset 0 gives 3, and
    /// an offset at or past the end gives 0.
    /// </summary>
    public static int CountTokenChars(string str, int offset)
    {
        if (offset >= str.Length)
        {
            return 0;
        }

        for (int i = offset; i < str.Length; i++)
        {
            if (!IsTokenChar(str[i]))
            {
                return i - offset;
            }
        }

        return str.Length - offset;
    }

    /// <summary>
    /// Counts spaces and tabs from offset, and treats CR LF followed by a space or tab as three
    /// white-space characters. For example "  \r\n\tx" at offset 0 gives 5. A CR LF without
    /// following white space, or with fewer than two characters after the CR, ends the run.
    /// </summary>
    public static int CountWhitespace(string str, int offset)
    {
        if (offset >= str.Length)
        {
            return 0;
        }

        int num = offset;
        while (num < str.Length)
        {
            char c = str[num];
            if (c == ' ' || c == '\t')
            {
                num++;
            }
            else
            {
                if (c == '\r' && num + 2 < str.Length && str[num + 1] == '\n')
                {
                    char c2 = str[num + 2];
                    if (c2 == ' ' || c2 == '\t')
                    {
                        num += 3;
                        continue;
                    }
                }
                return num - offset;
            }
        }

        return str.Length - offset;
    }

    public static string FormatDate(DateTimeOffset dt)
    {
        // Converts to UTC first, so the formatted text does not depend on the value's original
        // offset.
        return dt.ToUniversalTime().ToString(
            StringDecoder2.GetString(1580717644), CultureInfo.InvariantCulture);
    }

    public static bool TryParseDate(string s, out DateTimeOffset result)
    {
        // Input must match one of dateFormats; extra white space is allowed, and text without an
        // offset is taken as UTC. On failure, result holds the default value.
        if (DateTimeOffset.TryParseExact(s, dateFormats, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.AllowWhiteSpaces | DateTimeStyles.AssumeUniversal, out result))
        {
            return true;
        }

        return false;
    }
}
