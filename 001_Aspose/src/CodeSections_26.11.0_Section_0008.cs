/*
 * Recognises numeric text in several forms and turns doubles into plain decimal strings.
 * IsNumberInRange accepts text with ',' as the group separator and '.' as the point whatever the
 * culture, while IsDecimalString and IsGroupedNumber read separators from the culture that
 * ThreadFactory.GetCulture returns. FormatDoubleWith starts from the scientific text of
 * NumberFormatter.FormatDoubleVariantH and rebuilds it: past maxDigits it keeps scientific form,
 * otherwise it moves the point, pads zeros, or both. The hex and digit helpers, SetBits and the
 * range checks stand alone and share no state.
 */
using System;
using System.Globalization;
using Aspose.Cells;

internal sealed class DoubleFormatter
{
	/// <summary>
	/// Returns value with the mask bits set when enabled is true and cleared otherwise, keeping
	/// every other bit. Example: value 5 (binary 101), mask 4, enabled false gives 1.
	/// </summary>
	internal static short SetBits(short value, bool enabled, short mask)
	{
		if (enabled)
		{
			value |= mask;
		}
		else
		{
			value &= (short)~mask;
		}
		return value;
	}

	internal static bool IsNumber(string text)
	{
		// Null and empty text return false before the regex runs, so RegexPatterns.NumericPattern
		// never sees null.
		return !string.IsNullOrEmpty(text) && RegexPatterns.NumericPattern.IsMatch(text);
	}

	internal static bool IsNumericString(string text)
	{
		// The empty check must come first because IsNumberInRange reads text[start] without
		// testing the length.
		return !string.IsNullOrEmpty(text) && DoubleFormatter.IsNumberInRange(text, 0, text.Length);
	}

	/// <summary>
	/// Scans text[start..end): optional surrounding whitespace, an optional sign, digits, ',' group
	/// separators, at most one '.', and at most one exponent. Each ',' must sit four characters
	/// after the previous one, and a '.' four after the last ','. Example: "1,234.5" passes, while
	/// "12,34" fails at the final check.
	/// </summary>
	internal static bool IsNumberInRange(string text, int start, int end)
	{
		// Leading whitespace is skipped, and a range made only of whitespace returns false here.
		if (char.IsWhiteSpace(text[start]))
		{
			while (char.IsWhiteSpace(text[start]))
			{
				start++;
				if (start == end)
				{
					return false;
				}
			}
		}
		// end becomes inclusive while trailing whitespace is trimmed and is made exclusive again
		// below; the loop stops at the latest on the non-whitespace character at start.
		end--;
		if (end > start && char.IsWhiteSpace(text[end]))
		{
			while (char.IsWhiteSpace(text[end]))
			{
				end--;
			}
		}
		end++;
		// A sign is stepped over, and a sign with nothing after it returns false.
		if ((text[start] == '-' || text[start] == '+') && ++start == end)
		{
			return false;
		}
		bool hasPoint = false;
		int lastGroup = -1;
		bool hasExponent = false;
		while (start < end)
		{
			char ch = text[start];
			switch (ch)
			{
			case ',':
				// lastGroup holds the index of the previous ','; exactly three characters must lie
				// between two separators.
				if (lastGroup > -1 && start - lastGroup != 4)
				{
					return false;
				}
				lastGroup = start;
				start++;
				break;
			case '.':
				// Only one point is allowed; text.Length here is the length of the whole string,
				// not of the range.
				if (hasPoint || text.Length == 1 || (lastGroup > -1 && start - lastGroup != 4))
				{
					return false;
				}
				hasPoint = true;
				start++;
				break;
			case 'E':
			case 'e':
				// start == 0 compares against the string start, not the range start. The marker
				// may not be last, and a sign after it must be followed by something; the marker
				// and its sign are then skipped, so the following characters go through the other
				// cases.
				if (hasExponent || start == 0 || start + 1 == end)
				{
					return false;
				}
				hasExponent = true;
				char next = text[start + 1];
				if (next == '-' || next == '+')
				{
					if (start + 2 == end)
					{
						return false;
					}
					start++;
				}
				start++;
				break;
			case '0':
			case '1':
			case '2':
			case '3':
			case '4':
			case '5':
			case '6':
			case '7':
			case '8':
			case '9':
				start++;
				break;
			default:
				return false;
			}
		}
		// When a separator was seen, exactly three characters must follow the last one up to the
		// point after it, or up to the trimmed end when no point follows it.
		return lastGroup <= -1 || end - lastGroup == 4 || text.IndexOf('.', lastGroup, end - lastGroup) != -1;
	}

	/// <summary>
	/// Accepts trimmed text made of digits, an optional leading sign, at most one point (the
	/// culture decimal separator or '.'), group separators each followed by exactly three digits
	/// and allowed only before any point, and at most one exponent followed by a digit or by a sign
	/// and a digit. The result is true only if a digit was seen, so "+" or "." alone fails.
	/// Example: with '.' as the decimal separator and ',' as the group separator, "-1,234.5e+3"
	/// passes.
	/// </summary>
	public static bool IsDecimalString(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return false;
		}
		text = text.Trim();
		if (text.Length == 0)
		{
			return false;
		}
		int pointCount = 0;
		int exponentCount = 0;
		bool hasDigit = false;
		// Only the first character of each culture separator string is compared.
		char decimalSeparator = ThreadFactory.GetCulture().NumberFormat.NumberDecimalSeparator[0];
		for (int i = 0; i < text.Length; i++)
		{
			if (text[i] >= '0' && text[i] <= '9')
			{
				hasDigit = true;
			}
			else
			{
				if (text[i] == decimalSeparator || text[i] == '.')
				{
					pointCount++;
					if (pointCount <= 1 && text.Length != 1)
					{
						continue;
					}
					return false;
				}
				else
				{
					char ch = text[i];
					if (ch != '+' && ch != '-')
					{
						if (ch != 'E' && ch != 'e')
						{
							if (pointCount != 0)
							{
								return false;
							}
							// The group separator is read from CultureInfo.CurrentCulture, while
							// the decimal separator above comes from ThreadFactory.GetCulture().
							if (text[i] != CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator[0])
							{
								return false;
							}
							if (i + 3 >= text.Length)
							{
								return false;
							}
							for (int j = 0; j < 3; j++)
							{
								if (!char.IsDigit(text[i + 1 + j]))
								{
									return false;
								}
							}
							// Together with the loop's own increment, this moves past the three
							// digits just checked.
							i += 3;
						}
						else
						{
							if (text.Length == 1 || i == 0 || i + 1 >= text.Length)
							{
								return false;
							}
							char next = text[i + 1];
							if (next == '+' || next == '-')
							{
								if (i + 2 >= text.Length)
								{
									return false;
								}
								if (!char.IsDigit(text[i + 2]))
								{
									return false;
								}
							}
							else if (next < '0' || next > '9')
							{
								return false;
							}
							exponentCount++;
							if (exponentCount > 1)
							{
								return false;
							}
							// Skips the character after the exponent marker; if it is a sign, a
							// digit after it was already checked.
							i++;
						}
					}
					else if (i != 0 || text.Length == 1)
					{
						// A sign is allowed only as the first character of text longer than one
						// character. A sign after an exponent marker never reaches here because
						// the marker case skips it.
						return false;
					}
				}
			}
		}
		return hasDigit;
	}

	/// <summary>
	/// Works like IsDecimalString, with three differences. Both separators come from
	/// ThreadFactory.GetCulture(). Only an upper-case 'E' is accepted, and it must be followed by a
	/// sign and one more character. Group separators are checked only for spacing: consecutive ones
	/// must be four characters apart, and the digits after the last one are not checked. Example:
	/// with ',' as the group separator, "1,2" passes.
	/// </summary>
	internal static bool IsGroupedNumber(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return false;
		}
		text = text.Trim();
		if (text.Length == 0)
		{
			return false;
		}
		int exponentCount = 0;
		int pointCount = 0;
		bool hasDigit = false;
		char decimalSeparator = ThreadFactory.GetCulture().NumberFormat.NumberDecimalSeparator[0];
		char groupSeparator = ThreadFactory.GetCulture().NumberFormat.NumberGroupSeparator[0];
		int lastGroup = -1;
		for (int i = 0; i < text.Length; i++)
		{
			if (text[i] >= '0' && text[i] <= '9')
			{
				hasDigit = true;
				continue;
			}
			if (text[i] == decimalSeparator)
			{
				pointCount++;
				if (pointCount <= 1 && text.Length != 1)
				{
					continue;
				}
				return false;
			}
			switch (text[i])
			{
			case '+':
			case '-':
				if (i == 0 && text.Length != 1)
				{
					continue;
				}
				return false;
			case 'E':
				// i > Length - 3 rejects a marker in the last two characters, which leaves room
				// for a sign and one more character.
				if (text.Length == 1 || i == 0 || i > text.Length - 3)
				{
					return false;
				}
				if (text[i + 1] != '+' && text[i + 1] != '-')
				{
					return false;
				}
				exponentCount++;
				if (exponentCount > 1)
				{
					return false;
				}
				i++;
				continue;
			default:
				if (text[i] != groupSeparator)
				{
					return false;
				}
				if (lastGroup != -1 && i - lastGroup != 4)
				{
					return false;
				}
				lastGroup = i;
				continue;
			}
		}
		return hasDigit;
	}

	/// <summary>
	/// Returns true for the empty string; null text throws when Length is read.
	/// </summary>
	internal static bool IsHexString(string text)
	{
		for (int i = 0; i < text.Length; i++)
		{
			if (!DoubleFormatter.IsHexDigit(text[i]))
			{
				return false;
			}
		}
		return true;
	}

	internal static bool IsHexDigit(char ch)
	{
		switch (ch)
		{
		case '0':
		case '1':
		case '2':
		case '3':
		case '4':
		case '5':
		case '6':
		case '7':
		case '8':
		case '9':
		case 'A':
		case 'B':
		case 'C':
		case 'D':
		case 'E':
		case 'F':
		case 'a':
		case 'b':
		case 'c':
		case 'd':
		case 'e':
		case 'f':
			return true;
		default:
			return false;
		}
	}

	internal static bool IsDecimalDigit(char ch)
	{
		switch (ch)
		{
		case '0':
		case '1':
		case '2':
		case '3':
		case '4':
		case '5':
		case '6':
		case '7':
		case '8':
		case '9':
			return true;
		default:
			return false;
		}
	}

	internal static int HexDigitValue(char ch)
	{
		switch (ch)
		{
		case '0':
		case '1':
		case '2':
		case '3':
		case '4':
		case '5':
		case '6':
		case '7':
		case '8':
		case '9':
			return (int)(ch - '0');
		case 'A':
		case 'B':
		case 'C':
		case 'D':
		case 'E':
		case 'F':
		case 'a':
		case 'b':
		case 'c':
		case 'd':
		case 'e':
		case 'f':
			// ch | ' ' sets bit 0x20, which turns 'A'-'F' into 'a'-'f'; subtracting 'a' and adding
			// '\n' (10) then gives the value. Example: 'B' becomes 'b', and 98 - 97 + 10 = 11.
			return (int)((ch | ' ') - 'a' + '\n');
		default:
			return -1;
		}
	}

	/// <summary>
	/// Returns a boxed double for double, int and DateTime input, with dates going through
	/// CellsHelper.GetDoubleFromDateTime with the 1904 flag. Any other type, including null, gives
	/// null.
	/// </summary>
	internal static object ToNumber(object value, bool date1904)
	{
		if (value is double)
		{
			return (double)value;
		}
		if (value is int)
		{
			return (double)((int)value);
		}
		if (value is DateTime)
		{
			return CellsHelper.GetDoubleFromDateTime((DateTime)value, date1904);
		}
		return null;
	}

	internal static string FormatDouble(double value)
	{
		// Uses '.' as the separator and int.MaxValue as the limit, so neither scientific branch
		// below is reached in practice and the output is plain decimal text.
		return DoubleFormatter.FormatDoubleWith(value, '.', int.MaxValue);
	}

	/// <summary>
	/// The text from FormatDoubleVariantH is read as an optional '-', one digit, '.', fraction
	/// digits, 'E' and an exponent, and every offset below shifts by one for a negative value. A
	/// mantissa of the form d.0 is treated as having no fraction digits. maxDigits bounds plain
	/// output: a positive exponent at or above it, or a negative one whose expansion is longer than
	/// it, keeps scientific form.
	/// </summary>
	internal static string FormatDoubleWith(double value, char separator, int maxDigits)
	{
		// Zero and every value closer to zero than the smallest normal double print as "0".
		if (DoubleFormatter.IsSubnormal(value))
		{
			return "0";
		}
		// Whole numbers that survive the int cast print as integers; for example 42.0 gives "42".
		if ((int)value == value)
		{
			return NumberFormatter.FormatInt((int)value);
		}
		bool negative = value < 0.0;
		string text = NumberFormatter.FormatDoubleVariantH(value);
		// The search for 'E' starts past the sign, the first digit and the point.
		int expIndex = text.IndexOf('E', negative ? 4 : 3);
		int exponent = int.Parse(text.Substring(expIndex + 1));
		// With exponent 0, "1.5E0" gives "1.5" and "7.0E0" gives "7".
		if (exponent == 0)
		{
			if (expIndex == (negative ? 4 : 3) && text[expIndex - 1] == '0')
			{
				return text.Substring(0, expIndex - 2);
			}
			if (separator != '.')
			{
				char[] chars = text.ToCharArray(0, expIndex);
				chars[negative ? 2 : 1] = separator;
				return new string(chars);
			}
			return text.Substring(0, expIndex);
		}
		else if (exponent >= maxDigits)
		{
			// An exponent at or above maxDigits stays scientific, with a '+' inserted after 'E'. A
			// d.0 mantissa loses its point and zero, so "-1.0E5" becomes "-1E+5"; any other
			// mantissa gets the separator swapped in for '.'.
			char[] chars;
			if (expIndex == (negative ? 4 : 3) && text[expIndex - 1] == '0')
			{
				chars = new char[text.Length - 1];
				if (negative)
				{
					chars[0] = '-';
					chars[1] = text[1];
					chars[2] = 'E';
					chars[3] = '+';
					text.CopyTo(5, chars, 4, chars.Length - 4);
				}
				else
				{
					chars[0] = text[0];
					chars[1] = 'E';
					chars[2] = '+';
					text.CopyTo(4, chars, 3, chars.Length - 3);
				}
			}
			else
			{
				chars = new char[text.Length + 1];
				expIndex++;
				text.CopyTo(0, chars, 0, expIndex);
				chars[expIndex] = '+';
				text.CopyTo(expIndex, chars, expIndex + 1, text.Length - expIndex);
				if (separator != '.')
				{
					chars[negative ? 2 : 1] = separator;
				}
			}
			return new string(chars);
		}
		else if (exponent >= expIndex - (negative ? 3 : 2))
		{
			// An exponent at or above the fraction digit count gives an integer: the digits are
			// joined and zeros are padded up to length exponent + 1, plus one for the sign.
			// Example: "1.5E10" gives "15000000000".
			char[] chars;
			if (negative)
			{
				chars = new char[exponent + 2];
				chars[0] = '-';
				chars[1] = text[1];
				text.CopyTo(3, chars, 2, expIndex - 3);
				if (exponent > expIndex - 3)
				{
					ArrayUtil.FillChars(chars, expIndex - 1, exponent + 2, '0');
				}
			}
			else
			{
				chars = new char[exponent + 1];
				chars[0] = text[0];
				text.CopyTo(2, chars, 1, expIndex - 2);
				if (exponent > expIndex - 2)
				{
					ArrayUtil.FillChars(chars, expIndex - 1, exponent + 1, '0');
				}
			}
			return new string(chars);
		}
		else if (exponent > 0)
		{
			// A smaller positive exponent moves the separator right by exponent digits without
			// changing the length. Example: "1.2345E2" gives "123.45".
			char[] chars = new char[expIndex];
			if (negative)
			{
				chars[0] = '-';
				chars[1] = text[1];
				text.CopyTo(3, chars, 2, exponent);
				chars[2 + exponent] = separator;
				text.CopyTo(3 + exponent, chars, 3 + exponent, expIndex - exponent - 3);
			}
			else
			{
				chars[0] = text[0];
				text.CopyTo(2, chars, 1, exponent);
				chars[1 + exponent] = separator;
				text.CopyTo(2 + exponent, chars, 2 + exponent, expIndex - exponent - 2);
			}
			return new string(chars);
		}
		else if (expIndex == (negative ? 4 : 3) && text[expIndex - 1] == '0')
		{
			// Negative exponent with a d.0 mantissa. If the plain form, sign excluded, would be
			// longer than maxDigits, the point and zero are dropped ("5.0E-3" gives "5E-3");
			// otherwise "5.0E-3" gives "0.005".
			char[] chars;
			if (expIndex - exponent - (negative ? 2 : 1) > maxDigits)
			{
				chars = new char[text.Length - 2];
				if (negative)
				{
					chars[0] = '-';
					chars[1] = text[1];
					text.CopyTo(4, chars, 2, chars.Length - 2);
				}
				else
				{
					chars[0] = text[0];
					text.CopyTo(3, chars, 1, chars.Length - 1);
				}
			}
			else if (negative)
			{
				chars = new char[3 - exponent];
				chars[0] = '-';
				chars[1] = '0';
				chars[2] = separator;
				if (exponent < -1)
				{
					ArrayUtil.FillChars(chars, 3, 2 - exponent, '0');
				}
				chars[2 - exponent] = text[1];
			}
			else
			{
				chars = new char[2 - exponent];
				chars[0] = '0';
				chars[1] = separator;
				if (exponent < -1)
				{
					ArrayUtil.FillChars(chars, 2, 1 - exponent, '0');
				}
				chars[1 - exponent] = text[0];
			}
			return new string(chars);
		}
		else if (expIndex - exponent - (negative ? 1 : 0) <= maxDigits)
		{
			// Other negative exponents are expanded when the plain text, sign excluded, has at
			// most maxDigits characters. Example: "1.25E-2" gives "0.0125", which is six
			// characters.
			char[] chars = new char[expIndex - exponent];
			if (negative)
			{
				chars[0] = '-';
				chars[1] = '0';
				chars[2] = separator;
				if (exponent < -1)
				{
					ArrayUtil.FillChars(chars, 3, 2 - exponent, '0');
				}
				chars[2 - exponent] = text[1];
				text.CopyTo(3, chars, 3 - exponent, expIndex - 3);
			}
			else
			{
				chars[0] = '0';
				chars[1] = separator;
				if (exponent < -1)
				{
					ArrayUtil.FillChars(chars, 2, 1 - exponent, '0');
				}
				chars[1 - exponent] = text[0];
				text.CopyTo(2, chars, 2 - exponent, expIndex - 2);
			}
			return new string(chars);
		}
		else
		{
			// When the plain form is too long, the scientific text is returned with only '.'
			// replaced by the separator.
			if (separator != '.')
			{
				return text.Replace('.', separator);
			}
			return text;
		}
	}

	internal static bool IsSubnormal(double value)
	{
		// The bound is the smallest positive normal double, so zero and the subnormals fall inside
		// the range.
		return -2.2250738585072014E-308 < value && value < 2.2250738585072014E-308;
	}

	internal static bool IsInt32Range(double value)
	{
		// Accepts values up to 0.000005 beyond each int bound, so 2147483647.000001 still counts
		// as in range.
		return -2147483648.000005 < value && value < 2147483647.000005;
	}
}
