/*
 * Converts between text and dates, integers, doubles, floats and booleans, mostly with the
 * invariant culture so output does not vary with the machine's locale. The parse helpers differ in
 * how they fail. Those built on int.Parse, long.Parse, bool.Parse or DateTime.ParseExact throw on
 * bad text, while the others return NaN, int.MinValue, DateTime.MinValue or false. A few members
 * use the current culture instead, including pattern-based double formatting, which first rewrites
 * locale-specific separators into invariant custom-format symbols.
 */
#nullable disable
using System;
using System.Globalization;
using System.Text;

internal static class ValueConverter6
{
    public static string FormatInvariantDateOne(DateTime value)
    {
        return 
            value.ToString(StringDecoder2.GetString(1580465798), CultureInfo.InvariantCulture);
    }
    public static string FormatInvariantDateTwo(DateTime value)
    {
        return 
            value.ToString(StringDecoder2.GetString(1580465835), CultureInfo.InvariantCulture);
    }
    public static string FormatInvariantDateThree(DateTime value)
    {
        return 
            value.ToString(StringDecoder2.GetString(1580464461), CultureInfo.InvariantCulture);
    }
    public static DateTime ParseInvariantDate(string text)
    {
        return 
            ParseDate(text, CultureInfo.InvariantCulture);
    }
    /// <summary>
    /// The pattern's output must contain a colon. Only the last colon is removed, and with none
    /// LastIndexOf returns -1, so Remove throws ArgumentOutOfRangeException.
    /// </summary>
    public static string FormatTimeWithoutColon(DateTime value)
    {
        string text = value.ToString(StringDecoder2.GetString(1580464475), DateTimeFormatInfo.InvariantInfo);
        return 
            text.Remove(text.LastIndexOf(':'), 1);
    }
    /// <summary>
    /// Unlike the Try-style helpers, DateTime.ParseExact throws FormatException when the text does
    /// not match the pattern exactly.
    /// </summary>
    public static DateTime ParseExactDate(string text)
    {
        return 
            DateTime.ParseExact(text, StringDecoder2.GetString(1580464475), DateTimeFormatInfo.InvariantInfo);
    }
    public static string FormatIntegerText(int value)
    {
        return 
            ToInvariantText(value);
    }
    /// <summary>
    /// Unparsable text becomes 0.0 before DataHelpers.TruncateToInt is applied, so no failure
    /// reaches the caller.
    /// </summary>
    public static int ParseIntegerRounded(string text)
    {
        return 
            DataHelpers.TruncateToInt(ParseDoubleOrZero(text));
    }
    /// <summary>
    /// NaN from a failed parse becomes 0.0, so "abc" and "0" both give 0.0. Text that parses to NaN
    /// also gives 0.0, because the test is on the value.
    /// </summary>
    public static double ParseDoubleOrZero(string text)
    {
        double num = TryParseInvariantFloat(text);
        if (double.IsNaN(num))
        {
            return 0.0;
        }
        return num;
    }
    /// <summary>
    /// NumberStyles.Float allows surrounding whitespace, a leading sign, a decimal point and an
    /// exponent but no group separators, so "1e3" gives 1000 and "1,000" gives NaN.
    /// </summary>
    public static double TryParseInvariantFloat(string text)
    {
        double result;
        if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
        {
            return result;
        }
        return double.NaN;
    }
    /// <summary>
    /// Same rules as TryParseInvariantFloat, but the current culture's decimal separator and sign
    /// symbols apply.
    /// </summary>
    public static double TryParseCurrentFloat(string text)
    {
        double result;
        if (double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out result))
        {
            return result;
        }
        return double.NaN;
    }
    /// <summary>
    /// NumberStyles.None accepts digits only, so "12" is true while " 12", "-1" and "1.5" are
    /// false; the parsed value is discarded.
    /// </summary>
    public static bool TryParseNumberNoStyle(string text)
    {
        double result;
        return double.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out result);
    }
    /// <summary>
    /// Parses as a double with NumberStyles.Integer, which allows whitespace and a leading sign but
    /// no decimal point, so "12.5" fails. Values beyond int range still parse and are handed to
    /// DataHelpers.TruncateToInt. int.MinValue marks failure.
    /// </summary>
    public static int ParseIntegerOrMin(string text)
    {
        double result;
        if (double.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
        {
            return DataHelpers.TruncateToInt(result);
        }
        return int.MinValue;
    }
    /// <summary>
    /// When the text begins with either prefix, its first two characters are dropped, and a
    /// prefixed text shorter than three characters is rejected, so a bare prefix fails.
    /// NumberStyles.HexNumber takes no sign, and eight digits with the high bit set give a negative
    /// value: "1A" gives 26, "FFFFFFFF" gives -1.
    /// </summary>
    public static bool TryParseHexPrefixed(string text, out int value)
    {
        value = 0;
        if (text.StartsWith(StringDecoder2.GetString(1580464499)) || text.StartsWith(StringDecoder2.GetString(1580464394)))
        {
            if (text.Length < 3)
            {
                return false;
            }
            text = text.Substring(2);
        }
        int parsed;
        if (int.TryParse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out parsed))
        {
            value = parsed;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Drops one character from the end until ParseIntegerOrMin succeeds: for "42px" it tries
    /// "42px", then "42p", then "42", and returns 42. Empty text, or text where every shortened
    /// form fails, returns int.MinValue.
    /// </summary>
    public static int ParseLeadingInteger(string text)
    {
        int result = int.MinValue;
        for (; text.Length > 0; text = text.Substring(0, text.Length - 1))
        {
            result = ParseIntegerOrMin(text);
            if (result != int.MinValue)
            {
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// NumberStyles.Currency also allows the current culture's currency symbol, group separators
    /// and parentheses for negatives; failure gives NaN.
    /// </summary>
    public static double ParseCurrencyFloat(string text)
    {
        double result;
        if (double.TryParse(text, NumberStyles.Currency, CultureInfo.CurrentCulture, out result))
        {
            return result;
        }
        return double.NaN;
    }
    public static DateTime ParseCurrentCultureDate(string text)
    {
        return 
            ParseDate(text, CultureInfo.CurrentCulture);
    }
    /// <summary>
    /// DateTimeStyles.AdjustToUniversal converts a time that carries zone or offset information to
    /// UTC, and leaves text without such information as parsed. Unparsable text yields
    /// DateTime.MinValue, which callers must treat as failure.
    /// </summary>
    private static DateTime ParseDate(string text, CultureInfo culture)
    {
        DateTime result;
        if (DateTime.TryParse(text, culture, DateTimeStyles.AdjustToUniversal, out result))
        {
            return result;
        }
        return DateTime.MinValue;
    }
    /// <summary>
    /// ParseInt, ParseLong and ParseHexInt throw FormatException or OverflowException on bad or
    /// out-of-range text instead of returning a sentinel.
    /// </summary>
    public static int ParseInt(string text)
    {
        return 
            int.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
    }
    public static long ParseLong(string text)
    {
        return 
            long.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
    }
    public static int ParseHexInt(string text)
    {
        return 
            int.Parse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
    }
    /// <summary>
    /// Returns int.MinValue when the text is not valid hexadecimal; unlike TryParseHexPrefixed, no
    /// prefix is stripped.
    /// </summary>
    public static int TryParseHexInt(string text)
    {
        int result;
        if (int.TryParse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out result))
        {
            return result;
        }
        return int.MinValue;
    }
    /// <summary>
    /// bool.Parse ignores case and surrounding whitespace but throws FormatException for anything
    /// other than true or false.
    /// </summary>
    public static bool ParseBool(string text)
    {
        return 
            bool.Parse(text);
    }
    public static string FormatBoolText(bool value)
    {
        return 
            value ? StringDecoder2.GetString(1580669102) : StringDecoder2.GetString(1580717535);
    }
    public static string ToInvariantText(int value)
    {
        return 
            value.ToString(CultureInfo.InvariantCulture);
    }
    public static string ToInvariantText(long value)
    {
        return 
            value.ToString(CultureInfo.InvariantCulture);
    }
    public static string FormatIntegerOne(int value)
    {
        return 
            value.ToString(StringDecoder2.GetString(1580464413), CultureInfo.InvariantCulture);
    }
    public static string FormatIntegerTwo(int value)
    {
        return 
            value.ToString(StringDecoder2.GetString(1580464404), CultureInfo.InvariantCulture);
    }
    public static string FormatIntegerThree(int value)
    {
        return 
            value.ToString(StringDecoder2.GetString(1580464431), CultureInfo.InvariantCulture);
    }
    public static string FormatIntegerFour(int value)
    {
        return 
            value.ToString(StringDecoder2.GetString(1580464422), CultureInfo.InvariantCulture);
    }
    /// <summary>
    /// Zero gives an empty string and any other value its invariant digits: 0 gives "", -5 gives
    /// "-5".
    /// </summary>
    public static string FormatIntegerOrEmpty(int value)
    {
        if (value == 0)
        {
            return 
            string.Empty;
        }
        return 
            ToInvariantText(value);
    }
    public static string FormatIntegerFive(int value)
    {
        return 
            value.ToString(StringDecoder2.GetString(1580565930), CultureInfo.InvariantCulture);
    }
    public static string FormatIntegerSix(int value)
    {
        return 
            value.ToString(StringDecoder2.GetString(1580719855), CultureInfo.InvariantCulture);
    }
    public static string FormatIntegerSeven(int value)
    {
        return 
            value.ToString(StringDecoder2.GetString(1580466581), CultureInfo.InvariantCulture);
    }
    public static string FormatIntegerEight(int value)
    {
        return 
            value.ToString(StringDecoder2.GetString(1580695955), CultureInfo.InvariantCulture);
    }
    public static string FormatIntegerNine(int value)
    {
        return 
            value.ToString(StringDecoder2.GetString(1580669079), CultureInfo.InvariantCulture);
    }
    public static string FormatIntegerTen(int value)
    {
        return 
            value.ToString(StringDecoder2.GetString(1580464440), CultureInfo.InvariantCulture);
    }
    public static string FormatIntegerEleven(int value)
    {
        return 
            value.ToString(StringDecoder2.GetString(1580464435), CultureInfo.InvariantCulture);
    }
    public static string ToInvariantDoubleText(double value)
    {
        return 
            value.ToString(CultureInfo.InvariantCulture);
    }
    public static string FormatDoubleOne(double value)
    {
        return 
            value.ToString(StringDecoder2.GetString(1580464586), CultureInfo.InvariantCulture);
    }
    public static string FormatDoubleTwo(double value)
    {
        return 
            value.ToString(StringDecoder2.GetString(1580697731), CultureInfo.InvariantCulture);
    }
    public static string FormatDoubleThree(double value)
    {
        return 
            value.ToString(StringDecoder2.GetString(1580464598), CultureInfo.InvariantCulture);
    }
    /// <summary>
    /// Widening to double keeps the float's binary error, so 0.1f becomes 0.10000000149011612, and
    /// a pattern with enough digits shows it.
    /// </summary>
    public static string FormatFloatOne(float value)
    {
        return ((double)value).ToString(StringDecoder2.GetString(1580464608), CultureInfo.InvariantCulture);
    }
    public static string FormatFloatTwo(float value)
    {
        // Infinity is clamped to float.MaxValue or float.MinValue, keeping its sign, before
        // widening so the output is a finite number.
        if (float.IsInfinity(value))
        {
            value = float.IsNegativeInfinity(value) ? float.MinValue : float.MaxValue;
        }
        return ((double)value).ToString(StringDecoder2.GetString(1580464598), CultureInfo.InvariantCulture);
    }
    /// <summary>
    /// Clamps infinity as FormatFloatTwo does, then formats with a different pattern.
    /// </summary>
    public static string FormatFloatThree(float value)
    {
        if (float.IsInfinity(value))
        {
            value = float.IsNegativeInfinity(value) ? float.MinValue : float.MaxValue;
        }
        return ((double)value).ToString(StringDecoder2.GetString(1580699149), CultureInfo.InvariantCulture);
    }
    /// <summary>
    /// The first flag takes precedence over the second, and the third pattern is used only when
    /// both are false. Unlike most members here, this formats with the current culture.
    /// </summary>
    public static string FormatDoubleWithFlags(double value, bool first, bool second)
    {
        string format;
        if (first)
        {
            format = StringDecoder2.GetString(1580665465);
        }
        else if (second)
        {
            format = StringDecoder2.GetString(1580464627);
        }
        else
        {
            format = StringDecoder2.GetString(1580464543);
        }
        return value.ToString(format, CultureInfo.CurrentCulture);
    }
    /// <summary>
    /// The pattern is first rewritten to invariant symbols. Then, unless keep is set, one token is
    /// swapped for another when the pattern contains the first but not the second. Formatting with
    /// the current culture maps the invariant symbols back to local ones in the output.
    /// </summary>
    public static string FormatDoubleWithPattern(double value, string pattern, bool keep)
    {
        string format = NormalizeNumberPattern(pattern);
        if (format.IndexOf(StringDecoder2.GetString(1580711229)) >= 0 && format.IndexOf(StringDecoder2.GetString(1580464559)) < 0 && !keep)
        {
            format = format.Replace(StringDecoder2.GetString(1580711229), StringDecoder2.GetString(1580464559));
        }
        return value.ToString(format, CultureInfo.CurrentCulture);
    }
    /// <summary>
    /// Scans left to right, testing the decimal separator, group separator, percent and per-mille
    /// symbols at each position in that order, so the first match wins. For a culture with ',' as
    /// decimal and '.' as group separator, "#.##0,00" becomes "#,##0.00".
    /// </summary>
    private static string NormalizeNumberPattern(string pattern)
    {
        NumberFormatInfo currentInfo = NumberFormatInfo.CurrentInfo;
        StringBuilder stringBuilder = new StringBuilder();
        int num = 0;
        while (num < pattern.Length)
        {
            if (MatchesAt(pattern, num, currentInfo.NumberDecimalSeparator))
            {
                stringBuilder.Append('.');
                num += currentInfo.NumberDecimalSeparator.Length;
            }
            else if (MatchesAt(pattern, num, currentInfo.NumberGroupSeparator))
            {
                stringBuilder.Append(',');
                num += currentInfo.NumberGroupSeparator.Length;
            }
            else if (MatchesAt(pattern, num, currentInfo.PercentSymbol))
            {
                stringBuilder.Append('%');
                num += currentInfo.PercentSymbol.Length;
            }
            else if (MatchesAt(pattern, num, currentInfo.PerMilleSymbol))
            {
                stringBuilder.Append('‰');
                num += currentInfo.PerMilleSymbol.Length;
            }
            else
            {
                stringBuilder.Append(pattern[num]);
                num++;
            }
        }
        return stringBuilder.ToString();
    }
    private static bool MatchesAt(string text, int offset, string part)
    {
        return StringCompare.RegionMatches(text, offset, part, 0, part.Length);
    }
    public static string GetShortDatePattern()
    {
        return 
            DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
    }
    /// <summary>
    /// Starts from the current culture's short time pattern and replaces every occurrence of one
    /// substring with another.
    /// </summary>
    public static string GetShortTimePattern()
    {
        return 
        DateTimeFormatInfo.CurrentInfo.ShortTimePattern.Replace(StringDecoder2.GetString(1580630827), StringDecoder2.GetString(1580464545));
    }
    /// <summary>
    /// Only the first character of a multi-character separator is returned, and when
    /// DataHelpers.HasText rejects the separator the result falls back to '.'.
    /// </summary>
    public static char GetDecimalSeparatorChar()
    {
        string separator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
        if (!DataHelpers.HasText(separator))
        {
            return '.';
        }
        return 
            separator[0];
    }
    /// <summary>
    /// Same first-character rule, falling back to ',' when DataHelpers.HasText rejects the
    /// separator.
    /// </summary>
    public static char GetGroupSeparatorChar()
    {
        string separator = NumberFormatInfo.CurrentInfo.NumberGroupSeparator;
        if (!DataHelpers.HasText(separator))
        {
            return ',';
        }
        return 
            separator[0];
    }
    public static string GetCurrencySymbol()
    {
        return 
            NumberFormatInfo.CurrentInfo.CurrencySymbol;
    }
}
