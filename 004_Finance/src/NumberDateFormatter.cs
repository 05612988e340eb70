/*
 * Static helpers that turn numbers, dates and booleans into text and back, with every format
 * string taken from StringTable2. Most members use the invariant culture. The Current parsers, the
 * currency and group-separator checks, FormatObject and the culture getters read the current
 * culture instead. Lenient parsers return 0, DateTime.MinValue or false on bad input, while the
 * Strict variants, ParseHex and ParseBool let framework exceptions propagate. The internal
 * routines from FormatNearest onward fit a number's text into a digit budget by choosing decimals,
 * rounding mantissas and trimming zeros.
 */
using System;
using System.Threading;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Text;

internal sealed class NumberDateFormatter
{
    private NumberDateFormatter()
    {
    }

    /// <summary>
    /// Eleven composite format strings used by FormatIntWithPattern. An index outside 0..10 throws
    /// IndexOutOfRangeException.
    /// </summary>
    private static readonly string[] patterns = new string[] { StringTable2.fmp(1901583397), StringTable2.fmp(1901583407), StringTable2.fmp(1901583323), StringTable2.fmp(1901583302), StringTable2.fmp(1901583348), StringTable2.fmp(1901583333), StringTable2.fmp(1901583253), StringTable2.fmp(1901583236), StringTable2.fmp(1901583286), StringTable2.fmp(1901583275), StringTable2.fmp(1901583199) };

    public static string FormatDate(DateTime value)
    {
        return value.ToString(StringTable2.fmp(1901583218), CultureInfo.InvariantCulture);
    }

    public static string FormatTime(DateTime value)
    {
        return value.ToString(StringTable2.fmp(1901583215), CultureInfo.InvariantCulture);
    }

    public static string FormatShortTime(DateTime value)
    {
        // Only the last ':' in the formatted text is deleted. LastIndexOf returns -1 when there is
        // none, and Remove then throws.
        string str = value.ToString(StringTable2.fmp(1901583109), DateTimeFormatInfo.InvariantInfo);
        str = str.Remove(str.LastIndexOf(':'), 1);
        return str;
    }

    public static DateTime ParseDate(string text)
    {
        DateTime time;
        // Unparsable text yields DateTime.MinValue instead of an exception.
        if (!NumberDateFormatter.TryParseDateWithCulture(text, CultureInfo.InvariantCulture, out time))
        {
            time = DateTime.MinValue;
        }
        return time;
    }

    public static string FormatInt(int value)
    {
        return NumberDateFormatter.FormatIntInvariant(value);
    }

    public static int ParseInt(string text)
    {
        // Goes through ParseDouble, so unparsable text gives 0 and fractions are truncated toward
        // zero: "7.9" gives 7 and "-7.9" gives -7.
        return (int)NumberDateFormatter.ParseDouble(text);
    }

    public static string FormatDouble(double value)
    {
        return NumberDateFormatter.FormatDoubleInvariant(value);
    }

    public static string FormatDoubleGeneral(double value)
    {
        return NumberDateFormatter.FormatDoubleShort(value);
    }

    public static double ParseDouble(string text)
    {
        double num;
        // Float style allows surrounding white space, a leading sign, a decimal point and an
        // exponent, but no group separators. Any failure returns 0.0, which cannot be told apart
        // from a parsed zero.
        if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out num))
        {
            return 0.0;
        }
        return num;
    }

    public static bool IsPlainNumber(string text)
    {
        double num;
        // NumberStyles.None accepts digits only: "12" passes, while "-12", "1.5" and " 12" all
        // fail.
        return double.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out num);
    }

    private static bool TryParseDoubleWithCulture(string text, CultureInfo culture, out double result)
    {
        return double.TryParse(text, NumberStyles.Float, culture, out result);
    }

    public static bool TryParseDouble(string text, out double result)
    {
        return NumberDateFormatter.TryParseDoubleWithCulture(text, CultureInfo.InvariantCulture, out result);
    }

    public static bool TryParseDoubleCurrent(string text, out double result)
    {
        return NumberDateFormatter.TryParseDoubleWithCulture(text, CultureInfo.CurrentCulture, out result);
    }

    public static bool TryParseInt(string text, out int result)
    {
        result = 0;
        double num;
        // Parsed as a double then truncated; values beyond the int range are rejected.
        if (double.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out num) && (num >= int.MinValue) && (num <= int.MaxValue))
        {
            result = (int)num;
            return true;
        }
        return false;
    }

    public static bool TryParseFloat(string text, out float result)
    {
        result = 0f;
        double num;
        if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out num))
        {
            // Range check before narrowing: "1e39" parses as a double but exceeds float.MaxValue
            // (about 3.4e38), so the method returns false.
            if ((float.MinValue > num) || (num > float.MaxValue))
            {
                return false;
            }
            result = (float)num;
            return true;
        }
        return false;
    }

    public static bool TryParseCurrency(string text, out double result)
    {
        // Currency style with the current culture accepts that culture's currency symbol, group
        // separators, a sign or parentheses for negatives, and a decimal point.
        return double.TryParse(text, NumberStyles.Currency, CultureInfo.CurrentCulture, out result);
    }

    public static bool ContainsCurrencySymbol(string text)
    {
        // IndexOf(string) without a StringComparison compares with the current culture's rules,
        // and a null text throws.
        return (text.IndexOf(NumberFormatInfo.CurrentInfo.CurrencySymbol) != -1);
    }

    public static bool ContainsGroupSeparator(string text)
    {
        return (text.IndexOf(NumberFormatInfo.CurrentInfo.NumberGroupSeparator) != -1);
    }

    public static string GetGroupSeparator()
    {
        return NumberFormatInfo.CurrentInfo.NumberGroupSeparator;
    }

    public static bool TryParseDate(string text, out DateTime result)
    {
        return NumberDateFormatter.TryParseDateWithCulture(text, CultureInfo.CurrentCulture, out result);
    }

    private static bool TryParseDateWithCulture(string text, CultureInfo culture, out DateTime result)
    {
        // AdjustToUniversal converts a parsed time that carries an offset or zone to UTC.
        return DateTime.TryParse(text, culture, DateTimeStyles.AdjustToUniversal, out result);
    }

    public static double ParseDoubleStrict(string text)
    {
        // Unlike ParseDouble, bad text throws FormatException and null throws
        // ArgumentNullException.
        return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
    }

    public static int ParseIntStrict(string text)
    {
        return int.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
    }

    public static int ParseHex(string text)
    {
        // HexNumber takes hex digits without a 0x prefix: "FF" gives 255, and "FFFFFFFF" gives -1
        // because the bits fill the int.
        return int.Parse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
    }

    public static bool ParseBool(string text)
    {
        // Accepts "true" or "false" in any letter case with surrounding white space. Anything else
        // throws FormatException.
        return bool.Parse(text);
    }

    public static string FormatBool(bool value)
    {
        if (!value)
        {
            return StringTable2.fmp(1901583149);
        }
        return StringTable2.fmp(1901583065);
    }

    public static string FormatIntInvariant(int value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    public static string FormatIntWithPattern(int value, int index)
    {
        // string.Format with no provider formats value under the current culture.
        return string.Format(NumberDateFormatter.patterns[index], value);
    }

    public static string FormatDoubleFixed(double value)
    {
        return value.ToString(StringTable2.fmp(1901583042), CultureInfo.InvariantCulture);
    }

    public static string FormatIntOrEmpty(int value)
    {
        // Zero maps to empty text, and ParseInt turns empty text back into 0.
        if (value != 0)
        {
            return NumberDateFormatter.FormatIntInvariant(value);
        }
        return string.Empty;
    }

    public static string FormatIntSeparated(int value)
    {
        return value.ToString(StringTable2.fmp(1901583087), CultureInfo.InvariantCulture);
    }

    public static string FormatIntPlain(int value)
    {
        return value.ToString(StringTable2.fmp(1901582999), CultureInfo.InvariantCulture);
    }

    public static string FormatIntTrailing(int value)
    {
        return value.ToString(StringTable2.fmp(1901583007), CultureInfo.InvariantCulture);
    }

    public static string FormatIntFixed(int value)
    {
        return value.ToString(StringTable2.fmp(1901582982), CultureInfo.InvariantCulture);
    }

    public static string FormatIntRounded(int value)
    {
        return value.ToString(StringTable2.fmp(1901583025), CultureInfo.InvariantCulture);
    }

    public static string FormatIntPercent(int value)
    {
        return value.ToString(StringTable2.fmp(1901583032), CultureInfo.InvariantCulture);
    }

    public static string FormatIntHidden(int value)
    {
        return value.ToString(StringTable2.fmp(1901583011), CultureInfo.InvariantCulture);
    }

    public static string FormatIntShort(int value)
    {
        return value.ToString(StringTable2.fmp(1901583018), CultureInfo.InvariantCulture);
    }

    public static string FormatDoubleInvariant(double value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    public static string FormatDoubleRounded(double value)
    {
        return value.ToString(StringTable2.fmp(1901582933), CultureInfo.InvariantCulture);
    }

    public static string FormatDoubleSigned(double value)
    {
        return value.ToString(StringTable2.fmp(1901582940), CultureInfo.InvariantCulture);
    }

    public static string FormatDoublePadded(double value)
    {
        return value.ToString(StringTable2.fmp(1901582921), CultureInfo.InvariantCulture);
    }

    public static string FormatDoubleShort(double value)
    {
        return value.ToString(StringTable2.fmp(1901582973), CultureInfo.InvariantCulture);
    }

    public static string FormatDoubleLong(double value)
    {
        return value.ToString(StringTable2.fmp(1901582950), CultureInfo.InvariantCulture);
    }

    public static string FormatFloat(float value)
    {
        // The float is widened to double before formatting, so the format sees its exact binary
        // value, for example 0.1f becomes 0.100000001490116...
        return ((double)value).ToString(StringTable2.fmp(1901582872), CultureInfo.InvariantCulture);
    }

    public static string FormatFloatInvariant(float value)
    {
        return ((double)value).ToString(StringTable2.fmp(1901582950), CultureInfo.InvariantCulture);
    }

    public static string FormatObject(object value, string format, bool keepHashes)
    {
        if (!keepHashes)
        {
            // Unless keepHashes is set, the format is rewritten by a string-table regular
            // expression before use.
            format = Regex.Replace(format, StringTable2.fmp(1901582859), StringTable2.fmp(1901582880));
        }
        // value must implement IFormattable, or the cast throws InvalidCastException. This formats
        // with the current culture, unlike most members here.
        return ((IFormattable)value).ToString(format, CultureInfo.CurrentCulture);
    }

    public static string FormatDoubleMode(double value, bool scientific, bool grouped)
    {
        string str;
        if (scientific)
        {
            str = StringTable2.fmp(1901582892);
        }
        else if (grouped)
        {
            str = StringTable2.fmp(1901582804);
        }
        else
        {
            str = StringTable2.fmp(1901582833);
        }
        // The double is boxed and goes through FormatObject with the regex rewrite applied.
        return NumberDateFormatter.FormatObject(value, str, false);
    }

    public static string FormatDoubleWith(double value, string format)
    {
        return NumberDateFormatter.FormatObject(value, NumberDateFormatter.ToInvariantPattern(format), false);
    }

    private static string ToInvariantPattern(string format)
    {
        // Translates a pattern written with the current culture's literal symbols into the
        // standard placeholders '.', ',', '%' and '‰', which the formatter maps back to culture
        // symbols. For a culture using ',' as decimal and '.' as group separator, "#.##0,00"
        // becomes "#,##0.00".
        NumberFormatInfo currentInfo = NumberFormatInfo.CurrentInfo;
        StringBuilder builder = new StringBuilder();
        int startIndex = 0;
        while (startIndex < format.Length)
        {
            // At each position the checks run in the order decimal, group, percent, per-mille, so
            // the earliest matching symbol wins. A matched symbol is consumed whole, even when it
            // is several characters long.
            if (NumberDateFormatter.MatchesAt(format, startIndex, currentInfo.NumberDecimalSeparator))
            {
                builder.Append('.');
                startIndex = startIndex + currentInfo.NumberDecimalSeparator.Length;
                continue;
            }
            if (NumberDateFormatter.MatchesAt(format, startIndex, currentInfo.NumberGroupSeparator))
            {
                builder.Append(',');
                startIndex = startIndex + currentInfo.NumberGroupSeparator.Length;
                continue;
            }
            if (NumberDateFormatter.MatchesAt(format, startIndex, currentInfo.PercentSymbol))
            {
                builder.Append('%');
                startIndex = startIndex + currentInfo.PercentSymbol.Length;
                continue;
            }
            if (NumberDateFormatter.MatchesAt(format, startIndex, currentInfo.PerMilleSymbol))
            {
                builder.Append('‰');
                startIndex = startIndex + currentInfo.PerMilleSymbol.Length;
                continue;
            }
            builder.Append(format[startIndex]);
            startIndex++;
        }
        return builder.ToString();
    }

    private static bool MatchesAt(string text, int index, string symbol)
    {
        return StringHelper.EqualsRange(text, index, symbol, 0, symbol.Length);
    }

    public static string GetShortDatePattern()
    {
        return Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern;
    }

    public static string GetShortTimePattern()
    {
        return Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortTimePattern;
    }

    public static string GetListSeparator()
    {
        return Thread.CurrentThread.CurrentCulture.TextInfo.ListSeparator;
    }

    public static string GetPattern(int id, int index)
    {
        int num = id;
        // Only ids 14 and 22 have a pattern; index is ignored. Any other id gives null.
        switch (num)
        {
            case 14:
                return StringTable2.fmp(1901582825);

            case 22:
                return StringTable2.fmp(1901582737);
        }
        return null;
    }

    internal static string FormatNearest(double value)
    {
        // Builds two candidates, one in exponent form with a 10-digit budget and one in fixed form
        // with an 11-digit budget. Each is parsed back, and the one whose magnitude is closer to
        // value's magnitude is kept. A tie goes to the fixed form.
        string str2 = NumberDateFormatter.FormatSignificantDigits(value, 10);
        string str3 = NumberDateFormatter.FormatFixedDigits(value, 11);
        double num = double.Parse(str2, NumberFormatInfo.InvariantInfo);
        double num2 = double.Parse(str3, NumberFormatInfo.InvariantInfo);
        if (Math.Abs((double)(Math.Abs(num) - Math.Abs(value))) < Math.Abs((double)(Math.Abs(num2) - Math.Abs(value))))
        {
            return str2;
        }
        return str3;
    }

    internal static string FormatFixedDigits(double value, int digits)
    {
        string str = ((long)value).ToString(NumberFormatInfo.InvariantInfo);
        string str2 = null;
        int num = 0;
        // For a value between -1 and 0 the integer text is "0", so an extra string-table prefix is
        // added before the length is measured.
        if (((long)value == 0L) && (value < 0.0))
        {
            str = StringTable2.fmp(1901582745) + str;
        }
        // The decimal count is digits-1 minus the integer text length. With digits 11 and value
        // 3.5 it is 10 - 1 = 9. It stays 0 once the integer text has 10 or more characters.
        if (str.Length < (digits - 1))
        {
            num = (digits - 1) - str.Length;
        }
        str2 = value.ToString(StringTable2.fmp(1901582721) + num, NumberFormatInfo.InvariantInfo);
        int length = str2.Length;
        int num5 = str2.Length - 1;
        // Runs only when decimals were requested. Trailing '0' characters are cut, and a '.' or
        // ',' reached that way goes too: text ending "2.500" becomes "2.5", and "3.000" becomes
        // "3".
        while (((num5 >= 0) && (num > 0)))
        {
            char ch = str2[num5];
            if (ch == '0')
            {
                length = num5;
                num5--;
                continue;
            }
            if (((ch == '.') || (ch == ',')))
            {
                length = num5;
            }
            else
            {
                return str2.Substring(0, length);
            }
            break;
        }
        return str2.Substring(0, length);
    }

    internal static string FormatSignificantDigits(double value, int digits)
    {
        if (digits < 7)
        {
            // Below 7 digits the value is truncated to int and formatted with the current culture,
            // with no exponent.
            return ((int)value).ToString();
        }
        string str = StringTable2.fmp(1901582729);
        // Inserts digits-6 '#' characters between two string-table pieces, for example 4 for
        // digits 10.
        for (int i = 0; i < (digits - 6); i++)
        {
            str = str + '#';
        }
        str = str + StringTable2.fmp(1901582768);
        string format = value.ToString(str, NumberFormatInfo.InvariantInfo);
        // Zero returns a fixed string-table value, even though the formatted text was already
        // built.
        if (value == 0.0)
        {
            return StringTable2.fmp(1901582781);
        }
        int index = format.IndexOf('E');
        int length = index;
        // Walks back from the 'E', dropping trailing zeros of the mantissa and a separator left at
        // its end. A mantissa of 1.2300 becomes 1.23 and 5.000 becomes 5, and the exponent text is
        // reattached unchanged.
        for (int j = index - 1; j >= 0; j--)
        {
            char ch = format[j];
            if (ch == '0')
            {
                length = j;
            }
            else if (ch == '.' || ch == ',')
            {
                length = j;
                break;
            }
            else break;
        }
        return format.Substring(0, length) + format.Substring(index);
    }

    internal static string FormatRounded(int digits, string text, int width, char padChar)
    {
        double num;
        string str;
        string str2;
        int num2;
        double num4;
        // For budgets below 5, a magnitude under 1 gives one fixed string when digits is at least
        // 1. A magnitude of 1 or more gives digits copies of a string-table piece, or another
        // fixed string when digits is 0 or less.
        if (digits < 5)
        {
            num4 = double.Parse(text, NumberFormatInfo.InvariantInfo);
            if (Math.Abs(num4) < 1)
            {
                if (digits >= 2)
                {
                    if (double.Parse(text, NumberFormatInfo.InvariantInfo) > 0.0)
                    {
                        return StringTable2.fmp(1901582280);
                    }
                    return StringTable2.fmp(1901582280);
                }
                if (digits == 1)
                {
                    return StringTable2.fmp(1901582280);
                }
            }
            else
            {
                if (digits >= 1)
                {
                    text = string.Empty;
                    for (int j = 0; j < digits; j++)
                    {
                        text = text + StringTable2.fmp(1901582761);
                    }
                    return text;
                }
                return StringTable2.fmp(1901583366);
            }
        }
        // Text that already fits the budget is returned unchanged.
        if (text.Length <= digits)
        {
            return text;
        }
        int index = text.ToLower().IndexOf('e');
        int num6 = text.Length - index;
        // Text is split at the first 'e' or 'E', and the mantissa is rounded to digits-1 minus the
        // exponent part's length. For example, "1.23456789E+05" with digits 10 has a 4-character
        // exponent part, so 1.23456789 rounds to 5 decimals, giving 1.23457, and "E+05" is kept.
        num = Math.Round(double.Parse(text.Substring(0, index), NumberFormatInfo.InvariantInfo), (digits - 1) - num6);
        // Rounding can carry into a new digit: "9.9999999E+05" with digits 10 rounds to 10. The
        // mantissa is then replaced by a fixed string chosen by sign, and the exponent parsed from
        // "+05" becomes 6.
        if (Math.Abs(num) >= 10)
        {
            str = (num > 0.0) ? StringTable2.fmp(1901583466) : StringTable2.fmp(1901582673);
            num2 = int.Parse(text.Substring(index + 1), NumberFormatInfo.InvariantInfo);
            num2++;
            str2 = StringTable2.fmp(1901582680) + num2.ToString(StringTable2.fmp(1901582656), NumberFormatInfo.InvariantInfo);
        }
        else
        {
            str = num.ToString(StringTable2.fmp(1901582667), NumberFormatInfo.InvariantInfo);
            str2 = text.Substring(index);
        }
        return str + str2;
    }

    public static string FormatDecimals(string text, int digits)
    {
        double num = double.Parse(text, NumberFormatInfo.InvariantInfo);
        int index = text.IndexOf('.');
        // When the decimal point sits at digits-1, only the integer part is kept, and it is
        // truncated rather than rounded: "123.9" with digits 4 gives "123".
        if (index == digits - 1)
        {
            return text.Substring(0, index);
        }
        // An integer part that already reaches the budget gives an empty string.
        if (index >= digits)
        {
            return string.Empty;
        }
        // The rest of the budget goes to decimals after one character for the point: "1.23456"
        // with digits 4 asks the format for 2 decimals.
        int num3 = (digits - index) - 1;
        string format = StringTable2.fmp(1901582713) + num3;
        return num.ToString(format, NumberFormatInfo.InvariantInfo);
    }

    public static string TrimDecimals(int digits, string text, int width, char padChar)
    {
        // Text within the budget is returned as it is.
        if (text.Length <= digits)
        {
            return text;
        }
        string str = NumberDateFormatter.FormatDecimals(text, digits);
        if (str.IndexOf('.') > 0)
        {
            // Trailing zeros and then a bare '.' are removed, so a result such as "12.50" becomes
            // "12.5" and "3.00" becomes "3".
            str = str.TrimEnd(new char[] { '0' }).TrimEnd(new char[] { '.' });
        }
        if (str.Length == 0)
        {
            for (int i = 0; i < digits; i++)
            {
                text = text + '#';
            }
            return str;
        }
        return str;
    }

    public static int CompareArrays(object[] first, object[] second)
    {
        return -1;
    }
}
