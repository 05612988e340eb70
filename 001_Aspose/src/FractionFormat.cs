/*
 * Formats numbers as fractions, from a number-format pattern that has an optional whole part, a
 * numerator and a denominator. The constructor splits the pattern at the '/' into an integer
 * section, a numerator section and a denominator section, and builds a sub-formatter for each. It
 * also builds a whole-number pattern, used when the fraction rounds away. The denominator section
 * gives either a fixed denominator written as digits or a count of placeholders, and that count
 * bounds the search in FindDenominator. RoundValue and FormatValue both round to the chosen
 * denominator, and FormatValue reduces the result by the greatest common divisor before joining
 * the pieces.
 */
using System;

using System.Text;

using Aspose.Cells;



internal sealed class FractionFormat : NumberFormatBase

{

	/// <summary>
	/// Formats the whole part. It is null when the pattern has no digit group before the numerator;
	/// values are then shown as improper fractions.
	/// </summary>
	private readonly NumberFormatBase integerFormat;



	/// <summary>
	/// Used instead of the full fraction when the fractional part is zero, or rounds to zero or to
	/// a whole one. It is either integerFormat itself or a pattern padded out to the width of the
	/// fraction.
	/// </summary>
	private readonly NumberFormatBase wholeNumberFormat;



	private readonly NumberFormatBase numeratorFormat;



	private readonly CharSkipper denominatorFormat;



	/// <summary>
	/// Positive when the denominator section spells out digits such as 16. Otherwise it is minus
	/// the number of denominator placeholders.
	/// </summary>
	private readonly int fixedDenominator;



	/// <summary>
	/// Exclusive upper bound for FindDenominator: ten to the power of the placeholder count. It is
	/// 0 when the denominator is fixed.
	/// </summary>
	private readonly int maxDenominator;



	/// <summary>
	/// A fraction at or below this value, ten to the power of minus the placeholder count, is shown
	/// as zero over one.
	/// </summary>
	private readonly double minFraction;



	internal FractionFormat(FormatContext2 cellsService, string format)



		: base(cellsService)

	{

		// A null pattern falls back to the service's default format.
		if (format == null)

		{

			format = cellsService.GetDefaultFormat();

		}

		char[] array = format.ToCharArray();

		StringBuilder stringBuilder = new StringBuilder(array.Length);

		// The preprocessed text replaces the pattern only when preprocessing reports success and
		// produced some text. The builder is then cleared for reuse.
		if (PreprocessFormat(array, 0, array.Length, stringBuilder) && stringBuilder.Length > 0)

		{

			array = StringHelper.ToCharArray(stringBuilder);

			stringBuilder.Length = 0;

		}

		// First pass. num5 becomes the index of '/', num4 the end of the last digit group that is
		// separated from the numerator group, and num3 the index just past the latest placeholder.
		// flag ends true only when there is an integer group and either the numerator group holds
		// a '?' or the denominator's first placeholder is '?'; it turns on padding of the
		// whole-number pattern.
		int num = 0;

		int num2 = array.Length;

		int num4 = 0;

		int num5 = -1;

		int num3 = -1;

		bool flag = false;

		bool flag4 = false;

		while (num < num2)

		{

			char c = array[num];

			switch (c)

			{

			case '0':

			case '#':

				// A placeholder after a gap starts a new group, so the previous group becomes the
				// integer part, ending at num3.
				if (num3 > 0 && num3 < num)

				{

					num4 = num3;

					flag = false;

				}

				num++;

				num3 = num;

				continue;

			case '?':

				if (num3 > 0 && num3 < num)

				{

					num4 = num3;

				}

				flag = true;

				num++;

				num3 = num;

				continue;

			case '/':

			{

				num5 = num;

				// With no earlier group there is no integer part, so scanning stops and padding
				// stays off.
				if (num4 < 1)

				{

					flag = false;

					num = num2;

					continue;

				}

				if (flag)

				{

					flag4 = true;

					num = num2;

					continue;

				}

				num++;

				num3 = -1;

				bool flag3 = true;

				while (num < num2)

				{

					switch (array[num])

					{

					case '#':

					case '0':

						num++;

						num3 = num;

						if (!flag4)

						{

							flag3 = false;

						}

						continue;

					case '?':

						flag4 = true;

						num++;

						num3 = num;

						continue;

					}

					if (num3 > -1)

					{

						// After the first denominator placeholder, the digits 1 to 9 still belong
						// to the denominator, and any other character ends the scan.
						if (array[num] > '0' && array[num] <= '9')

						{

							num++;

							num3 = num;

						}

						else

						{

							num = num2;

						}

					}

					else

					{

						num = CharSkipper.Skip(array, num, num2);

					}

				}

				if (flag4 && flag3)

				{

					flag = true;

				}

				continue;

			}

			default:

				num = CharSkipper.Skip(array, num, num2);

				break;

			}

		}

		bool result = true;

		bool flag2 = false;

		StringBuilder stringBuilder2 = new StringBuilder(array.Length);

		int num8 = 0;

		bool flag5 = true;

		num3 = -1;

		num = 0;

		int j = 0;

		// Second pass, over the integer part. result stays true only for one unbroken run of '0'
		// and '#', which gets a FixNumberFormat. A '?', '*', '_' or a gap between placeholders
		// sets it false and selects UnFixNumberFormat instead.
		if (num4 > 0)

		{

			while (num < num4)

			{

				char c = array[num];

				switch (c)

				{

				case '0':

					if (num3 > -1 && num3 < num)

					{

						result = false;

					}

					flag2 = true;

					num3 = num + 1;

					break;

				case '#':

					if (num3 > -1 && num3 < num)

					{

						result = false;

					}

					if (flag2)

					{

						// Once a '0' has appeared, every later '#' is rewritten to '0'.
						array[num] = '0';

					}

					num3 = num + 1;

					break;

				case '?':

					result = false;

					num3 = num + 1;

					break;

				case '[':

					if (j < num)

					{

						stringBuilder.Append(array, j, num - j);

					}

					// A bracketed section is copied into stringBuilder through SkipBracket, and j
					// marks where the uncopied raw text starts again.
					num = FormatInfo.SkipBracket(array, num, num2, stringBuilder, false);

					j = num;

					continue;

				case '*':

				case '_':

					result = false;

					num++;

					if (num < num2)

					{

						num++;

					}

					continue;

				default:

					// A negative return of -k-1 decodes to the next index k. j then moves there,
					// so the raw slice before it is not copied a second time.
					num = CopyLiteral(array, num, num2, j, stringBuilder);

					if (num < 0)

					{

						num = -num - 1;

						j = num;

					}

					continue;

				}

				num++;

			}

			// If anything was copied into stringBuilder, the whole-number pattern is that text
			// plus the raw tail up to num4. Otherwise it is just the raw slice.
			if (j > 0)

			{

				stringBuilder2.Append(stringBuilder.ToString());

				if (j < num4)

				{

					stringBuilder2.Append(array, j, num4 - j);

				}

			}

			else

			{

				stringBuilder2.Append(array, 0, num4);

			}

			if (result)

			{

				flag5 = true;

				integerFormat = new FixNumberFormat(FormatInfo, stringBuilder2.ToString());

			}

			else

			{

				flag5 = false;

				UnFixNumberFormat unFixedNumberFormat = new UnFixNumberFormat(FormatInfo, stringBuilder2.ToString());

				integerFormat = unFixedNumberFormat;

			}

			// When the integer part holds no '0', the last character of the whole-number pattern
			// becomes '0', so a result with no fraction still prints a digit.
			if (!flag2)

			{

				stringBuilder2[num4 - 1] = '0';

			}

			// num8 keeps the pattern's length before any fraction padding. If stringBuilder2 is
			// longer later, padding was added.
			num8 = stringBuilder2.Length;

		}

		else

		{

			integerFormat = null;

		}

		result = true;

		flag2 = false;

		num3 = -1;

		j = num4;

		// Third pass, over the numerator up to the '/'. When padding is on, each numerator
		// character adds matching filler to stringBuilder2: a string-table entry for '0', a space
		// for '?', and underscore-prefixed copies of literals.
		while (num < num5)

		{

			char c = array[num];

			switch (c)

			{

			case '0':

				flag2 = true;

				if (flag)

				{

					flag5 = false;

					stringBuilder2.Append(StringTable.Get(-301416383));

				}

				break;

			// A '#' that comes before any '0' is dropped from the numerator pattern. num3 stores
			// minus its builder position minus 2, so a '0' can be inserted there later.
			case '#':

				if (flag2)

				{

					array[num] = '0';

					break;

				}

				if (j < num)

				{

					stringBuilder.Append(array, j, num - j);

				}

				num++;

				j = num;

				num3 = -stringBuilder.Length - 2;

				continue;

			case '?':

				result = false;

				if (flag)

				{

					stringBuilder2.Append(' ');

				}

				// For a '?', num3 stores one past its position in the combined builder-plus-raw
				// text.
				num3 = stringBuilder.Length + num - j + 1;

				break;

			case '[':

				if (j < num)

				{

					stringBuilder.Append(array, j, num - j);

				}

				num = FormatInfo.SkipBracket(array, num, num2, stringBuilder, false);

				j = num;

				continue;

			case '*':

			case '_':

				result = false;

				if (flag)

				{

					flag5 = false;

					stringBuilder2.Append(array[num]);

				}

				num++;

				if (num < num2)

				{

					if (flag)

					{

						stringBuilder2.Append(array[num]);

					}

					num++;

				}

				continue;

			default:

				if (flag)

				{

					flag5 = false;

					AppendAsPadding(array, num, num2, stringBuilder2);

				}

				num = CopyLiteral(array, num, num2, j, stringBuilder);

				if (num < 0)

				{

					num = -num - 1;

					j = num;

				}

				continue;

			}

			num++;

		}

		// If the numerator had no '0', its last placeholder is turned into '0': a '?' is
		// overwritten in the builder or the raw array, and a dropped '#' is put back as '0'. For
		// example, the pattern ??/??, if preprocessing leaves it unchanged, gives the numerator
		// pattern ?0.
		if (!flag2)

		{

			if (num3 > 0)

			{

				if (stringBuilder.Length < num3)

				{

					array[j + num3 - stringBuilder.Length - 1] = '0';

				}

				else

				{

					stringBuilder[num3 - 1] = '0';

				}

			}

			else if (num3 < -1)

			{

				num3 = -num3 - 2;

				stringBuilder.Insert(num3, '0');

			}

		}

		string text;

		if (j > num4)

		{

			if (j < num5)

			{

				stringBuilder.Append(array, j, num5 - j);

			}

			text = stringBuilder.ToString();

			stringBuilder.Length = 0;

		}

		else

		{

			text = new string(array, num4, num5 - num4);

		}

		if (result)

		{

			numeratorFormat = new FixNumberFormat(FormatInfo, text);

		}

		else

		{

			UnFixNumberFormat unFixedNumberFormat2 = new UnFixNumberFormat(FormatInfo, text);

			numeratorFormat = unFixedNumberFormat2;

		}

		if (flag)

		{

			stringBuilder2.Append(StringTable.Get(-301416008));

		}

		// Fourth pass, over the denominator. num6 builds digits 1 to 9 that stand next to each
		// other, or next to a following '0', into a fixed denominator such as 16 or 100. num7
		// counts placeholders, and a placeholder that comes after a gap is replaced by a
		// string-table entry instead of being counted.
		result = true;

		flag2 = false;

		stringBuilder.Length = 0;

		num3 = -1;

		int num6 = 0;

		int num7 = 0;

		num5++;

		num = num5;

		j = num;

		while (num < num2)

		{

			char c = array[num];

			switch (c)

			{

			case '0':

				if (num3 > -1 && num3 < num)

				{

					if (j < num)

					{

						stringBuilder.Append(array, j, num - j);

					}

					stringBuilder.Append(StringTable.Get(-301416009));

					j = num + 1;

				}

				else

				{

					flag2 = true;

					num7++;

					if (num6 > 0)

					{

						num6 *= 10;

					}

					num3 = num + 1;

				}

				flag5 = false;

				stringBuilder2.Append(StringTable.Get(-301416383));

				break;

			case '#':

				if (num3 > -1 && num3 < num)

				{

					if (j < num)

					{

						stringBuilder.Append(array, j, num - j);

					}

					stringBuilder.Append(StringTable.Get(-301416009));

					j = num + 1;

				}

				else

				{

					if (flag2)

					{

						array[num] = '0';

					}

					num7++;

					num3 = num + 1;

				}

				break;

			case '?':

				if (num3 > -1 && num3 < num)

				{

					if (j < num)

					{

						stringBuilder.Append(array, j, num - j);

					}

					stringBuilder.Append(StringTable.Get(-301416009));

					j = num + 1;

				}

				else

				{

					num7++;

					result = false;

					stringBuilder2.Append(' ');

					num3 = num + 1;

				}

				break;

			case '[':

				if (j < num)

				{

					stringBuilder.Append(array, j, num - j);

				}

				num = FormatInfo.SkipBracket(array, num, num2, stringBuilder, false);

				j = num;

				continue;

			case '*':

			case '_':

				result = false;

				flag5 = false;

				num++;

				if (num < num2)

				{

					num++;

				}

				continue;

			default:

				if (num3 < 0 || num3 == num)

				{

					if (array[num] > '0' && array[num] <= '9')

					{

						if (num6 <= 0)

						{

							num6 = array[num] - 48;

						}

						else

						{

							num6 = num6 * 10 + (array[num] - 48);

						}

						num3 = num + 1;

						break;

					}

				}

				num = CopyLiteral(array, num, num2, j, stringBuilder);

				if (num < 0)

				{

					num = -num - 1;

					j = num;

				}

				continue;

			}

			num++;

		}

		// Text after the last denominator placeholder or digit is also copied into the
		// whole-number pattern.
		if (j < num2 && num3 > -1)

		{

			stringBuilder2.Append(array, num3, num2 - num3);

		}

		if (j > num5)

		{

			if (j < num2)

			{

				stringBuilder.Append(array, j, num2 - j);

			}

			text = stringBuilder.ToString();

			stringBuilder.Length = 0;

		}

		else

		{

			text = new string(array, num5, num2 - num5);

		}

		// A spelled-out denominator gets a NumberFormatSection. Otherwise it gets a fixed or a
		// variable placeholder format, chosen by whether a '?' appeared.
		if (num6 == 0)

		{

			if (result)

			{

				denominatorFormat = new FixNumberFormat(FormatInfo, text);

			}

			else

			{

				denominatorFormat = new VariableNumberFormat(FormatInfo, text);

			}

			stringBuilder.Length = 0;

		}

		else

		{

			denominatorFormat = new NumberFormatSection(FormatInfo, text);

		}

		// In the ??/?? example num7 is 2, so fixedDenominator becomes -2, maxDenominator 100 and
		// minFraction 0.01.
		if (num6 == 0)

		{

			num6 = -num7;

		}

		if (num6 < 0)

		{

			maxDenominator = (int)Math.Pow(10.0, -num6);

			minFraction = Math.Pow(10.0, num6);

		}

		else

		{

			maxDenominator = 0;

			minFraction = 0.0;

		}

		fixedDenominator = num6;

		// A separate whole-number format is built when a '?' was found in the fraction, or when
		// there is an integer part and either the denominator had no '0' or padding was appended.
		// Otherwise integerFormat is reused, or the field is null when there is no integer part.
		if (flag4 || (num8 > 0 && (!flag2 || stringBuilder2.Length > num8)))

		{

			if (flag5)

			{

				wholeNumberFormat = new FixNumberFormat(FormatInfo, stringBuilder2.ToString());

			}

			else

			{

				UnFixNumberFormat unFixedNumberFormat = new UnFixNumberFormat(FormatInfo, stringBuilder2.ToString());

				wholeNumberFormat = unFixedNumberFormat;

			}

		}

		else if (num8 > 0)

		{

			wholeNumberFormat = integerFormat;

		}

		else

		{

			wholeNumberFormat = null;

		}

	}



	/// <summary>
	/// Writes filler for one literal token: each character of a quoted run, the character after a
	/// backslash, or a single character, each prefixed with '_'. index is passed by value, so the
	/// caller still moves past the token with CopyLiteral.
	/// </summary>
	private void AppendAsPadding(char[] chars, int index, int metaLen, StringBuilder builder)

	{

		switch (chars[index])

		{

		case '"':

			index++;

			while (index < metaLen)

			{

				if (chars[index] == '"')

				{

					index++;

					break;

				}

				builder.Append('_');

				builder.Append(chars[index]);

				index++;

			}

			break;

		case '\\':

			builder.Append('_');

			index++;

			if (index < metaLen)

			{

				builder.Append(chars[index]);

				index++;

			}

			break;

		default:

			builder.Append('_');

			builder.Append(chars[index]);

			index++;

			break;

		}

	}



	/// <summary>
	/// Rounds the absolute value to the nearest multiple of 1/denominator and then restores the
	/// sign. With fixedDenominator 16, 2.3 becomes floor(36.8 + 0.5) / 16 = 2.3125. Input that
	/// DoubleFormatter reports as invalid gives 0.
	/// </summary>
	protected override double RoundValue(double d)

	{

		if (DoubleFormatter.IsInvalid(d))

		{

			return 0.0;

		}

		bool num = d < 0.0;

		if (d < 0.0)

		{

			d = 0.0 - d;

		}

		int num2 = ((fixedDenominator <= 0) ? FindDenominator(d - Math.Floor(d)) : fixedDenominator);

		d = Math.Floor(d * (double)num2 + 0.5) / (double)num2;

		if (!num)

		{

			return d;

		}

		return 0.0 - d;

	}



	internal override ConvertedValue FormatValue(FormatContext context, double d, FormatFlags flags)

	{

		bool flag = d < 0.0;

		if (flag)

		{

			d = 0.0 - d;

		}

		double num = Math.Floor(d);

		// With an integer part, d is cut down to its fraction, and an exact whole number goes
		// straight to wholeNumberFormat.
		if (integerFormat != null)

		{

			d -= num;

			if (d == 0.0)

			{

				return wholeNumberFormat.FormatValue(context, TypeCode.Double, flag ? (0.0 - num) : num, flags);

			}

		}

		double num3;

		int num2;

		if (fixedDenominator > 0)

		{

			num3 = d * (double)fixedDenominator;

			// A numerator of 32767.5 or more returns the overflow text instead.
			if (num3 >= 32767.5)

			{

				return ConvertedValue.FromText(flags, FormatInfo.GetOverflowText(), context.GetCulture());

			}

			if (integerFormat != null)

			{

				// The rounded numerator decides the output. If it is 0, only the whole part is
				// shown. If it equals the denominator, it carries into the next whole number: with
				// fixedDenominator 4, 2.9 gives 3.6, which rounds to 4, so 3 is shown.
				int num4 = (int)(num3 + 0.5);

				if (num4 == 0)

				{

					return wholeNumberFormat.FormatValue(context, TypeCode.Double, flag ? (0.0 - num) : num, flags);

				}

				if (num4 == fixedDenominator)

				{

					return wholeNumberFormat.FormatValue(context, TypeCode.Double, flag ? (0.0 - num - 1.0) : (num + 1.0), flags);

				}

			}

			num2 = fixedDenominator;

		}

		else

		{

			if (d <= minFraction)

			{

				num3 = 0.0;

				num2 = 1;

			}

			else

			{

				// Without an integer part, d is still the whole value. The denominator comes from
				// its fraction, but the numerator is d times that denominator, which gives an
				// improper fraction.
				num2 = FindDenominator((integerFormat != null) ? d : (d - num));

				num3 = d * (double)num2;

			}

			int num4 = (int)(num3 + 0.5);

			if (num4 == 0)

			{

				if (integerFormat != null)

				{

					return wholeNumberFormat.FormatValue(context, TypeCode.Double, flag ? (0.0 - num) : num, flags);

				}

				num2 = 1;

			}

			else if (num4 == num2)

			{

				if (integerFormat != null)

				{

					return wholeNumberFormat.FormatValue(context, TypeCode.Double, flag ? (0.0 - num - 1.0) : (num + 1.0), flags);

				}

				num3 = 1.0;

				num2 = 1;

			}

			else

			{

				// FindDenominator prefers the largest of equally good denominators, so the result
				// is reduced here. For ??/?? and 1.75 it returns 96 and the numerator is 168;
				// dividing both by their gcd, 24, gives 7/4.
				int num5 = Statistics.Gcd(num2, num4);

				if (num5 > 1)

				{

					num2 /= num5;

					num3 /= (double)num5;

				}

			}

		}

		ConvertedValue convertedValue;

		if (integerFormat != null)

		{

			convertedValue = integerFormat.FormatValue(context, TypeCode.Double, num, flags);

			if (flag)

			{

				// For a negative value, a string-table prefix goes before the whole part, and flag
				// is cleared so the numerator is formatted as positive.
				convertedValue = convertedValue.Prepend(StringTable.Get(-301378435));

			}

			flag = false;

			convertedValue = convertedValue.Append(numeratorFormat.FormatValue(context, TypeCode.Double, flag ? (0.0 - num3) : num3, flags), flags);

		}

		else

		{

			convertedValue = numeratorFormat.FormatValue(context, TypeCode.Double, flag ? (0.0 - num3) : num3, flags);

		}

		// A separator from the string table goes between the numerator and the denominator.
		convertedValue = convertedValue.Append(StringTable.Get(-301357307));

		if (denominatorFormat != null)

		{

			// The denominator is passed as an Int32, while the numerator stays a double.
			convertedValue = convertedValue.Append(denominatorFormat.FormatValue(context, TypeCode.Int32, num2, flags), flags);

		}

		return convertedValue;

	}



	/// <summary>
	/// Tries each denominator from 2 up to, but not including, maxDenominator and keeps the one
	/// whose multiple of d lies closest to an integer; on a tie the later one wins. When
	/// maxDenominator is 2 or less, as it is for a fixed denominator, it returns 2.
	/// </summary>
	private int FindDenominator(double d)

	{

		int result = 2;

		double num = 1.0;

		for (int i = 2; i < maxDenominator; i++)

		{

			double num2 = d * (double)i;

			num2 -= Math.Floor(num2);

			if (num2 < 0.5)

			{

				if (num2 <= num)

				{

					num = num2;

					result = i;

				}

			}

			else

			{

				num2 = 1.0 - num2;

				if (num2 <= num)

				{

					num = num2;

					result = i;

				}

			}

		}

		return result;

	}



	/// <summary>
	/// Checks only the numerator and denominator formats; the integer and whole-number formats are
	/// not consulted.
	/// </summary>
	public override bool Validate(ChartFormat format)

	{

		if (!numeratorFormat.Validate(format))

		{

			return false;

		}

		if (!denominatorFormat.Validate(format))

		{

			return false;

		}

		return true;

	}



	public override FormatFlags GetKind()

	{

		return FormatFlags.Fraction;

	}



	public override NumberCategoryType GetNumberCategory()

	{

		return NumberCategoryType.Fraction;

	}

}
