/*
 * Turns filter text such as "<=10" or "50%" into an operator token and an operand, and compares
 * two numbers under such a token. ParseOperator returns a two-element array [token, operand], and
 * Compare takes that token as op. The tokens come from StringTable2, and Compare returns false for
 * null or for any token it does not test.
 */
using System;

internal sealed class FilterCompare
{
    internal static bool Compare(double left, double right, string op)
    {
        if (op == null)
        {
            return false;
        }
        if (op == StringTable2.fmp(1901557014))
        {
            // Values judged equal by AlmostEqual, or within 1e-16 of each other, count as equal.
            return NumberMath.AlmostEqual(left, right) || Math.Abs(left - right) <= 1e-16;
        }
        if (op == StringTable2.fmp(1901557022))
        {
            // Nearly equal values are never strictly ordered, so a value that is AlmostEqual to
            // right gives false here even if it is slightly smaller.
            if (NumberMath.AlmostEqual(left, right))
            {
                return false;
            }
            return left < right;
        }
        if (op == StringTable2.fmp(1901556998))
        {
            if (NumberMath.AlmostEqual(left, right))
            {
                return false;
            }
            return left > right;
        }
        // The inclusive forms use only the 1e-16 margin and not AlmostEqual.
        if (op == StringTable2.fmp(1901557006))
        {
            return left < right || Math.Abs(left - right) <= 1e-16;
        }
        if (op == StringTable2.fmp(1901557049))
        {
            return left > right || Math.Abs(left - right) <= 1e-16;
        }
        // This token negates equality: it is true only when the values are neither AlmostEqual nor
        // within 1e-16.
        if (op == StringTable2.fmp(1901557024))
        {
            if (NumberMath.AlmostEqual(left, right))
            {
                return false;
            }
            return Math.Abs(left - right) > 1e-16;
        }
        return false;
    }

    /// <summary>
    /// Returns [token, operand]. Without a recognised prefix the token is the equality one and the
    /// whole text is the operand, so "abc" gives equality with "abc".
    /// </summary>
    internal static object[] ParseOperator(string text)
    {
        object[] result = new object[2];
        result[0] = StringTable2.fmp(1901557014);
        result[1] = text;
        if (text == null || text.Length < 1)
        {
            return result;
        }
        switch (text[0])
        {
            case '<':
                // The two-character prefixes are tested before the bare '<', so "<>5" and "<=5"
                // drop two characters while "<5" drops one.
                if (text.Length > 1 && text[1] == '>')
                {
                    result[0] = StringTable2.fmp(1901557024);
                    result[1] = text.Substring(2);
                }
                else if (text.Length > 1 && text[1] == '=')
                {
                    result[0] = StringTable2.fmp(1901557006);
                    result[1] = text.Substring(2);
                }
                else
                {
                    result[0] = StringTable2.fmp(1901557022);
                    result[1] = text.Substring(1);
                }
                break;
            case '>':
                if (text.Length > 1 && text[1] == '=')
                {
                    result[0] = StringTable2.fmp(1901557049);
                    result[1] = text.Substring(2);
                }
                else
                {
                    result[0] = StringTable2.fmp(1901556998);
                    result[1] = text.Substring(1);
                }
                break;
            case '=':
                result[0] = StringTable2.fmp(1901557014);
                result[1] = text.Substring(1);
                break;
            default:
                result[0] = StringTable2.fmp(1901557014);
                result[1] = text;
                break;
        }
        if (result[1] != null)
        {
            string value = (string)result[1];
            // An operator with nothing after it, such as ">", leaves a null operand.
            if (value == string.Empty)
            {
                result[1] = null;
                return result;
            }
            bool percent = false;
            // A trailing percent sign scales the number, so "<50%" gives the operand 0.5.
            if (value[value.Length - 1] == '%')
            {
                percent = true;
                value = value.Substring(0, value.Length - 1);
            }
            object number = NumericText.ParseValue(value);
            if (number != null)
            {
                if (percent)
                {
                    number = ValueConverter.ToNumber(number, false);
                    if (number is FormulaErrorCode)
                    {
                        // If the number cannot be converted, the operand stays as the text,
                        // including its percent sign.
                        return result;
                    }
                    result[1] = (double)number / 100d;
                }
                else
                {
                    result[1] = number;
                }
            }
            else if (NumericText.ContainsMatch(value))
            {
                try
                {
                    result[1] = DateTime.Parse(value);
                }
                catch
                {
                }
            }
        }
        return result;
    }
}
