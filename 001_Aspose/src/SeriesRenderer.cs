/*
 * Lays out and paints horizontal bar charts: clustered, stacked and 100% stacked bars on a flat
 * plot area, and box, pyramid, cylinder and cone bars in a projected 3D space, each with a
 * category-axis and a date-axis variant. The Collect* methods compute each point's rectangle or 3D
 * segment from the axes' bounds and the series' overlap and gap settings, paint it at once through
 * DrawBar or Draw3DBar, and return an ArrayList of boxed object[] entries. Those entries are then
 * handed to DrawBarLabels, PlaceLabelsFromList or PlaceLeaderLabels, which position and draw the
 * data labels and leader lines, so a Collect call has to come first. Along the way the methods
 * write state back onto the chart objects they touch: point bounds, error-bar anchors, label text
 * frames and the corner lists of 3D points.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Has no fields and every member is static, so the only state carried between calls lives in the
/// chart, series, point and label objects that the methods read and write.
/// </summary>
internal struct SeriesRenderer {
    /// <summary>
    /// Lays out and draws one clustered bar series on a category axis and returns label entries of
    /// {series index, point index, clipped bar, labelRight} for DrawBarLabels. zeroX is the pixel
    /// column of the value axis base and baseValue is its value, so each bar runs from zeroX toward
    /// its own value. Date category axes are handed to CollectDateAxisBars. Points that are null or
    /// locked, bars clipped to a sliver, and values beyond an axis range that lies entirely on one
    /// side of zero produce no entry.
    /// </summary>
    internal static ArrayList CollectBarGeometry(RenderContext graphics, ChartTitle chart, ChartSeriesNode series, Rectangle plotArea, float zeroX, double baseValue, int categoryCount) {
        AxisGroup axisGroup = series.GetAxisGroup();
        ChartType2 kind = ChartType2.Bar;
        FormatConditionList allSeries = chart.GetCanvas();
        ChartAxisScale categoryAxis;
        ChartAxisScale valueAxis;
        int seriesCount;
        // The axis group picks the pair of axes that scales the bar and the number of bar series
        // sharing each slot. For the primary group the value axis comes from GetTitleAxis; for the
        // secondary group it comes from GetValueAxis.
        if (axisGroup == AxisGroup.Primary) {
            categoryAxis = chart.GetPrimaryAxis();
            valueAxis = chart.GetTitleAxis();
            seriesCount = allSeries.CountByKind(AxisGroup.Primary, ChartType2.Bar);
        } else {
            categoryAxis = chart.GetSecondaryAxis();
            valueAxis = chart.GetValueAxis();
            seriesCount = allSeries.CountByKind(AxisGroup.Secondary, ChartType2.Bar);
        }
        // A date category axis places points by date instead of by index, so the whole layout
        // switches to the date variant before any scale values are read.
        if (categoryAxis.GetAxisKind() == AxisKind.Date) {
            return CollectDateAxisBars(graphics, chart, series, plotArea, zeroX, baseValue);
        }
        // On a logarithmic value axis the bounds, the base and the major unit are first moved into
        // scale space. Every later pixel length is then a difference of scaled values divided by
        // the scaled range.
        double maxValue = valueAxis.IsLogarithmic() ? valueAxis.ToScaleValue(valueAxis.GetMaxValue()) : valueAxis.GetMaxValue();
        double minValue = valueAxis.IsLogarithmic() ? valueAxis.ToScaleValue(valueAxis.GetMinValue()) : valueAxis.GetMinValue();
        double majorUnit = valueAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(valueAxis.GetMajorUnit()) : valueAxis.GetMajorUnit();
        baseValue = valueAxis.IsLogarithmic() ? valueAxis.ToScaleValue(baseValue) : baseValue;
        // Both series settings are divided by 100. With GetOpacity returning 150, gapWidth becomes
        // 1.5, which later yields a gap of one and a half bar heights per slot.
        float overlap = series.GetBarGap() / 100f;
        float gapWidth = series.GetOpacity() / 100f;
        ArrayList result = new ArrayList();
        int slotCount;
        // When points sit between tick marks, or IsLegendVisible is set, each category gets a full
        // slot. Otherwise points sit on the ticks and n categories span n-1 intervals. A floor of
        // 1 keeps a single category from dividing by zero.
        if (categoryAxis.IsBetweenCategories() || chart.IsLegendVisible()) {
            slotCount = categoryCount;
        } else {
            slotCount = categoryCount - 1;
            if (slotCount == 0) {
                slotCount = 1;
            }
        }
        // Example: a 300-pixel-high plot with 3 categories between ticks gives 100-pixel slots;
        // with points on the ticks the same chart gives 150-pixel slots.
        double slotHeight = (double)plotArea.Height / (double)slotCount;
        // seriesPosition is the series' place among bar series of the same axis group. A value of
        // -1 means the series is not one of them, and an empty list comes back before anything is
        // drawn.
        int seriesPosition = allSeries.IndexOfWithKind(series, axisGroup, kind);
        if (seriesPosition == -1) {
            return new ArrayList();
        }
        // seriesIndex is the series' index in the chart's full series list. DrawBarLabels uses it
        // to find the series again, whereas seriesPosition counts only the bar series of this
        // group.
        int seriesIndex = series.GetIndex();
        DataPointCollection points = series.GetSeriesCollection();
        for (int pointIndex = 0; pointIndex < points.Count; pointIndex++) {
            ChartElement3 point = points.GetPoint(pointIndex);
            // Splits the slot into one bar per series plus one gap. Example: slotHeight 100, two
            // series, overlap 0 and gapWidth 1.5 give a denominator of 3.5, so each bar is about
            // 28.6 pixels and the gap about 42.9. A positive overlap shrinks the denominator, so
            // bars widen and share pixels; a negative one pushes them apart.
            float barHeight = (float)slotHeight / (seriesCount - overlap * (seriesCount - 1) + gapWidth);
            float overlapHeight = barHeight * overlap;
            float gapHeight = barHeight * gapWidth;
            // Each later series starts one bar height further along, less the shared overlap. In
            // the example above, the second series begins 28.6 pixels after the first.
            float seriesOffset = seriesPosition * (barHeight - overlapHeight);
            // Distance along the category axis: pointIndex whole slots, then half the gap, then
            // the series offset.
            float top = (float)slotHeight * pointIndex + gapHeight / 2f + seriesOffset;
            // Points on tick marks are centred on the tick, so the slot moves back by half its
            // height.
            if (!categoryAxis.IsBetweenCategories() && !chart.IsLegendVisible()) {
                top -= (float)(slotHeight / 2d);
            }
            // A normal category axis runs from bottom to top, so the distance is mirrored from the
            // plot's bottom edge. barHeight is subtracted because top is the bar's upper edge. A
            // reversed axis counts straight down from the plot's top.
            if (!categoryAxis.IsReversed()) {
                top = plotArea.Y + plotArea.Height - top - barHeight;
            } else {
                top = plotArea.Y + top;
            }
            if (point != null && !point.GetLocked()) {
                // GetMargin supplies the point's numeric value for the rest of the loop.
                double value = point.GetMargin();
                // Signed pixel length, positive when the value lies below the base. Example: base
                // 0, value 50, axis 0..100 and a plot 200 pixels wide give -100, which on a normal
                // axis becomes a bar 100 pixels to the right of zeroX.
                float width = (float)((baseValue - value) / (maxValue - minValue) * plotArea.Width);
                // Lengths under one pixel are widened to a full pixel so a small nonzero value
                // still shows. The exception is a bar under 0.1 pixel whose value is more than 1e8
                // times smaller than the major unit, which collapses to zero. Example: value 1e-9
                // with a major unit of 1 gives a ratio of 1e9 and collapses.
                if (width < 0f && width > -1f) {
                    if (Math.Abs(width) < 0.1 && majorUnit / Math.Abs(value) > 1e+08) {
                        width = 0f;
                    } else {
                        width = -1f;
                    }
                }
                // Applies the same rule to the opposite sign, with a threshold ratio of 1e7
                // instead of 1e8.
                if (width > 0f && width < 1f) {
                    if (Math.Abs(width) < 0.1 && majorUnit / Math.Abs(value) > 1e+07) {
                        width = 0f;
                    } else {
                        width = 1f;
                    }
                }
                // isZero marks a bar with no width. Such a bar is drawn only for a flipped point,
                // but it still goes through the label bookkeeping below.
                bool isZero = false;
                if (width == 0f) {
                    isZero = true;
                }
                // GetFillFormat on the series yields its error-bar settings here. The anchor
                // starts at the base column, at the bar's vertical middle.
                DataLabel errorBars = series.GetFillFormat();
                PointF errorAnchor = new PointF(zeroX, top + barHeight / 2f);
                double minusValue = 0d;
                double plusValue = 0d;
                float minusLength = 0f;
                float plusLength = 0f;
                // Error amounts are computed only when error bars are shown and the point's
                // GetEnabled is false; otherwise both lengths stay 0.
                if (errorBars != null && errorBars.GetDisplayType() != Alignment.None && !point.GetEnabled()) {
                    ErrorBarDrawer.ComputeValueRange(valueAxis, errorBars, value, pointIndex, series.GetSeriesCollection(), categoryCount, ref minusValue, ref plusValue);
                    // On a linear axis the plus and minus amounts scale straight into pixels. On a
                    // log axis the amounts from ComputeValueRange are treated as positions, so
                    // each length is the pixel distance between that position and the value's own
                    // position.
                    if (!valueAxis.IsLogarithmic()) {
                        minusLength = (float)minusValue / (float)(maxValue - minValue) * plotArea.Width;
                        plusLength = (float)plusValue / (float)(maxValue - minValue) * plotArea.Width;
                    } else {
                        float valueLength = (float)value / (float)(maxValue - minValue) * plotArea.Width;
                        minusLength = valueLength - (float)minusValue / (float)(maxValue - minValue) * plotArea.Width;
                        plusLength = (float)plusValue / (float)(maxValue - minValue) * plotArea.Width - valueLength;
                    }
                    // Width is still signed at this point, so subtracting it moves the anchor from
                    // zeroX to the value end of the bar (zeroX + 100 in the earlier example). A
                    // reversed value axis mirrors the shift.
                    if (!valueAxis.IsReversed()) {
                        errorAnchor.X -= width;
                    } else {
                        errorAnchor.X += width;
                    }
                }
                // SetAnchor runs whenever error bars exist. A point whose bars are hidden
                // therefore still gets its anchor reset, with zero lengths.
                if (errorBars != null) {
                    errorBars.SetAnchor(errorAnchor, minusLength, plusLength);
                }
                // Turns the signed length into a left edge and a positive width. On a normal axis,
                // a negative length (value above base) starts at zeroX and runs right, while a
                // positive one ends at zeroX. A reversed axis does the opposite.
                float left = zeroX;
                if (valueAxis.IsReversed()) {
                    if (width < 0f) {
                        width = -width;
                        left -= width;
                    }
                } else if (width < 0f) {
                    width = -width;
                } else {
                    left -= width;
                }
                RectangleF bar = new RectangleF(left, top, (float)width, barHeight);
                // The unclipped copy is kept for the label-side test further down, which needs the
                // bar's true middle.
                RectangleF unclipped = new RectangleF(bar.X, bar.Y, bar.Width, bar.Height);
                bool collapsedOutside = false;
                // Clips the bar to the plot's left edge. collapsedOutside is set when clipping
                // leaves exactly zero width for a bar whose left edge was at a negative x; it is
                // passed to HasCategoryText as its enabled flag.
                if (bar.X < plotArea.X) {
                    bar.Width -= plotArea.X - bar.X;
                    if (bar.Width == 0f && bar.X < 0f) {
                        collapsedOutside = true;
                    }
                    bar.X = (float)plotArea.X;
                }
                // The right edge is trimmed only when it overshoots the plot by more than one
                // pixel, so a bar can end on the border without being cut.
                if (bar.Right > plotArea.Right + 1) {
                    bar.Width -= bar.Right - plotArea.Right;
                }
                // A bar with no vertical overlap with the plot is skipped entirely, with no
                // drawing and no entry. A partial overlap is clipped at the top or the bottom.
                if (bar.Bottom >= plotArea.Y && bar.Y <= plotArea.Bottom) {
                    if (bar.Y < plotArea.Y) {
                        bar.Height -= plotArea.Y - bar.Y;
                        bar.Y = (float)plotArea.Y;
                    } else if (bar.Bottom > plotArea.Bottom) {
                        bar.Height -= bar.Bottom - plotArea.Bottom;
                    }
                    // A bar clipped to less than about a third of its height is dropped. Example:
                    // barHeight 28.6 gives a threshold of 9.2, so the clipped height plus one must
                    // reach 9.2, meaning at least 8.2 pixels must remain.
                    if (bar.Height + 1f >= (barHeight - 1f) / 3f) {
                        if (!isZero || point.GetFlipped()) {
                            // A zero-width bar is still painted when the point is flipped, for
                            // example so its divider line appears. HasCategoryText decides whether
                            // DrawBar may widen it to a sliver.
                            DrawBar(graphics, point, bar, zeroX, valueAxis, plotArea, HasCategoryText(categoryAxis.categoryLabels, pointIndex, collapsedOutside));
                        }
                        object[] entry = new object[4];
                        // labelRight picks the side of the bar end where the label goes. A bar
                        // whose unclipped middle lies left of zeroX and that has visible width is
                        // labelled on the left. Other nonzero values go right, and a zero value
                        // follows the value axis direction.
                        bool labelRight;
                        if (unclipped.X + width / 2f < zeroX && bar.Width > 0f) {
                            labelRight = false;
                        } else if (value != 0d) {
                            labelRight = true;
                        } else if (valueAxis.IsReversed()) {
                            labelRight = false;
                        } else {
                            labelRight = true;
                        }
                        // Entry layout read back by DrawBarLabels: 0 = series index, 1 = point
                        // index, 2 = clipped bar, 3 = labelRight.
                        entry[0] = seriesIndex;
                        entry[1] = pointIndex;
                        entry[2] = bar;
                        entry[3] = labelRight;
                        bool inRange = true;
                        // When the axis range lies entirely above or below zero, a value more than
                        // about 1e-6 beyond the near bound falls outside the visible range and
                        // gets no entry. The small tolerance keeps values equal to the bound
                        // within float rounding.
                        if (minValue > 0d && value + 9.999999974752427e-07 < minValue || maxValue < 0d && value - 9.999999974752427e-07 > maxValue) {
                            inRange = false;
                        }
                        if (inRange) {
                            // A zero-width bar whose left edge is negative is also left without an
                            // entry.
                            if (bar.Width != 0f || !(left < 0f)) {
                                result.Add(entry);
                            }
                        }
                    }
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Paints one 2D bar clipped to the plot area inflated by one pixel on every side, so that
    /// border strokes lying on the edge remain visible. The graphics state is saved before the clip
    /// is set and restored at the end, which keeps the clip from affecting later drawing.
    /// keepThinBar lets a zero-width bar be filled as a 0.11-pixel sliver.
    /// </summary>
    private static void DrawBar(RenderContext graphics, ChartElement3 point, RectangleF bar, float zeroX, ChartAxisScale valueAxis, Rectangle plotArea, bool keepThinBar) {
        Rectangle clip = new Rectangle(plotArea.X, plotArea.Y, plotArea.Width, plotArea.Height);
        clip.Inflate(1, 1);
        GraphicsState state = graphics.Save();
        graphics.SetClip(clip);
        // The bar rectangle is recorded on the point when it has a fill or a visible outline. In
        // this method GetLineFormat supplies the fill and GetFillFormat the outline.
        if (point.GetLineFormat().GetFillType() != 0 || point.GetFillFormat().IsVisible()) {
            point.SetBounds(new RectangleF(bar.X, bar.Y, bar.Width, bar.Height));
        }
        // ApplyDefaultBorder runs before the fill checks, so whatever defaults it sets are already
        // in place for both the fill and the outline.
        ChartGeometry.ApplyDefaultBorder(point);
        if (point.GetLineFormat().GetFillType() != 0) {
            // For a gradient fill with the gradient layout option, the gradient settings receive a
            // flag and then the point's value. This has to happen before Fill.
            if (point.GetLineFormat().HasGradient() && point.GetLineFormat().GetGradient().GetLayoutOption() == ChartLayoutOption.Gradient) {
                point.GetLineFormat().GetGradient().GetSettings().SetValue(true);
                point.GetLineFormat().GetGradient().GetSettings().SetValue(point.GetMargin());
            }
            RectangleF fillArea = new RectangleF(bar.X, bar.Y, bar.Width, bar.Height);
            // Uses the non-short-circuit & on two plain booleans. A zero-width bar allowed by
            // keepThinBar becomes 0.11 wide, so it passes the 0.1 threshold below; other bars of
            // 0.1 pixel or less are outlined but not filled.
            if (fillArea.Width == 0f & keepThinBar) {
                fillArea.Width = 0.11f;
            }
            if (fillArea.Width > 0.1f) {
                point.GetLineFormat().Fill(fillArea);
            }
        }
        // The outline is drawn after the fill so that it stays on top.
        point.GetFillFormat().Draw(bar);
        // A flipped point without a visible outline gets a vertical divider line instead.
        if (point.GetFlipped() && !point.GetFillFormat().IsVisible()) {
            DrawItemDivider(bar, point);
        }
        graphics.RestoreState(state);
    }
    /// <summary>
    /// Draws a vertical line at the bar's right edge from the owning series' shadow settings. A
    /// line appears only for an outer shadow with a non-empty tint; the tint is used as the colour
    /// and offsetY as the pen width. It draws through the element two owner links above the series,
    /// not through a graphics object from the caller.
    /// </summary>
    internal static void DrawItemDivider(RectangleF bar, DrawingObject item) {
        DataPoint series = item.GetParentSheet().GetSeries();
        ChartElement chartElement = series.owner.owner;
        ShadingOptions2 shading = series.shadow;
        if (shading == null) {
            return;
        }
        if (shading.kind == ShadowKind.Outer && !shading.tint.IsEmpty) {
            float offset = bar.Width;
            float lineWidth = (float)shading.offsetY;
            if (offset < 2f) {
                offset += 3f;
                if (lineWidth > 2f) {
                    lineWidth--;
                }
            }
            // Within this branch, a zero-width bar gets a half-pixel pen regardless of offsetY.
            if (bar.Width == 0f) {
                lineWidth = 0.5f;
            }
            LinePen pen = new LinePen(shading.tint, lineWidth);
            chartElement.Mode().DrawLine(pen, new PointF(bar.X + offset, bar.Y), new PointF(bar.X + offset, bar.Bottom));
        }
    }
    /// <summary>
    /// Returns true only when enabled is true, the label at index is non-null with non-empty text,
    /// and the list holds fewer than 9 labels. Callers that pass false get false, so their
    /// zero-width bars are never widened in DrawBar. index must lie within the list; null elements
    /// are accepted.
    /// </summary>
    private static bool HasCategoryText(ArrayList labels, int index, bool enabled) {
        bool result = false;
        string text = null;
        if (!enabled) {
            return false;
        }
        if (labels[index] != null) {
            text = labels[index].ToString();
        }
        if (!string.IsNullOrEmpty(text) && labels.Count < 9) {
            result = true;
        }
        return result;
    }
    /// <summary>
    /// Second pass over the entries returned by the 2D Collect methods. For each entry it attaches
    /// the point's data label, lets PlaceBarLabel position and draw it, then draws a leader line
    /// from the label to the middle of the bar's right end. An empty plot area draws nothing.
    /// </summary>
    internal static void DrawBarLabels(RenderContext graphics, ChartTitle chart, Rectangle plotArea, ArrayList entries, bool labelOption) {
        if (DrawingUtils.IsEmptyRectangle(plotArea)) {
            return;
        }
        FormatConditionList allSeries = chart.GetCanvas();
        for (int i = 0; i < entries.Count; i++) {
            object[] entry = (object[])entries[i];
            int seriesIndex = (int)entry[0];
            int pointIndex = (int)entry[1];
            ChartAxisScale categoryAxis;
            RectangleF bar = (RectangleF)entry[2];
            bool labelRight = (bool)entry[3];
            // The leader target is the clipped bar's right end whichever side the label is on.
            PointF leaderEnd = new PointF(bar.X + bar.Width, bar.Y + bar.Height / 2f);
            // The series is looked up again by its stored index, so the entries must come from
            // this same chart's series list.
            ChartSeriesNode series = allSeries.GetConditionAt(seriesIndex);
            if (series.GetAxisGroup() == AxisGroup.Primary) {
                categoryAxis = chart.GetPrimaryAxis();
            } else {
                categoryAxis = chart.GetSecondaryAxis();
            }
            // AttachDataLabels must run before PlaceBarLabel, which measures and positions the
            // label it prepares.
            DataLabelRenderer.AttachDataLabels(chart, seriesIndex, pointIndex, labelOption);
            PlaceBarLabel(graphics, categoryAxis, allSeries, seriesIndex, pointIndex, bar, labelRight, plotArea.Width);
            DataLabel3 label = series.GetSeriesCollection().GetPoint(pointIndex).GetLabel2();
            // A label with empty automatic text gets no leader line. The bounds used for the
            // connector are the ones PlaceBarLabel has just computed through UpdateBounds.
            bool hidden = label.GetTextFrame().IsTextEmpty() && label.GetTextFrame().IsAutoText();
            if (series.HasLeaderLines() && !hidden) {
                DataLabelRenderer.DrawConnector(graphics, series.GetLeaderLines(), label.GetTextFrame().bounds, leaderEnd, 4f, RectangleF.Empty, 6);
            }
        }
    }
    /// <summary>
    /// Places one bar's data label from its position setting and applies manual layout offsets. It
    /// then stores the requested bounds, the anchor and the alignment on the label's text frame,
    /// and draws the label unless its centre falls off the chart. maxWidth caps the measured width.
    /// </summary>
    private static void PlaceBarLabel(RenderContext graphics, ChartAxisScale axis, FormatConditionList allSeries, int seriesIndex, int pointIndex, RectangleF bar, bool labelRight, int maxWidth) {
        ChartSeriesNode series = allSeries.GetConditionAt(seriesIndex);
        ChartElement3 point = allSeries.GetConditionAt(seriesIndex).GetSeriesCollection().GetPoint(pointIndex);
        DataLabel3 label = point.GetLabel2();
        SizeF size = DataLabelRenderer.MeasureLabel(graphics, axis, allSeries, seriesIndex, pointIndex, maxWidth, 0);
        float x = 0f;
        // The label is centred vertically on the clipped bar.
        float y = bar.Y + (bar.Height - size.Height) / 2f;
        LabelPosition2 position = label.GetPosition();
        // Default resolves to the default position group for the series' chart type.
        if (position == LabelPosition2.Default) {
            position = DataLabelRenderer.GetPositionGroup(allSeries.GetConditionAt(seriesIndex).GetChartType());
        }
        // belowCrossing is set only for outside-end labels whose value does not exceed the
        // crossing axis's maximum; such labels skip the off-chart test at the end.
        bool belowCrossing = false;
        switch (position) {
        // Center: the label's middle sits on the bar's middle.
        case LabelPosition2.Center:
            x = bar.X + bar.Width / 2f - size.Width / 2f;
            break;
        // InsideBase: 5 pixels in from the left edge when the label goes right, otherwise flush
        // with the bar's right edge.
        case LabelPosition2.InsideBase:
            if (labelRight) {
                x = bar.X + 5;
            } else {
                x = bar.X + bar.Width - size.Width;
            }
            break;
        // InsideEnd: flush with the far end, one pixel in, when the label goes right. The label
        // sits 6 pixels in from the left edge when it goes left, or when a non-stacked series has
        // a zero-width bar.
        case LabelPosition2.InsideEnd:
            if (labelRight) {
                if (bar.Width == 0f && !series.IsStacked() && !series.IsPercentStacked()) {
                    x = bar.X + 6;
                } else {
                    x = bar.X + bar.Width - size.Width - 1;
                }
            } else {
                x = bar.X + 6;
            }
            // For non-stacked bars with width, the label is pulled back inside the bar. When it
            // goes right, x is raised to at least bar.X + LabelPadding. When it goes left, x is
            // lowered so the label's right edge plus the padding reaches no further than
            // bar.Right. Example: bar.X 100, width 20 and a label 30 wide give x = 89, which is
            // then raised to 100 + LabelPadding.
            if (bar.Width != 0f && !series.IsStacked() && !series.IsPercentStacked()) {
                if (labelRight) {
                    if (x - DataLabelRenderer.LabelPadding < bar.X) {
                        x += bar.X - (x - DataLabelRenderer.LabelPadding);
                    }
                } else if (x + DataLabelRenderer.LabelPadding + size.Width > bar.Right) {
                    x -= x + DataLabelRenderer.LabelPadding + size.Width - bar.Right;
                }
            }
            break;
        // Any other position puts the label 5 pixels beyond the far end of the bar: right of it
        // when labelRight, left of it otherwise.
        default:
            if (point.GetMargin() <= axis.GetCrossAxis().GetMaxValue()) {
                belowCrossing = true;
            }
            if (labelRight) {
                x = bar.X + bar.Width + 5;
            } else {
                x = bar.X - size.Width - 5;
            }
            break;
        }
        // A layout marked with version 2007 replaces or offsets the computed place. Absolute
        // coordinates replace x or y. A relative offset is added instead, with x mirrored for
        // labels that go left.
        if (label.GetLayout() != null && label.GetLayout().GetVersion() == 2007) {
            if (label.GetLayout().IsXAbsolute()) {
                x = label.GetTextFrame().GetOffsetX();
            } else {
                x += (labelRight ? 1 : -1) * label.GetTextFrame().GetOffsetX();
            }
            if (label.GetLayout().IsYAbsolute()) {
                y = label.GetTextFrame().GetOffsetY();
            } else {
                // The relative y offset is inverted when axisPosition is 2, or when it is 3 on a
                // reversed axis.
                int direction = 1;
                if (axis.axisPosition == 2) {
                    direction = -1;
                } else if (axis.axisPosition == 3 && axis.IsReversed()) {
                    direction = -1;
                }
                y += direction * label.GetTextFrame().GetOffsetY();
            }
        }
        // The anchor lies one label width in from the bar end on the label's side, at the bar's
        // vertical middle.
        float anchorX = labelRight ? bar.Right - size.Width : bar.X + size.Width;
        label.anchorPoint = new PointF(anchorX, bar.Y + bar.Height / 2f);
        // Position is rounded and size rounded up, so the frame is never smaller than the measured
        // text. UpdateBounds then derives bounds from requestedBounds, and every later test reads
        // those bounds.
        label.GetTextFrame().requestedBounds = new Rectangle(DrawingUtils.RoundToInt((double)x), DrawingUtils.RoundToInt((double)y), DrawingUtils.CeilingToInt((double)size.Width), DrawingUtils.CeilingToInt((double)size.Height));
        label.GetTextFrame().SetAlignedRight(labelRight);
        label.GetTextFrame().UpdateBounds();
        bool outside = false;
        Rectangle bounds = label.GetTextFrame().bounds;
        // The centre uses integer division of the bounds' size, so it can sit up to half a pixel
        // short of the true middle.
        PointF center = new PointF((float)(bounds.X + bounds.Width / 2), (float)(bounds.Y + bounds.Height / 2));
        // With a tolerance of -2 the right-hand test becomes center.X + 2 > width. The label is
        // not drawn when its centre lies outside the base object's width or height.
        int tolerance = -2;
        if (!belowCrossing) {
            if (center.X < 0f || center.X - tolerance > ((ChartElement)axis.GetBaseObject()).Width || center.Y < 0f || center.Y > ((ChartElement)axis.GetBaseObject()).Height) {
                outside = true;
            }
        }
        if (!outside) {
            DataLabelRenderer.DrawLabel(graphics, axis, allSeries, seriesIndex, pointIndex, bounds);
        }
    }
    /// <summary>
    /// Date-axis variant of CollectBarGeometry. Each category date is truncated to the start of its
    /// base-unit period, and the number of units from the axis minimum picks the slot, so dates
    /// with no data leave empty slots. Points are read by position up to the number of category
    /// dates, not the series' own point count.
    /// </summary>
    private static ArrayList CollectDateAxisBars(RenderContext graphics, ChartTitle chart, ChartSeriesNode series, Rectangle plotArea, float zeroX, double baseValue) {
        AxisGroup axisGroup = series.GetAxisGroup();
        ChartType2 kind = ChartType2.Bar;
        FormatConditionList allSeries = chart.GetCanvas();
        ChartAxisScale categoryAxis;
        ChartAxisScale valueAxis;
        int seriesCount;
        IndexList categoryIndices;
        if (axisGroup == AxisGroup.Primary) {
            categoryAxis = chart.GetPrimaryAxis();
            valueAxis = chart.GetTitleAxis();
            seriesCount = allSeries.CountByKind(AxisGroup.Primary, ChartType2.Bar);
            // Category dates come from the ordered item list for the primary group and from the
            // reverse item list for the secondary group.
            categoryIndices = AxisTickCalculator.CollectLabelIndices(chart.GetCanvas().GetOrderedItems(), chart.IsEnabledFlag());
        } else {
            categoryAxis = chart.GetSecondaryAxis();
            valueAxis = chart.GetValueAxis();
            seriesCount = allSeries.CountByKind(AxisGroup.Secondary, ChartType2.Bar);
            categoryIndices = AxisTickCalculator.CollectLabelIndices(chart.GetCanvas().GetReverseItems(), chart.IsEnabledFlag());
        }
        double maxValue = valueAxis.IsLogarithmic() ? valueAxis.ToScaleValue(valueAxis.GetMaxValue()) : valueAxis.GetMaxValue();
        double minValue = valueAxis.IsLogarithmic() ? valueAxis.ToScaleValue(valueAxis.GetMinValue()) : valueAxis.GetMinValue();
        double majorUnit = valueAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(valueAxis.GetMajorUnit()) : valueAxis.GetMajorUnit();
        baseValue = valueAxis.IsLogarithmic() ? valueAxis.ToScaleValue(baseValue) : baseValue;
        float overlap = series.GetBarGap() / 100f;
        float gapWidth = series.GetOpacity() / 100f;
        ArrayList result = new ArrayList();
        // pointCount bounds the loop, and ComputeValueRange receives it where the category variant
        // passes categoryCount.
        int pointCount = categoryIndices.GetCount();
        AxisScale baseUnit = categoryAxis.GetBaseUnit();
        int minDate = (int)categoryAxis.GetMinValue();
        int maxDate = (int)categoryAxis.GetMaxValue();
        int slotCount;
        // Slots count base units between the axis bounds, plus one more when points sit between
        // ticks. Example: if DateDifference returns 3 for the max and min dates, there are 4 slots
        // between ticks and 3 on ticks; a result of 0 on ticks is raised to 1.
        if (categoryAxis.IsBetweenCategories() || chart.IsLegendVisible()) {
            slotCount = AxisPainter.DateDifference(baseUnit, maxDate, minDate, chart.IsEnabledFlag()) + 1;
        } else {
            slotCount = AxisPainter.DateDifference(baseUnit, maxDate, minDate, chart.IsEnabledFlag());
            if (slotCount == 0) {
                slotCount = 1;
            }
        }
        double slotHeight = (double)plotArea.Height / (double)slotCount;
        for (int pointIndex = 0; pointIndex < pointCount; pointIndex++) {
            ChartElement3 point = series.GetSeriesCollection().GetPoint(pointIndex);
            float barHeight = (float)(slotHeight / (seriesCount - overlap * (seriesCount - 1) + gapWidth));
            float overlapHeight = barHeight * overlap;
            float gapHeight = barHeight * gapWidth;
            int date = categoryIndices[pointIndex];
            // Truncation makes every date within one period share the slot of that period's start.
            date = AxisPainter.TruncateToPeriodStart(baseUnit, date, chart.IsEnabledFlag());
            int slot = AxisPainter.DateDifference(baseUnit, date, minDate, chart.IsEnabledFlag());
            // Example: 4 slots of 75 pixels and a date three periods after the minimum give slot
            // 3, 225 pixels along the axis, less 37.5 when points sit on ticks.
            float slotOffset = (float)(slotHeight * slot);
            if (!categoryAxis.IsBetweenCategories() && !chart.IsLegendVisible()) {
                slotOffset -= (float)(slotHeight / 2d);
            }
            float top = 0f;
            // A reversed axis counts down from the top edge. A normal one is mirrored from the
            // bottom, and barHeight is subtracted because top is the bar's upper edge.
            if (categoryAxis.IsReversed()) {
                top = (float)(plotArea.Y + slotOffset + gapHeight / 2f);
            } else {
                top = plotArea.Y + plotArea.Height - barHeight - slotOffset - gapHeight / 2f;
            }
            // The position lookup runs inside the loop but does not change between points, so a -1
            // returns before the first bar is drawn.
            int seriesPosition = allSeries.IndexOfWithKind(series, axisGroup, kind);
            if (seriesPosition == -1) {
                return new ArrayList();
            }
            int seriesIndex = series.GetIndex();
            // The series offset is applied after mirroring: it moves up the screen on a normal
            // axis and down on a reversed one, keeping series order consistent with the category
            // variant.
            if (categoryAxis.IsReversed()) {
                top += seriesPosition * (barHeight - overlapHeight);
            } else {
                top -= seriesPosition * (barHeight - overlapHeight);
            }
            if (point != null && !point.GetLocked()) {
                double value = point.GetMargin();
                float width = (float)((baseValue - value) / (maxValue - minValue) * plotArea.Width);
                if (width < 0f && width > -1f) {
                    if (Math.Abs(width) < 0.1 && majorUnit / Math.Abs(value) > 1e+08) {
                        width = 0f;
                    } else {
                        width = -1f;
                    }
                }
                if (width > 0f && width < 1f) {
                    if (Math.Abs(width) < 0.1 && majorUnit / Math.Abs(value) > 1e+07) {
                        width = 0f;
                    } else {
                        width = 1f;
                    }
                }
                bool isZero = false;
                if (width == 0f) {
                    isZero = true;
                }
                float left = zeroX;
                DataLabel errorBars = series.GetFillFormat();
                PointF errorAnchor = new PointF(zeroX, top + barHeight / 2f);
                double minusValue = 0d;
                double plusValue = 0d;
                float minusLength = 0f;
                float plusLength = 0f;
                if (errorBars != null && errorBars.GetDisplayType() != Alignment.None && !point.GetEnabled()) {
                    // ComputeValueRange receives the number of category dates as its count.
                    ErrorBarDrawer.ComputeValueRange(valueAxis, errorBars, value, pointIndex, series.GetSeriesCollection(), pointCount, ref minusValue, ref plusValue);
                    if (!valueAxis.IsLogarithmic()) {
                        minusLength = (float)minusValue / (float)(maxValue - minValue) * plotArea.Width;
                        plusLength = (float)plusValue / (float)(maxValue - minValue) * plotArea.Width;
                    } else {
                        float valueLength = (float)value / (float)(maxValue - minValue) * plotArea.Width;
                        minusLength = valueLength - (float)minusValue / (float)(maxValue - minValue) * plotArea.Width;
                        plusLength = (float)plusValue / (float)(maxValue - minValue) * plotArea.Width - valueLength;
                    }
                    if (!valueAxis.IsReversed()) {
                        errorAnchor.X -= width;
                    } else {
                        errorAnchor.X += width;
                    }
                }
                if (errorBars != null) {
                    errorBars.SetAnchor(errorAnchor, minusLength, plusLength);
                }
                // Same conversion of signed length to left edge and positive width as in the
                // category variant, written with the reversed case last.
                if (!valueAxis.IsReversed()) {
                    if (width < 0f) {
                        width = -width;
                    } else {
                        left -= width;
                    }
                } else if (width < 0f) {
                    width = -width;
                    left -= width;
                }
                RectangleF bar = new RectangleF(left, top, width, barHeight);
                // Clipping order differs from the category variant. The bar is first trimmed
                // vertically, with a bottom overshoot of more than one pixel cut, and then skipped
                // entirely when it lies wholly left or right of the plot.
                if (bar.Y < plotArea.Y) {
                    bar.Height -= plotArea.Y - bar.Y;
                    bar.Y = (float)plotArea.Y;
                }
                if (bar.Bottom > plotArea.Bottom + 1) {
                    bar.Height -= bar.Bottom - plotArea.Bottom;
                }
                if (bar.Right >= plotArea.X && bar.Left <= plotArea.Right) {
                    if (bar.X < plotArea.X) {
                        bar.Width -= plotArea.X - bar.X;
                        bar.X = (float)plotArea.X;
                    } else if (bar.Right > plotArea.Right) {
                        bar.Width -= bar.Right - plotArea.Right;
                    }
                    // Uses the same one-third-height rule for bars clipped at the top or bottom.
                    if (bar.Height + 1f >= (barHeight - 1f) / 3f) {
                        // Zero-width bars are not drawn here even for flipped points, and
                        // HasCategoryText is passed false.
                        if (!isZero) {
                            DrawBar(graphics, point, bar, zeroX, valueAxis, plotArea, HasCategoryText(categoryAxis.categoryLabels, pointIndex, false));
                        }
                        object[] entry = new object[4];
                        bool labelRight;
                        // The label side is decided from the clipped left edge rather than from
                        // the unclipped middle.
                        if (bar.X < zeroX) {
                            labelRight = false;
                        } else if (value != 0d) {
                            labelRight = true;
                        } else if (valueAxis.IsReversed()) {
                            labelRight = false;
                        } else {
                            labelRight = true;
                        }
                        entry[0] = seriesIndex;
                        entry[1] = pointIndex;
                        entry[2] = bar;
                        entry[3] = labelRight;
                        bool inRange = true;
                        // The range test here has no tolerance, so a value a hair below a positive
                        // minimum already loses its entry.
                        if (minValue > 0d && value < minValue || maxValue < 0d && value > maxValue) {
                            inRange = false;
                        }
                        if (inRange) {
                            result.Add(entry);
                        }
                    }
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Lays out and draws one stacked bar series on a category axis. Each bar starts where the
    /// earlier series of the same stack ended on the same side of zero: positive values stack away
    /// from zero on one side and negative values on the other. Returns the same 4-element label
    /// entries as CollectBarGeometry, and draws series lines between bars of consecutive categories
    /// when the series has them.
    /// </summary>
    internal static ArrayList CollectClusteredBars(RenderContext graphics, ChartTitle chart, ChartSeriesNode series, Rectangle plotArea, int categoryCount) {
        AxisGroup axisGroup = series.GetAxisGroup();
        ChartType2 kind = ChartType2.BarStacked;
        FormatConditionList allSeries = chart.GetCanvas();
        ChartAxisScale categoryAxis;
        ChartAxisScale valueAxis;
        int seriesCount;
        if (axisGroup == AxisGroup.Primary) {
            categoryAxis = chart.GetPrimaryAxis();
            valueAxis = chart.GetTitleAxis();
            seriesCount = allSeries.CountByKind(AxisGroup.Primary, kind);
        } else {
            categoryAxis = chart.GetSecondaryAxis();
            valueAxis = chart.GetValueAxis();
            seriesCount = allSeries.CountByKind(AxisGroup.Secondary, kind);
        }
        // zeroX is the pixel column of value 0. Example: axis -50..150 on a 400-pixel plot gives
        // 150/200*400 = 300 pixels in from the right edge, 100 from the left. On a reversed axis
        // it is 300 in from the left instead.
        float zeroX = 0f;
        if (valueAxis.IsReversed()) {
            zeroX = plotArea.X + (float)valueAxis.GetMaxValue() / (float)(valueAxis.GetMaxValue() - valueAxis.GetMinValue()) * plotArea.Width;
        } else {
            zeroX = plotArea.Right - (float)valueAxis.GetMaxValue() / (float)(valueAxis.GetMaxValue() - valueAxis.GetMinValue()) * plotArea.Width;
        }
        // Date axes continue in the date variant with the zeroX computed here.
        if (categoryAxis.GetAxisKind() == AxisKind.Date) {
            return CollectDateAxisStackedBars(graphics, chart, series, plotArea, zeroX);
        }
        valueAxis.GetMinValue();
        valueAxis.GetMaxValue();
        float overlap = series.GetBarGap() / 100f;
        float gapWidth = series.GetOpacity() / 100f;
        ArrayList result = new ArrayList();
        int slotCount;
        if (categoryAxis.IsBetweenCategories() || chart.IsLegendVisible()) {
            slotCount = categoryCount;
        } else {
            slotCount = categoryCount - 1;
            if (slotCount == 0) {
                slotCount = 1;
            }
        }
        double slotHeight = (double)plotArea.Height / (double)slotCount;
        // stackSeries lists this group's stacked series in stack order. seriesPosition indexes
        // into it, so the entries before it are the series stacked beneath this one.
        IList stackSeries = allSeries.SelectByKind(axisGroup, kind);
        int seriesPosition = allSeries.IndexOfWithKind(series, axisGroup, kind);
        if (seriesPosition == -1) {
            return new ArrayList();
        }
        int seriesIndex = series.GetIndex();
        DataPointCollection points = series.GetSeriesCollection();
        // previousBar holds the last drawn bar and its label side, carried from one category to
        // the next for series lines.
        ArrayList previousBar = new ArrayList();
        for (int pointIndex = 0; pointIndex < points.Count; pointIndex++) {
            ChartElement3 point = points.GetPoint(pointIndex);
            float barHeight = (float)slotHeight / (seriesCount - overlap * (seriesCount - 1) + gapWidth);
            float overlapHeight = barHeight * overlap;
            float gapHeight = barHeight * gapWidth;
            float seriesOffset = seriesPosition * (barHeight - overlapHeight);
            float top = (float)slotHeight * pointIndex + gapHeight / 2f + seriesOffset;
            if (!categoryAxis.IsBetweenCategories() && !chart.IsLegendVisible()) {
                top -= (float)(slotHeight / 2d);
            }
            if (!categoryAxis.IsReversed()) {
                top = plotArea.Y + plotArea.Height - top - barHeight;
            } else {
                top = plotArea.Y + top;
            }
            ArrayList currentBar = new ArrayList();
            if (point != null) {
                double value = point.GetMargin();
                // stackedValue is this bar's far end. A positive value adds the positive values of
                // earlier series at the same point; a zero or negative value adds the earlier zero
                // or negative ones. Example: earlier values 30 and -10 with this value 20 give 50.
                double stackedValue = value;
                if (value >= 0d) {
                    for (int k = 0; k < seriesPosition; k++) {
                        ChartElement3 below = ((ChartSeriesNode)stackSeries[k]).GetSeriesCollection().GetPoint(pointIndex);
                        if (below != null) {
                            double belowValue = below.GetMargin();
                            if (belowValue > 0d) {
                                stackedValue += belowValue;
                            }
                        }
                    }
                } else {
                    for (int k = 0; k < seriesPosition; k++) {
                        ChartElement3 below = ((ChartSeriesNode)stackSeries[k]).GetSeriesCollection().GetPoint(pointIndex);
                        if (below != null) {
                            double belowValue = below.GetMargin();
                            if (belowValue <= 0d) {
                                stackedValue += belowValue;
                            }
                        }
                    }
                }
                // Widths come from absolute values over the axis's min/max range. Example: axis
                // 0..100, a 200-pixel plot, value 20 and stackedValue 50 give barWidth 40 and
                // stackedWidth 100.
                float barWidth = (float)(Math.Abs(value) / (valueAxis.GetMaxValue() - valueAxis.GetMinValue()) * plotArea.Width);
                float stackedWidth = (float)(Math.Abs(stackedValue) / (valueAxis.GetMaxValue() - valueAxis.GetMinValue()) * plotArea.Width);
                bool isZero = false;
                if (barWidth == 0f) {
                    isZero = true;
                }
                DataLabel errorBars = series.GetFillFormat();
                PointF errorAnchor = new PointF(zeroX, top + barHeight / 2f);
                double minusValue = 0d;
                double plusValue = 0d;
                float minusLength = 0f;
                float plusLength = 0f;
                // Error bars are anchored at the stack's far end, stackedWidth away from zeroX
                // toward the value's side. A value of exactly 0 counts as the negative side, and a
                // reversed axis mirrors the direction.
                if (errorBars != null && errorBars.GetDisplayType() != Alignment.None && !point.GetEnabled()) {
                    ErrorBarDrawer.ComputeValueRange(valueAxis, errorBars, value, pointIndex, series.GetSeriesCollection(), series.GetSeriesCollection().Count, ref minusValue, ref plusValue);
                    minusLength = (float)minusValue / (float)(valueAxis.GetMaxValue() - valueAxis.GetMinValue()) * plotArea.Width;
                    plusLength = (float)plusValue / (float)(valueAxis.GetMaxValue() - valueAxis.GetMinValue()) * plotArea.Width;
                    if (!valueAxis.IsReversed()) {
                        if (value <= 0d) {
                            errorAnchor.X -= stackedWidth;
                        } else {
                            errorAnchor.X += stackedWidth;
                        }
                    } else if (value <= 0d) {
                        errorAnchor.X += stackedWidth;
                    } else {
                        errorAnchor.X -= stackedWidth;
                    }
                }
                if (errorBars != null) {
                    errorBars.SetAnchor(errorAnchor, minusLength, plusLength);
                }
                // The bar is the final barWidth of the stack. In the example it runs from zeroX +
                // 60 to zeroX + 100. A negative value starts at the stack's far end and runs back
                // toward zero. A reversed axis mirrors both cases.
                float left;
                if (!valueAxis.IsReversed()) {
                    if (value >= 0d) {
                        left = zeroX + stackedWidth - barWidth;
                    } else {
                        left = zeroX - stackedWidth;
                    }
                } else if (value >= 0d) {
                    left = zeroX - stackedWidth;
                } else {
                    left = zeroX + stackedWidth - barWidth;
                }
                RectangleF bar = new RectangleF(left, top, barWidth, barHeight);
                RectangleF unclipped = new RectangleF(bar.X, bar.Y, bar.Width, bar.Height);
                // Clips the bar to the plot as CollectBarGeometry does, but without the
                // collapsedOutside bookkeeping.
                if (bar.X < plotArea.X) {
                    bar.Width -= plotArea.X - bar.X;
                    bar.X = (float)plotArea.X;
                }
                if (bar.Right > plotArea.Right + 1) {
                    bar.Width -= bar.Right - plotArea.Right;
                }
                if (bar.Bottom >= plotArea.Y && bar.Y <= plotArea.Bottom) {
                    if (bar.Y < plotArea.Y) {
                        bar.Height -= plotArea.Y - bar.Y;
                        bar.Y = (float)plotArea.Y;
                    } else if (bar.Bottom > plotArea.Bottom) {
                        bar.Height -= bar.Bottom - plotArea.Bottom;
                    }
                    if (bar.Height + 1f >= (barHeight - 1f) / 3f) {
                        // A zero bar is not drawn but still gets label and series-line
                        // bookkeeping.
                        if (!isZero) {
                            DrawBar(graphics, point, bar, zeroX, valueAxis, plotArea, HasCategoryText(categoryAxis.categoryLabels, pointIndex, false));
                        }
                        object[] entry = new object[4];
                        bool labelRight;
                        // The label side uses the clipped bar's middle.
                        if (bar.X + bar.Width / 2f < zeroX) {
                            labelRight = false;
                        } else if (value != 0d) {
                            labelRight = true;
                        } else if (valueAxis.IsReversed()) {
                            labelRight = false;
                        } else {
                            labelRight = true;
                        }
                        entry[0] = seriesIndex;
                        entry[1] = pointIndex;
                        entry[2] = bar;
                        entry[3] = labelRight;
                        // Locked points are still drawn but get no label entry. IsLabelVisible
                        // tests the unclipped bar and drops labels of bars lying wholly left of
                        // the plot.
                        if (!point.GetLocked() && IsLabelVisible(unclipped, plotArea, point.GetLabel2(), isZero)) {
                            result.Add(entry);
                        }
                        // Only bars that passed the clipping tests are recorded for series lines.
                        // A null or clipped point leaves currentBar empty, so the line jumps to
                        // the next drawn bar.
                        if (series.HasSeriesLines()) {
                            currentBar.Add(bar);
                            currentBar.Add(labelRight);
                        }
                    }
                }
            }
            // Called once per category even when currentBar is empty, so that previousBar keeps
            // pointing at the last drawn bar.
            DrawSeriesConnector(graphics, series, ref previousBar, currentBar);
        }
        return result;
    }
    /// <summary>
    /// Decides whether a stacked bar keeps its label entry, judged on the unclipped rectangle. It
    /// returns true when the text frame's state flag is active, when the position is InsideBase,
    /// when the bar reaches past the plot's left edge, or when it is a zero bar sitting exactly on
    /// that edge. Otherwise the bar ends at or left of the plot's left edge and loses its label.
    /// </summary>
    private static bool IsLabelVisible(RectangleF bar, Rectangle plotArea, DataLabel3 label, bool isZero) {
        if (label.GetTextFrame().GetStateFlags().IsActiveFlag()) {
            return true;
        }
        if (label.GetPosition() == LabelPosition2.InsideBase) {
            return true;
        }
        if (bar.Right > plotArea.Left) {
            return true;
        }
        if (bar.X == plotArea.Left & isZero) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Draws one series line between the previous and current bar of a stacked series, then makes
    /// the current bar the previous one. Each list is either empty or holds the bar rectangle
    /// followed by its labelRight flag. The line joins the facing long edges, at the right end of a
    /// bar whose label goes right and at the left end otherwise.
    /// </summary>
    private static void DrawSeriesConnector(RenderContext graphics, ChartSeriesNode series, ref ArrayList previousBar, ArrayList currentBar) {
        if (previousBar.Count > 0 && currentBar.Count > 0 && series.HasSeriesLines()) {
            RectangleF previous = (RectangleF)previousBar[0];
            bool previousRight = (bool)previousBar[1];
            RectangleF current = (RectangleF)currentBar[0];
            bool currentRight = (bool)currentBar[1];
            PointF start, end;
            // If the previous bar is higher on screen, the line runs from its bottom edge to the
            // current bar's top edge; otherwise it runs from its top edge to the current bar's
            // bottom edge.
            if (previous.Y < current.Y) {
                if (previousRight) {
                    start = new PointF(previous.Right, previous.Bottom);
                } else {
                    start = new PointF(previous.Left, previous.Bottom);
                }
                if (currentRight) {
                    end = new PointF(current.Right, current.Top);
                } else {
                    end = new PointF(current.Left, current.Top);
                }
            } else {
                if (previousRight) {
                    start = new PointF(previous.Right, previous.Top);
                } else {
                    start = new PointF(previous.Left, previous.Top);
                }
                if (currentRight) {
                    end = new PointF(current.Right, current.Bottom);
                } else {
                    end = new PointF(current.Left, current.Bottom);
                }
            }
            series.GetSeriesLines().Draw(start, end);
        }
        // previousBar is passed by ref so the replacement reaches the caller's loop. An empty
        // current list keeps the old bar, so gaps are bridged.
        if (currentBar.Count > 0) {
            previousBar = currentBar;
        }
    }
    /// <summary>
    /// Date-axis variant of CollectClusteredBars. It keeps the same stacking, label filtering and
    /// series lines, while slots come from truncated category dates as in CollectDateAxisBars,
    /// vertical clipping runs before the horizontal checks, and the loop runs over the category
    /// dates.
    /// </summary>
    private static ArrayList CollectDateAxisStackedBars(RenderContext graphics, ChartTitle chart, ChartSeriesNode series, Rectangle plotArea, float zeroX) {
        AxisGroup axisGroup = series.GetAxisGroup();
        ChartType2 kind = ChartType2.BarStacked;
        FormatConditionList allSeries = chart.GetCanvas();
        ChartAxisScale categoryAxis;
        ChartAxisScale valueAxis;
        int seriesCount;
        IndexList categoryIndices;
        if (axisGroup == AxisGroup.Primary) {
            categoryAxis = chart.GetPrimaryAxis();
            valueAxis = chart.GetTitleAxis();
            seriesCount = allSeries.CountByKind(AxisGroup.Primary, kind);
            categoryIndices = AxisTickCalculator.CollectLabelIndices(chart.GetCanvas().GetOrderedItems(), chart.IsEnabledFlag());
        } else {
            categoryAxis = chart.GetSecondaryAxis();
            valueAxis = chart.GetValueAxis();
            seriesCount = allSeries.CountByKind(AxisGroup.Secondary, kind);
            categoryIndices = AxisTickCalculator.CollectLabelIndices(chart.GetCanvas().GetReverseItems(), chart.IsEnabledFlag());
        }
        valueAxis.GetMinValue();
        valueAxis.GetMaxValue();
        float overlap = series.GetBarGap() / 100f;
        float gapWidth = series.GetOpacity() / 100f;
        ArrayList result = new ArrayList();
        int pointCount = categoryIndices.GetCount();
        AxisScale baseUnit = categoryAxis.GetBaseUnit();
        int minDate = (int)categoryAxis.GetMinValue();
        int maxDate = (int)categoryAxis.GetMaxValue();
        int slotCount;
        if (categoryAxis.IsBetweenCategories() || chart.IsLegendVisible()) {
            slotCount = AxisPainter.DateDifference(baseUnit, maxDate, minDate, chart.IsEnabledFlag()) + 1;
        } else {
            slotCount = AxisPainter.DateDifference(baseUnit, maxDate, minDate, chart.IsEnabledFlag());
            if (slotCount == 0) {
                slotCount = 1;
            }
        }
        double slotHeight = (double)plotArea.Height / (double)slotCount;
        ArrayList previousBar = new ArrayList();
        for (int pointIndex = 0; pointIndex < pointCount; pointIndex++) {
            ChartElement3 point = series.GetSeriesCollection().GetPoint(pointIndex);
            float barHeight = (float)(slotHeight / (seriesCount - overlap * (seriesCount - 1) + gapWidth));
            float overlapHeight = barHeight * overlap;
            float gapHeight = barHeight * gapWidth;
            int date = categoryIndices[pointIndex];
            date = AxisPainter.TruncateToPeriodStart(baseUnit, date, chart.IsEnabledFlag());
            int slot = AxisPainter.DateDifference(baseUnit, date, minDate, chart.IsEnabledFlag());
            float slotOffset = (float)(slotHeight * slot);
            if (!categoryAxis.IsBetweenCategories() && !chart.IsLegendVisible()) {
                slotOffset -= (float)(slotHeight / 2d);
            }
            float top = 0f;
            if (categoryAxis.IsReversed()) {
                top = (float)(plotArea.Y + slotOffset + gapHeight / 2f);
            } else {
                top = plotArea.Y + plotArea.Height - barHeight - slotOffset - gapHeight / 2f;
            }
            // The stack members and this series' position are fetched for each point; they do not
            // change between points, and a -1 returns before the first bar is drawn.
            IList stackSeries = allSeries.SelectByKind(axisGroup, kind);
            int seriesPosition = allSeries.IndexOfWithKind(series, axisGroup, kind);
            if (seriesPosition == -1) {
                return new ArrayList();
            }
            int seriesIndex = series.GetIndex();
            if (categoryAxis.IsReversed()) {
                top += seriesPosition * (barHeight - overlapHeight);
            } else {
                top -= seriesPosition * (barHeight - overlapHeight);
            }
            ArrayList currentBar = new ArrayList();
            if (point != null) {
                double value = point.GetMargin();
                double stackedValue = value;
                if (value >= 0d) {
                    for (int k = 0; k < seriesPosition; k++) {
                        ChartElement3 below = ((ChartSeriesNode)stackSeries[k]).GetSeriesCollection().GetPoint(pointIndex);
                        if (below != null) {
                            double belowValue = below.GetMargin();
                            if (belowValue > 0d) {
                                stackedValue += belowValue;
                            }
                        }
                    }
                } else {
                    for (int k = 0; k < seriesPosition; k++) {
                        ChartElement3 below = ((ChartSeriesNode)stackSeries[k]).GetSeriesCollection().GetPoint(pointIndex);
                        if (below != null) {
                            double belowValue = below.GetMargin();
                            if (belowValue <= 0d) {
                                stackedValue += belowValue;
                            }
                        }
                    }
                }
                float barWidth = (float)(Math.Abs(value) / (valueAxis.GetMaxValue() - valueAxis.GetMinValue()) * plotArea.Width);
                float stackedWidth = (float)(Math.Abs(stackedValue) / (valueAxis.GetMaxValue() - valueAxis.GetMinValue()) * plotArea.Width);
                bool isZero = false;
                if (barWidth == 0f) {
                    isZero = true;
                }
                DataLabel errorBars = series.GetFillFormat();
                PointF errorAnchor = new PointF(zeroX, top + barHeight / 2f);
                double minusValue = 0d;
                double plusValue = 0d;
                float minusLength = 0f;
                float plusLength = 0f;
                if (errorBars != null && errorBars.GetDisplayType() != Alignment.None && !point.GetEnabled()) {
                    // ComputeValueRange receives the number of category dates as its count.
                    ErrorBarDrawer.ComputeValueRange(valueAxis, errorBars, value, pointIndex, series.GetSeriesCollection(), pointCount, ref minusValue, ref plusValue);
                    minusLength = (float)minusValue / (float)(valueAxis.GetMaxValue() - valueAxis.GetMinValue()) * plotArea.Width;
                    plusLength = (float)plusValue / (float)(valueAxis.GetMaxValue() - valueAxis.GetMinValue()) * plotArea.Width;
                    if (!valueAxis.IsReversed()) {
                        if (value <= 0d) {
                            errorAnchor.X -= stackedWidth;
                        } else {
                            errorAnchor.X += stackedWidth;
                        }
                    } else if (value <= 0d) {
                        errorAnchor.X += stackedWidth;
                    } else {
                        errorAnchor.X -= stackedWidth;
                    }
                }
                if (errorBars != null) {
                    errorBars.SetAnchor(errorAnchor, minusLength, plusLength);
                }
                float left;
                if (!valueAxis.IsReversed()) {
                    if (value >= 0d) {
                        left = zeroX + stackedWidth - barWidth;
                    } else {
                        left = zeroX - stackedWidth;
                    }
                } else if (value >= 0d) {
                    left = zeroX - stackedWidth;
                } else {
                    left = zeroX + stackedWidth - barWidth;
                }
                RectangleF bar = new RectangleF(left, top, barWidth, barHeight);
                RectangleF unclipped = new RectangleF(bar.X, bar.Y, bar.Width, bar.Height);
                if (bar.Y < plotArea.Y) {
                    bar.Height -= plotArea.Y - bar.Y;
                    bar.Y = (float)plotArea.Y;
                }
                if (bar.Bottom > plotArea.Bottom + 1) {
                    bar.Height -= bar.Bottom - plotArea.Bottom;
                }
                if (bar.Right >= plotArea.X && bar.Left <= plotArea.Right) {
                    if (bar.X < plotArea.X) {
                        bar.Width -= plotArea.X - bar.X;
                        bar.X = (float)plotArea.X;
                    } else if (bar.Right > plotArea.Right) {
                        bar.Width -= bar.Right - plotArea.Right;
                    }
                    if (bar.Height + 1f >= (barHeight - 1f) / 3f) {
                        if (!isZero) {
                            DrawBar(graphics, point, bar, zeroX, valueAxis, plotArea, HasCategoryText(categoryAxis.categoryLabels, pointIndex, false));
                        }
                        object[] entry = new object[4];
                        bool labelRight;
                        if (bar.X + bar.Width / 2f < zeroX) {
                            labelRight = false;
                        } else if (value != 0d) {
                            labelRight = true;
                        } else if (valueAxis.IsReversed()) {
                            labelRight = false;
                        } else {
                            labelRight = true;
                        }
                        entry[0] = seriesIndex;
                        entry[1] = pointIndex;
                        entry[2] = bar;
                        entry[3] = labelRight;
                        if (!point.GetLocked() && IsLabelVisible(unclipped, plotArea, point.GetLabel2(), isZero)) {
                            result.Add(entry);
                        }
                        if (series.HasSeriesLines()) {
                            currentBar.Add(bar);
                            currentBar.Add(labelRight);
                        }
                    }
                }
            }
            DrawSeriesConnector(graphics, series, ref previousBar, currentBar);
        }
        return result;
    }
    /// <summary>
    /// Lays out and draws one 100% stacked bar series on a category axis. It stacks like
    /// CollectClusteredBars but divides each value by the sum of absolute values of all stack
    /// members at that point, so a complete stack spans one unit of the value axis. Returns
    /// 4-element label entries and draws series lines.
    /// </summary>
    internal static ArrayList CollectPercentBars(RenderContext graphics, ChartTitle chart, ChartSeriesNode series, Rectangle plotArea, int categoryCount) {
        AxisGroup axisGroup = series.GetAxisGroup();
        ChartType2 kind = ChartType2.Bar100PercentStacked;
        FormatConditionList allSeries = chart.GetCanvas();
        ChartAxisScale categoryAxis;
        ChartAxisScale valueAxis;
        int seriesCount;
        if (axisGroup == AxisGroup.Primary) {
            categoryAxis = chart.GetPrimaryAxis();
            valueAxis = chart.GetTitleAxis();
            seriesCount = allSeries.CountByKind(AxisGroup.Primary, kind);
        } else {
            categoryAxis = chart.GetSecondaryAxis();
            valueAxis = chart.GetValueAxis();
            seriesCount = allSeries.CountByKind(AxisGroup.Secondary, kind);
        }
        float zeroX = 0f;
        if (valueAxis.IsReversed()) {
            zeroX = plotArea.X + (float)valueAxis.GetMaxValue() / (float)(valueAxis.GetMaxValue() - valueAxis.GetMinValue()) * plotArea.Width;
        } else {
            zeroX = plotArea.Right - (float)valueAxis.GetMaxValue() / (float)(valueAxis.GetMaxValue() - valueAxis.GetMinValue()) * plotArea.Width;
        }
        if (categoryAxis.GetAxisKind() == AxisKind.Date) {
            return CollectDateAxisPercentBars(graphics, chart, series, plotArea, zeroX);
        }
        valueAxis.GetMinValue();
        valueAxis.GetMaxValue();
        float overlap = series.GetBarGap() / 100f;
        float gapWidth = series.GetOpacity() / 100f;
        ArrayList result = new ArrayList();
        int slotCount;
        if (categoryAxis.IsBetweenCategories() || chart.IsLegendVisible()) {
            slotCount = categoryCount;
        } else {
            slotCount = categoryCount - 1;
            if (slotCount == 0) {
                slotCount = 1;
            }
        }
        double slotHeight = (double)plotArea.Height / (double)slotCount;
        IList stackSeries = allSeries.SelectByKind(axisGroup, kind);
        int seriesPosition = allSeries.IndexOfWithKind(series, axisGroup, kind);
        if (seriesPosition == -1) {
            return new ArrayList();
        }
        int seriesIndex = series.GetIndex();
        DataPointCollection points = series.GetSeriesCollection();
        ArrayList previousBar = new ArrayList();
        for (int pointIndex = 0; pointIndex < points.Count; pointIndex++) {
            ChartElement3 point = points.GetPoint(pointIndex);
            float barHeight = (float)slotHeight / (seriesCount - overlap * (seriesCount - 1) + gapWidth);
            float overlapHeight = barHeight * overlap;
            float gapHeight = barHeight * gapWidth;
            float seriesOffset = seriesPosition * (barHeight - overlapHeight);
            float top = (float)slotHeight * pointIndex + gapHeight / 2f + seriesOffset;
            if (!categoryAxis.IsBetweenCategories() && !chart.IsLegendVisible()) {
                top -= (float)(slotHeight / 2d);
            }
            if (!categoryAxis.IsReversed()) {
                top = plotArea.Y + plotArea.Height - top - barHeight;
            } else {
                top = plotArea.Y + top;
            }
            ArrayList currentBar = new ArrayList();
            if (point != null) {
                double value = point.GetMargin();
                double stackedValue = value;
                double total = 0d;
                if (value >= 0d) {
                    for (int k = 0; k < seriesPosition; k++) {
                        ChartElement3 below = ((ChartSeriesNode)stackSeries[k]).GetSeriesCollection().GetPoint(pointIndex);
                        if (below != null) {
                            double belowValue = below.GetMargin();
                            if (belowValue > 0d) {
                                stackedValue += belowValue;
                            }
                        }
                    }
                } else {
                    for (int k = 0; k < seriesPosition; k++) {
                        ChartElement3 below = ((ChartSeriesNode)stackSeries[k]).GetSeriesCollection().GetPoint(pointIndex);
                        if (below != null) {
                            double belowValue = below.GetMargin();
                            if (belowValue <= 0d) {
                                stackedValue += belowValue;
                            }
                        }
                    }
                }
                // total sums absolute values across the whole stack, including series stacked
                // after this one. Example: members 30, -10 and 20 give 60.
                for (int k = 0; k < stackSeries.Count; k++) {
                    ChartElement3 member = ((ChartSeriesNode)stackSeries[k]).GetSeriesCollection().GetPoint(pointIndex);
                    if (member != null) {
                        double memberValue = member.GetMargin();
                        total += Math.Abs(memberValue);
                    }
                }
                // A point where every member is zero or missing is skipped. The continue also
                // skips DrawSeriesConnector, so previousBar stays on the last drawn bar.
                if (total == 0d) {
                    continue;
                }
                // Example: members 30 and 10 with this series second, axis 0..1 and a 400-pixel
                // plot give barWidth 10/40*400 = 100 and stackedWidth 40/40*400 = 400, so the bar
                // covers zeroX + 300 to zeroX + 400.
                float barWidth = (float)(Math.Abs(value) / total / (valueAxis.GetMaxValue() - valueAxis.GetMinValue()) * plotArea.Width);
                float stackedWidth = (float)(Math.Abs(stackedValue) / total / (valueAxis.GetMaxValue() - valueAxis.GetMinValue()) * plotArea.Width);
                bool isZero = false;
                if (barWidth == 0f) {
                    isZero = true;
                }
                DataLabel errorBars = series.GetFillFormat();
                PointF errorAnchor = new PointF(zeroX, top + barHeight / 2f);
                double minusValue = 0d;
                double plusValue = 0d;
                float minusLength = 0f;
                float plusLength = 0f;
                if (errorBars != null && errorBars.GetDisplayType() != Alignment.None && !point.GetEnabled()) {
                    ErrorBarDrawer.ComputeValueRange(valueAxis, errorBars, value, pointIndex, series.GetSeriesCollection(), categoryCount, ref minusValue, ref plusValue);
                    // The error amounts are divided by the same total so they share the bar's
                    // fractional scale.
                    plusValue /= total;
                    minusValue /= total;
                    minusLength = (float)minusValue / (float)(valueAxis.GetMaxValue() - valueAxis.GetMinValue()) * plotArea.Width;
                    plusLength = (float)plusValue / (float)(valueAxis.GetMaxValue() - valueAxis.GetMinValue()) * plotArea.Width;
                    if (!valueAxis.IsReversed()) {
                        if (value <= 0d) {
                            errorAnchor.X -= stackedWidth;
                        } else {
                            errorAnchor.X += stackedWidth;
                        }
                    } else if (value <= 0d) {
                        errorAnchor.X += stackedWidth;
                    } else {
                        errorAnchor.X -= stackedWidth;
                    }
                }
                if (errorBars != null) {
                    errorBars.SetAnchor(errorAnchor, minusLength, plusLength);
                }
                float left;
                if (!valueAxis.IsReversed()) {
                    if (value >= 0d) {
                        left = zeroX + stackedWidth - barWidth;
                    } else {
                        left = zeroX - stackedWidth;
                    }
                } else if (value >= 0d) {
                    left = zeroX - stackedWidth;
                } else {
                    left = zeroX + stackedWidth - barWidth;
                }
                RectangleF bar = new RectangleF(left, top, barWidth, barHeight);
                RectangleF unclipped = new RectangleF(bar.X, bar.Y, bar.Width, bar.Height);
                if (bar.X < plotArea.X) {
                    bar.Width -= plotArea.X - bar.X;
                    bar.X = (float)plotArea.X;
                }
                if (bar.Right > plotArea.Right + 1) {
                    bar.Width -= bar.Right - plotArea.Right;
                }
                if (bar.Bottom >= plotArea.Y && bar.Y <= plotArea.Bottom) {
                    if (bar.Y < plotArea.Y) {
                        bar.Height -= plotArea.Y - bar.Y;
                        bar.Y = (float)plotArea.Y;
                    } else if (bar.Bottom > plotArea.Bottom) {
                        bar.Height -= bar.Bottom - plotArea.Bottom;
                    }
                    if (bar.Height + 1f >= (barHeight - 1f) / 3f) {
                        if (!isZero) {
                            DrawBar(graphics, point, bar, zeroX, valueAxis, plotArea, HasCategoryText(categoryAxis.categoryLabels, pointIndex, false));
                        }
                        object[] entry = new object[4];
                        bool labelRight;
                        if (bar.X + bar.Width / 2f < zeroX) {
                            labelRight = false;
                        } else if (value != 0d) {
                            labelRight = true;
                        } else if (valueAxis.IsReversed()) {
                            labelRight = false;
                        } else {
                            labelRight = true;
                        }
                        entry[0] = seriesIndex;
                        entry[1] = pointIndex;
                        entry[2] = bar;
                        entry[3] = labelRight;
                        if (!point.GetLocked() && IsLabelVisible(unclipped, plotArea, point.GetLabel2(), isZero)) {
                            result.Add(entry);
                        }
                        if (series.HasSeriesLines()) {
                            currentBar.Add(bar);
                            currentBar.Add(labelRight);
                        }
                    }
                }
            }
            DrawSeriesConnector(graphics, series, ref previousBar, currentBar);
        }
        return result;
    }
    /// <summary>
    /// Date-axis variant of CollectPercentBars. It normalises values by the stack total at each
    /// point, places slots by truncated category dates as CollectDateAxisStackedBars does, and
    /// loops over the category dates.
    /// </summary>
    private static ArrayList CollectDateAxisPercentBars(RenderContext graphics, ChartTitle chart, ChartSeriesNode series, Rectangle plotArea, float zeroX) {
        AxisGroup axisGroup = series.GetAxisGroup();
        ChartType2 kind = ChartType2.Bar100PercentStacked;
        FormatConditionList allSeries = chart.GetCanvas();
        ChartAxisScale categoryAxis;
        ChartAxisScale valueAxis;
        int seriesCount;
        IndexList categoryIndices;
        if (axisGroup == AxisGroup.Primary) {
            categoryAxis = chart.GetPrimaryAxis();
            valueAxis = chart.GetTitleAxis();
            seriesCount = allSeries.CountByKind(AxisGroup.Primary, kind);
            categoryIndices = AxisTickCalculator.CollectLabelIndices(chart.GetCanvas().GetOrderedItems(), chart.IsEnabledFlag());
        } else {
            categoryAxis = chart.GetSecondaryAxis();
            valueAxis = chart.GetValueAxis();
            seriesCount = allSeries.CountByKind(AxisGroup.Secondary, kind);
            categoryIndices = AxisTickCalculator.CollectLabelIndices(chart.GetCanvas().GetReverseItems(), chart.IsEnabledFlag());
        }
        valueAxis.GetMinValue();
        valueAxis.GetMaxValue();
        float overlap = series.GetBarGap() / 100f;
        float gapWidth = series.GetOpacity() / 100f;
        ArrayList result = new ArrayList();
        int pointCount = categoryIndices.GetCount();
        AxisScale baseUnit = categoryAxis.GetBaseUnit();
        int minDate = (int)categoryAxis.GetMinValue();
        int maxDate = (int)categoryAxis.GetMaxValue();
        int slotCount;
        if (categoryAxis.IsBetweenCategories() || chart.IsLegendVisible()) {
            slotCount = AxisPainter.DateDifference(baseUnit, maxDate, minDate, chart.IsEnabledFlag()) + 1;
        } else {
            slotCount = AxisPainter.DateDifference(baseUnit, maxDate, minDate, chart.IsEnabledFlag());
            if (slotCount == 0) {
                slotCount = 1;
            }
        }
        // Example: 4 slots on a 300-pixel plot are 75 pixels high; each category's slot index
        // comes from its truncated date.
        double slotHeight = (double)plotArea.Height / (double)slotCount;
        ArrayList previousBar = new ArrayList();
        for (int pointIndex = 0; pointIndex < pointCount; pointIndex++) {
            ChartElement3 point = series.GetSeriesCollection().GetPoint(pointIndex);
            float barHeight = (float)(slotHeight / (seriesCount - overlap * (seriesCount - 1) + gapWidth));
            float overlapHeight = barHeight * overlap;
            float gapHeight = barHeight * gapWidth;
            int date = categoryIndices[pointIndex];
            date = AxisPainter.TruncateToPeriodStart(baseUnit, date, chart.IsEnabledFlag());
            int slot = AxisPainter.DateDifference(baseUnit, date, minDate, chart.IsEnabledFlag());
            float slotOffset = (float)(slotHeight * slot);
            if (!categoryAxis.IsBetweenCategories() && !chart.IsLegendVisible()) {
                slotOffset -= (float)(slotHeight / 2d);
            }
            float top = 0f;
            if (categoryAxis.IsReversed()) {
                top = (float)(plotArea.Y + slotOffset + gapHeight / 2f);
            } else {
                top = plotArea.Y + plotArea.Height - barHeight - slotOffset - gapHeight / 2f;
            }
            IList stackSeries = allSeries.SelectByKind(axisGroup, kind);
            int seriesPosition = allSeries.IndexOfWithKind(series, axisGroup, kind);
            if (seriesPosition == -1) {
                return new ArrayList();
            }
            int seriesIndex = series.GetIndex();
            if (categoryAxis.IsReversed()) {
                top += seriesPosition * (barHeight - overlapHeight);
            } else {
                top -= seriesPosition * (barHeight - overlapHeight);
            }
            ArrayList currentBar = new ArrayList();
            if (point != null) {
                double value = point.GetMargin();
                double stackedValue = value;
                double total = 0d;
                if (value >= 0d) {
                    for (int k = 0; k < seriesPosition; k++) {
                        ChartElement3 below = ((ChartSeriesNode)stackSeries[k]).GetSeriesCollection().GetPoint(pointIndex);
                        if (below != null) {
                            double belowValue = below.GetMargin();
                            if (belowValue > 0d) {
                                stackedValue += belowValue;
                            }
                        }
                    }
                } else {
                    for (int k = 0; k < seriesPosition; k++) {
                        ChartElement3 below = ((ChartSeriesNode)stackSeries[k]).GetSeriesCollection().GetPoint(pointIndex);
                        if (below != null) {
                            double belowValue = below.GetMargin();
                            if (belowValue <= 0d) {
                                stackedValue += belowValue;
                            }
                        }
                    }
                }
                for (int k = 0; k < stackSeries.Count; k++) {
                    ChartElement3 member = ((ChartSeriesNode)stackSeries[k]).GetSeriesCollection().GetPoint(pointIndex);
                    if (member != null) {
                        double memberValue = member.GetMargin();
                        total += Math.Abs(memberValue);
                    }
                }
                // Skipping a zero-total point with continue leaves previousBar unchanged for the
                // series line.
                if (total == 0d) {
                    continue;
                }
                // Widths are the value's and the stack end's shares of the total, scaled by the
                // axis range, as in CollectPercentBars.
                float barWidth = (float)(Math.Abs(value) / total / (valueAxis.GetMaxValue() - valueAxis.GetMinValue()) * plotArea.Width);
                float stackedWidth = (float)(Math.Abs(stackedValue) / total / (valueAxis.GetMaxValue() - valueAxis.GetMinValue()) * plotArea.Width);
                bool isZero = false;
                if (barWidth == 0f) {
                    isZero = true;
                }
                DataLabel errorBars = series.GetFillFormat();
                PointF errorAnchor = new PointF(zeroX, top + barHeight / 2f);
                double minusValue = 0d;
                double plusValue = 0d;
                float minusLength = 0f;
                float plusLength = 0f;
                if (errorBars != null && errorBars.GetDisplayType() != Alignment.None && !point.GetEnabled()) {
                    ErrorBarDrawer.ComputeValueRange(valueAxis, errorBars, value, pointIndex, series.GetSeriesCollection(), pointCount, ref minusValue, ref plusValue);
                    plusValue /= total;
                    minusValue /= total;
                    minusLength = (float)minusValue / (float)(valueAxis.GetMaxValue() - valueAxis.GetMinValue()) * plotArea.Width;
                    plusLength = (float)plusValue / (float)(valueAxis.GetMaxValue() - valueAxis.GetMinValue()) * plotArea.Width;
                    if (!valueAxis.IsReversed()) {
                        if (value <= 0d) {
                            errorAnchor.X -= stackedWidth;
                        } else {
                            errorAnchor.X += stackedWidth;
                        }
                    } else if (value <= 0d) {
                        errorAnchor.X += stackedWidth;
                    } else {
                        errorAnchor.X -= stackedWidth;
                    }
                }
                if (errorBars != null) {
                    errorBars.SetAnchor(errorAnchor, minusLength, plusLength);
                }
                float left;
                if (!valueAxis.IsReversed()) {
                    if (value >= 0d) {
                        left = zeroX + stackedWidth - barWidth;
                    } else {
                        left = zeroX - stackedWidth;
                    }
                } else if (value >= 0d) {
                    left = zeroX - stackedWidth;
                } else {
                    left = zeroX + stackedWidth - barWidth;
                }
                RectangleF bar = new RectangleF(left, top, barWidth, barHeight);
                RectangleF unclipped = new RectangleF(bar.X, bar.Y, bar.Width, bar.Height);
                if (bar.Y < plotArea.Y) {
                    bar.Height -= plotArea.Y - bar.Y;
                    bar.Y = (float)plotArea.Y;
                }
                if (bar.Bottom > plotArea.Bottom + 1) {
                    bar.Height -= bar.Bottom - plotArea.Bottom;
                }
                if (bar.Right >= plotArea.X && bar.Left <= plotArea.Right) {
                    if (bar.X < plotArea.X) {
                        bar.Width -= plotArea.X - bar.X;
                        bar.X = (float)plotArea.X;
                    } else if (bar.Right > plotArea.Right) {
                        bar.Width -= bar.Right - plotArea.Right;
                    }
                    if (bar.Height + 1f >= (barHeight - 1f) / 3f) {
                        if (!isZero) {
                            DrawBar(graphics, point, bar, zeroX, valueAxis, plotArea, HasCategoryText(categoryAxis.categoryLabels, pointIndex, false));
                        }
                        object[] entry = new object[4];
                        bool labelRight;
                        if (bar.X + bar.Width / 2f < zeroX) {
                            labelRight = false;
                        } else if (value != 0d) {
                            labelRight = true;
                        } else if (valueAxis.IsReversed()) {
                            labelRight = false;
                        } else {
                            labelRight = true;
                        }
                        entry[0] = seriesIndex;
                        entry[1] = pointIndex;
                        entry[2] = bar;
                        entry[3] = labelRight;
                        if (!point.GetLocked() && IsLabelVisible(unclipped, plotArea, point.GetLabel2(), isZero)) {
                            result.Add(entry);
                        }
                        if (series.HasSeriesLines()) {
                            currentBar.Add(bar);
                            currentBar.Add(labelRight);
                        }
                    }
                }
            }
            DrawSeriesConnector(graphics, series, ref previousBar, currentBar);
        }
        return result;
    }
    /// <summary>
    /// Draws 3D clustered bars for every series on the primary axes, one row of bars per category,
    /// and returns entries {series index, point index, label anchor, labelRight, leader point} in
    /// the layout PlaceLabelsFromList reads. Geometry comes from chart.GetHeaderText(): its height
    /// is split into category slots and its width spans the value axis. Date axes go to
    /// CollectDateAxisLinePoints.
    /// </summary>
    internal static ArrayList CollectLinePoints(RenderContext graphics, ChartTitle chart, float zeroX, double baseValue, int categoryCount) {
        FormatConditionList allSeries = chart.GetCanvas();
        int seriesTotal = allSeries.Count;
        ChartAxisScale valueAxis = chart.GetTitleAxis();
        ChartAxisScale categoryAxis = chart.GetPrimaryAxis();
        if (categoryAxis.GetAxisKind() == AxisKind.Date) {
            return CollectDateAxisLinePoints(graphics, chart, zeroX, baseValue);
        }
        ArrayList result = new ArrayList();
        // Each category gets an equal share of the dimensions' height; 300 pixels and 3 categories
        // give 100.
        float slotHeight = chart.GetHeaderText().GetHeight() / categoryCount;
        double maxValue = valueAxis.IsLogarithmic() ? valueAxis.ToScaleValue(valueAxis.GetMaxValue()) : valueAxis.GetMaxValue();
        double minValue = valueAxis.IsLogarithmic() ? valueAxis.ToScaleValue(valueAxis.GetMinValue()) : valueAxis.GetMinValue();
        baseValue = valueAxis.IsLogarithmic() ? valueAxis.ToScaleValue(baseValue) : baseValue;
        // barHeight comes from ComputeBarWidth with the category and series counts. gap is
        // GetPaddingTop percent of it, and half of the gap is placed before the first bar of a
        // slot.
        float barHeight = chart.GetHeaderText().ComputeBarWidth(true, categoryCount, seriesTotal);
        float depth = chart.GetHeaderText().GetDepth();
        float gap = barHeight * chart.GetPaddingTop() / 100f;
        for (int category = 0; category < categoryCount; category++) {
            // A fresh sorted copy is made for each category. On a reversed category axis it is
            // reversed, so the series order on screen flips with the axis.
            ArrayList ordered = allSeries.GetSortedCopy();
            if (categoryAxis.IsReversed()) {
                ordered.Reverse();
            }
            for (int k = 0; k < ordered.Count; k++) {
                ChartSeriesNode series = (ChartSeriesNode)ordered[k];
                int seriesIndex = series.GetIndex();
                // Series k sits k bar heights into the slot. top is then measured up from the
                // dimensions' bottom, so it is the bar's lower edge in screen coordinates and the
                // bar spans top - barHeight to top.
                float seriesOffset = k * barHeight;
                float top = slotHeight * category + gap / 2f + seriesOffset;
                top = chart.GetHeaderText().GetBottom() - top;
                DataPointCollection points = series.GetSeriesCollection();
                int pointIndex = category;
                // On a reversed category axis the last point is drawn in the first slot.
                if (categoryAxis.IsReversed()) {
                    pointIndex = categoryCount - 1 - pointIndex;
                }
                ChartElement3 point = points.GetPoint(pointIndex);
                if (point != null && !point.GetLocked()) {
                    // ToAxisValue maps the raw value into the axis's units before the base is
                    // subtracted. Example: value 60, base 0, axis 0..120 and a width of 240 give
                    // 120 pixels. A reversed value axis negates the length so the bar grows the
                    // other way.
                    float length = (float)((valueAxis.ToAxisValue(point.GetMargin()) - baseValue) / (maxValue - minValue) * chart.GetHeaderText().GetWidth());
                    if (valueAxis.IsReversed()) {
                        length = -length;
                    }
                    // stackedEnd is NaN because unstacked bars have no stack end; Draw3DBar reads
                    // it only for stacked or percent-stacked series.
                    Draw3DBar(graphics, point, chart, top, barHeight, depth, zeroX, length, double.NaN);
                    bool labelRight = true;
                    // SubtractWithPrecision decides the sign of the length; a result below zero
                    // puts the label on the left.
                    if (DrawingUtils.SubtractWithPrecision((double)length, 0d) < 0d) {
                        labelRight = false;
                    }
                    // The label anchor and the leader point are the same projected point: the
                    // vertical middle of the bar at its value end, seen from the front.
                    PointF labelPoint = GetFrontPoint(chart, top - barHeight / 2f, depth, zeroX + length);
                    PointF leaderPoint = GetFrontPoint(chart, top - barHeight / 2f, depth, zeroX + length);
                    // Entry layout read by PlaceLabelsFromList: 0 = series index, 1 = point index,
                    // 2 = label anchor, 3 = labelRight, 4 = leader point.
                    object[] entry = new object[5];
                    entry[0] = seriesIndex;
                    entry[1] = pointIndex;
                    entry[2] = labelPoint;
                    entry[3] = labelRight;
                    entry[4] = leaderPoint;
                    result.Add(entry);
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Date-axis variant of CollectLinePoints. Slots number one more than the base units between
    /// the axis bounds, and each category's slot comes from its truncated date. Series keep their
    /// sorted order on a reversed category axis; only the point index is mirrored, using the number
    /// of category dates.
    /// </summary>
    private static ArrayList CollectDateAxisLinePoints(RenderContext graphics, ChartTitle chart, float zeroX, double baseValue) {
        FormatConditionList allSeries = chart.GetCanvas();
        AxisDimensions dimensions = chart.GetHeaderText();
        int seriesTotal = allSeries.Count;
        ChartAxisScale valueAxis = chart.GetTitleAxis();
        ChartAxisScale categoryAxis = chart.GetPrimaryAxis();
        ArrayList result = new ArrayList();
        int maxDate = (int)categoryAxis.GetMaxValue();
        int minDate = (int)categoryAxis.GetMinValue();
        AxisScale baseUnit = categoryAxis.GetBaseUnit();
        // The slot count always includes the extra slot here, whatever the tick placement.
        int slotCount = AxisPainter.DateDifference(baseUnit, maxDate, minDate, chart.IsEnabledFlag()) + 1;
        float slotHeight = dimensions.GetHeight() / slotCount;
        double maxValue = valueAxis.IsLogarithmic() ? valueAxis.ToScaleValue(valueAxis.GetMaxValue()) : valueAxis.GetMaxValue();
        double minValue = valueAxis.IsLogarithmic() ? valueAxis.ToScaleValue(valueAxis.GetMinValue()) : valueAxis.GetMinValue();
        baseValue = valueAxis.IsLogarithmic() ? valueAxis.ToScaleValue(baseValue) : baseValue;
        float barHeight = chart.GetHeaderText().ComputeBarWidth(true, slotCount, seriesTotal);
        float depth = chart.GetHeaderText().GetDepth();
        float gap = barHeight * chart.GetPaddingTop() / 100f;
        IndexList categoryIndices = AxisTickCalculator.CollectLabelIndices(chart.GetCanvas().GetOrderedItems(), chart.IsEnabledFlag());
        int pointCount = categoryIndices.GetCount();
        for (int category = 0; category < pointCount; category++) {
            int date = categoryIndices[category];
            date = AxisPainter.TruncateToPeriodStart(baseUnit, date, chart.IsEnabledFlag());
            // Slot index: base units from the axis minimum to the period start of the category's
            // date.
            int slot = AxisPainter.DateDifference(baseUnit, date, (int)categoryAxis.GetMinValue(), chart.IsEnabledFlag());
            // top starts one bar height below the slot's first bar, and each series subtracts
            // barHeight before use. Series k therefore sits k bar heights into the slot, as in the
            // category variant.
            float top = (float)(slotHeight * slot) + gap / 2f;
            top = chart.GetHeaderText().GetBottom() - top + barHeight;
            IList ordered = allSeries.GetSortedCopy();
            for (int k = 0; k < ordered.Count; k++) {
                ChartSeriesNode series = (ChartSeriesNode)ordered[k];
                int seriesIndex = series.GetIndex();
                float seriesStep = barHeight;
                top -= seriesStep;
                DataPointCollection points = series.GetSeriesCollection();
                int pointIndex = category;
                // Mirrors the point index over the number of category dates, not over the series'
                // own point count.
                if (categoryAxis.IsReversed()) {
                    pointIndex = pointCount - 1 - pointIndex;
                }
                ChartElement3 point = points.GetPoint(pointIndex);
                if (point != null && !point.GetLocked()) {
                    float length = (float)((valueAxis.ToAxisValue(point.GetMargin()) - baseValue) / (maxValue - minValue) * chart.GetHeaderText().GetWidth());
                    if (valueAxis.IsReversed()) {
                        length = -length;
                    }
                    Draw3DBar(graphics, point, chart, top, barHeight, depth, zeroX, length, double.NaN);
                    bool labelRight = true;
                    if (DrawingUtils.SubtractWithPrecision((double)length, 0d) < 0d) {
                        labelRight = false;
                    }
                    PointF labelPoint = GetFrontPoint(chart, top - barHeight / 2f, depth, zeroX + length);
                    PointF leaderPoint = GetFrontPoint(chart, top - barHeight / 2f, depth, zeroX + length);
                    object[] entry = new object[5];
                    entry[0] = seriesIndex;
                    entry[1] = pointIndex;
                    entry[2] = labelPoint;
                    entry[3] = labelRight;
                    entry[4] = leaderPoint;
                    result.Add(entry);
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Draws 3D stacked bars for every series on the primary axes. Each category gets one bar row
    /// whose segments, one per series, are computed first and then drawn in order of their right
    /// ends. Returns entries {series index, point index, segment centre, upper front point, lower
    /// front point} in the layout PlaceLeaderLabels reads.
    /// </summary>
    internal static ArrayList CollectBandSegments(RenderContext graphics, ChartTitle chart, double baseValue, int categoryCount) {
        FormatConditionList allSeries = chart.GetCanvas();
        ChartAxisScale valueAxis = chart.GetTitleAxis();
        ChartAxisScale categoryAxis = chart.GetPrimaryAxis();
        ArrayList ordered = allSeries.GetSortedCopy();
        // GetSignPattern classifies the sorted series. Pattern 1 moves the baseline to the axis
        // minimum, pattern 2 to the maximum, and anything else leaves it at 0. The first series'
        // value is later measured from this baseline.
        int signPattern = AxisTickCalculator.GetSignPattern(ordered);
        double baseline = 0d;
        if (signPattern == 1) {
            baseline = valueAxis.GetMinValue();
        } else if (signPattern == 2) {
            baseline = valueAxis.GetMaxValue();
        }
        // zeroX is the baseline's pixel column. Example: axis -50..50, baseline 0 and a width of
        // 400 give |(-50 - 0)/100|*400 = 200 pixels from the dimensions' left edge. A reversed
        // axis measures from the maximum instead.
        float zeroX = 0f;
        if (chart.GetTitleAxis().IsReversed()) {
            zeroX = chart.GetHeaderText().GetLeft() + (float)Math.Abs((valueAxis.GetMaxValue() - baseline) / (float)(valueAxis.GetMaxValue() - valueAxis.GetMinValue())) * chart.GetHeaderText().GetWidth();
        } else {
            zeroX = chart.GetHeaderText().GetLeft() + (float)Math.Abs((valueAxis.GetMinValue() - baseline) / (float)(valueAxis.GetMaxValue() - valueAxis.GetMinValue())) * chart.GetHeaderText().GetWidth();
        }
        if (categoryAxis.GetAxisKind() == AxisKind.Date) {
            return CollectDateAxisBandSegments(graphics, chart, zeroX, baseValue, signPattern, baseline);
        }
        ArrayList result = new ArrayList();
        float slotHeight = chart.GetHeaderText().GetHeight() / categoryCount;
        double maxValue = valueAxis.IsLogarithmic() ? valueAxis.ToScaleValue(valueAxis.GetMaxValue()) : valueAxis.GetMaxValue();
        double minValue = valueAxis.IsLogarithmic() ? valueAxis.ToScaleValue(valueAxis.GetMinValue()) : valueAxis.GetMinValue();
        // ComputeBarWidth gets a series count of 1 because all series share a single bar row.
        float barHeight = chart.GetHeaderText().ComputeBarWidth(true, categoryCount, 1);
        float depth = chart.GetHeaderText().GetDepth();
        float gap = barHeight * chart.GetPaddingTop() / 100f;
        for (int category = 0; category < categoryCount; category++) {
            // pending collects this category's segments in order of their right ends. They are
            // drawn after the inner loop, so segments that end further right paint over those that
            // end earlier.
            ArrayList pending = new ArrayList();
            for (int k = 0; k < ordered.Count; k++) {
                ChartSeriesNode series = (ChartSeriesNode)ordered[k];
                int seriesIndex = series.GetIndex();
                // Every series in a category shares the same top, the lower edge of the single bar
                // row.
                float top = slotHeight * category + gap / 2f;
                top = chart.GetHeaderText().GetBottom() - top;
                DataPointCollection points = series.GetSeriesCollection();
                int pointIndex = category;
                if (categoryAxis.IsReversed()) {
                    pointIndex = categoryCount - 1 - pointIndex;
                }
                ChartElement3 point = points.GetPoint(pointIndex);
                int position = k;
                if (point != null && !point.GetLocked()) {
                    double value = point.GetMargin();
                    double stackedEnd;
                    // TryDistributeDelta may adjust value and yields stackedEnd, the segment's far
                    // end in value units. A false result leaves the point without a segment or a
                    // label.
                    if (GeometryHelpers.TryDistributeDelta(ref value, out stackedEnd, ordered, position, pointIndex, valueAxis.GetMaxValue(), valueAxis.GetMinValue())) {
                        // Only the first series' value is measured from a nonzero baseline; both
                        // branches subtract the same baseline.
                        if (signPattern == 1 && k == 0) {
                            value -= baseline;
                        } else if (signPattern == 2 && k == 0) {
                            value -= baseline;
                        }
                        // The segment ends at the stack end: left = zeroX + endOffset - length.
                        // Example: baseline 0, stackedEnd 50, value 20, axis 0..100 and a width of
                        // 200 give endOffset 100, length 40 and left zeroX + 60. A reversed axis
                        // mirrors left and negates length.
                        float length = (float)(value / (maxValue - minValue) * chart.GetHeaderText().GetWidth());
                        float endOffset = (float)((stackedEnd - baseline) / (maxValue - minValue) * chart.GetHeaderText().GetWidth());
                        float left;
                        if (valueAxis.IsReversed()) {
                            left = zeroX - (endOffset - length);
                            length = -length;
                        } else {
                            left = zeroX + (endOffset - length);
                        }
                        // Both ends are clamped to the dimensions' horizontal span and the length
                        // is recomputed, so a segment partly off the axis is trimmed and one
                        // wholly off it shrinks to zero.
                        float right = left + length;
                        if (left < chart.GetHeaderText().GetLeft()) {
                            left = chart.GetHeaderText().GetLeft();
                        }
                        if (left > chart.GetHeaderText().GetLeft() + chart.GetHeaderText().GetWidth()) {
                            left = chart.GetHeaderText().GetLeft() + chart.GetHeaderText().GetWidth();
                        }
                        if (right < chart.GetHeaderText().GetLeft()) {
                            right = chart.GetHeaderText().GetLeft();
                        }
                        if (right > chart.GetHeaderText().GetLeft() + chart.GetHeaderText().GetWidth()) {
                            right = chart.GetHeaderText().GetLeft() + chart.GetHeaderText().GetWidth();
                        }
                        length = right - left;
                        // Segment layout unpacked for Draw3DBar: 0 = point, 1 = top, 2 = left, 3 =
                        // length, 4 = stackedEnd.
                        object[] segment = new object[5];
                        segment[0] = point;
                        segment[1] = top;
                        segment[2] = left;
                        segment[3] = length;
                        segment[4] = stackedEnd;
                        InsertByEnd(value, segment, pending, valueAxis);
                        // The label anchor is the projected centre of the segment. The two front
                        // points mark the segment's upper and lower edges at mid-length, projected
                        // at zero depth for flat shapes.
                        PointF labelPoint = GetCenterPoint(chart, top, barHeight, depth, left, length);
                        float labelDepth = depth;
                        if (series.IsShapeFlat()) {
                            labelDepth = 0f;
                        }
                        PointF frontStart = GetFrontPoint(chart, top - barHeight, labelDepth, left + length / 2f);
                        PointF frontEnd = GetFrontPoint(chart, top, labelDepth, left + length / 2f);
                        object[] entry = new object[5];
                        entry[0] = seriesIndex;
                        entry[1] = pointIndex;
                        entry[2] = labelPoint;
                        entry[3] = frontStart;
                        entry[4] = frontEnd;
                        result.Add(entry);
                    }
                }
            }
            // Drawing waits until all series of the category have been inserted, so the sort
            // covers the whole row.
            for (int j = 0; j < pending.Count; j++) {
                object[] segment = (object[])pending[j];
                ChartElement3 segmentPoint = (ChartElement3)segment[0];
                Draw3DBar(graphics, segmentPoint, chart, (float)segment[1], barHeight, depth, (float)segment[2], (float)segment[3], (double)segment[4]);
            }
            pending.Clear();
        }
        return result;
    }
    /// <summary>
    /// Date-axis variant of CollectBandSegments. signPattern, baseline and zeroX come from the
    /// caller. Slots come from truncated dates, with one more slot than base units between the axis
    /// bounds, and a reversed category axis mirrors the point index over the number of category
    /// dates.
    /// </summary>
    private static ArrayList CollectDateAxisBandSegments(RenderContext graphics, ChartTitle chart, float zeroX, double baseValue, int signPattern, double baseline) {
        FormatConditionList allSeries = chart.GetCanvas();
        ChartAxisScale valueAxis = chart.GetTitleAxis();
        ChartAxisScale categoryAxis = chart.GetPrimaryAxis();
        ArrayList result = new ArrayList();
        int maxDate = (int)categoryAxis.GetMaxValue();
        int minDate = (int)categoryAxis.GetMinValue();
        AxisScale baseUnit = categoryAxis.GetBaseUnit();
        int slotCount = AxisPainter.DateDifference(baseUnit, maxDate, minDate, chart.IsEnabledFlag()) + 1;
        float slotHeight = chart.GetHeaderText().GetHeight() / slotCount;
        double maxValue = valueAxis.IsLogarithmic() ? valueAxis.ToScaleValue(valueAxis.GetMaxValue()) : valueAxis.GetMaxValue();
        double minValue = valueAxis.IsLogarithmic() ? valueAxis.ToScaleValue(valueAxis.GetMinValue()) : valueAxis.GetMinValue();
        float barHeight = chart.GetHeaderText().ComputeBarWidth(true, slotCount, 1);
        float depth = chart.GetHeaderText().GetDepth();
        float gap = barHeight * chart.GetPaddingTop() / 100f;
        IndexList categoryIndices = AxisTickCalculator.CollectLabelIndices(chart.GetCanvas().GetOrderedItems(), chart.IsEnabledFlag());
        int pointCount = categoryIndices.GetCount();
        for (int category = 0; category < pointCount; category++) {
            ArrayList pending = new ArrayList();
            // The slot is chosen once per category date and shared by every series in the row.
            int date = categoryIndices[category];
            date = AxisPainter.TruncateToPeriodStart(baseUnit, date, chart.IsEnabledFlag());
            int slot = AxisPainter.DateDifference(baseUnit, date, (int)categoryAxis.GetMinValue(), chart.IsEnabledFlag());
            float top = (float)(slotHeight * slot) + gap / 2f;
            top = chart.GetHeaderText().GetBottom() - top;
            IList ordered = allSeries.GetSortedCopy();
            for (int k = 0; k < ordered.Count; k++) {
                ChartSeriesNode series = (ChartSeriesNode)ordered[k];
                int seriesIndex = series.GetIndex();
                DataPointCollection points = series.GetSeriesCollection();
                int pointIndex = category;
                if (categoryAxis.IsReversed()) {
                    pointIndex = pointCount - 1 - pointIndex;
                }
                ChartElement3 point = points.GetPoint(pointIndex);
                int position = k;
                if (point != null && !point.GetLocked()) {
                    double value = point.GetMargin();
                    double stackedEnd;
                    // Same stacking, baseline and clamping steps as CollectBandSegments.
                    if (GeometryHelpers.TryDistributeDelta(ref value, out stackedEnd, ordered, position, pointIndex, valueAxis.GetMaxValue(), valueAxis.GetMinValue())) {
                        if (signPattern == 1 && k == 0) {
                            value -= baseline;
                        } else if (signPattern == 2 && k == 0) {
                            value -= baseline;
                        }
                        float length = (float)(value / (maxValue - minValue) * chart.GetHeaderText().GetWidth());
                        float endOffset = (float)((stackedEnd - baseline) / (maxValue - minValue) * chart.GetHeaderText().GetWidth());
                        float left;
                        if (valueAxis.IsReversed()) {
                            left = zeroX - (endOffset - length);
                            length = -length;
                        } else {
                            left = zeroX + (endOffset - length);
                        }
                        float right = left + length;
                        if (left < chart.GetHeaderText().GetLeft()) {
                            left = chart.GetHeaderText().GetLeft();
                        }
                        if (left > chart.GetHeaderText().GetLeft() + chart.GetHeaderText().GetWidth()) {
                            left = chart.GetHeaderText().GetLeft() + chart.GetHeaderText().GetWidth();
                        }
                        if (right < chart.GetHeaderText().GetLeft()) {
                            right = chart.GetHeaderText().GetLeft();
                        }
                        if (right > chart.GetHeaderText().GetLeft() + chart.GetHeaderText().GetWidth()) {
                            right = chart.GetHeaderText().GetLeft() + chart.GetHeaderText().GetWidth();
                        }
                        length = right - left;
                        object[] segment = new object[5];
                        segment[0] = point;
                        segment[1] = top;
                        segment[2] = left;
                        segment[3] = length;
                        segment[4] = stackedEnd;
                        InsertByEnd(value, segment, pending, valueAxis);
                        PointF labelPoint = GetCenterPoint(chart, top, barHeight, depth, left, length);
                        float labelDepth = depth;
                        if (series.IsShapeFlat()) {
                            labelDepth = 0f;
                        }
                        PointF frontStart = GetFrontPoint(chart, top - barHeight, labelDepth, left + length / 2f);
                        PointF frontEnd = GetFrontPoint(chart, top, labelDepth, left + length / 2f);
                        object[] entry = new object[5];
                        entry[0] = seriesIndex;
                        entry[1] = pointIndex;
                        entry[2] = labelPoint;
                        entry[3] = frontStart;
                        entry[4] = frontEnd;
                        result.Add(entry);
                    }
                }
            }
            for (int j = 0; j < pending.Count; j++) {
                object[] segment = (object[])pending[j];
                ChartElement3 segmentPoint = (ChartElement3)segment[0];
                Draw3DBar(graphics, segmentPoint, chart, (float)segment[1], barHeight, depth, (float)segment[2], (float)segment[3], (double)segment[4]);
            }
            pending.Clear();
        }
        return result;
    }
    /// <summary>
    /// Draws 3D 100% stacked bars. It works like CollectBandSegments, but each value and stack end
    /// is divided by the sum of absolute values of the series at that point, and zeroX is placed
    /// from the axis maximum alone. A point whose sum is zero, or whose TryDistributeDeltaByRatio
    /// fails, produces no segment or label.
    /// </summary>
    internal static ArrayList CollectSplinePoints(RenderContext graphics, ChartTitle chart, double baseValue, int categoryCount) {
        FormatConditionList allSeries = chart.GetCanvas();
        ChartAxisScale valueAxis = chart.GetTitleAxis();
        ChartAxisScale categoryAxis = chart.GetPrimaryAxis();
        // Example: with left 10 and width 400, an axis 0..1 gives 10 + 400 - 400 = 10, and an axis
        // -1..1 gives 10 + 400 - 200 = 210.
        float zeroX = 0f;
        if (chart.GetTitleAxis().IsReversed()) {
            zeroX = chart.GetHeaderText().GetLeft() + (float)Math.Abs(valueAxis.GetMaxValue() / (float)(valueAxis.GetMaxValue() - valueAxis.GetMinValue())) * chart.GetHeaderText().GetWidth();
        } else {
            zeroX = chart.GetHeaderText().GetLeft() + chart.GetHeaderText().GetWidth() - (float)Math.Abs(valueAxis.GetMaxValue() / (float)(valueAxis.GetMaxValue() - valueAxis.GetMinValue())) * chart.GetHeaderText().GetWidth();
        }
        if (categoryAxis.GetAxisKind() == AxisKind.Date) {
            return CollectDateAxisSplinePoints(graphics, chart, zeroX, baseValue);
        }
        ArrayList result = new ArrayList();
        float slotHeight = chart.GetHeaderText().GetHeight() / categoryCount;
        double maxValue = valueAxis.IsLogarithmic() ? valueAxis.ToScaleValue(valueAxis.GetMaxValue()) : valueAxis.GetMaxValue();
        double minValue = valueAxis.IsLogarithmic() ? valueAxis.ToScaleValue(valueAxis.GetMinValue()) : valueAxis.GetMinValue();
        float barHeight = chart.GetHeaderText().ComputeBarWidth(true, categoryCount, 1);
        float depth = chart.GetHeaderText().GetDepth();
        float gap = barHeight * chart.GetPaddingTop() / 100f;
        for (int category = 0; category < categoryCount; category++) {
            ArrayList pending = new ArrayList();
            IList ordered = allSeries.GetSortedCopy();
            for (int k = 0; k < ordered.Count; k++) {
                ChartSeriesNode series = (ChartSeriesNode)ordered[k];
                int seriesIndex = series.GetIndex();
                float top = slotHeight * category + gap / 2f;
                top = chart.GetHeaderText().GetBottom() - top;
                DataPointCollection points = series.GetSeriesCollection();
                int pointIndex = category;
                if (categoryAxis.IsReversed()) {
                    pointIndex = categoryCount - 1 - pointIndex;
                }
                ChartElement3 point = points.GetPoint(pointIndex);
                int position = k;
                if (point != null && !point.GetLocked()) {
                    // The sum is taken over all sorted series at this point, so it is the same for
                    // every series of the row.
                    double total = GeometryHelpers.SumAbsoluteValues(ordered, pointIndex);
                    if (total != 0d) {
                        double value = point.GetMargin();
                        double stackedEnd;
                        if (GeometryHelpers.TryDistributeDeltaByRatio(ref value, out stackedEnd, ordered, position, pointIndex, (AxisLayoutData)valueAxis, total)) {
                            // Example: total 40, value 10, stackedEnd 40, axis 0..1 and a width of
                            // 400 give length 100 and endOffset 400, so left is zeroX + 300.
                            float length = (float)(value / total / (maxValue - minValue) * chart.GetHeaderText().GetWidth());
                            float endOffset = (float)(stackedEnd / total / (maxValue - minValue) * chart.GetHeaderText().GetWidth());
                            float left;
                            if (valueAxis.IsReversed()) {
                                left = zeroX - (endOffset - length);
                                length = -length;
                            } else {
                                left = zeroX + (endOffset - length);
                            }
                            float right = left + length;
                            if (left < chart.GetHeaderText().GetLeft()) {
                                left = chart.GetHeaderText().GetLeft();
                            }
                            if (left > chart.GetHeaderText().GetLeft() + chart.GetHeaderText().GetWidth()) {
                                left = chart.GetHeaderText().GetLeft() + chart.GetHeaderText().GetWidth();
                            }
                            if (right < chart.GetHeaderText().GetLeft()) {
                                right = chart.GetHeaderText().GetLeft();
                            }
                            if (right > chart.GetHeaderText().GetLeft() + chart.GetHeaderText().GetWidth()) {
                                right = chart.GetHeaderText().GetLeft() + chart.GetHeaderText().GetWidth();
                            }
                            length = right - left;
                            object[] segment = new object[5];
                            segment[0] = point;
                            segment[1] = top;
                            segment[2] = left;
                            segment[3] = length;
                            segment[4] = stackedEnd;
                            InsertByEnd(value, segment, pending, valueAxis);
                            PointF labelPoint = GetCenterPoint(chart, top, barHeight, depth, left, length);
                            float labelDepth = depth;
                            if (series.IsShapeFlat()) {
                                labelDepth = 0f;
                            }
                            PointF frontStart = GetFrontPoint(chart, top - barHeight, labelDepth, left + length / 2f);
                            PointF frontEnd = GetFrontPoint(chart, top, labelDepth, left + length / 2f);
                            object[] entry = new object[5];
                            entry[0] = seriesIndex;
                            entry[1] = pointIndex;
                            entry[2] = labelPoint;
                            entry[3] = frontStart;
                            entry[4] = frontEnd;
                            result.Add(entry);
                        }
                    }
                }
            }
            for (int j = 0; j < pending.Count; j++) {
                object[] segment = (object[])pending[j];
                ChartElement3 segmentPoint = (ChartElement3)segment[0];
                Draw3DBar(graphics, segmentPoint, chart, (float)segment[1], barHeight, depth, (float)segment[2], (float)segment[3], (double)segment[4]);
            }
            pending.Clear();
        }
        return result;
    }
    /// <summary>
    /// Date-axis variant of CollectSplinePoints. Slots come from truncated dates as in
    /// CollectDateAxisBandSegments, and each segment is normalised by the point's absolute sum.
    /// </summary>
    private static ArrayList CollectDateAxisSplinePoints(RenderContext graphics, ChartTitle chart, float zeroX, double baseValue) {
        FormatConditionList allSeries = chart.GetCanvas();
        ChartAxisScale valueAxis = chart.GetTitleAxis();
        ChartAxisScale categoryAxis = chart.GetPrimaryAxis();
        ArrayList result = new ArrayList();
        int maxDate = (int)categoryAxis.GetMaxValue();
        int minDate = (int)categoryAxis.GetMinValue();
        AxisScale baseUnit = categoryAxis.GetBaseUnit();
        int slotCount = AxisPainter.DateDifference(baseUnit, maxDate, minDate, chart.IsEnabledFlag()) + 1;
        float slotHeight = chart.GetHeaderText().GetHeight() / slotCount;
        double maxValue = valueAxis.IsLogarithmic() ? valueAxis.ToScaleValue(valueAxis.GetMaxValue()) : valueAxis.GetMaxValue();
        double minValue = valueAxis.IsLogarithmic() ? valueAxis.ToScaleValue(valueAxis.GetMinValue()) : valueAxis.GetMinValue();
        baseValue = valueAxis.IsLogarithmic() ? valueAxis.ToScaleValue(baseValue) : baseValue;
        float barHeight = chart.GetHeaderText().ComputeBarWidth(true, slotCount, 1);
        float depth = chart.GetHeaderText().GetDepth();
        float gap = barHeight * chart.GetPaddingTop() / 100f;
        IndexList categoryIndices = AxisTickCalculator.CollectLabelIndices(chart.GetCanvas().GetOrderedItems(), chart.IsEnabledFlag());
        int pointCount = categoryIndices.GetCount();
        for (int category = 0; category < pointCount; category++) {
            ArrayList pending = new ArrayList();
            int date = categoryIndices[category];
            date = AxisPainter.TruncateToPeriodStart(baseUnit, date, chart.IsEnabledFlag());
            int slot = AxisPainter.DateDifference(baseUnit, date, (int)categoryAxis.GetMinValue(), chart.IsEnabledFlag());
            float top = (float)(slotHeight * slot) + gap / 2f;
            top = chart.GetHeaderText().GetBottom() - top;
            IList ordered = allSeries.GetSortedCopy();
            for (int k = 0; k < ordered.Count; k++) {
                ChartSeriesNode series = (ChartSeriesNode)ordered[k];
                int seriesIndex = series.GetIndex();
                DataPointCollection points = series.GetSeriesCollection();
                int pointIndex = category;
                if (categoryAxis.IsReversed()) {
                    pointIndex = pointCount - 1 - pointIndex;
                }
                ChartElement3 point = points.GetPoint(pointIndex);
                int position = k;
                if (point != null && !point.GetLocked()) {
                    // A zero sum skips the point for this series.
                    double total = GeometryHelpers.SumAbsoluteValues(ordered, pointIndex);
                    if (total != 0d) {
                        double value = point.GetMargin();
                        double stackedEnd;
                        if (GeometryHelpers.TryDistributeDeltaByRatio(ref value, out stackedEnd, ordered, position, pointIndex, (AxisLayoutData)valueAxis, total)) {
                            float length = (float)(value / total / (maxValue - minValue) * chart.GetHeaderText().GetWidth());
                            float endOffset = (float)(stackedEnd / total / (maxValue - minValue) * chart.GetHeaderText().GetWidth());
                            float left;
                            if (valueAxis.IsReversed()) {
                                left = zeroX - (endOffset - length);
                                length = -length;
                            } else {
                                left = zeroX + (endOffset - length);
                            }
                            float right = left + length;
                            if (left < chart.GetHeaderText().GetLeft()) {
                                left = chart.GetHeaderText().GetLeft();
                            }
                            if (left > chart.GetHeaderText().GetLeft() + chart.GetHeaderText().GetWidth()) {
                                left = chart.GetHeaderText().GetLeft() + chart.GetHeaderText().GetWidth();
                            }
                            if (right < chart.GetHeaderText().GetLeft()) {
                                right = chart.GetHeaderText().GetLeft();
                            }
                            if (right > chart.GetHeaderText().GetLeft() + chart.GetHeaderText().GetWidth()) {
                                right = chart.GetHeaderText().GetLeft() + chart.GetHeaderText().GetWidth();
                            }
                            length = right - left;
                            object[] segment = new object[5];
                            segment[0] = point;
                            segment[1] = top;
                            segment[2] = left;
                            segment[3] = length;
                            segment[4] = stackedEnd;
                            InsertByEnd(value, segment, pending, valueAxis);
                            PointF labelPoint = GetCenterPoint(chart, top, barHeight, depth, left, length);
                            float labelDepth = depth;
                            if (series.IsShapeFlat()) {
                                labelDepth = 0f;
                            }
                            PointF frontStart = GetFrontPoint(chart, top - barHeight, labelDepth, left + length / 2f);
                            PointF frontEnd = GetFrontPoint(chart, top, labelDepth, left + length / 2f);
                            object[] entry = new object[5];
                            entry[0] = seriesIndex;
                            entry[1] = pointIndex;
                            entry[2] = labelPoint;
                            entry[3] = frontStart;
                            entry[4] = frontEnd;
                            result.Add(entry);
                        }
                    }
                }
            }
            for (int j = 0; j < pending.Count; j++) {
                object[] segment = (object[])pending[j];
                ChartElement3 segmentPoint = (ChartElement3)segment[0];
                Draw3DBar(graphics, segmentPoint, chart, (float)segment[1], barHeight, depth, (float)segment[2], (float)segment[3], (double)segment[4]);
            }
            pending.Clear();
        }
        return result;
    }
    /// <summary>
    /// Inserts a segment into a list kept in ascending order of right end (left + length, read from
    /// slots 2 and 3). Example: ends 10 and 30 with a new end of 20 give 10, 20, 30, and a new end
    /// of 40 is appended. On a tie with the first equal entry, a negative value (a positive one on
    /// a reversed axis) goes before it and anything else after it.
    /// </summary>
    private static void InsertByEnd(double value, object[] segment, ArrayList segments, ChartAxisScale valueAxis) {
        valueAxis.GetBaseObject();
        // Lengths are negative on a reversed axis, so end is then the segment's left-hand side.
        float end = (float)segment[2] + (float)segment[3];
        if (segments.Count == 0) {
            segments.Add(segment);
            return;
        }
        for (int i = 0; i < segments.Count; i++) {
            object[] other = (object[])segments[i];
            float otherEnd = (float)other[2] + (float)other[3];
            if (end < otherEnd) {
                segments.Insert(i, segment);
                return;
            }
            // Ties decide which of two touching segments is painted later and so appears on top.
            if (end == otherEnd) {
                if (valueAxis.IsReversed()) {
                    if (value > 0d) {
                        segments.Insert(i, segment);
                        return;
                    }
                    segments.Insert(i + 1, segment);
                    return;
                }
                if (value < 0d) {
                    segments.Insert(i, segment);
                    return;
                }
                segments.Insert(i + 1, segment);
                return;
            }
            if (i == segments.Count - 1) {
                segments.Add(segment);
                return;
            }
        }
    }
    /// <summary>
    /// Projects horizontal position x at vertical position y onto the 3D front. The offset passed
    /// on is twice the distance from the dimensions' centre column, with corner 0 for points at or
    /// left of the centre and corner 1 for points right of it. Example: centre 200 and x 150 give
    /// offset 100 and corner 0.
    /// </summary>
    private static PointF GetFrontPoint(ChartTitle chart, float y, float depth, float x) {
        float centerX = chart.GetHeaderText().GetCenterX();
        float offset;
        if (x <= centerX) {
            offset = 2f * (centerX - x);
            return ChartGeometry.RotatedCornerPoint(chart, y, offset, depth, 0);
        }
        offset = 2f * (x - centerX);
        return ChartGeometry.RotatedCornerPoint(chart, y, offset, depth, 1);
    }
    /// <summary>
    /// Like GetFrontPoint but for a segment's middle: x moves to left + length/2 and y to the bar's
    /// vertical middle, top - barHeight/2.
    /// </summary>
    private static PointF GetCenterPoint(ChartTitle chart, float y, float barHeight, float depth, float left, float length) {
        left += length / 2f;
        float centerX = chart.GetHeaderText().GetCenterX();
        float offset;
        if (left <= centerX) {
            offset = 2f * (centerX - left);
            return ChartGeometry.RotatedCornerPoint(chart, y - barHeight / 2f, offset, depth, 0);
        }
        offset = 2f * (left - centerX);
        return ChartGeometry.RotatedCornerPoint(chart, y - barHeight / 2f, offset, depth, 1);
    }
    /// <summary>
    /// Second pass over CollectLinePoints entries. It attaches each label, measures it against the
    /// dimensions' width, and places it 4 pixels beside its anchor, centred vertically. It then
    /// applies 2007 layout offsets as PlaceBarLabel does, using the primary axis, and draws the
    /// label and its leader line to the stored point. Unlike PlaceBarLabel it has no off-chart test
    /// and sets no anchor or alignment.
    /// </summary>
    internal static void PlaceLabelsFromList(RenderContext graphics, ChartTitle chart, ArrayList entries) {
        FormatConditionList allSeries = chart.GetCanvas();
        for (int i = 0; i < entries.Count; i++) {
            object[] entry = (object[])entries[i];
            int seriesIndex = (int)entry[0];
            int pointIndex = (int)entry[1];
            PointF anchor = (PointF)entry[2];
            bool labelRight = (bool)entry[3];
            PointF leaderPoint = (PointF)entry[4];
            ChartSeriesNode series = allSeries.GetConditionAt(seriesIndex);
            DataLabel3 label = series.GetSeriesCollection().GetPoint(pointIndex).GetLabel2();
            DataLabelRenderer.AttachDataLabels(chart, seriesIndex, pointIndex, false);
            // The entry's index i is passed to MeasureLabel as its last argument.
            SizeF size = DataLabelRenderer.MeasureLabel(graphics, chart.GetPrimaryAxis(), allSeries, seriesIndex, pointIndex, (int)chart.GetHeaderText().GetWidth(), i);
            float y = anchor.Y - size.Height / 2f;
            float margin = 4f;
            float x;
            if (labelRight) {
                x = anchor.X + margin;
            } else {
                x = anchor.X - size.Width - margin;
            }
            if (label.GetLayout() != null && label.GetLayout().GetVersion() == 2007) {
                if (label.GetLayout().IsXAbsolute()) {
                    x = label.GetTextFrame().GetOffsetX();
                } else {
                    x += (labelRight ? 1 : -1) * label.GetTextFrame().GetOffsetX();
                }
                if (label.GetLayout().IsYAbsolute()) {
                    y = label.GetTextFrame().GetOffsetY();
                } else {
                    int direction = 1;
                    if (chart.GetPrimaryAxis().axisPosition == 2) {
                        direction = -1;
                    } else if (chart.GetPrimaryAxis().axisPosition == 3 && chart.GetPrimaryAxis().IsReversed()) {
                        direction = -1;
                    }
                    y += direction * label.GetTextFrame().GetOffsetY();
                }
            }
            // UpdateBounds must follow so that DrawLabel and DrawConnector read the final bounds
            // rather than the request.
            label.GetTextFrame().requestedBounds = new Rectangle(DrawingUtils.RoundToInt((double)x), DrawingUtils.RoundToInt((double)y), DrawingUtils.CeilingToInt((double)size.Width), DrawingUtils.CeilingToInt((double)size.Height));
            label.GetTextFrame().UpdateBounds();
            DataLabelRenderer.DrawLabel(graphics, chart.GetPrimaryAxis(), allSeries, seriesIndex, pointIndex, label.GetTextFrame().bounds);
            bool hidden = label.GetTextFrame().IsTextEmpty() && label.GetTextFrame().IsAutoText();
            if (series.HasLeaderLines() && !hidden) {
                DataLabelRenderer.DrawConnector(graphics, series.GetLeaderLines(), label.GetTextFrame().bounds, leaderPoint, 4f, RectangleF.Empty, 0);
            }
        }
    }
    /// <summary>
    /// Second pass over CollectBandSegments and CollectSplinePoints entries. It centres each label
    /// on the segment's projected centre, draws it, and runs a leader line to the segment's front
    /// at mid-length. The line ends on the upper edge when the label's middle is at or above the
    /// front's middle, and on the lower edge otherwise.
    /// </summary>
    internal static void PlaceLeaderLabels(RenderContext graphics, ChartTitle chart, ArrayList entries) {
        FormatConditionList allSeries = chart.GetCanvas();
        for (int i = 0; i < entries.Count; i++) {
            object[] entry = (object[])entries[i];
            int seriesIndex = (int)entry[0];
            int pointIndex = (int)entry[1];
            PointF center = (PointF)entry[2];
            PointF frontStart = (PointF)entry[3];
            PointF frontEnd = (PointF)entry[4];
            ChartSeriesNode series = allSeries.GetConditionAt(seriesIndex);
            DataLabel3 label = series.GetSeriesCollection().GetPoint(pointIndex).GetLabel2();
            DataLabelRenderer.AttachDataLabels(chart, seriesIndex, pointIndex, false);
            SizeF size = DataLabelRenderer.MeasureLabel(graphics, chart.GetPrimaryAxis(), allSeries, seriesIndex, pointIndex, (int)chart.GetHeaderText().GetWidth(), i);
            label.GetTextFrame().requestedBounds = new Rectangle(DrawingUtils.RoundToInt((double)(center.X - size.Width / 2f)), DrawingUtils.RoundToInt((double)(center.Y - size.Height / 2f)), DrawingUtils.CeilingToInt((double)size.Width), DrawingUtils.CeilingToInt((double)size.Height));
            label.GetTextFrame().UpdateBounds();
            DataLabelRenderer.DrawLabel(graphics, chart.GetPrimaryAxis(), allSeries, seriesIndex, pointIndex, label.GetTextFrame().bounds);
            bool hidden = label.GetTextFrame().IsTextEmpty() && label.GetTextFrame().IsAutoText();
            if (series.HasLeaderLines() && !hidden) {
                float labelMiddle = label.GetTextFrame().bounds.Y + label.GetTextFrame().bounds.Height / 2f;
                float frontMiddle = (frontStart.Y + frontEnd.Y) / 2f;
                // The leader's X always comes from frontStart; only Y switches to frontEnd. Screen
                // Y grows downward, so a larger labelMiddle means the label sits lower.
                PointF leaderPoint = new PointF(frontStart.X, frontStart.Y);
                if (labelMiddle > frontMiddle) {
                    leaderPoint.Y = frontEnd.Y;
                }
                DataLabelRenderer.DrawConnector(graphics, series.GetLeaderLines(), label.GetTextFrame().bounds, leaderPoint, 4f, RectangleF.Empty, 0);
            }
        }
    }
    /// <summary>
    /// Draws one 3D bar or segment in the shape given by the series' GetMarkerStyle: box and
    /// pyramid kinds through DrawBox, cylinder and cone kinds through DrawCylinder, and other
    /// styles not at all. Tapering shapes get cross-section scale factors, where 1 is full size and
    /// 0 a point. DrawBox and DrawCylinder take them with endScale first, so startScale here sizes
    /// the value end and endScale the base end.
    /// </summary>
    private static void Draw3DBar(RenderContext graphics, ChartElement3 point, ChartTitle chart, float top, float barHeight, float depth, float left, float length, double stackedEnd) {
        double startScale, endScale;
        ChartSeriesNode series = point.GetSource().GetSeries();
        startScale = 1d;
        endScale = 1d;
        switch (series.GetMarkerStyle()) {
        default:
            return;
        // A box keeps full size at both ends.
        case SeriesKind2.Box:
            DrawBox(graphics, point, chart, top, barHeight, depth, left, length, (float)startScale, (float)endScale);
            return;
        case SeriesKind2.Pyramid:
            // For stacked series the segment is a slice of one pyramid spanning the sum of
            // same-signed values at this point. Example: positive sum 100, value 30 and stackedEnd
            // 50 give startScale (100 - 50)/100 = 0.5 at the value end and endScale (100 - 20)/100
            // = 0.8 at the base end. A zero sum keeps full size.
            if (series.IsStacked() || series.IsPercentStacked()) {
                double positiveSum, negativeSum;
                ChartGeometry.SumSeriesSigns(series.GetDisplayOptions(), point.GetIndex(), out positiveSum, out negativeSum);
                if (point.GetMargin() > 0d) {
                    startScale = positiveSum == 0d ? 1d : (positiveSum - stackedEnd) / positiveSum;
                    endScale = positiveSum == 0d ? 1d : (positiveSum - (stackedEnd - point.GetMargin())) / positiveSum;
                } else {
                    startScale = negativeSum == 0d ? 1d : (negativeSum - stackedEnd) / negativeSum;
                    endScale = negativeSum == 0d ? 1d : (negativeSum - (stackedEnd - point.GetMargin())) / negativeSum;
                }
            } else {
                // An unstacked pyramid shrinks to a point at the value end and keeps full size at
                // the base.
                startScale = 0d;
            }
            DrawBox(graphics, point, chart, top, barHeight, depth, left, length, (float)startScale, (float)endScale);
            return;
        case SeriesKind2.PyramidToMax:
            // Stacked series scale against the extremes from ComputeExtremes rather than the sign
            // sums; percent-stacked series use the sign sums as Pyramid does.
            if (series.IsStacked()) {
                double maxSum, minSum;
                ChartGeometry.ComputeExtremes(series.GetDisplayOptions(), point.GetIndex(), out maxSum, out minSum);
                if (point.GetMargin() > 0d) {
                    startScale = maxSum == 0d ? 1d : (maxSum - stackedEnd) / maxSum;
                    endScale = maxSum == 0d ? 1d : (maxSum - (stackedEnd - point.GetMargin())) / maxSum;
                } else {
                    startScale = minSum == 0d ? 1d : (minSum - stackedEnd) / minSum;
                    endScale = minSum == 0d ? 1d : (minSum - (stackedEnd - point.GetMargin())) / minSum;
                }
            } else if (series.IsPercentStacked()) {
                double positiveSum, negativeSum;
                ChartGeometry.SumSeriesSigns(series.GetDisplayOptions(), point.GetIndex(), out positiveSum, out negativeSum);
                if (point.GetMargin() > 0d) {
                    startScale = positiveSum == 0d ? 1d : (positiveSum - stackedEnd) / positiveSum;
                    endScale = positiveSum == 0d ? 1d : (positiveSum - (stackedEnd - point.GetMargin())) / positiveSum;
                } else {
                    startScale = negativeSum == 0d ? 1d : (negativeSum - stackedEnd) / negativeSum;
                    endScale = negativeSum == 0d ? 1d : (negativeSum - (stackedEnd - point.GetMargin())) / negativeSum;
                }
            } else {
                // Unstacked: the value end is sized by ComputeOverflowRatio and the base kept at
                // full size.
                startScale = (float)ChartGeometry.ComputeOverflowRatio(point);
                endScale = 1d;
            }
            DrawBox(graphics, point, chart, top, barHeight, depth, left, length, (float)startScale, (float)endScale);
            return;
        // A cylinder keeps full size at both ends.
        case SeriesKind2.Cylinder:
            DrawCylinder(graphics, point, chart, top, barHeight, depth, left, length, (float)startScale, (float)endScale);
            return;
        // Cones taper exactly like pyramids but are drawn round through DrawCylinder.
        case SeriesKind2.Cone:
            if (series.IsStacked() || series.IsPercentStacked()) {
                double positiveSum, negativeSum;
                ChartGeometry.SumSeriesSigns(series.GetDisplayOptions(), point.GetIndex(), out positiveSum, out negativeSum);
                if (point.GetMargin() > 0d) {
                    startScale = positiveSum == 0d ? 1d : (positiveSum - stackedEnd) / positiveSum;
                    endScale = positiveSum == 0d ? 1d : (positiveSum - (stackedEnd - point.GetMargin())) / positiveSum;
                } else {
                    startScale = negativeSum == 0d ? 1d : (negativeSum - stackedEnd) / negativeSum;
                    endScale = negativeSum == 0d ? 1d : (negativeSum - (stackedEnd - point.GetMargin())) / negativeSum;
                }
            } else {
                startScale = 0d;
            }
            DrawCylinder(graphics, point, chart, top, barHeight, depth, left, length, (float)startScale, (float)endScale);
            return;
        // Same scale rules as PyramidToMax, drawn round.
        case SeriesKind2.ConeToMax:
            if (series.IsStacked()) {
                double maxSum, minSum;
                ChartGeometry.ComputeExtremes(series.GetDisplayOptions(), point.GetIndex(), out maxSum, out minSum);
                if (point.GetMargin() > 0d) {
                    startScale = maxSum == 0d ? 1d : (maxSum - stackedEnd) / maxSum;
                    endScale = maxSum == 0d ? 1d : (maxSum - (stackedEnd - point.GetMargin())) / maxSum;
                } else {
                    startScale = minSum == 0d ? 1d : (minSum - stackedEnd) / minSum;
                    endScale = minSum == 0d ? 1d : (minSum - (stackedEnd - point.GetMargin())) / minSum;
                }
            } else if (series.IsPercentStacked()) {
                double positiveSum, negativeSum;
                ChartGeometry.SumSeriesSigns(series.GetDisplayOptions(), point.GetIndex(), out positiveSum, out negativeSum);
                if (point.GetMargin() > 0d) {
                    startScale = positiveSum == 0d ? 1d : (positiveSum - stackedEnd) / positiveSum;
                    endScale = positiveSum == 0d ? 1d : (positiveSum - (stackedEnd - point.GetMargin())) / positiveSum;
                } else {
                    startScale = negativeSum == 0d ? 1d : (negativeSum - stackedEnd) / negativeSum;
                    endScale = negativeSum == 0d ? 1d : (negativeSum - (stackedEnd - point.GetMargin())) / negativeSum;
                }
            } else {
                startScale = (float)ChartGeometry.ComputeOverflowRatio(point);
                endScale = 1d;
            }
            DrawCylinder(graphics, point, chart, top, barHeight, depth, left, length, (float)startScale, (float)endScale);
            return;
        }
    }
    /// <summary>
    /// Builds the eight corners of a box or frustum, bottom ring 0-3 and top ring 4-7, then fills
    /// the faces facing the viewer. Its parameter startScale sizes the end at left and endScale the
    /// end at left + length. The four bottom corners are appended to the point's GetPoints list and
    /// the four top corners to GetLabels.
    /// </summary>
    private static void DrawBox(RenderContext graphics, ChartElement3 point, ChartTitle chart, float top, float barHeight, float depth, float left, float length, float endScale, float startScale) {
        BrushFactory3 fill = point.GetLineFormat();
        FillFormat3 outline = point.GetFillFormat();
        PointF[] corners = new PointF[8];
        DrawingUtils.ProcessPoints(corners);
        float centerX = chart.GetHeaderText().GetCenterX();
        float x = left;
        // farOffset places the second depth corner at index 3 for the left end and at 2 for the
        // right end, keeping the ring order 0, 1, 2, 3.
        int farOffset = 3;
        float scaledDepth = depth * startScale;
        float scaledHeight = barHeight * startScale;
        // Keeps a scaled cross-section centred on the bar's middle. Example: barHeight 20 and
        // scale 0.5 give y = top - 5 and height 10, spanning top - 15 to top - 5 around the same
        // centre, top - 10.
        float y = top - barHeight * (1f - startScale) / 2f;
        for (int side = 0; side < 2; side++) {
            float offset;
            // The projected corners used depend on whether the end lies left or right of the
            // dimensions' centre column, as in GetFrontPoint.
            if (x <= centerX) {
                offset = 2f * (centerX - x);
                corners[side] = ChartGeometry.RotatedCornerPoint(chart, y, offset, scaledDepth, 0);
                corners[side + 4].X = corners[side].X;
                corners[side + 4].Y = corners[side].Y - scaledHeight;
                corners[side + farOffset] = ChartGeometry.RotatedCornerPoint(chart, y, offset, scaledDepth, 3);
                corners[side + farOffset + 4].X = corners[side + farOffset].X;
                corners[side + farOffset + 4].Y = corners[side + farOffset].Y - scaledHeight;
            } else {
                offset = 2f * (x - centerX);
                corners[side] = ChartGeometry.RotatedCornerPoint(chart, y, offset, scaledDepth, 1);
                corners[side + 4].X = corners[side].X;
                corners[side + 4].Y = corners[side].Y - scaledHeight;
                corners[side + farOffset] = ChartGeometry.RotatedCornerPoint(chart, y, offset, scaledDepth, 2);
                corners[side + farOffset + 4].X = corners[side + farOffset].X;
                corners[side + farOffset + 4].Y = corners[side + farOffset].Y - scaledHeight;
            }
            // After the first pass, the values switch to the far end at x + length with endScale.
            farOffset = 1;
            x += length;
            y = top - barHeight * (1f - endScale) / 2f;
            scaledDepth = depth * endScale;
            scaledHeight = barHeight * endScale;
        }
        point.GetPoints().Add(new PointF(corners[0].X, corners[0].Y));
        point.GetPoints().Add(new PointF(corners[1].X, corners[1].Y));
        point.GetPoints().Add(new PointF(corners[2].X, corners[2].Y));
        point.GetPoints().Add(new PointF(corners[3].X, corners[3].Y));
        point.GetLabels().Add(new PointF(corners[4].X, corners[4].Y));
        point.GetLabels().Add(new PointF(corners[5].X, corners[5].Y));
        point.GetLabels().Add(new PointF(corners[6].X, corners[6].Y));
        point.GetLabels().Add(new PointF(corners[7].X, corners[7].Y));
        // A box with length fills its front face (0,1,5,4) at full shade and its top face at
        // 0.6666667, then outlines both. Fills come before outlines so the strokes stay visible.
        if (length != 0f) {
            GraphicsPath front = new GraphicsPath();
            front.AddPolygon(new PointF[]{corners[0], corners[1], corners[5], corners[4]});
            fill.Fill(front);
            GraphicsPath topFace = new GraphicsPath();
            topFace.AddPolygon(new PointF[]{corners[4], corners[5], corners[6], corners[7]});
            fill.Fill(topFace, 0.6666667f);
            outline.Draw(front);
            outline.Draw(topFace);
        }
        // A positive length shows the end face at the right (1,2,6,5) at shade 0.5. A negative
        // length shows the face at the left (0,3,7,4) at shade 0. A zero length draws only that
        // left face, at shade 0.5.
        if (length > 0f) {
            GraphicsPath endFace = new GraphicsPath();
            endFace.AddPolygon(new PointF[]{corners[1], corners[2], corners[6], corners[5]});
            fill.Fill(endFace, 0.5f);
            outline.Draw(endFace);
            return;
        }
        if (length < 0f) {
            GraphicsPath startFace = new GraphicsPath();
            startFace.AddPolygon(new PointF[]{corners[0], corners[3], corners[7], corners[4]});
            fill.Fill(startFace, 0f);
            outline.Draw(startFace);
            return;
        }
        GraphicsPath flatFace = new GraphicsPath();
        flatFace.AddPolygon(new PointF[]{corners[0], corners[3], corners[7], corners[4]});
        fill.Fill(flatFace, 0.5f);
        outline.Draw(flatFace);
    }
    /// <summary>
    /// Draws a cylinder or cone segment between two elliptical cross-sections: the one at left
    /// sized by the parameter startScale, and the one at left + length by endScale. Each ellipse is
    /// sampled at whole degrees, the visible side is shaded in strips, and the caps and outlines
    /// are drawn last.
    /// </summary>
    private static void DrawCylinder(RenderContext graphics, ChartElement3 point, ChartTitle chart, float top, float barHeight, float depth, float left, float length, float endScale, float startScale) {
        BrushFactory3 fill = point.GetLineFormat();
        float startX = left;
        float centerX = chart.GetHeaderText().GetCenterX();
        Hashtable startEllipse = new Hashtable();
        Hashtable endEllipse = new Hashtable();
        float middleY = top - barHeight / 2f;
        // For each angle from 0 to 90 the four symmetric ellipse points are computed. Keys
        // 180-angle and 180+angle use corner 0 or 1, and keys angle and 360-angle use corner 3 or
        // 2. Duplicate keys (180 at angle 0, 90 and 270 at angle 90) are skipped, leaving the 361
        // keys 0..360.
        for (int angle = 0; angle <= 90; angle++) {
            double radians = angle * 3.141592653589793 / 180d;
            // The depth radius shrinks with cos and the vertical offset grows with sin. At angle 0
            // the radius is the full scaled depth and the upper and lower Y equal middleY; at 90
            // the radius is 0 and the points sit barHeight*scale/2 above and below the middle.
            float radiusDepth = (float)(depth * startScale * Math.Cos(radians));
            float upperY = (float)(middleY - barHeight * startScale / 2f * Math.Sin(radians));
            float lowerY = (float)(middleY + barHeight * startScale / 2f * Math.Sin(radians));
            float offset;
            if (startX <= centerX) {
                offset = 2f * (centerX - startX);
                if (!startEllipse.ContainsKey(180 - angle)) {
                    startEllipse.Add(180 - angle, ChartGeometry.RotatedCornerPoint(chart, upperY, offset, radiusDepth, 0));
                }
                if (!startEllipse.ContainsKey(180 + angle)) {
                    startEllipse.Add(180 + angle, ChartGeometry.RotatedCornerPoint(chart, lowerY, offset, radiusDepth, 0));
                }
                if (!startEllipse.ContainsKey(angle)) {
                    startEllipse.Add(angle, ChartGeometry.RotatedCornerPoint(chart, upperY, offset, radiusDepth, 3));
                }
                if (!startEllipse.ContainsKey(360 - angle)) {
                    startEllipse.Add(360 - angle, ChartGeometry.RotatedCornerPoint(chart, lowerY, offset, radiusDepth, 3));
                }
            } else {
                offset = 2f * (startX - centerX);
                if (!startEllipse.ContainsKey(180 - angle)) {
                    startEllipse.Add(180 - angle, ChartGeometry.RotatedCornerPoint(chart, upperY, offset, radiusDepth, 1));
                }
                if (!startEllipse.ContainsKey(180 + angle)) {
                    startEllipse.Add(180 + angle, ChartGeometry.RotatedCornerPoint(chart, lowerY, offset, radiusDepth, 1));
                }
                if (!startEllipse.ContainsKey(angle)) {
                    startEllipse.Add(angle, ChartGeometry.RotatedCornerPoint(chart, upperY, offset, radiusDepth, 2));
                }
                if (!startEllipse.ContainsKey(360 - angle)) {
                    startEllipse.Add(360 - angle, ChartGeometry.RotatedCornerPoint(chart, lowerY, offset, radiusDepth, 2));
                }
            }
            float endX = startX + length;
            float endRadiusDepth = (float)(depth * endScale * Math.Cos(radians));
            upperY = (float)(middleY - barHeight * endScale / 2f * Math.Sin(radians));
            lowerY = (float)(middleY + barHeight * endScale / 2f * Math.Sin(radians));
            if (endX <= centerX) {
                offset = 2f * (centerX - endX);
                if (!endEllipse.ContainsKey(180 - angle)) {
                    endEllipse.Add(180 - angle, ChartGeometry.RotatedCornerPoint(chart, upperY, offset, endRadiusDepth, 0));
                }
                if (!endEllipse.ContainsKey(180 + angle)) {
                    endEllipse.Add(180 + angle, ChartGeometry.RotatedCornerPoint(chart, lowerY, offset, endRadiusDepth, 0));
                }
                if (!endEllipse.ContainsKey(angle)) {
                    endEllipse.Add(angle, ChartGeometry.RotatedCornerPoint(chart, upperY, offset, endRadiusDepth, 3));
                }
                if (!endEllipse.ContainsKey(360 - angle)) {
                    endEllipse.Add(360 - angle, ChartGeometry.RotatedCornerPoint(chart, lowerY, offset, endRadiusDepth, 3));
                }
            } else {
                offset = 2f * (endX - centerX);
                if (!endEllipse.ContainsKey(180 - angle)) {
                    endEllipse.Add(180 - angle, ChartGeometry.RotatedCornerPoint(chart, upperY, offset, endRadiusDepth, 1));
                }
                if (!endEllipse.ContainsKey(180 + angle)) {
                    endEllipse.Add(180 + angle, ChartGeometry.RotatedCornerPoint(chart, lowerY, offset, endRadiusDepth, 1));
                }
                if (!endEllipse.ContainsKey(angle)) {
                    endEllipse.Add(angle, ChartGeometry.RotatedCornerPoint(chart, upperY, offset, endRadiusDepth, 2));
                }
                if (!endEllipse.ContainsKey(360 - angle)) {
                    endEllipse.Add(360 - angle, ChartGeometry.RotatedCornerPoint(chart, lowerY, offset, endRadiusDepth, 2));
                }
            }
        }
        // Start-ellipse points go to the point's GetLabels list and end-ellipse points to
        // GetPoints, keys 0 to 359 each.
        for (int angle = 0; angle < 360; angle++) {
            point.GetLabels().Add(startEllipse[angle]);
            point.GetPoints().Add(endEllipse[angle]);
        }
        PointF startBottom, startTop;
        int startBottomAngle, startTopAngle;
        // The highest and lowest points of each ellipse bound the visible side, and their keys
        // also select the arc that DrawCurveRange draws.
        FindVerticalExtremes(startEllipse, out startBottom, out startTop, out startBottomAngle, out startTopAngle);
        PointF endBottom, endTop;
        int endBottomAngle, endTopAngle;
        FindVerticalExtremes(endEllipse, out endBottom, out endTop, out endBottomAngle, out endTopAngle);
        // The visible side is walked from 90 - rotation to 270 - rotation degrees, where rotation
        // is chart.GetGap(), in 7.5-degree strips. The first strip starts at the ellipses' top
        // points and the last ends at their bottom points.
        if (length != 0f) {
            int firstAngle = 90;
            int lastAngle = 270;
            float shade = 0.5f;
            int rotation = chart.GetGap();
            float step = 7.5f;
            float angle = firstAngle - rotation;
            while (angle <= lastAngle - rotation) {
                // Keys are the angle truncated to whole degrees, so 97.5 reads key 97.
                int key = (int)(angle % 360f);
                PointF nearFrom = (PointF)startEllipse[key];
                PointF farFrom = (PointF)endEllipse[key];
                if (angle == firstAngle - rotation) {
                    nearFrom = startTop;
                    farFrom = endTop;
                }
                float span = step;
                // Some strips are doubled to 15 degrees: at 120 degrees when rotation is at most
                // 30, at 165, and at 210 when rotation exceeds 30. Precedence groups the test as
                // (a && b) || (c || (d && e)).
                if (angle - firstAngle == 30f && rotation <= 30 || (angle - firstAngle == 75f || angle - firstAngle == 120f && rotation > 30)) {
                    span = 2f * step;
                }
                // When rotation is not a multiple of 7.5, the first strip is shortened to the
                // remainder so later strips land on the 7.5 grid. Example: rotation 20 starts at
                // 70 with a 5-degree strip that reaches 75.
                if (angle == firstAngle - rotation && rotation % step != 0f) {
                    span = rotation % step;
                }
                // The strip end is capped at the last angle, and a strip reaching it ends on the
                // bottom extremes.
                int nextKey = angle + span > lastAngle - rotation ? (lastAngle - rotation) % 360 : (int)((angle + span) % 360f);
                PointF nearTo = (PointF)startEllipse[nextKey];
                PointF farTo = (PointF)endEllipse[nextKey];
                if (angle + span >= lastAngle - rotation) {
                    nearTo = startBottom;
                    farTo = endBottom;
                }
                GraphicsPath face = new GraphicsPath();
                face.AddLine(nearFrom, nearTo);
                face.AddLine(nearTo, farTo);
                face.AddLine(farTo, farFrom);
                face.AddLine(farFrom, nearFrom);
                // Shade rises linearly with the angle past 90 and then falls, peaking 30 degrees
                // past when rotation is 0..30 and 120 degrees past otherwise. Example: with
                // rotation 0 the strip at 90 gets 0.9166667 and the one at 120 reaches 1.
                if (rotation >= 0 && rotation <= 30) {
                    if (angle - firstAngle <= 30f) {
                        shade = 0.9166667f + 0.5f * ((angle - firstAngle) / 180f);
                    } else {
                        shade = 1.0833334f - 0.5f * ((angle - firstAngle) / 180f);
                    }
                } else if (angle - firstAngle <= 120f) {
                    shade = 0.6666666f + 0.5f * ((angle - firstAngle) / 180f);
                } else {
                    shade = 1.3333334f - 0.5f * ((angle - firstAngle) / 180f);
                }
                // A shade of exactly 1 is lowered slightly before it is passed to CreateBrush and
                // Fill.
                if (shade == 1f) {
                    shade -= 0.011111111f;
                }
                // The four edges are stroked with a brush of the strip's own shade before the
                // fill, which covers hairline seams between neighbouring strips.
                LinePen pen = new LinePen(fill.CreateBrush(face, shade, BrushWrapMode.Tile));
                graphics.DrawLine(pen, nearFrom, farFrom);
                graphics.DrawLine(pen, nearTo, farTo);
                graphics.DrawLine(pen, farTo, farFrom);
                graphics.DrawLine(pen, nearFrom, nearTo);
                fill.Fill(face, shade);
                // Together the two updates advance the angle by span.
                angle += span - step;
                angle += step;
            }
        }
        // The full ellipses, keys 0 to 360, are turned into curves for the caps.
        FillFormat3 outline = point.GetFillFormat();
        PointF[] startCurve = new PointF[startEllipse.Count];
        PointF[] endCurve = new PointF[endEllipse.Count];
        DrawingUtils.ProcessPoints(startCurve);
        DrawingUtils.ProcessPoints(endCurve);
        // The arrays hold Count elements, 361, indexed directly by key.
        for (int angle = 0; angle <= 360; angle++) {
            startCurve[angle] = (PointF)startEllipse[angle];
            endCurve[angle] = (PointF)endEllipse[angle];
        }
        GraphicsPath startPath = new GraphicsPath();
        startPath.AddCurve(startCurve);
        GraphicsPath endPath = new GraphicsPath();
        endPath.AddCurve(endCurve);
        // With a nonzero chart rotation a cap is filled. A positive length fills the end ellipse
        // at 0.7 and draws the start ellipse's arc between its bottom and top keys. A negative
        // length fills the start ellipse at 0 and draws an arc of the end ellipse using the start
        // ellipse's keys. A zero length fills only the start ellipse. Without rotation each
        // ellipse is drawn edge-on as a line between its extremes.
        if (chart.GetRotation() != 0) {
            if (length > 0f) {
                fill.Fill(endPath, 0.7f);
                outline.Draw(endPath);
                ChartGeometry.DrawCurveRange(graphics, point, startBottomAngle, startTopAngle, startEllipse);
            } else if (length < 0f) {
                fill.Fill(startPath, 0f);
                outline.Draw(startPath);
                ChartGeometry.DrawCurveRange(graphics, point, startBottomAngle, startTopAngle, endEllipse);
            } else {
                fill.Fill(startPath, 0.7f);
                outline.Draw(startPath);
            }
        } else {
            outline.Draw(startTop.X, startTop.Y, startBottom.X, startBottom.Y);
            outline.Draw(endTop.X, endTop.Y, endBottom.X, endBottom.Y);
        }
        // Silhouette lines join the two ellipses' top points and their bottom points.
        if (length != 0f) {
            outline.Draw(startTop.X, startTop.Y, endTop.X, endTop.Y);
            outline.Draw(startBottom.X, startBottom.Y, endBottom.X, endBottom.Y);
        }
    }
    /// <summary>
    /// Scans a table of points for the one with the largest Y (lowest on screen) and the one with
    /// the smallest Y (highest), returning them with their keys. On ties, the first point in the
    /// table's enumeration order wins, and Hashtable does not define that order. PointF.Empty
    /// doubles as "not yet found", so an empty table returns Empty points and keys of 0.
    /// </summary>
    private static void FindVerticalExtremes(Hashtable points, out PointF bottom, out PointF top, out int bottomKey, out int topKey) {
        bottom = PointF.Empty;
        top = PointF.Empty;
        bottomKey = 0;
        topKey = 0;
        IDictionaryEnumerator enumerator = points.GetEnumerator();
        while (enumerator.MoveNext()) {
            PointF candidate = (PointF)enumerator.Value;
            if (bottom == PointF.Empty || candidate.Y > bottom.Y) {
                bottom = candidate;
                bottomKey = (int)enumerator.Key;
            }
            if (top == PointF.Empty || candidate.Y < top.Y) {
                top = candidate;
                topKey = (int)enumerator.Key;
            }
        }
    }
}
