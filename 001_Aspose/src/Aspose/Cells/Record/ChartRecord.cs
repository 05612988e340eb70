/*
 * Builds the 16-byte BIFF record 0x1002 holding a chart's position and size as four 32-bit
 * fixed-point point values at offsets 0, 4, 8 and 12. Each value is a 16-bit fraction followed by
 * a 16-bit integer part. Only charts on a chart sheet get a position; others keep zeros there.
 * Width and height use the point values read earlier from a chart record when these are non-zero,
 * and otherwise are converted from the chart object's pixel size.
 */
using Aspose.Cells.Charts;
using System;

namespace Aspose.Cells.Record
{
    internal class ChartRecord:BIFFRecord
    {
        internal ChartRecord(Chart chart)
        {
            Identifier = 0x1002;
            Length = 16;
            data = new byte[Length];
            if (chart.Worksheet.Type == SheetType.Chart)
            {
                PixelToFixedPts(chart, chart.ChartObject.LeftToCorner, 0);
                PixelToFixedPts(chart, chart.ChartObject.TopToCorner, 4);
            }
            if (chart.WidthPtReadFromChartRecord != 0)
            {
                double d = chart.WidthPtReadFromChartRecord;
                Array.Copy(BitConverter.GetBytes((ushort)d), 0, data, 10, 2);
                d -= (int)d;
                Array.Copy(BitConverter.GetBytes((ushort)Math.Ceiling(d * 65536)), 0, data, 8, 2);
            }
            else PixelToFixedPts(chart, chart.ChartObject.Width, 8);
            if (chart.HeightPtReadFromChartRecord != 0)
            {
                double d = chart.HeightPtReadFromChartRecord;
                Array.Copy(BitConverter.GetBytes((ushort)d), 0, data, 14, 2);
                d -= (int)d;
                Array.Copy(BitConverter.GetBytes((ushort)Math.Ceiling(d * 65536)), 0, data, 12, 2);
            }
            else PixelToFixedPts(chart, chart.ChartObject.Height, 12);
        }
        /// <summary>
        /// Converts pixels to points as px * 72 / DPI. The integer part goes at offset + 2, and the
        /// fraction, scaled by 65536 and rounded up, goes at offset; for example, 10.5 points gives
        /// 10 and 32768.
        /// </summary>
        internal void PixelToFixedPts(Chart chart, int px, int offset)
        {
            double d = px * 72f / UnitHelper.DPI;
            Array.Copy(BitConverter.GetBytes((ushort)d), 0, data, offset + 2, 2);
            d -= (int)d;
            Array.Copy(BitConverter.GetBytes((ushort)Math.Ceiling(d * 65536)), 0, data, offset, 2);
        }
    }
}
