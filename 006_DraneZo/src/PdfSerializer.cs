using System;
using System.Globalization;
using System.Text;

// <summary>
/// Provides helper funcionality for document content creation.
/// </summary>
sealed internal class PdfSerializer : IContentWriter2
{
    /// <summary>
    /// Number format used for numeric output.
    /// </summary>
    private readonly static NumberFormatInfo nf = CultureInfo.CreateSpecificCulture(StringTable5.Lookup(-844749351)).NumberFormat;

    /// <summary>
    /// Forman of double numbers.
    /// </summary>
    private readonly static string doubleFormat = StringTable5.Lookup(-845040315);

    /// <summary>
    /// Returns string with escaped characters.
    /// </summary>
    /// <param name="str">String for processing.</param>
    public static string EscapeString(string str)
    {
        // Parentheses and backslash delimit or escape PDF literal strings, so each gets a
        // backslash prefix. For example, a(b becomes a\(b. A null string throws.
        StringBuilder result = new StringBuilder();
        for (int i = 0; i < str.Length; i++)
        {
            char c = str[i];
            if (c == '(' || c == ')' || c == '\\')
            {
                result.Append('\\');
                result.Append(c);
            }
            else
                result.Append(c);
        }
        return result.ToString();
    }

    /// <summary>
    /// Appends byte to destination buffer with appropriate escape.
    /// </summary>
    /// <param name="i">Character.</param>
    /// <param name="result"></param>
    public static void WriteEscapedByte(byte i, PdfContentWriter result)
    {
        // Byte-level form of EscapeString with the same three characters.
        if (i == '(' || i == ')' || i == '\\')
        {
            result.Append((byte)'\\');
            result.Append(i);
        }
        else
            result.Append(i);
    }

    /// <summary>
    /// Returns text representation of the date.
    /// </summary>
    /// <param name="dt">Date and time.</param>
    public static string FormatDate(DateTime dt)
    {
        // The offset is in milliseconds from the system time zone at dt. Seconds are dropped by
        // the integer division.
        int offset = (int)TimeZone.CurrentTimeZone.GetUtcOffset(dt).TotalMilliseconds;
        string tz;
        if (offset == 0)
        {
            tz = StringTable5.Lookup(-844883947);
        }
        else
        {
            NumberFormatInfo nf = CultureInfo.CreateSpecificCulture(StringTable5.Lookup(-844749351)).NumberFormat;
            string numberFormat = StringTable5.Lookup(-844737086);
            // Hours and minutes are taken as absolute values, and the sign comes from the branch
            // below. For example, -19,800,000 ms gives 5 hours and 30 minutes with the negative
            // prefix.
            int hours = Math.Abs(offset / (60 * 60 * 1000));
            int minutes = Math.Abs((offset % (60 * 60 * 1000)) / (60 * 1000));
            if (offset > 0)
            {
                tz = StringTable5.Lookup(-844715376) + hours.ToString(numberFormat, nf) + StringTable5.Lookup(-844757569) + minutes.ToString(numberFormat, nf) + StringTable5.Lookup(-844757569);
            }
            else
            {
                tz = StringTable5.Lookup(-844748075) + hours.ToString(numberFormat, nf) + StringTable5.Lookup(-844757569) + minutes.ToString(numberFormat, nf) + StringTable5.Lookup(-844757569);
            }
        }
        return StringTable5.Lookup(-845034035) + dt.ToString(StringTable5.Lookup(-845034029), LocaleDefaults.DateFormat) + tz + StringTable5.Lookup(-844758521);
    }

    /// <summary>
    /// Returns text representation of the double value.
    /// </summary>
    /// <param name="d">Double value.</param>
    public static string FormatNumber(double d)
    {
        return d.ToString(doubleFormat, nf);
    }
}
