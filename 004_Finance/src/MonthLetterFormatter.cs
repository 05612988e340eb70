/*
 * Formats a date as the single initial letter of its English month name, ignoring the settings and
 * the numeric value.
 */
using System;
using Aspose.Finance.Ofx;

internal sealed class MonthLetterFormatter : DecoratedTextElement
{
	internal MonthLetterFormatter(ColorParser colorParser, string pattern, string text) : base(colorParser, pattern, text)
	{
	}

	protected override void AppendBody(SectionMarkerSettings settings, System.DateTime date, double value, System.Text.StringBuilder builder)
	{
		// Letters repeat, so the output cannot tell some months apart: 1, 6 and 7 all give 'J', 3
		// and 5 give 'M', 4 and 8 give 'A'.
		switch (date.Month)
		{
		case 1:
		case 6:
		case 7:
			builder.Append('J');
			return;
		case 2:
			builder.Append('F');
			return;
		case 3:
		case 5:
			builder.Append('M');
			return;
		case 4:
		case 8:
			builder.Append('A');
			return;
		case 9:
			builder.Append('S');
			return;
		case 10:
			builder.Append('O');
			return;
		case 11:
			builder.Append('N');
			return;
		case 12:
			builder.Append('D');
			return;
		}
	}
}
