/*
 * Appends the fractional-second part of a date: the culture's decimal separator, then the
 * milliseconds cut to the configured digit count and left-padded with zeros, all mapped through
 * the digit map when there is one.
 */
using System;
using System.Text;

internal sealed class FractionalSecondsFormatter : DateFormatBase
{
    private readonly int digits;

    internal FractionalSecondsFormatter(FormatContext2 context, int kind, string pattern, string text, int digitCount)
        : base(context, kind, pattern, text)
    {
        digits = digitCount;
    }

    protected override void AppendFraction(FormatContext context, DateTime date, double value, StringBuilder builder)
    {
        // Truncates instead of rounding: 987 ms gives 9 for one digit and 98 for two, and any
        // other count keeps 987.
        int num = date.Millisecond;
        if (digits == 1)
        {
            num = (int)(num / 100f);
        }
        else if (digits == 2)
        {
            num = (int)(num / 10f);
        }
        builder.Append(FormatInfo.alkr().xop().NumberFormat.NumberDecimalSeparator);
        string text = NumberFormatter.FormatInt(num);
        jzq digitMap = FormatInfo.alla();
        if (digitMap != null)
        {
            // Padding keeps leading zeros. 5 ms with three digits is written as 005; with two
            // digits, 5/10 truncates to 0 and is written as 00.
            if (text.Length < digits)
            {
                char zero = digitMap.ldl('0');
                for (int j = text.Length; j < digits; j++)
                {
                    builder.Append(zero);
                }
            }
            // Padding zeros and digits both go through ldl, so they come out in the same mapped
            // digit set.
            builder.Append(digitMap.ldl(text));
            return;
        }
        for (int k = text.Length; k < digits; k++)
        {
            builder.Append('0');
        }
        builder.Append(text);
    }
}
