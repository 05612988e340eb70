/*
 * Converts between strings and numbers, dates and booleans, choosing per method between the
 * invariant culture and the current culture. Most parsing helpers report failure through a
 * sentinel instead of an exception: double.NaN, Int32.MinValue or DateTime.MinValue, with
 * ParseDoubleOrZero folding NaN into 0. ParseTimeOfDay, ParseInt, ParseLong, ParseHexInt and
 * ParseBool throw on bad input instead. Every custom format or marker string comes from
 * StringDecoder2.GetString by numeric key, and FormatDoubleWithPattern first rewrites a
 * culture-specific pattern through NormalizeFormat before formatting.
 */
using System;
using System.Globalization;
using System.Text;

internal static class ValueConverter5
{
    /// <summary>
    /// Each of the three date formatters uses a decoded format string with the invariant culture,
    /// so the output does not vary with regional settings.
    /// </summary>
    public static String FormatLongDate(DateTime date)
    {
        return date.ToString(StringDecoder2.GetString(1580465798), CultureInfo.InvariantCulture);
    }

    public static String FormatShortDate(DateTime date)
    {
        return date.ToString(StringDecoder2.GetString(1580465835), CultureInfo.InvariantCulture);
    }

    public static String FormatCompactDate(DateTime date)
    {
        return date.ToString(StringDecoder2.GetString(1580464461), CultureInfo.InvariantCulture);
    }

    public static DateTime ParseDateInvariant(String date)
    {
        return ParseDate(date, CultureInfo.InvariantCulture);
    }

    public static String FormatTimeOfDay(DateTime date)
    {
        String result = date.ToString(StringDecoder2.GetString(1580464475), CultureInfo.InvariantCulture.DateTimeFormat);
        // Removes only the last ':' of the formatted text; the format must yield at least one
        // colon, since LastIndexOf returns -1 otherwise and Remove then throws
        // ArgumentOutOfRangeException.
        return result.Remove(result.LastIndexOf(':'), 1);
    }

    public static DateTime ParseTimeOfDay(String date)
    {
        // Uses the same decoded format as FormatTimeOfDay before its colon removal; ParseExact
        // throws FormatException when the text does not match that format exactly.
        return DateTime.ParseExact(date, StringDecoder2.GetString(1580464475), CultureInfo.InvariantCulture.DateTimeFormat);
    }

    public static String FormatIntegerInvariant(int value)
    {
        return FormatInteger(value);
    }

    public static int ParseRoundedInt(String value)
    {
        // Invalid text comes back as 0 from ParseDoubleOrZero, so this never signals failure; the
        // double is then handed to UtilityHelpers.TruncateToInt.
        return UtilityHelpers.TruncateToInt(ParseDoubleOrZero(value));
    }

    public static double ParseDoubleOrZero(String value)
    {
        double v = ParseDoubleOrNaN(value);
        // Both unparsable text and the invariant text "NaN", which double.TryParse accepts, end up
        // as 0.0 here.
        return double.IsNaN(v) ? 0.0d : v;
    }

    public static double ParseDoubleOrNaN(String value)
    {
        double result;
        // NumberStyles.Float allows a sign, a decimal point and an exponent but no thousands
        // separator, so "1e3" gives 1000 while "1,000" fails and returns NaN.
        if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
            return double.NaN;

        return result;
    }

    public static double ParseDoubleCurrent(String value)
    {
        double result;
        // Same as ParseDoubleOrNaN but with the current culture's symbols, so "1,5" reads as 1.5
        // under a culture whose decimal separator is ','.
        if (!double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out result))
            return double.NaN;

        return result;
    }

    public static bool IsNumeric(String value)
    {
        // NumberStyles.None admits digits only: "12" is numeric, while "-1", "1.5" and " 12" are
        // not; null or empty text also gives false.
        return double.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out _);
    }

    public static int ParseIntegerRounded(String value)
    {
        double result;
        // NumberStyles.Integer allows surrounding whitespace and a leading sign but no decimal
        // point, so "1.5" fails and yields the Int32.MinValue sentinel.
        if (!double.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
            return Int32.MinValue;

        return UtilityHelpers.TruncateToInt(result);
    }

    public static bool TryParseHex(String value, out int result)
    {
        result = 0;
        // When value starts with either decoded prefix, that prefix is taken as two characters: at
        // least one more character must follow, and Substring(2) cuts it off. A null value throws
        // at StartsWith.
        if (value.StartsWith(StringDecoder2.GetString(1580464499)) || value.StartsWith(StringDecoder2.GetString(1580464394)))
        {
            if (value.Length < 3)
                return false;

            value = value.Substring(2);
        }

        long dResult;
        // Hex styles are not valid for double parsing, so the value is parsed as a long.
        if (long.TryParse(value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out dResult))
        {
            // Success narrows the long to int by a cast; on failure result keeps the 0 set at the
            // top.
            result = (int) dResult;
            return true;
        }

        return false;
    }

    public static int ParseLeadingInt(String value)
    {
        int result = Int32.MinValue;
        // Drops one trailing character at a time until ParseIntegerRounded succeeds: "42px" tries
        // "42px", "42p", then "42" and returns 42. Empty text, or text with no parsable prefix,
        // returns Int32.MinValue.
        for (; value.Length > 0; value = value.Substring(0, value.Length - 1))
        {
            result = ParseIntegerRounded(value);

            if (result != Int32.MinValue)
            {
                break;
            }
        }

        return result;
    }

    public static double ParseCurrency(String value)
    {
        double result;
        // NumberStyles.Currency accepts the current culture's currency symbol, thousands
        // separators, a decimal point and parenthesised negatives; failure yields NaN.
        if (!double.TryParse(value, NumberStyles.Currency, CultureInfo.CurrentCulture, out result))
            return double.NaN;

        return result;
    }

    public static DateTime ParseDateCurrent(String value)
    {
        return ParseDate(value, CultureInfo.CurrentCulture);
    }

    private static DateTime ParseDate(String value, CultureInfo culture)
    {
        DateTime result;
        // AdjustToUniversal converts a parsed time carrying an offset or zone to UTC; text that
        // fails to parse returns DateTime.MinValue rather than throwing.
        if (!DateTime.TryParse(value, culture, DateTimeStyles.AdjustToUniversal, out result))
            return DateTime.MinValue;

        return result;
    }

    /// <summary>
    /// Unlike the sentinel helpers, ParseInt, ParseLong and ParseHexInt throw FormatException or
    /// OverflowException on bad or out-of-range text.
    /// </summary>
    public static int ParseInt(String value)
    {
        return int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
    }

    public static long ParseLong(String value)
    {
        return Int64.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
    }

    public static int ParseHexInt(String value)
    {
        return Int32.Parse(value, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
    }

    public static int TryParseHexInt(String value)
    {
        int result;
        // Same hex parse as ParseHexInt, but failure returns int.MinValue; HexNumber permits no
        // sign, so "FF" gives 255 and "-FF" fails.
        if (!int.TryParse(value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out result))
            return int.MinValue;

        return result;
    }

    public static bool ParseBool(String value)
    {
        // Boolean.Parse accepts "True" or "False" in any case, with surrounding whitespace, and
        // throws FormatException otherwise.
        return Boolean.Parse(value);
    }

    public static String FormatBool(bool value)
    {
        // The texts for true and false are decoded constants rather than bool.ToString output.
        return value ? StringDecoder2.GetString(1580669102) : StringDecoder2.GetString(1580717535);
    }

    public static String FormatInteger(int value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    public static String FormatLong(long value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    public static String FormatIntWithGroups(int value)
    {
        // Each FormatInt variant differs only in the decoded custom format passed to int.ToString;
        // the invariant culture fixes digits and separators.
        return value.ToString(StringDecoder2.GetString(1580464413), CultureInfo.InvariantCulture);
    }

    public static String FormatIntWithSign(int value)
    {
        return value.ToString(StringDecoder2.GetString(1580464404), CultureInfo.InvariantCulture);
    }

    public static String FormatIntPadZeros(int value)
    {
        return value.ToString(StringDecoder2.GetString(1580464431), CultureInfo.InvariantCulture);
    }

    public static String FormatIntPlain(int value)
    {
        return value.ToString(StringDecoder2.GetString(1580464422), CultureInfo.InvariantCulture);
    }

    public static String FormatIntOrEmpty(int value)
    {
        // Zero becomes the empty string: 0 gives "" and 7 gives "7".
        return value == 0 ? String.Empty : FormatInteger(value);
    }

    public static String FormatIntNoGroups(int value)
    {
        return value.ToString(StringDecoder2.GetString(1580565930), CultureInfo.InvariantCulture);
    }

    public static String FormatIntAltStyle(int value)
    {
        return value.ToString(StringDecoder2.GetString(1580719855), CultureInfo.InvariantCulture);
    }

    public static String FormatIntWide(int value)
    {
        return value.ToString(StringDecoder2.GetString(1580466581), CultureInfo.InvariantCulture);
    }

    public static String FormatIntLocal(int value)
    {
        return value.ToString(StringDecoder2.GetString(1580695955), CultureInfo.InvariantCulture);
    }

    public static String FormatIntSigned(int value)
    {
        return value.ToString(StringDecoder2.GetString(1580669079), CultureInfo.InvariantCulture);
    }

    public static String FormatIntFixedWidth(int value)
    {
        return value.ToString(StringDecoder2.GetString(1580464440), CultureInfo.InvariantCulture);
    }

    public static String FormatIntShort(int value)
    {
        return value.ToString(StringDecoder2.GetString(1580464435), CultureInfo.InvariantCulture);
    }

    public static String FormatDoubleInvariant(double value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    public static String FormatDoubleFixed(double value)
    {
        return value.ToString(StringDecoder2.GetString(1580464586), CultureInfo.InvariantCulture);
    }

    public static String FormatDoubleNoNaN(double value)
    {
        String r = value.ToString(StringDecoder2.GetString(1580697731), CultureInfo.InvariantCulture);
        // One specific formatted text, as decoded by StringDecoder2, is swapped for a decoded
        // substitute; any other output is returned unchanged. The methods below repeat this check
        // with other formats.
        return !r.Equals(StringDecoder2.GetString(1581242234)) ? r : StringDecoder2.GetString(1580706923);
    }

    public static String FormatDoubleGeneral(double value)
    {
        String r = value.ToString(StringDecoder2.GetString(1580464598), CultureInfo.InvariantCulture);
        return !r.Equals(StringDecoder2.GetString(1581242234)) ? r : StringDecoder2.GetString(1580706923);
    }

    public static String FormatFloatSafe(float value)
    {
        // The float is widened to double before formatting, so the text shows the double value of
        // that float.
        String r = ((double) value).ToString(StringDecoder2.GetString(1580464608), CultureInfo.InvariantCulture);
        return !r.Equals(StringDecoder2.GetString(1581242234)) ? r : StringDecoder2.GetString(1580706923);
    }

    public static String FormatFloatClamped(float value)
    {
        // Infinity is clamped to float.MaxValue or float.MinValue, keeping its sign, so a finite
        // number is always printed.
        if(float.IsInfinity(value))
            value = float.IsNegativeInfinity(value) ? float.MinValue : float.MaxValue;
        String r = ((double) value).ToString(StringDecoder2.GetString(1580464598), CultureInfo.InvariantCulture);
        return !r.Equals(StringDecoder2.GetString(1581242234)) ? r : StringDecoder2.GetString(1580706923);
    }

    public static String FormatFloatRound(float value)
    {
        // Same infinity clamping as FormatFloatClamped, but with a different decoded format.
        if(float.IsInfinity(value))
            value = float.IsNegativeInfinity(value) ? float.MinValue : float.MaxValue;
        String r = ((double) value).ToString(StringDecoder2.GetString(1580209100), CultureInfo.InvariantCulture);
        return !r.Equals(StringDecoder2.GetString(1581242234)) ? r : StringDecoder2.GetString(1580706923);
    }

    public static String FormatDoubleMode(double value, bool useGrouping, bool useEngineeringFormat)
    {
        String format;
        // useGrouping takes precedence: with both flags true the grouping format is chosen;
        // formatting then uses the current culture.
        if (useGrouping)
            format = StringDecoder2.GetString(1580665465);
        else if (useEngineeringFormat)
            format = StringDecoder2.GetString(1580464627);
        else
            format = StringDecoder2.GetString(1580464543);

        return value.ToString(format, CultureInfo.CurrentCulture);
    }

    public static String FormatDoubleWithPattern(double value, String format, bool useEngineeringFormat)
    {
        // The caller's pattern may use the current culture's symbols, so it is first rewritten
        // into the invariant symbols that .NET custom format strings expect.
        String sFormat = NormalizeFormat(format);
        // When the pattern holds the first decoded token but not the second, and engineering
        // format is off, every occurrence of the first is replaced by the second.
        if (sFormat.IndexOf(StringDecoder2.GetString(1580711229)) >= 0 && sFormat.IndexOf(StringDecoder2.GetString(1580464559)) < 0 && !useEngineeringFormat)
            sFormat = sFormat.Replace(StringDecoder2.GetString(1580711229), StringDecoder2.GetString(1580464559));

        // Formatting with CurrentCulture turns the invariant '.' and ',' placeholders back into
        // the culture's own separators in the output.
        return value.ToString(sFormat, CultureInfo.CurrentCulture);
    }

    /// <summary>
    /// Scans left to right, replacing the current decimal separator with '.', group separator with
    /// ',', percent symbol with '%' and per-mille symbol with U+2030, copying other characters. The
    /// checks run in that order, so a symbol shared by two roles takes the first. Example: with
    /// decimal ',' and group '.', "#.##0,00" becomes "#,##0.00".
    /// </summary>
    private static String NormalizeFormat(String format)
    {
        NumberFormatInfo nfi = NumberFormatInfo.CurrentInfo;
        var sb = new StringBuilder();

        int i = 0;
        while (i < format.Length)
        {
            if (MatchesAt(format, i, nfi.NumberDecimalSeparator))
            {
                sb.Append('.');
                i += nfi.NumberDecimalSeparator.Length;
            }
            else if (MatchesAt(format, i, nfi.NumberGroupSeparator))
            {
                sb.Append(',');
                i += nfi.NumberGroupSeparator.Length;
            }
            else if (MatchesAt(format, i, nfi.PercentSymbol))
            {
                sb.Append('%');
                i += nfi.PercentSymbol.Length;
            }
            else if (MatchesAt(format, i, nfi.PerMilleSymbol))
            {
                sb.Append('\u2030');
                i += nfi.PerMilleSymbol.Length;
            }
            else
            {
                sb.Append(format[i]);
                i++;
            }
        }

        return sb.ToString();
    }

    private static bool MatchesAt(String format, int index, String toCheck)
    {
        // True when format, from index on, matches the whole of toCheck, as
        // StringUtilities.RegionEquals reports.
        return StringUtilities.RegionEquals(format, index, toCheck, 0, toCheck.Length);
    }

    public static String GetShortDatePattern()
    {
        return DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
    }

    public static String GetShortTimePattern()
    {
        // The current short time pattern comes back with each occurrence of one decoded substring
        // replaced by another.
        return DateTimeFormatInfo.CurrentInfo.ShortTimePattern.Replace(StringDecoder2.GetString(1580630827), StringDecoder2.GetString(1580464545));
    }

    public static char GetDecimalSeparator()
    {
        // Only the first character of a multi-character separator is kept; an empty separator
        // falls back to '.', just as GetGroupSeparator falls back to ','.
        char[] chars = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator.ToCharArray();
        if (chars.Length == 0)
            return '.';

        return chars[0];
    }

    public static char GetGroupSeparator()
    {
        char[] chars = NumberFormatInfo.CurrentInfo.NumberGroupSeparator.ToCharArray();
        if (chars.Length == 0)
            return ',';

        return chars[0];
    }

    public static String GetCurrencySymbol()
    {
        return NumberFormatInfo.CurrentInfo.CurrencySymbol;
    }
}
