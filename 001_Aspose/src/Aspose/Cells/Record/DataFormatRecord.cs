/*
 * Fills an 8-byte body for record 0x1006 through setters that write fixed patterns or
 * caller-supplied indexes into shared offsets. All setters write into the buffer the constructor
 * creates, so calls on one instance accumulate, and later calls overwrite bytes that overlap.
 */
using System;
using System.Text;
using Aspose.Cells.Charts;
using Aspose.Cells.Internal.Porting;


namespace Aspose.Cells.Record
{
    /// <summary>
    /// Defines a set of data markers in the chart group. 
    /// It also stores additional info of the trendline for the specified series. 
    /// The referenced SeriesRecord record is the referenced series for this DataFormat
    /// </summary>
    internal class DataFormatRecord : BIFFRecord
    {
        internal DataFormatRecord()
        {
            Identifier = (ushort)0x1006;
            Length = 8;
            data = new byte[8];
        }

        internal void SetPoint()
        {
            // Only byte 4 changes, so bytes 0 to 3 keep whatever earlier setters wrote.
            data[4] = 2;
        }

        /// <summary>
        /// Bytes 0-1 become 0xFFFF, then index and order go in as 16-bit values, keeping only their
        /// low 16 bits. Order overwrites the byte 4 set by SetPoint or SetErrorBar.
        /// </summary>
        internal void SetTrend(int index, int order)
        {
            data[0] = 0xFF;
            data[1] = 0xFF;
            Array.Copy(BitConverter.GetBytes((ushort)index), 0, data, 2, 2);
            Array.Copy(BitConverter.GetBytes((ushort)order), 0, data, 4, 2);
        }

        internal void SetErrorBar(int curIndex)
        {
            data[0] = 0xFF;
            data[1] = 0xFF;
            Array.Copy(BitConverter.GetBytes((ushort)curIndex), 0, data, 2, 2);
            data[4] = 1;
        }

        /// <summary>
        /// Only sets bit 0 of byte 6. Passing false never clears it.
        /// </summary>
        internal void SetXL4iss(bool flag)
        {
            if (flag) data[6] = (byte)(data[6] | 0x01);
        }

        [JavaThrows(true)]
        internal void SetChartDataFormat(ChartType type)
        {
            switch (type)
            {
                case ChartType.Area:
                case ChartType.AreaStacked:
                case ChartType.Area100PercentStacked:
                case ChartType.Area3D:
                case ChartType.Area3DStacked:
                case ChartType.Area3D100PercentStacked:
                case ChartType.Bar:
                case ChartType.BarStacked:
                case ChartType.Bar100PercentStacked:
                case ChartType.Bar3DClustered:
                case ChartType.Bar3DStacked:
                case ChartType.Bar3D100PercentStacked:
                case ChartType.Column:
                case ChartType.ColumnStacked:
                case ChartType.Column100PercentStacked:
                case ChartType.Column3D:
                case ChartType.Column3DClustered:
                case ChartType.Column3DStacked:
                case ChartType.Column3D100PercentStacked:
                case ChartType.Surface3D:
                case ChartType.SurfaceWireframe3D:
                case ChartType.SurfaceContour:
                case ChartType.SurfaceContourWireframe:
                    {
                        throw new CellsException(ExceptionType.InvalidData, "Invalid chart type.");
                    }
                default:
                    {
                        break;
                    }
            }
            data[4] = 0xfd;
            data[5] = 0xff;
        }
    }
}
