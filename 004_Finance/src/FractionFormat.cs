/*
 * Formats numbers as fractions from a number-format pattern with an optional whole part, a
 * numerator, a denominator and trailing text. ProcessChars parses the pattern once and splits it
 * at '/' into sub-formatters. It records either a fixed denominator taken from literal digits, or
 * a non-positive value that holds the negated count of denominator placeholders. ScaleValue rounds
 * a value to the nearest fraction the pattern can show. WriteScaled splits the value into whole,
 * numerator and divisor and sends each part to its sub-formatter, joining their text into one
 * result. offsets gathers the index positions the sub-formatters report, in pattern order.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Text;

internal sealed class FractionFormat : ScaledFormatter
{
	private ScaledFormatter wholeFormatter;

	private ScaledFormatter numeratorFormatter;

	private ScaledFormatter denominatorFormatter;

	private FormatPattern suffixPattern;

	/// <summary>
	/// Indexes gathered from the whole, numerator, denominator and suffix formatters, in that
	/// order; null when none of them reports any.
	/// </summary>
	private int[] offsets;

	/// <summary>
	/// A positive value is a fixed denominator, e.g. "# ?/16" gives 16. Zero or -n means there are
	/// n placeholder digits, and FindDenominator then searches denominators below 10^n.
	/// </summary>
	private int denominator;

	/// <summary>
	/// The number of leading entries in offsets that belong to the whole-number formatter; it is
	/// recorded before the numerator's indexes are added.
	/// </summary>
	private int wholeOffsetCount;

	internal FractionFormat(ColorParser parser, string format) : base(parser, format)
	{
	}

	[SpecialName]
	internal override int[] GetOffsets()
	{
		return offsets;
	}

	protected override void ProcessChars(char[] chars, int offset, int endPos)
	{
		wholeOffsetCount = 0;
		StringBuilder builder = new StringBuilder(endPos - offset);
		// ParseFormat rewrites the raw pattern into builder, and the rest of the method scans that
		// rewritten copy instead of the input.
		ParseFormat(chars, offset, endPos, builder);
		chars = builder.ToString().ToCharArray();
		offset = 0;
		endPos = chars.Length;
		builder.Length = 0;
		// hasZero decides whether a placeholder is written as '0' or '#'. literalPos marks where
		// literal text started after a digit, which is how the whole part is split from the
		// numerator in "# ?/?".
		bool hasZero = false;
		bool isGeneral = true;
		bool wholeIsGeneral = true;
		int lastDigitPos = -1;
		int literalPos = -1;
		int wholeDigitPos = -1;
		int digitCount = 0;
		denominator = 0;
		StringBuilder wholeBuilder = new StringBuilder(endPos - offset);
		ArrayList indexList = new ArrayList();
		while (offset < endPos)
		{
			char c = chars[offset];
			switch (c)
			{
			case '#':
			case '0':
			case '?':
				// After '/', placeholders belong to the denominator until literal text ends it;
				// once the denominator formatter exists, further placeholders go into the suffix
				// as '0'.
				if (numeratorFormatter != null)
				{
					if (denominatorFormatter == null)
					{
						// A placeholder after literal text, with no fixed denominator, closes the
						// denominator and starts the suffix.
						if (literalPos > -1 && denominator == 0)
						{
							if (!hasZero)
							{
								builder[lastDigitPos] = '0';
							}
							denominatorFormatter = CreateFormatter(isGeneral, builder, indexList);
							builder.Append('0');
						}
						else
						{
							digitCount++;
							if (c == '0')
							{
								// A '0' after literal denominator digits scales the fixed value:
								// in "?/10", '1' sets 1 and this '0' makes it 10.
								if (denominator > 0)
								{
									denominator *= 10;
								}
								hasZero = true;
							}
							builder.Append((hasZero || denominator > 0) ? '0' : '#');
						}
					}
					else
					{
						builder.Append('0');
					}
				}
				else
				{
					// Before '/', a placeholder that follows literal text means the earlier digits
					// were the whole part. The text up to literalPos moves to wholeBuilder, and
					// builder restarts for the numerator.
					if (literalPos > -1)
					{
						if (wholeIsGeneral && (!isGeneral || wholeBuilder.Length > 0))
						{
							wholeIsGeneral = false;
						}
						// The position of the whole part's last digit is kept so that '/' can turn
						// it into '0' when no '0' was seen.
						wholeDigitPos = wholeBuilder.Length + lastDigitPos;
						wholeBuilder.Append(builder.ToString().ToCharArray(), 0, literalPos);
						builder.Remove(0, literalPos);
						isGeneral = true;
						lastDigitPos = -1;
						literalPos = -1;
					}
					// A '?' makes the part non-general, so CreateFormatter builds a
					// DelimitedFieldParser for it instead of a ScientificFormatter.
					if (c == '?')
					{
						builder.Append('?');
						isGeneral = false;
					}
					else
					{
						if (!hasZero && c == '0')
						{
							hasZero = true;
						}
						builder.Append(hasZero ? '0' : '#');
					}
				}
				lastDigitPos = builder.Length - 1;
				break;
			// '*' and '_' always take the following character with them, so that character is
			// copied and never read as a placeholder or '/'.
			case '*':
			case '_':
				if (digitCount > 0 && denominatorFormatter == null && denominator == 0)
				{
					if (!hasZero)
					{
						builder[lastDigitPos] = '0';
					}
					denominatorFormatter = CreateFormatter(isGeneral, builder, indexList);
				}
				isGeneral = false;
				builder.Append(chars[offset]);
				offset++;
				if (offset < endPos)
				{
					builder.Append(chars[offset]);
					offset++;
				}
				continue;
			// '/' closes the whole part, if any, and the numerator. The last '#' of each is turned
			// into '0' unless a '0' was already present.
			case '/':
				if (wholeBuilder.Length > 0)
				{
					if (!hasZero)
					{
						wholeBuilder[wholeDigitPos] = '0';
					}
					wholeFormatter = CreateFormatter(wholeIsGeneral, wholeBuilder, indexList);
					// wholeOffsetCount is taken here, before the numerator's indexes are appended
					// to indexList.
					wholeOffsetCount = indexList.Count;
				}
				wholeBuilder = null;
				if (!hasZero)
				{
					builder[lastDigitPos] = '0';
				}
				numeratorFormatter = CreateFormatter(isGeneral, builder, indexList);
				hasZero = false;
				isGeneral = true;
				lastDigitPos = -1;
				literalPos = -1;
				break;
			case '[':
				offset = source.ParseColorToken(chars, offset, endPos, builder, false);
				continue;
			default:
				// Digits 1 to 9 after '/' build a fixed denominator: "?/16" gives 1 and then 16.
				// '0' is handled by the placeholder case.
				if (numeratorFormatter != null && c > '0' && c <= '9')
				{
					if (denominator <= 0)
					{
						denominator = c - '0';
					}
					else
					{
						denominator = denominator * 10 + (c - '0');
					}
					builder.Append(c);
					break;
				}
				// The first literal after a digit marks where that run of digits ends.
				if (lastDigitPos > -1 && literalPos < 0)
				{
					literalPos = builder.Length;
				}
				offset = FormatterBase.CopyToken(chars, offset, endPos, builder);
				continue;
			}
			offset++;
		}
		// With no literal denominator, the negated placeholder count is stored: "?/??" gives -2,
		// which FindDenominator turns into a search limit of 100.
		if (denominator == 0)
		{
			denominator = -digitCount;
			if (denominatorFormatter == null)
			{
				if (!hasZero)
				{
					builder[lastDigitPos] = '0';
				}
				denominatorFormatter = CreateFormatter(isGeneral, builder, indexList);
			}
		}
		// Whatever text is still in builder becomes the suffix, and its indexes go last.
		if (builder.Length > 0)
		{
			suffixPattern = new FormatPattern(source, builder.ToString());
			AddIndexes(suffixPattern.GetOffsets(), indexList);
		}
		if (indexList.Count > 0)
		{
			offsets = new int[indexList.Count];
			for (int i = 0; i < offsets.Length; i++)
			{
				offsets[i] = (int)indexList[i];
			}
		}
	}

	/// <summary>
	/// isGeneral selects ScientificFormatter; otherwise a DelimitedFieldParser is built and its
	/// indexes are appended. The builder is cleared so the next part starts empty.
	/// </summary>
	private ScaledFormatter CreateFormatter(bool isGeneral, StringBuilder strBuilder, ArrayList indexes)
	{
		ScaledFormatter result;
		if (isGeneral)
		{
			result = new ScientificFormatter(source, strBuilder.ToString());
		}
		else
		{
			DelimitedFieldParser parser = new DelimitedFieldParser(source, strBuilder.ToString());
			AddIndexes(parser.GetOffsets(), indexes);
			result = parser;
		}
		strBuilder.Length = 0;
		return result;
	}

	/// <summary>
	/// A null array adds nothing.
	/// </summary>
	private void AddIndexes(int[] conditionIndexes, ArrayList indexList)
	{
		if (conditionIndexes == null)
		{
			return;
		}
		for (int i = 0; i < conditionIndexes.Length; i++)
		{
			indexList.Add(conditionIndexes[i]);
		}
	}

	/// <summary>
	/// The sign is removed first so rounding treats both signs alike. For example, 0.3 with
	/// denominator 4 gives floor(1.2 + 0.5) / 4 = 0.25. A searched denominator uses only the
	/// fractional part.
	/// </summary>
	protected override double ScaleValue(double value)
	{
		if (value == 0.0)
		{
			return 0.0;
		}
		bool negative = value < 0.0;
		if (negative)
		{
			value = -value;
		}
		int divisor;
		if (denominator > 0)
		{
			divisor = denominator;
		}
		else
		{
			divisor = FindDenominator(value - Math.Floor(value));
		}
		value = Math.Floor(value * (double)divisor + 0.5) / (double)divisor;
		if (!negative)
		{
			return value;
		}
		return -value;
	}

	internal override void WriteScaled(SectionMarkerSettings context, double value, FormatResult valueList)
	{
		StringBuilder strBuilder = new StringBuilder();
		bool negative = value < 0.0;
		if (negative)
		{
			value = -value;
		}
		// The whole part is split off only when there is a whole formatter. Otherwise the
		// numerator keeps it: 1.5 with "?/2" gives 3/2.
		double whole = Math.Floor(value);
		if (wholeFormatter != null)
		{
			value -= whole;
			if (value == 0.0)
			{
				WriteWholeNumber(context, negative ? (-whole) : whole, valueList, strBuilder);
				return;
			}
		}
		double numerator;
		int divisor;
		if (denominator > 0)
		{
			numerator = value * (double)denominator;
			// A numerator at or above 32767.5 writes only the section marker, with no fraction.
			if (numerator >= 32767.5)
			{
				valueList.bxl(context.Marker());
				return;
			}
			if (wholeFormatter != null)
			{
				// A numerator that rounds to 0 or to the full denominator is written as a whole
				// number: 2.99 with "# ?/4" gives 0.99 * 4 = 3.96, which rounds to 4, so the
				// output is 3.
				int rounded = (int)(numerator + 0.5);
				if (rounded == 0)
				{
					WriteWholeNumber(context, negative ? (-whole) : whole, valueList, strBuilder);
					return;
				}
				if (rounded == denominator)
				{
					WriteWholeNumber(context, negative ? (-whole - 1.0) : (whole + 1.0), valueList, strBuilder);
					return;
				}
			}
			divisor = denominator;
		}
		else
		{
			if (value == 0.0)
			{
				numerator = 0.0;
				divisor = 1;
			}
			else
			{
				// With a whole formatter the value is already only the fraction. Without one, the
				// search uses value - whole, while the numerator still uses the full value.
				divisor = FindDenominator((wholeFormatter != null) ? value : (value - whole));
				numerator = value * (double)divisor;
			}
			int rounded = (int)(numerator + 0.5);
			if (rounded == 0)
			{
				if (wholeFormatter != null)
				{
					WriteWholeNumber(context, negative ? (-whole) : whole, valueList, strBuilder);
					return;
				}
				divisor = 1;
			}
			else if (rounded == divisor)
			{
				if (wholeFormatter != null)
				{
					WriteWholeNumber(context, negative ? (-whole - 1.0) : (whole + 1.0), valueList, strBuilder);
					return;
				}
				// Without a whole part, a value that rounds up to the divisor is shown as 1/1,
				// e.g. 0.999 with "?/?".
				numerator = 1.0;
				divisor = 1;
			}
		}
		int position = 0;
		if (offsets != null)
		{
			valueList.bxl(offsets);
		}
		if (wholeFormatter != null)
		{
			// The sign goes on the whole part only; clearing negative keeps the numerator
			// unsigned.
			position = AppendSegments(valueList, wholeFormatter.BindTyped(context, TypeCode.Double, negative ? (-whole) : whole), strBuilder, 0);
			negative = false;
		}
		position = AppendSegments(valueList, numeratorFormatter.BindTyped(context, TypeCode.Double, negative ? (-numerator) : numerator), strBuilder, position);
		// The '/' from the pattern was consumed while parsing, so it is put back here between the
		// numerator and denominator text.
		strBuilder.Append('/');
		if (denominatorFormatter != null)
		{
			position = AppendSegments(valueList, denominatorFormatter.BindTyped(context, TypeCode.Int32, divisor), strBuilder, position);
		}
		if (suffixPattern != null)
		{
			position = AppendSegments(valueList, suffixPattern.BindTyped(context, TypeCode.Int32, 0), strBuilder, position);
		}
		valueList.bxl(CellFormatCategory.Fraction, strBuilder.ToString().ToCharArray());
	}

	/// <summary>
	/// Used when the fraction vanishes after rounding. The full offsets are sent first, the whole
	/// part is formatted, and then, when other indexes follow, only the first wholeOffsetCount
	/// entries are sent again.
	/// </summary>
	private void WriteWholeNumber(SectionMarkerSettings context, double doubleValue, FormatResult valueList, StringBuilder builder)
	{
		if (wholeOffsetCount > 0)
		{
			valueList.bxl(offsets);
		}
		AppendSegments(valueList, wholeFormatter.BindTyped(context, TypeCode.Double, doubleValue), builder, 0);
		if (wholeOffsetCount > 0 && wholeOffsetCount < offsets.Length)
		{
			int[] array = new int[wholeOffsetCount];
			Array.Copy(offsets, 0, array, 0, wholeOffsetCount);
			valueList.bxl(array);
		}
		valueList.bxl(CellFormatCategory.Fraction, builder.ToString().ToCharArray());
	}

	/// <summary>
	/// Tries every i from 2 to limit - 1 and keeps the one where fraction * i is closest to an
	/// integer. The strict comparison keeps the smaller i on ties. With limit 10 and fraction 0.5,
	/// i = 2 gives error 0, so the result is 2. A limit of 2 or less returns 2.
	/// </summary>
	private int FindDenominator(double fraction)
	{
		int limit = (int)Math.Pow(10.0, (double)(-denominator));
		int result = 2;
		double bestError = 1.0;
		for (int i = 2; i < limit; i++)
		{
			double error = fraction * (double)i;
			error -= Math.Floor(error);
			if (error < 0.5)
			{
				if (error < bestError)
				{
					bestError = error;
					result = i;
				}
			}
			else
			{
				error = 1.0 - error;
				if (error < bestError)
				{
					bestError = error;
					result = i;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Only the numerator and denominator formatters are released here.
	/// </summary>
	public override void Release(FormatSettings settings)
	{
		numeratorFormatter.Release(settings);
		denominatorFormatter.Release(settings);
	}
}
