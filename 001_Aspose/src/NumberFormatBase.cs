/*
 * Base for number formats. ParsePattern reads a format pattern to fill formatState with digit
 * counts, decimal position, a value multiplier and flags, and rewrites the text when it strips
 * scaling commas or inserts grouping. TryFormat runs that parse and then scans the result for
 * literal segments. FormatValue and ToScaledDouble use the multiplier from the last parse, so
 * ParsePattern must run first; subclasses supply the scaling through the two ScaleValue overloads.
 */
using System;
using System.Text;
using Aspose.Cells;

internal abstract class NumberFormatBase : CharSkipper
{
	protected ParseOptions2 formatState;

	protected abstract double ScaleValue(double value);

	internal abstract ConvertedValue ScaleValue(FormatContext context, double value, FormatFlags flags);

	internal NumberFormatBase(FormatContext2 context) : base(context)
	{
	}

	internal override double ToScaledDouble(double value)
	{
		// Scales in the pattern's units and then divides back: with a multiplier of 100, 0.1234 is
		// scaled as 12.34 and returned in the original units.
		return ScaleValue(value * formatState.GetMultiplier()) / formatState.GetMultiplier();
	}

	internal ParseOptions2 GetFormatState()
	{
		return formatState;
	}

	public override ConvertedValue FormatValue(FormatContext context, TypeCode typeCode, object value, FormatFlags flags)
	{
		switch (typeCode)
		{
			case TypeCode.DateTime:
				return ScaleValue(context, ToSerialNumber((DateTime)value) * formatState.GetMultiplier(), flags);
			case TypeCode.Int32:
				return ScaleValue(context, (int)value * formatState.GetMultiplier(), flags);
			case TypeCode.Double:
				return ScaleValue(context, (double)value * formatState.GetMultiplier(), flags);
			case TypeCode.Boolean:
				return FormatBoolean(context, (bool)value, flags);
			default:
				return FormatOther(value, typeCode, flags);
		}
	}

	protected bool TryFormat(char[] pattern, int start, int end, StringBuilder output)
	{
		bool converted = false;
		int startLength = output.Length;
		if (ParsePattern(pattern, start, end, output))
		{
			// A rewritten pattern replaces the input: it is cut back out of the output and scanned
			// from index 0, so literals are found in text whose commas are already handled.
			if (output.Length > startLength)
			{
				pattern = output.ToString(startLength, output.Length - startLength).ToCharArray();
				output.Length = startLength;
				start = 0;
				end = pattern.Length;
			}
			converted = true;
		}
		int index = start;
		int length = end;
		int literalStart = start;
		while (index < length)
		{
			// A negative return marks where a literal segment ended, encoded as -(i + 1), so -6
			// decodes to index 5.
			index = ScanLiteral(pattern, index, length, literalStart, output);
			if (index < 0)
			{
				index = -index - 1;
				literalStart = index;
			}
		}
		if (literalStart > start)
		{
			if (literalStart < length)
			{
				output.Append(pattern, literalStart, length - literalStart);
			}
			return true;
		}
		if (converted)
		{
			output.Append(pattern, start, end - start);
			return true;
		}
		return false;
	}

	protected bool ParsePattern(char[] pattern, int start, int end, StringBuilder output)
	{
		// Each parse starts from a fresh state and discards whatever an earlier pattern set.
		formatState = new ParseOptions2();
		int decimalCount = 0;
		bool hasPercent = false;
		bool inDecimals = false;
		int digitCount = 0;
		double integerMultiplier = 1d;
		int index = start;
		int[] digitPositions = new int[end - start];
		int segmentStart = start;
		while (index < end)
		{
			switch (pattern[index])
			{
				case '0':
					if (inDecimals)
					{
						decimalCount++;
						formatState.SetDecimalOptional(false);
					}
					else if (formatState.GetDecimalPointPosition() < 0)
					{
						formatState.SetIntegerOptional(false);
						if (formatState.GetMultiplier() < 1d)
						{
							formatState.SetThousandsSeparator(true);
						}
						// Each position is where the digit will sit in output once the pending
						// segment is appended, so the group insertions at the end land correctly.
						digitPositions[digitCount] = output.Length + index - segmentStart;
						digitCount++;
					}
					formatState.SetMultiplier(1d);
					break;
				case '#':
				case '?':
					if (formatState.GetDecimalPointPosition() < 0)
					{
						if (formatState.GetMultiplier() < 1d)
						{
							formatState.SetThousandsSeparator(true);
						}
						digitPositions[digitCount] = output.Length + index - segmentStart;
						digitCount++;
					}
					else if (inDecimals)
					{
						decimalCount++;
					}
					formatState.SetMultiplier(1d);
					break;
				case '%':
					hasPercent = true;
					break;
				case '.':
					if (formatState.GetDecimalPointPosition() < 0)
					{
						formatState.SetDecimalPointPosition(output.Length + index - segmentStart);
						inDecimals = true;
						integerMultiplier = formatState.GetMultiplier();
						formatState.SetMultiplier(1d);
					}
					break;
				case ',':
					// A comma right after a digit placeholder is dropped from the text and divides
					// the multiplier by 1000. In "#,##0" the next '#' sees a multiplier below one,
					// turns it into a thousands separator and resets it to 1; in "0,," nothing
					// follows, so the value is scaled by 0.000001.
					if (index != start && (index != segmentStart || output.Length >= 1))
					{
						char previous = segmentStart < index ? pattern[index - 1] : output[output.Length - 1];
						if (previous == '#' || previous == '0' || previous == '?')
						{
							if (segmentStart < index)
							{
								output.Append(pattern, segmentStart, index - segmentStart);
							}
							index++;
							formatState.SetMultiplier(formatState.GetMultiplier() * 0.001);
							for (; index < end && pattern[index] == ','; index++)
							{
								formatState.SetMultiplier(formatState.GetMultiplier() * 0.001);
							}
							segmentStart = index;
							continue;
						}
					}
					break;
				case 'E':
				case 'e':
					// Everything after an exponent marker goes to ScanToken and is never counted
					// as digits.
					index++;
					while (index < end)
					{
						index = ScanToken(pattern, index, end, segmentStart, output);
						if (index < 0)
						{
							index = -index - 1;
							segmentStart = index;
						}
					}
					continue;
				case '/':
					// A fraction slash cancels any percent seen so far and stops counting
					// decimals.
					hasPercent = false;
					inDecimals = false;
					break;
				case '(':
					formatState.SetParenthesesNegative(true);
					break;
				case '\\':
					// A backslash escapes the next character, though an escaped '(' still marks
					// parenthesised negatives.
					index++;
					if (index >= end)
					{
						continue;
					}
					if (pattern[index] == '(')
					{
						formatState.SetParenthesesNegative(true);
					}
					index++;
					continue;
				default:
					index = ScanToken(pattern, index, end, segmentStart, output);
					if (index >= 0)
					{
						continue;
					}
					index = -index - 1;
					segmentStart = index;
					continue;
			}
			index++;
		}
		// Commas before the decimal point combine with those after it, and a percent multiplies by
		// a further 100.
		if (integerMultiplier != 1d)
		{
			formatState.SetMultiplier(formatState.GetMultiplier() * integerMultiplier);
		}
		if (hasPercent)
		{
			formatState.SetMultiplier(formatState.GetMultiplier() * 100d);
		}
		formatState.SetDecimalCount(decimalCount);
		formatState.SetDigitCount(digitCount + decimalCount);
		if (formatState.HasThousandsSeparator())
		{
			if (segmentStart < end)
			{
				output.Append(pattern, segmentStart, end - segmentStart);
			}
			// With fewer than four integer digits, a StringTable string chosen by the digit count
			// is inserted before the first digit.
			if (digitCount < 4)
			{
				string group;
				switch (digitCount)
				{
					case 1:
						group = StringTable.GetString(-301416238);
						break;
					case 2:
						group = StringTable.GetString(-301416241);
						break;
					default:
						group = StringTable.GetString(-301416251);
						break;
				}
				output.Insert(digitPositions[0], group);
			}
			else
			{
				// Commas go in every three digits counting from the right, rightmost first so
				// positions to the left stay valid; "#####" gets one comma at position 2.
				for (digitCount -= 3; digitCount > 0; digitCount -= 3)
				{
					output.Insert(digitPositions[digitCount], ',');
				}
			}
			return true;
		}
		if (segmentStart > start)
		{
			if (segmentStart < end)
			{
				output.Append(pattern, segmentStart, end - segmentStart);
			}
			return true;
		}
		return false;
	}

	protected override int ScanLiteral(char[] pattern, int index, int end, int literalStart, StringBuilder output)
	{
		switch (pattern[index])
		{
			case '#':
			case '+':
			case ',':
			case '-':
			case '.':
			case '0':
			case 'E':
			case 'e':
				// Placeholder, sign, separator and exponent characters are not literals and are
				// stepped over one at a time.
				return index + 1;
			default:
				return base.ScanLiteral(pattern, index, end, literalStart, output);
		}
	}

	public override FormatFlags FormatType
	{
		get { return FormatFlags.Number; }
	}

	public override NumberCategoryType CategoryType
	{
		get { return NumberCategoryType.Number; }
	}
}
