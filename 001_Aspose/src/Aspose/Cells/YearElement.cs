/*
 * Formats the year part of a date, either as a Gregorian year or as a year counted from an era
 * start chosen by the serial value.
 */
namespace Aspose.Cells;

using System;
using System.Text;

internal sealed class YearElement : DateFormatBase
{
	private readonly bool longForm;

	private readonly bool gregorian;

	internal YearElement(FormatContext2 context, int index, string text, string pattern, bool longForm, bool gregorian)
		: base(context, index, text, pattern)
	{
		this.longForm = longForm;
		this.gregorian = gregorian;
	}

	protected override void AppendFormatted(FormatContext context, DateTime date, double serial, StringBuilder output)
	{
		if (gregorian)
		{
			// The short form is the last two digits, padded; 2005 gives "05". The long form is the
			// full year.
			if (!longForm && date.Year % 100 < 10)
			{
				output.Append('0');
			}
			output.Append(NumberFormatter.FormatInt(longForm ? date.Year : (date.Year % 100)));
			return;
		}
		// The era start is picked by comparing the serial with fixed thresholds. For example,
		// serial 40000 is at least 32516 and below 43586, so it gives 1988, and a 2009 date
		// formats as 21.
		int eraStart = ((!(serial < 4595.0)) ? ((!(serial < 9856.0)) ? ((!(serial < 32516.0)) ? ((!(serial < 43586.0)) ? 2018 : 1988) : 1925) : 1911) : 1867);
		if (longForm)
		{
			int eraYear = date.Year - eraStart;
			// Only the long form pads a single-digit era year, so 5 becomes "05"; the short form
			// writes "5".
			if (eraYear < 10)
			{
				output.Append('0');
			}
			output.Append(NumberFormatter.FormatInt(eraYear));
		}
		else
		{
			output.Append(NumberFormatter.FormatInt(date.Year - eraStart));
		}
	}
}
