/*
 * Chart reader variant that gives a new chart's area an automatic border and a solid white fill.
 * Both overrides read a 16-bit length into bjoa and skip that many bytes. The series override then
 * makes the group a scatter chart connected by lines with data markers.
 */
using System.Collections;
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Charts;

internal sealed class ScatterChartSheet : ChartReaderV8
{
	internal ScatterChartSheet(SheetRecordLoader2 lbl, BinaryStreamReader ser, WorksheetCollection sheets, Worksheet sheet, Chart chart)
		: base(lbl, ser, sheets, sheet, chart)
	{
		chart.ChartArea.Border.IsAuto = true;
		chart.ChartArea.Area.FillFormat.FillType = FillType.Solid;
		chart.ChartArea.Area.ForegroundColor = Color.White;
	}

	internal override void ApplyDefaultAxes(ArrayList v)
	{
		bjoa = bjnx.ReadUInt16(bjnw);
		bjnx.SeekRelative((int)bjoa);
	}

	internal override void ApplyDefaultSeries(SeriesGroup3 group)
	{
		bjoa = bjnx.ReadUInt16(bjnw);
		if (bjoa != 0)
		{
			bjnx.SeekRelative((int)bjoa);
		}
		group.bnbi(ChartType.ScatterConnectedByLinesWithDataMarker);
	}
}
