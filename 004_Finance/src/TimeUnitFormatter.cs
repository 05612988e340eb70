/*
 * Renders a value counted in days as a whole number of hours, minutes or seconds for unit 0, 1 or
 * 2, or of days for any other unit. The output has a leading minus when negative and is
 * zero-padded to minDigits.
 */
using System;
using System.Text;

internal sealed class TimeUnitFormatter : DecoratedTextElement
{
	private readonly double unitsPerDay;

	private readonly int minDigits;

	internal TimeUnitFormatter(ColorParser parser, string text, string format, int unit, int digits)
		: base(parser, text, format)
	{
		minDigits = digits;
		switch (unit)
		{
		case 0:
			unitsPerDay = 24;
			break;
		case 1:
			unitsPerDay = 1440;
			break;
		case 2:
			unitsPerDay = 86400;
			break;
		default:
			unitsPerDay = 1;
			break;
		}
	}

	public override bool UsesDateBase
	{
		get
		{
			return true;
		}
	}

	public override bool AllowsPositiveOffset
	{
		get
		{
			return false;
		}
	}

	protected override void AppendBody(SectionMarkerSettings settings, DateTime date, double value, StringBuilder builder)
	{
		int units;
		// Only the seconds factor exceeds 72000. Seconds round half away from zero, so 1.5
		// seconds' worth gives 2. Coarser units first round to whole milliseconds and then
		// truncate, so 0.99999 days in hours gives 23.
		if (unitsPerDay > 72000)
		{
			if (value < 0)
			{
				units = (int)(value * unitsPerDay - 0.5);
			}
			else
			{
				units = (int)(value * unitsPerDay + 0.5);
			}
		}
		else
		{
			units = (int)(Math.Round(value * 8.64E+07, 0) / 8.64E+07 * unitsPerDay);
		}
		string text = Math.Abs(units).ToString();
		if (units < 0)
		{
			builder.Append('-');
		}
		// Padding counts digits only, so -5 with minDigits 2 becomes -05.
		for (int i = text.Length; i < minDigits; i++)
		{
			builder.Append('0');
		}
		builder.Append(text);
	}
}
