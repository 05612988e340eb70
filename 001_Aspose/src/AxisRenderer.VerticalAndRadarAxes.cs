/*
 * Draws chart axes and labels, and measures axis labels. It covers stacked multi-level category
 * labels, a vertical date-unit axis with labels, major marks and minor ticks, and a horizontal
 * value axis with its title. It also draws the spokes, category labels, value labels and tick
 * marks of a radar chart. The methods share state on the axis object: bshk holds the tick values
 * the drawing loops read, and bshl receives each formatted label after bsjx is called with a
 * count. bsho and bshp hold the label box width and height; MeasureLabels writes them and the
 * drawing methods read them, so boxes use measured sizes only if MeasureLabels runs first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

internal partial struct AxisRenderer
{
    /// <summary>
    /// Draws one column per group. Each item in a column gets a slot whose height is its leaf count
    /// times scale, with its text rotated 90 degrees. After a column, labelX moves outward by the
    /// width of that group's last measured label plus gap. An empty group leaves textSize at zero,
    /// so the next column moves by gap alone.
    /// </summary>
    private static void DrawLabelGroups(RenderContext context, System.Collections.ArrayList[] groups, bool toRight, SheetComponentSet axis, StyleFontColor style, double scale, Rectangle bounds, float gap, float lineX, float labelX, float labelY)
    {
        CategoryItem item;
        float itemHeight;
        int groupIndex;
        int itemIndex;
        ChartContext2 chart = axis.GetContainer();
        System.Collections.IList group;
        string text;
        float textY;
        float startY = labelY;
        for (groupIndex = 0; groupIndex < groups.Length; groupIndex++)
        {
            float textX;
            float tickX;
            Size textSize = new Size(0, 0);
            group = groups[groupIndex];
            for (itemIndex = 0; itemIndex < group.Count; itemIndex++)
            {
                item = (CategoryItem) group[itemIndex];
                // Example: an item with 3 leaf items at scale 20 gets a slot 60 units high.
                itemHeight = (float) (CountLeafItems(item) * scale);
                text = CellRenderer.FormatValue(axis.GetContainer().GetPrintSettings(), item.abdv(), item.abdx(), item.abdw(), chart.IsEnabledFlag());
                textSize = TextMeasurer2.MeasureText(axis.GetContainer().Mode(), text, 90, style.GetDrawingFont(), (new SizeF(bounds.Size.Width, itemHeight)), (TextAlignment) 1, (TextAlignment) 1, chart.IsEnabled());
                // When toRight is set, the label's left edge sits at labelX; otherwise its right
                // edge does, so columns grow away from the axis on either side.
                textX = toRight ? labelX : labelX - textSize.Width;
                // When bskq is false, slots stack upward from labelY, so the slot centre is half a
                // slot above. Example: labelY 200, itemHeight 60, text height 10 gives textY = 200
                // - 30 - 5 = 165.
                if (!axis.bskq())
                {
                    textY = labelY - itemHeight / 2 - textSize.Height / 2;
                }
                else
                {
                    textY = labelY + itemHeight / 2 - textSize.Height / 2;
                }
                RectangleF rect = new RectangleF(textX, textY, textSize.Width, textSize.Height);
                DrawAlignedString(context, Rectangle.Round(rect), text, 90, style.GetDrawingFont(), style.GetFontColor(), (TextAlignment) 1, (TextAlignment) 9);
                // Separator at the slot's starting edge, from the axis line out to this column.
                LineDrawer.uof(context, lineX, labelY, labelX, labelY, (LineStyle) axis.GetStyles());
                // Tick type 2 suppresses the child marks; any other value draws one line per child
                // of the item, reaching past this column's label by gap.
                if (axis.bskt() != (TickMarkType2) 2)
                {
                    tickX = toRight ? labelX + (gap + textSize.Width) : labelX - (gap + textSize.Width);
                    DrawTickMarks(context, item.abdt(), lineX, tickX, labelY, axis, scale);
                }
                // Moves to the next slot's starting edge, in the same direction used for textY, so
                // slots tile without gaps.
                if (!axis.bskq())
                {
                    labelY -= itemHeight;
                }
                else
                {
                    labelY += itemHeight;
                }
            }
            // Closes the column with a separator at the end edge of its last slot.
            LineDrawer.uof(context, lineX, labelY, labelX, labelY, (LineStyle) axis.GetStyles());
            labelY = startY;
            labelX = toRight ? labelX + textSize.Width + gap : labelX - textSize.Width - gap;
        }
    }

    /// <summary>
    /// Walks y through the children's slots, each as tall as its leaf count times scale, and draws
    /// a line at each slot's end edge. No line is drawn at startY, because the caller already draws
    /// one there. Example: children with 2 and 1 leaves, scale 20, startY 200 and bskq false give
    /// lines at 160 and 140.
    /// </summary>
    private static void DrawTickMarks(RenderContext context, System.Collections.Generic.List<CategoryLabel> labels, float startX, float endX, float startY, SheetComponentSet axis, double scale)
    {
        float y = startY;
        for (int index = 0; index < labels.Count; index++)
        {
            // The cast goes through object, so it is a runtime type check only: an element that is
            // not a CategoryItem throws InvalidCastException.
            float height = (float)(CountLeafItems((CategoryItem)(object)labels[index]) * scale);
            if (!axis.bskq())
            {
                y -= height;
            }
            else
            {
                y += height;
            }
            LineDrawer.uof(context, startX, y, endX, y, (LineStyle) axis.GetStyles());
        }
    }

    /// <summary>
    /// Draws a horizontal mark of length bslm at (x, y), on the +x side ("after"), the -x side
    /// ("before"), both, or neither, depending on bskx. Values other than 0, 1 and 3 draw nothing.
    /// </summary>
    private static void DrawAxisLine(RenderContext context, SheetComponentSet axis, bool reversed, float x, float y, Rectangle bounds)
    {
        // The cross axis is read only for its bshj flag, which swaps the side chosen from
        // reversed.
        SheetComponentSet crossAxis = SelectAxis(axis);
        bool drawAfter = false;
        bool drawBefore = false;
        switch (axis.bskx())
        {
            // Type 1 defaults to the +x side, and reversed moves it to -x. With bshj set, the
            // result swaps again: +x when reversed and -x when not.
            case (TickMarkType2) 1:
            {
                drawAfter = true;
                if (reversed)
                {
                    drawAfter = false;
                    drawBefore = true;
                }
                if (crossAxis.bshj)
                {
                    if (reversed)
                    {
                        drawAfter = true;
                        drawBefore = false;
                    }
                    else
                    {
                        drawAfter = false;
                        drawBefore = true;
                    }
                }
                break;
            }
            // Type 3 mirrors type 1: -x by default and +x when reversed. With bshj set, it is +x
            // when not reversed and -x when reversed.
            case (TickMarkType2) 3:
            {
                drawBefore = true;
                if (reversed)
                {
                    drawBefore = false;
                    drawAfter = true;
                }
                if (crossAxis.bshj)
                {
                    if (!reversed)
                    {
                        drawAfter = true;
                        drawBefore = false;
                    }
                    else
                    {
                        drawAfter = false;
                        drawBefore = true;
                    }
                }
                break;
            }
            // Type 0 draws across the axis on both sides.
            case (TickMarkType2) 0:
            {
                drawAfter = true;
                drawBefore = true;
                break;
            }
        }
        if (drawAfter)
        {
            LineDrawer.uof(context, x, y, x + axis.bslm(), y, (LineStyle) axis.GetStyles());
        }
        if (drawBefore)
        {
            LineDrawer.uof(context, x - axis.bslm(), y, x, y, (LineStyle) axis.GetStyles());
        }
    }

    /// <summary>
    /// Draws a vertical axis whose values are integer date units. It draws the axis line, places a
    /// label for every bslc-th value of bshk and a major mark for every bsle-th one, and then walks
    /// minor ticks from the axis end until they leave bounds. Slot height comes from the number of
    /// scale units between bsla and bskw.
    /// </summary>
    private static void DrawAxisLabels(RenderContext context, SheetComponentSet axis, bool reversed, float axisX, Rectangle bounds)
    {
        int index;
        ChartContext2 chart;
        float tickY;
        float gridY;
        Color color;
        StyleFontColor style;
        int nextMajor;
        float labelX;
        int unitCount;
        int minValue;
        AxisScale scale;
        float labelY;
        string text;
        float offset;
        System.Collections.ArrayList categoryItems;
        double unitHeight;
        float position;
        int nextMinor;
        TextAlignment alignment;
        bool hasNumberFormat;
        System.Collections.ArrayList[] groups;
        bool useSourceFormat;
        float step;
        int value;
        string format;
        int current;
        // Each value is parsed with int.Parse on its text form, so a value whose text is not an
        // integer throws FormatException.
        System.Collections.ArrayList values = axis.bshk;
        chart = axis.GetContainer();
        LineDrawer.uof(context, axisX, bounds.Y, axisX, bounds.Bottom, (LineStyle) axis.GetStyles());
        labelX = 0;
        offset = axis.GetSortState().GetScaleFactor2();
        alignment = (TextAlignment) 8;
        if (axis.bshn == (LabelPosition) 1)
        {
            labelX = bounds.X - axis.bsho - offset;
        }
        else if (axis.bshn == (LabelPosition) 2)
        {
            labelX = bounds.Right + offset;
            alignment = (TextAlignment) 7;
        }
        else if (axis.bshn == (LabelPosition) 3)
        {
            if (reversed)
            {
                labelX = axisX + offset;
                alignment = (TextAlignment) 7;
            }
            else
            {
                labelX = axisX - offset - axis.bsho;
            }
        }
        style = axis.GetSortState();
        hasNumberFormat = false;
        // bskj 0 selects the first category list, groups and number-format flag from bldj(); any
        // other value selects the second set.
        if (axis.bskj() == 0)
        {
            categoryItems = chart.bldj().bqao();
            groups = chart.bldj().bqaq();
            hasNumberFormat = chart.bldj().bqag;
        }
        else
        {
            categoryItems = chart.bldj().bqap();
            groups = chart.bldj().bqas();
            hasNumberFormat = chart.bldj().bqah;
        }
        useSourceFormat = false;
        // Source formatting needs at least one category item, plus either an enabled style or a
        // non-empty groups array.
        if (style.GetIsEnabled() && categoryItems.Count > 0)
        {
            useSourceFormat = true;
        }
        if (groups != null && groups.Length != 0 && categoryItems.Count > 0)
        {
            useSourceFormat = true;
        }
        unitCount = 0;
        int maxValue = (int) axis.bskw();
        minValue = (int) axis.bsla();
        scale = axis.bskk();
        // Counts scale units from minimum to maximum, with one extra slot when bldd().bski() or
        // the legend is set. Otherwise it uses at least 1 so the division below stays finite.
        // Example: 0 to 10 days with the extra slot gives 11 slots, and a height of 220 gives
        // unitHeight 20.
        if (chart.bldd().bski() || chart.IsLegendVisible())
        {
            unitCount = DateDifference(scale, maxValue, minValue, axis.GetContainer().IsEnabledFlag()) + 1;
        }
        else
        {
            unitCount = DateDifference(scale, maxValue, minValue, axis.GetContainer().IsEnabledFlag());
            if (unitCount == 0)
            {
                unitCount = 1;
            }
        }
        unitHeight = (double) bounds.Height / (double) unitCount;
        step = 0;
        labelY = 0;
        gridY = 0;
        // gridY starts at the edge that holds the minimum: the top when bskq is set, the bottom
        // otherwise.
        if (axis.bskq())
        {
            gridY = bounds.Y;
        }
        else
        {
            gridY = bounds.Y + bounds.Height;
        }
        // bsjx is sized to the value count before bshl is written at indices 0 to Count-1 below.
        axis.bsjx(values.Count);
        bool drawTick;
        float tickStep;
        for (index = 0; index < values.Count; index++)
        {
            value = int.Parse(axis.bshk[index].ToString());
            bool linked;
            float lineY;
            int units = DateDifference(scale, value, minValue, axis.GetContainer().IsEnabledFlag());
            // The label position is measured from the minimum in whole units.
            position = (float)(unitHeight * units);
            // step is the distance from this value to the next major value (value plus bsku units
            // of bskv), in pixels. gridY accumulates these steps separately from position.
            step = (float)(unitHeight * DateDifference(scale, AddDateUnits(axis.bskk(), axis.bskv(), (int) axis.bsku(), value, axis.GetContainer().IsEnabledFlag()), value, axis.GetContainer().IsEnabledFlag()));
            // Centres the label in its slot. Example: unitHeight 20 and a value 3 units past the
            // minimum gives position 60 + 10 = 70.
            if (axis.bski() || chart.IsLegendVisible())
            {
                position += (float)(unitHeight / 2);
            }
            if (axis.bskq())
            {
                gridY += step;
                labelY = bounds.Y + position;
            }
            else
            {
                gridY -= step;
                labelY = bounds.Y + bounds.Height - position;
            }
            // Shifts the box up by half its height so the text centres on the point.
            labelY -= axis.bshp / 2f;
            // The label interval bslc must be non-zero, since index % 0 throws
            // DivideByZeroException.
            if (axis.bshn != (LabelPosition) 0 && index % axis.bslc() == 0)
            {
                text = string.Empty;
                color = style.GetFontColor();
                // Starts from the axis's own formatting. It then looks for the category item whose
                // abdv converts to the same integer and uses that item's format and link flag. If
                // no item matches, the axis formatting stays.
                if (useSourceFormat & hasNumberFormat)
                {
                    format = string.Empty;
                    linked = false;
                    text = FormatAxisValue(axis, axis.bshk[index]);
                    color = CellRenderer.GetColorForValue(axis.bshk[index], style.GetDisplayText(), color);
                    foreach (CategoryItem item in categoryItems)
                    {
                        int itemIndex;
                        if (ChartAxisLayout.TryConvertToIndex(item.abdv(), chart.IsEnabledFlag(), out itemIndex) && itemIndex == Convert.ToInt32(axis.bshk[index]))
                        {
                            format = item.abdx();
                            linked = item.abdw();
                            text = CellRenderer.FormatValue(axis.GetContainer().GetPrintSettings(), axis.bshk[index], format, linked, chart.IsEnabledFlag());
                            color = CellRenderer.GetColorForValue(axis.bshk[index], format, color);
                            break;
                        }
                    }
                }
                else
                {
                    text = FormatAxisValue(axis, axis.bshk[index]);
                    color = CellRenderer.GetColorForValue(axis.bshk[index], style.GetDisplayText(), color);
                }
                axis.bshl[index] = text;
                RectangleF rect = new RectangleF(labelX, labelY, axis.bsho, axis.bshp);
                DrawAlignedString(context, Rectangle.Round(rect), text, style.GetRotationAngle(), style.GetDrawingFont(), color, alignment, (TextAlignment) 1);
            }
            // The first pass puts a mark at the axis end that holds the minimum.
            if (index == 0)
            {
                if (axis.bskq()) lineY = bounds.Y; else lineY = bounds.Bottom;
                DrawAxisLine(context, axis, reversed, axisX, lineY);
            }
            // Epsilon lets a mark that lands on an edge, within rounding error, still be drawn.
            if (index % axis.bsle() == 0 && gridY + Epsilon >= bounds.Y && gridY - Epsilon <= bounds.Y + bounds.Height)
            {
                DrawAxisLine(context, axis, reversed, axisX, gridY);
            }
        }
        // Minor ticks are walked from the same end edge, independently of the major loop above.
        if (axis.bskq())
        {
            tickY = bounds.Y;
        }
        else
        {
            tickY = bounds.Y + bounds.Height;
        }
        current = minValue;
        // nextMajor tracks the next major value so minor ticks that coincide with it are not drawn
        // twice.
        nextMajor = AddDateUnits(axis.bskk(), axis.bskv(), (int) axis.bsku(), minValue, axis.GetContainer().IsEnabledFlag());
        do
        {
            drawTick = true;
            // The next minor value is current plus bsky units of bskz.
            nextMinor = AddDateUnits(axis.bskk(), axis.bskz(), (int) axis.bsky(), current, axis.GetContainer().IsEnabledFlag());
            // A minor tick on a major value is skipped, and nextMajor moves past it.
            if (nextMinor == nextMajor)
            {
                drawTick = false;
                nextMajor = AddDateUnits(axis.bskk(), axis.bskv(), (int) axis.bsku(), nextMajor, axis.GetContainer().IsEnabledFlag());
            }
            // Keeps nextMajor ahead of the minor walk when a minor step jumps past it.
            if (nextMinor >= nextMajor)
            {
                nextMajor = AddDateUnits(axis.bskk(), axis.bskv(), (int) axis.bsku(), nextMajor, axis.GetContainer().IsEnabledFlag());
            }
            tickStep = (float)(unitHeight * DateDifference(scale, nextMinor, current, axis.GetContainer().IsEnabledFlag()));
            if (axis.bskq())
            {
                tickY += tickStep;
            }
            else
            {
                tickY -= tickStep;
            }
            // The body runs at least once. The tick that first leaves bounds is not drawn and ends
            // the loop.
            if (drawTick && tickY >= bounds.Y && tickY <= bounds.Y + bounds.Height)
            {
                DrawAxisLine(context, axis, reversed, axisX, tickY, bounds);
            }
            current = nextMinor;
        }
        while (tickY >= bounds.Y && tickY <= bounds.Y + bounds.Height);
    }

    /// <summary>
    /// Draws a horizontal value axis at axisY across bounds. It labels and ticks each value of bshk
    /// whose spacing to a neighbour equals the major unit, and lays the title's host rectangle just
    /// beyond the labels. Repeated ticks are drawn next, and the title is painted last.
    /// </summary>
    internal static void DrawValueAxis2(RenderContext context, SheetComponentSet axis, bool reversed, float axisY, Rectangle bounds, ChartSeries series)
    {
        // Empty bounds draw nothing, not even the title.
        if (DrawingUtils.IsEmptyRectangle(bounds))
        {
            return;
        }
        System.Collections.ArrayList values;
        float labelY;
        TextCellRenderer titleRenderer;
        StyleFontColor style;
        int index;
        int reverseIndex;
        double displayValue;
        double reverseDisplayValue;
        ChartBuilder builder;
        double value;
        Color color;
        double reverseValue;
        Color reverseColor;
        float offset;
        string numberFormat;
        double majorUnit;
        string text;
        string reverseText;
        bool useSourceFormat;
        double maxValue;
        double minValue;
        ChartContext2 chart = axis.GetContainer();
        LineDrawer.uof(context, bounds.X, axisY, bounds.Right, axisY, (LineStyle) axis.GetStyles());
        titleRenderer = axis.GetPivots();
        labelY = 0;
        offset = axis.GetSortState().GetScaleFactor2();
        // Position 1 puts labels below the plot with the title below them, and position 2 puts
        // both above the plot. Position 3 puts them relative to axisY: above when reversed, below
        // otherwise. The title's Y is set from labelY and bshp, so it clears the label row.
        if (axis.bshn == (LabelPosition) 1)
        {
            labelY = bounds.Bottom + offset;
            titleRenderer.GetHost().aodv.Y = (int)(labelY + axis.bshp);
        }
        else if (axis.bshn == (LabelPosition) 2)
        {
            labelY = bounds.Y - offset - axis.bshp;
            titleRenderer.GetHost().aodv.Y = (int)labelY - titleRenderer.GetHost().aodv.Height;
        }
        else if (axis.bshn == (LabelPosition) 3)
        {
            if (reversed)
            {
                labelY = axisY - offset - axis.bshp;
                titleRenderer.GetHost().aodv.Y = (int) labelY - titleRenderer.GetHost().aodv.Height;
            }
            else
            {
                labelY = axisY + offset;
                titleRenderer.GetHost().aodv.Y = (int)(labelY + axis.bshp);
            }
        }
        // The title is right-aligned to the plot.
        titleRenderer.GetHost().aodv.X = bounds.Right - titleRenderer.GetHost().aodv.Width;
        style = axis.GetSortState();
        // The first builder supplies the number format and link flag. With no builder, the format
        // is empty, linked is true, and source formatting stays off.
        builder = series.azbe().bynd(0);
        numberFormat = builder != null ? builder.GetLabel() : string.Empty;
        bool linkedToSource = builder != null ? builder.GetLinkedToSource() : true;
        useSourceFormat = false;
        if (style.GetIsEnabled() && builder != null)
        {
            useSourceFormat = true;
        }
        values = axis.bshk;
        // With bskp set, limits and major unit go to log10 space, and the bshk values are treated
        // as already logarithmic; PowerOfTen turns them back for display.
        maxValue = axis.bskp() ? DrawingUtils.Log10Safe(axis.bskw()) : axis.bskw();
        minValue = axis.bskp() ? DrawingUtils.Log10Safe(axis.bsla()) : axis.bsla();
        majorUnit = axis.bskp() ? DrawingUtils.Log10Safe(axis.bsku()) : axis.bsku();
        float labelX, reverseLabelX;
        // When bskq is false, values are laid out left to right from minimum. Otherwise they are
        // walked backwards and mirrored so the maximum sits at the left edge.
        if (!axis.bskq())
        {
            axis.bsjx(values.Count);
            for (index = 0; index < values.Count; index++)
            {
                value = System.Convert.ToDouble(values[index]);
                displayValue = axis.bskp() ? DrawingUtils.PowerOfTen(value) : value;
                // From index 2 on, a value is kept only if its gap to the previous value equals
                // majorUnit exactly. Indices 0 and 1 are compared with the next value instead, or
                // kept if there is none. Example: values 0, 20, 40, 50 with major unit 20 drop 50.
                if (index - 1 > 0)
                {
                    if (System.Math.Abs(DrawingUtils.SubtractWithPrecision(value, System.Convert.ToDouble(values[index - 1]))) != majorUnit)
                    {
                        continue;
                    }
                }
                else
                {
                    if (index + 1 < values.Count && System.Math.Abs(DrawingUtils.SubtractWithPrecision(value, System.Convert.ToDouble(values[index + 1]))) != majorUnit)
                    {
                        continue;
                    }
                }
                // Linear map of the value into the plot width. Example: X 100, width 400, range 0
                // to 100 and value 25 give 200.
                labelX = (float)(bounds.X + ((value - minValue) / (maxValue - minValue) * bounds.Width));
                if (axis.bshn != (LabelPosition) 0)
                {
                    text = string.Empty;
                    color = style.GetFontColor();
                    // Non-log values are multiplied by 10 to the power bwjp of GetPivots().
                    // Example: bwjp 3 turns 2.5 into 2500.
                    displayValue = axis.bskp() ? displayValue : displayValue * System.Math.Pow(10, axis.GetPivots().bwjp());
                    if (useSourceFormat)
                    {
                        text = CellRenderer.FormatValue(axis.GetContainer().GetPrintSettings(), displayValue, numberFormat, linkedToSource, chart.IsEnabledFlag());
                        color = CellRenderer.GetColorForValue(displayValue, numberFormat, color);
                    }
                    else
                    {
                        text = FormatAxisValue(axis, displayValue);
                        color = CellRenderer.GetColorForValue(displayValue, style.GetDisplayText(), color);
                    }
                    axis.bshl[index] = text;
                    // The label box is centred horizontally on the tick position.
                    RectangleF rect = new RectangleF(labelX - axis.bsho / 2f, labelY, axis.bsho, axis.bshp);
                    DrawAlignedString(context, Rectangle.Round(rect), text, style.GetRotationAngle(), style.GetDrawingFont(), color, (TextAlignment) 1, (TextAlignment) 1);
                }
                // Tick lines are drawn even when labels are hidden.
                DrawTickLines(context, axis, reversed, labelX, axisY, bounds);
            }
        }
        else
        {
            axis.bsjx(values.Count);
            for (reverseIndex = values.Count - 1; reverseIndex >= 0; reverseIndex--)
            {
                reverseValue = System.Convert.ToDouble(values[reverseIndex]);
                reverseDisplayValue = axis.bskp() ? DrawingUtils.PowerOfTen(reverseValue) : reverseValue;
                // The same neighbour rule applies, by index rather than walk order.
                if (reverseIndex - 1 > 0)
                {
                    if (System.Math.Abs(DrawingUtils.SubtractWithPrecision(reverseValue, System.Convert.ToDouble(values[reverseIndex - 1]))) != majorUnit)
                    {
                        continue;
                    }
                }
                else
                {
                    if (reverseIndex + 1 < values.Count && System.Math.Abs(DrawingUtils.SubtractWithPrecision(reverseValue, System.Convert.ToDouble(values[reverseIndex + 1]))) != majorUnit)
                    {
                        continue;
                    }
                }
                // Mirrored map. Example: X 100, width 400, range 0 to 100 and value 25 give 100 +
                // 75/100 * 400 = 400.
                reverseLabelX = (float)(bounds.X + ((maxValue - reverseValue) / (maxValue - minValue) * bounds.Width));
                if (axis.bshn != (LabelPosition) 0)
                {
                    reverseText = string.Empty;
                    reverseColor = style.GetFontColor();
                    reverseDisplayValue = axis.bskp() ? reverseDisplayValue : reverseDisplayValue * System.Math.Pow(10, axis.GetPivots().bwjp());
                    if (useSourceFormat)
                    {
                        reverseText = CellRenderer.FormatValue(axis.GetContainer().GetPrintSettings(), reverseDisplayValue, numberFormat, linkedToSource, chart.IsEnabledFlag());
                        reverseColor = CellRenderer.GetColorForValue(reverseDisplayValue, numberFormat, reverseColor);
                    }
                    else
                    {
                        reverseText = FormatAxisValue(axis, reverseDisplayValue);
                        reverseColor = CellRenderer.GetColorForValue(reverseDisplayValue, style.GetDisplayText(), reverseColor);
                    }
                    axis.bshl[reverseIndex] = reverseText;
                    RectangleF reverseRect = new RectangleF(reverseLabelX - axis.bsho / 2f, labelY, axis.bsho, axis.bshp);
                    DrawAlignedString(context, Rectangle.Round(reverseRect), reverseText, style.GetRotationAngle(), style.GetDrawingFont(), reverseColor, (TextAlignment) 1, (TextAlignment) 1);
                }
                DrawTickLines(context, axis, reversed, reverseLabelX, axisY, bounds);
            }
        }
        // The title paints after everything else, so it lies on top of the ticks.
        DrawRepeatedTicks(context, axis, reversed, axisY, bounds.X, bounds.Right, bounds);
        titleRenderer.Paint();
    }

    /// <summary>
    /// Places category labels around a radar circle, one per spoke from the top. It thins them by
    /// skip when there are many points, and shifts each label box so it lies outside the circle on
    /// every side.
    /// </summary>
    internal static void DrawRadialLabels(RenderContext context, SeriesCollection2 seriesCollection, SheetComponentSet axis, Rectangle bounds)
    {
        if (DrawingUtils.IsEmptyRectangle(bounds))
        {
            return;
        }
        // Label position 3 means no category labels are drawn.
        if (axis.bslb() == (LabelPosition) 3)
        {
            return;
        }
        double angleDegrees;
        int index;
        double offsetX;
        double offsetY;
        ChartContext2 chart = axis.GetContainer();
        System.Collections.ArrayList categoryItems;
        StyleFontColor style = axis.GetSortState();
        seriesCollection.bzoj(0);
        if (axis.bskj() == 0)
        {
            categoryItems = chart.bldj().bqao();
            chart.bldj().bqaq();
        }
        else
        {
            categoryItems = chart.bldj().bqap();
            chart.bldj().bqas();
        }
        int pointCount;
        string text;
        Color color;
        double angleStep;
        int labelIndex;
        double angle;
        string format;
        float offset = axis.GetSortState().GetScaleFactor2();
        // Points are spread evenly around the full circle.
        pointCount = ChartAxisLayout.CountMaxPoints(seriesCollection.bqau());
        angleStep = 2 * Math.PI / pointCount;
        double centerX = bounds.X + bounds.Width / 2d;
        double centerY = bounds.Y + bounds.Height / 2d;
        // startAngle is one step past the top, so index 0 gets baseAngle = pi/2, straight up.
        double startAngle = Math.PI / 2.0 + angleStep;
        double radius = bounds.Width / 2d;
        int skip;
        double baseAngle;
        bool linked;
        Font font;
        int rotation;
        // Integer division is used here. Example: 120 points give overflow 60/50 - 1 = 0 and skip
        // ceil(60/50) = 2, so every second label is drawn. 40 points give overflow -1 and skip
        // ceil(20.5/50) = 1.
        int overflow = pointCount / 2 / 50 - 1;
        skip = (int) Math.Ceiling(((pointCount - overflow) / 2d) / 50d);
        int labelCount = Math.Min(pointCount, axis.bshk.Count);
        labelIndex = 0;
        // The bshl slots match the labelIndex count, so labels are stored compactly rather than by
        // point index.
        axis.bsjx(labelCount / skip + 1);
        index = 0;
        while (index < pointCount && index < axis.bshk.Count)
        {
            baseAngle = startAngle - ((index + 1)) * angleStep;
            // Both directions start at the top; with bskq set, the angle grows counterclockwise
            // instead of clockwise.
            angle = axis.bskq() ? startAngle + ((index - 1)) * angleStep : baseAngle;
            text = string.Empty;
            color = style.GetFontColor();
            SizeF maxSize = new SizeF(axis.bsho, axis.bshp);
            // The format and link flag come from the category item at the same index. Indices
            // beyond the list use an empty format and false.
            if (style.GetIsEnabled() && categoryItems.Count > 0)
            {
                format = string.Empty;
                linked = false;
                format = index < categoryItems.Count ? ((CategoryItem)categoryItems[index]).abdx() : string.Empty;
                linked = index < categoryItems.Count ? ((CategoryItem)categoryItems[index]).abdw() : false;
                text = CellRenderer.FormatValue(axis.GetContainer().GetPrintSettings(), axis.bshk[index], format, linked, chart.IsEnabledFlag());
                color = CellRenderer.GetColorForValue(axis.bshk[index], format, color);
            }
            else
            {
                text = FormatAxisValue(axis, axis.bshk[index]);
                color = CellRenderer.GetColorForValue(axis.bshk[index], style.GetDisplayText(), color);
            }
            axis.bshl[labelIndex] = text;
            font = style.GetDrawingFont();
            rotation = style.GetRotationAngle();
            // The label is measured inside the bsho by bshp box that MeasureLabels recorded.
            Size size = TextMeasurer2.MeasureText(axis.GetContainer().Mode(), text, rotation, font, maxSize, (TextAlignment) 1, (TextAlignment) 1, chart.IsEnabled());
            // The anchor is on a circle offset beyond the radius, in math coordinates with y
            // pointing up.
            offsetX = (radius + offset) * Math.Cos(angle);
            offsetY = (radius + offset) * Math.Sin(angle);
            // Sign-flipping for bskq lets mirrored angles fall into the same bands. The bands
            // slide the box left by up to its width. Example: at -90 degrees (bottom) the shift is
            // (-90 + 45) * w / 90 = -w/2, which centres it. On the left side (-135 to -225
            // degrees) it shifts by the full width.
            angleDegrees = (axis.bskq() ? -1 : 1) * angle / Math.PI * 180;
            if (angleDegrees >= -135 && angleDegrees <= -45)
            {
                offsetX = (float)(offsetX + ((angleDegrees - -45)) * size.Width / 90);
            }
            else if (angleDegrees <= -225 && angleDegrees >= -270)
            {
                offsetX = (float)(offsetX - ((angleDegrees - -315)) * size.Width / 90);
            }
            else if (angleDegrees <= 90 && angleDegrees >= 45)
            {
                offsetX = (float)(offsetX - ((angleDegrees - 45)) * size.Width / 90);
            }
            else if (angleDegrees <= -135 && angleDegrees >= -225)
            {
                offsetX -= size.Width;
            }
            // Vertical shifts use baseAngle without the sign flip. Example: at 90 degrees offsetY
            // grows by the full height h, so after flipping to screen y the box's bottom touches
            // the anchor. On the right, the lift runs from 0 at -45 degrees to h at 45 degrees.
            angleDegrees = baseAngle / Math.PI * 180;
            if (angleDegrees >= -225 && angleDegrees <= -135)
            {
                offsetY = (float)(offsetY - ((angleDegrees - -135)) * size.Height / 90);
            }
            else if (angleDegrees >= -45 && angleDegrees <= 45)
            {
                offsetY = (float)(offsetY + ((angleDegrees + 45)) * size.Height / 90);
            }
            else if (angleDegrees <= -225 && angleDegrees >= -270 || angleDegrees <= 90 && angleDegrees >= 45)
            {
                offsetY += size.Height;
            }
            // Converts to screen coordinates; y is subtracted because screen y grows downward.
            offsetX = centerX + offsetX;
            offsetY = centerY - offsetY;
            Rectangle rect = new Rectangle((int) offsetX, (int) offsetY, size.Width, size.Height);
            DrawAlignedString(context, rect, text, rotation, font, color, (TextAlignment) 1, (TextAlignment) 1);
            labelIndex++;
            index += skip;
        }
    }

    internal static void DrawRadialGrid(RenderContext context, SeriesCollection2 seriesCollection, SheetComponentSet axis, Rectangle bounds)
    {
        if (DrawingUtils.IsEmptyRectangle(bounds))
        {
            return;
        }
        // Nothing, not even spokes, is drawn when bskr is false.
        if (!axis.bskr())
        {
            return;
        }
        SheetComponentSet valueAxis;
        double angle;
        double minimum;
        double distance;
        double centerX;
        double centerY;
        double maximum;
        double majorUnit;
        int index;
        double minorUnit;
        double radius;
        double displayValue;
        int pointCount;
        double angleStep;
        double value;
        Color color;
        ChartBuilder builder;
        System.Collections.ArrayList values;
        string text;
        double majorTick;
        double majorAngle;
        double majorDistance;
        double minorTick;
        double minorAngle;
        double minorDistance;
        double gridMajorTick;
        double gridMajorAngle;
        double gridMajorDistance;
        double gridMinorTick;
        double gridMinorAngle;
        double gridMinorDistance;
        int spoke;
        double labelX;
        double labelY;
        int majorSpoke;
        int minorSpoke;
        int gridMajorSpoke;
        int gridMinorSpoke;
        ChartContext2 chart = axis.GetContainer();
        ChartSeries firstSeries = seriesCollection.bzoj(0);
        bool useSourceFormat;
        double labelRadius;
        Font font;
        int rotation;
        double majorRadius;
        double minorRadius;
        double gridMajorRadius;
        double gridMinorRadius;
        StyleFontColor style = axis.GetSortState();
        builder = firstSeries.azbe().bynd(0);
        useSourceFormat = false;
        if (style.GetIsEnabled() && builder != null)
        {
            useSourceFormat = true;
        }
        pointCount = ChartAxisLayout.CountMaxPoints(seriesCollection.bqau());
        angleStep = 2 * Math.PI / pointCount;
        centerX = bounds.X + bounds.Width / 2d;
        centerY = bounds.Y + bounds.Height / 2d;
        double spokeX;
        double spokeY;
        double majorX1;
        double majorY1;
        double majorX2;
        double majorY2;
        double minorX1;
        double minorY1;
        double minorX2;
        double minorY2;
        double gridMajorX1;
        double gridMajorY1;
        double gridMajorX2;
        double gridMajorY2;
        double gridMinorX1;
        double gridMinorY1;
        double gridMinorX2;
        double gridMinorY2;
        PointF center = new PointF((float) centerX, (float) centerY);
        // The first spoke points straight up, and each later spoke is one step clockwise.
        angle = Math.PI / 2.0 + angleStep;
        radius = bounds.Width / 2f;
        for (spoke = 0; spoke < pointCount; spoke++)
        {
            angle -= angleStep;
            spokeX = centerX + radius * Math.Cos(angle);
            spokeY = centerY - radius * Math.Sin(angle);
            PointF spokeEnd = new PointF((float) spokeX, (float) spokeY);
            LineDrawer.uof(context, spokeEnd, center, (LineStyle) axis.GetStyles());
        }
        distance = 0;
        // Sorts bshk in place, so the neighbour checks see ascending values and later readers of
        // bshk see the sorted order.
        axis.bshk.Sort();
        // Left, Top, Bottom and Depth supply maximum, minimum, major unit and minor unit for the
        // labels.
        maximum = axis.Left();
        minimum = axis.Top();
        majorUnit = axis.Bottom();
        minorUnit = axis.Depth();
        values = axis.bshk;
        if (axis.bskr() && axis.bslb() != (LabelPosition) 3)
        {
            axis.bsjx(axis.bshk.Count);
            for (index = 0; index < axis.bshk.Count; index++)
            {
                value = System.Convert.ToDouble(values[index]);
                displayValue = axis.bskp() ? DrawingUtils.PowerOfTen(value) : value;
                // The same neighbour rule as the value axis applies: a value is kept only when its
                // gap equals the major unit exactly.
                if (index - 1 > 0)
                {
                    if (System.Math.Abs(DrawingUtils.SubtractWithPrecision(value, System.Convert.ToDouble(values[index - 1]))) != majorUnit)
                    {
                        continue;
                    }
                }
                else
                {
                    if (index + 1 < values.Count && System.Math.Abs(DrawingUtils.SubtractWithPrecision(value, System.Convert.ToDouble(values[index + 1]))) != majorUnit)
                    {
                        continue;
                    }
                }
                // The label anchor is straight above the centre, at a radius proportional to the
                // distance from the minimum. Example: radius 100, range 0 to 50 and value 20 give
                // 40 pixels above the centre.
                distance = System.Math.Abs(value - minimum);
                labelRadius = radius * distance / (maximum - minimum);
                labelX = centerX + labelRadius * Math.Cos(Math.PI / 2.0);
                labelY = centerY - labelRadius * Math.Sin(Math.PI / 2.0);
                displayValue = axis.bskp() ? displayValue : displayValue * System.Math.Pow(10, axis.GetPivots().bwjp());
                text = FormatAxisValue(axis, displayValue);
                color = axis.GetSortState().GetFontColor();
                color = CellRenderer.GetColorForValue(displayValue, axis.GetSortState().GetDisplayText(), color);
                if (useSourceFormat)
                {
                    // With source formatting, the builder's caption and show-caption flag override
                    // the text and colour computed above.
                    text = CellRenderer.FormatValue(axis.GetContainer().GetPrintSettings(), displayValue, builder.GetCaption(), builder.GetShowCaption(), chart.IsEnabledFlag());
                    color = CellRenderer.GetColorForValue(displayValue, builder.GetCaption(), color);
                }
                axis.bshl[index] = text;
                font = axis.GetSortState().GetDrawingFont();
                rotation = axis.GetSortState().GetRotationAngle();
                Size size = TextMeasurer2.MeasureTextLayoutFromSize(axis.GetContainer().Mode(), text, rotation, font, bounds.Size, (TextAlignment) 1, (TextAlignment) 1, chart.IsEnabled());
                // Adds bsln of padding on each side before placing the box.
                size.Width += axis.bsln() * 2;
                // The box's right edge sits left of the spoke by 1.1% of the container width.
                // Example: width 500 gives a 5.5 pixel gap.
                labelX = labelX - size.Width - ((ChartElement)axis.GetContainer()).Width * 0.011;
                labelY = labelY - size.Height / 2;
                Rectangle rect = new Rectangle((int) labelX, (int) labelY, size.Width, size.Height);
                DrawAlignedStringFormatted(context, rect, text, rotation, font, color, (TextAlignment) 1, (TextAlignment) 1, StringFormat.GenericTypographic);
                angle = Math.PI / 2.0;
            }
        }
        valueAxis = axis;
        // When the container is dirty and this axis is its bldl() axis, tick geometry comes from
        // bshv, bshw, bshx and bshy, converted to log10 when bskp is set. Otherwise it comes from
        // Left, Top, Bottom and Depth.
        if (valueAxis.GetContainer().IsDirty && valueAxis == valueAxis.GetContainer().bldl())
        {
            distance = 0;
            maximum = valueAxis.bskp() ? DrawingUtils.Log10Safe(valueAxis.bshv) : valueAxis.bshv;
            minimum = valueAxis.bskp() ? DrawingUtils.Log10Safe(valueAxis.bshw) : valueAxis.bshw;
            majorUnit = valueAxis.bskp() ? DrawingUtils.Log10Safe(valueAxis.bshx) : valueAxis.bshx;
            minorUnit = valueAxis.bskp() ? DrawingUtils.Log10Safe(valueAxis.bshy) : valueAxis.bshy;
            // A non-positive unit would never advance the tick, so that loop is skipped entirely.
            if (majorUnit > 0)
            {
                // The first mark is one unit past the minimum; the centre itself gets none.
                majorTick = minimum + majorUnit;
                while (majorTick <= maximum)
                {
                    distance = System.Math.Abs(majorTick - minimum);
                    majorRadius = radius * distance / (maximum - minimum);
                    angle = Math.PI / 2.0;
                    PointF majorStart;
                    PointF majorEnd;
                    for (majorSpoke = 0; majorSpoke < pointCount; majorSpoke++)
                    {
                        // Major marks require bskt other than 2, and the GetFonts() and
                        // GetBorders() bgxr checks to be false.
                        if (!valueAxis.GetFonts().bgxr() && valueAxis.bskt() != (TickMarkType2) 2 && !valueAxis.GetBorders().bgxr() && valueAxis.bskr())
                        {
                            // The mark is a chord crossing the spoke: both ends lie at angle plus
                            // or minus atan(bsll / r) and distance sqrt(r^2 + bsll^2), so each end
                            // is bsll from the spoke along the tangent. Example: r 30 and bsll 4
                            // give about 0.133 rad and 30.27.
                            majorAngle = System.Math.Atan(valueAxis.bsll() / majorRadius);
                            majorDistance = Math.Sqrt(Math.Pow(majorRadius, 2.0) + Math.Pow(valueAxis.bsll(), 2.0));
                            majorX1 = centerX + majorDistance * Math.Cos(angle + majorAngle);
                            majorY1 = centerY - majorDistance * Math.Sin(angle + majorAngle);
                            majorStart = new PointF((float) majorX1, (float) majorY1);
                            majorX2 = centerX + majorDistance * Math.Cos(angle - majorAngle);
                            majorY2 = centerY - majorDistance * Math.Sin(angle - majorAngle);
                            majorEnd = new PointF((float) majorX2, (float) majorY2);
                            LineDrawer.uof(context, majorStart, majorEnd, (LineStyle) valueAxis.GetStyles());
                        }
                        // The angle advances on every spoke even when no mark is drawn, so marks
                        // stay aligned with the spokes.
                        angle -= angleStep;
                    }
                    // Steps the tick value with AddWithPrecision rather than plain addition.
                    majorTick = DrawingUtils.AddWithPrecision(majorTick, majorUnit);
                }
            }
            if (minorUnit > 0)
            {
                minorTick = minimum + minorUnit;
                while (minorTick <= maximum)
                {
                    distance = System.Math.Abs(minorTick - minimum);
                    minorRadius = radius * distance / (maximum - minimum);
                    angle = Math.PI / 2.0;
                    PointF minorStart;
                    PointF minorEnd;
                    for (minorSpoke = 0; minorSpoke < pointCount; minorSpoke++)
                    {
                        // Minor marks use bslm as their half-length and require bskx other than 2.
                        if (!valueAxis.GetBorders().bgxr() && valueAxis.bskx() != (TickMarkType2) 2 && valueAxis.bskr())
                        {
                            minorAngle = System.Math.Atan(valueAxis.bslm() / minorRadius);
                            minorDistance = Math.Sqrt(Math.Pow(minorRadius, 2.0) + Math.Pow(valueAxis.bslm(), 2.0));
                            minorX1 = centerX + minorDistance * Math.Cos(angle + minorAngle);
                            minorY1 = centerY - minorDistance * Math.Sin(angle + minorAngle);
                            minorStart = new PointF((float) minorX1, (float) minorY1);
                            minorX2 = centerX + minorDistance * Math.Cos(angle - minorAngle);
                            minorY2 = centerY - minorDistance * Math.Sin(angle - minorAngle);
                            minorEnd = new PointF((float) minorX2, (float) minorY2);
                            LineDrawer.uof(context, minorStart, minorEnd, (LineStyle) valueAxis.GetStyles());
                        }
                        angle -= angleStep;
                    }
                    minorTick = DrawingUtils.AddWithPrecision(minorTick, minorUnit);
                }
            }
        }
        else
        {
            distance = 0;
            maximum = valueAxis.Left();
            minimum = valueAxis.Top();
            majorUnit = valueAxis.Bottom();
            minorUnit = valueAxis.Depth();
            // Same geometry as the branch above, with limits taken from Left, Top, Bottom and
            // Depth.
            if (majorUnit > 0)
            {
                gridMajorTick = minimum + majorUnit;
                while (gridMajorTick <= maximum)
                {
                    distance = System.Math.Abs(gridMajorTick - minimum);
                    gridMajorRadius = radius * distance / (maximum - minimum);
                    angle = Math.PI / 2.0;
                    PointF gridMajorStart;
                    PointF gridMajorEnd;
                    for (gridMajorSpoke = 0; gridMajorSpoke < pointCount; gridMajorSpoke++)
                    {
                        if (!valueAxis.GetFonts().bgxr() && valueAxis.bskt() != (TickMarkType2) 2 && !valueAxis.GetBorders().bgxr() && valueAxis.bskr())
                        {
                            gridMajorAngle = System.Math.Atan(valueAxis.bsll() / gridMajorRadius);
                            gridMajorDistance = Math.Sqrt(Math.Pow(gridMajorRadius, 2.0) + Math.Pow(valueAxis.bsll(), 2.0));
                            gridMajorX1 = centerX + gridMajorDistance * Math.Cos(angle + gridMajorAngle);
                            gridMajorY1 = centerY - gridMajorDistance * Math.Sin(angle + gridMajorAngle);
                            gridMajorStart = new PointF((float) gridMajorX1, (float) gridMajorY1);
                            gridMajorX2 = centerX + gridMajorDistance * Math.Cos(angle - gridMajorAngle);
                            gridMajorY2 = centerY - gridMajorDistance * Math.Sin(angle - gridMajorAngle);
                            gridMajorEnd = new PointF((float) gridMajorX2, (float) gridMajorY2);
                            LineDrawer.uof(context, gridMajorStart, gridMajorEnd, (LineStyle) valueAxis.GetStyles());
                        }
                        angle -= angleStep;
                    }
                    gridMajorTick = DrawingUtils.AddWithPrecision(gridMajorTick, majorUnit);
                }
            }
            if (minorUnit > 0)
            {
                gridMinorTick = minimum + minorUnit;
                while (gridMinorTick <= maximum)
                {
                    distance = System.Math.Abs(gridMinorTick - minimum);
                    gridMinorRadius = radius * distance / (maximum - minimum);
                    angle = Math.PI / 2.0;
                    PointF gridMinorStart;
                    PointF gridMinorEnd;
                    for (gridMinorSpoke = 0; gridMinorSpoke < pointCount; gridMinorSpoke++)
                    {
                        if (!valueAxis.GetBorders().bgxr() && valueAxis.bskx() != (TickMarkType2) 2 && valueAxis.bskr())
                        {
                            gridMinorAngle = System.Math.Atan(valueAxis.bslm() / gridMinorRadius);
                            gridMinorDistance = Math.Sqrt(Math.Pow(gridMinorRadius, 2.0) + Math.Pow(valueAxis.bslm(), 2.0));
                            gridMinorX1 = centerX + gridMinorDistance * Math.Cos(angle + gridMinorAngle);
                            gridMinorY1 = centerY - gridMinorDistance * Math.Sin(angle + gridMinorAngle);
                            gridMinorStart = new PointF((float) gridMinorX1, (float) gridMinorY1);
                            gridMinorX2 = centerX + gridMinorDistance * Math.Cos(angle - gridMinorAngle);
                            gridMinorY2 = centerY - gridMinorDistance * Math.Sin(angle - gridMinorAngle);
                            gridMinorEnd = new PointF((float) gridMinorX2, (float) gridMinorY2);
                            LineDrawer.uof(context, gridMinorStart, gridMinorEnd, (LineStyle) valueAxis.GetStyles());
                        }
                        angle -= angleStep;
                    }
                    gridMinorTick = DrawingUtils.AddWithPrecision(gridMinorTick, minorUnit);
                }
            }
        }
    }

    /// <summary>
    /// Formats every value label the same way the radar grid does, measures each one against the
    /// bldk() area, and returns the largest width and height. Both are also written to bsho and
    /// bshp for the drawing methods.
    /// </summary>
    internal static Size MeasureLabels(RenderContext context, SheetComponentSet axis, ChartSeries series, bool vertical)
    {
        // A zero size is returned when the axis is off, its labels are at position 3, or
        // bldk().aofg() is true.
        if (!axis.bskr() || axis.bslb() == (LabelPosition) 3 || axis.GetContainer().bldk().aofg())
        {
            return new Size(0, 0);
        }
        double displayValue;
        int index, maxWidth, maxHeight;
        ChartContext2 chart = axis.GetContainer();
        ChartBuilder builder = series.azbe().bynd(0);
        series.aqgw();
        StyleFontColor style = axis.GetSortState();
        System.Collections.ArrayList values;
        double value;
        Color color;
        // The number format and link flag come from the first builder's caption; with no builder,
        // the format is empty and linked is true.
        string numberFormat = builder != null ? builder.GetCaption() : string.Empty;
        double majorUnit;
        string text;
        bool useSourceFormat;
        bool linkedToSource = builder != null ? builder.GetShowCaption() : true;
        useSourceFormat = false;
        if (style.GetIsEnabled() && builder != null)
        {
            useSourceFormat = true;
        }
        maxWidth = 0;
        maxHeight = 0;
        values = axis.bshk;
        if (!axis.bskp())
            axis.bskw();
        else
            DrawingUtils.Log10Safe(axis.bskw());
        if (!axis.bskp())
            axis.bsla();
        else
            DrawingUtils.Log10Safe(axis.bsla());
        majorUnit = axis.bskp() ? DrawingUtils.Log10Safe(axis.bsku()) : axis.bsku();
        double tolerance = 1e-10;
        for (index = 0; index < axis.bshk.Count; index++)
        {
            value = System.Convert.ToDouble(values[index]);
            displayValue = axis.bskp() ? DrawingUtils.PowerOfTen(value) : value;
            // From index 2 on, a value is skipped only when its gap differs from majorUnit by more
            // than 1e10 times majorUnit. Indices 0 and 1 divide by tolerance instead, so they are
            // skipped when the gap differs by more than 1. Example: major 20 and a gap of 10 give
            // 10 / 1e-10 = 1e11, so the value is skipped.
            if (index - 1 > 0)
            {
                if (System.Math.Abs(DrawingUtils.SubtractWithPrecision(majorUnit, System.Math.Abs(DrawingUtils.SubtractWithPrecision(value, System.Convert.ToDouble(values[index - 1]))))) / majorUnit > 10000000000)
                {
                    continue;
                }
            }
            else
            {
                if (index + 1 < values.Count && System.Math.Abs(DrawingUtils.SubtractWithPrecision(majorUnit, System.Math.Abs(DrawingUtils.SubtractWithPrecision(value, System.Convert.ToDouble(values[index + 1]))))) / tolerance > 10000000000)
                {
                    continue;
                }
            }
            // When bslk is set, the value is divided by 100 and the number format is replaced by a
            // fixed format string from StringTable.
            if (axis.bslk())
            {
                displayValue /= 100;
                numberFormat = StringTable.xjd(-301414678);
            }
            text = string.Empty;
            displayValue = axis.bskp() ? displayValue : displayValue * System.Math.Pow(10, axis.GetPivots().bwjp());
            color = style.GetFontColor();
            if (useSourceFormat)
            {
                text = CellRenderer.FormatValue(chart.GetPrintSettings(), displayValue, numberFormat, linkedToSource, chart.IsEnabledFlag());
                color = CellRenderer.GetColorForValue(displayValue, numberFormat, color);
            }
            else
            {
                text = FormatAxisValue(axis, displayValue);
                color = CellRenderer.GetColorForValue(displayValue, style.GetDisplayText(), color);
            }
            Size size = Size.Empty;
            // Each label is laid out within the bldk() rectangle size, using the axis font and
            // rotation.
            size = TextMeasurer2.MeasureTextLayoutFromSize(chart.Mode(), text, style.GetRotationAngle(), style.GetDrawingFont(), chart.bldk().aodv.Size, (TextAlignment) 1, (TextAlignment) 1, chart.IsEnabled());
            // Adds the same bsln padding on both sides that DrawRadialGrid adds, so measured and
            // drawn boxes match.
            size.Width += axis.bsln() * 2;
            if (size.Width > maxWidth)
            {
                maxWidth = size.Width;
            }
            if (size.Height > maxHeight)
            {
                maxHeight = size.Height;
            }
        }
        // Adds room for the tick mark on both sides, across the axis direction. Example: bsll 3.2
        // gives (int)(6.4 + 0.5) = 6.
        if (vertical)
        {
            maxHeight += (int) (2 * axis.bsll() + 0.5);
        }
        else
        {
            maxWidth += (int) (2 * axis.bsll() + 0.5);
        }
        axis.bsho = maxWidth;
        axis.bshp = maxHeight;
        return new Size(maxWidth, maxHeight);
    }
}
