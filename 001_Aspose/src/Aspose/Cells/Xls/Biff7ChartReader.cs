/*
 * Reads charts in one older record layout, starting each chart with an automatic border and solid
 * white area, and skipping or simplifying records this layout does not support.
 */
using Aspose.Cells.CellsSs;
using Aspose.Cells.Charts;
using System.Collections;
using System.Drawing;

namespace Aspose.Cells.Xls
{
    internal class Biff7ChartReader : ChartsReader
    {
        internal Biff7ChartReader(XlsWorkbookReader workbookReader, DataInStream stream, WorksheetCollection sheets, Worksheet sheet, Aspose.Cells.Charts.Chart chart)
          : base(workbookReader, stream, sheets, sheet, chart)
        {
            chart.ChartArea.Border.IsAuto = true;
            chart.ChartArea.Area.FillFormat.FillType = Aspose.Cells.Drawing.FillType.Solid;
            chart.ChartArea.Area.ForegroundColor = Color.White;
        }

        internal override void ReadChartAreaNoPlotGrowth(ArrayList listIds)
        {
            length = stream.ReadUShort(tempData);
            // The record body is skipped by reading its length and seeking past it.
            stream.SeekFromCurrent(length);
        }

        internal override void ReadRecordScatter(ChartGroup chartGroup)
        {
            length = stream.ReadUShort(tempData);
            if (length != 0)
                stream.SeekFromCurrent(length);
            // The body is skipped and the group becomes a scatter chart with lines and markers.
            chartGroup.SetInternalType(ChartType.ScatterConnectedByLinesWithDataMarker);
        }
    }
}
