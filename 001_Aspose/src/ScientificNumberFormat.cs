/*
 * Turns a scientific number format string into a character template with one marked digit slot,
 * then fills that template for a value. The constructor drops '#', turns '?' into spaces and
 * records the slot position. FormatValue then writes '0' into the slot for values stu accepts,
 * puts exponent text there for mantissas in a range, or leaves the slot marked.
 */
using System;
using System.Text;
using Aspose.Cells;

internal sealed class ScientificNumberFormat : NumberFormatBase
{
	/// <summary>
	/// These are the format characters after preprocessing; the constructor sets the character at
	/// digitPosition to '1'.
	/// </summary>
	private readonly char[] template;

	private readonly int digitPosition;

	public override bool Accepts(ChartFormat format)
	{
		return true;
	}

	public override FormatFlags GetKind()
	{
		return FormatFlags.Scientific;
	}

	public override NumberCategoryType GetCategory()
	{
		return NumberCategoryType.Scientific;
	}

	internal ScientificNumberFormat(FormatContext2 context, string format)
		: base(context)
	{
		char[] chars = format.ToCharArray();
		StringBuilder builder = new StringBuilder(chars.Length);
		// When aikt rewrites the format into the builder, the rewrite replaces the raw characters
		// and the builder is emptied for reuse.
		if (aikt(chars, 0, chars.Length, builder) && builder.Length > 0)
		{
			chars = StringHelper.bfha(builder);
			builder.Length = 0;
		}
		int pos = 0;
		int start = 0;
		int digitIndex = -1;
		bool hasExponent = false;
		bool hasDecimal = false;
		while (pos < chars.Length)
		{
			switch (chars[pos])
			{
			case '0':
				if (!hasDecimal)
				{
					// Characters from start to pos are not yet copied, so the slot index is
					// counted in output positions. With "0.00E+00" and no rewrite, the last '0',
					// at 7, wins and the template becomes "0.00E+01".
					digitIndex = builder.Length + pos - start;
				}
				break;
			case '.':
				// Only the first '.' after an exponent marker counts. If no '0' came before it,
				// the '.' is dropped and a StringTable string is inserted there, and that string's
				// first character becomes the slot.
				if (hasExponent && !hasDecimal)
				{
					hasDecimal = true;
					if (digitIndex < 0)
					{
						if (start < pos)
						{
							builder.Append(chars, start, pos - start);
						}
						digitIndex = builder.Length;
						builder.Append(StringTable.xjd(-301455800));
						pos++;
						start = pos;
						continue;
					}
				}
				break;
			case 'E':
			case 'e':
				hasExponent = true;
				break;
			case '#':
				if (start < pos)
				{
					builder.Append(chars, start, pos - start);
				}
				pos++;
				start = pos;
				continue;
			case '?':
				if (start < pos)
				{
					builder.Append(chars, start, pos - start);
				}
				builder.Append(' ');
				pos++;
				start = pos;
				continue;
			}
			pos++;
		}
		if (start < 1)
		{
			// Without any slot, the template gets one extra character at the end to hold it.
			if (digitIndex < 0)
			{
				digitIndex = chars.Length;
				template = new char[digitIndex + 1];
				System.Array.Copy(chars, 0, template, 0, digitIndex);
			}
			else
			{
				template = chars;
			}
		}
		else
		{
			if (start < chars.Length)
			{
				builder.Append(chars, start, chars.Length - start);
			}
			if (digitIndex < 0)
			{
				digitIndex = builder.Length;
				template = new char[digitIndex + 1];
				builder.CopyTo(0, template, 0, digitIndex);
			}
			else
			{
				template = StringHelper.bfha(builder);
			}
		}
		template[digitIndex] = '1';
		digitPosition = digitIndex;
	}

	protected override double RoundValue(double value)
	{
		if (DoubleFormatter.stu(value))
		{
			return 0.0;
		}
		// Values of size 1 up to 10.5 round to whole numbers.
		if (value >= 1.0)
		{
			if (value < 10.5)
			{
				return Math.Round(value);
			}
		}
		else if (value <= -1.0 && value > -10.5)
		{
			return Math.Round(value);
		}
		// Other values round to one significant digit, so 1234 gives 1000 and 0.047 gives 0.05.
		double magnitude = Math.Pow(10.0, (int)Math.Floor(Math.Log10(Math.Abs(value))));
		return Math.Round(value / magnitude) * magnitude;
	}

	internal override ConvertedValue FormatValue(FormatContext context, double value, FormatFlags flags)
	{
		if (DoubleFormatter.stu(value))
		{
			char[] zeroChars = new char[template.Length];
			System.Array.Copy(template, 0, zeroChars, 0, zeroChars.Length);
			zeroChars[digitPosition] = '0';
			return ConvertedValue.brti(flags, FormatInfo.alku(), zeroChars);
		}
		bool negative;
		if (value < 0.0)
		{
			negative = true;
			value = 0.0 - value;
		}
		else
		{
			negative = false;
		}
		int exponent = (int)Math.Floor(Math.Log10(value));
		if (exponent != 0)
		{
			value /= Math.Pow(10.0, exponent);
		}
		char[] result;
		// For 500 the exponent is 2 and the mantissa 5, below the 9.995 limit, so the slot is
		// replaced by aped(4). Other mantissas keep the template as is.
		if (value >= 5.0 && value < 10.0 - Math.Pow(10.0, -exponent) * 0.5)
		{
			char[] exponentChars = NumberFormatter.aped(exponent + 2).ToCharArray();
			if (negative)
			{
				// The slot character is swapped for the exponent text, with one more place for a
				// leading '-' when negative.
				result = new char[template.Length + exponentChars.Length];
				result[0] = '-';
				System.Array.Copy(template, 0, result, 1, digitPosition);
				System.Array.Copy(exponentChars, 0, result, digitPosition + 1, exponentChars.Length);
				System.Array.Copy(template, digitPosition + 1, result, digitPosition + 1 + exponentChars.Length, template.Length - digitPosition - 1);
			}
			else
			{
				result = new char[template.Length + exponentChars.Length - 1];
				System.Array.Copy(template, 0, result, 0, digitPosition);
				System.Array.Copy(exponentChars, 0, result, digitPosition, exponentChars.Length);
				System.Array.Copy(template, digitPosition + 1, result, digitPosition + exponentChars.Length, template.Length - digitPosition - 1);
			}
		}
		else if (negative)
		{
			result = new char[template.Length + 1];
			result[0] = '-';
			System.Array.Copy(template, 0, result, 1, template.Length);
		}
		else
		{
			result = new char[template.Length];
			System.Array.Copy(template, 0, result, 0, result.Length);
		}
		return ConvertedValue.brti(flags, FormatInfo.alku(), result);
	}
}
