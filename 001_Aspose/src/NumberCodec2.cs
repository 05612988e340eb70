/*
 * Converts numbers between doubles, longs or decimal text and a packed 32-bit form whose low two
 * bits choose how the rest is read: 0 holds the high half of a double whose low 32 bits are zero,
 * 1 is that double divided by 100, 2 is a signed 30-bit integer, and 3 is that integer divided by
 * 100. The Decode methods unpack the form. The Set methods pick the most compact form for a value
 * and store it in a CellRecord4, either as Kind Rk with the packed int or as Kind Double. The
 * Write methods make the same choices but write little-endian bytes and return 4 for the packed
 * form or 8 for a raw double. Text input becomes a scaled integer, or an integer and fraction
 * pair, by moving its decimal point in the text, so the factor of 100 is applied without binary
 * rounding. Each double candidate passes the same test: its low 34 bits must be zero, so its top
 * 30 bits hold it exactly.
 */
using System;
using System.Globalization;
using Aspose.Cells;

/// <summary>
/// Stateless holder of static encode and decode routines; no member keeps state between calls.
/// </summary>
internal sealed class NumberCodec2
{
	public NumberCodec2()
	{
	}

	/// <summary>
	/// Reports whether the packed value decodes to a whole number. Form 2 always does. The other
	/// forms decode as DecodeDouble does and compare the result with its truncation to long. For
	/// example (200 &lt;&lt; 2) | 3 decodes to 2.0 and gives true, while (150 &lt;&lt; 2) | 3
	/// decodes to 1.5 and gives false.
	/// </summary>
	internal static bool IsExactEncoding(int rk)
	{
		switch (rk & 3)
		{
		case 1:
		{
			// Widening rk to long sign-extends it. The mask clears both the two form bits and that
			// extension before the 32 bits move into the high half of the double.
			double value = BitConverter.Int64BitsToDouble((rk & 0xFFFFFFFCL) << 32) / 100.0;
			return value == (double)(long)value;
		}
		case 2:
			return true;
		case 3:
		{
			double value2 = (double)(rk >> 2) / 100.0;
			return value2 == (double)(long)value2;
		}
		default:
		{
			// In form 0 the two low bits are already zero, so the int shifts straight into the
			// high half and the low 32 bits of the double stay zero.
			double value3 = BitConverter.Int64BitsToDouble((long)rk << 32);
			return value3 == (double)(long)value3;
		}
		}
	}

	/// <summary>
	/// Reads four bytes at offset in BitConverter's platform byte order and decodes them, so the
	/// array must hold offset + 4 bytes.
	/// </summary>
	internal static double DecodeDoubleAt(byte[] data, int offset)
	{
		return DecodeDouble(BitConverter.ToInt32(data, offset));
	}

	internal static double DecodeDouble(int rk)
	{
		// The arithmetic shift keeps the sign in forms 2 and 3: (-5 << 2) | 2 is -18, and -18 >> 2
		// gives back -5. (123 << 2) | 3 decodes to 1.23.
		switch (rk & 3)
		{
		case 1:
			return BitConverter.Int64BitsToDouble((rk & 0xFFFFFFFCL) << 32) / 100.0;
		case 2:
			return rk >> 2;
		case 3:
			return (double)(rk >> 2) / 100.0;
		default:
			return BitConverter.Int64BitsToDouble((long)rk << 32);
		}
	}

	/// <summary>
	/// Reads the packed int the same way as DecodeDoubleAt, but returns text.
	/// </summary>
	internal static string DecodeStringAt(byte[] data, int offset)
	{
		return DecodeString(BitConverter.ToInt32(data, offset));
	}

	/// <summary>
	/// Produces the decimal text of a packed value. The division by 100 is applied by moving digits
	/// around a StringTable string rather than by dividing in binary, so a form-3 value keeps
	/// exactly the digits it was built from.
	/// </summary>
	internal static string DecodeString(int rk)
	{
		switch (rk & 3)
		{
		case 1:
		{
			// Form 1 formats the undivided double, then moves its decimal point two places left in
			// the text. With no point, the whole text goes to ScaleDownText. Otherwise the integer
			// digits are scaled and the old fraction digits follow them, so "1234.5" becomes
			// ScaleDownText("1234") + "5", that is "12", the StringTable string, then "345".
			string text = NumberFormatter.ToGeneralString(BitConverter.Int64BitsToDouble((rk & 0xFFFFFFFCL) << 32));
			int dotIndex = text.IndexOf('.');
			if (dotIndex < 0)
			{
				return ScaleDownText(text);
			}
			if (dotIndex == 1)
			{
				// A single character before the point: a sign is dropped in favour of a signed
				// StringTable prefix, while a digit is kept after an unsigned prefix, and the
				// fraction digits follow.
				if (text[0] == '-')
				{
					return StringTable.GetString(-301179271) + text.Substring(2);
				}
				return StringTable.GetString(-301415971) + text[0].ToString() + text.Substring(2);
			}
			return ScaleDownText(text.Substring(0, dotIndex)) + text.Substring(dotIndex + 1);
		}
		case 2:
			// Form 2 prints the integer. Form 3 prints it and then scales the digits down, so (125
			// << 2) | 3 gives ScaleDownText("125"): "1", the StringTable string, then "25".
			return NumberFormatter.ToInvariantString(rk >> 2);
		case 3:
			return ScaleDownText(NumberFormatter.ToInvariantString(rk >> 2));
		default:
			return NumberFormatter.ToGeneralString(BitConverter.Int64BitsToDouble((long)rk << 32));
		}
	}

	/// <summary>
	/// Puts the last two digits of an integer's text behind the StringTable string at -301356944,
	/// which marks the division by 100. Shorter texts take fixed StringTable prefixes instead. "7"
	/// and "12" get a prefix in front, "0" maps to one StringTable string, and a leading minus is
	/// replaced by a signed prefix, so "-7" keeps only "7" and "-12" keeps "12". From three
	/// unsigned characters on, the split is at length − 2: "123" gives "1", the string, "23", and
	/// "-123" gives "-1", the string, "23".
	/// </summary>
	private static string ScaleDownText(string digits)
	{
		int length = digits.Length;
		switch (length)
		{
		// An empty text maps to a StringTable string of its own.
		case 0:
			return StringTable.GetString(-301415968);
		case 1:
			if (digits[0] != '0')
			{
				return StringTable.GetString(-301415971) + digits;
			}
			return StringTable.GetString(-301355666);
		case 2:
			if (digits[0] == '-')
			{
				return StringTable.GetString(-301179275) + digits[1].ToString();
			}
			return StringTable.GetString(-301416056) + digits;
		case 3:
			if (digits[0] == '-')
			{
				return StringTable.GetString(-301179294) + digits.Substring(1);
			}
			return digits[0].ToString() + StringTable.GetString(-301356944) + digits.Substring(1);
		default:
		{
			int split = digits.Length - 2;
			return digits.Substring(0, split) + StringTable.GetString(-301356944) + digits.Substring(split, 2);
		}
		}
	}

	/// <summary>
	/// Stores a long in the most compact form that holds it. Same as SetLongValueChecked with
	/// tryDouble set.
	/// </summary>
	internal static void SetLongValue(long value, CellRecord4 record)
	{
		SetLongValueChecked(value, record, true);
	}

	internal static void SetLongValueChecked(long value, CellRecord4 record, bool tryDouble)
	{
		// −536870912 to 536870911 is the signed 30-bit range, the widest that survives the two-bit
		// shift inside an int. For example, 1000 is stored as (1000 << 2) | 2 = 4002.
		if (value <= 536870911 && value >= -536870912)
		{
			record.Kind = ValueKind5.Rk;
			record.Value = (int)value << 2 | 2;
			return;
		}
		if (tryDouble)
		{
			// Outside that range, with tryDouble set, the value is tried as an exact double. When
			// its low 34 bits are zero, bits 32 and 33 are zero too, so the high half is already a
			// form-0 value. 2^40 is such a case, being a power of two with an empty mantissa.
			long bits = BitConverter.DoubleToInt64Bits(value);
			if ((bits & 0x3FFFFFFFFL) == 0L)
			{
				record.Kind = ValueKind5.Rk;
				record.Value = (int)(bits >> 32);
				return;
			}
			// Next the value times 100 is tested the same way and stored with form bit 1, so
			// decoding divides by 100 again.
			bits = BitConverter.DoubleToInt64Bits((double)value * 100.0);
			if ((bits & 0x3FFFFFFFFL) == 0L)
			{
				record.Kind = ValueKind5.Rk;
				record.Value = (int)(bits >> 32) | 1;
				return;
			}
		}
		// When no packed form fits, or tryDouble is false, the record holds the value converted to
		// double.
		record.Kind = ValueKind5.Double;
		record.Value = (double)value;
	}

	/// <summary>
	/// Chooses the form for a double in this order: zero for tiny magnitudes, a 30-bit integer, an
	/// exact form-0 double, then value times 100 as an integer or as form 1, and otherwise a plain
	/// Double.
	/// </summary>
	internal static void SetDoubleValue(double value, CellRecord4 record)
	{
		// Any magnitude below the smallest normal double, zero and subnormals included, is stored
		// as packed integer zero, (0 << 2) | 2 = 2.
		if (value < 2.2250738585072014E-308 && value > -2.2250738585072014E-308)
		{
			record.Kind = ValueKind5.Rk;
			record.Value = 2;
			return;
		}
		// The range test below uses strict comparisons, so the two end values of the 30-bit range
		// are handled here.
		if (value == 5.36870911E+08 || value == -5.36870912E+08)
		{
			record.Kind = ValueKind5.Rk;
			record.Value = (int)value << 2 | 2;
			return;
		}
		if (value < 5.36870911E+08 && value > -5.36870912E+08)
		{
			int intValue = (int)value;
			// double.Epsilon is the smallest positive double, so this test holds only when the
			// value equals its truncation. 3.0 becomes (3 << 2) | 2 = 14, while 3.5 truncates to
			// 3, differs by 0.5 and moves on.
			if (Math.Abs((double)intValue - value) < double.Epsilon)
			{
				intValue <<= 2;
				intValue |= 2;
				record.Kind = ValueKind5.Rk;
				record.Value = intValue;
				return;
			}
		}
		long bits = BitConverter.DoubleToInt64Bits(value);
		// An exact form-0 candidate. 0.5 has bits 0x3FE0000000000000, and its high half 0x3FE00000
		// is stored unchanged.
		if ((bits & 0x3FFFFFFFFL) == 0L)
		{
			record.Kind = ValueKind5.Rk;
			record.Value = (int)(bits >> 32);
		}
		else
		{
			// Values beyond double.MaxValue divided by 100 skip the scaled attempts, because
			// multiplying them by 100 would overflow.
			if (value <= 1.7976931348623156E+306 && value >= -1.7976931348623156E+306)
			{
				// The value is multiplied by 100 through its G17 text, so no binary multiplication
				// adds error. In exponent notation only the exponent changes: an exponent of −5 is
				// rewritten as −3.
				string text = NumberFormatter.ToInvariantString(value, SignificantDigitsType.G17);
				int index = text.IndexOf('E') + 1;
				if (index > 0)
				{
					text = text.Substring(0, index) + NumberFormatter.ToInvariantString(int.Parse(text.Substring(index), CultureInfo.InvariantCulture) + 2);
				}
				else
				{
					// Without an exponent, the decimal point moves two places right in the text.
					// Two fraction digits just drop the point, so "1.25" becomes "125". More
					// digits put the StringTable string after the first two, so "1.2345" becomes
					// "123", the string, then "45". No point, a trailing point or one fraction
					// digit get StringTable text appended to make up the two places.
					index = text.IndexOf('.');
					if (index < 0)
					{
						text += StringTable.GetString(-301416388);
					}
					else
					{
						switch (text.Length - index)
						{
						case 1:
							text = text.Substring(0, index) + StringTable.GetString(-301416388);
							break;
						case 2:
							text = text.Substring(0, index) + text[index + 1] + StringTable.GetString(-301355666);
							break;
						case 3:
							text = text.Substring(0, index) + text.Substring(index + 1);
							break;
						default:
							text = text.Substring(0, index) + text.Substring(index + 1, 2) + StringTable.GetString(-301356944) + text.Substring(index + 3);
							break;
						}
					}
				}
				// The parsed text is the value times 100. When it is a whole number in the 30-bit
				// range it becomes form 3, so 1.25 is stored as (125 << 2) | 3 = 503.
				double scaled = double.Parse(text, CultureInfo.InvariantCulture);
				if (scaled == 5.36870911E+08 || scaled == -5.36870912E+08)
				{
					record.Kind = ValueKind5.Rk;
					record.Value = (int)scaled << 2 | 3;
					return;
				}
				if (scaled < 5.36870911E+08 && scaled > -5.36870912E+08)
				{
					int scaledInt = (int)scaled;
					if (Math.Abs(scaled - (double)scaledInt) < double.Epsilon)
					{
						scaledInt <<= 2;
						scaledInt |= 3;
						record.Kind = ValueKind5.Rk;
						record.Value = scaledInt;
						return;
					}
				}
				// A scaled value that is not an integer may still fit form 1 if its low 34 bits
				// are zero.
				bits = BitConverter.DoubleToInt64Bits(scaled);
				if ((bits & 0x3FFFFFFFFL) == 0L)
				{
					record.Kind = ValueKind5.Rk;
					record.Value = (int)(bits >> 32) | 1;
					return;
				}
			}
			// Every packed attempt failed, so the unscaled value is stored as a plain Double.
			record.Kind = ValueKind5.Double;
			record.Value = value;
		}
	}

	/// <summary>
	/// Stores integerPart followed by the fraction digits as one decimal. With fewer than three
	/// fraction digits the pair becomes the integer text of value times 100 and goes to
	/// SetScaledIntegerText: "3" and "14" give "314", and a single digit gets StringTable text
	/// appended.
	/// </summary>
	internal static void SetSplitDecimal(string integerPart, string fraction, CellRecord4 record)
	{
		if (fraction.Length < 3)
		{
			SetScaledIntegerText((fraction.Length == 1) ? (integerPart + fraction + StringTable.GetString(-301355666)) : (integerPart + fraction), record);
			return;
		}
		// With three or more fraction digits, the decimal is parsed and tried as an exact form-0
		// double first.
		double value = double.Parse(integerPart + StringTable.GetString(-301356944) + fraction, CultureInfo.InvariantCulture);
		long bits = BitConverter.DoubleToInt64Bits(value);
		if ((bits & 0x3FFFFFFFFL) == 0L)
		{
			record.Kind = ValueKind5.Rk;
			record.Value = (int)(bits >> 32);
			return;
		}
		if (fraction.Length > 2)
		{
			// Then two fraction digits move in front of the StringTable string, which gives value
			// times 100 as text, and the result is tried as form 1. For example "12" and "345"
			// become "1234", the string, then "5".
			bits = BitConverter.DoubleToInt64Bits(double.Parse(integerPart + fraction.Substring(0, 2) + StringTable.GetString(-301356944) + fraction.Substring(2), CultureInfo.InvariantCulture));
			if ((bits & 0x3FFFFFFFFL) == 0L)
			{
				record.Kind = ValueKind5.Rk;
				record.Value = (int)(bits >> 32) | 1;
				return;
			}
		}
		// Neither exact form fits, so the parsed decimal is stored as Double.
		record.Kind = ValueKind5.Double;
		record.Value = value;
	}

	/// <summary>
	/// Stores a number given as invariant decimal text, possibly signed and in exponent notation.
	/// Its decimal point is moved in the text until it becomes an integer text or an integer and
	/// fraction pair, which then goes to SetIntegerText or SetSplitDecimal. Only exponents from −19
	/// to 19 are shifted this way; exponents from −20 to −308 and from 20 up are parsed as a double
	/// and tested directly.
	/// </summary>
	internal static void SetParsedValue(string text, CellRecord4 record)
	{
		int pos = text.IndexOf('E');
		if (pos < 0)
		{
			pos = text.IndexOf('e');
		}
		if (pos < 0)
		{
			pos = text.IndexOf('.');
			if (pos < 0)
			{
				SetIntegerText(text, record);
				return;
			}
			// Without an exponent, trailing fraction zeros are ignored, so "12.500" is passed on
			// as "12" and "5".
			for (int last = text.Length - 1; last > pos; last--)
			{
				if (text[last] != '0')
				{
					SetSplitDecimal(text.Substring(0, pos), text.Substring(pos + 1, last - pos), record);
					return;
				}
			}
			// Only zeros follow the point. A point in first position means the whole text is
			// zeros, giving packed zero; otherwise only the integer part is stored.
			if (pos == 0)
			{
				record.Kind = ValueKind5.Rk;
				record.Value = 2;
			}
			else
			{
				SetIntegerText(text.Substring(0, pos), record);
			}
			return;
		}
		// The exponent is parsed after a leading '+' is removed; a '-' stays and makes it
		// negative.
		int exponent = int.Parse((text[pos + 1] == '+') ? text.Substring(pos + 2) : text.Substring(pos + 1), CultureInfo.InvariantCulture);
		int dotIndex;
		if (exponent == 0)
		{
			// With exponent zero the mantissa is handled like text without an exponent. After the
			// zero scan, pos rests either on the point or on the exponent letter, so the substring
			// is the integer part in both cases.
			dotIndex = text.IndexOf('.');
			if (dotIndex > -1 && dotIndex < pos)
			{
				pos--;
				for (; pos > dotIndex; pos--)
				{
					if (text[pos] != '0')
					{
						SetSplitDecimal(text.Substring(0, dotIndex), text.Substring(dotIndex + 1, pos - dotIndex), record);
						return;
					}
				}
			}
			SetIntegerText(text.Substring(0, pos), record);
			return;
		}
		if (exponent < 0)
		{
			// Negative exponents down to −19 move the point left by −exponent places.
			if (exponent > -20)
			{
				dotIndex = text.IndexOf('.');
				if (dotIndex > -1 && dotIndex < pos)
				{
					pos--;
					for (; pos > dotIndex; pos--)
					{
						if (text[pos] != '0')
						{
							// With a sign, index 0 holds the '-', so the boundary is 1 − exponent
							// instead of −exponent, and the padded integer part comes from
							// StringTable at -301408577.
							if (text[0] == '-')
							{
								if (dotIndex > 1 - exponent)
								{
									SetSplitDecimal(text.Substring(0, dotIndex + exponent), text.Substring(dotIndex + exponent, -exponent) + text.Substring(dotIndex + 1, pos - dotIndex), record);
								}
								else if (dotIndex == 1 - exponent)
								{
									SetSplitDecimal(StringTable.GetString(-301408577), text.Substring(1, dotIndex - 1) + text.Substring(dotIndex + 1, pos - dotIndex), record);
								}
								else
								{
									SetSplitDecimal(StringTable.GetString(-301408577), new string('0', 1 - exponent - dotIndex) + text.Substring(1, dotIndex - 1) + text.Substring(dotIndex + 1, pos - dotIndex), record);
								}
								return;
							}
							// Unsigned example: "1234.5E-2", with the dot at 4 and exponent −2,
							// splits into "12" and "345". When the dot sits exactly −exponent
							// places in, StringTable text becomes the integer part. A shorter
							// integer part is padded with zeros, so "5.5E-3" gets the fraction
							// "0055".
							if (dotIndex > -exponent)
							{
								SetSplitDecimal(text.Substring(0, dotIndex + exponent), text.Substring(dotIndex + exponent, -exponent) + text.Substring(dotIndex + 1, pos - dotIndex), record);
							}
							else if (dotIndex == -exponent)
							{
								SetSplitDecimal(StringTable.GetString(-301355666), text.Substring(0, dotIndex) + text.Substring(dotIndex + 1, pos - dotIndex), record);
							}
							else
							{
								SetSplitDecimal(StringTable.GetString(-301355666), new string('0', -exponent - dotIndex) + text.Substring(0, dotIndex) + text.Substring(dotIndex + 1, pos - dotIndex), record);
							}
							return;
						}
					}
				}
				// No non-zero fraction digit, so pos moves onto the last integer digit. Trailing
				// zeros are then dropped one by one, each raising the exponent by one, since
				// removing a zero divides by ten. "1200E-2" ends as SetIntegerText("12"). On a
				// non-zero digit, pos becomes the digit count and the point is placed as above, so
				// "12345E-2" splits into "123" and "45".
				pos--;
				if (text[0] == '-')
				{
					// The scan stops before index 0, so the sign is never read as a digit.
					while (pos > 0)
					{
						if (text[pos] != '0')
						{
							pos++;
							if (pos > 1 - exponent)
							{
								SetSplitDecimal(text.Substring(0, pos + exponent), text.Substring(pos + exponent, -exponent), record);
							}
							else if (pos == 1 - exponent)
							{
								SetSplitDecimal(StringTable.GetString(-301408577), text.Substring(1, pos - 1), record);
							}
							else
							{
								SetSplitDecimal(StringTable.GetString(-301408577), new string('0', 1 - exponent - pos) + text.Substring(1, pos - 1), record);
							}
							return;
						}
						exponent++;
						if (exponent == 0)
						{
							SetIntegerText(text.Substring(0, pos), record);
							return;
						}
						pos--;
					}
				}
				else
				{
					while (pos > -1)
					{
						if (text[pos] != '0')
						{
							pos++;
							if (pos > -exponent)
							{
								SetSplitDecimal(text.Substring(0, pos + exponent), text.Substring(pos + exponent, -exponent), record);
							}
							else if (pos == -exponent)
							{
								SetSplitDecimal(StringTable.GetString(-301355666), text.Substring(0, pos), record);
							}
							else
							{
								SetSplitDecimal(StringTable.GetString(-301355666), new string('0', -exponent - pos) + text.Substring(0, pos), record);
							}
							return;
						}
						exponent++;
						if (exponent == 0)
						{
							SetIntegerText(text.Substring(0, pos), record);
							return;
						}
						pos--;
					}
				}
				// Every digit was zero, so the number is packed zero.
				record.Kind = ValueKind5.Rk;
				record.Value = 2;
				return;
			}
			// Below −308 the number is stored as zero; exponents from −308 to −20 go on to the
			// direct parse below.
			if (exponent < -308)
			{
				record.Kind = ValueKind5.Rk;
				record.Value = 2;
				return;
			}
		}
		else if (exponent < 20)
		{
			// Positive exponents up to 19 move the point right. "12E3" becomes "12000", "1.5E3"
			// becomes "15" plus "00", "1.25E2" becomes "125", and "1.2345E2" splits into "123" and
			// "45".
			dotIndex = text.IndexOf('.');
			if (dotIndex < 0 || dotIndex > pos)
			{
				SetIntegerText(text.Substring(0, pos) + new string('0', exponent), record);
				return;
			}
			int fractionLength = pos - dotIndex - 1;
			if (exponent > fractionLength)
			{
				SetIntegerText(text.Substring(0, dotIndex) + text.Substring(dotIndex + 1, fractionLength) + new string('0', exponent - fractionLength), record);
			}
			else if (exponent == fractionLength)
			{
				SetIntegerText(text.Substring(0, dotIndex) + text.Substring(dotIndex + 1, fractionLength), record);
			}
			else
			{
				SetSplitDecimal(text.Substring(0, dotIndex) + text.Substring(dotIndex + 1, exponent), text.Substring(dotIndex + 1 + exponent, fractionLength - exponent), record);
			}
			return;
		}
		// Exponents of 20 or more, or from −308 to −20. The text is parsed and tried as form 0.
		// Below 306 it is then rebuilt with exponent + 2 (the mantissa, a StringTable string, the
		// new exponent) to get value times 100 for form 1.
		double number = double.Parse(text, CultureInfo.InvariantCulture);
		// At exponent −308, a result below the smallest normal double is stored as packed zero.
		if (exponent == -308 && number < 2.2250738585072014E-308 && number > -2.2250738585072014E-308)
		{
			record.Kind = ValueKind5.Rk;
			record.Value = 2;
			return;
		}
		long bits = BitConverter.DoubleToInt64Bits(number);
		if ((bits & 0x3FFFFFFFFL) == 0L)
		{
			record.Kind = ValueKind5.Rk;
			record.Value = (int)(bits >> 32);
			return;
		}
		if (exponent < 306)
		{
			bits = BitConverter.DoubleToInt64Bits(double.Parse(text.Substring(0, pos) + StringTable.GetString(-301416156) + NumberFormatter.ToInvariantString(exponent + 2), CultureInfo.InvariantCulture));
			if ((bits & 0x3FFFFFFFFL) == 0L)
			{
				record.Kind = ValueKind5.Rk;
				record.Value = (int)(bits >> 32) | 1;
				return;
			}
		}
		record.Kind = ValueKind5.Double;
		record.Value = number;
	}

	/// <summary>
	/// Parses chars from start up to end as an optional '-', digits, an optional point and an
	/// optional exponent, stores the result in record and returns true. It returns false on any
	/// other character, a second point or exponent letter, a point after the exponent, an exponent
	/// letter at the end, or an exponent above 309. Several paths overwrite characters of chars in
	/// place to move the point or the exponent, so the caller's array changes. When sourceText is
	/// not null, it is parsed in place of chars wherever the unscaled value is needed.
	/// </summary>
	internal static bool TryParseNumber(char[] chars, int start, int end, CellRecord4 record, string sourceText)
	{
		bool negative;
		// A lone '-' is stored as packed zero.
		if (chars[start] == '-')
		{
			start++;
			if (start == end)
			{
				record.Kind = ValueKind5.Rk;
				record.Value = 2;
				return true;
			}
			negative = true;
		}
		else
		{
			negative = false;
		}
		// mantissa keeps up to 17 significant integer digits, firstDigit is the index of the first
		// non-zero integer digit, lastFraction the index of the last non-zero fraction digit, and
		// exponent the exponent's magnitude. The exponent's sign is read later from chars[expIndex
		// + 1].
		long mantissa = 0L;
		int firstDigit = -1;
		int dotIndex = -1;
		int lastFraction = -1;
		int exponent = 0;
		int expIndex = -1;
		for (; start < end; start++)
		{
			switch (chars[start])
			{
			case 'e':
			case 'E':
				if (expIndex > -1 || start + 1 == end)
				{
					return false;
				}
				// An exponent letter before any non-zero digit means the mantissa is zero, so the
				// result is packed zero whatever the exponent.
				if (firstDigit < 0 && lastFraction < 0)
				{
					record.Kind = ValueKind5.Rk;
					record.Value = 2;
					return true;
				}
				expIndex = start;
				// A sign after the letter is skipped here; later code finds it again at expIndex +
				// 1.
				switch (chars[start + 1])
				{
				case '-':
				case '+':
					start++;
					break;
				}
				break;
			case '.':
				if (dotIndex > -1 || expIndex > -1)
				{
					return false;
				}
				dotIndex = start;
				break;
			case '0':
				// A zero adds to the exponent only after a non-zero digit. In the integer part it
				// counts only after a non-zero digit and within 17 digits, so leading zeros never
				// set firstDigit. Fraction zeros are not recorded at all.
				if (expIndex > -1)
				{
					if (exponent > 0)
					{
						exponent *= 10;
						if (exponent > 309)
						{
							return false;
						}
					}
				}
				else if (dotIndex < 0 && mantissa > 0 && start - firstDigit < 17)
				{
					mantissa *= 10L;
				}
				break;
			case '1':
			case '2':
			case '3':
			case '4':
			case '5':
			case '6':
			case '7':
			case '8':
			case '9':
				if (expIndex > -1)
				{
					exponent = exponent * 10 + (chars[start] - 48);
					if (exponent > 309)
					{
						return false;
					}
				}
				else if (dotIndex < 0)
				{
					if (firstDigit < 0)
					{
						firstDigit = start;
						mantissa = chars[start] - 48;
					}
					else if (start - firstDigit < 17)
					{
						mantissa = mantissa * 10 + (chars[start] - 48);
					}
					else if (start - firstDigit == 17 && chars[start] > '4')
					{
						mantissa++;
					}
				}
				else
				{
					// Fraction digits are not accumulated here; only the position of the last
					// non-zero one is kept.
					lastFraction = start;
				}
				break;
			default:
				return false;
			}
		}
		// No non-zero fraction digit, so the value is mantissa times a power of ten.
		if (lastFraction < 0)
		{
			if (mantissa == 0L)
			{
				record.Kind = ValueKind5.Rk;
				record.Value = 2;
				return true;
			}
			if (expIndex < 0)
			{
				if (dotIndex < 0)
				{
					// lastFraction is reused as the count of integer digits. Up to 17 digits go to
					// SetLongValue. Beyond that, mantissa holds the first 17 digits, rounded,
					// times 10^(count − 17). "123456789012345678901" has 21 digits, so mantissa
					// 12345678901234568 is multiplied by 10^4.
					lastFraction = end - firstDigit;
				}
				else
				{
					lastFraction = dotIndex - firstDigit;
				}
				if (lastFraction > 17)
				{
					// When the last 15 digits of mantissa are all nines, the text is parsed as a
					// double and stored as Double. The chars start at firstDigit, past the sign
					// and leading zeros, so the sign is applied afterwards.
					if (mantissa % 1000000000000000L == 999999999999999L)
					{
						record.Kind = ValueKind5.Double;
						if (sourceText != null)
						{
							record.Value = double.Parse(sourceText, CultureInfo.InvariantCulture);
						}
						else
						{
							double parsed = double.Parse(new string(chars, firstDigit, end - firstDigit), CultureInfo.InvariantCulture);
							record.Value = (negative ? (0.0 - parsed) : parsed);
						}
					}
					else
					{
						SetScaledDouble((negative ? (-mantissa) : mantissa) * Math.Pow(10.0, lastFraction - 17), record);
					}
				}
				else
				{
					SetLongValue(negative ? (-mantissa) : mantissa, record);
				}
				return true;
			}
			// With an exponent and no point, the exponent letter ends the integer digits, so
			// dotIndex − firstDigit counts them in every case below.
			if (dotIndex < 0)
			{
				dotIndex = expIndex;
			}
			if (mantissa % 1000000000000000L == 999999999999999L)
			{
				record.Kind = ValueKind5.Double;
				if (sourceText != null)
				{
					record.Value = double.Parse(sourceText, CultureInfo.InvariantCulture);
				}
				else
				{
					double parsed = double.Parse(new string(chars, firstDigit, (exponent == 0) ? (expIndex - firstDigit) : (end - firstDigit)), CultureInfo.InvariantCulture);
					record.Value = (negative ? (0.0 - parsed) : parsed);
				}
				return true;
			}
			// Positive exponent: integer digits beyond 17 and the exponent add up to one power of
			// ten on the 17-digit mantissa.
			if (chars[expIndex + 1] != '-')
			{
				if (dotIndex - firstDigit > 17)
				{
					if (exponent == 0)
					{
						SetScaledDouble((negative ? (-mantissa) : mantissa) * Math.Pow(10.0, dotIndex - firstDigit - 17), record);
					}
					else
					{
						SetScaledDouble((negative ? (-mantissa) : mantissa) * Math.Pow(10.0, dotIndex - firstDigit - 17 + exponent), record);
					}
				}
				else if (exponent == 0)
				{
					SetLongValue(negative ? (-mantissa) : mantissa, record);
				}
				else
				{
					SetScaledDouble((negative ? (-mantissa) : mantissa) * Math.Pow(10.0, exponent), record);
				}
				return true;
			}
			// Negative exponent: integer digits beyond 17 are first set against the exponent,
			// leaving only the remaining negative power.
			if (dotIndex - firstDigit > 17)
			{
				if (exponent == 0)
				{
					SetScaledDouble((negative ? (-mantissa) : mantissa) * Math.Pow(10.0, dotIndex - firstDigit - 17), record);
					return true;
				}
				if (dotIndex - firstDigit - 17 > exponent)
				{
					SetScaledDouble((negative ? (-mantissa) : mantissa) * Math.Pow(10.0, dotIndex - firstDigit - 17 - exponent), record);
					return true;
				}
				exponent -= dotIndex - firstDigit - 17;
			}
			if (exponent == 0)
			{
				SetLongValue(negative ? (-mantissa) : mantissa, record);
				return true;
			}
			// An exponent of −1 either divides evenly or becomes hundredths. "125E-1" does not
			// divide by 10, so 1250 is stored as form 3 for 12.5.
			if (exponent == 1)
			{
				if (mantissa % 10L == 0L)
				{
					SetLongValue((negative ? (-mantissa) : mantissa) / 10, record);
				}
				else if (!TrySetScaledInteger((negative ? (-mantissa) : mantissa) * 10, record))
				{
					record.Kind = ValueKind5.Double;
					if (sourceText != null)
					{
						record.Value = double.Parse(sourceText, CultureInfo.InvariantCulture);
					}
					else
					{
						double parsed = double.Parse(new string(chars, firstDigit, end - firstDigit), CultureInfo.InvariantCulture);
						record.Value = (negative ? (0.0 - parsed) : parsed);
					}
				}
				return true;
			}
			// At −2 the mantissa itself counts hundredths: "125E-2" stores 125 for 1.25, and a
			// multiple of 100 is stored as an integer.
			if (exponent == 2)
			{
				if (mantissa % 100L == 0L)
				{
					SetLongValue((negative ? (-mantissa) : mantissa) / 100, record);
				}
				else if (!TrySetScaledInteger(negative ? (-mantissa) : mantissa, record))
				{
					record.Kind = ValueKind5.Double;
					if (sourceText != null)
					{
						record.Value = double.Parse(sourceText, CultureInfo.InvariantCulture);
					}
					else
					{
						double parsed = double.Parse(new string(chars, firstDigit, end - firstDigit), CultureInfo.InvariantCulture);
						record.Value = (negative ? (0.0 - parsed) : parsed);
					}
				}
				return true;
			}
			// For larger negative exponents, the power beyond hundredths is computed first.
			// Trailing zeros of mantissa are removed while that power lasts, and when it runs out
			// the remainder counts hundredths. In "12500E-3" the power left is 1, one zero removes
			// it, and 1250 is stored as form 3 for 12.5.
			exponent -= 2;
			if (exponent < Math.Min(dotIndex - firstDigit, 17))
			{
				int remaining = exponent;
				while (true)
				{
					// A non-zero digit stops the removal. exponent still holds the magnitude minus
					// 2, and any surplus digits are added back, so the exponent rewrite at the end
					// applies to the whole digit string.
					if (mantissa % 10L != 0L)
					{
						if (dotIndex - firstDigit > 17)
						{
							exponent += dotIndex - firstDigit - 17;
						}
						break;
					}
					mantissa /= 10;
					remaining--;
					if (remaining == 0)
					{
						if (mantissa % 100L == 0L)
						{
							SetLongValue((negative ? (-mantissa) : mantissa) / 100, record);
						}
						else if (!TrySetScaledInteger(negative ? (-mantissa) : mantissa, record))
						{
							record.Kind = ValueKind5.Double;
							if (sourceText != null)
							{
								record.Value = double.Parse(sourceText, CultureInfo.InvariantCulture);
							}
							else
							{
								double parsed = double.Parse(new string(chars, firstDigit, end - firstDigit), CultureInfo.InvariantCulture);
								record.Value = (negative ? (0.0 - parsed) : parsed);
							}
						}
						return true;
					}
				}
			}
			else if (dotIndex - firstDigit > 17)
			{
				exponent += dotIndex - firstDigit - 17;
			}
		}
		else if (firstDigit < 0)
		{
			if (exponent == 0)
			{
				// One or two fraction places give hundredths directly: ".5" stores 50 and ".25"
				// stores 25, both as form 3. Since lastFraction is the last non-zero digit, "0.50"
				// counts as one place.
				if (lastFraction - dotIndex == 1)
				{
					mantissa = (chars[lastFraction] - 48) * 10L;
					record.Kind = ValueKind5.Rk;
					record.Value = (int)((negative ? (-mantissa) : mantissa) << 2) | 3;
				}
				else if (lastFraction - dotIndex == 2)
				{
					mantissa = chars[lastFraction] - 48 + (chars[lastFraction - 1] - 48) * 10L;
					record.Kind = ValueKind5.Rk;
					record.Value = (int)((negative ? (-mantissa) : mantissa) << 2) | 3;
				}
				else
				{
					// Three or more places: the fraction, parsed from the point, is tried as form
					// 0. Then the point moves two places right in chars, ".12345" becoming
					// "12.345", and the result is tried as form 1 before the value is stored as
					// Double.
					double fractionValue;
					if (sourceText != null)
					{
						fractionValue = double.Parse(sourceText, CultureInfo.InvariantCulture);
					}
					else
					{
						fractionValue = double.Parse(new string(chars, dotIndex, lastFraction + 1 - dotIndex), CultureInfo.InvariantCulture);
						if (negative)
						{
							fractionValue = 0.0 - fractionValue;
						}
					}
					if (TrySetRkDouble(fractionValue, record))
					{
						return true;
					}
					chars[dotIndex] = chars[dotIndex + 1];
					chars[dotIndex + 1] = chars[dotIndex + 2];
					chars[dotIndex + 2] = '.';
					double shifted = double.Parse(new string(chars, dotIndex, lastFraction + 1 - dotIndex), CultureInfo.InvariantCulture);
					if (!TrySetRkScaled(negative ? (0.0 - shifted) : shifted, record))
					{
						record.Kind = ValueKind5.Double;
						record.Value = fractionValue;
					}
				}
				return true;
			}
			// Positive exponent on a fraction. When every fraction digit lands within hundredths
			// after the shift, the digits are gathered into mantissa, skipping leading zeros,
			// while exponent falls by one per position. ".125E1" uses three positions and leaves
			// −2, so 125 hundredths store 1.25; ".5E1" reaches 0 and stores 5.
			if (chars[expIndex + 1] != '-')
			{
				if (lastFraction - dotIndex <= exponent + 2)
				{
					for (int pos = dotIndex + 1; pos <= lastFraction; pos++)
					{
						if (firstDigit < 0)
						{
							if (chars[pos] != '0')
							{
								firstDigit = pos;
								mantissa = chars[pos] - 48;
							}
						}
						else if (pos - firstDigit < 17)
						{
							mantissa = mantissa * 10 + (chars[pos] - 48);
						}
						else
						{
							if (pos - firstDigit == 17 && chars[pos] > '4')
							{
								mantissa++;
							}
							break;
						}
						exponent--;
					}
					if (exponent == 0)
					{
						SetLongValue(negative ? (-mantissa) : mantissa, record);
					}
					else if (exponent < 0)
					{
						if (exponent == -1)
						{
							mantissa *= 10;
						}
						if (!TrySetScaledInteger(negative ? (-mantissa) : mantissa, record))
						{
							record.Kind = ValueKind5.Double;
							if (sourceText != null)
							{
								record.Value = double.Parse(sourceText, CultureInfo.InvariantCulture);
							}
							else
							{
								double parsed = double.Parse(new string(chars, dotIndex, end - dotIndex), CultureInfo.InvariantCulture);
								record.Value = (negative ? (0.0 - parsed) : parsed);
							}
						}
					}
					else if (lastFraction - firstDigit + exponent < 18)
					{
						while (exponent > 0)
						{
							mantissa *= 10;
							exponent--;
						}
						SetLongValue(negative ? (-mantissa) : mantissa, record);
					}
					else if (mantissa % 1000000000000000L == 999999999999999L)
					{
						record.Kind = ValueKind5.Double;
						if (sourceText != null)
						{
							record.Value = double.Parse(sourceText, CultureInfo.InvariantCulture);
						}
						else
						{
							double parsed = double.Parse(new string(chars, dotIndex, end - dotIndex), CultureInfo.InvariantCulture);
							record.Value = (negative ? (0.0 - parsed) : parsed);
						}
					}
					else
					{
						SetScaledDouble((negative ? (-mantissa) : mantissa) * Math.Pow(10.0, exponent), record);
					}
				}
				else
				{
					// More fraction digits than the exponent plus two. When sourceText is null,
					// the point moves exponent places in chars and the result is tried as form 0,
					// then it moves two more places for form 1. With sourceText, chars are still
					// unshifted, so exponent + 2 digits move at once. ".12345E2" becomes "12.345"
					// and then "1234.5".
					double shiftedValue;
					if (sourceText != null)
					{
						shiftedValue = double.Parse(sourceText, CultureInfo.InvariantCulture);
					}
					else
					{
						Array.Copy(chars, dotIndex + 1, chars, dotIndex, exponent);
						chars[dotIndex + exponent] = '.';
						shiftedValue = double.Parse(new string(chars, dotIndex, lastFraction - dotIndex + 1), CultureInfo.InvariantCulture);
						if (negative)
						{
							shiftedValue = 0.0 - shiftedValue;
						}
					}
					if (TrySetRkDouble(shiftedValue, record))
					{
						return true;
					}
					if (sourceText != null)
					{
						Array.Copy(chars, dotIndex + 1, chars, dotIndex, exponent + 2);
					}
					else
					{
						chars[dotIndex + exponent] = chars[dotIndex + exponent + 1];
						chars[dotIndex + exponent + 1] = chars[dotIndex + exponent + 2];
					}
					chars[dotIndex + exponent + 2] = '.';
					double scaledValue = double.Parse(new string(chars, dotIndex, lastFraction - dotIndex + 1), CultureInfo.InvariantCulture);
					if (!TrySetRkScaled(negative ? (0.0 - scaledValue) : scaledValue, record))
					{
						record.Kind = ValueKind5.Double;
						record.Value = shiftedValue;
					}
				}
				return true;
			}
			// Negative exponent on a fraction: the direct parse below starts at the point. The
			// exponent magnitude is lowered by 2 for the times-100 rewrite, and when that goes
			// negative the sign character in chars becomes '+' with magnitude 1.
			firstDigit = dotIndex;
			exponent -= 2;
			if (exponent < 0)
			{
				chars[expIndex + 1] = '+';
				exponent = -exponent;
			}
		}
		else
		{
			// Both integer and fraction digits are present. Beyond 17 integer digits, the fraction
			// lies below the kept precision, so only mantissa and the signed exponent are used.
			if (dotIndex - firstDigit > 17)
			{
				if (mantissa % 1000000000000000L == 999999999999999L)
				{
					record.Kind = ValueKind5.Double;
					if (sourceText != null)
					{
						record.Value = double.Parse(sourceText, CultureInfo.InvariantCulture);
					}
					else
					{
						double parsed = double.Parse(new string(chars, firstDigit, end - firstDigit), CultureInfo.InvariantCulture);
						record.Value = (negative ? (0.0 - parsed) : parsed);
					}
				}
				else if (exponent == 0)
				{
					SetScaledDouble((negative ? (-mantissa) : mantissa) * Math.Pow(10.0, dotIndex - firstDigit - 17), record);
				}
				else
				{
					SetScaledDouble((negative ? (-mantissa) : mantissa) * Math.Pow(10.0, dotIndex - firstDigit - 17 + ((chars[expIndex + 1] == '-') ? (-exponent) : exponent)), record);
				}
				return true;
			}
			// With exactly 17 integer digits and no exponent, the mantissa alone is the value.
			if (dotIndex - firstDigit == 17)
			{
				if (exponent == 0)
				{
					SetScaledDouble(negative ? (-mantissa) : mantissa, record);
				}
				else if (mantissa % 1000000000000000L == 999999999999999L)
				{
					record.Kind = ValueKind5.Double;
					if (sourceText != null)
					{
						record.Value = double.Parse(sourceText, CultureInfo.InvariantCulture);
					}
					else
					{
						double parsed = double.Parse(new string(chars, firstDigit, end - firstDigit), CultureInfo.InvariantCulture);
						record.Value = (negative ? (0.0 - parsed) : parsed);
					}
				}
				else
				{
					SetScaledDouble((negative ? (-mantissa) : mantissa) * Math.Pow(10.0, (chars[expIndex + 1] == '-') ? (-exponent) : exponent), record);
				}
				return true;
			}
			if (exponent == 0)
			{
				// No exponent and one or two fraction places: the value is built as hundredths,
				// "12.5" giving 1250 and "12.05" giving 1205.
				if (lastFraction - dotIndex == 1)
				{
					mantissa = mantissa * 100 + (chars[lastFraction] - 48) * 10L;
				}
				else if (lastFraction - dotIndex == 2)
				{
					mantissa = mantissa * 100 + (chars[lastFraction - 1] - 48) * 10L + (chars[lastFraction] - 48);
				}
				else
				{
					// Three or more places: the text is parsed from firstDigit and tried as form
					// 0, then the point moves two places in chars and the result is tried as form
					// 1.
					double decimalValue;
					if (sourceText != null)
					{
						decimalValue = double.Parse(sourceText, CultureInfo.InvariantCulture);
					}
					else
					{
						decimalValue = double.Parse(new string(chars, firstDigit, lastFraction + 1 - firstDigit), CultureInfo.InvariantCulture);
						if (negative)
						{
							decimalValue = 0.0 - decimalValue;
						}
					}
					if (TrySetRkDouble(decimalValue, record))
					{
						return true;
					}
					chars[dotIndex] = chars[dotIndex + 1];
					chars[dotIndex + 1] = chars[dotIndex + 2];
					chars[dotIndex + 2] = '.';
					double shifted = double.Parse(new string(chars, firstDigit, lastFraction + 1 - firstDigit), CultureInfo.InvariantCulture);
					if (!TrySetRkScaled(negative ? (0.0 - shifted) : shifted, record))
					{
						record.Kind = ValueKind5.Double;
						record.Value = decimalValue;
					}
					return true;
				}
				// The hundredths go to TrySetScaledInteger; if neither form 3 nor form 1 fits, the
				// decimal is stored as Double.
				if (!TrySetScaledInteger(negative ? (-mantissa) : mantissa, record))
				{
					record.Kind = ValueKind5.Double;
					if (sourceText != null)
					{
						record.Value = double.Parse(sourceText, CultureInfo.InvariantCulture);
					}
					else
					{
						double parsed = double.Parse(new string(chars, firstDigit, lastFraction + 1 - firstDigit), CultureInfo.InvariantCulture);
						record.Value = (negative ? (0.0 - parsed) : parsed);
					}
				}
				return true;
			}
			if (chars[expIndex + 1] != '-')
			{
				// Positive exponent with few fraction digits: they are appended to mantissa,
				// capped at 17 significant digits and rounded by the next one. "1.25E1" gives 125
				// with exponent −1, so 1250 hundredths store 12.5.
				if (lastFraction - dotIndex <= exponent + 2)
				{
					bool roundUp = false;
					if (lastFraction >= firstDigit + 18)
					{
						lastFraction = firstDigit + 17;
						roundUp = chars[lastFraction + 1] > '4';
					}
					dotIndex++;
					for (; dotIndex <= lastFraction; dotIndex++)
					{
						mantissa = mantissa * 10 + (chars[dotIndex] - 48);
						exponent--;
					}
					if (roundUp)
					{
						mantissa++;
					}
					if (exponent == 0)
					{
						SetLongValue(negative ? (-mantissa) : mantissa, record);
						return true;
					}
					if (exponent == -2)
					{
						if (TrySetScaledInteger(negative ? (-mantissa) : mantissa, record))
						{
							return true;
						}
					}
					else if (exponent == -1)
					{
						if (TrySetScaledInteger(negative ? (-mantissa * 10) : (mantissa * 10), record))
						{
							return true;
						}
					}
					else
					{
						if (lastFraction - firstDigit + exponent < 19)
						{
							while (exponent > 0)
							{
								mantissa *= 10;
								exponent--;
							}
							SetLongValue(negative ? (-mantissa) : mantissa, record);
							return true;
						}
						if (mantissa % 1000000000000000L != 999999999999999L)
						{
							SetScaledDouble((negative ? (-mantissa) : mantissa) * Math.Pow(10.0, exponent), record);
							return true;
						}
					}
					// Reached when the hundredths fit neither form 3 nor form 1, or when a
					// positive remaining exponent meets a mantissa ending in fifteen nines. The
					// text is then parsed and stored as form 0 or as Double.
					double fallback;
					if (sourceText != null)
					{
						fallback = double.Parse(sourceText, CultureInfo.InvariantCulture);
					}
					else
					{
						fallback = double.Parse(new string(chars, firstDigit, end - firstDigit), CultureInfo.InvariantCulture);
						if (negative)
						{
							fallback = 0.0 - fallback;
						}
					}
					if (!TrySetRkDouble(fallback, record))
					{
						record.Kind = ValueKind5.Double;
						record.Value = fallback;
					}
				}
				else
				{
					// Many fraction digits: the exact parse is tried as form 0, then the point
					// moves exponent + 2 places right in chars to get value times 100 for form 1.
					double exactValue;
					if (sourceText != null)
					{
						exactValue = double.Parse(sourceText, CultureInfo.InvariantCulture);
					}
					else
					{
						exactValue = double.Parse(new string(chars, firstDigit, end - firstDigit), CultureInfo.InvariantCulture);
						if (negative)
						{
							exactValue = 0.0 - exactValue;
						}
					}
					if (TrySetRkDouble(exactValue, record))
					{
						return true;
					}
					exponent += 2;
					Array.Copy(chars, dotIndex + 1, chars, dotIndex, exponent);
					chars[dotIndex + exponent] = '.';
					double movedValue = double.Parse(new string(chars, firstDigit, lastFraction - firstDigit + 1), CultureInfo.InvariantCulture);
					if (!TrySetRkScaled(negative ? (0.0 - movedValue) : movedValue, record))
					{
						record.Kind = ValueKind5.Double;
						record.Value = exactValue;
					}
				}
				return true;
			}
			if (exponent == 1 && lastFraction == dotIndex - 1 && TrySetScaledInteger(mantissa * 10 + (chars[lastFraction] - 48), record))
			{
				return true;
			}
		}
		// Shared tail, reached only with a negative exponent. The value is parsed; it is stored as
		// packed zero if not finite and as form 0 if exact. Otherwise the exponent digits after
		// the sign are overwritten with the adjusted magnitude, so the text reads as value times
		// 100 for a form-1 attempt.
		double number;
		if (sourceText != null)
		{
			number = double.Parse(sourceText, CultureInfo.InvariantCulture);
		}
		else
		{
			number = double.Parse(new string(chars, firstDigit, end - firstDigit), CultureInfo.InvariantCulture);
			if (negative)
			{
				number = 0.0 - number;
			}
		}
		if (DoubleFormatter.IsNotFinite(number))
		{
			record.Kind = ValueKind5.Rk;
			record.Value = 2;
			return true;
		}
		if (TrySetRkDouble(number, record))
		{
			return true;
		}
		// The new exponent is written after the sign with one, two or three digits, and the text
		// is cut after it, so "1E-10" reduced to 8 becomes "1E-8".
		if (exponent < 10)
		{
			expIndex += 2;
			chars[expIndex] = (char)(48 + exponent);
		}
		else if (exponent < 100)
		{
			expIndex += 3;
			chars[expIndex - 1] = (char)(48 + exponent / 10);
			chars[expIndex] = (char)(48 + exponent % 10);
		}
		else
		{
			expIndex += 4;
			chars[expIndex - 2] = (char)(48 + exponent / 100);
			exponent %= 100;
			chars[expIndex - 1] = (char)(48 + exponent / 10);
			chars[expIndex] = (char)(48 + exponent % 10);
		}
		double rewritten = double.Parse(new string(chars, firstDigit, expIndex + 1 - firstDigit), CultureInfo.InvariantCulture);
		if (!TrySetRkScaled(negative ? (0.0 - rewritten) : rewritten, record))
		{
			record.Kind = ValueKind5.Double;
			record.Value = number;
		}
		return true;
	}

	/// <summary>
	/// Stores a computed double as form 0 when exact. Otherwise it tries value times 100 as form 1,
	/// unless that product would overflow, and then falls to Double.
	/// </summary>
	private static void SetScaledDouble(double value, CellRecord4 record)
	{
		long bits = BitConverter.DoubleToInt64Bits(value);
		if ((bits & 0x3FFFFFFFFL) == 0L)
		{
			record.Kind = ValueKind5.Rk;
			record.Value = (int)(bits >> 32);
			return;
		}
		if (value <= 1.7976931348623156E+306 && value >= -1.7976931348623156E+306)
		{
			bits = BitConverter.DoubleToInt64Bits(value * 100.0);
			if ((bits & 0x3FFFFFFFFL) == 0L)
			{
				record.Kind = ValueKind5.Rk;
				record.Value = (int)(bits >> 32) | 1;
				return;
			}
		}
		record.Kind = ValueKind5.Double;
		record.Value = value;
	}

	/// <summary>
	/// Stores value as form 0 and returns true only when its low 34 bits are zero; otherwise it
	/// leaves record untouched and returns false.
	/// </summary>
	private static bool TrySetRkDouble(double value, CellRecord4 record)
	{
		long bits = BitConverter.DoubleToInt64Bits(value);
		if ((bits & 0x3FFFFFFFFL) != 0L)
		{
			return false;
		}
		record.Kind = ValueKind5.Rk;
		record.Value = (int)(bits >> 32);
		return true;
	}

	/// <summary>
	/// Same test as TrySetRkDouble, but value is already times 100, so form bit 1 is set and
	/// decoding divides it back.
	/// </summary>
	private static bool TrySetRkScaled(double value, CellRecord4 record)
	{
		long bits = BitConverter.DoubleToInt64Bits(value);
		if ((bits & 0x3FFFFFFFFL) != 0L)
		{
			return false;
		}
		record.Kind = ValueKind5.Rk;
		record.Value = (int)(bits >> 32) | 1;
		return true;
	}

	/// <summary>
	/// Takes value times 100 as a long. Within the 30-bit range it becomes form 3; otherwise its
	/// double conversion is tried as form 1. The record changes only when true is returned.
	/// </summary>
	private static bool TrySetScaledInteger(long scaled, CellRecord4 record)
	{
		if (scaled <= 536870911 && scaled >= -536870912)
		{
			record.Kind = ValueKind5.Rk;
			record.Value = (int)scaled << 2 | 3;
			return true;
		}
		// The long converts to double implicitly, and its bits reuse the same variable.
		scaled = BitConverter.DoubleToInt64Bits(scaled);
		if ((scaled & 0x3FFFFFFFFL) == 0L)
		{
			record.Kind = ValueKind5.Rk;
			record.Value = (int)(scaled >> 32) | 1;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Stores an integer text that stands for value times 100. It tries form 3, then form 1.
	/// Failing both, it inserts the StringTable string before the last two digits to get the value
	/// itself, which is stored as packed zero below the smallest normal magnitude, as form 0 if
	/// exact, or as Double.
	/// </summary>
	private static void SetScaledIntegerText(string text, CellRecord4 record)
	{
		long bits;
		if (FitsInLong(text))
		{
			bits = long.Parse(text, CultureInfo.InvariantCulture);
			if (bits <= 536870911 && bits >= -536870912)
			{
				record.Kind = ValueKind5.Rk;
				record.Value = (int)bits << 2 | 3;
				return;
			}
			bits = BitConverter.DoubleToInt64Bits(bits);
		}
		else
		{
			bits = BitConverter.DoubleToInt64Bits(double.Parse(text, CultureInfo.InvariantCulture));
		}
		if ((bits & 0x3FFFFFFFFL) == 0L)
		{
			record.Kind = ValueKind5.Rk;
			record.Value = (int)(bits >> 32) | 1;
			return;
		}
		double value = double.Parse(text.Substring(0, text.Length - 2) + StringTable.GetString(-301356944) + text.Substring(text.Length - 2), CultureInfo.InvariantCulture);
		if (value < 2.2250738585072014E-308 && value > -2.2250738585072014E-308)
		{
			record.Kind = ValueKind5.Rk;
			record.Value = 2;
			return;
		}
		bits = BitConverter.DoubleToInt64Bits(value);
		if ((bits & 0x3FFFFFFFFL) == 0L)
		{
			record.Kind = ValueKind5.Rk;
			record.Value = (int)(bits >> 32);
		}
		else
		{
			record.Kind = ValueKind5.Double;
			record.Value = value;
		}
	}

	/// <summary>
	/// Stores an integer text through SetLongValue when long.Parse cannot overflow. Otherwise it
	/// becomes a double tried as form 0 and, below the overflow bound, tried as form 1 with
	/// StringTable text appended.
	/// </summary>
	private static void SetIntegerText(string text, CellRecord4 record)
	{
		if (FitsInLong(text))
		{
			SetLongValue(long.Parse(text, CultureInfo.InvariantCulture), record);
			return;
		}
		double value = double.Parse(text, CultureInfo.InvariantCulture);
		if (value < 2.2250738585072014E-308 && value > -2.2250738585072014E-308)
		{
			record.Kind = ValueKind5.Rk;
			record.Value = 2;
			return;
		}
		long bits = BitConverter.DoubleToInt64Bits(value);
		if ((bits & 0x3FFFFFFFFL) == 0L)
		{
			record.Kind = ValueKind5.Rk;
			record.Value = (int)(bits >> 32);
			return;
		}
		if (value <= 1.7976931348623156E+306 && value >= -1.7976931348623156E+306)
		{
			bits = BitConverter.DoubleToInt64Bits(double.Parse(text + StringTable.GetString(-301416388), CultureInfo.InvariantCulture));
			if ((bits & 0x3FFFFFFFFL) == 0L)
			{
				record.Kind = ValueKind5.Rk;
				record.Value = (int)(bits >> 32) | 1;
				return;
			}
		}
		record.Kind = ValueKind5.Double;
		record.Value = value;
	}

	/// <summary>
	/// Writes the packed form of value low byte first and returns 4, or writes the 8 bytes of its
	/// double and returns 8. The buffer needs room for whichever is written. Attempts run in the
	/// same order as SetLongValue.
	/// </summary>
	internal static int WriteLong(long value, byte[] buffer, int offset)
	{
		if (value <= 536870911 && value >= -536870912)
		{
			int rk = (int)value << 2;
			rk |= 2;
			buffer[offset] = (byte)rk;
			buffer[offset + 1] = (byte)(rk >> 8);
			buffer[offset + 2] = (byte)(rk >> 16);
			buffer[offset + 3] = (byte)(rk >> 24);
			return 4;
		}
		long bits = BitConverter.DoubleToInt64Bits(value);
		if ((bits & 0x3FFFFFFFFL) == 0L)
		{
			int rk2 = (int)(bits >> 32);
			buffer[offset] = (byte)rk2;
			buffer[offset + 1] = (byte)(rk2 >> 8);
			buffer[offset + 2] = (byte)(rk2 >> 16);
			buffer[offset + 3] = (byte)(rk2 >> 24);
			return 4;
		}
		// value is reused to hold the bits of value times 100, while bits keeps the unscaled
		// double for the 8-byte case.
		value = BitConverter.DoubleToInt64Bits(value * 100.0);
		if ((value & 0x3FFFFFFFFL) == 0L)
		{
			int rk3 = (int)(value >> 32) | 1;
			buffer[offset] = (byte)rk3;
			buffer[offset + 1] = (byte)(rk3 >> 8);
			buffer[offset + 2] = (byte)(rk3 >> 16);
			buffer[offset + 3] = (byte)(rk3 >> 24);
			return 4;
		}
		buffer[offset] = (byte)bits;
		buffer[offset + 1] = (byte)(bits >> 8);
		buffer[offset + 2] = (byte)(bits >> 16);
		buffer[offset + 3] = (byte)(bits >> 24);
		buffer[offset + 4] = (byte)(bits >> 32);
		buffer[offset + 5] = (byte)(bits >> 40);
		buffer[offset + 6] = (byte)(bits >> 48);
		buffer[offset + 7] = (byte)(bits >> 56);
		return 8;
	}

	/// <summary>
	/// Follows SetDoubleValue but starts directly with the integer range test and gets value times
	/// 100 by multiplication rather than through text. Returns the byte count written, 4 or 8.
	/// </summary>
	internal static int WriteDouble(double value, byte[] buffer, int offset)
	{
		if (value == 5.36870911E+08 || value == -5.36870912E+08)
		{
			int rk = (int)value << 2;
			rk |= 2;
			buffer[offset] = (byte)rk;
			buffer[offset + 1] = (byte)(rk >> 8);
			buffer[offset + 2] = (byte)(rk >> 16);
			buffer[offset + 3] = (byte)(rk >> 24);
			return 4;
		}
		if (value < 5.36870911E+08 && value > -5.36870912E+08)
		{
			int intValue = (int)value;
			if (Math.Abs((double)intValue - value) < double.Epsilon)
			{
				intValue <<= 2;
				intValue |= 2;
				buffer[offset] = (byte)intValue;
				buffer[offset + 1] = (byte)(intValue >> 8);
				buffer[offset + 2] = (byte)(intValue >> 16);
				buffer[offset + 3] = (byte)(intValue >> 24);
				return 4;
			}
		}
		long bits = BitConverter.DoubleToInt64Bits(value);
		if ((bits & 0x3FFFFFFFFL) == 0L)
		{
			int rk2 = (int)(bits >> 32);
			buffer[offset] = (byte)rk2;
			buffer[offset + 1] = (byte)(rk2 >> 8);
			buffer[offset + 2] = (byte)(rk2 >> 16);
			buffer[offset + 3] = (byte)(rk2 >> 24);
			return 4;
		}
		if (value <= 1.7976931348623156E+306 && value >= -1.7976931348623156E+306)
		{
			// Above double.MaxValue / 100 the product would overflow, so the scaled forms are
			// skipped.
			value *= 100.0;
			if (value == 5.36870911E+08 || value == -5.36870912E+08)
			{
				int rk3 = (int)value << 2;
				rk3 |= 3;
				buffer[offset] = (byte)rk3;
				buffer[offset + 1] = (byte)(rk3 >> 8);
				buffer[offset + 2] = (byte)(rk3 >> 16);
				buffer[offset + 3] = (byte)(rk3 >> 24);
				return 4;
			}
			if (value < 5.36870911E+08 && value > -5.36870912E+08)
			{
				int scaledInt = (int)value;
				if (Math.Abs(value - (double)scaledInt) < double.Epsilon)
				{
					scaledInt <<= 2;
					scaledInt |= 3;
					buffer[offset] = (byte)scaledInt;
					buffer[offset + 1] = (byte)(scaledInt >> 8);
					buffer[offset + 2] = (byte)(scaledInt >> 16);
					buffer[offset + 3] = (byte)(scaledInt >> 24);
					return 4;
				}
			}
			long scaledBits = BitConverter.DoubleToInt64Bits(value);
			if ((scaledBits & 0x3FFFFFFFFL) == 0L)
			{
				int rk4 = (int)(scaledBits >> 32) | 1;
				buffer[offset] = (byte)rk4;
				buffer[offset + 1] = (byte)(rk4 >> 8);
				buffer[offset + 2] = (byte)(rk4 >> 16);
				buffer[offset + 3] = (byte)(rk4 >> 24);
				return 4;
			}
		}
		// bits still holds the unscaled value, since value was multiplied in place above.
		buffer[offset] = (byte)bits;
		buffer[offset + 1] = (byte)(bits >> 8);
		buffer[offset + 2] = (byte)(bits >> 16);
		buffer[offset + 3] = (byte)(bits >> 24);
		buffer[offset + 4] = (byte)(bits >> 32);
		buffer[offset + 5] = (byte)(bits >> 40);
		buffer[offset + 6] = (byte)(bits >> 48);
		buffer[offset + 7] = (byte)(bits >> 56);
		return 8;
	}

	/// <summary>
	/// Byte-writing counterpart of SetSplitDecimal, with the same steps, returning 4 or 8.
	/// </summary>
	internal static int WriteSplitDecimal(string integerPart, string fraction, byte[] buffer, int offset)
	{
		if (fraction.Length < 3)
		{
			return WriteScaledIntegerText((fraction.Length == 1) ? (integerPart + fraction + StringTable.GetString(-301355666)) : (integerPart + fraction), buffer, offset);
		}
		long bits = BitConverter.DoubleToInt64Bits(double.Parse(integerPart + StringTable.GetString(-301356944) + fraction, CultureInfo.InvariantCulture));
		if ((bits & 0x3FFFFFFFFL) == 0L)
		{
			int rk = (int)(bits >> 32);
			buffer[offset] = (byte)rk;
			buffer[offset + 1] = (byte)(rk >> 8);
			buffer[offset + 2] = (byte)(rk >> 16);
			buffer[offset + 3] = (byte)(rk >> 24);
			return 4;
		}
		if (fraction.Length > 2)
		{
			long scaledBits = BitConverter.DoubleToInt64Bits(double.Parse(integerPart + fraction.Substring(0, 2) + StringTable.GetString(-301356944) + fraction.Substring(2), CultureInfo.InvariantCulture));
			if ((scaledBits & 0x3FFFFFFFFL) == 0L)
			{
				int rk2 = (int)(scaledBits >> 32) | 1;
				buffer[offset] = (byte)rk2;
				buffer[offset + 1] = (byte)(rk2 >> 8);
				buffer[offset + 2] = (byte)(rk2 >> 16);
				buffer[offset + 3] = (byte)(rk2 >> 24);
				return 4;
			}
		}
		buffer[offset] = (byte)bits;
		buffer[offset + 1] = (byte)(bits >> 8);
		buffer[offset + 2] = (byte)(bits >> 16);
		buffer[offset + 3] = (byte)(bits >> 24);
		buffer[offset + 4] = (byte)(bits >> 32);
		buffer[offset + 5] = (byte)(bits >> 40);
		buffer[offset + 6] = (byte)(bits >> 48);
		buffer[offset + 7] = (byte)(bits >> 56);
		return 8;
	}

	/// <summary>
	/// Byte-writing counterpart of SetParsedValue, with the same point shifting for exponents from
	/// −19 to 19. Where SetParsedValue stores packed zero, it writes zero through WriteLong. All
	/// other exponents are parsed directly and tried as form 0, then as form 1 with exponent + 2.
	/// </summary>
	internal static int WriteParsedString(string text, byte[] buffer, int offset)
	{
		int pos = text.IndexOf('E');
		if (pos < 0)
		{
			pos = text.IndexOf('e');
		}
		if (pos < 0)
		{
			pos = text.IndexOf('.');
			if (pos < 0)
			{
				return WriteIntegerText(text, buffer, offset);
			}
			for (int last = text.Length - 1; last > pos; last--)
			{
				if (text[last] != '0')
				{
					return WriteSplitDecimal(text.Substring(0, pos), text.Substring(pos + 1, last - pos), buffer, offset);
				}
			}
			if (pos == 0)
			{
				return WriteLong(0L, buffer, offset);
			}
			return WriteIntegerText(text.Substring(0, pos), buffer, offset);
		}
		int exponent = int.Parse((text[pos + 1] == '+') ? text.Substring(pos + 2) : text.Substring(pos + 1), CultureInfo.InvariantCulture);
		int dotIndex;
		if (exponent == 0)
		{
			dotIndex = text.IndexOf('.');
			if (dotIndex > -1 && dotIndex < pos)
			{
				pos--;
				for (; pos > dotIndex; pos--)
				{
					if (text[pos] != '0')
					{
						return WriteSplitDecimal(text.Substring(0, dotIndex), text.Substring(dotIndex + 1, pos - dotIndex), buffer, offset);
					}
				}
			}
			return WriteIntegerText(text.Substring(0, pos), buffer, offset);
		}
		if (exponent < 0)
		{
			if (exponent > -20)
			{
				dotIndex = text.IndexOf('.');
				if (dotIndex > -1 && dotIndex < pos)
				{
					for (pos--; pos > dotIndex; pos--)
					{
						if (text[pos] != '0')
						{
							if (text[0] == '-')
							{
								if (dotIndex > 1 - exponent)
								{
									return WriteSplitDecimal(text.Substring(0, dotIndex + exponent), text.Substring(dotIndex + exponent, -exponent) + text.Substring(dotIndex + 1, pos - dotIndex), buffer, offset);
								}
								if (dotIndex == 1 - exponent)
								{
									return WriteSplitDecimal(StringTable.GetString(-301408577), text.Substring(1, dotIndex - 1) + text.Substring(dotIndex + 1, pos - dotIndex), buffer, offset);
								}
								return WriteSplitDecimal(StringTable.GetString(-301408577), new string('0', 1 - exponent - dotIndex) + text.Substring(1, dotIndex - 1) + text.Substring(dotIndex + 1, pos - dotIndex), buffer, offset);
							}
							if (dotIndex > -exponent)
							{
								return WriteSplitDecimal(text.Substring(0, dotIndex + exponent), text.Substring(dotIndex + exponent, -exponent) + text.Substring(dotIndex + 1, pos - dotIndex), buffer, offset);
							}
							if (dotIndex == -exponent)
							{
								return WriteSplitDecimal(StringTable.GetString(-301355666), text.Substring(0, dotIndex) + text.Substring(dotIndex + 1, pos - dotIndex), buffer, offset);
							}
							return WriteSplitDecimal(StringTable.GetString(-301355666), new string('0', -exponent - dotIndex) + text.Substring(0, dotIndex) + text.Substring(dotIndex + 1, pos - dotIndex), buffer, offset);
						}
					}
				}
				// One loop serves both signs: its lower bound is index 0 when the text starts with
				// '-', so the sign is never scanned.
				for (pos--; pos > ((text[0] == '-') ? 0 : -1); pos--)
				{
					if (text[pos] != '0')
					{
						pos++;
						if (text[0] == '-')
						{
							if (pos > 1 - exponent)
							{
								return WriteSplitDecimal(text.Substring(0, pos + exponent), text.Substring(pos + exponent, -exponent), buffer, offset);
							}
							if (pos == 1 - exponent)
							{
								return WriteSplitDecimal(StringTable.GetString(-301408577), text.Substring(1, pos - 1), buffer, offset);
							}
							return WriteSplitDecimal(StringTable.GetString(-301408577), new string('0', 1 - exponent - pos) + text.Substring(1, pos - 1), buffer, offset);
						}
						if (pos > -exponent)
						{
							return WriteSplitDecimal(text.Substring(0, pos + exponent), text.Substring(pos + exponent, -exponent), buffer, offset);
						}
						if (pos == -exponent)
						{
							return WriteSplitDecimal(StringTable.GetString(-301355666), text.Substring(0, pos), buffer, offset);
						}
						return WriteSplitDecimal(StringTable.GetString(-301355666), new string('0', -exponent - pos) + text.Substring(0, pos), buffer, offset);
					}
					exponent++;
					if (exponent == 0)
					{
						return WriteIntegerText(text.Substring(0, pos), buffer, offset);
					}
				}
				// Every digit was zero.
				return WriteLong(0L, buffer, offset);
			}
		}
		else if (exponent < 20)
		{
			dotIndex = text.IndexOf('.');
			if (dotIndex < 0 || dotIndex > pos)
			{
				return WriteIntegerText(text.Substring(0, pos) + new string('0', exponent), buffer, offset);
			}
			int fractionLength = pos - dotIndex - 1;
			if (exponent > fractionLength)
			{
				return WriteIntegerText(text.Substring(0, dotIndex) + text.Substring(dotIndex + 1, fractionLength) + new string('0', exponent - fractionLength), buffer, offset);
			}
			if (exponent == fractionLength)
			{
				return WriteIntegerText(text.Substring(0, dotIndex) + text.Substring(dotIndex + 1, fractionLength), buffer, offset);
			}
			return WriteSplitDecimal(text.Substring(0, dotIndex) + text.Substring(dotIndex + 1, exponent), text.Substring(dotIndex + 1 + exponent, fractionLength - exponent), buffer, offset);
		}
		// Exponents of 20 or more, or −20 and below, are parsed directly.
		long bits = BitConverter.DoubleToInt64Bits(double.Parse(text, CultureInfo.InvariantCulture));
		if ((bits & 0x3FFFFFFFFL) == 0L)
		{
			int rk = (int)(bits >> 32);
			buffer[offset] = (byte)rk;
			buffer[offset + 1] = (byte)(rk >> 8);
			buffer[offset + 2] = (byte)(rk >> 16);
			buffer[offset + 3] = (byte)(rk >> 24);
			return 4;
		}
		long scaledBits = BitConverter.DoubleToInt64Bits(double.Parse(text.Substring(0, pos) + StringTable.GetString(-301416156) + NumberFormatter.ToInvariantString(exponent + 2), CultureInfo.InvariantCulture));
		if ((scaledBits & 0x3FFFFFFFFL) == 0L)
		{
			int rk2 = (int)(scaledBits >> 32) | 1;
			buffer[offset] = (byte)rk2;
			buffer[offset + 1] = (byte)(rk2 >> 8);
			buffer[offset + 2] = (byte)(rk2 >> 16);
			buffer[offset + 3] = (byte)(rk2 >> 24);
			return 4;
		}
		buffer[offset] = (byte)bits;
		buffer[offset + 1] = (byte)(bits >> 8);
		buffer[offset + 2] = (byte)(bits >> 16);
		buffer[offset + 3] = (byte)(bits >> 24);
		buffer[offset + 4] = (byte)(bits >> 32);
		buffer[offset + 5] = (byte)(bits >> 40);
		buffer[offset + 6] = (byte)(bits >> 48);
		buffer[offset + 7] = (byte)(bits >> 56);
		return 8;
	}

	/// <summary>
	/// Decides from digit count alone whether long.Parse can read the text without overflow. Texts
	/// under 19 characters always fit. Otherwise the sign and leading zeros are skipped, and the
	/// count from the first significant digit must be under 20, or under 19 when that digit is 9,
	/// since 19-digit numbers led by 1 to 8 stay below long.MaxValue. All-zero text fits.
	/// </summary>
	private static bool FitsInLong(string text)
	{
		if (text.Length < 19)
		{
			return true;
		}
		int index = 0;
		if (text[0] == '-')
		{
			index = 1;
		}
		if (text[index] == '9')
		{
			return text.Length - index < 19;
		}
		if (text[index] != '0')
		{
			return text.Length - index < 20;
		}
		index++;
		while (index < text.Length)
		{
			if (text[index] == '9')
			{
				return text.Length - index < 19;
			}
			if (text[index] != '0')
			{
				return text.Length - index < 20;
			}
			index++;
		}
		return true;
	}

	/// <summary>
	/// Byte-writing counterpart of SetScaledIntegerText, without its tiny-magnitude step: form 3,
	/// then form 1, then the value with the StringTable string inserted.
	/// </summary>
	private static int WriteScaledIntegerText(string text, byte[] buffer, int offset)
	{
		long bits;
		if (FitsInLong(text))
		{
			bits = long.Parse(text, CultureInfo.InvariantCulture);
			if (bits <= 536870911 && bits >= -536870912)
			{
				int rk = (int)bits << 2;
				rk |= 3;
				buffer[offset] = (byte)rk;
				buffer[offset + 1] = (byte)(rk >> 8);
				buffer[offset + 2] = (byte)(rk >> 16);
				buffer[offset + 3] = (byte)(rk >> 24);
				return 4;
			}
			bits = BitConverter.DoubleToInt64Bits(bits);
			if ((bits & 0x3FFFFFFFFL) == 0L)
			{
				int rk2 = (int)(bits >> 32);
				rk2 |= 1;
				buffer[offset] = (byte)rk2;
				buffer[offset + 1] = (byte)(rk2 >> 8);
				buffer[offset + 2] = (byte)(rk2 >> 16);
				buffer[offset + 3] = (byte)(rk2 >> 24);
				return 4;
			}
		}
		else
		{
			bits = BitConverter.DoubleToInt64Bits(double.Parse(text, CultureInfo.InvariantCulture));
			if ((bits & 0x3FFFFFFFFL) == 0L)
			{
				int rk3 = (int)(bits >> 32);
				rk3 |= 1;
				buffer[offset] = (byte)rk3;
				buffer[offset + 1] = (byte)(rk3 >> 8);
				buffer[offset + 2] = (byte)(rk3 >> 16);
				buffer[offset + 3] = (byte)(rk3 >> 24);
				return 4;
			}
		}
		// bits now holds the value itself, not times 100, so both the form-0 output and the 8-byte
		// output use it.
		bits = BitConverter.DoubleToInt64Bits(double.Parse(text.Substring(0, text.Length - 2) + StringTable.GetString(-301356944) + text.Substring(text.Length - 2), CultureInfo.InvariantCulture));
		if ((bits & 0x3FFFFFFFFL) == 0L)
		{
			int rk4 = (int)(bits >> 32);
			buffer[offset] = (byte)rk4;
			buffer[offset + 1] = (byte)(rk4 >> 8);
			buffer[offset + 2] = (byte)(rk4 >> 16);
			buffer[offset + 3] = (byte)(rk4 >> 24);
			return 4;
		}
		buffer[offset] = (byte)bits;
		buffer[offset + 1] = (byte)(bits >> 8);
		buffer[offset + 2] = (byte)(bits >> 16);
		buffer[offset + 3] = (byte)(bits >> 24);
		buffer[offset + 4] = (byte)(bits >> 32);
		buffer[offset + 5] = (byte)(bits >> 40);
		buffer[offset + 6] = (byte)(bits >> 48);
		buffer[offset + 7] = (byte)(bits >> 56);
		return 8;
	}

	/// <summary>
	/// Byte-writing counterpart of SetIntegerText: WriteLong when the text fits a long, otherwise
	/// form 0, then form 1 with StringTable text appended, otherwise the 8 raw bytes.
	/// </summary>
	private static int WriteIntegerText(string text, byte[] buffer, int offset)
	{
		if (FitsInLong(text))
		{
			return WriteLong(long.Parse(text, CultureInfo.InvariantCulture), buffer, offset);
		}
		long bits = BitConverter.DoubleToInt64Bits(double.Parse(text, CultureInfo.InvariantCulture));
		if ((bits & 0x3FFFFFFFFL) == 0L)
		{
			int rk = (int)(bits >> 32);
			buffer[offset] = (byte)rk;
			buffer[offset + 1] = (byte)(rk >> 8);
			buffer[offset + 2] = (byte)(rk >> 16);
			buffer[offset + 3] = (byte)(rk >> 24);
			return 4;
		}
		long scaledBits = BitConverter.DoubleToInt64Bits(double.Parse(text + StringTable.GetString(-301416388), CultureInfo.InvariantCulture));
		if ((scaledBits & 0x3FFFFFFFFL) == 0L)
		{
			int rk2 = (int)(scaledBits >> 32);
			rk2 |= 1;
			buffer[offset] = (byte)rk2;
			buffer[offset + 1] = (byte)(rk2 >> 8);
			buffer[offset + 2] = (byte)(rk2 >> 16);
			buffer[offset + 3] = (byte)(rk2 >> 24);
			return 4;
		}
		buffer[offset] = (byte)bits;
		buffer[offset + 1] = (byte)(bits >> 8);
		buffer[offset + 2] = (byte)(bits >> 16);
		buffer[offset + 3] = (byte)(bits >> 24);
		buffer[offset + 4] = (byte)(bits >> 32);
		buffer[offset + 5] = (byte)(bits >> 40);
		buffer[offset + 6] = (byte)(bits >> 48);
		buffer[offset + 7] = (byte)(bits >> 56);
		return 8;
	}
}
