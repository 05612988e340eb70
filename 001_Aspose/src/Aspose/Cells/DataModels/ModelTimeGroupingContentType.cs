/*
 * Lists time grouping levels for data model content, from Years down to Seconds, numbered 0 to 8
 * by position.
 */
using Aspose.Cells.Drawing;
namespace Aspose.Cells.DataModels
{
	internal enum ModelTimeGroupingContentType
	{
		Years,
		Quarters,
		MonthsIndex,
		Months,
		DaysIndex,
		Days,
		Hours,
		Minutes,
		Seconds
	}
}
