/*
 * Holds a complex number with an imaginary-unit suffix of 'i', 'j' or none, parses it from text,
 * formats it back, and does complex arithmetic and elementary functions on it. Parse changes the
 * format's decimal character to '.', finds the sign that splits the real and imaginary parts, and
 * reads each part with invariant-culture double parsing. Binary operations build a new instance
 * whose unit comes from CombineUnits, and unary functions keep the receiver's unit.
 */
using System;

internal sealed class ParsedValue
{
	private double realPart;

	private double imaginaryPart;

	/// <summary>
	/// Holds 'i', 'j' or the null character; the null character marks a value written without a
	/// unit, such as a plain real number from Parse.
	/// </summary>
	private char unitChar;

	/// <summary>
	/// The default value is zero with unit 'i', while the two-argument constructor leaves the unit
	/// unset.
	/// </summary>
	public ParsedValue()
	{
		realPart = 0.0;
		imaginaryPart = 0.0;
		unitChar = 'i';
	}

	public ParsedValue(double real, double imaginary)
	{
		realPart = real;
		imaginaryPart = imaginary;
		unitChar = '\0';
	}

	public ParsedValue(double real, double imaginary, char unit)
	{
		realPart = real;
		imaginaryPart = imaginary;
		unitChar = unit;
	}

	public double Real()
	{
		return realPart;
	}

	public void Real(double value)
	{
		realPart = value;
	}

	public double Imaginary()
	{
		return imaginaryPart;
	}

	public void Imaginary(double value)
	{
		imaginaryPart = value;
	}

	public string GetUnitText()
	{
		if (unitChar != 0)
		{
			return unitChar.ToString();
		}
		return StringTable.xjd(-301453147);
	}

	internal char GetUnit()
	{
		return unitChar;
	}

	/// <summary>
	/// A unit matches if it is the same, if the argument is the null character, or if this value
	/// has no unit; for example this 'i' against 'j' is false, but a unitless value against 'j' is
	/// true.
	/// </summary>
	internal bool IsUnitCompatible(char unit)
	{
		if (unitChar != unit && unit != 0)
		{
			return unitChar == '\0';
		}
		return true;
	}

	/// <summary>
	/// Returns null for any text it cannot read, so callers must check for null rather than catch
	/// an exception.
	/// </summary>
	public static ParsedValue Parse(string value, ChartFormat format)
	{
		if (value.Length < 1)
		{
			return null;
		}
		string text = value.Trim();
		if (text.Length < 1)
		{
			return null;
		}
		if (text.IndexOf(format.xoy().wgn()) > -1)
		{
			return null;
		}
		// When the format's wgm character is not '.', a literal '.' is rejected and wgm is then
		// replaced by '.', so the invariant-culture parses below read the format's decimal
		// character.
		if (format.xoy().wgm() != '.')
		{
			if (text.IndexOf('.') > -1)
			{
				return null;
			}
			text = text.Replace(format.xoy().wgm(), '.');
		}
		if (text.Length == 1)
		{
			char single = text[0];
			if (single == 'i' || single == 'j')
			{
				return new ParsedValue(0.0, 1.0, single);
			}
			if (single >= '0' && single <= '9')
			{
				return new ParsedValue((int)(single - 48), 0.0);
			}
			return null;
		}
		char last = text[text.Length - 1];
		// With no unit suffix, the text is a real number only if it ends in a digit and passes
		// IsNumericString, so "5e" or "3x" gives null.
		if (last != 'i' && last != 'j')
		{
			if (last >= '0' && last <= '9' && DoubleFormatter.IsNumericString(text))
			{
				return new ParsedValue(double.Parse(text, System.Globalization.CultureInfo.InvariantCulture), 0.0);
			}
			return null;
		}
		// Two characters ending in a unit: "3i" gives 0+3i, "-i" gives 0-1i and "+i" gives 0+1i.
		if (text.Length == 2)
		{
			last = text[0];
			if (last >= '0' && last <= '9')
			{
				return new ParsedValue(0.0, last - 48, text[1]);
			}
			if (last == '-')
			{
				return new ParsedValue(0.0, -1.0, text[1]);
			}
			if (last == '+')
			{
				return new ParsedValue(0.0, 1.0, text[1]);
			}
			return null;
		}
		// Both searches skip index 0 and the unit, so a leading sign is never taken as the split;
		// when both signs occur, the later one wins.
		int signIndex = text.LastIndexOf('-', text.Length - 2, text.Length - 2);
		if (signIndex > -1)
		{
			int plusIndex = text.LastIndexOf('+', text.Length - 2, text.Length - signIndex - 2);
			if (plusIndex > signIndex)
			{
				signIndex = plusIndex;
			}
		}
		else
		{
			signIndex = text.LastIndexOf('+', text.Length - 2, text.Length - 2);
		}
		// A sign after 'e' or 'E' belongs to an exponent, so an earlier sign is looked for. For
		// "2e-3i" the '-' at 2 follows 'e' and no earlier sign exists, so signIndex becomes -1 and
		// the text is read as 0.002i.
		if (signIndex > 0 && (text[signIndex - 1] | 0x20) == 101)
		{
			int exponentPlus = text.LastIndexOf('+', signIndex - 1, signIndex);
			if (exponentPlus < 0)
			{
				signIndex = text.LastIndexOf('-', signIndex - 1, signIndex);
			}
			else
			{
				signIndex = text.LastIndexOf('-', signIndex - 1, signIndex - exponentPlus - 1);
				if (signIndex < 0)
				{
					signIndex = exponentPlus;
				}
			}
		}
		// No split sign means a pure imaginary value such as "2.5i" or "-3j".
		if (signIndex <= 0)
		{
			if (!DoubleFormatter.IsNumberInRange(text, 0, text.Length - 1))
			{
				return null;
			}
			return new ParsedValue(0.0, double.Parse(text.Substring(0, text.Length - 1), System.Globalization.CultureInfo.InvariantCulture), text[text.Length - 1]);
		}
		int imaginaryStart = signIndex;
		bool negative = false;
		// For a doubled sign such as "3-+2i", the split moves back to the first sign and its '-'
		// is kept in negative, so the parse below gives 3-2i.
		if (text[signIndex - 1] == '+')
		{
			signIndex--;
		}
		else if (text[signIndex - 1] == '-')
		{
			signIndex--;
			negative = true;
		}
		else if (char.IsWhiteSpace(text[signIndex + 1]))
		{
			// For a sign followed by whitespace, as in "3 - 2i", the sign is recorded in negative
			// and the imaginary digits start after the spaces.
			if (text[signIndex] == '-')
			{
				negative = true;
			}
			imaginaryStart += 2;
			while (char.IsWhiteSpace(text[imaginaryStart]))
			{
				imaginaryStart++;
			}
		}
		if (!DoubleFormatter.IsNumberInRange(text, 0, signIndex))
		{
			return null;
		}
		// A sign directly before the unit means an implicit coefficient: "3+i" gives 3+1i and
		// "3-i" gives 3-1i.
		if (signIndex == text.Length - 2)
		{
			return new ParsedValue(double.Parse(text.Substring(0, signIndex), System.Globalization.CultureInfo.InvariantCulture), (!negative && text[signIndex] != '-') ? 1 : (-1), text[text.Length - 1]);
		}
		if (!DoubleFormatter.IsNumberInRange(text, imaginaryStart, text.Length - 1))
		{
			return null;
		}
		// In the plain case imaginaryStart points at the sign itself, so for "1.5e-3+2j" the '+'
		// at index 6 is the split, "+2" parses to 2 and "1.5e-3" is the real part.
		double imaginaryValue = double.Parse(text.Substring(imaginaryStart, text.Length - imaginaryStart - 1), System.Globalization.CultureInfo.InvariantCulture);
		return new ParsedValue(double.Parse(text.Substring(0, signIndex), System.Globalization.CultureInfo.InvariantCulture), negative ? (-imaginaryValue) : imaginaryValue, text[text.Length - 1]);
	}

	public override string ToString()
	{
		return Format('.');
	}

	/// <summary>
	/// Parts for which IsSubnormal is true are left out, and a coefficient of exactly 1 or -1 is
	/// written as the sign alone. A negative imaginary part gets no separator string, so its sign
	/// comes from pfn's output.
	/// </summary>
	public string Format(char decimalSeparator)
	{
		if (DoubleFormatter.IsSubnormal(realPart))
		{
			if (DoubleFormatter.IsSubnormal(imaginaryPart))
			{
				return StringTable.xjd(-301355666);
			}
			if (DoubleMath.AlmostEqual(imaginaryPart, 1.0))
			{
				return GetUnitText();
			}
			if (DoubleMath.AlmostEqual(imaginaryPart, -1.0))
			{
				return StringTable.xjd(-301378435) + unitChar;
			}
			return FormatOptions.pfn(imaginaryPart, decimalSeparator) + unitChar;
		}
		if (DoubleFormatter.IsSubnormal(imaginaryPart))
		{
			return FormatOptions.pfn(realPart, decimalSeparator);
		}
		if (DoubleMath.AlmostEqual(imaginaryPart, 1.0))
		{
			return FormatOptions.pfn(realPart, decimalSeparator) + StringTable.xjd(-301418063) + unitChar;
		}
		if (DoubleMath.AlmostEqual(imaginaryPart, -1.0))
		{
			return FormatOptions.pfn(realPart, decimalSeparator) + StringTable.xjd(-301378435) + unitChar;
		}
		if (imaginaryPart > 0.0)
		{
			return FormatOptions.pfn(realPart, decimalSeparator) + StringTable.xjd(-301418063) + FormatOptions.pfn(imaginaryPart, decimalSeparator) + unitChar;
		}
		return FormatOptions.pfn(realPart, decimalSeparator) + FormatOptions.pfn(imaginaryPart, decimalSeparator) + unitChar;
	}

	/// <summary>
	/// An unset unit takes the other one, and 'j' wins over 'i': 'i' with 'j' gives 'j'.
	/// </summary>
	private char CombineUnits(char first, char second)
	{
		if (first == '\0')
		{
			return second;
		}
		if (second == '\0')
		{
			return first;
		}
		if (first != 'j' && second != 'j')
		{
			return 'i';
		}
		return 'j';
	}

	public ParsedValue Add(ParsedValue other)
	{
		double real = realPart + other.realPart;
		double imaginary = imaginaryPart + other.imaginaryPart;
		return new ParsedValue(real, imaginary, CombineUnits(unitChar, other.unitChar));
	}

	public ParsedValue Subtract(ParsedValue other)
	{
		double real = realPart - other.realPart;
		double imaginary = imaginaryPart - other.imaginaryPart;
		return new ParsedValue(real, imaginary, CombineUnits(unitChar, other.unitChar));
	}

	public ParsedValue Multiply(ParsedValue other)
	{
		// (1+2i)(3+4i) = (3-8) + (4+6)i = -5+10i.
		double real = realPart * other.realPart - imaginaryPart * other.imaginaryPart;
		double imaginary = realPart * other.imaginaryPart + imaginaryPart * other.realPart;
		return new ParsedValue(real, imaginary, CombineUnits(unitChar, other.unitChar));
	}

	public ParsedValue Divide(ParsedValue other)
	{
		// Returns null when IsSubnormal is true for both parts of the divisor. Otherwise it
		// multiplies by the conjugate: (1+2i)/(3+4i) has denominator 25 and gives 11/25 + 2/25 i =
		// 0.44+0.08i.
		if (DoubleFormatter.IsSubnormal(other.realPart) && DoubleFormatter.IsSubnormal(other.imaginaryPart))
		{
			return null;
		}
		double denominator = other.realPart * other.realPart + other.imaginaryPart * other.imaginaryPart;
		return new ParsedValue((realPart * other.realPart + imaginaryPart * other.imaginaryPart) / denominator, (imaginaryPart * other.realPart - realPart * other.imaginaryPart) / denominator, CombineUnits(unitChar, other.unitChar));
	}

	public double Magnitude()
	{
		return System.Math.Sqrt(realPart * realPart + imaginaryPart * imaginaryPart);
	}

	public ParsedValue Log()
	{
		// Gives the principal logarithm: ln of the magnitude plus i times the angle, which Atan2
		// puts in the range -π to π.
		return new ParsedValue(System.Math.Log(System.Math.Sqrt(realPart * realPart + imaginaryPart * imaginaryPart)), System.Math.Atan2(imaginaryPart, realPart), unitChar);
	}

	public ParsedValue Sqrt()
	{
		// Gives the principal root by halving the angle: for -4 the magnitude is 4 and the angle
		// π, so the result is about 0+2i, with a tiny real part from rounding cos(π/2).
		double magnitude = System.Math.Sqrt(realPart * realPart + imaginaryPart * imaginaryPart);
		double angle = System.Math.Atan2(imaginaryPart, realPart);
		return new ParsedValue(System.Math.Sqrt(magnitude) * System.Math.Cos(angle / 2.0), System.Math.Sqrt(magnitude) * System.Math.Sin(angle / 2.0), unitChar);
	}

	public ParsedValue Sin()
	{
		return new ParsedValue(System.Math.Sin(realPart) * System.Math.Cosh(imaginaryPart), System.Math.Cos(realPart) * System.Math.Sinh(imaginaryPart), unitChar);
	}

	public ParsedValue Cos()
	{
		double real = System.Math.Cos(realPart) * System.Math.Cosh(imaginaryPart);
		double imaginary = 0.0 - System.Math.Sin(realPart) * System.Math.Sinh(imaginaryPart);
		return new ParsedValue(real, imaginary, unitChar);
	}

	/// <summary>
	/// Raises the magnitude to the real exponent and multiplies the angle by it, so the angle is
	/// not reduced back to the range -π to π.
	/// </summary>
	public ParsedValue Power(double exponent)
	{
		double magnitude = System.Math.Sqrt(realPart * realPart + imaginaryPart * imaginaryPart);
		double angle = System.Math.Atan2(imaginaryPart, realPart);
		double real = System.Math.Pow(magnitude, exponent) * System.Math.Cos(exponent * angle);
		double imaginary = System.Math.Pow(magnitude, exponent) * System.Math.Sin(exponent * angle);
		return new ParsedValue(real, imaginary, unitChar);
	}

	public ParsedValue Exp()
	{
		// e to the real part scales the unit vector at the angle given by the imaginary part.
		double real = System.Math.Pow(System.Math.E, realPart) * System.Math.Cos(imaginaryPart);
		double imaginary = System.Math.Pow(System.Math.E, realPart) * System.Math.Sin(imaginaryPart);
		return new ParsedValue(real, imaginary, unitChar);
	}

	public double Argument()
	{
		return System.Math.Atan2(imaginaryPart, realPart);
	}

	public ParsedValue Conjugate()
	{
		return new ParsedValue(realPart, 0.0 - imaginaryPart, unitChar);
	}
}
