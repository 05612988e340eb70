/*
 * Static helpers that convert numbers, booleans and dates to and from text, mostly with the
 * invariant culture so results do not follow the machine's regional settings. Date text and
 * width-padded integer text are delegated to CellFormatHelper2, and most other members wrap a
 * single framework Parse or ToString call. FormatSignificantDigits alone has its own logic,
 * rewriting an E15 scientific string as plain decimal text when its exponent is small enough.
 */
using System;
using System.Globalization;
using System.Text;
using Aspose.Cells;

internal sealed class NumberFormatter
{
	/// <summary>
	/// No instances; every member is static.
	/// </summary>
	private NumberFormatter()
	{
	}

	public static string FormatDate(DateTime d)
	{
		StringBuilder stringBuilder = new StringBuilder(20);
		CellFormatHelper2.AppendIso8601(d, stringBuilder);
		return stringBuilder.ToString();
	}

	public static void AppendDate(DateTime d, StringBuilder sb)
	{
		CellFormatHelper2.AppendIso8601(d, sb);
	}

	public static void AppendDateTime(DateTime d, StringBuilder sb)
	{
		CellFormatHelper2.AppendCompactIso8601(d, sb);
	}

	public static double ParseDouble(string s)
	{
		// ParseDouble, ParseInt and ParseLong read invariant text and throw on anything they
		// cannot parse.
		return double.Parse(s, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Unlike the throwing Parse methods, this returns false on bad input, and its styles reject
	/// surrounding whitespace and thousands separators.
	/// </summary>
	public static bool TryParseFloat(string s, out float f)
	{
		return float.TryParse(s, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out f);
	}

	public static int ParseInt(string s)
	{
		return int.Parse(s, CultureInfo.InvariantCulture);
	}

	public static long ParseLong(string s)
	{
		return long.Parse(s, CultureInfo.InvariantCulture);
	}

	public static int ParseHex(string s)
	{
		// Reads hex digits with no 0x prefix, e.g. FF gives 255.
		return int.Parse(s, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
	}

	public static bool ParseBool(string s)
	{
		return bool.Parse(s);
	}

	/// <summary>
	/// Writes 1 or 0; ParseBool uses bool.Parse, which accepts true or false text, not these
	/// digits.
	/// </summary>
	public static string FormatBool(bool b)
	{
		if (b)
		{
			return "1";
		}
		return "0";
	}

	public static string FormatByte(byte i)
	{
		return i.ToString(CultureInfo.InvariantCulture);
	}

	public static string FormatLong(long i)
	{
		return i.ToString(CultureInfo.InvariantCulture);
	}

	public static string FormatInt(int i)
	{
		return i.ToString(CultureInfo.InvariantCulture);
	}

	public static string FormatIntOrEmpty(int i)
	{
		// Zero maps to an empty string; any other value, negative ones included, is written as
		// FormatInt writes it.
		if (i != 0)
		{
			return FormatInt(i);
		}
		return string.Empty;
	}

	public static string FormatHex(int i)
	{
		return i.ToString("X", CultureInfo.InvariantCulture);
	}

	public static string FormatIntVariantF(int i)
	{
		// Zero-pads to a minimum width without truncating, e.g. 5 gives "05" and -5 gives "-05";
		// the next variants do the same for 4, 6, 7 and 8 digits.
		return i.ToString("00", CultureInfo.InvariantCulture);
	}

	public static string FormatIntVariantH(int i)
	{
		return i.ToString("0000", CultureInfo.InvariantCulture);
	}

	public static string FormatIntVariantI(int i)
	{
		return i.ToString("000000", CultureInfo.InvariantCulture);
	}

	public static string FormatIntVariantJ(int i)
	{
		return i.ToString("0000000", CultureInfo.InvariantCulture);
	}

	public static string FormatIntVariantK(int i)
	{
		return i.ToString("00000000", CultureInfo.InvariantCulture);
	}

	public static string FormatIntVariantL(int i)
	{
		return i.ToString(StringTable.xjd(-301236476), CultureInfo.InvariantCulture);
	}

	public static string FormatIntWidth(int i, int length)
	{
		// Capacity is length or 10, whichever is larger, 10 being the digit count of int.MaxValue.
		StringBuilder stringBuilder = new StringBuilder((length > 10) ? length : 10);
		CellFormatHelper2.AppendPaddedNumber(i, length, stringBuilder);
		return stringBuilder.ToString();
	}

	public static void AppendIntWidth(int i, int length, StringBuilder sb)
	{
		CellFormatHelper2.AppendPaddedNumber(i, length, sb);
	}

	public static string FormatDoubleDigits(double d, int len)
	{
		// Lengths 0 to 10 print exactly that many decimals, e.g. 2.5 with len 3 gives "2.500".
		// Longer lengths use optional '#' places that drop trailing zeros, so 2.5 with len 12
		// gives "2.5". A negative len makes new string throw.
		switch (len)
		{
		case 0:
			return d.ToString("F0", CultureInfo.InvariantCulture);
		case 1:
			return d.ToString("0.0", CultureInfo.InvariantCulture);
		case 2:
			return d.ToString("0.00", CultureInfo.InvariantCulture);
		case 3:
			return d.ToString("0.000", CultureInfo.InvariantCulture);
		case 4:
			return d.ToString("0.0000", CultureInfo.InvariantCulture);
		case 5:
			return d.ToString("0.00000", CultureInfo.InvariantCulture);
		case 6:
			return d.ToString("0.000000", CultureInfo.InvariantCulture);
		case 7:
			return d.ToString("0.0000000", CultureInfo.InvariantCulture);
		case 8:
			return d.ToString("0.00000000", CultureInfo.InvariantCulture);
		case 9:
			return d.ToString("0.000000000", CultureInfo.InvariantCulture);
		case 10:
			return d.ToString("0.0000000000", CultureInfo.InvariantCulture);
		default:
			return d.ToString("0." + new string('#', len), CultureInfo.InvariantCulture);
		}
	}

	public static void AppendDoubleDigits(double d, int len, StringBuilder sb)
	{
		sb.Append(FormatDoubleDigits(d, len));
	}

	public static bool AreDoublesEqual(double dDbl1, double dDbl2)
	{
		// Compares the invariant text of the values rather than the values themselves, so NaN
		// equals NaN here because both print NaN.
		string text = dDbl1.ToString(CultureInfo.InvariantCulture);
		string strA = dDbl2.ToString(CultureInfo.InvariantCulture);
		return text.Equals(strA);
	}

	public static string FormatDouble(double d)
	{
		return d.ToString(CultureInfo.InvariantCulture);
	}

	public static string FormatDoubleInvariant(double d)
	{
		return d.ToString(CultureInfo.InvariantCulture);
	}

	public static string FormatDoubleCulture(double d, CultureInfo info)
	{
		return d.ToString(info);
	}

	public static string FormatDoubleRoundTrip(double d)
	{
		// R gives text that parses back to the same double.
		return d.ToString("R", CultureInfo.InvariantCulture);
	}

	public static string FormatSignificantDigits(double d, SignificantDigitsType mode)
	{
		// Zero, including negative zero, returns "0" before the mode is looked at.
		if (d == 0.0)
		{
			return "0";
		}
		if (mode == SignificantDigitsType.DefaultType)
		{
			return FormatDoubleCulture(d, CultureInfo.InvariantCulture);
		}
		if (mode == SignificantDigitsType.G17)
		{
			return d.ToString("G17", CultureInfo.InvariantCulture);
		}
		// Other modes start from scientific text with 15 decimals whose exponent is cut to its
		// shortest form, e.g. 1234.5 gives "1.234500000000000E+3". Here num is the index of 'E'
		// and num2 is the length of the exponent part including 'E'.
		string text = d.ToString("E15", CultureInfo.InvariantCulture);
		int num = text.LastIndexOf('E');
		text = text.Substring(0, num + 2) + text.Substring(num + 2).TrimStart('0').PadLeft(1, '0');
		int num2 = text.Length - num;
		// Exponents of three or more digits stay scientific. The checks below leave num2 as the
		// exponent's magnitude and let through only exponents from -3 to 17.
		if (num2 > 4)
		{
			return text;
		}
		bool flag = text[num + 1] == '-';
		if (num2 == 4)
		{
			// Two-digit exponents: negative ones and those of 18 or more stay scientific, while 10
			// to 17 are kept, e.g. E+12 sets num2 to 12.
			if (flag)
			{
				return text;
			}
			if (text[num + 2] > '1')
			{
				return text;
			}
			num2 = text[num + 3] - 48;
			if (num2 > 7)
			{
				return text;
			}
			num2 += 10;
		}
		else
		{
			// One-digit exponent: zero returns just the mantissa, e.g. 1.5 gives
			// "1.500000000000000", and negative exponents below -3 stay scientific.
			num2 = text[num + 2] - 48;
			if (num2 == 0)
			{
				return text.Substring(0, num);
			}
			if (flag && num2 > 3)
			{
				return text;
			}
		}
		// Negative exponent: the text becomes "0.", then exponent minus one zeros, then all 16
		// mantissa digits, e.g. 0.0012345 gives "0.001234500000000000"; a negative number gets a
		// leading minus.
		if (flag)
		{
			if (text[0] == '-')
			{
				if (num == 2)
				{
					char[] array = new char[3 + num2];
					array[0] = '-';
					array[1] = '0';
					array[2] = '.';
					for (int num3 = num2 + 1; num3 > 2; num3--)
					{
						array[num3] = '0';
					}
					array[num2 + 2] = text[1];
					return new string(array);
				}
				char[] array2 = new char[num + num2];
				array2[0] = '-';
				array2[1] = '0';
				array2[2] = '.';
				for (int num4 = num2 + 1; num4 > 2; num4--)
				{
					array2[num4] = '0';
				}
				array2[num2 + 2] = text[1];
				text.CopyTo(3, array2, num2 + 3, num - 3);
				return new string(array2);
			}
			if (num == 1)
			{
				char[] array3 = new char[2 + num2];
				array3[0] = '0';
				array3[1] = '.';
				for (int num5 = num2; num5 > 1; num5--)
				{
					array3[num5] = '0';
				}
				array3[num2 + 1] = text[0];
				return new string(array3);
			}
			char[] array4 = new char[num + num2];
			array4[0] = '0';
			array4[1] = '.';
			for (int num6 = num2; num6 > 1; num6--)
			{
				array4[num6] = '0';
			}
			array4[num2 + 1] = text[0];
			text.CopyTo(2, array4, num2 + 2, num - 2);
			return new string(array4);
		}
		if (text[0] == '-')
		{
			if (num == 2)
			{
				if (num2 > 5)
				{
					return text;
				}
				char[] array5 = new char[2 + num2];
				array5[0] = '-';
				array5[1] = text[1];
				for (int num7 = num2 + 1; num7 > 1; num7--)
				{
					array5[num7] = '0';
				}
				return new string(array5);
			}
			// Positive exponent below 15: the decimal point moves right by the exponent, e.g.
			// -1234.5 gives "-1234.500000000000".
			if (num - 3 > num2)
			{
				char[] array6 = new char[num];
				array6[0] = '-';
				array6[1] = text[1];
				text.CopyTo(3, array6, 2, num2);
				array6[2 + num2] = '.';
				text.CopyTo(3 + num2, array6, 3 + num2, num - 3 - num2);
				return new string(array6);
			}
			// An exponent of exactly 15 uses every mantissa digit, so no decimal point is written.
			if (num - 3 == num2)
			{
				char[] array7 = new char[num - 1];
				array7[0] = '-';
				array7[1] = text[1];
				text.CopyTo(3, array7, 2, num - 3);
				return new string(array7);
			}
			if (num2 - num > ((num2 <= 9) ? 1 : 2))
			{
				return text;
			}
			// Exponents 16 and 17 run past the 15 fractional digits, so zeros fill the remaining
			// integer places.
			char[] array8 = new char[num2 + 2];
			array8[0] = '-';
			array8[1] = text[1];
			text.CopyTo(3, array8, 2, num - 3);
			for (int num8 = num - 1; num8 < array8.Length; num8++)
			{
				array8[num8] = '0';
			}
			return new string(array8);
		}
		if (num == 1)
		{
			if (num2 > 5)
			{
				return text;
			}
			char[] array9 = new char[1 + num2];
			array9[0] = text[0];
			for (int num9 = num2; num9 > 0; num9--)
			{
				array9[num9] = '0';
			}
			return new string(array9);
		}
		// Same rules for a positive number, e.g. 1234.5 gives "1234.500000000000".
		if (num - 2 > num2)
		{
			char[] array10 = new char[num];
			array10[0] = text[0];
			text.CopyTo(2, array10, 1, num2);
			array10[1 + num2] = '.';
			text.CopyTo(2 + num2, array10, 2 + num2, num - 2 - num2);
			return new string(array10);
		}
		if (num - 2 == num2)
		{
			char[] array11 = new char[num - 1];
			array11[0] = text[0];
			text.CopyTo(2, array11, 1, num - 2);
			return new string(array11);
		}
		if (num2 - num > ((num2 <= 9) ? 2 : 3))
		{
			return text;
		}
		// E.g. 1E+16 gives 1 followed by 16 zeros.
		char[] array12 = new char[num2 + 1];
		array12[0] = text[0];
		text.CopyTo(2, array12, 1, num - 2);
		for (int num10 = num - 1; num10 < array12.Length; num10++)
		{
			array12[num10] = '0';
		}
		return new string(array12);
	}

	/// <summary>
	/// These format-string overloads pass no culture and so use the current culture; the
	/// CultureInfo overloads below take it explicitly.
	/// </summary>
	public static string FormatIntWith(int n, string format)
	{
		return n.ToString(format);
	}

	public static void AppendIntWith(int n, string format, StringBuilder builder)
	{
		builder.Append(n.ToString(format));
	}

	public static string FormatIntCulture(int n, string format, CultureInfo info)
	{
		return n.ToString(format, info);
	}

	public static void AppendIntCulture(int n, string format, CultureInfo info, StringBuilder builder)
	{
		builder.Append(n.ToString(format, info));
	}

	public static string FormatDoubleWith(double d, string format)
	{
		return d.ToString(format);
	}

	public static void AppendDoubleWith(double d, string format, StringBuilder builder)
	{
		builder.Append(d.ToString(format));
	}

	public static string FormatDoubleWithCulture(double d, string format, CultureInfo info)
	{
		return d.ToString(format, info);
	}

	public static void AppendDoubleWithCulture(double d, string format, CultureInfo info, StringBuilder builder)
	{
		builder.Append(d.ToString(format, info));
	}

	public static string FormatDoubleUsing(double d, string format)
	{
		return d.ToString(format);
	}

	public static void AppendDoubleUsing(double d, string format, StringBuilder builder)
	{
		builder.Append(d.ToString(format));
	}

	public static string FormatDoubleUsingCulture(double d, string format, CultureInfo info)
	{
		return d.ToString(format, info);
	}

	public static void AppendDoubleUsingCulture(double d, string format, CultureInfo info, StringBuilder builder)
	{
		builder.Append(d.ToString(format, info));
	}

	public static string FormatDoubleVariantF(double d)
	{
		return d.ToString("0.000000000", CultureInfo.InvariantCulture);
	}

	public static string FormatFloat(float f)
	{
		// The float is widened to double first, so its binary error can show: 0.1f gives
		// "0.10000000" here but "0.100000001" in FormatFloatVariant.
		return ((double)f).ToString("0.00000000", CultureInfo.InvariantCulture);
	}

	public static string FormatFloatVariant(float f)
	{
		return ((double)f).ToString("0.000000000", CultureInfo.InvariantCulture);
	}

	public static string FormatDoubleVariantH(double d)
	{
		// N2 adds group separators and two decimals, e.g. 1234.5 gives "1,234.50".
		return d.ToString("N2", CultureInfo.InvariantCulture);
	}

	public static string FormatDateWith(DateTime dt, string format, CultureInfo info)
	{
		return dt.ToString(format, info);
	}

	public static void AppendDateWith(DateTime dt, string format, CultureInfo info, StringBuilder builder)
	{
		builder.Append(dt.ToString(format, info));
	}
}
