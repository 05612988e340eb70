using System;
using Aspose.Cells;
using Aspose.Cells.Charts;

/// <summary>
/// Represents the record holding the position and size of a chart.
/// </summary>
sealed class ChartSizeRecord : TaggedBlock
{
    /// <summary>
    /// Initializes a new instance of the record.
    /// </summary>
    /// <param name="chart">The chart whose position and size are stored.</param>
    internal ChartSizeRecord(Chart chart) :
        base()
    {
        SetTag(0x1002);
        // Four fields of four bytes each: Left, Top, Width, Height.
        SetSize(16);

        this.Data = new byte[16];

        //For chart sheets, set Left and Top
        if (chart.Worksheet.Type == SheetType.Chart)
        {
            this.WriteDimension(chart, chart.ChartObject.LeftToCorner, 0);//Left
            this.WriteDimension(chart, chart.ChartObject.TopToCorner, 4);//Top
        }

        //Set Chart Width
        if (chart.cbxo() != 0)
        {
            double width = chart.cbxo();
            //Set the whole part of width
            Array.Copy(BitConverter.GetBytes((UInt16)width), 0, Data, 10, 2);

            //Set the decimal part of width
            Array.Copy(BitConverter.GetBytes((UInt16)Math.Ceiling((width - (int)width) * 65536)), 0, Data, 8, 2);
        }
        else
        {
            this.WriteDimension(chart, chart.ChartObject.Width, 8);//Width
        }

        //Set Chart Height
        if (chart.cbxp() != 0)
        {
            double height = chart.cbxp();

            //Set the whole part of height
            Array.Copy(BitConverter.GetBytes((UInt16)height), 0, Data, 14, 2);

            //Set the decimal part of height
            Array.Copy(BitConverter.GetBytes((UInt16)Math.Ceiling((height - (int)height) * 65536)), 0, Data, 12, 2);
        }
        else
        {
            this.WriteDimension(chart, chart.ChartObject.Height, 12);//Height
        }
    }

    /// <summary>
    /// Sets the left, top, width or height value in points as a fixed-point number. Stores in Data
    /// </summary>
    /// <param name="chart">The chart whose properties are set</param>
    /// <param name="property">Can be Left, Top, Width or Height</param>
    /// <param name="index">The index of the Data array where the value is to be set</param>
    internal void WriteDimension(Chart chart, int property, int index)
    {
        // Converts pixels to points: for example, 96 px at 96 dpi gives 72.
        double TempValue = property * 72f / UnitConverter3.GetDpi();

        //Set the whole part
        Array.Copy(BitConverter.GetBytes((UInt16)TempValue), 0, Data, index + 2, 2);

        //Set the decimal part
        Array.Copy(BitConverter.GetBytes((UInt16)Math.Ceiling((TempValue - (int)TempValue) * 65536)), 0, Data, index, 2);
    }
}
