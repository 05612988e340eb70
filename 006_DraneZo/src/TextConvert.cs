/*
 * Converts between text and numbers, dates and booleans, mostly with the invariant culture, with
 * current-culture variants for some parsing and formatting. Parsers that don't throw report
 * failure through sentinels: NaN for doubles, int.MinValue for ints and DateTime.MinValue for
 * dates. Format strings come from StringTable5 lookups. NormalizeNumberPattern rewrites a number
 * pattern written with the current culture's symbols into the invariant pattern characters before
 * it is used.
 */
using System;
using System.Globalization;
using System.Text;

internal static class TextConvert
{
	/// <summary>
	/// The three date formatters differ only in the format string fetched from StringTable5.
	/// </summary>
	public static string FormatDateInvariantA(DateTime value)
	{
		return value.ToString(StringTable5.Lookup(-845000150), CultureInfo.InvariantCulture);
	}

	public static string FormatDateInvariantB(DateTime value)
	{
		return value.ToString(StringTable5.Lookup(-844999985), CultureInfo.InvariantCulture);
	}

	public static string FormatDateInvariantC(DateTime value)
	{
		return value.ToString(StringTable5.Lookup(-844999963), CultureInfo.InvariantCulture);
	}

	public static DateTime ParseInvariantDate(string text)
	{
		return ParseDate(text, CultureInfo.InvariantCulture);
	}

	public static string FormatTimeZoneOffset(DateTime value)
	{
		// Only the last colon of the formatted text is removed, so a text such as "a:b:c" becomes
		// "a:bc".
		string text = value.ToString(StringTable5.Lookup(-844999937), DateTimeFormatInfo.InvariantInfo);
		return text.Remove(text.LastIndexOf(':'), 1);
	}

	public static DateTime ParseExactDate(string text)
	{
		// ParseExact throws FormatException when the text does not match the format exactly.
		return DateTime.ParseExact(text, StringTable5.Lookup(-844999937), DateTimeFormatInfo.InvariantInfo);
	}

	public static string IntToText(int value)
	{
		return ToInvariantString(value);
	}

	public static int ParseRoundedInt(string text)
	{
		// Text that fails to parse reaches RoundToInt as 0.0, so "abc" gives 0 rather than a
		// sentinel.
		return NumberConverter.RoundToInt(ParseDoubleOrZero(text));
	}

	public static double ParseDoubleOrZero(string text)
	{
		// Text such as "NaN" parses successfully to NaN under the invariant culture and is also
		// turned into 0.0 here.
		double num = ParseDoubleInvariant(text);
		if (double.IsNaN(num))
		{
			return 0.0;
		}
		return num;
	}

	public static double ParseDoubleInvariant(string text)
	{
		// NumberStyles.Float accepts surrounding whitespace, a sign, a decimal point and an
		// exponent, but no group separators, so "1,5" fails and gives NaN.
		if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var result))
		{
			return double.NaN;
		}
		double num = result;
		return num;
	}

	public static double ParseDoubleCurrent(string text)
	{
		// Under the current culture "1,5" parses as 1.5 where the decimal separator is a comma.
		if (!double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out var result))
		{
			return double.NaN;
		}
		double num = result;
		return num;
	}

	public static bool IsNumeric(string text)
	{
		// NumberStyles.None allows digits only: "12" is numeric, while "-1", " 12", "1.5" and ""
		// are not.
		return double.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out var _);
	}

	public static int ParseIntOrMin(string text)
	{
		// Parsed as a double with Integer style, which allows surrounding whitespace and a leading
		// sign only; the text "-2147483648" returns the same value as a failure.
		if (!double.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var result))
		{
			return int.MinValue;
		}
		return NumberConverter.RoundToInt(result);
	}

	public static bool TryParseHex(string text, out int value)
	{
		value = 0;
		// When either prefix from StringTable5 starts the text, its first two characters are
		// dropped, and a text of two characters or fewer fails at that point.
		if (text.StartsWith(StringTable5.Lookup(-845000025)) || text.StartsWith(StringTable5.Lookup(-845000018)))
		{
			if (text.Length < 3)
			{
				return false;
			}
			text = text.Substring(2);
		}
		// HexNumber allows no sign or prefix, and eight-digit values wrap, so "FFFFFFFF" yields
		// -1.
		if (int.TryParse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var result))
		{
			value = result;
			return true;
		}
		return false;
	}

	public static int ParseIntPrefix(string text)
	{
		int num = int.MinValue;
		// Trailing characters are dropped one at a time until a prefix parses: "42px" tries
		// "42px", "42p", then "42" and returns 42. Empty text, or text with no parsable prefix,
		// returns int.MinValue.
		while (text.Length > 0)
		{
			num = ParseIntOrMin(text);
			if (num != int.MinValue)
			{
				break;
			}
			text = text.Substring(0, text.Length - 1);
		}
		return num;
	}

	public static double ParseCurrency(string text)
	{
		// Currency style also accepts the culture's currency symbol, group separators and
		// parentheses for negatives.
		if (!double.TryParse(text, NumberStyles.Currency, CultureInfo.CurrentCulture, out var result))
		{
			return double.NaN;
		}
		double num = result;
		return num;
	}

	public static DateTime ParseCurrentCultureDate(string text)
	{
		return ParseDate(text, CultureInfo.CurrentCulture);
	}

	private static DateTime ParseDate(string text, CultureInfo culture)
	{
		// AdjustToUniversal converts the parsed time to UTC.
		if (!DateTime.TryParse(text, culture, DateTimeStyles.AdjustToUniversal, out var result))
		{
			return DateTime.MinValue;
		}
		return result;
	}

	public static int ParseInt(string text)
	{
		// ParseInt, ParseLong and ParseHex throw FormatException or OverflowException on bad
		// input, unlike the variants that return int.MinValue.
		return int.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
	}

	public static long ParseLong(string text)
	{
		return long.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
	}

	public static int ParseHex(string text)
	{
		return int.Parse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
	}

	public static int ParseHexOrMin(string text)
	{
		if (!int.TryParse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var result))
		{
			return int.MinValue;
		}
		int num = result;
		return num;
	}

	public static bool ParseBool(string text)
	{
		// bool.Parse accepts "true" or "false" in any letter case, with surrounding whitespace,
		// and throws for anything else.
		return bool.Parse(text);
	}

	public static string FormatBool(bool value)
	{
		if (!value)
		{
			// The output comes from StringTable5, not bool.ToString.
			return StringTable5.Lookup(-844729282);
		}
		return StringTable5.Lookup(-844711448);
	}

	public static string ToInvariantString(int value)
	{
		return value.ToString(CultureInfo.InvariantCulture);
	}

	public static string ToInvariantString(long value)
	{
		return value.ToString(CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The integer pattern formatters A to K differ only in the format string looked up.
	/// </summary>
	public static string FormatIntPatternA(int value)
	{
		return value.ToString(StringTable5.Lookup(-845000011), CultureInfo.InvariantCulture);
	}

	public static string FormatIntPatternB(int value)
	{
		return value.ToString(StringTable5.Lookup(-845000004), CultureInfo.InvariantCulture);
	}

	public static string FormatIntPatternC(int value)
	{
		return value.ToString(StringTable5.Lookup(-844999869), CultureInfo.InvariantCulture);
	}

	public static string FormatIntPatternD(int value)
	{
		return value.ToString(StringTable5.Lookup(-844999862), CultureInfo.InvariantCulture);
	}

	public static string IntToTextOrEmpty(int value)
	{
		// Zero gives an empty string; ParseIntOrMin reads that back as int.MinValue, while
		// ParseRoundedInt reads it as 0.
		if (value == 0)
		{
			return string.Empty;
		}
		return ToInvariantString(value);
	}

	public static string FormatIntPatternE(int value)
	{
		return value.ToString(StringTable5.Lookup(-844883963), CultureInfo.InvariantCulture);
	}

	public static string FormatIntPatternF(int value)
	{
		return value.ToString(StringTable5.Lookup(-844726322), CultureInfo.InvariantCulture);
	}

	public static string FormatIntPatternG(int value)
	{
		return value.ToString(StringTable5.Lookup(-844782588), CultureInfo.InvariantCulture);
	}

	public static string FormatIntPatternH(int value)
	{
		return value.ToString(StringTable5.Lookup(-844750718), CultureInfo.InvariantCulture);
	}

	public static string FormatIntPatternI(int value)
	{
		return value.ToString(StringTable5.Lookup(-844711455), CultureInfo.InvariantCulture);
	}

	public static string FormatIntPatternJ(int value)
	{
		return value.ToString(StringTable5.Lookup(-844999856), CultureInfo.InvariantCulture);
	}

	public static string FormatIntPatternK(int value)
	{
		return value.ToString(StringTable5.Lookup(-844999833), CultureInfo.InvariantCulture);
	}

	public static string FormatDoubleInvariant(double value)
	{
		return value.ToString(CultureInfo.InvariantCulture);
	}

	public static string FormatDoublePatternA(double value)
	{
		return value.ToString(StringTable5.Lookup(-844999826), CultureInfo.InvariantCulture);
	}

	public static string FormatDoublePatternB(double value)
	{
		return value.ToString(StringTable5.Lookup(-844748302), CultureInfo.InvariantCulture);
	}

	public static string FormatDoublePatternC(double value)
	{
		return value.ToString(StringTable5.Lookup(-844999814), CultureInfo.InvariantCulture);
	}

	public static string FormatFloat(float value)
	{
		// Widening to double exposes float rounding, for example 0.1f becomes
		// 0.100000001490116..., so the format string decides how many of these digits appear.
		return ((double)value).ToString(StringTable5.Lookup(-844999928), CultureInfo.InvariantCulture);
	}

	public static string FormatFloatClamped(float value)
	{
		// Infinities become float.MaxValue or float.MinValue, keeping their sign. NaN passes
		// through unchanged.
		if (float.IsInfinity(value))
		{
			value = float.IsNegativeInfinity(value) ? float.MinValue : float.MaxValue;
		}
		return ((double)value).ToString(StringTable5.Lookup(-844999814), CultureInfo.InvariantCulture);
	}

	public static string FormatFloatClampedAlt(float value)
	{
		if (float.IsInfinity(value))
		{
			// Same clamping as FormatFloatClamped; only the format string differs.
			value = float.IsNegativeInfinity(value) ? float.MinValue : float.MaxValue;
		}
		return ((double)value).ToString(StringTable5.Lookup(-844746912), CultureInfo.InvariantCulture);
	}

	public static string FormatDoubleWithMode(double value, bool useFirstFormat, bool useSecondFormat)
	{
		string format;
		// The first flag wins when both are set; output follows the current culture.
		if (useFirstFormat)
		{
			format = StringTable5.Lookup(-844715193);
		}
		else if (useSecondFormat)
		{
			format = StringTable5.Lookup(-844999897);
		}
		else
		{
			format = StringTable5.Lookup(-844999885);
		}
		return value.ToString(format, CultureInfo.CurrentCulture);
	}

	public static string FormatDoubleWithPattern(double value, string pattern, bool keepPattern)
	{
		string text = NormalizeNumberPattern(pattern);
		// When the normalized pattern contains the first looked-up string but not the second, and
		// keepPattern is false, every occurrence of the first is replaced by the second.
		if (text.IndexOf(StringTable5.Lookup(-844751658)) >= 0 && text.IndexOf(StringTable5.Lookup(-844999741)) < 0 && !keepPattern)
		{
			text = text.Replace(StringTable5.Lookup(-844751658), StringTable5.Lookup(-844999741));
		}
		return value.ToString(text, CultureInfo.CurrentCulture);
	}

	private static string NormalizeNumberPattern(string pattern)
	{
		NumberFormatInfo currentInfo = NumberFormatInfo.CurrentInfo;
		StringBuilder stringBuilder = new StringBuilder();
		// Scans left to right, checking the decimal separator first, then the group separator,
		// percent and per-mille symbols. In a culture using "," for decimals and "." for groups,
		// "#.##0,00" becomes "#,##0.00".
		for (int i = 0; i < pattern.Length;)
		{
			if (MatchesAt(pattern, i, currentInfo.NumberDecimalSeparator))
			{
				stringBuilder.Append('.');
				i += currentInfo.NumberDecimalSeparator.Length;
			}
			else if (MatchesAt(pattern, i, currentInfo.NumberGroupSeparator))
			{
				stringBuilder.Append(',');
				i += currentInfo.NumberGroupSeparator.Length;
			}
			else if (MatchesAt(pattern, i, currentInfo.PercentSymbol))
			{
				stringBuilder.Append('%');
				i += currentInfo.PercentSymbol.Length;
			}
			else if (MatchesAt(pattern, i, currentInfo.PerMilleSymbol))
			{
				stringBuilder.Append('‰');
				i += currentInfo.PerMilleSymbol.Length;
			}
			else
			{
				stringBuilder.Append(pattern[i]);
				i++;
			}
		}
		return stringBuilder.ToString();
	}

	private static bool MatchesAt(string text, int index, string part)
	{
		return StringComparisons.CompareRegion(text, index, part, 0, part.Length);
	}

	public static string GetShortDatePattern()
	{
		return DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
	}

	public static string GetShortTimePattern()
	{
		// One looked-up substring of the current culture's short time pattern is replaced by
		// another.
		return DateTimeFormatInfo.CurrentInfo.ShortTimePattern.Replace(StringTable5.Lookup(-844683898), StringTable5.Lookup(-844999735));
	}

	public static char GetDecimalSeparator()
	{
		string numberDecimalSeparator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
		// Falls back to '.' when NumberConverter.HasText rejects the separator; otherwise only its
		// first character is returned.
		if (!NumberConverter.HasText(numberDecimalSeparator))
		{
			return '.';
		}
		return numberDecimalSeparator[0];
	}

	public static char GetGroupSeparator()
	{
		string numberGroupSeparator = NumberFormatInfo.CurrentInfo.NumberGroupSeparator;
		if (!NumberConverter.HasText(numberGroupSeparator))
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
