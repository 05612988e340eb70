/*
 * Base for number-format sections that scale a value before writing it. ParseFormat copies a
 * format section into a builder, dropping scaling commas, and sets the scale. BindTyped then
 * multiplies Int32, Double and DateTime values by that scale and passes them to the subclass's
 * WriteScaled. The scale is 0 until ParseFormat runs, so parsing must come before binding.
 */
using System;
using System.Text;

internal abstract class ScaledFormatter : FormatterBase
{
	private double scale;

	protected abstract double ScaleValue(double value);

	internal abstract void WriteScaled(SectionMarkerSettings settings, double value, FormatResult result);

	internal ScaledFormatter(ColorParser parser, string format) : base(parser, format)
	{
	}

	internal double ApplyScale(double value)
	{
		// Scales the value, applies ScaleValue and scales back, e.g. with scale 0.001 the value
		// 2500 is passed as 2.5 and the result is divided by 0.001.
		return this.ScaleValue(value * this.scale) / this.scale;
	}

	public override FormatResult BindTyped(SectionMarkerSettings settings, TypeCode typeCode, object value)
	{
		FormatResult result = base.BindTyped(settings, typeCode, value);
		// A category other than None means the base class already produced the result.
		if (result.myp() != CellFormatCategory.None)
		{
			return result;
		}
		switch (typeCode)
		{
		case TypeCode.Int32:
		{
			int number = (int)value;
			this.WriteScaled(settings, (double)number * this.scale, result);
			break;
		}
		case TypeCode.Double:
		{
			double number = (double)value;
			this.WriteScaled(settings, number * this.scale, result);
			break;
		}
		case TypeCode.DateTime:
		{
			double serial = this.ToSerialNumber((DateTime)value);
			this.WriteScaled(settings, serial * this.scale, result);
			break;
		}
		default:
			this.WriteValue(value, typeCode, result);
			break;
		}
		return result;
	}

	protected ParseState2 FormatWithScale(char[] format, int position, int end, StringBuilder builder)
	{
		// Parses first, then re-reads the parsed text through ReadToken into the cleared builder.
		// The returned state comes from the parse.
		ParseState2 state = this.ParseFormat(format, position, end, builder);
		format = builder.ToString().ToCharArray();
		builder.Length = 0;
		position = 0;
		end = format.Length;
		while (position < end)
		{
			position = this.ReadToken(format, position, end, builder);
		}
		return state;
	}

	protected ParseState2 ParseFormat(char[] format, int position, int end, StringBuilder builder)
	{
		// Scale starts at 1 and each digit placeholder resets it. Only commas after the last
		// digit, and a percent sign, reach the final scale: "0,," gives 0.000001 and "0.0%" gives
		// 100.
		this.scale = 1.0;
		char current;
		int fractionDigits = 0;
		ParseState2 state = new ParseState2();
		bool hasPercent = false;
		bool inFraction = false;
		// There is at most one digit per format character, so this array cannot overflow.
		int[] digitPositions = new int[end - position];
		bool scaledBeforeDigits = false;
		int digitCount = 0;
		while (position < end)
		{
			current = format[position];
			switch (current)
			{
			case '#':
			case '?':
				if (state.edg() < 0)
				{
					if (this.scale < 1.0)
					{
						scaledBeforeDigits = true;
					}
					digitPositions[digitCount] = builder.Length;
					digitCount++;
				}
				else if (inFraction)
				{
					fractionDigits++;
				}
				this.scale = 1.0;
				break;
			case '%':
				if (!hasPercent)
				{
					hasPercent = true;
				}
				break;
			case ',':
				// A comma right after '#' or '0', with any commas that follow it, scales by 0.001
				// each and is not copied. Any other comma, including one after '?', is kept as a
				// literal.
				if (position > 0)
				{
					char previous = format[position - 1];
					if (previous == '#' || previous == '0')
					{
						position++;
						this.scale *= 0.001;
						while (position < end && format[position] == ',')
						{
							this.scale *= 0.001;
							position++;
						}
						continue;
					}
				}
				break;
			case '.':
				if (state.edg() < 0)
				{
					state.edg(builder.Length);
					inFraction = true;
				}
				break;
			case '/':
				hasPercent = false;
				inFraction = false;
				break;
			case '0':
				if (inFraction)
				{
					fractionDigits++;
					state.edg(false);
				}
				else if (state.edg() < 0)
				{
					state.edf(false);
					if (this.scale < 1.0)
					{
						scaledBeforeDigits = true;
					}
					digitPositions[digitCount] = builder.Length;
					digitCount++;
				}
				this.scale = 1.0;
				break;
			case 'E':
			case 'e':
				state.edh(builder.Length);
				hasPercent = false;
				inFraction = false;
				break;
			default:
				position = FormatterBase.CopyToken(format, position, end, builder);
				continue;
			}
			builder.Append(format[position]);
			position++;
		}
		if (hasPercent)
		{
			this.scale *= 100.0;
		}
		state.edf(fractionDigits);
		if (scaledBeforeDigits)
		{
			// With fewer than four integer digits, a table string goes before the first digit.
			// digitCount is at least 1 here.
			if (digitCount < 4)
			{
				string separator;
				switch (digitCount)
				{
				case 1:
					separator = StringTable2.fmp(1901460797);
					break;
				case 2:
					separator = StringTable2.fmp(1901460774);
					break;
				default:
					separator = StringTable2.fmp(1901460688);
					break;
				}
				builder.Insert(digitPositions[0], separator);
			}
			else
			{
				// Re-inserts grouping commas every three digits from the right, working leftwards
				// so the recorded positions stay valid. For example, "#,##0," ends as "#,##0" with
				// scale 0.001.
				digitCount -= 3;
				while (digitCount > 0)
				{
					builder.Insert(digitPositions[digitCount], ',');
					digitCount -= 3;
				}
			}
		}
		return state;
	}

	protected override int ReadToken(char[] format, int position, int end, StringBuilder builder)
	{
		// Sign, digit, separator and exponent characters are copied one at a time; anything else
		// goes to the base reader.
		switch (format[position])
		{
		case '+':
		case '-':
		{
			builder.Append(format[position]);
			int next = position + 1;
			return next;
		}
		case '#':
		case ',':
		case '.':
		case '0':
		{
			builder.Append(format[position]);
			int next = position + 1;
			return next;
		}
		case 'E':
		case 'e':
		{
			builder.Append(format[position]);
			int next = position + 1;
			return next;
		}
		default:
		{
			position = base.ReadToken(format, position, end, builder);
			int next = position;
			return next;
		}
		}
	}

	public override CellFormatCategory GetSourceName()
	{
		return CellFormatCategory.Number;
	}

	public double Scale()
	{
		return this.scale;
	}
}
