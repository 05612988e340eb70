/*
 * Prints a serial date value as a whole count of hours, minutes, seconds or days, zero-padded to
 * minDigits, through a numeral formatter when one is available.
 */
using System;
using System.Text;

internal sealed class DurationFormatter : DateFormatBase
{
	private readonly double unitsPerDay;

	private readonly int minDigits;

	private readonly INumeralFormatter numeralFormatter;

	internal DurationFormatter(FormatContext2 context, int index, string format, string display, int unit, int digits) : base(context, index, format, display)
	{
		minDigits = digits;
		switch (unit)
		{
		case 0:
			unitsPerDay = 24.0;
			break;
		case 1:
			unitsPerDay = 1440.0;
			break;
		case 2:
			unitsPerDay = 86400.0;
			break;
		default:
			unitsPerDay = 1.0;
			break;
		}
		numeralFormatter = ((!context.UsesChineseNumerals()) ? context.GetNumeralFormatter() : ChineseNumeralFormatter.Create(context));
	}

	public override bool ShouldPad()
	{
		return true;
	}

	public override bool AllowsNegative()
	{
		return false;
	}

	protected override void AppendFormatted(FormatContext context, DateTime date, double value, StringBuilder builder)
	{
		int num;
		// Only the seconds unit rounds half away from zero here; the others round to the
		// millisecond and then truncate, so 0.999 day in hours is 23.976 and prints 23.
		if (unitsPerDay > 72000.0)
		{
			if (value < 0.0)
			{
				num = (int)(value * unitsPerDay - 0.5);
			}
			else
			{
				num = (int)(value * unitsPerDay + 0.5);
			}
		}
		else
		{
			num = (int)(Math.Round(value * 86400000.0) / 86400000.0 * unitsPerDay);
		}
		if (num < 0)
		{
			builder.Append('-');
			num = -num;
		}
		if (numeralFormatter != null)
		{
			int num2;
			// A zero count counts as having no digits on this path, so it prints only the padding,
			// and nothing at all when minDigits is 0.
			if (num == 0)
			{
				num2 = 0;
			}
			else
			{
				// For example, 345 gives 1 + 2 = 3 digits.
				num2 = 1 + (int)Math.Log10(num);
			}
			if (num2 < minDigits)
			{
				char zeroDigit = numeralFormatter.MapDigit('0');
				for (; num2 < minDigits; num2++)
				{
					builder.Append(zeroDigit);
				}
			}
			if (num > 0)
			{
				numeralFormatter.FormatTo(NumberFormatter.Format(num), builder);
				return;
			}
		}
		else
		{
			string text = NumberFormatter.Format(num);
			for (int num3 = text.Length; num3 < minDigits; num3++)
			{
				builder.Append('0');
			}
			builder.Append(text);
		}
	}
}
