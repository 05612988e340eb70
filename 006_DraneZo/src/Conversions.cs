/*
 * Converts between strings and numbers, dates and booleans. Most methods use the invariant
 * culture; those named for the current culture or currency read the thread's current culture at
 * call time. Most parsers return a marker on bad input instead of throwing: NaN, 0, int.MinValue,
 * DateTime.MinValue or false. ParseExactDate, ParseInt, ParseLong, ParseHexInt and ParseBool let
 * the library's exceptions through. Format patterns and several result strings come from
 * StringTable5.Lookup. Some formatters swap one specific rendered result for a replacement string.
 */
using System;
using System.Globalization;
using System.Text;
internal static class Conversions
{
    public static string FormatDate(DateTime dt)
    {
        return dt.ToString(StringTable5.Lookup(-845000150), CultureInfo.InvariantCulture);
    }
    public static string FormatDateTime(DateTime dt)
    {
        return dt.ToString(StringTable5.Lookup(-844999985), CultureInfo.InvariantCulture);
    }
    public static string FormatTime(DateTime dt)
    {
        return dt.ToString(StringTable5.Lookup(-844999963), CultureInfo.InvariantCulture);
    }
    public static DateTime ParseInvariantDate(string csStr)
    {
        return ParseDate(csStr, CultureInfo.InvariantCulture);
    }
    public static string FormatOffsetWithoutColon(DateTime dt)
    {
        string text = dt.ToString(StringTable5.Lookup(-844999937), DateTimeFormatInfo.InvariantInfo);
        // The pattern's output must contain a colon, or LastIndexOf gives -1 and Remove throws.
        // Only the last colon is removed, so earlier ones stay.
        return text.Remove(text.LastIndexOf(':'), 1);
    }
    public static DateTime ParseExactDate(string jsStr)
    {
        // Uses the same pattern that FormatOffsetWithoutColon formats with before it drops its
        // colon. Input that doesn't match throws FormatException.
        return DateTime.ParseExact(jsStr, StringTable5.Lookup(-844999937), DateTimeFormatInfo.InvariantInfo);
    }
    public static string IntToString(int csInt)
    {
        return ToInvariantString(csInt);
    }
    public static int ParseIntLenient(string jsStr)
    {
        // Goes through a double, so decimals and exponents are accepted. Unparseable text becomes
        // 0 before StreamCopier.RoundToInt sees it.
        return StreamCopier.RoundToInt(ParseDoubleOrZero(jsStr));
    }
    public static double ParseDoubleOrZero(string jsStr)
    {
        double num = ParseInvariantDouble(jsStr);
        // Both failed parses and the literal text "NaN", which double.TryParse accepts, come out
        // as 0.
        if (double.IsNaN(num))
        {
            return 0.0;
        }
        return num;
    }
    public static double ParseInvariantDouble(string str)
    {
        // NumberStyles.Float allows surrounding whitespace, a leading sign, a decimal point and an
        // exponent, but no group separators. So "1,000" fails here and gives NaN.
        if (!double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out var result))
        {
            return double.NaN;
        }
        return result;
    }
    public static double ParseCurrentCultureDouble(string str)
    {
        // Same as ParseInvariantDouble, but the decimal separator is the current culture's.
        if (!double.TryParse(str, NumberStyles.Float, CultureInfo.CurrentCulture, out var result))
        {
            return double.NaN;
        }
        return result;
    }
    public static bool IsPlainNumber(string str)
    {
        // NumberStyles.None accepts digits only, so "12" gives true while "-12", " 12", "1.5" and
        // the empty string give false.
        return double.TryParse(str, NumberStyles.None, CultureInfo.InvariantCulture, out var _);
    }
    public static int ParseIntOrMin(string str)
    {
        // NumberStyles.Integer allows whitespace and a leading sign but no decimal point, so "3.5"
        // fails. Parsing into a double lets values beyond int range through to RoundToInt.
        if (!double.TryParse(str, NumberStyles.Integer, CultureInfo.InvariantCulture, out var result))
        {
            return int.MinValue;
        }
        return StreamCopier.RoundToInt(result);
    }
    public static bool TryParseHex(string str, out int integernumber)
    {
        integernumber = 0;
        // After either prefix at least one character must follow, and the first two characters are
        // dropped.
        if (str.StartsWith(StringTable5.Lookup(-845000025)) || str.StartsWith(StringTable5.Lookup(-845000018)))
        {
            if (str.Length < 3)
            {
                return false;
            }
            str = str.Substring(2);
        }
        if (long.TryParse(str, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var result))
        {
            // The long is cast to int in the default unchecked context, keeping only its low 32
            // bits, so "FFFFFFFF" parses to 4294967295 and returns -1.
            integernumber = (int)result;
            return true;
        }
        return false;
    }
    public static int ParseLeadingInt(string str)
    {
        // Tries the whole string, then drops one trailing character per pass until ParseIntOrMin
        // succeeds. "42px" fails as "42px" and "42p", then "42" returns 42. Text starting with a
        // non-number, such as "px42", or an empty string returns int.MinValue.
        int num = int.MinValue;
        while (str.Length > 0)
        {
            num = ParseIntOrMin(str);
            if (num != int.MinValue)
            {
                break;
            }
            str = str.Substring(0, str.Length - 1);
        }
        return num;
    }
    public static double ParseCurrency(string str)
    {
        // NumberStyles.Currency allows the culture's currency symbol, group separators and
        // parentheses for negatives. Under en-US, "($1,234.50)" gives -1234.5.
        if (!double.TryParse(str, NumberStyles.Currency, CultureInfo.CurrentCulture, out var result))
        {
            return double.NaN;
        }
        return result;
    }
    public static DateTime ParseCurrentDate(string dtStr)
    {
        return ParseDate(dtStr, CultureInfo.CurrentCulture);
    }
    private static DateTime ParseDate(string dtStr, CultureInfo culture)
    {
        // AdjustToUniversal converts input that carries a zone or offset to UTC. Failure returns
        // DateTime.MinValue instead of throwing.
        if (!DateTime.TryParse(dtStr, culture, DateTimeStyles.AdjustToUniversal, out var result))
        {
            return DateTime.MinValue;
        }
        return result;
    }
    public static int ParseInt(string str)
    {
        // Unlike ParseIntOrMin, bad or out-of-range text throws FormatException or
        // OverflowException.
        return int.Parse(str, NumberStyles.Integer, CultureInfo.InvariantCulture);
    }
    public static long ParseLong(string str)
    {
        return long.Parse(str, NumberStyles.Integer, CultureInfo.InvariantCulture);
    }
    public static int ParseHexInt(string str)
    {
        // Hex text is read as two's complement, so "FFFFFFFF" gives -1. More than eight
        // significant digits overflow and throw.
        return int.Parse(str, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
    }
    public static int TryParseHexInt(string str)
    {
        if (!int.TryParse(str, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var result))
        {
            return int.MinValue;
        }
        return result;
    }
    public static bool ParseBool(string str)
    {
        // Accepts true or false in any case, with surrounding whitespace. Any other text throws
        // FormatException.
        return bool.Parse(str);
    }
    public static string BoolToString(bool val)
    {
        if (!val)
        {
            return StringTable5.Lookup(-844729282);
        }
        return StringTable5.Lookup(-844711448);
    }
    public static string ToInvariantString(int val)
    {
        return val.ToString(CultureInfo.InvariantCulture);
    }
    public static string ToInvariantString(long val)
    {
        return val.ToString(CultureInfo.InvariantCulture);
    }
    /// <summary>
    /// The FormatIntWithPattern variants differ only in the lookup key for their format string, and
    /// all of them format with the invariant culture.
    /// </summary>
    public static string FormatIntWithPatternC(int val)
    {
        return val.ToString(StringTable5.Lookup(-845000011), CultureInfo.InvariantCulture);
    }
    public static string FormatIntWithPatternD(int val)
    {
        return val.ToString(StringTable5.Lookup(-845000004), CultureInfo.InvariantCulture);
    }
    public static string FormatIntWithPatternF(int val)
    {
        return val.ToString(StringTable5.Lookup(-844999869), CultureInfo.InvariantCulture);
    }
    public static string FormatIntWithPatternG(int val)
    {
        return val.ToString(StringTable5.Lookup(-844999862), CultureInfo.InvariantCulture);
    }
    public static string IntToStringOrEmpty(int val)
    {
        // Zero becomes the empty string, not "0".
        if (val != 0)
        {
            return ToInvariantString(val);
        }
        return string.Empty;
    }
    public static string FormatIntWithPatternI(int val)
    {
        return val.ToString(StringTable5.Lookup(-844883963), CultureInfo.InvariantCulture);
    }
    public static string FormatIntWithPatternJ(int val)
    {
        return val.ToString(StringTable5.Lookup(-844726322), CultureInfo.InvariantCulture);
    }
    public static string FormatIntWithPatternK(int val)
    {
        return val.ToString(StringTable5.Lookup(-844782588), CultureInfo.InvariantCulture);
    }
    public static string FormatIntWithPatternL(int val)
    {
        return val.ToString(StringTable5.Lookup(-844750718), CultureInfo.InvariantCulture);
    }
    public static string FormatIntWithPatternM(int val)
    {
        return val.ToString(StringTable5.Lookup(-844711455), CultureInfo.InvariantCulture);
    }
    public static string FormatIntWithPatternN(int val)
    {
        return val.ToString(StringTable5.Lookup(-844999856), CultureInfo.InvariantCulture);
    }
    public static string FormatIntWithPatternO(int val)
    {
        return val.ToString(StringTable5.Lookup(-844999833), CultureInfo.InvariantCulture);
    }
    public static string DoubleToInvariantString(double val)
    {
        return val.ToString(CultureInfo.InvariantCulture);
    }
    public static string FormatDoubleWithPattern(double val)
    {
        return val.ToString(StringTable5.Lookup(-844999826), CultureInfo.InvariantCulture);
    }
    public static string FormatDoubleOrBlank(double val)
    {
        string text = val.ToString(StringTable5.Lookup(-844748302), CultureInfo.InvariantCulture);
        // If the formatted text equals one specific lookup string (ordinal comparison), another
        // string is returned instead. The other double and float formatters below share this same
        // pair of strings.
        if (!text.Equals(StringTable5.Lookup(-844207876)))
        {
            return text;
        }
        return StringTable5.Lookup(-844755877);
    }
    public static string FormatDoubleOrBlankInvariant(double val)
    {
        string text = val.ToString(StringTable5.Lookup(-844999814), CultureInfo.InvariantCulture);
        if (!text.Equals(StringTable5.Lookup(-844207876)))
        {
            return text;
        }
        return StringTable5.Lookup(-844755877);
    }
    public static string FloatToStringOrBlank(float val)
    {
        // Widening to double is exact but shows the float's binary value: 0.1f becomes
        // 0.10000000149011612, so the pattern may show digits past float precision.
        string text = ((double)val).ToString(StringTable5.Lookup(-844999928), CultureInfo.InvariantCulture);
        if (!text.Equals(StringTable5.Lookup(-844207876)))
        {
            return text;
        }
        return StringTable5.Lookup(-844755877);
    }
    public static string FloatToClampedString(float val)
    {
        // Infinities become float.MaxValue or float.MinValue, keeping their sign. NaN is not
        // clamped.
        if (float.IsInfinity(val))
        {
            val = float.IsNegativeInfinity(val) ? float.MinValue : float.MaxValue;
        }
        // Uses the same pattern as FormatDoubleOrBlankInvariant once infinities are clamped.
        string text = ((double)val).ToString(StringTable5.Lookup(-844999814), CultureInfo.InvariantCulture);
        if (!text.Equals(StringTable5.Lookup(-844207876)))
        {
            return text;
        }
        return StringTable5.Lookup(-844755877);
    }
    public static string FloatToClampedStringAlt(float val)
    {
        if (float.IsInfinity(val))
        {
            val = float.IsNegativeInfinity(val) ? float.MinValue : float.MaxValue;
        }
        // Differs from FloatToClampedString only in its format pattern.
        string text = ((double)val).ToString(StringTable5.Lookup(-845040315), CultureInfo.InvariantCulture);
        if (!text.Equals(StringTable5.Lookup(-844207876)))
        {
            return text;
        }
        return StringTable5.Lookup(-844755877);
    }
    public static string FormatDoubleByFlags(double val, bool bForceRounded, bool bForceDecimal)
    {
        string format;
        // bForceRounded wins over bForceDecimal. Unlike most formatters here, the result uses the
        // current culture.
        if (bForceRounded)
        {
            format = StringTable5.Lookup(-844715193);
        }
        else if (bForceDecimal)
        {
            format = StringTable5.Lookup(-844999897);
        }
        else
        {
            format = StringTable5.Lookup(-844999885);
        }
        return val.ToString(format, CultureInfo.CurrentCulture);
    }
    public static string FormatDoubleWithSeparators(double val, string format, bool bForceDecimal)
    {
        string text = NormalizeFormat(format);
        // The substitution happens only when the first lookup string is present and the second
        // absent, and bForceDecimal is false.
        bool replaceable = text.IndexOf(StringTable5.Lookup(-844751658)) >= 0 && text.IndexOf(StringTable5.Lookup(-844999741)) < 0;
        if (replaceable && !bForceDecimal)
        {
            text = text.Replace(StringTable5.Lookup(-844751658), StringTable5.Lookup(-844999741));
        }
        // Formatting with the current culture turns the invariant '.' and ',' placeholders that
        // NormalizeFormat wrote back into the culture's symbols.
        return val.ToString(text, CultureInfo.CurrentCulture);
    }
    private static string NormalizeFormat(string format)
    {
        NumberFormatInfo currentInfo = NumberFormatInfo.CurrentInfo;
        StringBuilder stringBuilder = new StringBuilder();
        int i = 0;
        // Scans left to right and checks the decimal separator first, then the group separator,
        // percent and per mille. A match is replaced by the invariant custom-format character and
        // skipped by its full length. Under de-DE, "#.##0,00" becomes "#,##0.00".
        while (i < format.Length)
        {
            if (MatchesAt(format, i, currentInfo.NumberDecimalSeparator))
            {
                stringBuilder.Append('.');
                i += currentInfo.NumberDecimalSeparator.Length;
            }
            else if (MatchesAt(format, i, currentInfo.NumberGroupSeparator))
            {
                stringBuilder.Append(',');
                i += currentInfo.NumberGroupSeparator.Length;
            }
            else if (MatchesAt(format, i, currentInfo.PercentSymbol))
            {
                stringBuilder.Append('%');
                i += currentInfo.PercentSymbol.Length;
            }
            else if (MatchesAt(format, i, currentInfo.PerMilleSymbol))
            {
                stringBuilder.Append('‰');
                i += currentInfo.PerMilleSymbol.Length;
            }
            else
            {
                stringBuilder.Append(format[i]);
                i++;
            }
        }
        return stringBuilder.ToString();
    }
    private static bool MatchesAt(string value, int position, string oldValue)
    {
        // Compares all of oldValue against value starting at position, using
        // StringCompareHelper.EqualsSubstring.
        return StringCompareHelper.EqualsSubstring(value, position, oldValue, 0, oldValue.Length);
    }
    public static string GetShortDatePattern()
    {
        return DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
    }
    public static string GetShortTimePattern()
    {
        // Returns the culture's short time pattern with one lookup substring replaced by another.
        return DateTimeFormatInfo.CurrentInfo.ShortTimePattern.Replace(StringTable5.Lookup(-844683898), StringTable5.Lookup(-844999735));
    }
    public static char GetDecimalSeparator()
    {
        string numberDecimalSeparator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
        // Falls back to '.' when StreamCopier.HasText reports no text. Otherwise only the first
        // character of a multi-character separator is returned.
        if (!StreamCopier.HasText(numberDecimalSeparator))
        {
            return '.';
        }
        return numberDecimalSeparator[0];
    }
    public static char GetGroupSeparator()
    {
        string numberGroupSeparator = NumberFormatInfo.CurrentInfo.NumberGroupSeparator;
        // Same rule as GetDecimalSeparator, with ',' as the fallback.
        if (!StreamCopier.HasText(numberGroupSeparator))
        {
            return ',';
        }
        return numberGroupSeparator[0];
    }
    public static string GetCurrencySymbol()
    {
        return NumberFormatInfo.CurrentInfo.CurrencySymbol;
    }
}
