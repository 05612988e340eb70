/*
 * Turns a numeric string into display text. The value is parsed with the invariant culture and
 * formatted with a pattern built around a. The base class then groups it using b, and the affix d
 * goes before or after the number as e selects. A negative number is marked according to style c.
 */
using System;
using System.Globalization;
using System.Text;

internal sealed class NumberFormatter : GroupingFormatter
{
    internal string FormatNumber(int a, int b, int c, string d, bool e, string f)
    {
        if (f == null || f.Length == 0)
        {
            return string.Empty;
        }
        // Commas become dots, so "1,5" parses as 1.5.
        f = f.Replace(',', '.');
        double num = Convert.ToDouble(f, CultureInfo.InvariantCulture.NumberFormat);
        bool flag = 0.0 > num;
        string format = StringTable5.Lookup(-844185202) + a.ToString() + StringTable5.Lookup(-844751289);
        string text = string.Format(CultureInfo.InvariantCulture.NumberFormat, format, new object[] { num });
        StringBuilder stringBuilder;
        if (flag)
        {
            // The first character of negative text, the sign, is dropped. The capacity adds room
            // for the affix, two parentheses and one separator per three digits.
            stringBuilder = new StringBuilder(text, 1, text.Length - 1, text.Length + d.Length + 2 + (text.Length - a) / 3);
        }
        else
        {
            stringBuilder = new StringBuilder(text);
        }
        this.FormatNumber(stringBuilder, b);
        if (d != string.Empty)
        {
            this.AppendOrPrepend(stringBuilder, d, e);
        }
        if (flag)
        {
            // Style 0 puts a minus sign in front and styles 2 and 3 wrap the text in parentheses.
            // Any other style leaves a negative number with no mark.
            switch (c)
            {
            case 0:
                this.InsertMinusSign(stringBuilder);
                break;
            case 2:
                this.WrapInParentheses(stringBuilder);
                break;
            case 3:
                this.WrapInParenthesesAlt(stringBuilder);
                break;
            }
        }
        return stringBuilder.ToString();
    }

    private void InsertMinusSign(StringBuilder a)
    {
        a.Insert(0, '-');
    }

    private void WrapInParentheses(StringBuilder a)
    {
        a.Insert(0, '(');
        a.Append(')');
    }

    private void WrapInParenthesesAlt(StringBuilder a)
    {
        a.Insert(0, '(');
        a.Append(')');
    }
}
