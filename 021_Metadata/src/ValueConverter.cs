/*
 * Static helpers that turn raw metadata values into .NET types: exact date parsing against a
 * prepared list of patterns, big-endian bytes to integers, and bytes to a hex string. The list of
 * date patterns is built once, on first use of the class, so it reflects the current culture at
 * that moment.
 */
using System;
using System.Globalization;
using System.Text;

internal static class ValueConverter
{
    private static readonly string[] _dateFormats = GetDateFormats();

    /// <summary>
    /// Returns null when no pattern matches exactly. A null input also fails to parse and so
    /// returns null.
    /// </summary>
    public static DateTime? ParseDate(string s)
    {
        return DateTime.TryParseExact(s, _dateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dt)
            ? new DateTime?(dt) : null;
    }

    /// <summary>
    /// Reads the bytes as big-endian. The first byte gets the highest shift. For example, {0x01,
    /// 0x02} starts at shift 8, giving 0x0100 | 0x02 = 258. A null or empty array returns 0.
    /// </summary>
    public static long BytesToLong(byte[] b)
    {
        if (b == null)
            return 0;

        long result = 0;
        int shift = 8 * (b.Length - 1);
        for (int i = 0; i < b.Length; ++i)
        {
            result |= (long)b[i] << shift;
            shift -= 8;
        }

        return result;
    }

    /// <summary>
    /// Works like BytesToLong, but the result is unsigned, so a top bit of 1 gives a large positive
    /// value.
    /// </summary>
    public static ulong BytesToULong(byte[] b)
    {
        ulong result = 0;
        int shift = 8 * (b.Length - 1);
        for (int i = 0; i < b.Length; ++i)
        {
            result |= (ulong)b[i] << shift;
            shift -= 8;
        }

        return result;
    }

    /// <summary>
    /// Formats each byte in turn and joins the results in array order. An empty array gives an
    /// empty string.
    /// </summary>
    public static string BytesToHexString(byte[] data)
    {
        StringBuilder hex = new StringBuilder();
        foreach (byte b in data)
        {
            hex.Append(b.ToString(StringTable.GetTagName(-510363601)));
        }

        return hex.ToString();
    }

    /// <summary>
    /// Patterns from the named culture come before those of the current culture. Duplicate patterns
    /// do not change the result of TryParseExact.
    /// </summary>
    private static string[] GetDateFormats()
    {
        CultureInfo culture = new CultureInfo(StringTable.GetTagName(-510273838));
        System.Collections.Generic.List<string> allFormats = new System.Collections.Generic.List<string>();
        allFormats.AddRange(culture.DateTimeFormat.GetAllDateTimePatterns());
        allFormats.AddRange(CultureInfo.CurrentCulture.DateTimeFormat.GetAllDateTimePatterns());

        return allFormats.ToArray();
    }
}
