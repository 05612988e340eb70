/*
 * Draws chart axes: a vertical value axis with its line, numeric labels and major and minor ticks,
 * and a category axis whose labels are laid out along an edge that may be horizontal, shallow or
 * steep. DrawDataLabels walks the axis Values, maps each to a pixel height between the axis start
 * point and the plot height, formats it, then calls DrawTickLine for each drawn label and
 * DrawGridLines once for the minor ticks. DrawCategoryAxisLabels sends date axes to
 * DrawReversedCategoryLabels. Otherwise it offsets the axis by the value axis crossing, then lays
 * each label into a rectangle chosen by gap sign, slot mode and edge angle. Both label methods
 * fill axis.Labels after SetLabelCount has sized it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

internal partial struct AxisPainter
{
    /// <summary>
    /// 绘制数值轴的轴线、刻度线和刻度标签
    /// </summary>
    /// <param name="graphics"></param>
    /// <param name="axis"></param>
    internal static void DrawDataLabels(RenderContext graphics, ChartAxisScale axis)
    {
        // With an empty secondary plot area nothing is drawn and neither the label count nor
        // Labels is touched.
        if (axis.GetBaseObject().GetSecondaryPlotArea().IsEmpty())
        {
            return;
        }

        ChartTitle chart = axis.GetBaseObject();
        // The header text supplies the plot height used to scale positions and the centre X used
        // to pick the label side.
        AxisDimensions dimensions = chart.GetHeaderText();

        // 绘制Y轴
        PointF startpoint = ChartLayoutEngine.GetAxisStartPoint(chart.GetPrimaryAxis(), false);
        // Screen Y grows downward, so the axis line runs from the start point up by the full plot
        // height.
        axis.GetFormatOne().DrawLine(startpoint.X, startpoint.Y, startpoint.X, startpoint.Y - dimensions.GetHeight());

        // 获取坐标原点
        PointF origin = ChartLayoutEngine.GetTargetPoint(chart);

        ShapeTextFormat textFormat = axis.GetTextFormat();
        // Number format and source-link flag come from the first value element of the first
        // series; with no element the format is empty and the link flag defaults to true.
        ChartElement3 element = chart.GetCanvas().GetSeries(0).GetValues().GetElement(0);
        string numberFormat = element != null ? element.GetCaption() : string.Empty;
        bool sourceLinked = element != null ? element.GetShowCaption() : true;
        // Source formatting is used only when the text format is enabled and an element exists;
        // otherwise FormatCellValue handles the text.
        bool useSourceFormat = textFormat.GetIsEnabled() && element != null;

        float labelX;
        TextAlignment alignment = TextAlignment.Right;
        // An origin right of the plot centre puts labels on the right, left aligned and starting
        // past the tick and offset. Otherwise the label box ends that far left of the origin and
        // is right aligned. Example: origin.X 50, LabelWidth 40, tick length 5, offset 3 gives
        // labelX = 50 - 40 - 5 - 3 = 2.
        if (origin.X > chart.GetHeaderText().GetCenterX())
        {
            alignment = TextAlignment.Left;
            labelX = origin.X + axis.GetMajorTickLength() + axis.GetLabelOffset();
        }
        else
        {
            labelX = origin.X - axis.LabelWidth - axis.GetMajorTickLength() - axis.GetLabelOffset();
        }

        ArrayList values = axis.Values;
        // On a log axis the bounds and major unit are moved into log space so positions can be
        // interpolated linearly; Values are already in that space and FromLogScale recovers the
        // display value.
        double max = axis.IsLogScale() ? axis.ToLogScale(axis.GetMaximum()) : axis.GetMaximum();
        double min = axis.IsLogScale() ? axis.ToLogScale(axis.GetMinimum()) : axis.GetMinimum();
        double majorUnit = axis.IsLogScale() ? axis.ToLogScale(axis.GetMajorUnit()) : axis.GetMajorUnit();
        // The count covers every value, including ones skipped below; Labels entries for skipped
        // indices are left as they were.
        axis.SetLabelCount(axis.Values.Count);

        for (int index = 0; index < axis.Values.Count; index++)
        {
            double position = (double)axis.Values[index];
            double value = axis.IsLogScale() ? axis.FromLogScale(position) : position;

            // From index 2 on, each value's gap to the previous one is compared with the major
            // unit; indices 0 and 1 use the gap to the next value. A relative mismatch above
            // Epsilon skips both label and tick. Example: unit 10, values 0, 10, 20, 25: at index
            // 3 the gap is 5, so |10 - 5| / 10 = 0.5, and the value is skipped if that exceeds
            // Epsilon.
            if (index - 1 > 0)
            {
                if (Math.Abs(DrawingUtils.SubtractWithPrecision(majorUnit, Math.Abs(DrawingUtils.SubtractWithPrecision(Convert.ToDouble(values[index]), Convert.ToDouble(values[index - 1]))))) / majorUnit > Epsilon)
                {
                    continue;
                }
            }
            else if (index + 1 < values.Count && Math.Abs(DrawingUtils.SubtractWithPrecision(majorUnit, Math.Abs(DrawingUtils.SubtractWithPrecision(Convert.ToDouble(values[index]), Convert.ToDouble(values[index + 1]))))) / majorUnit > Epsilon)
            {
                continue;
            }

            // The value's fraction of the range is scaled to the plot height. Example: min 0, max
            // 100, position 25, height 200 gives 50 px. That is measured up from the start point,
            // or down from the top (origin.Y minus height) when the axis is reversed.
            float centerVertical = (float)((position - min) / (max - min) * dimensions.GetHeight());
            if (!axis.IsReversed())
            {
                centerVertical = startpoint.Y - centerVertical;
            }
            else
            {
                centerVertical = origin.Y - dimensions.GetHeight() + centerVertical;
            }

            // Even with tick labels hidden, execution still reaches DrawTickLine, so ticks stay
            // visible.
            if (axis.GetTickLabelPosition() != LabelPosition.None)
            {
                if (axis.IsPercentScale())
                {
                    // A percent axis replaces the number format with a fixed table string; the
                    // variable keeps it for later iterations too.
                    numberFormat = StringTable.GetString(-301414678);
                }
                else
                {
                    // Linear values are scaled by ten to the grid format's exponent; for example,
                    // exponent 3 turns 2 into 2000. Log values are left unchanged.
                    value = axis.IsLogScale() ? value : value * Math.Pow(10d, axis.GetGridFormat().GetExponent());
                }

                string label = string.Empty;
                Color color = textFormat.GetFontColor();
                if (useSourceFormat)
                {
                    label = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), value, numberFormat, sourceLinked, chart.IsEnabledFlag());
                    // The colour is resolved against the same format string used for the text, so
                    // format-driven colours match the label shown.
                    color = DataLabelRenderer.ResolveLabelColor(value, numberFormat, color, axis);
                }
                else
                {
                    label = FormatCellValue(axis, value);
                    color = DataLabelRenderer.ResolveLabelColor(value, textFormat.GetDisplayText(), color, axis);
                }

                // The label box is centred vertically on the tick height and spans LabelWidth from
                // labelX.
                RectangleF valueRectangle = new RectangleF(labelX, centerVertical - axis.LabelHeight / 2f, axis.LabelWidth, axis.LabelHeight);
                DrawRotatedTextWithFormat(graphics, Rectangle.Round(valueRectangle), label, textFormat.GetRotationAngle(), textFormat.GetCellsFont() as Aspose.Cells.Drawing.Texts.TextOptions, textFormat.GetDrawingFont(), color, alignment, TextAlignment.Center, StringFormat.GenericTypographic, chart.IsEnabled());
                // Labels is indexed by value index, so its entries line up with Values.
                axis.Labels[index] = label;
            }

            DrawTickLine(graphics, axis, startpoint.X, centerVertical);
        }

        // Minor ticks cover the whole axis, from its top (start Y minus height) to the start
        // point.
        DrawGridLines(graphics, axis, startpoint.X, startpoint.Y - dimensions.GetHeight(), startpoint.Y);
    }

    /// <summary>
    /// Draws one major tick at the given height, left, right or both sides of x, using the axis
    /// line format. It does nothing when there is no major tick mark or the axis line format is not
    /// visible.
    /// </summary>
    private static void DrawTickLine(RenderContext graphics, ChartAxisScale axis, float x, float valuePx)
    {
        if (axis.GetMajorTickMark() == TickMarkType2.None || !axis.GetFormatOne().IsVisible())
        {
            return;
        }

        ChartTitle chart = axis.GetBaseObject();

        bool drawRight = false;
        bool drawLeft = false;

        // Inside draws to the right and Outside to the left, and both flip when x lies right of
        // the plot centre. Cross draws both sides; any other mark draws nothing.
        switch (axis.GetMajorTickMark())
        {
            case TickMarkType2.Inside:
                drawRight = true;
                if (x > chart.GetHeaderText().GetCenterX())
                {
                    drawRight = false;
                    drawLeft = true;
                }
                break;
            case TickMarkType2.Outside:
                drawLeft = true;
                if (x > chart.GetHeaderText().GetCenterX())
                {
                    drawLeft = false;
                    drawRight = true;
                }
                break;
            case TickMarkType2.Cross:
                drawRight = true;
                drawLeft = true;
                break;
        }

        if (drawRight)
        {
            axis.GetFormatOne().DrawLine(x, valuePx, x + axis.GetMajorTickLength(), valuePx);
        }
        if (drawLeft)
        {
            axis.GetFormatOne().DrawLine(x - axis.GetMajorTickLength(), valuePx, x, valuePx);
        }
    }

    /// <summary>
    /// Draws minor ticks by stepping from one end of the axis by the pixel length of one minor
    /// unit. It uses the same visibility rules and side choice as the major ticks.
    /// </summary>
    private static void DrawGridLines(RenderContext graphics, ChartAxisScale axis, float x, float top, float bottom)
    {
        if (axis.GetMinorTickMark() == TickMarkType2.None || !axis.GetFormatOne().IsVisible())
        {
            return;
        }

        ChartTitle chart = axis.GetBaseObject();

        bool drawRight = false;
        bool drawLeft = false;

        // Side selection mirrors DrawTickLine, but is driven by the minor tick mark.
        switch (axis.GetMinorTickMark())
        {
            case TickMarkType2.Inside:
                drawRight = true;
                if (x > chart.GetHeaderText().GetCenterX())
                {
                    drawRight = false;
                    drawLeft = true;
                }
                break;
            case TickMarkType2.Outside:
                drawLeft = true;
                if (x > chart.GetHeaderText().GetCenterX())
                {
                    drawLeft = false;
                    drawRight = true;
                }
                break;
            case TickMarkType2.Cross:
                drawRight = true;
                drawLeft = true;
                break;
        }

        // A minor unit is converted to pixels with the raw maximum and minimum. Example: unit 5,
        // range 0..100, length 200 gives a 10 px step.
        float step = (float)(axis.GetMinorUnit() / (axis.GetMaximum() - axis.GetMinimum()) * (bottom - top));
        float position;
        // An axis that is not reversed starts at the bottom and steps upward with a negative step;
        // a reversed one starts at the top and steps down.
        if (!axis.IsReversed())
        {
            position = bottom;
            step = -step;
        }
        else
        {
            position = top;
        }

        // Being a do-while, the loop always draws the first tick, then stops once the position
        // leaves the span from top to bottom.
        do
        {
            if (drawRight)
            {
                axis.GetFormatOne().DrawLine(x, position, x + axis.GetMinorTickLength(), position);
            }
            if (drawLeft)
            {
                axis.GetFormatOne().DrawLine(x - axis.GetMinorTickLength(), position, x, position);
            }
            position += step;
        } while (top <= position && position <= bottom);
    }

    /// <summary>
    /// 横轴上的分类标签
    /// </summary>
    /// <param name="graphics"></param>
    /// <param name="axis"></param>
    /// <param name="count"></param>
    /// <param name="bounds"></param>
    /// <param name="drawGroups"></param>
    internal static void DrawCategoryAxisLabels(RenderContext graphics, ChartAxisScale axis, int count, Rectangle bounds, bool drawGroups)
    {
        // An empty secondary plot area stops drawing, as it does for the value axis.
        if (axis.GetBaseObject().GetSecondaryPlotArea().IsEmpty())
        {
            return;
        }
        // Date axes take a separate path that also draws its own ticks, so the method returns
        // right after it.
        if (axis.GetAxisKind() == AxisKind.Date)
        {
            DrawReversedCategoryLabels(graphics, axis);
            return;
        }

        ChartTitle chart = axis.GetBaseObject();
        // corners[0] to corners[1] is the category axis edge; all label positions are stepped
        // along it.
        PointF[] corners = ChartLayoutEngine.GetRotatedCornersQuad(chart);

        ChartAxisScale valueAxis = chart.GetTitleAxis();
        // The crossing is taken from the value axis' scale values and turned into a distance from
        // the scale's bottom end: max minus cross when reversed, cross minus min otherwise.
        double max = valueAxis.GetScaleMax();
        double min = valueAxis.GetScaleMin();
        double cross = valueAxis.GetScaleCross();
        bool crossesAtMinimum = false;
        // crossesAtMinimum compares the plain minimum with CrossesAt, not the scale values. It
        // later turns off the above-the-axis label layouts.
        if (valueAxis.GetMinimum() == valueAxis.GetCrossesAt())
        {
            crossesAtMinimum = true;
        }
        if (valueAxis.IsReversed())
        {
            cross = max - cross;
        }
        else
        {
            cross -= min;
        }

        // The distance becomes pixels of plot height, truncated to int. Example: min 0, max 100,
        // cross 25, height 200 gives 50.
        int crossOffset = (int)(cross / (max - min) * chart.GetHeaderText().GetHeight());
        // A nonzero crossing draws the axis line shifted up; a non-negative gap also draws the
        // base edge, so both lines can appear.
        if (crossOffset != 0)
        {
            axis.GetFormatOne().DrawLine(corners[0].X, corners[0].Y - crossOffset, corners[1].X, corners[1].Y - crossOffset);
        }
        if (chart.GetGap() >= 0)
        {
            axis.GetFormatOne().DrawLine(corners[0].X, corners[0].Y, corners[1].X, corners[1].Y);
        }
        // For NextToAxis the corners are moved onto the crossing line. Every later use of corners,
        // including axisY for the group rows, sees the shifted edge.
        if (axis.GetTickLabelPosition() == LabelPosition.NextToAxis)
        {
            corners[0].Y -= crossOffset;
            corners[1].Y -= crossOffset;
        }

        ShapeTextFormat textFormat = axis.GetTextFormat();
        ArrayList nodes = chart.GetCanvas().GetCategoryNodes();
        // Label spacing from the axis grows by both tick lengths whenever labels are shown, so
        // text clears the tick marks.
        float spacing = textFormat.GetScaledSpacing();
        if (axis.GetTickLabelPosition() != LabelPosition.None)
        {
            spacing += axis.GetMajorTickLength() + axis.GetMinorTickLength();
        }

        // In slot mode, set by the axis or a visible legend, each category owns a slot and there
        // are count divisions. Otherwise labels sit on count - 1 tick points, raised to 1 to avoid
        // dividing by zero. Example: count 4 gives 4 slots or 3 intervals.
        bool betweenCategories = axis.IsBetweenCategories() || chart.IsLegendVisible();
        int divisions;
        if (betweenCategories)
        {
            divisions = count;
        }
        else
        {
            divisions = count - 1;
            if (divisions == 0)
            {
                divisions = 1;
            }
        }

        // angle is the edge's slope against horizontal, in 0..π/2; a vertical edge is set to π/2
        // directly.
        double angle = corners[1].X == corners[0].X ? Math.PI / 2 : Math.Atan(Math.Abs((corners[0].Y - corners[1].Y) / (corners[1].X - corners[0].X)));
        // Steps are signed: they turn negative when corners[1] is left of or above corners[0], and
        // the layouts below pick the slot's near corner by that sign.
        float stepX = (corners[1].X - corners[0].X) / divisions;
        float stepY = (corners[1].Y - corners[0].Y) / divisions;
        PointF anchor = PointF.Empty;
        axis.SetLabelCount(count);

        for (int i = 0; i < count; i++)
        {
            int index = i;
            // Reversing changes only which data index fills slot i; the slot geometry keeps
            // walking from corners[0].
            if (axis.IsReversed())
            {
                index = count - 1 - i;
            }

            string label = string.Empty;
            Color color = textFormat.GetFontColor();
            // Slots past the end of Values get an empty label and the default colour.
            if (index < axis.Values.Count)
            {
                label = FormatCellValue(axis, axis.Values[index]);
                color = DataLabelRenderer.ResolveLabelColor(axis.Values[index], textFormat.GetDisplayText(), color, axis);
                // Per-category node formats override the axis format when the text format is
                // enabled. An index past the node list falls back to an empty format and no source
                // link.
                if (textFormat.GetIsEnabled() && nodes.Count > 0)
                {
                    string nodeFormat = index < nodes.Count ? ((ChildNode2)nodes[index]).GetNumberFormat() : string.Empty;
                    bool nodeLinked = index < nodes.Count ? ((ChildNode2)nodes[index]).IsSourceLinked() : false;
                    label = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), axis.Values[index], nodeFormat, nodeLinked, chart.IsEnabledFlag());
                    color = DataLabelRenderer.ResolveLabelColor(axis.Values[index], nodeFormat, color, axis);
                }
            }
            // Labels is filled by slot position i, unlike the value axis, which stores by value
            // index.
            axis.Labels[i] = label;

            // Only every TickLabelSpacing-th data index is drawn, while every label is still
            // recorded. Example: spacing 3 draws indices 0, 3, 6.
            if (axis.GetTickLabelPosition() != LabelPosition.None && index % axis.GetTickLabelSpacing() == 0)
            {
                RectangleF rect = new RectangleF(0f, 0f, 0f, 0f);
                bool anchorSet = false;
                if (betweenCategories)
                {
                    if (chart.GetGap() >= 0)
                    {
                        // On a horizontal edge the box covers TickLabelSpacing slots below the
                        // axis, and the anchor marks its centre for rotated drawing. Example:
                        // corners[0].X 100, stepX 50, i 2, spacing 1 gives X 200, width 50,
                        // anchor.X 225.
                        if (corners[0].Y == corners[1].Y)
                        {
                            rect.X = stepX < 0f ? corners[0].X + (i + 1) * stepX : corners[0].X + i * stepX;
                            rect.Y = corners[0].Y + spacing;
                            rect.Width = Math.Abs(stepX * axis.GetTickLabelSpacing());
                            rect.Height = axis.CategoryLabelHeight;
                            anchorSet = true;
                            anchor.X = stepX < 0f ? rect.X - stepX / 2f : rect.X + stepX * axis.GetTickLabelSpacing() / 2f;
                            anchor.Y = rect.Y;
                        }
                        else if (angle <= Math.PI / 4)
                        {
                            rect.X = stepX < 0f ? corners[0].X + (i + 1) * stepX : corners[0].X + i * stepX;
                            rect.Y = stepY > 0f ? corners[0].Y + (i + 1) * stepY : corners[0].Y + i * stepY;
                            rect.Width = Math.Abs(stepX);
                            rect.Height = axis.CategoryLabelHeight;
                        }
                        else
                        {
                            rect.X = stepY > 0f ? corners[0].X + i * stepX : corners[0].X + (i + 1) * stepX;
                            rect.X = stepX * stepY <= 0f ? rect.X + spacing * (float)Math.Sin(angle) : rect.X - spacing * (float)Math.Sin(angle) - axis.CategoryLabelWidth;
                            rect.Y = stepY > 0f ? corners[0].Y + i * stepY : corners[0].Y + (i + 1) * stepY;
                            rect.Y += (Math.Abs(stepY) - axis.CategoryLabelHeight) * (float)Math.Sin(angle) / 2f;
                            rect.Width = axis.CategoryLabelWidth;
                            rect.Height = axis.CategoryLabelHeight;
                        }
                    }
                    else if (chart.GetGap() < 0 && !crossesAtMinimum && axis.GetTickLabelPosition() == LabelPosition.NextToAxis)
                    {
                        if (corners[0].Y == corners[1].Y)
                        {
                            rect.X = stepX > 0f ? corners[0].X + i * stepX : corners[0].X + (i + 1) * stepX;
                            rect.Y = corners[0].Y - axis.CategoryLabelHeight - spacing;
                            rect.Width = Math.Abs(stepX);
                            rect.Height = axis.CategoryLabelHeight;
                        }
                        else if (angle <= Math.PI / 4)
                        {
                            rect.X = stepX < 0f ? corners[0].X + (i + 1) * stepX : corners[0].X + i * stepX;
                            rect.Y = stepY < 0f ? corners[0].Y + (i + 1) * stepY : corners[0].Y + i * stepY;
                            rect.Y -= axis.CategoryLabelHeight;
                            rect.Width = Math.Abs(stepX);
                            rect.Height = axis.CategoryLabelHeight;
                        }
                        else
                        {
                            rect.X = stepY < 0f ? corners[0].X + i * stepX : corners[0].X + (i + 1) * stepX;
                            rect.X = stepX * stepY >= 0f ? rect.X + spacing * (float)Math.Sin(angle) : rect.X - spacing * (float)Math.Sin(angle) - axis.CategoryLabelWidth;
                            rect.Y = stepY < 0f ? corners[0].Y + i * stepY : corners[0].Y + (i + 1) * stepY;
                            rect.Y -= (Math.Abs(stepY) - axis.CategoryLabelHeight) * (float)Math.Sin(angle) / 2f;
                            rect.Y -= axis.CategoryLabelHeight;
                            rect.Width = axis.CategoryLabelWidth;
                            rect.Height = axis.CategoryLabelHeight;
                        }
                    }
                }
                else if (chart.GetGap() >= 0)
                {
                    if (corners[0].Y == corners[1].Y)
                    {
                        float labelWidth = axis.CategoryLabelWidth;
                        rect.X = corners[0].X + i * stepX - labelWidth / 2f;
                        rect.Y = corners[0].Y + spacing;
                        rect.Width = labelWidth;
                        rect.Height = axis.CategoryLabelHeight;
                    }
                    else if (angle <= Math.PI / 4)
                    {
                        rect.X = corners[0].X + i * stepX - Math.Abs(stepX) / 2f;
                        rect.Y = corners[0].Y + i * stepY + spacing;
                        rect.Width = Math.Abs(stepX);
                        rect.Height = axis.CategoryLabelHeight;
                    }
                    else
                    {
                        rect.X = corners[0].X + i * stepX;
                        rect.X = stepX * stepY <= 0f ? rect.X + spacing * (float)Math.Sin(angle) : rect.X - spacing * (float)Math.Sin(angle) - axis.CategoryLabelWidth;
                        rect.Y = corners[0].Y + i * stepY - axis.CategoryLabelHeight / 2f;
                        rect.Width = axis.CategoryLabelWidth;
                        rect.Height = axis.CategoryLabelHeight;
                    }
                }
                else if (chart.GetGap() < 0 && !crossesAtMinimum && axis.GetTickLabelPosition() == LabelPosition.NextToAxis)
                {
                    // This is the above-the-axis form of point-mode placement, with the same
                    // conditions as in slot mode.
                    if (corners[0].Y == corners[1].Y)
                    {
                        rect.X = stepX > 0f ? corners[0].X + i * stepX - stepX / 2f : corners[0].X + i * stepX + stepX / 2f;
                        rect.Y = corners[0].Y - axis.CategoryLabelHeight - spacing;
                        rect.Width = Math.Abs(stepX);
                        rect.Height = axis.CategoryLabelHeight;
                    }
                    else if (angle <= Math.PI / 4)
                    {
                        rect.X = corners[0].X + i * stepX - Math.Abs(stepX) / 2f;
                        rect.Y = corners[0].Y + i * stepY;
                        rect.Y -= axis.CategoryLabelHeight + spacing;
                        rect.Width = Math.Abs(stepX);
                        rect.Height = axis.CategoryLabelHeight;
                    }
                    else
                    {
                        rect.X = corners[0].X + i * stepX;
                        rect.X = stepX * stepY >= 0f ? rect.X + spacing * (float)Math.Sin(angle) : rect.X - spacing * (float)Math.Sin(angle) - axis.CategoryLabelWidth;
                        rect.Y = corners[0].Y + i * stepY - axis.CategoryLabelHeight / 2f;
                        rect.Width = axis.CategoryLabelWidth;
                        rect.Height = axis.CategoryLabelHeight;
                    }
                }

                TextAlignment horizontal = TextAlignment.Center;
                TextAlignment vertical = TextAlignment.Center;
                bool rightToLeft = DrawingUtils.ContainsRightToLeft(label);
                ArrayList runs = DrawingUtils.SplitTextRuns(label, textFormat.GetTextDirection(), textFormat.GetCellsFont(), false);
                // Text that splits into runs and is rotated 0 or ±90 goes through the run
                // renderer. For ±90 the box is swapped about its centre and the graphics rotated
                // by the negative angle. Example: a 100×20 box at (0,0) becomes (-10,-50,20,100)
                // around centre (50,10). The state restore and continue skip the other paths.
                if (runs.Count > 0 && (Math.Abs(textFormat.GetRotationAngle()) == 90 || textFormat.GetRotationAngle() == 0))
                {
                    GraphicsState state = graphics.Save();
                    RectangleF textRect = rect;
                    if (textFormat.GetRotationAngle() != 0)
                    {
                        float centerX = textRect.X + textRect.Width / 2f;
                        float centerY = textRect.Y + textRect.Height / 2f;
                        textRect = new RectangleF(-textRect.Height / 2f, -textRect.Width / 2f, textRect.Height, textRect.Width);
                        graphics.TranslateTransform(centerX, centerY);
                        graphics.RotateTransform(-textFormat.GetRotationAngle());
                    }

                    TextRenderer renderer = new TextRenderer();
                    DrawingUtils.DrawTextRuns(runs, renderer, textFormat.GetDrawingFont(), color, new SolidPen());
                    PenStyle style = new PenStyle();
                    style.SetAlignment(TextLayout.ToStringAlignment(horizontal));
                    style.SetLineAlignment(TextLayout.ToStringAlignment(vertical));
                    new CharacterClass(textRect, style, renderer, textFormat.GetDrawingFont(), rightToLeft, true)
                    {
                        TextOptions = textFormat.GetCellsFont() as Aspose.Cells.Drawing.Texts.TextOptions,
                        WarningCallback = chart.GetWorkbook().WarningCallback
                    }.Draw(graphics, chart.IsEnabled());
                    graphics.RestoreState(state);
                    continue;
                }

                // A nonzero layout mode measures the wrapped text at the box origin and draws it
                // at that size.
                if (textFormat.GetLayoutMode() != 0)
                {
                    Size textSize = TextLayout.MeasureText(graphics, label, textFormat.GetRotationAngle(), textFormat.GetDrawingFont(), rect.Size, horizontal, vertical, textFormat.GetLayoutMode(), chart.IsEnabled());
                    TextLayout.DrawWrappedText(graphics, label, textFormat.GetDrawingFont(), color, rect.X, rect.Y, textSize.Width, textSize.Height, textFormat.GetLayoutMode(), axis.GetLabelFormat().GetTextDirection(), textFormat.GetCellsFont());
                }
                else if (textFormat.GetRotationAngle() == 0 || textFormat.GetRotationAngle() == 90 || textFormat.GetRotationAngle() == -90 || !anchorSet)
                {
                    if (textFormat.GetRotationAngle() == 0)
                    {
                        // At zero rotation, LabelAnchor 1 aligns text to the top and 0 to the
                        // bottom; other values keep it centred.
                        if (axis.LabelAnchor == 1)
                        {
                            vertical = TextAlignment.Top;
                        }
                        else if (axis.LabelAnchor == 0)
                        {
                            vertical = TextAlignment.Bottom;
                        }
                    }
                    rect.Height = TextLayout.MeasureText(graphics, label, textFormat.GetRotationAngle(), textFormat.GetDrawingFont(), rect.Size, TextAlignment.Center, TextAlignment.Center, textFormat.GetLayoutMode(), chart.IsEnabled()).Height;
                    DrawRotatedTextWithFormat(graphics, Rectangle.Round(rect), label, textFormat.GetRotationAngle(), textFormat.GetCellsFont() as Aspose.Cells.Drawing.Texts.TextOptions, textFormat.GetDrawingFont(), color, horizontal, vertical, StringFormat.GenericTypographic, chart.IsEnabled());
                }
                else if (runs.Count == 0)
                {
                    DrawAxisTitle(graphics, chart, label, anchor, new SizeF(axis.CategoryLabelWidth, axis.CategoryLabelHeight), textFormat.GetRotationAngle(), textFormat.GetDrawingFont(), color, axis.GetLabelOrientation());
                }
                else
                {
                    DrawAxisTitleWithOptions(graphics, chart, label, anchor, new SizeF(axis.CategoryLabelWidth, axis.CategoryLabelHeight), textFormat.GetRotationAngle(), textFormat.GetDrawingFont(), color, axis.GetLabelOrientation(), textFormat);
                }
            }
        }

        // Tick marks are drawn after all labels, using the same crossing offset.
        DrawTickMarks(graphics, axis, crossOffset, count, 0, true);

        ArrayList[] levels = chart.GetCanvas().GetCategoryLevels();
        float axisY = corners[0].Y;
        // Multi-level group rows need levels, category nodes and visible labels. They are drawn
        // only when the edge is horizontal.
        if (levels != null && levels.Length != 0 && nodes.Count > 0 && axis.GetTickLabelPosition() != LabelPosition.None)
        {
            float startX;
            // A reversed axis starts the groups from the right-hand corner.
            if (!axis.IsReversed())
            {
                startX = corners[0].X;
            }
            else
            {
                startX = corners[1].X;
            }
            // The groups start below the labels. Example: axisY 300, spacing 4, two levels,
            // LabelHeight 12 gives 300 + 12 + 12 = 324.
            float groupY = axisY + spacing * (levels.Length + 1) + axis.LabelHeight;
            if (corners[0].Y == corners[1].Y)
            {
                DrawLabelGroups(graphics, levels, startX, groupY, spacing, false, axis, stepX, textFormat, TextAlignment.Top, axisY, bounds, drawGroups);
            }
        }
    }

    /// <summary>
    /// The date-axis label layout. It uses the value axis' plain Maximum, Minimum and CrossesAt,
    /// and sizes boxes with LabelWidth and LabelHeight. It labels every value, with no spacing
    /// filter, and finishes with DrawRotatedTickMarks.
    /// </summary>
    private static void DrawReversedCategoryLabels(RenderContext graphics, ChartAxisScale axis)
    {
        ChartTitle chart = axis.GetBaseObject();
        PointF[] corners = ChartLayoutEngine.GetRotatedCornersQuad(chart);

        double crossDistance;
        // The crossing distance is measured from the bottom of the value range, as in the category
        // path, but from the plain bounds.
        if (chart.GetTitleAxis().IsReversed())
        {
            crossDistance = chart.GetTitleAxis().GetMaximum() - chart.GetTitleAxis().GetCrossesAt();
        }
        else
        {
            crossDistance = chart.GetTitleAxis().GetCrossesAt() - chart.GetTitleAxis().GetMinimum();
        }

        // Example: max 100, min 0, crosses at 25, height 200 gives a 50 px offset, truncated to
        // int.
        int crossOffset = (int)(crossDistance / (chart.GetTitleAxis().GetMaximum() - chart.GetTitleAxis().GetMinimum()) * chart.GetHeaderText().GetHeight());
        if (crossOffset != 0)
        {
            axis.GetFormatOne().DrawLine(corners[0].X, corners[0].Y - crossOffset, corners[1].X, corners[1].Y - crossOffset);
        }
        if (chart.GetGap() >= 0)
        {
            axis.GetFormatOne().DrawLine(corners[0].X, corners[0].Y, corners[1].X, corners[1].Y);
        }
        if (axis.GetTickLabelPosition() == LabelPosition.NextToAxis)
        {
            corners[0].Y -= crossOffset;
            corners[1].Y -= crossOffset;
        }

        ShapeTextFormat textFormat = axis.GetTextFormat();
        ArrayList nodes = chart.GetCanvas().GetCategoryNodes();
        float spacing = textFormat.GetScaledSpacing();
        // Tick lengths are added to the spacing only when labels are shown and the legend is
        // hidden.
        if (axis.GetTickLabelPosition() != LabelPosition.None && !chart.IsLegendVisible())
        {
            spacing += axis.GetMajorTickLength() + axis.GetMinorTickLength();
        }

        double angle = corners[1].X == corners[0].X ? Math.PI / 2 : Math.Atan(Math.Abs((corners[0].Y - corners[1].Y) / (corners[1].X - corners[0].X)));

        // The date bounds are truncated to integers before DateDifference counts base units
        // between them.
        int maxDate = (int)axis.GetMaximum();
        int minDate = (int)axis.GetMinimum();
        AxisScale baseUnit = axis.GetBaseUnit();
        bool betweenCategories = axis.IsBetweenCategories() || chart.IsLegendVisible();
        int divisions;
        if (betweenCategories)
        {
            // If DateDifference returned 10, slot mode would use 11 divisions and point mode 10; a
            // result of 0 becomes 1.
            divisions = DateDifference(baseUnit, maxDate, minDate, chart.IsEnabledFlag()) + 1;
        }
        else
        {
            divisions = DateDifference(baseUnit, maxDate, minDate, chart.IsEnabledFlag());
            if (divisions == 0)
            {
                divisions = 1;
            }
        }

        float stepX;
        // The Y step follows the date span, while the X step follows the number of values (count,
        // or count - 1 with a minimum of 1). On a slanted edge the two can differ.
        float stepY = (corners[1].Y - corners[0].Y) / divisions;
        ArrayList values = axis.Values;
        if (betweenCategories)
        {
            stepX = (corners[1].X - corners[0].X) / values.Count;
        }
        else
        {
            stepX = (corners[1].X - corners[0].X) / Math.Max(values.Count - 1, 1);
        }

        for (int i = 0; i < values.Count; i++)
        {
            int index = i;
            if (axis.IsReversed())
            {
                // A reversed axis fills slot i from the opposite end of Values.
                index = values.Count - 1 - i;
            }

            string label = string.Empty;
            Color color = textFormat.GetFontColor();
            if (index < axis.Values.Count)
            {
                label = FormatCellValue(axis, axis.Values[index]);
                color = DataLabelRenderer.ResolveLabelColor(axis.Values[index], textFormat.GetDisplayText(), color, axis);
                // The first category node's format and link flag apply to every date label.
                if (textFormat.GetIsEnabled() && nodes.Count > 0)
                {
                    string nodeFormat = ((ChildNode2)nodes[0]).GetNumberFormat();
                    bool nodeLinked = ((ChildNode2)nodes[0]).IsSourceLinked();
                    label = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), axis.Values[index], nodeFormat, nodeLinked, chart.IsEnabledFlag());
                    color = DataLabelRenderer.ResolveLabelColor(axis.Values[index], nodeFormat, color, axis);
                }
            }

            // Every label is drawn whenever tick labels are shown; none are thinned by spacing.
            if (axis.GetTickLabelPosition() != LabelPosition.None)
            {
                RectangleF rect = new RectangleF(0f, 0f, 0f, 0f);
                if (betweenCategories)
                {
                    if (chart.GetGap() >= 0)
                    {
                        if (corners[0].Y == corners[1].Y)
                        {
                            rect.X = stepX < 0f ? corners[0].X + (i + 1) * stepX : corners[0].X + i * stepX;
                            rect.Y = corners[0].Y + spacing;
                            rect.Width = Math.Abs(stepX);
                            rect.Height = axis.LabelHeight;
                        }
                        else if (angle <= Math.PI / 4)
                        {
                            rect.X = stepX < 0f ? corners[0].X + (i + 1) * stepX : corners[0].X + i * stepX;
                            rect.Y = stepY > 0f ? corners[0].Y + (i + 1) * stepY : corners[0].Y + i * stepY;
                            rect.Width = axis.LabelWidth;
                            rect.Height = axis.LabelHeight;
                        }
                        else
                        {
                            rect.X = stepY > 0f ? corners[0].X + i * stepX : corners[0].X + (i + 1) * stepX;
                            rect.X = stepX * stepY <= 0f ? rect.X + spacing * (float)Math.Sin(angle) : rect.X - spacing * (float)Math.Sin(angle) - axis.LabelWidth;
                            rect.Y = stepY > 0f ? corners[0].Y + i * stepY : corners[0].Y + (i + 1) * stepY;
                            rect.Y += (Math.Abs(stepY) - axis.LabelHeight) * (float)Math.Sin(angle) / 2f;
                            rect.Width = axis.LabelWidth;
                            rect.Height = axis.LabelHeight;
                        }
                    }
                    else if (chart.GetGap() < 0 && crossDistance != 0d && axis.GetTickLabelPosition() == LabelPosition.NextToAxis)
                    {
                        if (corners[0].Y == corners[1].Y)
                        {
                            rect.X = stepX > 0f ? corners[0].X + i * stepX : corners[0].X + (i + 1) * stepX;
                            rect.Y = corners[0].Y - axis.LabelHeight - spacing;
                            rect.Width = axis.LabelWidth;
                            rect.Height = axis.LabelHeight;
                        }
                        else if (angle <= Math.PI / 4)
                        {
                            rect.X = stepX < 0f ? corners[0].X + (i + 1) * stepX : corners[0].X + i * stepX;
                            rect.Y = stepY < 0f ? corners[0].Y + (i + 1) * stepY : corners[0].Y + i * stepY;
                            rect.Y -= axis.LabelHeight;
                            rect.Width = axis.LabelWidth;
                            rect.Height = axis.LabelHeight;
                        }
                        else
                        {
                            rect.X = stepY < 0f ? corners[0].X + i * stepX : corners[0].X + (i + 1) * stepX;
                            rect.X = stepX * stepY >= 0f ? rect.X + spacing * (float)Math.Sin(angle) : rect.X - spacing * (float)Math.Sin(angle) - axis.LabelWidth;
                            rect.Y = stepY < 0f ? corners[0].Y + i * stepY : corners[0].Y + (i + 1) * stepY;
                            rect.Y -= (Math.Abs(stepY) - axis.LabelHeight) * (float)Math.Sin(angle) / 2f;
                            rect.Y -= axis.LabelHeight;
                            rect.Width = axis.LabelWidth;
                            rect.Height = axis.LabelHeight;
                        }
                    }
                }
                else if (chart.GetGap() >= 0)
                {
                    if (corners[0].Y == corners[1].Y)
                    {
                        // In point mode on a horizontal edge, the box is one step wide and centred
                        // on tick i.
                        rect.X = stepX < 0f ? corners[0].X + i * stepX + stepX / 2f : corners[0].X + i * stepX - stepX / 2f;
                        rect.Y = corners[0].Y + spacing;
                        rect.Width = Math.Abs(stepX);
                        rect.Height = axis.LabelHeight;
                    }
                    else if (angle <= Math.PI / 4)
                    {
                        rect.X = corners[0].X + i * stepX - Math.Abs(stepX) / 2f;
                        rect.Y = corners[0].Y + i * stepY + spacing;
                        rect.Width = Math.Abs(stepX);
                        rect.Height = axis.LabelHeight;
                    }
                    else
                    {
                        rect.X = corners[0].X + i * stepX;
                        rect.X = stepX * stepY <= 0f ? rect.X + spacing * (float)Math.Sin(angle) : rect.X - spacing * (float)Math.Sin(angle) - axis.LabelWidth;
                        rect.Y = corners[0].Y + i * stepY - axis.LabelHeight / 2f;
                        rect.Width = axis.LabelWidth;
                        rect.Height = axis.LabelHeight;
                    }
                }
                else if (chart.GetGap() < 0 && crossDistance != 0d && axis.GetTickLabelPosition() == LabelPosition.NextToAxis)
                {
                    if (corners[0].Y == corners[1].Y)
                    {
                        rect.X = stepX > 0f ? corners[0].X + i * stepX - stepX / 2f : corners[0].X + i * stepX + stepX / 2f;
                        rect.Y = corners[0].Y - axis.LabelHeight - spacing;
                        rect.Width = Math.Abs(stepX);
                        rect.Height = axis.LabelHeight;
                    }
                    else if (angle <= Math.PI / 4)
                    {
                        rect.X = corners[0].X + i * stepX - Math.Abs(stepX) / 2f;
                        rect.Y = corners[0].Y + i * stepY;
                        rect.Y -= axis.LabelHeight + spacing;
                        rect.Width = Math.Abs(stepX);
                        rect.Height = axis.LabelHeight;
                    }
                    else
                    {
                        rect.X = corners[0].X + i * stepX;
                        rect.X = stepX * stepY >= 0f ? rect.X + spacing * (float)Math.Sin(angle) : rect.X - spacing * (float)Math.Sin(angle) - axis.LabelWidth;
                        rect.Y = corners[0].Y + i * stepY - axis.LabelHeight / 2f;
                        rect.Width = axis.LabelWidth;
                        rect.Height = axis.LabelHeight;
                    }
                }

                // All date labels are drawn centred both ways in their rounded box.
                DrawRotatedText(graphics, Rectangle.Round(rect), label, textFormat.GetRotationAngle(), textFormat.GetCellsFont() as Aspose.Cells.Drawing.Texts.TextOptions, textFormat.GetDrawingFont(), color, TextAlignment.Center, TextAlignment.Center, chart.IsEnabled());
            }
        }

        DrawRotatedTickMarks(graphics, axis, crossOffset);
    }
}
