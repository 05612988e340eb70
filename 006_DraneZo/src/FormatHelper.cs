/*
 * Converts a decimal fraction given as text into percentage text. Commas become dots and the text
 * is parsed with invariant culture, multiplied by 100 and rounded to a places. It is then handed
 * to the base class's FormatNumber and AppendOrPrefix steps, with b and c.
 */
using System;
using System.Globalization;
using System.Text;
internal sealed class FormatHelper : NumberFormatterBase2
{
    internal string FormatPercent(int a, int b, bool c, string d)
    {
        // Null or empty input yields an empty string rather than a parse error.
        if (d == null || d.Length == 0)
            return string.Empty;
        // Accepts either separator, so "0,125" and "0.125" both parse to 0.125, which becomes 12.5
        // for a = 1.
        d = d.Replace(',', '.');
        double df = Convert.ToDouble(d, CultureInfo.InvariantCulture.NumberFormat);
        df *= 100;

        string format = StringDecoder2.GetString(1581207074) + a.ToString() + StringDecoder2.GetString(1580711058);
        var sb = new StringBuilder(
                          string.Format(CultureInfo.InvariantCulture.NumberFormat,
                                        format,
                                        Math.Round(df, a))
                                     );

        FormatNumber(sb, b);
        AppendOrPrefix(sb, StringDecoder2.GetString(1580711229), c);
        return sb.ToString();
    }
}
