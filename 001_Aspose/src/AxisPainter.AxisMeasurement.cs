/*
 * Measures the space the category axis tick labels need, and chooses their spacing and rotation
 * along the way. It works on a copy of the axis rectangle and gathers the label values, converting
 * them when required. It then decides how labels are formatted and counts the slots along the
 * axis. One of four branches follows, chosen by the text format: an automatic search loop, fixed
 * 0/±90 degrees, rotation angle 255, or any other angle. Rows for multi-level categories are added
 * at the end. The method writes its results onto the axis and its text format: tick label spacing,
 * rotation angle, offset, per-label sizes, maximum label sizes, label area size and start/end
 * paddings.
 */
using System;
using System.Collections;
using System.Drawing;

internal partial struct AxisPainter
{
    /// <summary>
    /// Measures the area needed by the category axis labels.
    /// </summary>
    internal static Size MeasureAxis(RenderContext context, ChartAxisScale axis, Rectangle axisRect, Rectangle plotRect, int pointCount, bool isVertical, ChartSeriesNode series)
    {
        Rectangle rect = new Rectangle(axisRect.X, axisRect.Y, axisRect.Width, axisRect.Height);
        // The rectangle is a value copy, so the caller's axisRect is not changed. When the chart's
        // width scale is above 1, X and Width are divided by it; for example width 800 at scale 2
        // becomes 400. All later slot arithmetic then runs in unscaled units.
        if (axis.GetBaseObject().GetWidthScale() > 1f)
        {
            rect.Width = (int)(rect.Width / axis.GetBaseObject().GetWidthScale());
            rect.X = (int)(rect.X / axis.GetBaseObject().GetWidthScale());
        }
        // Hidden tick labels, a label position of None, or a rectangle judged empty by
        // DrawingUtils.IsEmptyRectangle return a zero size before any axis state is touched.
        if (!axis.IsTickLabelVisible() || axis.GetTickLabelPosition() == LabelPosition.None || DrawingUtils.IsEmptyRectangle(rect))
        {
            return new Size(0, 0);
        }

        bool isTimeScale = false;
        // A time-scale axis has automatic spacing switched off and spacing set to 1. These changes
        // stay on the axis. They stop the automatic spacing searches below from ever widening the
        // spacing for it, and the fixed-angle branch also skips its size-ratio shrink for it.
        if (axis.GetCategoryType() == AxisKind.TimeScale)
        {
            isTimeScale = true;
            axis.SetAutoTickLabelSpacing(false);
            axis.SetTickLabelSpacing(1);
        }

        ArrayList values = (ArrayList)axis.CategoryValues.Clone();
        if (axis.NeedsValueConversion())
        {
            for (int k = 0; k < values.Count; k++)
            {
                values[k] = axis.ConvertValue(Convert.ToDouble(values[k]));
            }
        }
        // One size slot per value. The automatic and other-angle branches fill every index. The
        // fixed-angle branch fills only indices on the spacing stride, and the 255 branch fills
        // none, so unvisited entries keep the default empty size.
        axis.LabelSizes = new Size[values.Count];

        ChartTitle chart = axis.GetBaseObject();
        bool isSpecial = chart.IsSpecialType();
        bool hasCategoryCells;
        ArrayList categoryFormats;
        ArrayList[] categoryLevels;
        // Axis group 0 reads the canvas's primary category formats, levels and cell flag. Any
        // other group reads the secondary ones.
        if (axis.GetAxisGroup() == 0)
        {
            categoryFormats = chart.GetCanvas().GetPrimaryCategoryFormats();
            categoryLevels = chart.GetCanvas().GetPrimaryCategoryLevels();
            hasCategoryCells = chart.GetCanvas().HasPrimaryCategoryCells;
        }
        else
        {
            categoryFormats = chart.GetCanvas().GetSecondaryCategoryFormats();
            categoryLevels = chart.GetCanvas().GetSecondaryCategoryLevels();
            hasCategoryCells = chart.GetCanvas().HasSecondaryCategoryCells;
        }
        // hasMultiLevel blocks the 45-degree fallback in the automatic loop. It also makes a
        // horizontal overflow go straight to a 90-degree rotation.
        bool hasMultiLevel = categoryLevels != null && categoryLevels.Length != 0;

        // Whenever labelStep is larger than the current tick label spacing, the layout box length
        // along the axis is scaled by labelStep instead of the spacing.
        int labelStep = ComputeLabelStep(axis, pointCount);
        ShapeTextFormat textFormat = axis.GetTextFormat();
        Font labelFont = textFormat.GetDrawingFont();
        // Divisor used when the text format offset is set from the sample string width on the
        // first label of the first pass.
        int offsetBase = 300;
        // Value-category labels are formatted with the number format and source-link flag of the
        // first series in the collection, so that collection must hold at least one series.
        string seriesFormat = series.GetSeriesCollection()[0].GetNumberFormat();
        bool seriesSourceLinked = series.GetSeriesCollection()[0].IsSourceLinked();
        string formatCode = string.Empty;
        bool sourceLinked = false;

        // Scatter and bubble charts use per-label formats whenever the text format is enabled.
        // Other charts need a non-empty category format list, together with either an enabled text
        // format or multi-level category data. When useFormats stays false, every label text comes
        // from FormatCellValue.
        bool useFormats = false;
        if (series.GetBaseChartType() == ChartType2.Scatter || series.GetBaseChartType() == ChartType2.Bubble)
        {
            if (textFormat.GetIsEnabled())
            {
                useFormats = true;
            }
        }
        else
        {
            if (textFormat.GetIsEnabled() && categoryFormats.Count > 0)
            {
                useFormats = true;
            }
            if (categoryLevels != null && categoryLevels.Length != 0 && categoryFormats.Count > 0)
            {
                useFormats = true;
            }
        }

        SizeF layoutSize = new SizeF(0f, 0f);
        int slotCount = 0;
        // validCount starts at the number of values and loses one per empty string, and
        // nonEmptyCount keeps that result. validCount then becomes either half the total or the
        // full total. For example, 10 values with 3 empty give 7, which is at least 5, so
        // validCount becomes 10. With 6 empty it is 4, below 5, so validCount becomes 5 (integer
        // half).
        int validCount = values.Count;
        int nonEmptyCount = 0;
        // Box-and-whisker charts count the groups returned by BoxPlotHelper.CollectValueCounts
        // rather than the axis values.
        if (chart.GetChartKind() == ChartType2.BoxWhisker)
        {
            ArrayList groups;
            ArrayList counts;
            BoxPlotHelper.CollectValueCounts(series, out groups, out counts);
            validCount = groups.Count;
            for (int k = 0; k < groups.Count; k++)
            {
                if (groups[k] is string && string.IsNullOrEmpty((string)groups[k]))
                {
                    validCount--;
                }
            }
            nonEmptyCount = validCount;
            validCount = validCount < groups.Count / 2 ? groups.Count / 2 : groups.Count;
        }
        else
        {
            for (int k = 0; k < values.Count; k++)
            {
                if (values[k] is string && string.IsNullOrEmpty((string)values[k]))
                {
                    validCount--;
                }
            }
            nonEmptyCount = validCount;
            validCount = validCount < values.Count / 2 ? values.Count / 2 : values.Count;
        }

        // On a non-time axis, placing labels between tick marks or showing a legend gives one slot
        // per counted value. A single non-empty label collapses this to one slot. Otherwise the
        // slots are the gaps between values, at least 1; for example, 10 counted values on the
        // tick marks give 9 slots.
        if (!isTimeScale)
        {
            if (axis.IsBetweenTickMarks() || chart.IsLegendVisible())
            {
                slotCount = validCount;
                if (nonEmptyCount == 1)
                {
                    slotCount = nonEmptyCount;
                }
            }
            else
            {
                slotCount = validCount - 1;
                if (slotCount <= 0)
                {
                    slotCount = 1;
                }
            }
        }
        else
        {
            slotCount = validCount;
        }
        // A non-empty category range on the chart overrides every slot count worked out above with
        // its item count.
        if (chart.CategoryRange != null && chart.CategoryRange.Items.Length != 0)
        {
            slotCount = chart.CategoryRange.Items.Length;
        }

        // When a slot is thinner than one pixel, spacing grows in steps of 10, and when it is
        // thinner than a tenth of a pixel, in steps of 100. For example, width 500 over 2000 slots
        // gives 0.25. Scaled by 10 that is 2.5, which is not below 1, so the step is 10.
        // Value-category series keep a step of 1.
        int spacingStep = 1;
        if (!series.HasValueCategories())
        {
            if (isVertical)
            {
                if ((float)rect.Height / (float)slotCount < 1f)
                {
                    float scaled = (float)rect.Height / (float)slotCount * 10f;
                    spacingStep *= 10;
                    if (scaled < 1f)
                    {
                        spacingStep *= 10;
                    }
                }
            }
            else if ((float)rect.Width / (float)slotCount < 1f)
            {
                float scaled = (float)rect.Width / (float)slotCount * 10f;
                spacingStep *= 10;
                if (scaled < 1f)
                {
                    spacingStep *= 10;
                }
            }
        }

        // Manual layout applies when the secondary plot area is not auto-laid-out and the chart's
        // auto-size flag is set. It lets the label box grow into the gap between the axis
        // rectangle and the plot rectangle, capped at half the plot width or height.
        bool isManualLayout = !chart.GetSecondaryPlotArea().IsAutoLayout() && chart.IsAutoSizedFlag();

        float maxLineWidth = 0f;
        // Bar and 100% stacked bar charts take 45% of the rectangle width instead of measuring.
        // Other charts take the widest line over all formatted labels. The value feeds the
        // vertical manual-layout checks, the horizontal 0.925 shrink test and the bar-chart shrink
        // test.
        if (series.GetChartType() == ChartType2.Bar || series.GetChartType() == ChartType2.Bar100PercentStacked)
        {
            maxLineWidth = rect.Width * 0.45f;
        }
        else
        {
            for (int row = 0; row < values.Count; row++)
            {
                string text;
                if (useFormats)
                {
                    formatCode = row < categoryFormats.Count ? ((ChildNode2)categoryFormats[row]).GetNumberFormat() : string.Empty;
                    sourceLinked = row < categoryFormats.Count && ((ChildNode2)categoryFormats[row]).IsLinkedToSource();
                    if (series.HasValueCategories() && !axis.KeepsRawValues)
                    {
                        text = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), Convert.ToDouble(values[row]) * Math.Pow(10d, axis.GetGridFormat().GetDisplayUnitExponent()), seriesFormat, seriesSourceLinked, chart.IsEnabledFlag());
                    }
                    else
                    {
                        text = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), values[row], formatCode, sourceLinked, chart.IsEnabledFlag());
                    }
                }
                else
                {
                    text = FormatCellValue(axis, values[row]);
                }
                float lineWidth = TextLayout.MaxLineWidth(context, chart.IsEnabled(), text, labelFont, !isSpecial);
                if (lineWidth > maxLineWidth)
                {
                    maxLineWidth = lineWidth;
                }
            }
        }

        int maxWidth = 0;
        int maxHeight = 0;
        int startPadding = 0;
        int endPadding = 0;
        // Slack subtracted from the box width in the horizontal spacing test. It is divided by 3
        // after each spacing increase, so it goes 5, then 1, then 0.
        int widthTolerance = 5;
        bool isCrowded = false;
        // Set when the automatic loop stops through the waterfall or stacked-bar exits, which
        // keeps start and end padding from being swapped for a reversed axis.
        bool keepPaddingOrder = false;
        int valuesPerLabel = 0;
        // valuesPerLabel is the integer ratio of all values to non-empty ones; for example, 20
        // values with 5 non-empty give 4. When it is at least 4 and there are more than 15 values,
        // the automatic loop also measures each label in a box 1.5 times as wide.
        if (nonEmptyCount > 0)
        {
            valuesPerLabel = values.Count / nonEmptyCount;
        }

        // Automatic branch: each pass builds a label box from the current size ratio, spacing and
        // angle, then measures every label. It then either changes the rotation, the ratio or the
        // spacing and runs again, or stops. A continue taken before the measuring loop does not
        // advance pass, so the text and width caches are filled on the first pass that actually
        // measures.
        if (textFormat.GetIsAutoValue())
        {
            // Share of the rectangle's cross-axis dimension given to the label box. The passes
            // below shrink it or reset it.
            float sizeRatio = 0.55f;
            bool shrunkForStacked = false;
            int lastWidth = 0;
            int lastHeight = 0;
            float lastSlotLength = 0f;
            bool spacingReverted = false;
            // A fixed sample string from the string table is measured once. Its plain size and
            // single-line size serve as thresholds for spacing and rotation decisions.
            Size sampleSize = TextLayout.MeasureString(context, StringTable.GetString(-301288514), labelFont);
            SizeF sampleLineSize = TextLayout.MeasureSingleLine(context, StringTable.GetString(-301288514), labelFont);
            int pass = 0;
            // Per-label caches filled on the first measuring pass: column 0 holds the widest
            // wrapped line and column 1 the single-line width, alongside plain sizes and formatted
            // texts.
            float[,] lineWidths = new float[values.Count, 2];
            Size[] plainSizes = new Size[values.Count];
            string[] labelTexts = new string[values.Count];
            int shrinkCount = 0;
            while (true)
            {
                maxWidth = 0;
                maxHeight = 0;
                startPadding = 0;
                endPadding = 0;
                float slotLength = 0f;
                // The angle is read at the start of every pass, because earlier passes may have
                // changed the text format's rotation.
                int angle = textFormat.GetRotationAngle();

                // Value categories divide the axis length by the number of gaps between values, at
                // least 1, and add the ceiling of a measured overhang. For example, width 600 with
                // 4 values gives 200 plus the overhang width.
                if (series.HasValueCategories())
                {
                    int intervals = values.Count - 1;
                    if (intervals <= 0)
                    {
                        intervals = 1;
                    }
                    SizeF overhang = TextLayout.MeasureOverhang(context, StringTable.GetString(-301262335), labelFont);
                    if (isVertical)
                    {
                        layoutSize.Height = (float)rect.Height / (float)intervals;
                        layoutSize.Width = rect.Width * sizeRatio;
                        layoutSize.Height += DrawingUtils.CeilingToInt((double)overhang.Height);
                        slotLength = layoutSize.Height;
                    }
                    else
                    {
                        layoutSize.Width = (float)rect.Width / (float)intervals;
                        layoutSize.Height = rect.Height * sizeRatio;
                        layoutSize.Width += DrawingUtils.CeilingToInt((double)overhang.Width);
                        slotLength = layoutSize.Width;
                    }
                }
                else if (isVertical)
                {
                    // Vertical category axis: box height is the axis height per slot times the
                    // larger of labelStep and spacing. For example, 400 over 20 slots at spacing 2
                    // gives 40.
                    if (labelStep > axis.GetTickLabelSpacing())
                    {
                        layoutSize.Height = (float)rect.Height / (float)slotCount * labelStep;
                    }
                    else
                    {
                        layoutSize.Height = (float)rect.Height / (float)slotCount * axis.GetTickLabelSpacing();
                    }
                    layoutSize.Width = rect.Width * sizeRatio;
                    // With manual layout, AxisSide 2 widens the box to the gap right of the
                    // rectangle when that gap exceeds the widest line. AxisSide 1 uses the gap to
                    // its left, but only when the box is taller than 1.5 font heights.
                    if (isManualLayout)
                    {
                        if (axis.AxisSide == 2)
                        {
                            if (maxLineWidth < plotRect.Right - rect.Right)
                            {
                                layoutSize.Width = (float)(plotRect.Right - rect.Right);
                            }
                        }
                        else if (axis.AxisSide == 1 && maxLineWidth < rect.X - plotRect.X && layoutSize.Height > 1.5 * labelFont.Height)
                        {
                            layoutSize.Width = (float)(rect.X - plotRect.X);
                            // Stacked and 100% stacked bar charts with a font size below 15 trim
                            // that borrowed width to 95.4%.
                            if (series.GetChartType() == ChartType2.Bar100PercentStacked || series.GetChartType() == ChartType2.BarStacked)
                            {
                                if (labelFont.Size < 15f)
                                {
                                    layoutSize.Width *= 0.954f;
                                }
                            }
                        }
                        if (layoutSize.Width > plotRect.Width * 0.5f)
                        {
                            layoutSize.Width = plotRect.Width * 0.5f;
                        }
                    }
                    // With automatic spacing, a box shorter than the sample height at 0 degrees,
                    // or shorter than the sample width at ±90 degrees, raises spacing by
                    // spacingStep. The pass then restarts without measuring, and the spacing <
                    // slotCount bound ends this growth.
                    if (axis.IsAutoTickLabelSpacing())
                    {
                        if (Math.Abs(angle) == 0 && axis.GetTickLabelSpacing() < slotCount)
                        {
                            if (layoutSize.Height < sampleSize.Height)
                            {
                                axis.SetTickLabelSpacing(axis.GetTickLabelSpacing() + spacingStep);
                                continue;
                            }
                        }
                        else if (Math.Abs(angle) == 90 && layoutSize.Height < sampleSize.Width && axis.GetTickLabelSpacing() < slotCount)
                        {
                            axis.SetTickLabelSpacing(axis.GetTickLabelSpacing() + spacingStep);
                            continue;
                        }
                    }
                    slotLength = layoutSize.Height;
                }
                else
                {
                    // Horizontal category axis: box width is the axis width per slot times the
                    // larger of labelStep and spacing. Only the spacing path gets the chart-kind
                    // adjustments below.
                    if (labelStep > axis.GetTickLabelSpacing())
                    {
                        layoutSize.Width = (float)rect.Width / (float)slotCount * labelStep;
                    }
                    else
                    {
                        layoutSize.Width = (float)rect.Width / (float)slotCount * axis.GetTickLabelSpacing();
                        // For Bar or Line point kinds, a manual default text layout with width
                        // ratio above 0.68 widens the box by 35%. Otherwise it is trimmed to
                        // 92.5%, except when there are more than 20 values, the widest line is
                        // over 60 and it is under 1.1 box widths.
                        if (chart.GetPoints().GetKind() == AxisKind4.Bar || chart.GetPoints().GetKind() == AxisKind4.Line)
                        {
                            if (!chart.GetDefaultTextFormat().IsAutoLayout() && chart.GetDefaultTextFormat().GetWidthRatio() > 0.68)
                            {
                                layoutSize.Width *= 1.35f;
                            }
                            else if (values.Count <= 20 || !(maxLineWidth / layoutSize.Width < 1.1f) || !(maxLineWidth > 60f))
                            {
                                layoutSize.Width *= 0.925f;
                            }
                        }
                        else if (chart.GetPoints().GetKind() == AxisKind4.Area && axisRect.Width > 1500 && axisRect.Height > 200)
                        {
                            layoutSize.Width *= 0.8f;
                        }
                    }
                    layoutSize.Height = rect.Height * sizeRatio;
                    // With manual layout, AxisSide 2 raises the height to the gap above the
                    // rectangle and AxisSide 1 to the gap below it, when the gap is larger. Both
                    // are capped at half the plot height.
                    if (isManualLayout)
                    {
                        if (axis.AxisSide == 2)
                        {
                            if (layoutSize.Height < rect.Top - plotRect.Top)
                            {
                                layoutSize.Height = (float)(rect.Top - plotRect.Top);
                            }
                        }
                        else if (axis.AxisSide == 1 && layoutSize.Height < plotRect.Bottom - rect.Bottom)
                        {
                            layoutSize.Height = (float)(plotRect.Bottom - rect.Bottom);
                        }
                        if (layoutSize.Height > plotRect.Height * 0.5f)
                        {
                            layoutSize.Height = plotRect.Height * 0.5f;
                        }
                    }
                    // At 0 degrees, a box narrower than the sample width raises spacing. At ±90
                    // degrees the box is compared with the sample single-line height, minus 2
                    // unless the chart is the special type.
                    if (axis.IsAutoTickLabelSpacing())
                    {
                        if (Math.Abs(angle) == 0)
                        {
                            if (layoutSize.Width < sampleSize.Width)
                            {
                                axis.SetTickLabelSpacing(axis.GetTickLabelSpacing() + spacingStep);
                                continue;
                            }
                        }
                        else if (Math.Abs(angle) == 90)
                        {
                            if (!chart.IsSpecialType() && layoutSize.Width < sampleLineSize.Height - 2f || chart.IsSpecialType() && layoutSize.Width < sampleLineSize.Height)
                            {
                                axis.SetTickLabelSpacing(axis.GetTickLabelSpacing() + spacingStep);
                                if (!hasMultiLevel)
                                {
                                    // The vertical-text case also switches the rotation to 45
                                    // degrees when there is a single category level, so the next
                                    // pass lays out slanted labels.
                                    textFormat.SetRotationAngle(45);
                                }
                                continue;
                            }
                        }
                    }
                    slotLength = layoutSize.Width;
                }

                // Default slot width is the rectangle width per value. At 45 degrees it becomes
                // the axis length per gap (value categories) or per slot. It sizes the slanted
                // label boxes and the padding overflow below.
                float slotWidth = (float)rect.Width / (float)values.Count;
                if (angle == 45)
                {
                    if (series.HasValueCategories())
                    {
                        int intervals = values.Count - 1;
                        if (intervals <= 0)
                        {
                            intervals = 1;
                        }
                        slotWidth = isVertical ? (float)rect.Height / (float)intervals : (float)rect.Width / (float)intervals;
                    }
                    else if (isVertical)
                    {
                        slotWidth = (float)rect.Height / (float)slotCount;
                    }
                    else
                    {
                        slotWidth = (float)rect.Width / (float)slotCount;
                    }
                }

                float maxTextWidth = 0f;
                float maxSingleLineWidth = 0f;
                for (int index = 0; index < values.Count; index++)
                {
                    int reverseIndex = values.Count - 1 - index;
                    // A 45-degree label's box spans from its slot centre to the far end of the
                    // axis. For example, width 500, slot 50 and position 2 give 500 - 100 - 25 =
                    // 375. Position counts from the end unless the axis is reversed, and both
                    // sides are floored at sizeRatio times the rectangle.
                    if (angle == 45)
                    {
                        int position = axis.IsReversed() ? index : reverseIndex;
                        if (isVertical)
                        {
                            if (!isManualLayout)
                            {
                                layoutSize.Width = rect.Width * sizeRatio;
                            }
                            layoutSize.Height = rect.Height - position * slotWidth - slotWidth / 2f;
                        }
                        else
                        {
                            layoutSize.Width = rect.Width - position * slotWidth - slotWidth / 2f;
                            if (!isManualLayout)
                            {
                                layoutSize.Height = rect.Height * sizeRatio;
                            }
                        }
                        if (layoutSize.Width < rect.Width * sizeRatio)
                        {
                            layoutSize.Width = rect.Width * sizeRatio;
                        }
                        if (layoutSize.Height < rect.Height * sizeRatio)
                        {
                            layoutSize.Height = rect.Height * sizeRatio;
                        }
                    }
                    // The offset is set once, from sample width times scale factor divided by
                    // offsetBase, on the first label of the first pass.
                    if (index == 0 && pass <= 0)
                    {
                        axis.GetTextFormat().SetOffset((float)sampleSize.Width * (float)axis.GetTextFormat().GetScaleFactor() / offsetBase);
                    }

                    string text;
                    // Every index is visited on the first pass, so each text is formatted once and
                    // later passes read the cache.
                    if (pass <= 0 || labelTexts[index] == null)
                    {
                        if (useFormats)
                        {
                            formatCode = index < categoryFormats.Count ? ((ChildNode2)categoryFormats[index]).GetNumberFormat() : string.Empty;
                            sourceLinked = index < categoryFormats.Count && ((ChildNode2)categoryFormats[index]).IsLinkedToSource();
                            // Numeric value categories not kept raw are multiplied by 10 to the
                            // display-unit exponent and use the first series' format. Other labels
                            // use their own category format, or an empty format code when the
                            // index is past the list.
                            if (series.HasValueCategories() && !axis.KeepsRawValues)
                            {
                                text = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), Convert.ToDouble(values[index]) * Math.Pow(10d, axis.GetGridFormat().GetDisplayUnitExponent()), seriesFormat, seriesSourceLinked, chart.IsEnabledFlag());
                            }
                            else
                            {
                                text = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), values[index], formatCode, sourceLinked, chart.IsEnabledFlag());
                            }
                        }
                        else
                        {
                            text = FormatCellValue(axis, values[index]);
                        }
                        labelTexts[index] = text;
                    }
                    else
                    {
                        text = labelTexts[index];
                    }

                    float textWidth;
                    float singleLineWidth;
                    // The widest wrapped line and the single-line width are measured on the first
                    // pass and read from the cache on later passes.
                    if (pass <= 0)
                    {
                        textWidth = TextLayout.MaxLineWidth(context, chart.IsEnabled(), text, labelFont, !isSpecial);
                        SizeF lineSize = TextLayout.MeasureSingleLine(context, text, labelFont);
                        singleLineWidth = lineSize.Width;
                        lineWidths[index, 0] = textWidth;
                        lineWidths[index, 1] = singleLineWidth;
                    }
                    else
                    {
                        textWidth = lineWidths[index, 0];
                        singleLineWidth = lineWidths[index, 1];
                    }
                    if (textWidth > maxTextWidth)
                    {
                        maxTextWidth = textWidth;
                    }
                    if (singleLineWidth > maxSingleLineWidth)
                    {
                        maxSingleLineWidth = singleLineWidth;
                    }

                    Size size = Size.Empty;
                    Size wideSize = Size.Empty;
                    // Labels are laid out in the box when the axis has category cells, when the
                    // angle is not zero, or when the display text is not empty. Otherwise the
                    // plain string size is measured once and cached in plainSizes.
                    if (hasCategoryCells || angle != 0 || axis.GetTextFormat().GetDisplayText() != string.Empty)
                    {
                        size = TextLayout.MeasureText(context, text, angle, labelFont, layoutSize, TextAlignment.Center, TextAlignment.Center, textFormat.GetLayoutMode(), chart.IsEnabled());
                        if (valuesPerLabel >= 4 && values.Count > 15)
                        {
                            SizeF widerSize = new SizeF(layoutSize.Width * 1.5f, layoutSize.Height);
                            wideSize = TextLayout.MeasureText(context, text, angle, labelFont, widerSize, TextAlignment.Center, TextAlignment.Center, textFormat.GetLayoutMode(), chart.IsEnabled());
                        }
                    }
                    else if (pass <= 0)
                    {
                        size = TextLayout.MeasureString(context, text, labelFont);
                        plainSizes[index] = size;
                    }
                    else
                    {
                        size = plainSizes[index];
                    }
                    // When the wider measurement was taken, it replaces the stored size for this
                    // label. The maximums below still track the normal measurement.
                    axis.LabelSizes[index] = size;
                    if (!wideSize.IsEmpty)
                    {
                        axis.LabelSizes[index] = wideSize;
                    }

                    float lineRatio = (float)size.Height / (float)labelFont.Height;
                    // At 0 degrees on a horizontal axis, a label between 1.5 and 3 font heights
                    // tall is swapped for its single-line size. This happens when that line fits
                    // the rounded-up box width and is at least as wide as the wrapped result.
                    if (angle == 0)
                    {
                        if (lineRatio > 1.5f && lineRatio < 3f && !isVertical)
                        {
                            SizeF lineSize = TextLayout.MeasureSingleLine(context, text, labelFont);
                            if (lineSize.Width <= DrawingUtils.CeilingToInt((double)layoutSize.Width) && lineSize.Width >= size.Width)
                            {
                                size.Width = DrawingUtils.CeilingToInt((double)lineSize.Width);
                                size.Height = DrawingUtils.CeilingToInt((double)lineSize.Height);
                            }
                        }
                        // With more than one non-empty label, a horizontal label is forced onto
                        // two lines when several conditions hold together. Its plain width must be
                        // within a pixel or two of the box width and it must contain a space. More
                        // than half the categories must be non-empty, and the label must be wider
                        // than its slot.
                        if (nonEmptyCount > 1)
                        {
                            Size plainSize = TextLayout.MeasureString(context, text, labelFont);
                            if (!isVertical && plainSize.Width >= (int)layoutSize.Width - 1 && plainSize.Width < (int)layoutSize.Width + 3 && size.Width < 2f * layoutSize.Width
                                && size.Height < 1.5 * labelFont.Height && nonEmptyCount > axis.CategoryValues.Count / 2 && text.IndexOf(' ') > -1 && size.Width > slotWidth)
                            {
                                // Width is halved with integer division but kept at least the slot
                                // width, and height is doubled. For example, 120 by 14 with a slot
                                // of 50 becomes 60 by 28. WrappedLabelSizes is created lazily and
                                // filled only for wrapped indices.
                                size.Width = (int)(Math.Max((float)(size.Width / 2), slotWidth) + 0.5);
                                size.Height = size.Height * 2;
                                if (axis.WrappedLabelSizes == null)
                                {
                                    axis.WrappedLabelSizes = new Size[values.Count];
                                }
                                axis.WrappedLabelSizes[index] = size;
                            }
                        }
                    }

                    if (size.Width > maxWidth)
                    {
                        maxWidth = size.Width;
                    }
                    if (size.Height > maxHeight)
                    {
                        maxHeight = size.Height;
                    }
                    // A wider measurement that beats the current maximum width but is shorter
                    // lowers the running maximum height.
                    if (!wideSize.IsEmpty && wideSize.Width > maxWidth && wideSize.Height < maxHeight)
                    {
                        maxHeight = wideSize.Height;
                    }
                    // extent is the running maximum along the axis direction, not this label's own
                    // size.
                    int extent = isVertical ? maxHeight : maxWidth;

                    // Slanted angles with center, left, right or justify alignment work out how
                    // far labels reach past the axis ends. Center and left reach toward the start
                    // when the angle is positive; right and justify do so when it is negative.
                    if (angle != 0 && Math.Abs(angle) != 90)
                    {
                        AxisRef alignment = axis.GetLabelAlignment();
                        if (alignment == AxisRef.Center || alignment == AxisRef.Left || alignment == AxisRef.Right || alignment == AxisRef.Justify)
                        {
                            bool towardsStart = alignment == AxisRef.Center || alignment == AxisRef.Left ? angle > 0 : angle < 0;
                            int position = axis.IsReversed() == towardsStart ? reverseIndex : index;
                            // The label anchor is position slots in, plus half a slot. For
                            // example, extent 120 with slot 50 and position 1 gives an anchor at
                            // 75, so 45 overflows. The largest overflow becomes start or end
                            // padding.
                            float offset = position * slotWidth + slotWidth / 2f;
                            if (extent > offset)
                            {
                                float overflow = extent - offset;
                                if (towardsStart)
                                {
                                    if (overflow > startPadding)
                                    {
                                        startPadding = (int)overflow;
                                    }
                                }
                                else if (overflow > endPadding)
                                {
                                    endPadding = (int)overflow;
                                }
                            }
                        }
                    }
                }

                // pass advances only here, after a full measurement. The axis maximums are
                // overwritten on every measuring pass, so the last completed pass sets them.
                pass++;
                axis.MaxLabelHeight = maxHeight;
                axis.MaxLabelWidth = maxWidth;
                int margin = 2;
                // Labels overflow when the widest line is longer than the slot. They also overflow
                // when it exceeds the slot minus 2 while the slot is longer than 2.5 label
                // heights; for example, a slot of 100 with maxHeight 20 and a widest line of 99.
                bool overflows = maxTextWidth > slotLength || maxTextWidth > (int)slotLength - margin && slotLength > 2.5 * maxHeight;
                if (hasCategoryCells & overflows)
                {
                    if (!isVertical)
                    {
                        // Single-level horizontal overflow escalates the angle from 0 to 45 to 90.
                        // It goes straight to 90 when the rounded-up slot is no longer than the
                        // sample line height times 1.36 (or 1.4 for enabled charts with slots
                        // under 21).
                        if (!hasMultiLevel)
                        {
                            float lineFactor = 1.36f;
                            if (chart.IsEnabled() && slotLength < 21f)
                            {
                                lineFactor = 1.4f;
                            }
                            if (angle == 0)
                            {
                                if (Math.Ceiling((double)slotLength) <= sampleLineSize.Height * lineFactor)
                                {
                                    textFormat.SetRotationAngle(90);
                                    continue;
                                }
                                textFormat.SetRotationAngle(45);
                                // For stacked chart types, moving to 45 degrees cuts the box ratio
                                // to 0.25 and records this, so later steps restore 0.55 and the
                                // vertical shrink is not applied.
                                if (chart.IsStackedType() && textFormat.GetRotationAngle() != 90)
                                {
                                    sizeRatio = 0.25f;
                                    shrunkForStacked = true;
                                }
                                continue;
                            }
                            if (angle == 45)
                            {
                                if (Math.Ceiling((double)slotLength) <= sampleLineSize.Height * lineFactor)
                                {
                                    textFormat.SetRotationAngle(90);
                                    continue;
                                }
                                if (chart.GetChartKind() == ChartType2.Waterfall)
                                {
                                    // Waterfall charts estimate the widest single line rotated by
                                    // 60 degrees as width times cos minus sample height times sin.
                                    // For example, 200 and 14 give 100 - 12.1 = 87.9. Exceeding
                                    // the slot by more than 50 ends the loop; exceeding it by more
                                    // than 2 switches to 90 degrees.
                                    double radians = 60 / 180d * Math.PI;
                                    double rotatedWidth = maxSingleLineWidth * Math.Cos(radians) - sampleSize.Height * Math.Sin(radians);
                                    if (rotatedWidth > slotLength + 50f)
                                    {
                                        if (shrunkForStacked)
                                        {
                                            sizeRatio = 0.55f;
                                        }
                                        keepPaddingOrder = true;
                                        break;
                                    }
                                    if (rotatedWidth > slotLength + margin)
                                    {
                                        textFormat.SetRotationAngle(90);
                                        if (shrunkForStacked)
                                        {
                                            sizeRatio = 0.55f;
                                        }
                                        continue;
                                    }
                                }
                            }
                        }
                        else if (angle != 90)
                        {
                            textFormat.SetRotationAngle(90);
                            continue;
                        }
                    }
                }
                else if (isVertical)
                {
                    // Without overflow, a vertical box taller than 2.5 label heights shrinks its
                    // ratio by one fifth. This needs a ratio above 0.2, no stacked shrink, and
                    // four fifths of the box width still holding the widest line (maxLineWidth for
                    // bars, maxTextWidth otherwise).
                    if (series.GetChartType() == ChartType2.Bar)
                    {
                        if (layoutSize.Height / maxHeight > 2.5 && sizeRatio > 0.2 && !shrunkForStacked && layoutSize.Width * 4f / 5f > maxLineWidth)
                        {
                            sizeRatio = sizeRatio * 4f / 5f;
                            continue;
                        }
                    }
                    else if (layoutSize.Height / maxHeight > 2.5 && sizeRatio > 0.2 && !shrunkForStacked && layoutSize.Width * 4f / 5f > maxTextWidth)
                    {
                        // Stacked bar charts scale the ratio by ScaleFactorFor instead. The first
                        // time the loop runs again; the second time the factor is applied and the
                        // loop ends.
                        if (series.GetChartType() == ChartType2.Bar100PercentStacked || series.GetChartType() == ChartType2.BarStacked)
                        {
                            float factor = ScaleFactorFor(layoutSize.Height, maxHeight);
                            sizeRatio *= factor;
                            if (shrinkCount > 0)
                            {
                                keepPaddingOrder = true;
                                break;
                            }
                            shrinkCount++;
                            continue;
                        }
                        sizeRatio = sizeRatio * 4f / 5f;
                        continue;
                    }
                }
                else if (layoutSize.Width / maxWidth > 2f && sizeRatio > 0.3)
                {
                    sizeRatio = sizeRatio * 4f / 5f;
                    continue;
                }

                // The spacing search runs only with automatic spacing and ends once spacing has
                // been stepped back.
                if (!axis.IsAutoTickLabelSpacing() || spacingReverted)
                {
                    break;
                }
                if (isVertical)
                {
                    // The lastWidth, lastHeight and lastSlotLength values stop spacing from
                    // growing again when a pass measured exactly the same as the one before the
                    // last increase.
                    if ((maxWidth != lastWidth || maxHeight != lastHeight || lastSlotLength != layoutSize.Height)
                        && maxHeight > layoutSize.Height && axis.GetTickLabelSpacing() < slotCount)
                    {
                        lastWidth = maxWidth;
                        lastHeight = maxHeight;
                        lastSlotLength = layoutSize.Height;
                        axis.SetTickLabelSpacing(axis.GetTickLabelSpacing() + spacingStep);
                        continue;
                    }
                }
                else if ((maxWidth != lastWidth || maxHeight != lastHeight || lastSlotLength != layoutSize.Width)
                    && (!chart.IsSpecialType() && maxWidth > layoutSize.Width - widthTolerance && maxWidth < sampleSize.Width * 4 || chart.IsSpecialType() && maxWidth > layoutSize.Width)
                    && axis.GetTickLabelSpacing() < slotCount)
                {
                    lastWidth = maxWidth;
                    lastHeight = maxHeight;
                    lastSlotLength = layoutSize.Width;
                    axis.SetTickLabelSpacing(axis.GetTickLabelSpacing() + spacingStep);
                    widthTolerance /= 3;
                    continue;
                }
                // When no increase is needed, spacing above 1 is lowered by one step, never below
                // 1. spacingReverted then makes the next full pass at that spacing the last.
                if (axis.GetTickLabelSpacing() <= 1)
                {
                    break;
                }
                axis.SetTickLabelSpacing(axis.GetTickLabelSpacing() - spacingStep);
                if (axis.GetTickLabelSpacing() < 1)
                {
                    axis.SetTickLabelSpacing(1);
                }
                spacingReverted = true;
            }
            // On a reversed axis, start and end padding are swapped, unless the loop ended through
            // the waterfall or stacked-bar exits.
            if (!keepPaddingOrder && axis.IsReversed())
            {
                int swap = startPadding;
                startPadding = endPadding;
                endPadding = swap;
            }
        }
        else if (textFormat.GetRotationAngle() == 0 || textFormat.GetRotationAngle() == 90 || textFormat.GetRotationAngle() == -90)
        {
            float sizeRatio = 0.5f;
            int lastWidth = 0;
            int lastHeight = 0;
            bool spacingReverted = false;
            Size sampleSize = TextLayout.MeasureString(context, StringTable.GetString(-301288514), labelFont);
            int pass = 0;
            float[] lineWidths = new float[values.Count];
            string[] labelTexts = new string[values.Count];
            string widestLabel = FindWidestLabel(axis, values, useFormats, categoryFormats, series, textFormat);
            while (true)
            {
                maxWidth = 0;
                maxHeight = 0;
                startPadding = 0;
                endPadding = 0;
                float maxTextWidth = 0f;
                int angle = textFormat.GetRotationAngle();

                if (series.HasValueCategories())
                {
                    int intervals = values.Count - 1;
                    if (intervals <= 0)
                    {
                        intervals = 1;
                    }
                    SizeF overhang = TextLayout.MeasureOverhang(context, StringTable.GetString(-301262335), labelFont);
                    if (isVertical)
                    {
                        layoutSize.Height = (float)rect.Height / (float)intervals;
                        layoutSize.Width = rect.Width * sizeRatio;
                        layoutSize.Height += DrawingUtils.CeilingToInt((double)overhang.Height);
                    }
                    else
                    {
                        layoutSize.Width = (float)rect.Width / (float)intervals;
                        layoutSize.Height = rect.Height * sizeRatio;
                        layoutSize.Width += DrawingUtils.CeilingToInt((double)overhang.Width);
                    }
                }
                else if (isVertical)
                {
                    // The vertical box uses spacing alone here; labelStep does not enter.
                    layoutSize.Height = (float)rect.Height / (float)slotCount * axis.GetTickLabelSpacing();
                    layoutSize.Width = rect.Width * sizeRatio;
                    if (isManualLayout)
                    {
                        if (axis.AxisSide == 2)
                        {
                            if (layoutSize.Width < plotRect.Right - rect.Right)
                            {
                                layoutSize.Width = (float)(plotRect.Right - rect.Right);
                            }
                        }
                        else if (axis.AxisSide == 1 && layoutSize.Width < rect.X - plotRect.X)
                        {
                            layoutSize.Width = (float)(rect.X - plotRect.X);
                        }
                        if (layoutSize.Width > plotRect.Width * 0.5f)
                        {
                            layoutSize.Width = plotRect.Width * 0.5f;
                        }
                    }
                    if (axis.IsAutoTickLabelSpacing())
                    {
                        if (Math.Abs(angle) == 0 && axis.GetTickLabelSpacing() < slotCount)
                        {
                            if (layoutSize.Height < sampleSize.Height)
                            {
                                axis.SetTickLabelSpacing(axis.GetTickLabelSpacing() + spacingStep);
                                continue;
                            }
                        }
                        else if (Math.Abs(angle) == 90 && layoutSize.Height < sampleSize.Width && axis.GetTickLabelSpacing() < slotCount)
                        {
                            axis.SetTickLabelSpacing(axis.GetTickLabelSpacing() + spacingStep);
                            continue;
                        }
                    }
                }
                else
                {
                    // On a horizontal axis at 0 degrees with manual spacing, the widest label is
                    // trial-wrapped at slot width with unbounded height. Taller than 2.5 sample
                    // heights marks the axis crowded and lifts labelStep to at least 5 times the
                    // spacing; for example, spacing 1 turns labelStep 2 into 5.
                    int extraWidth = 3;
                    if (Math.Abs(angle) == 0 && !axis.IsAutoTickLabelSpacing())
                    {
                        float trialWidth;
                        if (labelStep > axis.GetTickLabelSpacing())
                        {
                            trialWidth = (float)rect.Width / (float)slotCount * labelStep;
                        }
                        else
                        {
                            trialWidth = (float)rect.Width / (float)slotCount * axis.GetTickLabelSpacing();
                            trialWidth += extraWidth;
                        }
                        Size wrappedSize = TextLayout.MeasureText(context, widestLabel, angle, labelFont, new SizeF(trialWidth, (float)int.MaxValue), TextAlignment.Center, TextAlignment.Center, textFormat.GetLayoutMode(), chart.IsEnabled());
                        if (wrappedSize.Height > 2.5f * sampleSize.Height)
                        {
                            isCrowded = true;
                            if (labelStep < 5 * axis.GetTickLabelSpacing())
                            {
                                labelStep = 5 * axis.GetTickLabelSpacing();
                            }
                        }
                    }
                    if (labelStep > axis.GetTickLabelSpacing())
                    {
                        layoutSize.Width = (float)rect.Width / (float)slotCount * labelStep;
                    }
                    else
                    {
                        layoutSize.Width = (float)rect.Width / (float)slotCount * axis.GetTickLabelSpacing();
                        layoutSize.Width += extraWidth;
                    }
                    // With manual layout on a non-special chart, box height comes from the plot
                    // height when the rectangle ends inside the plot. It is capped at the gap
                    // below minus the rounded offset and 4, but not under 28% of the rectangle
                    // height. A rectangle below the plot gets height 0.
                    if (chart.GetSecondaryPlotArea().IsAutoLayout() || !chart.IsAutoSizedFlag() || chart.IsSpecialType())
                    {
                        layoutSize.Height = rect.Height * sizeRatio;
                    }
                    else if (rect.Bottom <= plotRect.Bottom)
                    {
                        layoutSize.Height = plotRect.Height * sizeRatio;
                        int labelOffset = (int)(axis.GetTextFormat().GetOffset() + 0.5);
                        int available = plotRect.Bottom - rect.Bottom - labelOffset - 4;
                        if (layoutSize.Height > available)
                        {
                            layoutSize.Height = (float)available;
                            if (layoutSize.Height < rect.Height * 0.28f)
                            {
                                layoutSize.Height = rect.Height * 0.28f;
                            }
                        }
                    }
                    else
                    {
                        layoutSize.Height = 0f;
                    }
                    if (axis.IsAutoTickLabelSpacing())
                    {
                        if (Math.Abs(angle) == 0)
                        {
                            if (layoutSize.Width < sampleSize.Width)
                            {
                                axis.SetTickLabelSpacing(axis.GetTickLabelSpacing() + spacingStep);
                                continue;
                            }
                        }
                        else if (Math.Abs(angle) == 90 && layoutSize.Width < sampleSize.Height)
                        {
                            axis.SetTickLabelSpacing(axis.GetTickLabelSpacing() + spacingStep);
                            continue;
                        }
                    }
                }

                // Labels are measured only on the spacing stride. End padding is therefore set
                // only when the last index lands on it; for example, 10 values at spacing 3 hit 9,
                // but at spacing 4 they stop at 8.
                for (int index = 0; index < values.Count; index += axis.GetTickLabelSpacing())
                {
                    if (index == 0 && pass <= 0)
                    {
                        // Unlike the automatic branch, this offset is rounded to a whole number.
                        axis.GetTextFormat().SetOffset((float)DrawingUtils.RoundToInt((double)(sampleSize.Width * axis.GetTextFormat().GetScaleFactor() / offsetBase)));
                    }

                    string text;
                    if (pass <= 0 || labelTexts[index] == null)
                    {
                        if (useFormats)
                        {
                            formatCode = index < categoryFormats.Count ? ((ChildNode2)categoryFormats[index]).GetNumberFormat() : string.Empty;
                            sourceLinked = index < categoryFormats.Count && ((ChildNode2)categoryFormats[index]).IsLinkedToSource();
                            if (series.HasValueCategories() && !axis.KeepsRawValues)
                            {
                                text = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), Convert.ToDouble(values[index]) * Math.Pow(10d, axis.GetGridFormat().GetDisplayUnitExponent()), seriesFormat, seriesSourceLinked, chart.IsEnabledFlag());
                            }
                            else
                            {
                                text = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), values[index], formatCode, sourceLinked, chart.IsEnabledFlag());
                            }
                        }
                        else
                        {
                            text = FormatCellValue(axis, values[index]);
                        }
                        labelTexts[index] = text;
                    }
                    else
                    {
                        text = labelTexts[index];
                    }

                    float textWidth;
                    if (pass <= 0)
                    {
                        textWidth = TextLayout.MaxLineWidth(context, chart.IsEnabled(), text, labelFont, !isSpecial);
                        lineWidths[index] = textWidth;
                    }
                    else
                    {
                        textWidth = lineWidths[index];
                    }
                    if (textWidth > maxTextWidth)
                    {
                        maxTextWidth = textWidth;
                    }

                    Size size = TextLayout.MeasureText(context, text, angle, labelFont, layoutSize, TextAlignment.Center, TextAlignment.Center, textFormat.GetLayoutMode(), chart.IsEnabled());
                    // The stored label size is the raw layout result; the single-line swaps below
                    // affect only the maximums and paddings.
                    axis.LabelSizes[index] = size;
                    if (angle == 0)
                    {
                        float lineRatio = (float)size.Height / (float)labelFont.Height;
                        if (lineRatio > 1.5f && lineRatio < 3f)
                        {
                            SizeF lineSize = TextLayout.MeasureSingleLine(context, text, labelFont);
                            if (lineSize.Width < layoutSize.Width && lineSize.Width >= size.Width)
                            {
                                size.Width = DrawingUtils.CeilingToInt((double)lineSize.Width);
                                size.Height = DrawingUtils.CeilingToInt((double)lineSize.Height);
                            }
                        }
                    }
                    else
                    {
                        // For rotated text the width is the line thickness. A label 1.4 to 3 font
                        // heights thick whose single line fits the box height is replaced by that
                        // line, with width and height swapped.
                        float lineRatio = (float)size.Width / (float)labelFont.Height;
                        if (lineRatio > 1.4f && lineRatio < 3f)
                        {
                            SizeF lineSize = TextLayout.MeasureSingleLine(context, text, labelFont);
                            if (lineSize.Width < layoutSize.Height && lineSize.Width >= size.Width)
                            {
                                size.Height = DrawingUtils.CeilingToInt((double)lineSize.Width);
                                size.Width = DrawingUtils.CeilingToInt((double)lineSize.Height);
                            }
                        }
                    }

                    if (size.Width > maxWidth)
                    {
                        // Left-aligned labels of bar or stacked bar charts with default layout,
                        // tick marks and plain text cap the width at rect.X. This happens when the
                        // label plus 10 exceeds rect.X and rect.X is at least 80; for example,
                        // rect.X 90 and width 85 give 90.
                        if (chart.GetTargetChart().PlotArea.IsDefaultLayout() && axis.GetTickMarkType() != 0 && angle == 0
                            && !textFormat.GetIsWrapped() && !textFormat.GetIsStacked() && axis.GetLabelAlignment() == AxisRef.Left
                            && (chart.GetChartKind() == ChartType2.BarStacked || chart.GetChartKind() == ChartType2.Bar)
                            && !chart.GetTargetChart().HasManualPlotArea())
                        {
                            maxWidth = 10 + size.Width > rect.X && rect.X >= 80 ? rect.X : size.Width;
                        }
                        else
                        {
                            maxWidth = size.Width;
                        }
                    }
                    if (size.Height > maxHeight)
                    {
                        maxHeight = size.Height;
                    }
                    // The first and last labels set padding to half their size along the axis. On
                    // a crowded axis the padding drops by one slot width (integer division) when
                    // it is larger.
                    if (index == 0)
                    {
                        if (isVertical)
                        {
                            startPadding = size.Height / 2;
                        }
                        else
                        {
                            startPadding = size.Width / 2;
                            if (isCrowded && startPadding > rect.Width / slotCount)
                            {
                                startPadding -= rect.Width / slotCount;
                            }
                        }
                    }
                    if (index == values.Count - 1)
                    {
                        if (isVertical)
                        {
                            endPadding = size.Height / 2;
                        }
                        else
                        {
                            endPadding = size.Width / 2;
                            if (isCrowded && endPadding > rect.Width / slotCount)
                            {
                                endPadding -= rect.Width / slotCount;
                            }
                        }
                    }
                }

                pass++;
                axis.MaxLabelHeight = maxHeight;
                axis.MaxLabelWidth = maxWidth;
                // Time-scale axes skip the ratio shrink. Horizontal shrinking also needs a ratio
                // of at least 0.5 and auto default layout, so starting from 0.5 it can shrink at
                // most once, to 0.4.
                if (!isTimeScale)
                {
                    if (isVertical)
                    {
                        if (layoutSize.Height / maxHeight > 2.5 && sizeRatio > 0.3)
                        {
                            sizeRatio = sizeRatio * 4f / 5f;
                            continue;
                        }
                    }
                    else if (layoutSize.Width / maxWidth > 2f && sizeRatio >= 0.5 && chart.GetDefaultTextFormat().IsAutoLayout())
                    {
                        sizeRatio = sizeRatio * 4f / 5f;
                        continue;
                    }
                }

                if (!axis.IsAutoTickLabelSpacing() || spacingReverted)
                {
                    break;
                }
                if (isVertical)
                {
                    // A vertical axis raises spacing while the tallest label exceeds the box
                    // height minus 5 and the measurement changed. Otherwise it steps back once.
                    if ((maxWidth != lastWidth || maxHeight != lastHeight) && maxHeight > layoutSize.Height - 5f && axis.GetTickLabelSpacing() < slotCount)
                    {
                        lastWidth = maxWidth;
                        lastHeight = maxHeight;
                        axis.SetTickLabelSpacing(axis.GetTickLabelSpacing() + spacingStep);
                        continue;
                    }
                    if (axis.GetTickLabelSpacing() <= 1)
                    {
                        break;
                    }
                    axis.SetTickLabelSpacing(axis.GetTickLabelSpacing() - spacingStep);
                }
                else
                {
                    // A horizontal axis raises spacing only for layout mode 0, when the widest
                    // label crowds the box and is under twice the widest line.
                    if ((maxWidth != lastWidth || maxHeight != lastHeight) && maxWidth > layoutSize.Width - 5f && maxWidth < 2f * maxTextWidth
                        && textFormat.GetLayoutMode() == 0 && axis.GetTickLabelSpacing() < slotCount)
                    {
                        lastWidth = maxWidth;
                        lastHeight = maxHeight;
                        axis.SetTickLabelSpacing(axis.GetTickLabelSpacing() + spacingStep);
                        continue;
                    }
                    if (axis.GetTickLabelSpacing() <= 1)
                    {
                        break;
                    }
                    float fillRatio = layoutSize.Width / maxWidth;
                    // At spacing 2 on a line-with-markers series, a box between 1.3 and 1.95 label
                    // widths keeps its spacing. spacingReverted is still set, so the loop ends at
                    // 2.
                    if (axis.GetTickLabelSpacing() != 2 || !(fillRatio < 1.95f) || !(fillRatio > 1.3f) || series.GetChartType() != ChartType2.LineWithDataMarkers)
                    {
                        axis.SetTickLabelSpacing(axis.GetTickLabelSpacing() - spacingStep);
                    }
                }
                if (axis.GetTickLabelSpacing() < 1)
                {
                    axis.SetTickLabelSpacing(1);
                }
                spacingReverted = true;
            }
            // Here paddings are swapped for any reversed axis.
            if (axis.IsReversed())
            {
                int swap = startPadding;
                startPadding = endPadding;
                endPadding = swap;
            }
        }
        else if (textFormat.GetRotationAngle() == 255)
        {
            Size charSize = TextLayout.MeasureString(context, StringTable.GetString(-301457173), labelFont);
            string longestLabel = string.Empty;
            for (int index = 0; index < values.Count; index += axis.GetTickLabelSpacing())
            {
                if (index == 0)
                {
                    axis.GetTextFormat().SetOffset((float)DrawingUtils.RoundToInt((double)(charSize.Width * axis.GetTextFormat().GetScaleFactor() / offsetBase)));
                }
                string text;
                // On a time-scale axis the text defaults to FormatCellValue. With formats and
                // category cells, the first category format whose value converts to the label's
                // integer value supplies the format instead.
                if (isTimeScale)
                {
                    text = FormatCellValue(axis, values[index]);
                    if (useFormats & hasCategoryCells)
                    {
                        foreach (ChildNode2 item in categoryFormats)
                        {
                            int itemValue;
                            if (AxisTickCalculator.TryConvertToInt(item.GetValue(), chart.IsEnabledFlag(), out itemValue) && itemValue == Convert.ToInt32(values[index]))
                            {
                                formatCode = item.GetNumberFormat();
                                sourceLinked = item.IsLinkedToSource();
                                text = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), values[index], formatCode, sourceLinked, chart.IsEnabledFlag());
                                break;
                            }
                        }
                    }
                }
                else if (useFormats)
                {
                    formatCode = index < categoryFormats.Count ? ((ChildNode2)categoryFormats[index]).GetNumberFormat() : string.Empty;
                    sourceLinked = index < categoryFormats.Count && ((ChildNode2)categoryFormats[index]).IsLinkedToSource();
                    if (series.HasValueCategories() && !axis.KeepsRawValues)
                    {
                        text = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), Convert.ToDouble(values[index]) * Math.Pow(10d, axis.GetGridFormat().GetDisplayUnitExponent()), seriesFormat, seriesSourceLinked, chart.IsEnabledFlag());
                    }
                    else
                    {
                        text = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), values[index], formatCode, sourceLinked, chart.IsEnabledFlag());
                    }
                }
                else
                {
                    text = FormatCellValue(axis, values[index]);
                }
                if (text.Length > longestLabel.Length)
                {
                    longestLabel = text;
                }
            }
            maxWidth = charSize.Width;
            maxHeight = longestLabel.Length * charSize.Height;
            if (maxHeight > rect.Height / 2)
            {
                maxHeight = rect.Height / 2;
            }
            axis.MaxLabelHeight = maxHeight;
            axis.MaxLabelWidth = maxWidth;
        }
        else
        {
            // Any other angle uses half the cross dimension for its box, or all of it above 65
            // degrees.
            float sizeRatio = 0.5f;
            if (textFormat.GetRotationAngle() > 65)
            {
                sizeRatio = 1f;
            }
            float step = 0f;
            Size sampleSize = TextLayout.MeasureString(context, StringTable.GetString(-301288514), labelFont);
            while (true)
            {
                // Value categories take one gap plus the overhang as the step and leave the loop.
                // Category axes grow spacing while automatic, below the slot count, and the step
                // is under 1.325 sample heights.
                if (series.HasValueCategories())
                {
                    int intervals = values.Count - 1;
                    if (intervals <= 0)
                    {
                        intervals = 1;
                    }
                    SizeF overhang = TextLayout.MeasureOverhang(context, StringTable.GetString(-301262335), labelFont);
                    if (isVertical)
                    {
                        step = (float)rect.Height / (float)intervals;
                        step += overhang.Height;
                    }
                    else
                    {
                        step = (float)rect.Width / (float)intervals;
                        step += overhang.Width;
                    }
                    break;
                }
                if (isVertical)
                {
                    step = (float)rect.Height / (float)slotCount * axis.GetTickLabelSpacing();
                }
                else
                {
                    step = (float)rect.Width / (float)slotCount * axis.GetTickLabelSpacing();
                }
                if (!axis.IsAutoTickLabelSpacing() || axis.GetTickLabelSpacing() >= slotCount || !(step < sampleSize.Height * 1.325))
                {
                    break;
                }
                axis.SetTickLabelSpacing(axis.GetTickLabelSpacing() + spacingStep);
            }

            for (int index = 0; index < values.Count; index++)
            {
                int reverseIndex = values.Count - 1 - index;
                int angle = textFormat.GetRotationAngle();
                // The box spans from the label's slot to the far axis end, as in the 45-degree
                // path. Position counts from the start when the reversed flag equals angle > 0,
                // and the box is floored at the size ratio.
                int layoutPosition = axis.IsReversed() == angle > 0 ? index : reverseIndex;
                if (isVertical)
                {
                    layoutSize.Width = rect.Width * sizeRatio;
                    layoutSize.Height = rect.Height - layoutPosition * step - step / 2f;
                }
                else
                {
                    layoutSize.Width = rect.Width - layoutPosition * step - step / 2f;
                    layoutSize.Height = rect.Height * sizeRatio;
                }
                if (layoutSize.Width < rect.Width * sizeRatio)
                {
                    layoutSize.Width = rect.Width * sizeRatio;
                }
                if (layoutSize.Height < rect.Height * sizeRatio)
                {
                    layoutSize.Height = rect.Height * sizeRatio;
                }
                if (index == 0)
                {
                    // The offset is first set from the sample width, then set again to twice
                    // GetScaledSpacing(), which is read after the first assignment.
                    axis.GetTextFormat().SetOffset((float)sampleSize.Width * (float)axis.GetTextFormat().GetScaleFactor() / offsetBase);
                    axis.GetTextFormat().SetOffset(axis.GetTextFormat().GetScaledSpacing() * 2f);
                }

                string text;
                if (useFormats)
                {
                    formatCode = index < categoryFormats.Count ? ((ChildNode2)categoryFormats[index]).GetNumberFormat() : string.Empty;
                    sourceLinked = index < categoryFormats.Count && ((ChildNode2)categoryFormats[index]).IsLinkedToSource();
                    if (series.HasValueCategories() && !axis.KeepsRawValues)
                    {
                        text = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), Convert.ToDouble(values[index]) * Math.Pow(10d, axis.GetGridFormat().GetDisplayUnitExponent()), seriesFormat, seriesSourceLinked, chart.IsEnabledFlag());
                    }
                    else
                    {
                        text = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), values[index], formatCode, sourceLinked, chart.IsEnabledFlag());
                    }
                }
                else
                {
                    text = FormatCellValue(axis, values[index]);
                }

                Size size = TextLayout.MeasureText(context, text, angle, labelFont, layoutSize, TextAlignment.Center, TextAlignment.Center, textFormat.GetLayoutMode(), chart.IsEnabled());
                if (size.Width > maxWidth)
                {
                    maxWidth = size.Width;
                }
                if (size.Height > maxHeight)
                {
                    maxHeight = size.Height;
                }
                axis.LabelSizes[index] = size;
                int extent = isVertical ? maxHeight : maxWidth;

                // Overflow past the axis ends follows the same alignment rule as the automatic
                // branch. The anchor is position times the step, plus half a step when labels sit
                // between tick marks.
                AxisRef alignment = axis.GetLabelAlignment();
                if (alignment == AxisRef.Center || alignment == AxisRef.Left || alignment == AxisRef.Right || alignment == AxisRef.Justify)
                {
                    bool towardsStart = alignment == AxisRef.Center || alignment == AxisRef.Left ? angle > 0 : angle < 0;
                    int position = axis.IsReversed() == towardsStart ? reverseIndex : index;
                    float offset = position * step;
                    if (axis.IsBetweenTickMarks())
                    {
                        offset += step / 2f;
                    }
                    if (extent > offset)
                    {
                        float overflow = extent - offset;
                        if (towardsStart)
                        {
                            if (overflow > startPadding)
                            {
                                startPadding = (int)overflow;
                            }
                        }
                        else if (overflow > endPadding)
                        {
                            endPadding = (int)overflow;
                        }
                    }
                }
            }
            // This branch does not swap paddings; reversal enters only through the position
            // choices above.
            axis.MaxLabelWidth = maxWidth;
            axis.MaxLabelHeight = maxHeight;
        }

        // Multi-level category rows, except for Pareto line and histogram charts, add each level's
        // block size. Heights add to maxHeight on a horizontal axis and widths add to maxWidth on
        // a vertical one, and vertical levels are measured at 90 degrees.
        if (categoryLevels != null && categoryLevels.Length != 0 && categoryFormats.Count > 0
            && axis.GetBaseObject().GetChartKind() != ChartType2.ParetoLine && axis.GetBaseObject().GetChartKind() != ChartType2.Histogram)
        {
            float levelSlot;
            if (series.HasValueCategories())
            {
                int intervals = values.Count - 1;
                if (intervals <= 0)
                {
                    intervals = 1;
                }
                levelSlot = isVertical ? (float)rect.Height / (float)intervals : (float)rect.Width / (float)intervals;
            }
            else if (isVertical)
            {
                levelSlot = (float)rect.Height / (float)slotCount;
            }
            else
            {
                levelSlot = (float)rect.Width / (float)slotCount;
            }
            int levelAngle = 0;
            if (isVertical)
            {
                levelAngle = 90;
            }
            for (int level = 0; level < categoryLevels.Length; level++)
            {
                IList levelItems = categoryLevels[level];
                if (isVertical)
                {
                    // Each level's box divides the axis length by that level's item count and
                    // takes half the cross dimension.
                    layoutSize.Height = (float)rect.Height / (float)levelItems.Count;
                    layoutSize.Width = rect.Width * 0.5f;
                }
                else
                {
                    layoutSize.Width = (float)rect.Width / (float)levelItems.Count;
                    layoutSize.Height = rect.Height * 0.5f;
                }
                Size levelSize = MeasureLabelBlock(context, levelItems, levelAngle, textFormat, layoutSize, (double)levelSlot);
                int levelHeightLimit = 25;
                // With more than two levels at 0 degrees, a level taller than 50 is clamped to 25,
                // or to 30 for stock high-low-close charts.
                if (levelSize.Height > levelHeightLimit * 2 && levelAngle == 0 && categoryLevels.Length > 2)
                {
                    levelSize.Height = levelHeightLimit;
                    if (axis.GetBaseObject().GetChartKind() == ChartType2.StockHighLowClose)
                    {
                        levelSize.Height += 5;
                    }
                }
                if (isVertical)
                {
                    maxWidth += levelSize.Width;
                }
                else
                {
                    maxHeight += levelSize.Height;
                }
            }
        }

        // Padding is chosen after sizing. Rotated labels pad both ends by half the largest size
        // along the axis.
        axis.LabelAreaWidth = maxWidth;
        axis.LabelAreaHeight = maxHeight;
        if (ShouldRotateLabels(axis, series))
        {
            if (isVertical)
            {
                axis.StartPadding = maxHeight / 2f;
            }
            else
            {
                axis.StartPadding = maxWidth / 2f;
            }
            axis.EndPadding = axis.StartPadding;
        }
        else if (ShouldWrapLabels(axis, series))
        {
            // Wrapped labels pad each end by half their excess over one slot, plus 2, when
            // positive. For example, a width of 600 over 10 slots and maxWidth 100 give 22. When
            // there is no excess, the paddings are left as they were.
            float slotLength;
            if (isVertical)
            {
                slotLength = (float)rect.Height / (float)slotCount;
            }
            else
            {
                slotLength = (float)rect.Width / (float)slotCount;
            }
            float overhangLength = 0f;
            if (isVertical)
            {
                overhangLength = (maxHeight - slotLength) / 2f;
            }
            else
            {
                overhangLength = (maxWidth - slotLength) / 2f;
            }
            if (overhangLength > 0f)
            {
                axis.StartPadding = overhangLength + 2f;
                axis.EndPadding = overhangLength + 2f;
            }
        }
        else if (ShouldAngleLabels(axis, series) | isCrowded)
        {
            axis.StartPadding = startPadding;
            axis.EndPadding = endPadding;
        }
        // The returned size matches LabelAreaWidth and LabelAreaHeight. The spacing, rotation
        // angle and offset changed above stay on the axis and its text format.
        return new Size(maxWidth, maxHeight);
    }
}
