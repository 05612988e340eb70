/*
 * Kinds of parts inside a number format, from text and currency symbols to date, time and fraction
 * parts.
 */
namespace Aspose.Cells.Ods.DataInfo
{
	internal enum ODSNumberFormatNodeType
	{
		Text,
		TextContent,
		TextProperties,
		CurrencySymbo,
		Number,
		Map,
		Year,
		Month,
		Day,
		Hours,
		Minutes,
		Seconds,
		AmPm,
		Fraction,
		ScientificNumber,
		DayOfWeek
	}
}
