/// <summary>
/// Formats a date as the first character of the month name that the NumericFormatter produces. When
/// that name comes back empty, it falls back to a fixed Latin initial for each month.
/// </summary>
internal sealed class MonthInitialFormatter : DateFormatBase
{
	private readonly NumericFormatter formatter;

	internal MonthInitialFormatter(FormatContext2 context, int flags, string pattern, string text)
		: base(context, flags, pattern, text)
	{
		formatter = new NumericFormatter(context, CellRecord.yzf(flags), flags | 4);
	}

	protected override void AppendFormatted(FormatContext context, System.DateTime date, double value, System.Text.StringBuilder output)
	{
		char[] monthName = formatter.yzd(context, date, value, false, FormatFlags.MonthName).brto();
		if (monthName.Length != 0)
		{
			output.Append(monthName[0]);
		}
		else
		{
			switch (date.Month)
			{
			case 1:
			case 6:
			case 7:
				output.Append('J');
				break;
			case 2:
				output.Append('F');
				break;
			case 3:
			case 5:
				output.Append('M');
				break;
			case 4:
			case 8:
				output.Append('A');
				break;
			case 9:
				output.Append('S');
				break;
			case 10:
				output.Append('O');
				break;
			case 11:
				output.Append('N');
				break;
			case 12:
				// In the fallback, 31 December 1899 yields 'J' rather than 'D'; every other
				// December date gives 'D'.
				if (date.Year == 1899 && date.Day == 31)
				{
					output.Append('J');
				}
				else
				{
					output.Append('D');
				}
				break;
			}
		}
	}
}
