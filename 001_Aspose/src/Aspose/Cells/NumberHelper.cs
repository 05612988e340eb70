/*
 * Static helpers that decide whether text looks like a number under three rule sets: plain digits,
 * invariant layout with comma groups and an exponent, and the current culture's separators. They
 * also classify and convert digit and hex characters and turn doubles into plain decimal text.
 * DoubleToAllPoints works from the exponential string of PalFormatter.DoubleTo15DigitsE and moves
 * its digits around the separator according to the exponent, using IsZero for the zero case. The
 * only shared state is the static regex.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Aspose.Cells
{
	internal class NumberHelper
	{
		/// <summary>
		/// In .NET, \d matches any Unicode decimal digit, not only 0-9.
		/// </summary>
		internal static Regex SimpleUnsignedIntRegex = new Regex("^\\d+$");

		/// <summary>
		/// Sets the mask bits when booleanValue is true and clears them otherwise; option 0x0005
		/// with mask 0x0004 and false gives 0x0001.
		/// </summary>
		internal static short SetBit(short option, bool booleanValue, short mask)
		{
			if (booleanValue)
			{
				option |= mask;
			}
			else
			{
				// ~mask is computed as int, so it has to be cast back to short.
				option &= (short)(~mask);
			}
			return option;
		}

		internal static bool IsSimpleUnsignedInt(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return false;
			}
			return SimpleUnsignedIntRegex.IsMatch(text);
		}

		internal static bool IsInvariantCultureNumber(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return false;
			}
			return IsInvariantCultureNumber(text, 0, text.Length);
		}

		/// <summary>
		/// Checks text[from, to); from must index a character. flag records a decimal point, flag2
		/// records an exponent, and num holds the index of the last comma.
		/// </summary>
		internal static bool IsInvariantCultureNumber(string text, int from, int to)
		{
			bool flag = false;
			bool flag2 = false;
			int num = -1;
			// Leading whitespace is skipped; a range of only whitespace is rejected.
			if (char.IsWhiteSpace(text[from]))
			{
				do
				{
					from++;
					if (from == to)
					{
						return false;
					}
				}
				while (char.IsWhiteSpace(text[from]));
			}
			to--;
			if (to > from && char.IsWhiteSpace(text[to]))
			{
				while (true)
				{
					to--;
					if (!char.IsWhiteSpace(text[to]))
					{
						break;
					}
				}
			}
			to++;
			// One optional sign is allowed; a sign on its own is rejected.
			if (text[from] == '-' || text[from] == '+')
			{
				from++;
				if (from == to)
				{
					return false;
				}
			}
			while (from < to)
			{
				switch (text[from])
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
					break;
				case ',':
					// Consecutive commas must be exactly 4 apart, leaving three digits between
					// them: in "1,234,567" the commas are at 1 and 5.
					if (num > -1 && from - num != 4)
					{
						return false;
					}
					num = from;
					break;
				case '.':
					// A point after a comma must also sit 4 past it, so "1,234.5" passes and
					// "1,23.5" fails.
					if (flag || text.Length == 1 || (num > -1 && from - num != 4))
					{
						return false;
					}
					flag = true;
					break;
				case 'E':
				case 'e':
				{
					// These position checks use the whole text, not the range; a sign right after
					// the exponent is consumed here.
					if (flag2 || from == 0 || from + 1 == text.Length)
					{
						return false;
					}
					flag2 = true;
					char c = text[from + 1];
					if (c == '+' || c == '-')
					{
						from++;
					}
					break;
				}
				default:
					return false;
				}
				from++;
			}
			// With a comma and no later point, the final group must have three digits: "1,234"
			// passes, "1,23" fails.
			if (num > -1 && text.IndexOf('.', num, to - num) < 0 && to - num != 4)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Trims the text, then accepts digits and at most one decimal separator, either the thread
		/// culture's or '.'. It also accepts a sign only at index 0, one exponent, and group
		/// separators (from CultureInfo.CurrentCulture) before any decimal point, each followed by
		/// three digits.
		/// </summary>
		public static bool IsNumber(string text)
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
			int num = 0;
			int num2 = 0;
			bool result = false;
			char c = Aspose.Cells.Internal.Porting.PalThreadUtil.GetCurrentThreadCultureInfo().NumberFormat.NumberDecimalSeparator[0];
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] >= '0' && text[i] <= '9')
				{
					result = true;
					continue;
				}
				if (text[i] == c || text[i] == '.')
				{
					num++;
					if (num > 1 || text.Length == 1)
					{
						return false;
					}
					continue;
				}
				switch (text[i])
				{
				case '+':
				case '-':
					if (i != 0 || text.Length == 1)
					{
						return false;
					}
					break;
				case 'E':
				case 'e':
				{
					// An exponent needs a following digit or a sign plus digit: "1e5" and "1e-5"
					// pass, "1e" and "1e-" fail.
					if ((text.Length != 1 && i == 0) || i + 1 >= text.Length)
					{
						return false;
					}
					char c2 = text[i + 1];
					switch (c2)
					{
					case '-':
					case '+':
						if (i + 2 >= text.Length || !char.IsDigit(text[i + 2]))
						{
							return false;
						}
						break;
					default:
						if (c2 < '0' || c2 > '9')
						{
							return false;
						}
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
						break;
					}
					num2++;
					if (num2 > 1)
					{
						return false;
					}
					// The character after the exponent was already checked, so it is skipped and a
					// sign there is not taken as a misplaced leading sign.
					i++;
					break;
				}
				default:
					if (num != 0)
					{
						return false;
					}
					if (text[i] != CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator[0])
					{
						return false;
					}
					// For "1,234" the separator is at 1 and 1+3 < 5, so the three digits are
					// checked and then skipped.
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
					i += 3;
					break;
				}
			}
			// Signs and separators do not set result, so "-." returns false.
			return result;
		}

		/// <summary>
		/// Uses only the current thread culture's decimal and group separators. The exponent must
		/// be an uppercase 'E' followed by a sign.
		/// </summary>
		internal static bool IsCurrentCultureNumber(string text)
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
			int num = 0;
			int num2 = 0;
			bool result = false;
			char c = Aspose.Cells.Internal.Porting.PalThreadUtil.GetCurrentThreadCultureInfo().NumberFormat.NumberDecimalSeparator[0];
			char c2 = Aspose.Cells.Internal.Porting.PalThreadUtil.GetCurrentThreadCultureInfo().NumberFormat.NumberGroupSeparator[0];
			int num3 = -1;
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] >= '0' && text[i] <= '9')
				{
					result = true;
					continue;
				}
				if (text[i] == c)
				{
					num++;
					if (num > 1 || text.Length == 1)
					{
						return false;
					}
					continue;
				}
				switch (text[i])
				{
				case '+':
				case '-':
					if (i != 0 || text.Length == 1)
					{
						return false;
					}
					break;
				case 'E':
					// i may be at most Length-3, leaving room for the sign and one more character:
					// "1E+5" has i=1 and length 4.
					if ((text.Length != 1 && i == 0) || i > text.Length - 3)
					{
						return false;
					}
					if (text[i + 1] != '+' && text[i + 1] != '-')
					{
						return false;
					}
					num2++;
					if (num2 > 1)
					{
						return false;
					}
					i++;
					break;
				default:
					if (text[i] != c2)
					{
						return false;
					}
					// Only the gap between consecutive group separators is checked; the groups
					// before the first separator and after the last may have any length.
					if (num3 != -1 && i - num3 != 4)
					{
						return false;
					}
					num3 = i;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// An empty string returns true because the loop never runs.
		/// </summary>
		internal static bool IsHexNumber(string c)
		{
			for (int i = 0; i < c.Length; i++)
			{
				if (!IsHexNumber(c[i]))
				{
					return false;
				}
			}
			return true;
		}

		internal static bool IsHexNumber(char c)
		{
			switch (c)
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

		internal static bool IsDigitNumber(char c)
		{
			switch (c)
			{
			default:
				return false;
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
			}
		}

		internal static int HexToNumber(char c)
		{
			switch (c)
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
				return c - 48;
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
				// c | 0x20 lowercases a letter; 'B' becomes 'b' (98), so 98 - 97 + 10 = 11.
				// Anything that is not a hex digit gives -1.
				return (c | 0x20) - 97 + 10;
			default:
				return -1;
			}
		}

		/// <summary>
		/// Returns a boxed double for double, int or DateTime, where a DateTime becomes a serial
		/// number on the 1904 or 1900 base. Any other value, including null, gives null.
		/// </summary>
		internal static object GetDoubleValue(object value, bool date1904)
		{
			if (value is double)
			{
				return (double)value;
			}
			if (value is int)
			{
				return (double)(int)value;
			}
			if (value is DateTime)
			{
				return CellsHelper.GetDoubleFromDateTime((DateTime)value, date1904);
			}
			return null;
		}

		internal static string DoubleToAllPoints(double dv)
		{
			return DoubleToAllPoints(dv, '.', int.MaxValue);
		}

		internal static string DoubleToAllPoints(double dv, char decimalSeparator, int lengthLimit)
		{
			if (IsZero(dv))
			{
				return "0";
			}
			// Whole numbers that survive the int cast are written as integer text.
			if ((int)dv == dv)
			{
				return Aspose.Cells.Internal.Porting.PalFormatter.IntToStr((int)dv);
			}
			bool flag = dv < 0.0;
			// The code reads this as a mantissa "d.ddd", with a lone digit written "d.0", then 'E'
			// and the exponent without a '+' for positive values.
			string input = Aspose.Cells.Internal.Porting.PalFormatter.DoubleTo15DigitsE(dv);
			// The search starts past "d." or "-d.", so num is the index of 'E'.
			int num = input.IndexOf('E', flag ? 4 : 3);
			int num2 = int.Parse(input.Substring(num + 1));
			// With exponent 0 the mantissa is kept, with the separator swapped in: "1.5E0" with
			// ',' gives "1,5".
			if (num2 == 0)
			{
				if (num == (flag ? 4 : 3) && input[num - 1] == '0')
				{
					return input.Substring(0, num - 2);
				}
				if (decimalSeparator != '.')
				{
					char[] array = input.ToCharArray(0, num);
					array[flag ? 2 : 1] = decimalSeparator;
					return new string(array);
				}
				return input.Substring(0, num);
			}
			// Once the exponent reaches lengthLimit, scientific form is kept and a '+' is added:
			// "1.5E20" gives "1.5E+20", and "3.0E20" drops ".0" to give "3E+20".
			if (num2 >= lengthLimit)
			{
				char[] array;
				if (num == (flag ? 4 : 3) && input[num - 1] == '0')
				{
					array = new char[input.Length - 1];
					if (flag)
					{
						array[0] = '-';
						array[1] = input[1];
						array[2] = 'E';
						array[3] = '+';
						input.CopyTo(5, array, 4, array.Length - 4);
					}
					else
					{
						array[0] = input[0];
						array[1] = 'E';
						array[2] = '+';
						input.CopyTo(4, array, 3, array.Length - 3);
					}
				}
				else
				{
					array = new char[input.Length + 1];
					num++;
					input.CopyTo(0, array, 0, num);
					array[num] = '+';
					input.CopyTo(num, array, num + 1, input.Length - num);
					if (decimalSeparator != '.')
					{
						array[flag ? 2 : 1] = decimalSeparator;
					}
				}
				return new string(array);
			}
			// Here the exponent covers every fraction digit, so the digits become an integer
			// padded with zeros. For "1.5E10", num=3 and num2=10, giving '1','5' and zeros from
			// index 2 to 10, which is "15000000000".
			if (num2 >= num - (flag ? 3 : 2))
			{
				char[] array;
				if (flag)
				{
					array = new char[num2 + 2];
					array[0] = '-';
					array[1] = input[1];
					input.CopyTo(3, array, 2, num - 3);
					if (num2 > num - 3)
					{
						Aspose.Cells.Internal.Porting.PalArrayUtil.Fill(array, num - 1, num2 + 2, '0');
					}
				}
				else
				{
					array = new char[num2 + 1];
					array[0] = input[0];
					input.CopyTo(2, array, 1, num - 2);
					if (num2 > num - 2)
					{
						Aspose.Cells.Internal.Porting.PalArrayUtil.Fill(array, num - 1, num2 + 1, '0');
					}
				}
				return new string(array);
			}
			// A smaller positive exponent moves the point num2 places right: "1.2345E2" gives
			// "123.45".
			if (num2 > 0)
			{
				char[] array2 = new char[num];
				if (flag)
				{
					array2[0] = '-';
					array2[1] = input[1];
					input.CopyTo(3, array2, 2, num2);
					array2[2 + num2] = decimalSeparator;
					input.CopyTo(3 + num2, array2, 3 + num2, num - num2 - 3);
				}
				else
				{
					array2[0] = input[0];
					input.CopyTo(2, array2, 1, num2);
					array2[1 + num2] = decimalSeparator;
					input.CopyTo(2 + num2, array2, 2 + num2, num - num2 - 2);
				}
				return new string(array2);
			}
			// For a single-digit mantissa with a negative exponent, "5.0E-3" becomes "0.005". If
			// that form would exceed lengthLimit, the result is "5E-3" instead.
			if (num == (flag ? 4 : 3) && input[num - 1] == '0')
			{
				char[] array;
				if (num - num2 > (flag ? (lengthLimit + 2) : (lengthLimit + 1)))
				{
					array = new char[input.Length - 2];
					if (flag)
					{
						array[0] = '-';
						array[1] = input[1];
						input.CopyTo(4, array, 2, array.Length - 2);
					}
					else
					{
						array[0] = input[0];
						input.CopyTo(3, array, 1, array.Length - 1);
					}
				}
				else
				{
					if (flag)
					{
						array = new char[3 - num2];
						array[0] = '-';
						array[1] = '0';
						array[2] = decimalSeparator;
						if (num2 < -1)
						{
							Aspose.Cells.Internal.Porting.PalArrayUtil.Fill(array, 3, 2 - num2, '0');
						}
						array[2 - num2] = input[1];
					}
					else
					{
						array = new char[2 - num2];
						array[0] = '0';
						array[1] = decimalSeparator;
						if (num2 < -1)
						{
							Aspose.Cells.Internal.Porting.PalArrayUtil.Fill(array, 2, 1 - num2, '0');
						}
						array[1 - num2] = input[0];
					}
				}
				return new string(array);
			}
			// num - num2 is the length of the plain form; if it exceeds the limit, the exponential
			// text is returned with the separator swapped.
			if (num - num2 > (flag ? (lengthLimit + 1) : lengthLimit))
			{
				if (decimalSeparator != '.')
				{
					return input.Replace('.', decimalSeparator);
				}
				return input;
			}
			// For "1.25E-2", num=4 and num2=-2. That gives '0', the separator, one padding zero,
			// '1', then "25", which is "0.0125".
			char[] array3 = new char[num - num2];
			if (flag)
			{
				array3[0] = '-';
				array3[1] = '0';
				array3[2] = decimalSeparator;
				if (num2 < -1)
				{
					Aspose.Cells.Internal.Porting.PalArrayUtil.Fill(array3, 3, 2 - num2, '0');
				}
				array3[2 - num2] = input[1];
				input.CopyTo(3, array3, 3 - num2, num - 3);
			}
			else
			{
				array3[0] = '0';
				array3[1] = decimalSeparator;
				if (num2 < -1)
				{
					Aspose.Cells.Internal.Porting.PalArrayUtil.Fill(array3, 2, 1 - num2, '0');
				}
				array3[1 - num2] = input[0];
				input.CopyTo(2, array3, 2 - num2, num - 2);
			}
			return new string(array3);
		}

		/// <summary>
		/// Values strictly between plus and minus the smallest normal double count as zero,
		/// including subnormals and both signed zeros.
		/// </summary>
		internal static bool IsZero(double dv)
		{
			if (dv < 2.2250738585072014E-308)
			{
				return dv > -2.2250738585072014E-308;
			}
			return false;
		}

		/// <summary>
		/// The bounds are slightly wider than int's range, so 2147483647.000001 still counts as in
		/// range.
		/// </summary>
		internal static bool InIntRange(double dv)
		{
			if (dv < 2147483647.0000052)
			{
				return dv > -2147483648.0000052;
			}
			return false;
		}
	}
}
