/*
 * Wraps each chart of a collection, in enumeration order, in a read-only list, with all of them
 * sharing the given worksheet.
 */
using Aspose.Cells;
using Aspose.Cells.Charts;
using GalnoRas.Watermark.Common;

namespace GalnoRas.Watermark.Contents.Spreadsheet;

public class SpreadsheetChartCollection : ReadOnlyListBase<SpreadsheetChart>
{
	internal SpreadsheetChartCollection(ChartCollection charts, SpreadsheetWorksheet worksheet)
	{
		foreach (Aspose.Cells.Charts.Chart chart in charts)
		{
			GetItems().Add(new SpreadsheetChart(chart, worksheet));
		}
	}
}
