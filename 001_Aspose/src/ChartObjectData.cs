/*
 * Fills a fixed 20-byte tagged block with the position and size of one chart element: a chart
 * frame, legend, title, data labels or display-unit label. The constructor sets the tag, the size
 * and the header bytes. Each Write method then fills the slots at offsets 4, 8, 12 and 16 with an
 * x value, a y value, a width and a height taken from the element. Before reading, several writers
 * ask the chart to recalculate its layout when the workbook's loaded format and the target save
 * format have different extensions. WriteLegend also returns the width and height it wrote.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Charts;

internal sealed class ChartObjectData : TaggedBlock
{
    /// <summary>
    /// The IsBase flag changes only byte 0, which becomes 5 when true and 2 when false. Byte 2
    /// starts at 2, and WriteLegend sets it to 1 for a manually sized legend.
    /// </summary>
    internal ChartObjectData(bool IsBase)
    {
        this.SetTag(4175);
        this.SetSize(20);
        this.Data = new byte[20];
        if (IsBase)
        {
            this.Data[0] = 5;
        }
        else
        {
            this.Data[0] = 2;
        }
        this.Data[2] = 2;
    }

    /// <summary>
    /// Puts fixed values in the low byte of the width and height slots and leaves the other bytes
    /// of those slots as they are.
    /// </summary>
    internal void ResetDefaults()
    {
        this.Data[12] = 44;
        this.Data[16] = 23;
    }

    internal void WriteChartFrame(ChartFrame ChartFrame1, SaveFormat format)
    {
        // The layout is recalculated only when the frame has no stored size ratios (both are zero)
        // and the save format's extension differs from the extension of the workbook's own file
        // format.
        if ((ChartFrame1.WidthRatioToChart + ChartFrame1.HeightRatioToChart) == 0.0 && FileFormatUtil.FileFormatTypeToExtension(ChartFrame1.GetChart().Worksheet.Workbook.FileFormat, string.Empty) != FileFormatUtil.SaveFormatToExtension(format))
        {
            ChartFrame1.GetChart().RecalculateLayout(false, false);
        }
        // Left goes into the x slot and top into the y slot; width and height go into the last two
        // slots.
        Array.Copy(BitConverter.GetBytes(ChartFrame1.GetLeft()), 0, this.Data, 4, 2);
        Array.Copy(BitConverter.GetBytes(ChartFrame1.GetTop()), 0, this.Data, 8, 4);
        Array.Copy(BitConverter.GetBytes(ChartFrame1.GetWidth()), 0, this.Data, 12, 4);
        Array.Copy(BitConverter.GetBytes(ChartFrame1.GetHeight()), 0, this.Data, 16, 4);
    }

    /// <summary>
    /// Writes the legend's left and top. For a manually sized legend it also computes and writes
    /// width and height, and the returned pair holds those two values; for an automatically sized
    /// legend the pair stays at zeros.
    /// </summary>
    internal int[] WriteLegend(Legend Legend1)
    {
        int[] destinationArray = new int[2];
        Array.Copy(BitConverter.GetBytes(Legend1.GetLeft()), 0, this.Data, 4, 4);
        Array.Copy(BitConverter.GetBytes(Legend1.GetTop()), 0, this.Data, 8, 4);
        if (!Legend1.IsAutomaticSize())
        {
            // Size is the ratio times the chart's size in points, minus an offset. For example, a
            // ratio of 0.25 of 480 pt minus an offset of 4 gives 116.
            destinationArray[0] = (int)((Legend1.WidthRatioToChart * Legend1.GetChart().ChartObject.WidthPt) - Legend1.GetWidthOffset());
            destinationArray[1] = (int)((Legend1.HeightRatioToChart * Legend1.GetChart().ChartObject.HeightPt) - Legend1.GetHeightOffset());
            // A computed size close to a nonzero stored original snaps back to that original:
            // within 4 units for width and 1 for height. An original width of 120 and a computed
            // 117 differ by 3, so 120 is written.
            if (Legend1.GetOriginalWidth() != 0 && Math.Abs((int)(Legend1.GetOriginalWidth() - destinationArray[0])) < 5)
            {
                destinationArray[0] = Legend1.GetOriginalWidth();
            }
            if (Legend1.GetOriginalHeight() != 0 && Math.Abs((int)(Legend1.GetOriginalHeight() - destinationArray[1])) < 2)
            {
                destinationArray[1] = Legend1.GetOriginalHeight();
            }
            Array.Copy(BitConverter.GetBytes(destinationArray[0]), 0, this.Data, 12, 4);
            Array.Copy(BitConverter.GetBytes(destinationArray[1]), 0, this.Data, 16, 4);
            // Byte 2 changes from the constructor's 2 to 1 only in this manual-size case.
            this.Data[2] = 1;
        }
        return destinationArray;
    }

    internal void WriteTitle(Title Title1, SaveFormat format)
    {
        // A legend-kind title with a custom position stores its offset from the default position.
        // For example, a left of 150 with a default of 120 gives 30.
        if (Title1.GetTitleKind() == BorderKind.TitleProperty_Legend && (Title1.HasCustomX() || Title1.HasCustomY()))
        {
            if (FileFormatUtil.FileFormatTypeToExtension(Title1.GetChart().Worksheet.Workbook.FileFormat, string.Empty) != FileFormatUtil.SaveFormatToExtension(format))
            {
                Title1.GetChart().RecalculateLayout(false, false);
            }
            int length = Title1.GetLeft() - Title1.GetDefaultLeft();
            int num2 = Title1.GetTop() - Title1.GetDefaultTop();
            Array.Copy(BitConverter.GetBytes(length), 0, this.Data, 4, 4);
            Array.Copy(BitConverter.GetBytes(num2), 0, this.Data, 8, 4);
        }
        else if (Title1.GetTitleKind() == BorderKind.TitleProperty_DataLabels && (Title1.HasCustomX() || Title1.HasCustomY()) && Title1.LinkedAxis != null)
        {
            if (FileFormatUtil.FileFormatTypeToExtension(Title1.GetChart().Worksheet.Workbook.FileFormat, string.Empty) != FileFormatUtil.SaveFormatToExtension(format))
            {
                Title1.GetChart().RecalculateLayout(false, false);
            }
            // A data-label title turns its shift from the default ratio into thousandths of the
            // plot area. With a ratio shift of 0.05, a chart 400 wide and a plot-area ratio of
            // 0.8: x = 20, plot width = 320, and 20*1000/320 + 0.5 = 63 after truncation.
            double num3 = Title1.XRatioToChart - Title1.DefaultXRatioToChart;
            double num4 = Title1.YRatioToChart - Title1.DefaultYRatioToChart;
            Axis axis = Title1.LinkedAxis;
            float x = (float)num3 * axis.GetChart().ChartObject.Width;
            float y = (float)num4 * axis.GetChart().ChartObject.Height;
            float num7 = (float)axis.GetChart().PlotArea.WidthRatioToChart * axis.GetChart().ChartObject.Width;
            float num8 = (float)axis.GetChart().PlotArea.HeightRatioToChart * axis.GetChart().ChartObject.Height;
            int num9 = (int) (((x * 1000f) / num7) + 0.5);
            int num10 = (int) (((y * 1000f) / num8) + 0.5);
            int num11 = 0;
            int num12 = 0;
            // The axis direction decides sign and order. Right negates y, and left negates both.
            // Bottom and top swap the pair so the y value goes first, and bottom also negates it.
            // Any other direction leaves both slots at zero.
            if (axis.GetDirection() == AxisDirection.right)
            {
                num10 = -num10;
                num11 = num9;
                num12 = num10;
            }
            else if (axis.GetDirection() == AxisDirection.left)
            {
                num9 = -num9;
                num10 = -num10;
                num11 = num9;
                num12 = num10;
            }
            else if (axis.GetDirection() == AxisDirection.bottom)
            {
                num10 = -num10;
                num11 = num10;
                num12 = num9;
            }
            else if (axis.GetDirection() == AxisDirection.top)
            {
                num11 = num10;
                num12 = num9;
            }
            Array.Copy(BitConverter.GetBytes(num11), 0, this.Data, 4, 4);
            Array.Copy(BitConverter.GetBytes(num12), 0, this.Data, 8, 4);
        }
        else
        {
            // Without a custom position, the title's stored relative coordinates are written
            // unchanged.
            Array.Copy(BitConverter.GetBytes(Title1.GetRelativeX()), 0, this.Data, 4, 4);
            Array.Copy(BitConverter.GetBytes(Title1.GetRelativeY()), 0, this.Data, 8, 4);
        }
        // A zero relative width puts fixed fill values in the low bytes of the size slots instead
        // of a measured size.
        if (Title1.GetRelativeWidth() == 0)
        {
            this.Data[12] = 0x19;
            this.Data[16] = 0x17;
        }
        else
        {
            int length = Title1.GetRelativeWidth();
            int destinationIndex = Title1.GetRelativeHeight();
            // Width is nonzero in this branch, so only a zero height triggers this. The
            // recalculation here runs whatever the save format is, and both values are read again
            // afterwards.
            if ((length == 0) || (destinationIndex == 0))
            {
                Title1.GetChart().RecalculateLayout(false, false);
                length = Title1.GetRelativeWidth();
                destinationIndex = Title1.GetRelativeHeight();
            }
            Array.Copy(BitConverter.GetBytes(length), 0, this.Data, 12, 4);
            Array.Copy(BitConverter.GetBytes(destinationIndex), 0, this.Data, 16, 4);
        }
    }

    /// <summary>
    /// Uses the same offset encoding as the data-label branch of WriteTitle, but without axis
    /// orientation; bar charts negate both offsets instead.
    /// </summary>
    internal void WriteDataLabels(DataLabels DataLabels1, SaveFormat format)
    {
        if (DataLabels1.HasCustomX() || DataLabels1.HasCustomY())
        {
            if (FileFormatUtil.FileFormatTypeToExtension(DataLabels1.GetChart().Worksheet.Workbook.FileFormat, string.Empty) != FileFormatUtil.SaveFormatToExtension(format))
            {
                DataLabels1.GetChart().RecalculateLayout(false, false);
            }
            double num = DataLabels1.XRatioToChart - DataLabels1.DefaultXRatioToChart;
            double num2 = DataLabels1.YRatioToChart - DataLabels1.DefaultYRatioToChart;
            float x = (float)num * DataLabels1.GetChart().ChartObject.Width;
            float y = (float)num2 * DataLabels1.GetChart().ChartObject.Height;
            float num5 = (float)DataLabels1.GetChart().PlotArea.WidthRatioToChart * DataLabels1.GetChart().ChartObject.Width;
            float num6 = (float)DataLabels1.GetChart().PlotArea.HeightRatioToChart * DataLabels1.GetChart().ChartObject.Height;
            // Adding 0.5 before the int cast rounds positive values to the nearest integer. A
            // negative value such as -62.5 becomes -62, because the cast truncates toward zero.
            int num7 = (int) (((x * 1000f) / num5) + 0.5);
            int num8 = (int) (((y * 1000f) / num6) + 0.5);
            if (DataLabels1.GetChartType() == ChartType.Bar)
            {
                num7 = -num7;
                num8 = -num8;
            }
            Array.Copy(BitConverter.GetBytes(num7), 0, this.Data, 4, 4);
            Array.Copy(BitConverter.GetBytes(num8), 0, this.Data, 8, 4);
        }
        else
        {
            Array.Copy(BitConverter.GetBytes(DataLabels1.GetRelativeX()), 0, this.Data, 4, 4);
            Array.Copy(BitConverter.GetBytes(DataLabels1.GetRelativeY()), 0, this.Data, 8, 4);
        }
        // If either size is zero, the layout is recalculated (only when the formats differ) and
        // both sizes are read again before writing.
        int sourceIndex = DataLabels1.GetRelativeWidth();
        int num10 = DataLabels1.GetRelativeHeight();
        if ((sourceIndex == 0) || (num10 == 0))
        {
            if (FileFormatUtil.FileFormatTypeToExtension(DataLabels1.GetChart().Worksheet.Workbook.FileFormat, string.Empty) != FileFormatUtil.SaveFormatToExtension(format))
            {
                DataLabels1.GetChart().RecalculateLayout(false, false);
            }
            sourceIndex = DataLabels1.GetRelativeWidth();
            num10 = DataLabels1.GetRelativeHeight();
        }
        Array.Copy(BitConverter.GetBytes((sourceIndex)), 0, this.Data, 12, 4);
        Array.Copy(BitConverter.GetBytes((num10)), 0, this.Data, 16, 4);
    }

    internal void WriteDisplayUnitLabel(DisplayUnitLabel DisplayUnitLabel1, SaveFormat format)
    {
        // Uses the same thousandths-of-plot-area encoding as WriteDataLabels, measured against the
        // chart of the label's axis, with no sign change.
        if (DisplayUnitLabel1.HasCustomX() || DisplayUnitLabel1.HasCustomY())
        {
            if (FileFormatUtil.FileFormatTypeToExtension(DisplayUnitLabel1.GetChart().Worksheet.Workbook.FileFormat, string.Empty) != FileFormatUtil.SaveFormatToExtension(format))
            {
                DisplayUnitLabel1.GetChart().RecalculateLayout(false, false);
            }
            double num = DisplayUnitLabel1.XRatioToChart - DisplayUnitLabel1.DefaultXRatioToChart;
            double num2 = DisplayUnitLabel1.YRatioToChart - DisplayUnitLabel1.DefaultYRatioToChart;
            Axis axis = DisplayUnitLabel1.GetAxis();
            float x = (float)num * axis.GetChart().ChartObject.Width;
            float y = (float)num2 * axis.GetChart().ChartObject.Height;
            float num5 = (float)axis.GetChart().PlotArea.WidthRatioToChart * axis.GetChart().ChartObject.Width;
            float num6 = (float)axis.GetChart().PlotArea.HeightRatioToChart * axis.GetChart().ChartObject.Height;
            int num7 = (int) (((x * 1000f) / num5) + 0.5);
            int num8 = (int) (((y * 1000f) / num6) + 0.5);
            Array.Copy(BitConverter.GetBytes(num7), 0, this.Data, 4, 4);
            Array.Copy(BitConverter.GetBytes(num8), 0, this.Data, 8, 4);
        }
        else
        {
            Array.Copy(BitConverter.GetBytes(DisplayUnitLabel1.GetRelativeX()), 0, this.Data, 4, 4);
            Array.Copy(BitConverter.GetBytes(DisplayUnitLabel1.GetRelativeY()), 0, this.Data, 8, 4);
        }
        int length = DisplayUnitLabel1.GetRelativeWidth();
        int destinationIndex = DisplayUnitLabel1.GetRelativeHeight();
        if ((length == 0) || (destinationIndex == 0))
        {
            if (FileFormatUtil.FileFormatTypeToExtension(DisplayUnitLabel1.GetChart().Worksheet.Workbook.FileFormat, string.Empty) != FileFormatUtil.SaveFormatToExtension(format))
            {
                DisplayUnitLabel1.GetChart().RecalculateLayout(false, false);
            }
            DisplayUnitLabel1.GetRelativeWidth();
            destinationIndex = DisplayUnitLabel1.GetRelativeHeight();
        }
        // Width and height are read from the label again at this point, so any recalculation above
        // is what updates them.
        Array.Copy(BitConverter.GetBytes(DisplayUnitLabel1.GetRelativeWidth()), 0, this.Data, 12, 4);
        Array.Copy(BitConverter.GetBytes(DisplayUnitLabel1.GetRelativeHeight()), 0, this.Data, 16, 4);
    }
}
