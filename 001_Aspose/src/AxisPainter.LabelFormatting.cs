/*
 * Formats, measures and draws chart axis labels and titles, and does the date-serial arithmetic
 * that date category axes need. Text goes through FormatCellValue or
 * DataLabelRenderer.FormatValue, and TextLayout measures it; the results are written back onto the
 * axis as MaxLabelWidth/MaxLabelHeight, OverhangStart/OverhangEnd, label skip and text offset.
 * Multi-level category labels form a tree: CountLeafItems gives each node's span in leaf
 * positions, and DrawLabelGroups multiplies that span by unitWidth to place the group text and its
 * divider lines. The drawing helpers rotate the graphics state around a rectangle's centre, draw,
 * then restore it. The date helpers move between serial numbers and DateTime, honouring the
 * date1904 flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;

internal partial struct AxisPainter
{
    /// <summary>
    /// Returns 0.93 only when the height is below 215 and fewer than 50 labels were skipped;
    /// otherwise it returns 0.95. For example, (200, 10) gives 0.93, (200, 60) gives 0.95 and (300,
    /// 0) gives 0.95.
    /// </summary>
    private static float ScaleFactorFor(float originalHgt, int skipedLabelNumber)
    {
        float proportion = 0.95f;
        if (originalHgt < 215 && skipedLabelNumber < 50)
        {
            proportion = 0.93f;
        }
        return proportion;
    }

    //Returns the widest section of the category labels
    private static string FindWidestLabel(ChartAxisScale axis, ArrayList values, bool categories, ArrayList columns, ChartSeriesNode series, ShapeTextFormat textFormat)
    {
        // Walks the values at a stride of the axis label skip and formats each one. It splits the
        // text on the separator pattern and measures each piece in the axis font. It returns the
        // single widest piece found across all labels, not the whole label. With no values, or
        // with only zero-width pieces, it returns an empty string.
        int i;

        ChartTitle chart = axis.GetBaseObject();

        // The number format and the link flag come from the first series only, and they are used
        // only for numeric categories below.
        string axisFormat = series.GetSeriesCollection()[0].GetLabel();
        bool axisLinkedToSource = series.GetSeriesCollection()[0].GetLinkedToSource();

        //Regular expression to search for separator symbol
        Regex rgx = RegexPatterns.CellRefPattern;

        float fMaxLength;

        string maxStr;

        maxStr = string.Empty;

        fMaxLength = 0f;

        string svalue;

        //loop to search for the max value string in the categories
        for (i = 0; i < values.Count; i += axis.GetLabelSkip())
        {
            svalue = string.Empty;
            if (categories)
            {
                // The columns list can be shorter than values. An index past its end gets an empty
                // format and is treated as not linked to source.
                string quote = i < columns.Count ? ((ChildNode2)columns[i]).GetFormat() : string.Empty;
                bool isQuote = i < columns.Count ? ((ChildNode2)columns[i]).IsLinkedToSource() : false;
                // Numeric category values are scaled by ten to the display-unit power before
                // formatting. For example, a power of 3 turns 2.5 into 2500.
                if (series.HasNumericCategories() && (values[i] is double))
                    svalue = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), Convert.ToDouble(values[i]) * Math.Pow(10d, axis.GetGridFormat().GetDisplayUnitPower()), axisFormat, axisLinkedToSource, chart.IsEnabledFlag());
                else
                    svalue = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), values[i], quote, isQuote, chart.IsEnabledFlag());
            }
            else
                svalue = FormatCellValue(axis, values[i]);

            //parse the value to search for the word with length greater than max length
            string[] sections = rgx.Split(svalue);

            int j;
            float fLength = 0f;
            string maxWord = string.Empty;
            // The strict comparison below keeps the first of several equally wide pieces.
            for (j = 0; j < sections.Length; j++)
            {
                SizeF point = DrawingUtils.CloneSizeF(TextLayout.MeasureString(chart.Mode(), sections[j], textFormat.GetDrawingFont()));
                if (point.Width > fLength)
                {
                    fLength = point.Width;
                    maxWord = sections[j];
                }
            }

            // Ties between labels also keep the earlier label, because the comparison is strict.
            if (fLength > fMaxLength)
            {
                fMaxLength = fLength;
                maxStr = maxWord;
            }
        }

        return maxStr;
    }

    //Returns the label step of a multi-level category axis
    private static int ComputeLabelStep(ChartAxisScale axis, int defaultStep)
    {
        // Derives the spacing, in leaf positions, between non-empty entries of a multi-level
        // category label list. It counts the empty entries before the first label (leading) and
        // after it (trailing). A single-level axis gives 1, and a one-entry list gives
        // defaultStep.
        float leading, trailing;
        ChartTitle chart = axis.GetBaseObject();
        int i;
        ArrayList labels;
        int step, minStep;
        bool multiLevel = false;
        if (axis.GetAxisKind() == AxisKind5.Category)
        {
            // The list is read before the matching Update call runs. The multi-level flag is read
            // after it.
            labels = chart.GetCanvas().GetCategoryLabels();
            chart.GetCanvas().UpdateCategoryLabels();
            multiLevel = chart.GetCanvas().HasMultiLevelCategories;
        }
        else
        {
            labels = chart.GetCanvas().GetSecondaryCategoryLabels();
            chart.GetCanvas().UpdateSecondaryCategoryLabels();
            multiLevel = chart.GetCanvas().HasSecondaryMultiLevelCategories;
        }
        if (!multiLevel)
        {
            return 1;
        }
        if (labels.Count == 1)
        {
            return defaultStep;
        }
        minStep = int.MaxValue;
        leading = 0f;
        trailing = 0f;
        bool inLeading = true;
        // Trace for ["A","","","B","",""]: at i=0 leading becomes 100 and the leading phase ends.
        // Entries 1 and 2 raise trailing to 2. At "B", trailing becomes min(100, 2/2) = 1 and step
        // is round(1+1+1) = 3. Entries 4 and 5 then raise trailing to 3, but no later label uses
        // it, so the result is 3.
        for (i = 0; i < labels.Count; i++)
        {
            ChildNode2 label = (ChildNode2)labels[i];
            if (label.GetValue() == null || label.GetValue().Equals(string.Empty))
            {
                if (inLeading)
                    leading++;
                else
                    trailing++;
            }
            else if (inLeading)
            {
                // A label at the very first position has no leading gap to count. The value 100
                // stands in as a large gap, so the trailing half decides the step.
                if (i == 0)
                    leading = 100f;
                if (leading > 0f)
                    inLeading = false;
                else
                    return 1;
            }
            else
            {
                // Caps the trailing gap at half its count, and at the leading gap as well. The
                // result becomes the leading gap for the next label. Trailing is not reset here,
                // so empty entries after this label keep adding to the halved value.
                trailing = leading < trailing / 2f ? leading : trailing / 2f;
                leading = trailing;
                step = DrawingUtils.RoundToInt((double)(leading + 1f + trailing));
                // A step of 1 or less means labels sit on adjacent positions, so the scan stops
                // early.
                if (step <= 1)
                    return 1;
                if (step < minStep)
                    minStep = step;
            }
        }
        // If no second non-empty label was reached, minStep never changed and the result falls
        // back to 1.
        if (minStep != int.MaxValue)
            return minStep;
        return 1;
    }

    /// <summary>
    /// Labels count as rotated only when they are visible and the angle is 0 or ±90. Value axes,
    /// bubble charts and scatter charts always qualify. Other axes qualify when they are vertical
    /// and the chart is not a radar type. For example, a vertical category axis on a column chart
    /// at angle 0 gives true, while a horizontal one gives false.
    /// </summary>
    internal static bool ShouldRotateLabels(ChartAxisScale axis, ChartSeriesNode series)
    {
        if (!axis.IsLabelVisible() || axis.GetLabelPosition() == LabelPosition.None)
            return false;
        if (axis.GetTextFormat().GetRotationAngle() != 0 && Math.Abs(axis.GetTextFormat().GetRotationAngle()) != 90)
            return false;
        if (axis.GetAxisKind() == AxisKind5.Value || axis.GetAxisKind() == AxisKind5.SecondaryValue
            || series.GetChartType() == ChartType2.Bubble || series.GetChartType() == ChartType2.Scatter)
            return true;
        if (!axis.IsHorizontal() && series.GetChartType() != ChartType2.Radar && series.GetChartType() != ChartType2.FilledRadar)
            return true;
        return false;
    }

    /// <summary>
    /// Wrapping applies only to visible labels on horizontal category-type axes at angle 0, outside
    /// bubble, scatter and radar charts. A value axis always gives false.
    /// </summary>
    internal static bool ShouldWrapLabels(ChartAxisScale axis, ChartSeriesNode series)
    {
        if (!axis.IsLabelVisible() || axis.GetLabelPosition() == LabelPosition.None)
            return false;
        if (axis.GetAxisKind() == AxisKind5.Value || axis.GetAxisKind() == AxisKind5.SecondaryValue
            || series.GetChartType() == ChartType2.Bubble || series.GetChartType() == ChartType2.Scatter)
            return false;
        if (axis.IsHorizontal() && axis.GetTextFormat().GetRotationAngle() == 0
            && series.GetChartType() != ChartType2.Radar && series.GetChartType() != ChartType2.FilledRadar)
            return true;
        return false;
    }

    /// <summary>
    /// Angled labels need a category or secondary category axis, a non-radar chart and an angle
    /// other than 0 or ±90. For example, -45 gives true, while 90 gives false.
    /// </summary>
    internal static bool ShouldAngleLabels(ChartAxisScale axis, ChartSeriesNode series)
    {
        if (!axis.IsLabelVisible() || axis.GetLabelPosition() == LabelPosition.None)
            return false;
        if (ShouldRotateLabels(axis, series))
            return false;
        if (axis.GetAxisKind() == AxisKind5.Category || axis.GetAxisKind() == AxisKind5.SecondaryCategory)
        {
            if (series.GetChartType() != ChartType2.Radar && series.GetChartType() != ChartType2.FilledRadar
                && Math.Abs(axis.GetTextFormat().GetRotationAngle()) != 90 && axis.GetTextFormat().GetRotationAngle() != 0)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Measures every label of one multi-level category level and returns the largest width and the
    /// largest height. The two maxima can come from different labels.
    /// </summary>
    internal static Size MeasureLabelBlock(RenderContext context, IList labels, int rotation, ShapeTextFormat textFormat, SizeF cellSize, double unitWidth)
    {
        ChartTitle chart = textFormat.Owner2().GetBaseObject();
        // SizeF is a struct passed by value, so the 4-unit widening stays local to this call.
        cellSize.Width += 4f;
        int i;
        ChildNode2 label;
        int maxWidth = 0;
        int maxHeight = 0;
        for (i = 0; i < labels.Count; i++)
        {
            label = (ChildNode2)labels[i];
            float width;
            string text = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), label.GetValue(), label.GetFormat(), label.IsLinkedToSource(), chart.IsEnabledFlag());
            int leafCount = CountLeafItems((CategoryLabel)label);
            float lineWidth;
            SizeF size = new SizeF(cellSize.Width, cellSize.Height);
            // A label's natural width is its leaf count times unitWidth.
            width = (float)(leafCount * unitWidth);
            lineWidth = TextLayout.MaxLineWidth(context, chart.IsEnabled(), text, textFormat.GetDrawingFont(), true);
            // The label's own span is used only when it is narrower than the cell and still wider
            // than the text's longest line. For example, with a cell of 60+4 = 64, unitWidth 20
            // and 2 leaves (width 40), a 30-wide line is measured in 40, while a 45-wide line
            // keeps 64.
            if (width < size.Width && width > lineWidth)
            {
                size.Width = width;
            }
            Size textSize = TextLayout.MeasureText(context, text, rotation, textFormat.GetDrawingFont(), size, TextAlignment.Center, TextAlignment.Center, textFormat.GetLayoutMode(), chart.IsEnabled());
            if (textSize.Width > maxWidth)
                maxWidth = textSize.Width;
            if (textSize.Height > maxHeight)
                maxHeight = textSize.Height;
        }
        return new Size(maxWidth, maxHeight);
    }

    /// <summary>
    /// Measures the first and last value labels as they will be printed, and stores half of each
    /// size as the axis overhang. Nothing changes when labels are hidden or when there are none.
    /// </summary>
    internal static void ApplyLabelOffsets(RenderContext context, ChartAxisScale axis, ChartSeriesNode series, bool horizontal)
    {
        if (axis.GetLabelPosition() == LabelPosition.None || axis.Labels.Count == 0)
            return;
        int i;
        ChartElement3 firstSeries;
        int endOverhang, startOverhang;
        ShapeTextFormat textFormat;
        ChartTitle chart = axis.GetBaseObject();
        firstSeries = series.GetSeriesCollection().GetAt(0);
        bool useFormat;
        ChartType2 chartType = series.GetChartType();
        textFormat = axis.GetTextFormat();
        // The first series' caption and show flag are passed on as the format and the link flag.
        // Without a first series, an empty format and true are used instead.
        string caption = firstSeries != null ? firstSeries.GetCaption() : string.Empty;
        bool showCaption = firstSeries != null ? firstSeries.GetShowCaption() : true;
        useFormat = false;
        if (textFormat.GetIsEnabled() && firstSeries != null)
            useFormat = true;
        endOverhang = 0;
        startOverhang = 0;
        // Significant digits come from the major unit, taken in log units on a logarithmic axis,
        // so that both end labels round the same way as the ticks.
        int digits = DrawingUtils.GetSignificantDigits(axis.IsLogarithmic() ? axis.ToLogUnit(axis.GetMajorUnit()) : axis.GetMajorUnit());
        for (i = 0; i < axis.Labels.Count; i++)
        {
            if (i == 0 || i == axis.Labels.Count - 1)
            {
                double value = Convert.ToDouble(axis.Labels[i]);
                string text = FormatAxisValue(axis, value, digits, chartType, caption, useFormat, showCaption);
                Size size = TextLayout.MeasureText(chart.Mode(), text, textFormat.GetRotationAngle(), textFormat.GetDrawingFont(), chart.GetSecondaryPlotArea().PlotRectangle.Size, TextAlignment.Center, TextAlignment.Center, textFormat.GetLayoutMode(), chart.IsEnabled());
                // On a horizontal axis, the first label's half width goes to the start and the
                // last label's half width goes to the end. On a vertical axis, the first label's
                // half height goes to the end and the last label's half height goes to the start.
                // With a single label, both branches use the same size.
                if (i == 0)
                {
                    if (horizontal)
                        startOverhang = size.Width / 2;
                    else
                        endOverhang = size.Height / 2;
                }
                if (i == axis.Labels.Count - 1)
                {
                    if (horizontal)
                        endOverhang = size.Width / 2;
                    else
                        startOverhang = size.Height / 2;
                }
            }
        }
        // A reversed axis swaps the two overhangs, because its first label sits at the opposite
        // end.
        if (axis.IsReversed())
        {
            int swap = endOverhang;
            endOverhang = startOverhang;
            startOverhang = swap;
        }
        axis.OverhangEnd = endOverhang;
        axis.OverhangStart = startOverhang;
    }

    /// <summary>
    /// Rounds the value to the given significant digits when there are fewer than 15. It maps
    /// log-axis values back to actual values. Percent axes get a fixed format and no display-unit
    /// scaling. Other non-log values are scaled by ten to the display-unit power. Without
    /// useFormat, the axis's own format is applied through FormatCellValue.
    /// </summary>
    private static string FormatAxisValue(ChartAxisScale axis, double value, int digits, ChartType2 chartType, string format, bool useFormat, bool linkedToSource)
    {
        if (digits < 15)
            value = DrawingUtils.RoundToPrecision(value, digits);
        ChartTitle chart = axis.GetBaseObject();
        double displayValue = axis.IsLogarithmic() ? axis.ToActualValue(value) : value;
        if (axis.IsPercentAxis())
            format = StringTable.GetString(-301414678);
        else
            displayValue = axis.IsLogarithmic() ? displayValue : displayValue * Math.Pow(10d, axis.GetGridFormat().GetDisplayUnitPower());
        string text = string.Empty;
        if (useFormat)
            text = DataLabelRenderer.FormatValue(axis.GetBaseObject().GetPrintSettings(), displayValue, format, linkedToSource, chart.IsEnabledFlag());
        else
            text = FormatCellValue(axis, displayValue);
        return text;
    }

    /// <summary>
    /// Thin wrapper that turns a serial day number into a DateTime, using the 1904 date system when
    /// date1904 is set.
    /// </summary>
    internal static DateTime ToDateTime(double serial, bool date1904)
    {
        return DrawingUtils.FromExcelDate(serial, date1904);
    }

    /// <summary>
    /// The cast truncates any fractional time of day, so the result is always a whole serial day.
    /// </summary>
    internal static int ToSerialNumber(DateTime date, bool date1904)
    {
        return (int)DrawingUtils.ToExcelDate(date, date1904);
    }

    /// <summary>
    /// On a date category axis, the value is turned into a DateTime and formatted with the axis
    /// format. If that format is empty or throws, a default is chosen by base unit. Every other
    /// case uses the axis format with the overlay flag as the link setting. Raw ToString output is
    /// returned when the axis asks for raw text and the format lacks the special marker.
    /// </summary>
    internal static string FormatCellValue(ChartAxisScale axis, object value)
    {
        string format = axis.GetTextFormat().GetDisplayText();
        string text;
        ChartTitle chart;
        DateTime date;
        bool hasSpecialFormat;
        bool linkedToSource = axis.GetTextFormat().GetIsOverlay();
        text = string.Empty;
        chart = axis.GetBaseObject();
        if (axis.GetAxisKind() == AxisKind5.Category || axis.GetAxisKind() == AxisKind5.SecondaryCategory)
        {
            if (axis.GetAxisType() == AxisKind.Date)
            {
                // Convert.ToInt32 rounds a fractional serial to the nearest integer, with halves
                // going to even, before the date conversion.
                date = ToDateTime(Convert.ToInt32(value), axis.GetBaseObject().IsEnabledFlag());
                bool useDefaultFormat = format == string.Empty;
                if (!useDefaultFormat)
                {
                    // The format is tried once and the result is thrown away. The try only detects
                    // whether the format can format a date, and an exception switches to the
                    // default format.
                    try
                    {
                        ValueFormatter.Format(axis.GetBaseObject().GetPrintSettings(), date, format, chart.IsEnabledFlag());
                    }
                    catch
                    {
                        useDefaultFormat = true;
                    }
                }
                if (useDefaultFormat)
                {
                    if (axis.GetBaseUnit() == AxisScale.Days)
                        format = StringTable.GetString(-301320020);
                    else if (axis.GetBaseUnit() == AxisScale.Months)
                        format = StringTable.GetString(-301409625);
                    else
                        format = StringTable.GetString(-301416444);
                }
                // Serial 60 is formatted from the raw value instead of the converted DateTime.
                // When the format has a day part, one substring of the result is replaced with
                // another.
                if (Convert.ToInt32(value) == 60)
                {
                    text = ValueFormatter.Format(axis.GetBaseObject().GetPrintSettings(), value, format);
                    if (format.IndexOf('d') >= 0 && text.IndexOf(StringTable.GetString(-301182798)) >= 0)
                        text = text.Replace(StringTable.GetString(-301182798), StringTable.GetString(-301182807));
                }
                else
                {
                    text = ValueFormatter.Format(axis.GetBaseObject().GetPrintSettings(), date, format, chart.IsEnabledFlag());
                }
                return text;
            }
        }
        hasSpecialFormat = false;
        // A null or empty format never counts as special.
        if (!string.IsNullOrEmpty(format) && format.IndexOf(StringTable.GetString(-301352431)) >= 0)
            hasSpecialFormat = true;
        if (axis.UseRawText && value != null && !hasSpecialFormat)
            return value.ToString();
        text = DataLabelRenderer.FormatValue(axis.GetBaseObject().GetPrintSettings(), value, format, linkedToSource, chart.IsEnabledFlag());
        return text;
    }

    /// <summary>
    /// Counts whole units between two serials, ignoring smaller parts. Days use the plain serial
    /// difference. Months use year*12 plus the month difference, so Jan 31 against Dec 1 of the
    /// year before gives 1. Years use the year difference alone.
    /// </summary>
    internal static int DateDifference(AxisScale unit, int first, int second, bool date1904)
    {
        DateTime firstDate = ToDateTime(first, date1904);
        DateTime secondDate = ToDateTime(second, date1904);
        int difference;
        if (unit == AxisScale.Days)
            difference = first - second;
        else if (unit == AxisScale.Months)
            difference = (firstDate.Year - secondDate.Year) * 12 + firstDate.Month - secondDate.Month;
        else
            difference = firstDate.Year - secondDate.Year;
        return difference;
    }

    /// <summary>
    /// Works like DateDifference, but partial periods round up. For months, a later day of month
    /// adds one, so Mar 20 against Jan 10 gives 2+1 = 3.
    /// </summary>
    internal static int DateDifferenceWithRounding(AxisScale unit, int first, int second, bool date1904)
    {
        DateTime firstDate = ToDateTime(first, date1904);
        DateTime secondDate = ToDateTime(second, date1904);
        int difference;
        if (unit == AxisScale.Days)
        {
            difference = first - second;
        }
        else if (unit == AxisScale.Months)
        {
            difference = (firstDate.Year - secondDate.Year) * 12 + firstDate.Month - secondDate.Month;
            if (firstDate.Day - secondDate.Day > 0)
                difference++;
        }
        else
        {
            difference = firstDate.Year - secondDate.Year;
            // The year count rounds up when the month is later, or when the month is the same and
            // the day is later. A later day in an earlier month, such as Mar 20 against May 10, adds nothing.
            if (firstDate.Month - secondDate.Month > 0 || (firstDate.Month == secondDate.Month && firstDate.Day - secondDate.Day > 0))
                difference++;
        }
        return difference;
    }

    /// <summary>
    /// Steps a serial date by amount units and returns the new serial. With a day base unit, days
    /// are added to the serial directly. Months are added with AddMonths, which clamps to the
    /// target month's end.
    /// </summary>
    internal static int AddDateInterval(AxisScale baseUnit, AxisScale unit, int amount, int serial, bool date1904)
    {
        DateTime start = ToDateTime(serial, date1904);
        DateTime result;
        if (baseUnit == AxisScale.Days)
        {
            if (unit == AxisScale.Days)
                return serial + amount;
            if (unit == AxisScale.Months)
            {
                result = start.AddMonths(amount);
                int days = DateTime.DaysInMonth(start.Year, start.Month);
                // If the start was the last day of its month, the result is moved to the last day
                // of the target month. For example, Feb 28 2023 plus one month becomes Mar 31
                // rather than Mar 28. Jan 31 plus one month is clamped to Feb 28 and stays there.
                if (start.Day == days)
                {
                    days = DateTime.DaysInMonth(result.Year, result.Month);
                    if (days > result.Day)
                        result = result.AddDays((double)(days - result.Day));
                }
            }
            else
            {
                result = start.AddYears(amount);
                // AddYears moves Feb 29 to Feb 28. A result of Feb 28 in a leap year is moved on
                // to Feb 29 only when the start date was a month end.
                if (start.Day == DateTime.DaysInMonth(start.Year, start.Month) && DateTime.IsLeapYear(result.Year) && result.Month == 2 && result.Day == 28)
                    result = result.AddDays(1d);
            }
        }
        else if (baseUnit == AxisScale.Months)
        {
            // With a month base unit, day and month units both add months and anything else adds
            // years. No month-end correction is made here.
            if (unit == AxisScale.Months)
                result = start.AddMonths(amount);
            else if (unit == AxisScale.Days || unit == AxisScale.Months)
                result = start.AddMonths(amount);
            else
                result = start.AddYears(amount);
        }
        else
        {
            // Any other base unit adds years, whatever unit is passed.
            result = start.AddYears(amount);
        }
        return ToSerialNumber(result, date1904);
    }

    /// <summary>
    /// Snaps a serial to the start of its period. Days are returned unchanged, months go to the 1st
    /// of the month (Mar 15 becomes Mar 1), and any other unit goes to Jan 1 of that year.
    /// </summary>
    internal static int TruncateToPeriodStart(AxisScale unit, int serial, bool date1904)
    {
        if (unit == AxisScale.Days)
            return serial;
        if (unit == AxisScale.Months)
        {
            DateTime date = ToDateTime(serial, date1904);
            return ToSerialNumber(new DateTime(date.Year, date.Month, 1), date1904);
        }
        return ToSerialNumber(new DateTime(ToDateTime(serial, date1904).Year, 1, 1), date1904);
    }

    /// <summary>
    /// Recursively counts the leaves under a category label. A node with null or empty children
    /// counts as 1 itself. For example, children [leaf, node with 2 leaves] give 3.
    /// </summary>
    internal static int CountLeafItems(CategoryLabel label)
    {
        int count = 0;
        if (label.GetChildren() == null || label.GetChildren().Count == 0)
            return 1;
        for (int i = 0; i < label.GetChildren().Count; i++)
        {
            count += CountLeafItems(label.GetChildren()[i]);
        }
        return count;
    }

    /// <summary>
    /// Follows only the first child at each level while GetChildren returns non-null, and counts
    /// the steps. A node whose GetChildren is null gives 0.
    /// </summary>
    private static int CountNestingDepth(ChildNode2 node)
    {
        int depth = 0;
        for (; node.GetChildren() != null; node = (ChildNode2)node.GetChildren()[0])
        {
            depth++;
        }
        return depth;
    }

    /// <summary>
    /// Draws each level of a multi-level category axis, moving outward from levelPos by the block
    /// height plus gap. Within a level, each label gets a box as wide as its leaf count times
    /// unitWidth. The boxes advance from startPos, moving backward on a reversed axis. Divider
    /// lines go into the axis line collection at every group edge. When major tick marks are on,
    /// each group's child boundaries get dividers too.
    /// </summary>
    private static void DrawLabelGroups(RenderContext context, ArrayList[] levels, float startPos, float levelPos, float gap, bool downward, ChartAxisScale axis, double unitWidth, ShapeTextFormat textFormat, TextAlignment lineAlignment, float axisPos, Rectangle bounds, bool vertical)
    {
        float pos, levelTop, itemWidth;
        IList level;
        ChildNode2 label;
        int i, j;
        float lineWidth;
        ChartTitle chart = textFormat.Owner2().GetBaseObject();
        int rotation = 0;
        levelTop = levelPos;
        for (i = 0; i < levels.Length; i++)
        {
            level = levels[i];
            string text;
            float extra, left, top, childPos;
            SizeF cellSize = new SizeF(0f, 0f);
            // The cell size splits the bounds evenly across the items of the level. On a vertical
            // layout this is by height, and on a horizontal one by width. The other dimension is
            // half the bounds.
            if (vertical)
            {
                cellSize.Height = (float)bounds.Height / (float)level.Count;
                cellSize.Width = bounds.Width * 0.5f;
            }
            else
            {
                cellSize.Width = (float)bounds.Width / (float)level.Count;
                cellSize.Height = bounds.Height * 0.5f;
            }
            Size blockSize = MeasureLabelBlock(context, level, rotation, textFormat, cellSize, unitWidth);
            pos = startPos;
            for (j = 0; j < level.Count; j++)
            {
                label = (ChildNode2)level[j];
                text = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), label.GetValue(), label.GetFormat(), label.IsLinkedToSource(), chart.IsEnabledFlag());
                itemWidth = (float)(CountLeafItems((CategoryLabel)label) * unitWidth);
                // On a reversed axis pos is the right edge, so the box starts one item width
                // before it.
                if (!axis.IsReversed())
                    left = pos;
                else
                    left = pos - itemWidth;
                // Drawing downward puts the block below levelTop. Otherwise the block ends at
                // levelTop.
                top = downward ? levelTop : levelTop - blockSize.Height;
                RectangleF rect = new RectangleF(left, top, itemWidth, (float)blockSize.Height);
                lineWidth = TextLayout.MaxLineWidth(context, chart.IsEnabled(), text, textFormat.GetDrawingFont(), true);
                // Text wider than its span is widened. It is centred on the span when it is over
                // 1.5 times wider at angle 0 and there are more than two levels. Otherwise it is
                // given the full cell width, also centred. The extra padding is 2, or for very
                // long single lines it is proportional. For example, itemWidth 20 with a 100-wide
                // line gives 100/20*10 = 50.
                if (itemWidth < lineWidth)
                {
                    if (lineWidth > itemWidth * 1.5f && rotation == 0 && levels.Length > 2)
                    {
                        rect.X -= (lineWidth - itemWidth) / 2f;
                        extra = 2f;
                        SizeF singleLine = TextLayout.MeasureSingleLine(context, text, textFormat.GetDrawingFont());
                        if (singleLine.Width > itemWidth * 3.5f)
                            extra = singleLine.Width / itemWidth * 10f;
                        rect.X -= extra / 2f;
                        rect.Width = lineWidth + extra;
                    }
                    else
                    {
                        rect.X -= (cellSize.Width - itemWidth) / 2f;
                        rect.Width = cellSize.Width;
                    }
                }
                DrawTextInRectangle(context, Rectangle.Round(rect), text, rotation, textFormat.GetDrawingFont(), textFormat.GetFontColor(), TextAlignment.Center, lineAlignment);
                // The divider at the start of each group runs from the axis line to the current
                // level edge.
                axis.GetFormatOne().AddLine(pos, axisPos, pos, levelTop);
                if (axis.GetMajorTickMark() != TickMarkType2.None)
                {
                    // Child dividers reach one block further out than this level, in the drawing
                    // direction.
                    childPos = downward ? levelTop + (gap + blockSize.Height) : levelTop - (gap + blockSize.Height);
                    DrawLabelSeries(context, label.GetChildren(), pos, axisPos, childPos, downward, axis, unitWidth);
                }
                if (!axis.IsReversed())
                    pos += itemWidth;
                else
                    pos -= itemWidth;
            }
            // Closes the last group of the level with a divider at its far edge.
            axis.GetFormatOne().AddLine(pos, axisPos, pos, levelTop);
            if (downward)
                levelTop += gap + blockSize.Height;
            else
                levelTop -= gap + blockSize.Height;
        }
    }

    /// <summary>
    /// Draws a divider at the end of each child's span, starting after the first child, because pos
    /// advances before each line. For example, with start 0, unitWidth 10 and children of 2 and 1
    /// leaves, lines fall at 20 and 30.
    /// </summary>
    private static void DrawLabelSeries(RenderContext context, List<CategoryLabel> labels, float startPos, float axisPos, float endPos, bool downward, ChartAxisScale axis, double unitWidth)
    {
        float pos = startPos;
        for (int i = 0; i < labels.Count; i++)
        {
            float width = (float)(CountLeafItems(labels[i]) * unitWidth);
            if (!axis.IsReversed())
                pos += width;
            else
                pos -= width;
            axis.GetFormatOne().AddLine(pos, axisPos, pos, endPos);
        }
    }

    /// <summary>
    /// Maps each axis kind to a chart axis object. Any other kind gives null.
    /// </summary>
    internal static ChartAxisScale SelectAxisForType(ChartAxisScale axis)
    {
        ChartAxisScale result = null;
        if (axis.GetAxisKind() == AxisKind5.Category)
            result = axis.GetBaseObject().GetTitleAxis();
        else if (axis.GetAxisKind() == AxisKind5.SecondaryCategory)
            result = axis.GetBaseObject().GetValueAxis();
        else if (axis.GetAxisKind() == AxisKind5.Value)
            result = axis.GetBaseObject().GetPrimaryAxis();
        else if (axis.GetAxisKind() == AxisKind5.SecondaryValue)
            result = axis.GetBaseObject().GetSecondaryAxis();
        return result;
    }

    public static void DrawRotatedText(RenderContext context, Rectangle rect, string text, int angle, Aspose.Cells.Drawing.Texts.TextOptions options, Font font, Color color, TextAlignment horizontal, TextAlignment vertical, bool farEast)
    {
        DrawRotatedTextWithFormat(context, rect, text, angle, options, font, color, horizontal, vertical, null, farEast);
    }

    /// <summary>
    /// The passed format is copied, so the caller's instance is never changed, and the copy is
    /// disposed at the end. Each case first tries the far-east text path and calls DrawString only
    /// when that path returns false.
    /// </summary>
    public static void DrawRotatedTextWithFormat(RenderContext context, Rectangle rect, string text, int angle, Aspose.Cells.Drawing.Texts.TextOptions options, Font font, Color color, TextAlignment horizontal, TextAlignment vertical, StringFormat format, bool farEast)
    {
        StringFormat sf;
        if (format == null)
            sf = new StringFormat();
        else
            sf = new StringFormat(format);
        sf.Alignment = TextLayout.ToStringAlignment(horizontal);
        sf.LineAlignment = TextLayout.ToStringAlignment(vertical);
        sf.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
        GraphicsState state;
        switch (Math.Abs(angle))
        {
            case 0:
                if (!DrawingUtils.DrawFarEastText(context, text, rect, options, font, color, horizontal, vertical, farEast, DrawingUtils.ContainsRightToLeft(text)))
                    using (Brush brush = new SolidBrush(color))
                        context.DrawString(text, font, brush, rect, sf);
                break;
            // At ±90 the text is drawn in a box rotated about the rectangle's centre. The width
            // and height are swapped so the text runs along the long side. The sign of angle still
            // sets the direction of rotation.
            case 90:
                state = context.Save();
                context.TranslateTransform((float)(rect.Left + rect.Width / 2), (float)(rect.Top + rect.Height / 2));
                context.RotateTransform(-angle);
                rect = new Rectangle(-rect.Height / 2, -rect.Width / 2, rect.Height, rect.Width);
                if (!DrawingUtils.DrawFarEastText(context, text, rect, options, font, color, horizontal, vertical, farEast, DrawingUtils.ContainsRightToLeft(text)))
                    using (Brush brush = new SolidBrush(color))
                        context.DrawString(text, font, brush, rect, sf);
                context.RestoreState(state);
                break;
            default:
                state = context.Save();
                // The diagonal is the widest run the text could take in the box at any angle. For
                // example, a 30×40 box gives 50.
                double diagonal = Math.Sqrt(Math.Pow((double)rect.Width, 2d) + Math.Pow((double)rect.Height, 2d));
                // This assignment replaces the flags set earlier, including MeasureTrailingSpaces,
                // so the text is measured unwrapped.
                sf.FormatFlags = StringFormatFlags.NoWrap;
                SizeF size = context.MeasureString3(text, font, (int)diagonal, sf);
                context.TranslateTransform((float)(rect.Left + rect.Width / 2), (float)(rect.Top + rect.Height / 2));
                context.RotateTransform(-angle);
                // The measured text box is centred on the origin, which the translation has placed
                // at the rectangle's centre.
                RectangleF layout = new RectangleF(-size.Width / 2f, -size.Height / 2f, size.Width, size.Height);
                if (!DrawingUtils.DrawFarEastText(context, text, Rectangle.Round(layout), options, font, color, horizontal, vertical, farEast, DrawingUtils.ContainsRightToLeft(text)))
                    using (Brush brush = new SolidBrush(color))
                        context.DrawString(text, font, brush, layout, sf);
                context.RestoreState(state);
                break;
        }
        sf.Dispose();
    }

    /// <summary>
    /// Converts the integer rectangle to floats and draws it with the typographic format.
    /// </summary>
    public static void DrawTextInRectangle(RenderContext context, Rectangle rect, string text, int angle, Font font, Color color, TextAlignment horizontal, TextAlignment vertical)
    {
        RectangleF layout = new RectangleF((float)rect.X, (float)rect.Y, (float)rect.Width, (float)rect.Height);
        DrawTextInRectangleF(context, layout, text, angle, font, color, horizontal, vertical);
    }

    public static void DrawTextInRectangleF(RenderContext context, RectangleF rect, string text, int angle, Font font, Color color, TextAlignment horizontal, TextAlignment vertical)
    {
        // Uses the typographic format, and each case disposes it before returning. At ±90, text
        // that overflows the swapped box is trimmed with an ellipsis. Other angles centre a single
        // unwrapped line on the rectangle's centre.
        StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
        sf.Alignment = TextLayout.ToStringAlignment(horizontal);
        sf.LineAlignment = TextLayout.ToStringAlignment(vertical);
        GraphicsState state;
        switch (Math.Abs(angle))
        {
            case 0:
                using (Brush brush = new SolidBrush(color))
                    context.DrawString(text, font, brush, rect, sf);
                sf.Dispose();
                return;
            case 90:
                state = context.Save();
                context.TranslateTransform(rect.Left + rect.Width / 2f, rect.Top + rect.Height / 2f);
                context.RotateTransform(-angle);
                rect = new RectangleF(-rect.Height / 2f, -rect.Width / 2f, rect.Height, rect.Width);
                sf.Trimming = StringTrimming.EllipsisCharacter;
                using (Brush brush = new SolidBrush(color))
                    context.DrawString(text, font, brush, rect, sf);
                context.RestoreState(state);
                sf.Dispose();
                return;
            default:
                state = context.Save();
                double diagonal = Math.Sqrt(Math.Pow((double)rect.Width, 2d) + Math.Pow((double)rect.Height, 2d));
                sf.FormatFlags = StringFormatFlags.NoWrap;
                SizeF size = context.MeasureString3(text, font, (int)diagonal, sf);
                context.TranslateTransform(rect.Left + rect.Width / 2f, rect.Top + rect.Height / 2f);
                context.RotateTransform(-angle);
                RectangleF layout = new RectangleF(-size.Width / 2f, -size.Height / 2f, size.Width, size.Height);
                using (Brush brush = new SolidBrush(color))
                    context.DrawString(text, font, brush, layout, sf);
                context.RestoreState(state);
                sf.Dispose();
                return;
        }
    }

    /// <summary>
    /// Draws an axis title anchored at location and rotated by angle. The title's width is shrunk
    /// so that its rotated horizontal footprint, width·cos + height·sin, fits maxSize.Width. Text
    /// that no longer fits is cut with an ellipsis.
    /// </summary>
    [BoolFlag(true)]
    internal static void DrawAxisTitle(RenderContext context, ChartTitle chart, string text, PointF location, SizeF maxSize, int angle, Font font, Color color, AxisRef position)
    {
        float width;
        StringFormat sf;
        double radians;
        float verticalShift, padding, sideShift;
        GraphicsState state = context.Save();
        Brush brush = new SolidBrush(color);
        sf = new StringFormat(StringFormat.GenericTypographic);
        sf.Trimming = StringTrimming.EllipsisCharacter;
        RectangleF layout;
        StringFormat measureFormat = new StringFormat(StringFormat.GenericTypographic);
        SizeF size = context.MeasureString5(text, font, location, measureFormat);
        measureFormat.Dispose();
        radians = Math.Abs(angle) / 180d * Math.PI;
        // Example: a 100×20 title at 30° projects to 86.6+10 = 96.6. With maxSize.Width 80, the
        // width becomes (80-10)/0.866 ≈ 80.8.
        float rotatedWidth = (float)(size.Width * Math.Cos(radians) + size.Height * Math.Sin(radians));
        if (rotatedWidth <= maxSize.Width)
            width = size.Width;
        else
            width = (float)((maxSize.Width - size.Height * Math.Sin(radians)) / Math.Cos(radians));
        // The offsets are derived from 80% of the text height, split by the sine and cosine of the
        // angle, plus a padding of a tenth of the height.
        sideShift = (float)(size.Height * 0.8 * Math.Sin(radians)) / 2f;
        verticalShift = (float)(size.Height * 0.8 * Math.Cos(radians)) / 2f;
        padding = size.Height * 0.1f;
        context.TranslateTransform(location.X, location.Y);
        context.RotateTransform(-angle);
        // On the bottom edge, a positive angle anchors the text's right end at location. Otherwise
        // its left end is anchored. The top edge mirrors this on a negative angle. Left and right
        // titles end or start at location and are pushed sideways by the sine-based shift.
        if (position == AxisRef.Bottom)
        {
            if (angle > 0)
            {
                layout = new RectangleF(-width, 0f, width, size.Height);
                sf.Alignment = StringAlignment.Far;
                context.TranslateTransform(-padding, verticalShift);
            }
            else
            {
                layout = new RectangleF(0f, 0f, width, size.Height);
                sf.Alignment = StringAlignment.Near;
                context.TranslateTransform(padding, verticalShift);
            }
            layout.Y -= size.Height / 2f;
        }
        else if (position == AxisRef.Top)
        {
            if (angle < 0)
            {
                layout = new RectangleF(-width, 0f, width, size.Height);
                sf.Alignment = StringAlignment.Far;
                context.TranslateTransform(-padding, -verticalShift);
            }
            else
            {
                layout = new RectangleF(0f, 0f, width, size.Height);
                sf.Alignment = StringAlignment.Near;
                context.TranslateTransform(padding, -verticalShift);
            }
            layout.Y -= size.Height / 2f;
        }
        else if (position == AxisRef.Left)
        {
            layout = new RectangleF(-width, -size.Height / 2f, width, size.Height);
            sf.Alignment = StringAlignment.Far;
            context.TranslateTransform(-sideShift, 0f);
        }
        else
        {
            layout = new RectangleF(0f, -size.Height / 2f, width, size.Height);
            sf.Alignment = StringAlignment.Near;
            context.TranslateTransform(sideShift, 0f);
        }
        // The layout gets a few units more than the measured size before drawing.
        layout.Height += 3f;
        layout.Width += 1f;
        context.DrawString(text, font, brush, layout, sf);
        context.RestoreState(state);
        brush.Dispose();
        sf.Dispose();
    }

    /// <summary>
    /// Places the title box like DrawAxisTitle, but keeps the full measured width and uses one
    /// shift, half of height·sin, for every position. The text is split into runs by direction and
    /// font and drawn centred in the box with the chart's warning callback attached.
    /// </summary>
    [BoolFlag(true)]
    internal static void DrawAxisTitleWithOptions(RenderContext context, ChartTitle chart, string text, PointF location, SizeF maxSize, int angle, Font font, Color color, AxisRef position, ShapeTextFormat textFormat)
    {
        float width;
        float shift;
        double radians;
        PenStyle style;
        TextRenderer renderer;
        GraphicsState state = context.Save();
        RectangleF layout;
        bool rightToLeft;
        SizeF size = context.MeasureString5(text, font, location, new StringFormat(StringFormat.GenericTypographic));
        radians = Math.Abs(angle) / 180d * Math.PI;
        width = size.Width;
        shift = (float)(size.Height * Math.Sin(radians)) / 2f;
        context.TranslateTransform(location.X, location.Y);
        context.RotateTransform(-angle);
        if (position == AxisRef.Bottom)
        {
            if (angle > 0)
            {
                layout = new RectangleF(-width, 0f, width, size.Height);
                context.TranslateTransform(-shift, 0f);
            }
            else
            {
                layout = new RectangleF(0f, 0f, width, size.Height);
                context.TranslateTransform(shift, 0f);
            }
            layout.Y -= size.Height / 2f;
        }
        else if (position == AxisRef.Top)
        {
            if (angle < 0)
            {
                layout = new RectangleF(-width, 0f, width, size.Height);
                context.TranslateTransform(-shift, 0f);
            }
            else
            {
                layout = new RectangleF(0f, 0f, width, size.Height);
                context.TranslateTransform(shift, 0f);
            }
            layout.Y -= size.Height / 2f;
        }
        else if (position == AxisRef.Left)
        {
            layout = new RectangleF(-width, -size.Height / 2f, width, size.Height);
            context.TranslateTransform(-shift, 0f);
        }
        else
        {
            layout = new RectangleF(0f, -size.Height / 2f, width, size.Height);
            context.TranslateTransform(shift, 0f);
        }
        layout.Height += 3f;
        layout.Width += 5f;
        rightToLeft = DrawingUtils.ContainsRightToLeft(text);
        ArrayList runs = DrawingUtils.SplitTextRuns(text, textFormat.GetTextDirection(), textFormat.GetCellsFont(), false);
        renderer = new TextRenderer();
        DrawingUtils.DrawTextRuns(runs, renderer, textFormat.GetDrawingFont(), color, new SolidPen());
        style = new PenStyle();
        style.SetAlignment(TextLayout.ToStringAlignment(TextAlignment.Center));
        style.SetLineAlignment(TextLayout.ToStringAlignment(TextAlignment.Center));
        new CharacterClass(layout, style, renderer, textFormat.GetDrawingFont(), rightToLeft, true)
        {
            Options = (object)textFormat.GetCellsFont() as Aspose.Cells.Drawing.Texts.TextOptions,
            WarningCallback = textFormat.Owner2().GetBaseObject().GetWorkbookSettings().WarningCallback
        }.Render(context, textFormat.Owner2().GetBaseObject().IsEnabled());
        context.RestoreState(state);
    }

    /// <summary>
    /// Does nothing when the secondary plot area is empty. When the gap is negative and the title
    /// axis has an equal minimum and maximum, labels and tick labels on the primary and category
    /// axes are turned off. When the gap is negative otherwise, only the label positions are
    /// cleared, and only if primary labels sit Low or the title axis is not reversed.
    /// </summary>
    internal static void UpdateAxisCrossing(ChartTitle chart)
    {
        if (chart.GetSecondaryPlotArea().IsEmpty())
            return;
        bool singleValue = false;
        if (chart.GetTitleAxis().GetMinimum() == chart.GetTitleAxis().GetMaximum())
            singleValue = true;
        if (chart.GetGap() < 0)
        {
            if (singleValue)
            {
                chart.GetPrimaryAxis().SetLabelPosition(LabelPosition.None);
                chart.GetCategoryAxis().SetLabelPosition(LabelPosition.None);
                chart.GetPrimaryAxis().SetTickLabelsVisible(false);
                chart.GetCategoryAxis().SetTickLabelsVisible(false);
                return;
            }
            if (chart.GetPrimaryAxis().GetLabelPosition() == LabelPosition.Low || !chart.GetTitleAxis().IsReversed())
            {
                chart.GetPrimaryAxis().SetLabelPosition(LabelPosition.None);
                chart.GetCategoryAxis().SetLabelPosition(LabelPosition.None);
            }
        }
    }

    /// <summary>
    /// Returns a zero size when labels are hidden, when there are none or when the gap is negative.
    /// Otherwise it measures every label, not just the shown ones, in a per-label cell, stores the
    /// largest width and height on the axis and returns them. It can also raise the axis label skip
    /// and set the text offset.
    /// </summary>
    internal static Size MeasureLabels(RenderContext context, ChartAxisScale axis, Rectangle bounds)
    {
        ShapeTextFormat textFormat;
        PointF[] points;
        ArrayList labels = axis.Labels;
        if (axis.GetLabelPosition() == LabelPosition.None || labels.Count == 0 || axis.GetBaseObject().GetGap() < 0)
            return new Size(0, 0);
        textFormat = axis.GetTextFormat();
        int maxWidth, maxHeight, i;
        float step;
        ChartTitle chart;
        string text;
        int count, skip;
        float swap;
        Size sampleSize = TextLayout.MeasureText(axis.GetBaseObject().Mode(), StringTable.GetString(-301288514), textFormat.GetRotationAngle(), textFormat.GetDrawingFont(), bounds.Size, TextAlignment.Center, TextAlignment.Center, textFormat.GetLayoutMode(), axis.GetBaseObject().IsEnabled());
        // The offset is the sample width times the scale factor, divided by 250.
        axis.GetTextFormat().SetOffset((float)sampleSize.Width * (float)axis.GetTextFormat().GetScaleFactor() / 250);
        SizeF cellSize = new SizeF(0f, 0f);
        chart = axis.GetBaseObject();
        count = labels.Count;
        points = ChartLayoutEngine.GetEdgePoints(chart);
        step = 0f;
        // Edge points with the same Y mean a horizontal axis. Its span is shared among the labels,
        // with a floor of 40 when the gap is exactly 0.
        if (points[0].Y == points[1].Y)
        {
            cellSize.Width = (float)Math.Abs((points[1].X - points[0].X) / count);
            if (chart.GetGap() == 0 && cellSize.Width < 40f)
                cellSize.Width = 40f;
            cellSize.Height = bounds.Height * 0.5f;
        }
        else
        {
            step = (float)Math.Abs(points[1].Y - points[0].Y) / labels.Count;
            cellSize.Width = bounds.Width * 0.5f;
            cellSize.Height = step * axis.GetLabelSkip();
            // With automatic skipping, the skip grows until each shown label's cell reaches 85% of
            // the sample text height. For example, a 200-unit span with 20 labels gives a step of
            // 10. A 15-high sample needs 12.75, so skip 1 (10) becomes skip 2 (20). The loop stops
            // if the tick labels are rotated or the skip reaches the label count.
            if (axis.IsAutoLabelSkip())
            {
                while (cellSize.Height < sampleSize.Height * 0.85f && (axis.GetTickLabelFormat().GetRotationAngle() == 0 && axis.GetLabelSkip() < labels.Count))
                {
                    skip = axis.GetLabelSkip();
                    axis.SetLabelSkip(skip + 1);
                    cellSize.Height = step * axis.GetLabelSkip();
                }
            }
        }
        maxWidth = 0;
        maxHeight = 0;
        // A fixed ±90 angle turns the text sideways, so the cell's width and height are swapped
        // before measuring.
        if (!textFormat.GetIsAutoValue() && Math.Abs(textFormat.GetRotationAngle()) == 90)
        {
            swap = cellSize.Width;
            cellSize.Width = cellSize.Height;
            cellSize.Height = swap;
        }
        for (i = 0; i < labels.Count; i++)
        {
            text = FormatCellValue(axis, axis.Labels[i]);
            Size size = TextLayout.MeasureText(context, text, textFormat.GetRotationAngle(), textFormat.GetDrawingFont(), cellSize, TextAlignment.Center, TextAlignment.Center, textFormat.GetLayoutMode(), axis.GetBaseObject().IsEnabled());
            if (size.Width > maxWidth)
                maxWidth = size.Width;
            if (size.Height > maxHeight)
                maxHeight = size.Height;
        }
        axis.MaxLabelWidth = maxWidth;
        axis.MaxLabelHeight = maxHeight;
        return new Size(maxWidth, maxHeight);
    }
}
