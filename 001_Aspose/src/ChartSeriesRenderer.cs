/// <summary>
/// Lays out and paints horizontal bar charts, in flat 2D and in 3D. The 2D layout methods cover
/// clustered, stacked and percent-stacked bars, each with a date-axis twin that places bars by date
/// slot instead of by point index. For one series they turn every point into a pixel rectangle in
/// the plot area and paint it through DrawBar. Stacked layouts can link consecutive bars with
/// DrawSeriesConnector, and all of them return object[] label entries that DrawBarLabels later
/// places and paints through PositionBarLabel. The 3D plot methods walk every visible series per
/// category, draw box, pyramid, cylinder or cone shapes via DrawBarShape, DrawBox and DrawCylinder,
/// and paint labels last with Draw3DLabels; stacked 3D segments are queued per category and drawn
/// in the order InsertByEndPosition gives. Every member is static and the struct holds no fields,
/// so all state travels through arguments and the returned lists.
/// </summary>
internal struct ChartSeriesRenderer {
    /// <summary>
    /// Lays out one series as clustered horizontal bars. Each category gets a slot of equal height,
    /// and the series takes its own band inside that slot according to its order. The bar runs from
    /// axisPosition to the pixel that the point's value maps to, measured against crossValue. Bars
    /// are painted at once, but labels are only collected and returned as object[] {seriesIndex,
    /// pointIndex, unclipped RectangleF, outside flag}. Points that are null, or whose GetLocked()
    /// is true, produce neither a bar nor an entry.
    /// </summary>
    internal static System.Collections.ArrayList LayoutClusteredBars(RenderContext context, ChartContext2 chart, ChartSeries series, System.Drawing.Rectangle plotArea, float axisPosition, double crossValue, int categoryCount) {
        AxisGroup axisGroup = series.aqgv();
        ChartType2 barType = ChartType2.Bar;
        SeriesCollection2 allSeries = chart.bldj();
        SheetComponentSet categoryAxis;
        SheetComponentSet valueAxis;
        int clusterCount;
        // The series' axis group picks the primary pair (bldd, bldl) or the secondary pair (blde,
        // bldm). It also picks the group passed to bqam, so every axis and count below belongs to
        // that one group.
        if (axisGroup == AxisGroup.Primary) {
            categoryAxis = chart.bldd();
            valueAxis = chart.bldl();
            // clusterCount is the number the bar-height formula divides the slot by. With
            // clusterCount 1 the overlap term vanishes, and the slot holds one bar plus its gap.
            clusterCount = allSeries.bqam(AxisGroup.Primary, ChartType2.Bar);
        } else {
            categoryAxis = chart.blde();
            valueAxis = chart.bldm();
            clusterCount = allSeries.bqam(AxisGroup.Secondary, ChartType2.Bar);
        }
        // A date category axis places bars by elapsed date units rather than by point index. The
        // whole job is handed to the date variant, which computes its own slots and returns the
        // label list itself.
        if (categoryAxis.bskl() == AxisKind.Date) {
            return LayoutClusteredBarsOnDateAxis(context, chart, series, plotArea, axisPosition, crossValue);
        }
        // When bskp() is true, the axis bounds, the major unit and the crossing value all pass
        // through DrawingUtils.Log10Safe before use. Every pixel length below is then a fraction
        // of the converted range, maxValue - minValue.
        double maxValue = valueAxis.bskp() ? DrawingUtils.Log10Safe(valueAxis.bskw()) : valueAxis.bskw();
        double minValue = valueAxis.bskp() ? DrawingUtils.Log10Safe(valueAxis.bsla()) : valueAxis.bsla();
        double majorUnit = valueAxis.bskp() ? DrawingUtils.Log10Safe(valueAxis.bsku()) : valueAxis.bsku();
        crossValue = valueAxis.bskp() ? DrawingUtils.Log10Safe(crossValue) : crossValue;
        // Both ratios are percentages turned into fractions: a GetBarGap() of 50 gives 0.5 and a
        // GetOpacity() of 150 gives 1.5. They feed the overlap and gap terms of the bar-height
        // formula.
        float overlapRatio = series.GetBarGap() / 100f;
        float gapRatio = series.GetOpacity() / 100f;
        System.Collections.ArrayList labels = new System.Collections.ArrayList();
        int slotCount = 0;
        // With bski() true or the legend visible, each category owns a full slot. Otherwise
        // categories sit on slot boundaries, so n categories need n - 1 slots. The floor of 1
        // keeps a single category from giving zero slots and a division by zero: 5 categories give
        // 4 slots, and 1 category gives 1.
        if (categoryAxis.bski() || chart.IsLegendVisible()) {
            slotCount = categoryCount;
        } else {
            slotCount = categoryCount - 1;
            if (slotCount == 0) {
                slotCount = 1;
            }
        }
        // Example: a 300 px high plot with 4 slots gives a slotHeight of 75.
        double slotHeight = (double)plotArea.Height / (double)slotCount;
        // seriesOrder is this series' position among the group's bar series and sets how far its
        // band is pushed inside each slot. seriesIndex is the series' own index, which goes into
        // label entries and the colour lookup.
        int seriesOrder = allSeries.bqam((DataPoint)series, axisGroup, barType);
        int seriesIndex = series.GetIndex();
        EntryCollection9 points = series.azbe();
        for (int pointIndex = 0; pointIndex < points.Count; pointIndex++) {
            ChartBuilder point = points.ItemAt(pointIndex);
            // The slot is split so that clusterCount bands, each overlapping the next by
            // overlapRatio of a bar, plus one gap of gapRatio bars fill it exactly. Example:
            // slotHeight 75, clusterCount 3, overlapRatio 0.5 and gapRatio 1.5 give 75 / (3 - 1 +
            // 1.5) = 21.43. The step between bands is 21.43 - 10.71 = 10.71, the gap is 32.14, and
            // 21.43 + 2 * 10.71 + 32.14 = 75.
            float barHeight = (float)slotHeight / (clusterCount - overlapRatio * (clusterCount - 1) + gapRatio);
            float overlap = barHeight * overlapRatio;
            float gap = barHeight * gapRatio;
            float seriesOffset = seriesOrder * (barHeight - overlap);
            // top starts as an offset inside the plot, counted from the start of the point's slot:
            // half the gap, then the series band. With the figures above, series order 1 at point
            // 2 gives 150 + 16.07 + 10.71, about 176.8.
            float top = (float)slotHeight * pointIndex + gap / 2f + seriesOffset;
            // Without full slots, each category is centred on a slot boundary instead of inside a
            // slot, so the offset moves back half a slot. The first and last bars then straddle
            // the plot edges and are trimmed by the clipping further down.
            if (!categoryAxis.bski() && !chart.IsLegendVisible()) {
                top -= (float)(slotHeight / 2d);
            }
            // When categoryAxis.bskq() is false, the offset is measured up from the bottom edge
            // and barHeight is subtracted to reach the top edge, so point 0 ends up lowest. When
            // it is true, the offset is measured down from plotArea.Y.
            if (!categoryAxis.bskq()) {
                top = plotArea.Y + plotArea.Height - top - barHeight;
            } else {
                top = plotArea.Y + top;
            }
            // A null or locked point is skipped entirely. Its band stays empty and it adds no
            // label entry.
            if (point != null && !point.GetLocked()) {
                // GetMargin() supplies the point's value for every length, error amount and label
                // decision in this branch.
                double value = point.GetMargin();
                // The sign carries the direction: the width is positive when the value is below
                // crossValue and negative when it is above. Example: crossValue 0, value 50, a
                // range of 0 to 100 and a 400 px plot give -200. The sign is resolved only after
                // the error bar has used it.
                float barWidth = (float)((crossValue - value) / (maxValue - minValue) * plotArea.Width);
                // A bar narrower than a pixel is widened to 1 px (or -1 px) so it stays visible.
                // The exception is a bar under 0.1 px whose major unit exceeds the value more than
                // 1e8 times; that bar becomes zero. With a positive major unit, a value of 0 gives
                // an infinite ratio and so always becomes zero. The positive side at the next
                // check uses 1e7 instead.
                if (barWidth < 0f && barWidth > -1f) {
                    if (System.Math.Abs(barWidth) < 0.1 && majorUnit / System.Math.Abs(value) > 1e+08) {
                        barWidth = 0f;
                    } else {
                        barWidth = -1f;
                    }
                }
                if (barWidth > 0f && barWidth < 1f) {
                    if (System.Math.Abs(barWidth) < 0.1 && majorUnit / System.Math.Abs(value) > 1e+07) {
                        barWidth = 0f;
                    } else {
                        barWidth = 1f;
                    }
                }
                // A zero-width bar is not painted, but it still gets a label entry below.
                bool isZero = false;
                if (barWidth == 0f) {
                    isZero = true;
                }
                // Error amounts are in value units. FixedValue uses vgb() for both directions, and
                // Percentage takes vgb() percent of the point's value. Custom reads this point's
                // entries from the vgd() and vge() lists through vfx, using 0 when a list is
                // shorter than pointIndex + 1. Any other mode leaves both amounts at 0.
                DataLabel4 errorBar = series.azba();
                System.Drawing.PointF errorOrigin = new System.Drawing.PointF(axisPosition, top + barHeight / 2f);
                double plusAmount = 0d;
                double minusAmount = 0d;
                float plusLength = 0f;
                float minusLength = 0f;
                if (errorBar != null) {
                    switch (errorBar.vgf()) {
                    case LabelValueMode.FixedValue:
                        plusAmount = errorBar.vgb();
                        minusAmount = plusAmount;
                        break;
                    case LabelValueMode.Percentage:
                        plusAmount = errorBar.vgb() * value / 100d;
                        minusAmount = plusAmount;
                        break;
                    case LabelValueMode.Custom:
                        plusAmount = errorBar.vgd().Count > pointIndex ? errorBar.vfx(errorBar.vgd()[pointIndex]) : 0d;
                        minusAmount = errorBar.vge().Count > pointIndex ? errorBar.vfx(errorBar.vge()[pointIndex]) : 0d;
                        break;
                    }
                    // Amounts are scaled with the same pixels per unit as the bar: with a range of
                    // 100 and a width of 400, an amount of 5 becomes 20 px.
                    plusLength = (float)plusAmount / (float)(maxValue - minValue) * plotArea.Width;
                    minusLength = (float)minusAmount / (float)(maxValue - minValue) * plotArea.Width;
                    // The origin starts on the axis at the bar's vertical middle and moves to the
                    // bar's far end. This uses the still-signed barWidth, so it must stay ahead of
                    // the normalisation below. With bskq() false, a width of -200 moves the origin
                    // 200 px to the right.
                    if (!valueAxis.bskq()) {
                        errorOrigin.X -= barWidth;
                    } else {
                        errorOrigin.X += barWidth;
                    }
                    // errorBar.vfx receives the origin and both pixel lengths before the bar is
                    // painted. It is also called for zero-width bars and for bars that clipping
                    // later drops.
                    errorBar.vfx(errorOrigin, plusLength, minusLength);
                }
                // Turns the signed width into a positive width and a left edge. With
                // valueAxis.bskq() true, a value above crossValue (negative width) extends left of
                // the axis and one below extends right; with it false the sides are swapped.
                // Example: bskq() false and a width of -200 give a bar from axisPosition to
                // axisPosition + 200.
                float barLeft = axisPosition;
                if (valueAxis.bskq()) {
                    if (barWidth < 0f) {
                        barWidth = -barWidth;
                        barLeft -= barWidth;
                    }
                } else if (barWidth < 0f) {
                    barWidth = -barWidth;
                } else {
                    barLeft -= barWidth;
                }
                System.Drawing.RectangleF barRect = new System.Drawing.RectangleF(barLeft, top, (float)barWidth, barHeight);
                // labelRect keeps the unclipped rectangle. Labels and the outside test use the
                // full bar, while only barRect is trimmed to the plot.
                System.Drawing.RectangleF labelRect = new System.Drawing.RectangleF(barRect.X, barRect.Y, barRect.Width, barRect.Height);
                // Horizontal clipping pulls the left edge in to plotArea.X. The right edge is cut
                // back to plotArea.Right only when it overshoots by more than 1 px, so a sub-pixel
                // overshoot is left as it is.
                if (barRect.X < plotArea.X) {
                    barRect.Width -= plotArea.X - barRect.X;
                    barRect.X = (float)plotArea.X;
                }
                if (barRect.Right > plotArea.Right + 1) {
                    barRect.Width -= barRect.Right - plotArea.Right;
                }
                // A bar lying wholly above or below the plot is dropped: it is not drawn and gets
                // no label. A bar that overlaps the plot is trimmed at whichever edge it crosses.
                if (barRect.Bottom >= plotArea.Y && barRect.Y <= plotArea.Bottom) {
                    if (barRect.Y < plotArea.Y) {
                        barRect.Height -= plotArea.Y - barRect.Y;
                        barRect.Y = (float)plotArea.Y;
                    } else if (barRect.Bottom > plotArea.Bottom) {
                        barRect.Height -= barRect.Bottom - plotArea.Bottom;
                    }
                    // A trimmed bar is kept only while roughly a third of its height survives.
                    // Example: barHeight 16 gives a threshold of 5, so a remaining height of 4
                    // passes (4 + 1 >= 5) and 3.5 does not. This mostly decides whether the half
                    // bars at the plot edges are drawn.
                    if (barRect.Height + 1f >= (barHeight - 1f) / 3f) {
                        if (!isZero) {
                            DrawBar(context, point, barRect, chart.bldc(series.aqhm()).aols(seriesIndex), axisPosition, valueAxis);
                        }
                        // The entry layout {seriesIndex, pointIndex, labelRect, outside} must
                        // match the casts in DrawBarLabels.
                        object[] labelInfo = new object[4];
                        bool outside;
                        // outside is false when the unclipped bar starts left of the axis and true
                        // for any other non-zero value. For a value of exactly 0 it depends on
                        // valueAxis.bskq(): false when that is true, true when it is false.
                        // PositionBarLabel uses the flag to choose which end of the bar a label
                        // hugs.
                        if (labelRect.X < axisPosition) {
                            outside = false;
                        } else if (value != 0d) {
                            outside = true;
                        } else if (valueAxis.bskq()) {
                            outside = false;
                        } else {
                            outside = true;
                        }
                        labelInfo[0] = seriesIndex;
                        labelInfo[1] = pointIndex;
                        labelInfo[2] = labelRect;
                        labelInfo[3] = outside;
                        labels.Add(labelInfo);
                    }
                }
            }
        }
        return labels;
    }
    /// <summary>
    /// Paints one 2D bar rectangle for a point. It records the bounds on the point when the point
    /// has a fill or its layout's bgxr() is set, then fills the bar with a brush built from the
    /// point's format. It hands a possibly shrunk rectangle to the layout's aohz, and for flipped
    /// points draws a black offset line along the bottom and right sides. bounds is a struct copy,
    /// so nothing changed here reaches the caller's rectangle.
    /// </summary>
    private static void DrawBar(RenderContext context, ChartBuilder point, System.Drawing.RectangleF bounds, System.Drawing.Color fillColor, float axisPosition, SheetComponentSet valueAxis) {
        // The recorded rectangle is taken before the pixel snapping and shrinking below, so it
        // matches the layout geometry rather than what is finally painted.
        if ((int)point.GetFormat().acpu() != 0 || point.GetLayout().bgxr()) {
            point.SetBounds(new System.Drawing.RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height));
        }
        // Bars under 10 px tall get their top truncated to a whole pixel (37.6 becomes 37), so
        // thin bars start on a whole pixel row.
        if (bounds.Height < 10f) {
            bounds.Y = (float)(int)bounds.Y;
        }
        // The chart-wide setting from the root series' azbc().acpq() applies unless the point's
        // format has acph false. In that case the format's own acpq() overrides it.
        bool invertIfNegative = point.GetChart().Root().azbc().acpq();
        if (!point.GetFormat().acph) {
            invertIfNegative = point.GetFormat().acpq();
        }
        bool inverted = false;
        // The bar counts as inverted when invertIfNegative is set and the bar lies on the side
        // that values below the crossing value reach. That side is left of the axis when bskq() is
        // false and right of it when true. The 2 px margin keeps a bar that only touches the axis
        // from counting.
        if (bounds.X + 2f < axisPosition && invertIfNegative && !valueAxis.bskq() || bounds.Right - 2f > axisPosition && invertIfNegative && valueAxis.bskq()) {
            inverted = true;
        }
        // Filling happens only when acpu() is non-zero. The finally block disposes the brush even
        // if FillRectangle throws.
        if ((int)point.GetFormat().acpu() != 0) {
            System.Drawing.Brush fill = BrushFactory.avxc(point.GetFormat(), bounds, inverted);
            try {
                context.FillRectangle(fill, bounds);
            } finally {
                if (fill != null) {
                    fill.Dispose();
                }
            }
        }
        // When the layout's bgxh().aeqd() exceeds 2, half of it is taken off the width and the
        // height, each only if that dimension is larger than the cut. Example: aeqd 4 trims 2 px
        // from the right and the bottom, while a 1.5 px tall bar keeps its height. This runs after
        // the fill, so only the rectangle passed to aohz is affected.
        if (point.GetLayout().bgxh().aeqd() > 2d) {
            if (bounds.Width > point.GetLayout().bgxh().aeqd() / 2d) {
                bounds.Width -= (float)point.GetLayout().bgxh().aeqd() / 2f;
            }
            if (bounds.Height > point.GetLayout().bgxh().aeqd() / 2d) {
                bounds.Height -= (float)point.GetLayout().bgxh().aeqd() / 2f;
            }
        }
        point.GetLayout().aohz(context, bounds);
        bool endsBeforeAxis = false;
        // endsBeforeAxis is true when the bar ends more than 2 px left of the axis. The vertical
        // segment of the offset line is then left out.
        if (bounds.Right - 2f < axisPosition) {
            endsBeforeAxis = true;
        }
        // For flipped points with a fill or a non-zero bgxn(), a 2 px black line runs 1 px below
        // the bottom edge, starting 2 px in from the left. It then goes up the right side, shifted
        // 1 px right, and stops 2 px below the top.
        if (point.GetFlipped()) {
            if ((int)point.GetFormat().acpu() != 0 || (int)point.GetLayout().bgxn() != 0) {
                LinePen shadowPen = new LinePen(System.Drawing.Color.Black, 2f);
                try {
                    int inset = 2;
                    int shift = 1;
                    System.Drawing.Drawing2D.GraphicsPath shadow = new System.Drawing.Drawing2D.GraphicsPath();
                    shadow.AddLine(bounds.X + inset, bounds.Bottom + shift, bounds.Right + shift, bounds.Bottom + shift);
                    if (!endsBeforeAxis) {
                        shadow.AddLine(bounds.Right + shift, bounds.Bottom + shift, bounds.Right + shift, bounds.Y + inset);
                    }
                    context.DrawPath(shadowPen, shadow);
                } finally {
                    ((System.IDisposable)shadowPen).Dispose();
                }
            }
        }
    }
    /// <summary>
    /// Places and paints the labels collected by the 2D layout methods. Each entry is unpacked as
    /// {seriesIndex, pointIndex, RectangleF, bool}, and the category axis is chosen from the
    /// series' axis group as in the layouts. The plot width becomes the label's maximum width. An
    /// empty plot area draws nothing.
    /// </summary>
    internal static void DrawBarLabels(RenderContext context, ChartContext2 chart, System.Drawing.Rectangle plotArea, System.Collections.ArrayList labels) {
        if (DrawingUtils.IsEmptyRectangle(plotArea)) {
            return;
        }
        SeriesCollection2 allSeries = chart.bldj();
        for (int labelIndex = 0; labelIndex < labels.Count; labelIndex++) {
            object[] labelInfo = (object[])labels[labelIndex];
            int seriesIndex = (int)labelInfo[0];
            SheetComponentSet categoryAxis;
            int pointIndex = (int)labelInfo[1];
            System.Drawing.RectangleF barRect = (System.Drawing.RectangleF)labelInfo[2];
            bool outside = (bool)labelInfo[3];
            // The axis group is read from the series again, so the same primary or secondary
            // category axis that the layout used is passed on.
            if (allSeries.bzoj(seriesIndex).aqgv() == AxisGroup.Primary) {
                categoryAxis = chart.bldd();
            } else {
                categoryAxis = chart.blde();
            }
            PositionBarLabel(context, categoryAxis, allSeries, seriesIndex, pointIndex, barRect, outside, plotArea.Width);
        }
    }
    /// <summary>
    /// Places one 2D bar label beside or inside its bar and draws it. The horizontal spot follows
    /// the label's position setting, with Auto resolved from the series' chart type, and the label
    /// is centred vertically on the bar. The rectangle is written to label.scj().aodv and aebx() is
    /// called. The rectangle then read from aoec is what the visibility test and the drawing use.
    /// </summary>
    private static void PositionBarLabel(RenderContext context, SheetComponentSet axis, SeriesCollection2 allSeries, int seriesIndex, int pointIndex, System.Drawing.RectangleF barRect, bool outside, int maxWidth) {
        ChartBuilder point = allSeries.bzoj(seriesIndex).azbe().ItemAt(pointIndex);
        ChartLabel label = point.GetLabelSet();
        // The size is measured against the category axis, with maxWidth (the plot width passed by
        // DrawBarLabels) as the limit.
        System.Drawing.SizeF size = CellRenderer.MeasureCellSize(context, axis, allSeries, seriesIndex, pointIndex, maxWidth);
        float x = 0f;
        // Vertical centring: a bar at Y 100 that is 20 px high, with a 12 px label, gives a y of
        // 104.
        float y = barRect.Y + (barRect.Height - size.Height) / 2f;
        int shift = 0;
        LabelPosition2 position = label.bvmm();
        // Auto is replaced by whatever position CellRenderer.GetCellCategory gives for the series'
        // chart type.
        if (position == LabelPosition2.Auto) {
            position = CellRenderer.GetCellCategory(allSeries[seriesIndex].GetChartType());
        }
        // Only the default branch sets withinAxis, so Center, InsideBase and InsideEnd labels are
        // always subject to the out-of-view test below.
        bool withinAxis = false;
        switch (position) {
        case LabelPosition2.Center:
            x = barRect.X + barRect.Width / 2f - size.Width / 2f;
            break;
        // InsideBase sits just inside the bar's base. For outside bars the base is on the left,
        // so the label is nudged 5 px right of the left edge. Otherwise the label is pushed
        // against the right edge.
        case LabelPosition2.InsideBase:
            if (outside) {
                x = barRect.X;
                shift = 5;
                x += shift;
            } else {
                x = barRect.X + barRect.Width - size.Width;
            }
            break;
        // InsideEnd mirrors InsideBase: the label hugs the end away from the axis.
        case LabelPosition2.InsideEnd:
            if (outside) {
                x = barRect.X + barRect.Width - size.Width;
                shift = -1;
                x += shift;
            } else {
                x = barRect.X;
                x += 6;
            }
            break;
        // Any other position puts the label beyond the bar's end: 5 px past the right edge for
        // outside bars, and 5 px before the left edge otherwise. A value in the range (bsla(),
        // bskw()] of axis.bskb() marks the label as within the axis, which exempts it from the
        // out-of-view check.
        default:
            if (point.GetMargin() <= axis.bskb().bskw() && point.GetMargin() > axis.bskb().bsla()) {
                withinAxis = true;
            }
            if (outside) {
                x = barRect.X + barRect.Width;
                shift = 5;
                x += shift;
            } else {
                x = barRect.X - size.Width;
                shift = -5;
                x += shift;
            }
            break;
        }
        // For bar-type series, the label is kept within the bar's horizontal extent with a margin
        // of CellRenderer.abip. An outside label may not start closer than abip to the bar's left
        // edge, and any other label may not end closer than abip to its right edge.
        if (allSeries.bzoj(seriesIndex).aqff(ChartType2.Bar)) {
            if (outside) {
                if (x - CellRenderer.abip < barRect.X) {
                    x += barRect.X - (x - CellRenderer.abip);
                }
            } else {
                if (x + CellRenderer.abip + size.Width > barRect.Right) {
                    x -= x + CellRenderer.abip + size.Width - barRect.Right;
                }
                // This check reads the label's own setting again, not the resolved position. When
                // that setting is Auto and the bar is 3 px wide or less, the label starts at the
                // bar's right edge instead.
                if (label.bvmm() == LabelPosition2.Auto && barRect.Width <= 3f) {
                    x = barRect.Right;
                }
            }
        }
        // Coordinates are rounded and the size is rounded up, so a 40.2 by 11.5 label reserves 41
        // by 12 px.
        label.scj().aodv = new System.Drawing.Rectangle(DrawingUtils.RoundToInt((double)x), DrawingUtils.RoundToInt((double)y), DrawingUtils.CeilingToInt((double)size.Width), DrawingUtils.CeilingToInt((double)size.Height));
        label.scj().aebx();
        bool outOfView = false;
        // The test uses only the bottom-right corner of the final rectangle, compared against the
        // container's Width and Height. A label whose corner leaves that area is not drawn, unless
        // its value was found within the axis range.
        System.Drawing.PointF corner = new System.Drawing.PointF((float)(label.scj().aoec.X + label.scj().aoec.Width), (float)(label.scj().aoec.Y + label.scj().aoec.Height));
        if (!withinAxis) {
            if (corner.X < 0f || corner.X > ((ChartElement)axis.GetContainer()).Width || corner.Y < 0f || corner.Y > ((ChartElement)axis.GetContainer()).Height) {
                outOfView = true;
            }
        }
        // RefreshDataLabel runs even for labels that end up not being drawn.
        CellRenderer.RefreshDataLabel(axis.GetContainer(), seriesIndex, pointIndex);
        if (!outOfView) {
            CellRenderer.DrawCellInRectangle(context, axis, allSeries, seriesIndex, pointIndex, label.scj().aoec);
        }
    }
    /// <summary>
    /// Date-axis counterpart of LayoutClusteredBars. Each point's vertical slot is the number of
    /// axis base units between its date and the axis minimum, so gaps in the dates leave empty
    /// slots. The loop runs over the category values rather than the series' point count, and uses
    /// the point at the same index.
    /// </summary>
    private static System.Collections.ArrayList LayoutClusteredBarsOnDateAxis(RenderContext context, ChartContext2 chart, ChartSeries series, System.Drawing.Rectangle plotArea, float axisPosition, double crossValue) {
        AxisGroup axisGroup = series.aqgv();
        ChartType2 barType = ChartType2.Bar;
        SeriesCollection2 allSeries = chart.bldj();
        SheetComponentSet categoryAxis;
        SheetComponentSet valueAxis;
        int clusterCount;
        System.Collections.ArrayList categoryIndexes;
        if (axisGroup == AxisGroup.Primary) {
            categoryAxis = chart.bldd();
            valueAxis = chart.bldl();
            clusterCount = allSeries.bqam(AxisGroup.Primary, ChartType2.Bar);
            // categoryIndexes is built through ChartAxisLayout.anmq from the group's bqao() list
            // (primary) or bqap() list (secondary). Its count sets how many points are laid out.
            categoryIndexes = ChartAxisLayout.anmq((System.Collections.IList)chart.bldj().bqao(), chart.IsEnabledFlag());
        } else {
            categoryAxis = chart.blde();
            valueAxis = chart.bldm();
            clusterCount = allSeries.bqam(AxisGroup.Secondary, ChartType2.Bar);
            categoryIndexes = ChartAxisLayout.anmq((System.Collections.IList)chart.bldj().bqap(), chart.IsEnabledFlag());
        }
        double maxValue = valueAxis.bskp() ? DrawingUtils.Log10Safe(valueAxis.bskw()) : valueAxis.bskw();
        double minValue = valueAxis.bskp() ? DrawingUtils.Log10Safe(valueAxis.bsla()) : valueAxis.bsla();
        double majorUnit = valueAxis.bskp() ? DrawingUtils.Log10Safe(valueAxis.bsku()) : valueAxis.bsku();
        crossValue = valueAxis.bskp() ? DrawingUtils.Log10Safe(crossValue) : crossValue;
        float overlapRatio = series.GetBarGap() / 100f;
        float gapRatio = series.GetOpacity() / 100f;
        System.Collections.ArrayList labels = new System.Collections.ArrayList();
        int categoryTotal = categoryIndexes.Count;
        // baseUnit and the axis bounds define the date slots. The bounds are cast to int, which
        // truncates any fraction.
        AxisScale baseUnit = categoryAxis.bskk();
        int minDate = (int)categoryAxis.bsla();
        int maxDate = (int)categoryAxis.bskw();
        // Slots count base units from minDate to maxDate, plus one when each date owns a full
        // slot. Example: if DateDifference returns 6, full slots give 7 and boundary placement
        // gives 6. A result of 0 in the second case is raised to 1.
        int slotCount = 0;
        if (categoryAxis.bski() || chart.IsLegendVisible()) {
            slotCount = AxisRenderer.DateDifference(baseUnit, maxDate, minDate, chart.IsEnabledFlag()) + 1;
        } else {
            slotCount = AxisRenderer.DateDifference(baseUnit, maxDate, minDate, chart.IsEnabledFlag());
            if (slotCount == 0) {
                slotCount = 1;
            }
        }
        double slotHeight = (double)plotArea.Height / (double)slotCount;
        for (int pointIndex = 0; pointIndex < categoryTotal; pointIndex++) {
            ChartBuilder point = series.azbe().ItemAt(pointIndex);
            float barHeight = (float)(slotHeight / (clusterCount - overlapRatio * (clusterCount - 1) + gapRatio));
            float overlap = barHeight * overlapRatio;
            float gap = barHeight * gapRatio;
            // The category value becomes an integer date through its text, so a value whose text
            // is not an integer makes int.Parse throw. The date is snapped to the start of its
            // base unit before its slot is counted from minDate.
            int date = int.Parse(categoryIndexes[pointIndex].ToString());
            date = AxisRenderer.StartOfDateUnit(baseUnit, date, chart.IsEnabledFlag());
            int slot = AxisRenderer.DateDifference(baseUnit, date, minDate, chart.IsEnabledFlag());
            // Example: a slotHeight of 40 and a date 3 units after minDate give an offset of 120,
            // or 100 after the half-slot shift.
            float slotOffset = (float)(slotHeight * slot);
            if (!categoryAxis.bski() && !chart.IsLegendVisible()) {
                slotOffset -= (float)(slotHeight / 2d);
            }
            float top = 0f;
            // Here the series band is applied after orientation. With bskq() true, the band moves
            // down from the slot start. Otherwise the top is counted up from the bottom and the
            // band moves it further up, which lands where the index-based layout would.
            if (categoryAxis.bskq()) {
                top = (float)(plotArea.Y + slotOffset + gap / 2f);
            } else {
                top = plotArea.Y + plotArea.Height - barHeight - slotOffset - gap / 2f;
            }
            int seriesOrder = allSeries.bqam((DataPoint)series, axisGroup, barType);
            int seriesIndex = series.GetIndex();
            if (categoryAxis.bskq()) {
                top += seriesOrder * (barHeight - overlap);
            } else {
                top -= seriesOrder * (barHeight - overlap);
            }
            // From here on the point is handled as in LayoutClusteredBars: signed width, sub-pixel
            // snapping and error bar origin.
            if (point != null && !point.GetLocked()) {
                double value = point.GetMargin();
                float barWidth = (float)((crossValue - value) / (maxValue - minValue) * plotArea.Width);
                if (barWidth < 0f && barWidth > -1f) {
                    if (System.Math.Abs(barWidth) < 0.1 && majorUnit / System.Math.Abs(value) > 1e+08) {
                        barWidth = 0f;
                    } else {
                        barWidth = -1f;
                    }
                }
                if (barWidth > 0f && barWidth < 1f) {
                    if (System.Math.Abs(barWidth) < 0.1 && majorUnit / System.Math.Abs(value) > 1e+07) {
                        barWidth = 0f;
                    } else {
                        barWidth = 1f;
                    }
                }
                bool isZero = false;
                if (barWidth == 0f) {
                    isZero = true;
                }
                float barLeft = axisPosition;
                DataLabel4 errorBar = series.azba();
                System.Drawing.PointF errorOrigin = new System.Drawing.PointF(axisPosition, top + barHeight / 2f);
                double plusAmount = 0d;
                double minusAmount = 0d;
                float plusLength = 0f;
                float minusLength = 0f;
                if (errorBar != null) {
                    switch (errorBar.vgf()) {
                    case LabelValueMode.FixedValue:
                        plusAmount = errorBar.vgb();
                        minusAmount = plusAmount;
                        break;
                    case LabelValueMode.Percentage:
                        plusAmount = errorBar.vgb() * value / 100d;
                        minusAmount = plusAmount;
                        break;
                    case LabelValueMode.Custom:
                        plusAmount = errorBar.vgd().Count > pointIndex ? errorBar.vfx(errorBar.vgd()[pointIndex]) : 0d;
                        minusAmount = errorBar.vge().Count > pointIndex ? errorBar.vfx(errorBar.vge()[pointIndex]) : 0d;
                        break;
                    }
                    plusLength = (float)plusAmount / (float)(maxValue - minValue) * plotArea.Width;
                    minusLength = (float)minusAmount / (float)(maxValue - minValue) * plotArea.Width;
                    if (!valueAxis.bskq()) {
                        errorOrigin.X -= barWidth;
                    } else {
                        errorOrigin.X += barWidth;
                    }
                    errorBar.vfx(errorOrigin, plusLength, minusLength);
                }
                // Sign resolution matches LayoutClusteredBars, written with the bskq() test the
                // other way round. With bskq() false, a negative width extends right of the axis
                // and a positive one extends left.
                if (!valueAxis.bskq()) {
                    if (barWidth < 0f) {
                        barWidth = -barWidth;
                    } else {
                        barLeft -= barWidth;
                    }
                } else if (barWidth < 0f) {
                    barWidth = -barWidth;
                    barLeft -= barWidth;
                }
                System.Drawing.RectangleF barRect = new System.Drawing.RectangleF(barLeft, top, barWidth, barHeight);
                System.Drawing.RectangleF labelRect = new System.Drawing.RectangleF(barRect.X, barRect.Y, barRect.Width, barRect.Height);
                // Unlike the index-based layout, clipping here trims the top and bottom first,
                // allowing 1 px of overshoot at the bottom. Horizontal overlap with the plot then
                // decides whether the bar is kept at all.
                if (barRect.Y < plotArea.Y) {
                    barRect.Height -= plotArea.Y - barRect.Y;
                    barRect.Y = (float)plotArea.Y;
                }
                if (barRect.Bottom > plotArea.Bottom + 1) {
                    barRect.Height -= barRect.Bottom - plotArea.Bottom;
                }
                if (barRect.Right >= plotArea.X && barRect.Left <= plotArea.Right) {
                    if (barRect.X < plotArea.X) {
                        barRect.Width -= plotArea.X - barRect.X;
                        barRect.X = (float)plotArea.X;
                    } else if (barRect.Right > plotArea.Right) {
                        barRect.Width -= barRect.Right - plotArea.Right;
                    }
                    if (barRect.Height + 1f >= (barHeight - 1f) / 3f) {
                        if (!isZero) {
                            DrawBar(context, point, barRect, chart.bldc(series.aqhm()).aols(seriesIndex), axisPosition, valueAxis);
                        }
                        object[] labelInfo = new object[4];
                        bool outside;
                        if (labelRect.X < axisPosition) {
                            outside = false;
                        } else if (value != 0d) {
                            outside = true;
                        } else if (valueAxis.bskq()) {
                            outside = false;
                        } else {
                            outside = true;
                        }
                        labelInfo[0] = seriesIndex;
                        labelInfo[1] = pointIndex;
                        labelInfo[2] = labelRect;
                        labelInfo[3] = outside;
                        labels.Add(labelInfo);
                    }
                }
            }
        }
        return labels;
    }
    /// <summary>
    /// Lays out one series as stacked horizontal bars. Each point's bar starts where the same-sign
    /// values of the earlier series in the stack end, so positive values grow away from the axis on
    /// one side and negative values on the other. The value axis position is derived from the axis
    /// bounds rather than passed in. Bars are painted at once, consecutive bars may be linked by
    /// DrawSeriesConnector, and label entries use the same layout as LayoutClusteredBars.
    /// </summary>
    internal static System.Collections.ArrayList LayoutBarsBySeries(RenderContext context, ChartContext2 chart, ChartSeries series, System.Drawing.Rectangle plotArea, int categoryCount) {
        AxisGroup axisGroup = series.aqgv();
        ChartType2 stackedType = ChartType2.BarStacked;
        SeriesCollection2 allSeries = chart.bldj();
        SheetComponentSet categoryAxis;
        SheetComponentSet valueAxis;
        int clusterCount;
        if (axisGroup == AxisGroup.Primary) {
            categoryAxis = chart.bldd();
            valueAxis = chart.bldl();
            clusterCount = allSeries.bqam(AxisGroup.Primary, stackedType);
        } else {
            categoryAxis = chart.blde();
            valueAxis = chart.bldm();
            clusterCount = allSeries.bqam(AxisGroup.Secondary, stackedType);
        }
        float axisPosition = 0f;
        // The axis sits where value 0 falls. The share of the range above 0, bskw() / (bskw() -
        // bsla()), is measured in from the left when bskq() is true and from the right otherwise.
        // Example: bounds -50 to 150 on a 400 px plot give 0.75, so the axis is at X + 300, or at
        // Right - 300 (which is X + 100).
        if (valueAxis.bskq()) {
            axisPosition = plotArea.X + (float)valueAxis.bskw() / (float)(valueAxis.bskw() - valueAxis.bsla()) * plotArea.Width;
        } else {
            axisPosition = plotArea.Right - (float)valueAxis.bskw() / (float)(valueAxis.bskw() - valueAxis.bsla()) * plotArea.Width;
        }
        if (categoryAxis.bskl() == AxisKind.Date) {
            return LayoutStackedBarsOnDateAxis(context, chart, series, plotArea, axisPosition);
        }
        float overlapRatio = series.GetBarGap() / 100f;
        float gapRatio = series.GetOpacity() / 100f;
        System.Collections.ArrayList labels = new System.Collections.ArrayList();
        int slotCount = 0;
        if (categoryAxis.bski() || chart.IsLegendVisible()) {
            slotCount = categoryCount;
        } else {
            slotCount = categoryCount - 1;
            if (slotCount == 0) {
                slotCount = 1;
            }
        }
        double slotHeight = (double)plotArea.Height / (double)slotCount;
        float seriesOffset = 0f;
        // stackedSeries lists the group's stacked-bar series, and seriesOrder is this series'
        // position in it. A value of -1 means the series is not in that stack, so nothing is laid
        // out.
        System.Collections.IList stackedSeries = allSeries.bqan(axisGroup, stackedType);
        int seriesOrder = allSeries.bqam((DataPoint)series, axisGroup, stackedType);
        if (seriesOrder == -1) {
            return labels;
        }
        int seriesIndex = series.GetIndex();
        EntryCollection9 points = series.azbe();
        // previousBar carries the last drawn bar of this series, as {RectangleF, outside}, from
        // one point to the next. DrawSeriesConnector replaces it through ref.
        System.Collections.ArrayList previousBar = new System.Collections.ArrayList();
        for (int pointIndex = 0; pointIndex < points.Count; pointIndex++) {
            ChartBuilder point = points.ItemAt(pointIndex);
            float barHeight = (float)slotHeight / (clusterCount - overlapRatio * (clusterCount - 1) + gapRatio);
            float overlap = barHeight * overlapRatio;
            float gap = barHeight * gapRatio;
            seriesOffset = seriesOrder * (barHeight - overlap);
            // Band placement inside the slot works as in LayoutClusteredBars, using the stacked
            // type's count and order.
            float top = (float)slotHeight * pointIndex + gap / 2f + seriesOffset;
            if (!categoryAxis.bski() && !chart.IsLegendVisible()) {
                top -= (float)(slotHeight / 2d);
            }
            if (!categoryAxis.bskq()) {
                top = plotArea.Y + plotArea.Height - top - barHeight;
            } else {
                top = plotArea.Y + top;
            }
            System.Collections.ArrayList currentBar = new System.Collections.ArrayList();
            if (point != null) {
                double value = point.GetMargin();
                // stackEnd adds the same-sign values of the earlier series at the same point. A
                // value of 0 or more adds earlier positive values, and a negative value adds
                // earlier values of 0 or less. Example: earlier values 10, -5 and 20 give 45 for a
                // value of 15 and -13 for a value of -8. Missing earlier points add nothing.
                double stackEnd = value;
                if (value >= 0d) {
                    for (int below = 0; below < seriesOrder; below++) {
                        ChartBuilder belowPoint = ((ChartSeries)stackedSeries[below]).azbe().ItemAt(pointIndex);
                        if (belowPoint != null) {
                            double belowValue = belowPoint.GetMargin();
                            if (belowValue > 0d) {
                                stackEnd += belowValue;
                            }
                        }
                    }
                } else {
                    for (int below = 0; below < seriesOrder; below++) {
                        ChartBuilder belowPoint = ((ChartSeries)stackedSeries[below]).azbe().ItemAt(pointIndex);
                        if (belowPoint != null) {
                            double belowValue = belowPoint.GetMargin();
                            if (belowValue <= 0d) {
                                stackEnd += belowValue;
                            }
                        }
                    }
                }
                // Both widths are pixel magnitudes; the sign of value picks the side later.
                // Example: a range of 0 to 100, a 400 px plot, value 15 and stackEnd 45 give a
                // barWidth of 60 and a stackWidth of 180.
                float barWidth = (float)(System.Math.Abs(value) / (valueAxis.bskw() - valueAxis.bsla()) * plotArea.Width);
                float stackWidth = (float)(System.Math.Abs(stackEnd) / (valueAxis.bskw() - valueAxis.bsla()) * plotArea.Width);
                bool isZero = false;
                if (barWidth == 0f) {
                    isZero = true;
                }
                DataLabel4 errorBar = series.azba();
                System.Drawing.PointF errorOrigin = new System.Drawing.PointF(axisPosition, top + barHeight / 2f);
                double plusAmount = 0d;
                double minusAmount = 0d;
                float plusLength = 0f;
                float minusLength = 0f;
                if (errorBar != null) {
                    switch (errorBar.vgf()) {
                    case LabelValueMode.FixedValue:
                        plusAmount = errorBar.vgb();
                        minusAmount = plusAmount;
                        break;
                    case LabelValueMode.Percentage:
                        plusAmount = errorBar.vgb() * value / 100d;
                        minusAmount = plusAmount;
                        break;
                    case LabelValueMode.Custom:
                        plusAmount = errorBar.vgd().Count > pointIndex ? errorBar.vfx(errorBar.vgd()[pointIndex]) : 0d;
                        minusAmount = errorBar.vge().Count > pointIndex ? errorBar.vfx(errorBar.vge()[pointIndex]) : 0d;
                        break;
                    }
                    plusLength = (float)plusAmount / (float)(valueAxis.bskw() - valueAxis.bsla()) * plotArea.Width;
                    minusLength = (float)minusAmount / (float)(valueAxis.bskw() - valueAxis.bsla()) * plotArea.Width;
                    // The error bar starts at the outer end of the stack, stackWidth from the
                    // axis, on the side that the value's sign points to. With bskq() false,
                    // positive values go right and values of 0 or less go left; this is reversed
                    // when bskq() is true.
                    if (!valueAxis.bskq()) {
                        if (value <= 0d) {
                            errorOrigin.X -= stackWidth;
                        } else {
                            errorOrigin.X += stackWidth;
                        }
                    } else if (value <= 0d) {
                        errorOrigin.X += stackWidth;
                    } else {
                        errorOrigin.X -= stackWidth;
                    }
                    errorBar.vfx(errorOrigin, plusLength, minusLength);
                }
                float barLeft;
                // The bar ends at the outer end of its stack and is barWidth long. Example with
                // bskq() false, value 15, stackWidth 180 and barWidth 60: the left edge is at axis
                // + 120 and the right edge at axis + 180. A negative value starts at axis -
                // stackWidth and runs barWidth toward the axis.
                if (!valueAxis.bskq()) {
                    if (value >= 0d) {
                        barLeft = axisPosition + stackWidth - barWidth;
                    } else {
                        barLeft = axisPosition - stackWidth;
                    }
                } else if (value >= 0d) {
                    barLeft = axisPosition - stackWidth;
                } else {
                    barLeft = axisPosition + stackWidth - barWidth;
                }
                System.Drawing.RectangleF barRect = new System.Drawing.RectangleF(barLeft, top, barWidth, barHeight);
                System.Drawing.RectangleF labelRect = new System.Drawing.RectangleF(barRect.X, barRect.Y, barRect.Width, barRect.Height);
                if (barRect.X < plotArea.X) {
                    barRect.Width -= plotArea.X - barRect.X;
                    barRect.X = (float)plotArea.X;
                }
                if (barRect.Right > plotArea.Right + 1) {
                    barRect.Width -= barRect.Right - plotArea.Right;
                }
                if (barRect.Bottom >= plotArea.Y && barRect.Y <= plotArea.Bottom) {
                    if (barRect.Y < plotArea.Y) {
                        barRect.Height -= plotArea.Y - barRect.Y;
                        barRect.Y = (float)plotArea.Y;
                    } else if (barRect.Bottom > plotArea.Bottom) {
                        barRect.Height -= barRect.Bottom - plotArea.Bottom;
                    }
                    if (barRect.Height + 1f >= (barHeight - 1f) / 3f) {
                        if (!isZero) {
                            DrawBar(context, point, barRect, chart.bldc(series.aqhm()).aols(seriesIndex), axisPosition, valueAxis);
                        }
                        object[] labelInfo = new object[4];
                        bool outside;
                        // Here outside is decided by the bar's centre rather than its left edge. A
                        // stacked segment starts at stackWidth - barWidth from the axis, so it
                        // need not touch the axis.
                        if (labelRect.X + labelRect.Width / 2f < axisPosition) {
                            outside = false;
                        } else if (value != 0d) {
                            outside = true;
                        } else if (valueAxis.bskq()) {
                            outside = false;
                        } else {
                            outside = true;
                        }
                        labelInfo[0] = seriesIndex;
                        labelInfo[1] = pointIndex;
                        labelInfo[2] = labelRect;
                        labelInfo[3] = outside;
                        // Locked points are still drawn in stacked layouts, but they get no label
                        // entry.
                        if (!point.GetLocked()) {
                            labels.Add(labelInfo);
                        }
                        // The bar is recorded for the connector only when aqgk() is true.
                        // Otherwise currentBar stays empty and no line is drawn.
                        if (series.aqgk()) {
                            currentBar.Add(barRect);
                            currentBar.Add(outside);
                        }
                    }
                }
            }
            // This is called for every point, including null or dropped ones. An empty currentBar
            // leaves previousBar unchanged, so the next bar links back to the last one drawn.
            DrawSeriesConnector(context, series, ref previousBar, currentBar);
        }
        return labels;
    }
    /// <summary>
    /// Draws one straight line from the previous bar of a series to the current one, in the series'
    /// aqgl() style, when both bars exist and aqgk() is true. The line runs between the facing
    /// horizontal edges: bottom to top when the previous bar is higher on screen, top to bottom
    /// otherwise. Each end's x is the bar's right edge if the bar is outside, else its left edge.
    /// Example: previous bar at Y 100, 20 high, outside; current bar at Y 130, inside; the line
    /// runs from (previous.Right, 120) to (current.Left, 130).
    /// </summary>
    private static void DrawSeriesConnector(RenderContext context, ChartSeries series, ref System.Collections.ArrayList previousBar, System.Collections.ArrayList currentBar) {
        if (previousBar.Count > 0 && currentBar.Count > 0 && series.aqgk()) {
            System.Drawing.RectangleF previousRect = (System.Drawing.RectangleF)previousBar[0];
            bool previousOutside = (bool)previousBar[1];
            System.Drawing.RectangleF currentRect = (System.Drawing.RectangleF)currentBar[0];
            bool currentOutside = (bool)currentBar[1];
            System.Drawing.PointF start, end;
            if (previousRect.Y < currentRect.Y) {
                if (previousOutside) {
                    start = new System.Drawing.PointF(previousRect.Right, previousRect.Bottom);
                } else {
                    start = new System.Drawing.PointF(previousRect.Left, previousRect.Bottom);
                }
                if (currentOutside) {
                    end = new System.Drawing.PointF(currentRect.Right, currentRect.Top);
                } else {
                    end = new System.Drawing.PointF(currentRect.Left, currentRect.Top);
                }
            } else {
                if (previousOutside) {
                    start = new System.Drawing.PointF(previousRect.Right, previousRect.Top);
                } else {
                    start = new System.Drawing.PointF(previousRect.Left, previousRect.Top);
                }
                if (currentOutside) {
                    end = new System.Drawing.PointF(currentRect.Right, currentRect.Bottom);
                } else {
                    end = new System.Drawing.PointF(currentRect.Left, currentRect.Bottom);
                }
            }
            LineDrawer.uof(context, start, end, series.aqgl());
        }
        // previousBar is replaced only by a non-empty bar, so the caller's list, passed by ref,
        // always keeps the most recent drawn bar.
        if (currentBar.Count > 0) {
            previousBar = currentBar;
        }
    }
    /// <summary>
    /// Date-axis counterpart of LayoutBarsBySeries, using the axisPosition computed there. Slots
    /// are counted in axis base units as in LayoutClusteredBarsOnDateAxis. The stacking, widths,
    /// error bars, clipping and connector handling repeat the stacked layout.
    /// </summary>
    private static System.Collections.ArrayList LayoutStackedBarsOnDateAxis(RenderContext context, ChartContext2 chart, ChartSeries series, System.Drawing.Rectangle plotArea, float axisPosition) {
        AxisGroup axisGroup = series.aqgv();
        ChartType2 stackedType = ChartType2.BarStacked;
        SeriesCollection2 allSeries = chart.bldj();
        SheetComponentSet categoryAxis;
        SheetComponentSet valueAxis;
        int clusterCount;
        System.Collections.ArrayList categoryIndexes;
        if (axisGroup == AxisGroup.Primary) {
            categoryAxis = chart.bldd();
            valueAxis = chart.bldl();
            clusterCount = allSeries.bqam(AxisGroup.Primary, stackedType);
            categoryIndexes = ChartAxisLayout.anmq((System.Collections.IList)chart.bldj().bqao(), chart.IsEnabledFlag());
        } else {
            categoryAxis = chart.blde();
            valueAxis = chart.bldm();
            clusterCount = allSeries.bqam(AxisGroup.Secondary, stackedType);
            categoryIndexes = ChartAxisLayout.anmq((System.Collections.IList)chart.bldj().bqap(), chart.IsEnabledFlag());
        }
        float overlapRatio = series.GetBarGap() / 100f;
        float gapRatio = series.GetOpacity() / 100f;
        System.Collections.ArrayList labels = new System.Collections.ArrayList();
        int categoryTotal = categoryIndexes.Count;
        AxisScale baseUnit = categoryAxis.bskk();
        int minDate = (int)categoryAxis.bsla();
        int maxDate = (int)categoryAxis.bskw();
        int slotCount = 0;
        if (categoryAxis.bski() || chart.IsLegendVisible()) {
            slotCount = AxisRenderer.DateDifference(baseUnit, maxDate, minDate, chart.IsEnabledFlag()) + 1;
        } else {
            slotCount = AxisRenderer.DateDifference(baseUnit, maxDate, minDate, chart.IsEnabledFlag());
            if (slotCount == 0) {
                slotCount = 1;
            }
        }
        double slotHeight = (double)plotArea.Height / (double)slotCount;
        System.Collections.ArrayList previousBar = new System.Collections.ArrayList();
        for (int pointIndex = 0; pointIndex < categoryTotal; pointIndex++) {
            ChartBuilder point = series.azbe().ItemAt(pointIndex);
            float barHeight = (float)(slotHeight / (clusterCount - overlapRatio * (clusterCount - 1) + gapRatio));
            float overlap = barHeight * overlapRatio;
            float gap = barHeight * gapRatio;
            int date = int.Parse(categoryIndexes[pointIndex].ToString());
            date = AxisRenderer.StartOfDateUnit(baseUnit, date, chart.IsEnabledFlag());
            int slot = AxisRenderer.DateDifference(baseUnit, date, minDate, chart.IsEnabledFlag());
            float slotOffset = (float)(slotHeight * slot);
            if (!categoryAxis.bski() && !chart.IsLegendVisible()) {
                slotOffset -= (float)(slotHeight / 2d);
            }
            float top = 0f;
            if (categoryAxis.bskq()) {
                top = (float)(plotArea.Y + slotOffset + gap / 2f);
            } else {
                top = plotArea.Y + plotArea.Height - barHeight - slotOffset - gap / 2f;
            }
            System.Collections.IList stackedSeries = allSeries.bqan(axisGroup, stackedType);
            int seriesOrder = allSeries.bqam((DataPoint)series, axisGroup, stackedType);
            // seriesOrder is the same on every pass, so a -1 result returns on the first pass with
            // an empty list.
            if (seriesOrder == -1) {
                return labels;
            }
            int seriesIndex = series.GetIndex();
            if (categoryAxis.bskq()) {
                top += seriesOrder * (barHeight - overlap);
            } else {
                top -= seriesOrder * (barHeight - overlap);
            }
            System.Collections.ArrayList currentBar = new System.Collections.ArrayList();
            if (point != null) {
                double value = point.GetMargin();
                // The stack arithmetic is the same as in LayoutBarsBySeries and reads pointIndex
                // from every series in the stack, so the stacked series are matched by position,
                // not by date.
                double stackEnd = value;
                if (value >= 0d) {
                    for (int below = 0; below < seriesOrder; below++) {
                        ChartBuilder belowPoint = ((ChartSeries)stackedSeries[below]).azbe().ItemAt(pointIndex);
                        if (belowPoint != null) {
                            double belowValue = belowPoint.GetMargin();
                            if (belowValue > 0d) {
                                stackEnd += belowValue;
                            }
                        }
                    }
                } else {
                    for (int below = 0; below < seriesOrder; below++) {
                        ChartBuilder belowPoint = ((ChartSeries)stackedSeries[below]).azbe().ItemAt(pointIndex);
                        if (belowPoint != null) {
                            double belowValue = belowPoint.GetMargin();
                            if (belowValue <= 0d) {
                                stackEnd += belowValue;
                            }
                        }
                    }
                }
                float barWidth = (float)(System.Math.Abs(value) / (valueAxis.bskw() - valueAxis.bsla()) * plotArea.Width);
                float stackWidth = (float)(System.Math.Abs(stackEnd) / (valueAxis.bskw() - valueAxis.bsla()) * plotArea.Width);
                bool isZero = false;
                if (barWidth == 0f) {
                    isZero = true;
                }
                DataLabel4 errorBar = series.azba();
                System.Drawing.PointF errorOrigin = new System.Drawing.PointF(axisPosition, top + barHeight / 2f);
                double plusAmount = 0d;
                double minusAmount = 0d;
                float plusLength = 0f;
                float minusLength = 0f;
                if (errorBar != null) {
                    switch (errorBar.vgf()) {
                    case LabelValueMode.FixedValue:
                        plusAmount = errorBar.vgb();
                        minusAmount = plusAmount;
                        break;
                    case LabelValueMode.Percentage:
                        plusAmount = errorBar.vgb() * value / 100d;
                        minusAmount = plusAmount;
                        break;
                    case LabelValueMode.Custom:
                        plusAmount = errorBar.vgd().Count > pointIndex ? errorBar.vfx(errorBar.vgd()[pointIndex]) : 0d;
                        minusAmount = errorBar.vge().Count > pointIndex ? errorBar.vfx(errorBar.vge()[pointIndex]) : 0d;
                        break;
                    }
                    plusLength = (float)plusAmount / (float)(valueAxis.bskw() - valueAxis.bsla()) * plotArea.Width;
                    minusLength = (float)minusAmount / (float)(valueAxis.bskw() - valueAxis.bsla()) * plotArea.Width;
                    if (!valueAxis.bskq()) {
                        if (value <= 0d) {
                            errorOrigin.X -= stackWidth;
                        } else {
                            errorOrigin.X += stackWidth;
                        }
                    } else if (value <= 0d) {
                        errorOrigin.X += stackWidth;
                    } else {
                        errorOrigin.X -= stackWidth;
                    }
                    errorBar.vfx(errorOrigin, plusLength, minusLength);
                }
                float barLeft;
                if (!valueAxis.bskq()) {
                    if (value >= 0d) {
                        barLeft = axisPosition + stackWidth - barWidth;
                    } else {
                        barLeft = axisPosition - stackWidth;
                    }
                } else if (value >= 0d) {
                    barLeft = axisPosition - stackWidth;
                } else {
                    barLeft = axisPosition + stackWidth - barWidth;
                }
                System.Drawing.RectangleF barRect = new System.Drawing.RectangleF(barLeft, top, barWidth, barHeight);
                System.Drawing.RectangleF labelRect = new System.Drawing.RectangleF(barRect.X, barRect.Y, barRect.Width, barRect.Height);
                if (barRect.Y < plotArea.Y) {
                    barRect.Height -= plotArea.Y - barRect.Y;
                    barRect.Y = (float)plotArea.Y;
                }
                if (barRect.Bottom > plotArea.Bottom + 1) {
                    barRect.Height -= barRect.Bottom - plotArea.Bottom;
                }
                if (barRect.Right >= plotArea.X && barRect.Left <= plotArea.Right) {
                    if (barRect.X < plotArea.X) {
                        barRect.Width -= plotArea.X - barRect.X;
                        barRect.X = (float)plotArea.X;
                    } else if (barRect.Right > plotArea.Right) {
                        barRect.Width -= barRect.Right - plotArea.Right;
                    }
                    if (barRect.Height + 1f >= (barHeight - 1f) / 3f) {
                        if (!isZero) {
                            DrawBar(context, point, barRect, chart.bldc(series.aqhm()).aols(seriesIndex), axisPosition, valueAxis);
                        }
                        object[] labelInfo = new object[4];
                        bool outside;
                        if (labelRect.X + labelRect.Width / 2f < axisPosition) {
                            outside = false;
                        } else if (value != 0d) {
                            outside = true;
                        } else if (valueAxis.bskq()) {
                            outside = false;
                        } else {
                            outside = true;
                        }
                        labelInfo[0] = seriesIndex;
                        labelInfo[1] = pointIndex;
                        labelInfo[2] = labelRect;
                        labelInfo[3] = outside;
                        if (!point.GetLocked()) {
                            labels.Add(labelInfo);
                        }
                        if (series.aqgk()) {
                            currentBar.Add(barRect);
                            currentBar.Add(outside);
                        }
                    }
                }
            }
            // The connector links bars in the order of the category list.
            DrawSeriesConnector(context, series, ref previousBar, currentBar);
        }
        return labels;
    }
    /// <summary>
    /// Lays out one series as 100% stacked horizontal bars. It follows LayoutBarsBySeries, but
    /// every width is the value's share of the point's total, expressed in percent and then mapped
    /// onto the value axis range. The total is the sum of absolute values over all series in the
    /// stack.
    /// </summary>
    internal static System.Collections.ArrayList LayoutPercentBars(RenderContext context, ChartContext2 chart, ChartSeries series, System.Drawing.Rectangle plotArea, int categoryCount) {
        AxisGroup axisGroup = series.aqgv();
        ChartType2 percentType = ChartType2.BarPercentStacked;
        SeriesCollection2 allSeries = chart.bldj();
        SheetComponentSet categoryAxis;
        SheetComponentSet valueAxis;
        int clusterCount;
        if (axisGroup == AxisGroup.Primary) {
            categoryAxis = chart.bldd();
            valueAxis = chart.bldl();
            clusterCount = allSeries.bqam(AxisGroup.Primary, percentType);
        } else {
            categoryAxis = chart.blde();
            valueAxis = chart.bldm();
            clusterCount = allSeries.bqam(AxisGroup.Secondary, percentType);
        }
        float axisPosition = 0f;
        if (valueAxis.bskq()) {
            axisPosition = plotArea.X + (float)valueAxis.bskw() / (float)(valueAxis.bskw() - valueAxis.bsla()) * plotArea.Width;
        } else {
            axisPosition = plotArea.Right - (float)valueAxis.bskw() / (float)(valueAxis.bskw() - valueAxis.bsla()) * plotArea.Width;
        }
        if (categoryAxis.bskl() == AxisKind.Date) {
            return LayoutPercentBarsOnDateAxis(context, chart, series, plotArea, axisPosition);
        }
        float overlapRatio = series.GetBarGap() / 100f;
        float gapRatio = series.GetOpacity() / 100f;
        System.Collections.ArrayList labels = new System.Collections.ArrayList();
        int slotCount = 0;
        if (categoryAxis.bski() || chart.IsLegendVisible()) {
            slotCount = categoryCount;
        } else {
            slotCount = categoryCount - 1;
            if (slotCount == 0) {
                slotCount = 1;
            }
        }
        double slotHeight = (double)plotArea.Height / (double)slotCount;
        float seriesOffset = 0f;
        System.Collections.IList stackedSeries = allSeries.bqan(axisGroup, percentType);
        int seriesOrder = allSeries.bqam((DataPoint)series, axisGroup, percentType);
        if (seriesOrder == -1) {
            return labels;
        }
        int seriesIndex = series.GetIndex();
        System.Collections.ArrayList previousBar = new System.Collections.ArrayList();
        EntryCollection9 points = series.azbe();
        for (int pointIndex = 0; pointIndex < points.Count; pointIndex++) {
            ChartBuilder point = points.ItemAt(pointIndex);
            float barHeight = (float)slotHeight / (clusterCount - overlapRatio * (clusterCount - 1) + gapRatio);
            float overlap = barHeight * overlapRatio;
            float gap = barHeight * gapRatio;
            seriesOffset = seriesOrder * (barHeight - overlap);
            float top = (float)slotHeight * pointIndex + gap / 2f + seriesOffset;
            if (!categoryAxis.bski() && !chart.IsLegendVisible()) {
                top -= (float)(slotHeight / 2d);
            }
            if (!categoryAxis.bskq()) {
                top = plotArea.Y + plotArea.Height - top - barHeight;
            } else {
                top = plotArea.Y + top;
            }
            System.Collections.ArrayList currentBar = new System.Collections.ArrayList();
            if (point != null) {
                double value = point.GetMargin();
                double stackEnd = value;
                double total = 0d;
                if (value >= 0d) {
                    for (int below = 0; below < seriesOrder; below++) {
                        ChartBuilder belowPoint = ((ChartSeries)stackedSeries[below]).azbe().ItemAt(pointIndex);
                        if (belowPoint != null) {
                            double belowValue = belowPoint.GetMargin();
                            if (belowValue > 0d) {
                                stackEnd += belowValue;
                            }
                        }
                    }
                } else {
                    for (int below = 0; below < seriesOrder; below++) {
                        ChartBuilder belowPoint = ((ChartSeries)stackedSeries[below]).azbe().ItemAt(pointIndex);
                        if (belowPoint != null) {
                            double belowValue = belowPoint.GetMargin();
                            if (belowValue <= 0d) {
                                stackEnd += belowValue;
                            }
                        }
                    }
                }
                // total sums the magnitudes of every series in the stack at this point, including
                // this series and the ones after it. Example: 10, -30 and 60 give 100.
                for (int other = 0; other < stackedSeries.Count; other++) {
                    ChartBuilder otherPoint = ((ChartSeries)stackedSeries[other]).azbe().ItemAt(pointIndex);
                    if (otherPoint != null) {
                        double otherValue = otherPoint.GetMargin();
                        total += System.Math.Abs(otherValue);
                    }
                }
                float barWidth = 0f;
                float stackWidth = 0f;
                // A total of 0 leaves both widths at 0, so the bar counts as zero and is not
                // painted, though its label entry is still recorded. Example: values 10, 30 and 60
                // on a 0 to 100 axis and a 400 px plot. For the second series, barWidth is 30 *
                // 100 / 100 / 100 * 400 = 120, and a stackEnd of 40 gives a stackWidth of 160.
                if (total != 0d) {
                    barWidth = (float)(System.Math.Abs(value) * 100d / total / (valueAxis.bskw() - valueAxis.bsla()) * plotArea.Width);
                    stackWidth = (float)(System.Math.Abs(stackEnd) * 100d / total / (valueAxis.bskw() - valueAxis.bsla()) * plotArea.Width);
                }
                bool isZero = false;
                if (barWidth == 0f) {
                    isZero = true;
                }
                DataLabel4 errorBar = series.azba();
                System.Drawing.PointF errorOrigin = new System.Drawing.PointF(axisPosition, top + barHeight / 2f);
                double plusAmount = 0d;
                double minusAmount = 0d;
                float plusLength = 0f;
                float minusLength = 0f;
                if (errorBar != null) {
                    switch (errorBar.vgf()) {
                    case LabelValueMode.FixedValue:
                        plusAmount = errorBar.vgb();
                        minusAmount = plusAmount;
                        break;
                    case LabelValueMode.Percentage:
                        plusAmount = errorBar.vgb() * value / 100d;
                        minusAmount = plusAmount;
                        break;
                    case LabelValueMode.Custom:
                        plusAmount = errorBar.vgd().Count > pointIndex ? errorBar.vfx(errorBar.vgd()[pointIndex]) : 0d;
                        minusAmount = errorBar.vge().Count > pointIndex ? errorBar.vfx(errorBar.vge()[pointIndex]) : 0d;
                        break;
                    }
                    // Error amounts are turned into percentages of the same total, so they share
                    // the bar's scale. A total of 0 leaves them at 0.
                    minusAmount = total != 0d ? minusAmount * 100d / total : 0d;
                    plusAmount = total != 0d ? plusAmount * 100d / total : 0d;
                    plusLength = (float)plusAmount / (float)(valueAxis.bskw() - valueAxis.bsla()) * plotArea.Width;
                    minusLength = (float)minusAmount / (float)(valueAxis.bskw() - valueAxis.bsla()) * plotArea.Width;
                    if (!valueAxis.bskq()) {
                        if (value <= 0d) {
                            errorOrigin.X -= stackWidth;
                        } else {
                            errorOrigin.X += stackWidth;
                        }
                    } else if (value <= 0d) {
                        errorOrigin.X += stackWidth;
                    } else {
                        errorOrigin.X -= stackWidth;
                    }
                    errorBar.vfx(errorOrigin, plusLength, minusLength);
                }
                float barLeft;
                if (!valueAxis.bskq()) {
                    if (value >= 0d) {
                        barLeft = axisPosition + stackWidth - barWidth;
                    } else {
                        barLeft = axisPosition - stackWidth;
                    }
                } else if (value >= 0d) {
                    barLeft = axisPosition - stackWidth;
                } else {
                    barLeft = axisPosition + stackWidth - barWidth;
                }
                System.Drawing.RectangleF barRect = new System.Drawing.RectangleF(barLeft, top, barWidth, barHeight);
                System.Drawing.RectangleF labelRect = new System.Drawing.RectangleF(barRect.X, barRect.Y, barRect.Width, barRect.Height);
                if (barRect.X < plotArea.X) {
                    barRect.Width -= plotArea.X - barRect.X;
                    barRect.X = (float)plotArea.X;
                }
                if (barRect.Right > plotArea.Right + 1) {
                    barRect.Width -= barRect.Right - plotArea.Right;
                }
                if (barRect.Bottom >= plotArea.Y && barRect.Y <= plotArea.Bottom) {
                    if (barRect.Y < plotArea.Y) {
                        barRect.Height -= plotArea.Y - barRect.Y;
                        barRect.Y = (float)plotArea.Y;
                    } else if (barRect.Bottom > plotArea.Bottom) {
                        barRect.Height -= barRect.Bottom - plotArea.Bottom;
                    }
                    if (barRect.Height + 1f >= (barHeight - 1f) / 3f) {
                        if (!isZero) {
                            DrawBar(context, point, barRect, chart.bldc(series.aqhm()).aols(seriesIndex), axisPosition, valueAxis);
                        }
                        object[] labelInfo = new object[4];
                        bool outside;
                        if (labelRect.X + labelRect.Width / 2f < axisPosition) {
                            outside = false;
                        } else if (value != 0d) {
                            outside = true;
                        } else if (valueAxis.bskq()) {
                            outside = false;
                        } else {
                            outside = true;
                        }
                        labelInfo[0] = seriesIndex;
                        labelInfo[1] = pointIndex;
                        labelInfo[2] = labelRect;
                        labelInfo[3] = outside;
                        if (!point.GetLocked()) {
                            labels.Add(labelInfo);
                        }
                        if (series.aqgk()) {
                            currentBar.Add(barRect);
                            currentBar.Add(outside);
                        }
                    }
                }
            }
            DrawSeriesConnector(context, series, ref previousBar, currentBar);
        }
        return labels;
    }
    /// <summary>
    /// Date-axis counterpart of LayoutPercentBars. Slots follow the dates as in the other date
    /// variants, and widths are shares of the point's absolute total as in LayoutPercentBars.
    /// </summary>
    private static System.Collections.ArrayList LayoutPercentBarsOnDateAxis(RenderContext context, ChartContext2 chart, ChartSeries series, System.Drawing.Rectangle plotArea, float axisPosition) {
        AxisGroup axisGroup = series.aqgv();
        ChartType2 percentType = ChartType2.BarPercentStacked;
        SeriesCollection2 allSeries = chart.bldj();
        SheetComponentSet categoryAxis;
        SheetComponentSet valueAxis;
        int clusterCount;
        System.Collections.ArrayList categoryIndexes;
        if (axisGroup == AxisGroup.Primary) {
            categoryAxis = chart.bldd();
            valueAxis = chart.bldl();
            clusterCount = allSeries.bqam(AxisGroup.Primary, percentType);
            categoryIndexes = ChartAxisLayout.anmq((System.Collections.IList)chart.bldj().bqao(), chart.IsEnabledFlag());
        } else {
            categoryAxis = chart.blde();
            valueAxis = chart.bldm();
            clusterCount = allSeries.bqam(AxisGroup.Secondary, percentType);
            categoryIndexes = ChartAxisLayout.anmq((System.Collections.IList)chart.bldj().bqap(), chart.IsEnabledFlag());
        }
        float overlapRatio = series.GetBarGap() / 100f;
        float gapRatio = series.GetOpacity() / 100f;
        System.Collections.ArrayList labels = new System.Collections.ArrayList();
        int categoryTotal = categoryIndexes.Count;
        AxisScale baseUnit = categoryAxis.bskk();
        int minDate = (int)categoryAxis.bsla();
        int maxDate = (int)categoryAxis.bskw();
        int slotCount = 0;
        if (categoryAxis.bski() || chart.IsLegendVisible()) {
            slotCount = AxisRenderer.DateDifference(baseUnit, maxDate, minDate, chart.IsEnabledFlag()) + 1;
        } else {
            slotCount = AxisRenderer.DateDifference(baseUnit, maxDate, minDate, chart.IsEnabledFlag());
            if (slotCount == 0) {
                slotCount = 1;
            }
        }
        double slotHeight = (double)plotArea.Height / (double)slotCount;
        System.Collections.ArrayList previousBar = new System.Collections.ArrayList();
        for (int pointIndex = 0; pointIndex < categoryTotal; pointIndex++) {
            ChartBuilder point = series.azbe().ItemAt(pointIndex);
            float barHeight = (float)(slotHeight / (clusterCount - overlapRatio * (clusterCount - 1) + gapRatio));
            float overlap = barHeight * overlapRatio;
            float gap = barHeight * gapRatio;
            int date = int.Parse(categoryIndexes[pointIndex].ToString());
            date = AxisRenderer.StartOfDateUnit(baseUnit, date, chart.IsEnabledFlag());
            int slot = AxisRenderer.DateDifference(baseUnit, date, minDate, chart.IsEnabledFlag());
            float slotOffset = (float)(slotHeight * slot);
            if (!categoryAxis.bski() && !chart.IsLegendVisible()) {
                slotOffset -= (float)(slotHeight / 2d);
            }
            float top = 0f;
            if (categoryAxis.bskq()) {
                top = (float)(plotArea.Y + slotOffset + gap / 2f);
            } else {
                top = plotArea.Y + plotArea.Height - barHeight - slotOffset - gap / 2f;
            }
            System.Collections.IList stackedSeries = allSeries.bqan(axisGroup, percentType);
            int seriesOrder = allSeries.bqam((DataPoint)series, axisGroup, percentType);
            if (seriesOrder == -1) {
                return labels;
            }
            int seriesIndex = series.GetIndex();
            if (categoryAxis.bskq()) {
                top += seriesOrder * (barHeight - overlap);
            } else {
                top -= seriesOrder * (barHeight - overlap);
            }
            System.Collections.ArrayList currentBar = new System.Collections.ArrayList();
            if (point != null) {
                double value = point.GetMargin();
                double stackEnd = value;
                double total = 0d;
                if (value >= 0d) {
                    for (int below = 0; below < seriesOrder; below++) {
                        ChartBuilder belowPoint = ((ChartSeries)stackedSeries[below]).azbe().ItemAt(pointIndex);
                        if (belowPoint != null) {
                            double belowValue = belowPoint.GetMargin();
                            if (belowValue > 0d) {
                                stackEnd += belowValue;
                            }
                        }
                    }
                } else {
                    for (int below = 0; below < seriesOrder; below++) {
                        ChartBuilder belowPoint = ((ChartSeries)stackedSeries[below]).azbe().ItemAt(pointIndex);
                        if (belowPoint != null) {
                            double belowValue = belowPoint.GetMargin();
                            if (belowValue <= 0d) {
                                stackEnd += belowValue;
                            }
                        }
                    }
                }
                // The total is summed per point over the whole stack, as in LayoutPercentBars, by
                // position in each series.
                for (int other = 0; other < stackedSeries.Count; other++) {
                    ChartBuilder otherPoint = ((ChartSeries)stackedSeries[other]).azbe().ItemAt(pointIndex);
                    if (otherPoint != null) {
                        double otherValue = otherPoint.GetMargin();
                        total += System.Math.Abs(otherValue);
                    }
                }
                float barWidth = 0f;
                float stackWidth = 0f;
                if (total != 0d) {
                    barWidth = (float)(System.Math.Abs(value) * 100d / total / (valueAxis.bskw() - valueAxis.bsla()) * plotArea.Width);
                    stackWidth = (float)(System.Math.Abs(stackEnd) * 100d / total / (valueAxis.bskw() - valueAxis.bsla()) * plotArea.Width);
                }
                bool isZero = false;
                if (barWidth == 0f) {
                    isZero = true;
                }
                DataLabel4 errorBar = series.azba();
                System.Drawing.PointF errorOrigin = new System.Drawing.PointF(axisPosition, top + barHeight / 2f);
                double plusAmount = 0d;
                double minusAmount = 0d;
                float plusLength = 0f;
                float minusLength = 0f;
                if (errorBar != null) {
                    switch (errorBar.vgf()) {
                    case LabelValueMode.FixedValue:
                        plusAmount = errorBar.vgb();
                        minusAmount = plusAmount;
                        break;
                    case LabelValueMode.Percentage:
                        plusAmount = errorBar.vgb() * value / 100d;
                        minusAmount = plusAmount;
                        break;
                    case LabelValueMode.Custom:
                        plusAmount = errorBar.vgd().Count > pointIndex ? errorBar.vfx(errorBar.vgd()[pointIndex]) : 0d;
                        minusAmount = errorBar.vge().Count > pointIndex ? errorBar.vfx(errorBar.vge()[pointIndex]) : 0d;
                        break;
                    }
                    minusAmount = total != 0d ? minusAmount * 100d / total : 0d;
                    plusAmount = total != 0d ? plusAmount * 100d / total : 0d;
                    plusLength = (float)plusAmount / (float)(valueAxis.bskw() - valueAxis.bsla()) * plotArea.Width;
                    minusLength = (float)minusAmount / (float)(valueAxis.bskw() - valueAxis.bsla()) * plotArea.Width;
                    if (!valueAxis.bskq()) {
                        if (value <= 0d) {
                            errorOrigin.X -= stackWidth;
                        } else {
                            errorOrigin.X += stackWidth;
                        }
                    } else if (value <= 0d) {
                        errorOrigin.X += stackWidth;
                    } else {
                        errorOrigin.X -= stackWidth;
                    }
                    errorBar.vfx(errorOrigin, plusLength, minusLength);
                }
                float barLeft;
                if (!valueAxis.bskq()) {
                    if (value >= 0d) {
                        barLeft = axisPosition + stackWidth - barWidth;
                    } else {
                        barLeft = axisPosition - stackWidth;
                    }
                } else if (value >= 0d) {
                    barLeft = axisPosition - stackWidth;
                } else {
                    barLeft = axisPosition + stackWidth - barWidth;
                }
                System.Drawing.RectangleF barRect = new System.Drawing.RectangleF(barLeft, top, barWidth, barHeight);
                System.Drawing.RectangleF labelRect = new System.Drawing.RectangleF(barRect.X, barRect.Y, barRect.Width, barRect.Height);
                if (barRect.Y < plotArea.Y) {
                    barRect.Height -= plotArea.Y - barRect.Y;
                    barRect.Y = (float)plotArea.Y;
                }
                if (barRect.Bottom > plotArea.Bottom + 1) {
                    barRect.Height -= barRect.Bottom - plotArea.Bottom;
                }
                if (barRect.Right >= plotArea.X && barRect.Left <= plotArea.Right) {
                    if (barRect.X < plotArea.X) {
                        barRect.Width -= plotArea.X - barRect.X;
                        barRect.X = (float)plotArea.X;
                    } else if (barRect.Right > plotArea.Right) {
                        barRect.Width -= barRect.Right - plotArea.Right;
                    }
                    if (barRect.Height + 1f >= (barHeight - 1f) / 3f) {
                        if (!isZero) {
                            DrawBar(context, point, barRect, chart.bldc(series.aqhm()).aols(seriesIndex), axisPosition, valueAxis);
                        }
                        object[] labelInfo = new object[4];
                        bool outside;
                        if (labelRect.X + labelRect.Width / 2f < axisPosition) {
                            outside = false;
                        } else if (value != 0d) {
                            outside = true;
                        } else if (valueAxis.bskq()) {
                            outside = false;
                        } else {
                            outside = true;
                        }
                        labelInfo[0] = seriesIndex;
                        labelInfo[1] = pointIndex;
                        labelInfo[2] = labelRect;
                        labelInfo[3] = outside;
                        if (!point.GetLocked()) {
                            labels.Add(labelInfo);
                        }
                        if (series.aqgk()) {
                            currentBar.Add(barRect);
                            currentBar.Add(outside);
                        }
                    }
                }
            }
            DrawSeriesConnector(context, series, ref previousBar, currentBar);
        }
        return labels;
    }
    /// <summary>
    /// Draws clustered 3D bars for every visible series on the primary axes, category by category,
    /// with each series one barHeight further along from the category's start. Bar sizes and
    /// positions come from the plot format returned by bldp(). Each bar is drawn by DrawBarShape as
    /// soon as it is computed, and label anchors are collected so that Draw3DLabels paints all
    /// labels after every bar.
    /// </summary>
    internal static void PlotLineSeriesIndexed(RenderContext context, ChartContext2 chart, float axisPosition, double crossValue, int categoryCount) {
        SeriesCollection2 allSeries = chart.bldj();
        int seriesCount = allSeries.Count;
        SheetComponentSet valueAxis = chart.bldl();
        SheetComponentSet categoryAxis = chart.bldd();
        if (categoryAxis.bskl() == AxisKind.Date) {
            // The date variant receives the same axisPosition and crossValue and does all the
            // work.
            PlotLineSeriesOnDateAxis(context, chart, axisPosition, crossValue);
            return;
        }
        System.Collections.ArrayList labels = new System.Collections.ArrayList();
        // slotHeight divides the plot format's alqx() by the category count. alqu() below is the
        // coordinate that slot offsets are subtracted from.
        float slotHeight = chart.bldp().alqx() / categoryCount;
        double maxValue = valueAxis.bskp() ? DrawingUtils.Log10Safe(valueAxis.bskw()) : valueAxis.bskw();
        double minValue = valueAxis.bskp() ? DrawingUtils.Log10Safe(valueAxis.bsla()) : valueAxis.bsla();
        crossValue = valueAxis.bskp() ? DrawingUtils.Log10Safe(crossValue) : crossValue;
        // barHeight, barDepth and the gap come from the plot format. The gap is GetPaddingTop()
        // percent of barHeight: a 20 px bar and a value of 50 leave 10 px, half of it before the
        // first band.
        float barHeight = chart.bldp().alqr(true, categoryCount, seriesCount);
        float barDepth = chart.bldp().alqz();
        float gap = barHeight * chart.GetPaddingTop() / 100f;
        // Drawing runs category by category and then series by series, so later bars are painted
        // over earlier ones where they overlap.
        for (int category = 0; category < categoryCount; category++) {
            System.Collections.IList visibleSeries = allSeries.bqav();
            for (int order = 0; order < visibleSeries.Count; order++) {
                ChartSeries current = (ChartSeries)visibleSeries[order];
                int seriesIndex = current.GetIndex();
                // Series order places the bands side by side in the slot. Example: slotHeight 60,
                // category 2, gap 10, order 1 and barHeight 20 give 120 + 5 + 20 = 145, and the
                // bar's top is alqu() - 145.
                float seriesOffset = order * barHeight;
                float top = slotHeight * category + gap / 2f + seriesOffset;
                top = chart.bldp().alqu() - top;
                EntryCollection9 points = current.azbe();
                int pointIndex = category;
                // When bskq() is true, categories are taken in reverse, so the first slot shows
                // the last point.
                if (categoryAxis.bskq()) {
                    pointIndex = categoryCount - 1 - pointIndex;
                }
                ChartBuilder point = points.ItemAt(pointIndex);
                // Points that are null, locked or matched by IsTagMatch() are skipped, with no
                // shape and no label.
                if (point != null && !point.GetLocked() && !point.IsTagMatch()) {
                    // Length is measured from crossValue using bsjs() of the value and scaled by
                    // the plot's alqv() extent. It is negated when bskq() is true, which flips the
                    // direction the shape grows. Example: crossValue 0, a bsjs() result of 25, a
                    // range of 0 to 100 and an alqv() of 400 give 100.
                    float length = (float)((valueAxis.bsjs(point.GetMargin()) - crossValue) / (maxValue - minValue) * chart.bldp().alqv());
                    if (valueAxis.bskq()) {
                        length = -length;
                    }
                    // NaN is passed as the stack start because these bars are not stacked.
                    DrawBarShape(context, point, chart, top, barHeight, barDepth, axisPosition, length, double.NaN);
                    System.Drawing.PointF anchor = GetLabelAnchor(chart, top, barHeight, barDepth, axisPosition, length);
                    object[] labelInfo = new object[3];
                    labelInfo[0] = seriesIndex;
                    labelInfo[1] = pointIndex;
                    labelInfo[2] = anchor;
                    labels.Add(labelInfo);
                }
            }
        }
        Draw3DLabels(context, chart, labels);
    }
    /// <summary>
    /// Date-axis counterpart of PlotLineSeriesIndexed. Slots count axis base units from the axis
    /// minimum, plus one, with no half-slot variant. Each category value is placed in the slot for
    /// its date.
    /// </summary>
    private static void PlotLineSeriesOnDateAxis(RenderContext context, ChartContext2 chart, float axisPosition, double crossValue) {
        SeriesCollection2 allSeries = chart.bldj();
        DefaultShapeFormat plotFormat = chart.bldp();
        int seriesCount = allSeries.Count;
        SheetComponentSet valueAxis = chart.bldl();
        SheetComponentSet categoryAxis = chart.bldd();
        System.Collections.ArrayList labels = new System.Collections.ArrayList();
        int maxDate = (int)categoryAxis.bskw();
        int minDate = (int)categoryAxis.bsla();
        AxisScale baseUnit = categoryAxis.bskk();
        // Example: if DateDifference returns 11, there are 12 slots of alqx() / 12 each. The slot
        // count also replaces the category count in the alqr() call for barHeight.
        int slotCount = AxisRenderer.DateDifference(baseUnit, maxDate, minDate, chart.IsEnabledFlag()) + 1;
        float slotHeight = plotFormat.alqx() / slotCount;
        double maxValue = valueAxis.bskp() ? DrawingUtils.Log10Safe(valueAxis.bskw()) : valueAxis.bskw();
        double minValue = valueAxis.bskp() ? DrawingUtils.Log10Safe(valueAxis.bsla()) : valueAxis.bsla();
        crossValue = valueAxis.bskp() ? DrawingUtils.Log10Safe(crossValue) : crossValue;
        float barHeight = chart.bldp().alqr(true, slotCount, seriesCount);
        float barDepth = chart.bldp().alqz();
        float gap = barHeight * chart.GetPaddingTop() / 100f;
        System.Collections.ArrayList categoryIndexes = ChartAxisLayout.anmq((System.Collections.IList)chart.bldj().bqao(), chart.IsEnabledFlag());
        int categoryTotal = categoryIndexes.Count;
        for (int category = 0; category < categoryTotal; category++) {
            int date = int.Parse(categoryIndexes[category].ToString());
            date = AxisRenderer.StartOfDateUnit(baseUnit, date, chart.IsEnabledFlag());
            int slot = AxisRenderer.DateDifference(baseUnit, date, (int)categoryAxis.bsla(), chart.IsEnabledFlag());
            float top = (float)(slotHeight * slot) + gap / 2f;
            // barHeight is added here because the series loop subtracts it before each use. That
            // puts the first series at alqu() - offset and each later series one barHeight
            // further.
            top = chart.bldp().alqu() - top + barHeight;
            System.Collections.IList visibleSeries = allSeries.bqav();
            for (int order = 0; order < visibleSeries.Count; order++) {
                ChartSeries current = (ChartSeries)visibleSeries[order];
                int seriesIndex = current.GetIndex();
                top -= barHeight;
                EntryCollection9 points = current.azbe();
                int pointIndex = category;
                // The reversal uses categoryTotal, the number of date values, so the point index
                // is mirrored within that list.
                if (categoryAxis.bskq()) {
                    pointIndex = categoryTotal - 1 - pointIndex;
                }
                ChartBuilder point = points.ItemAt(pointIndex);
                if (point != null && !point.GetLocked() && !point.IsTagMatch()) {
                    float length = (float)((valueAxis.bsjs(point.GetMargin()) - crossValue) / (maxValue - minValue) * chart.bldp().alqv());
                    if (valueAxis.bskq()) {
                        length = -length;
                    }
                    DrawBarShape(context, point, chart, top, barHeight, barDepth, axisPosition, length, double.NaN);
                    System.Drawing.PointF anchor = GetLabelAnchor(chart, top, barHeight, barDepth, axisPosition, length);
                    object[] labelInfo = new object[3];
                    labelInfo[0] = seriesIndex;
                    labelInfo[1] = pointIndex;
                    labelInfo[2] = anchor;
                    labels.Add(labelInfo);
                }
            }
        }
        Draw3DLabels(context, chart, labels);
    }
    /// <summary>
    /// Draws stacked 3D bars for the primary axes. All series of a category share one band. Each
    /// segment's start and length come from GeometryHelpers.ndb and are clamped to the plot's
    /// horizontal extent. Segments are then queued so that each category's segments are drawn in
    /// the order InsertByEndPosition gives. Labels are anchored at segment midpoints and painted
    /// after all categories.
    /// </summary>
    internal static void PlotStackedSeries(RenderContext context, ChartContext2 chart, double crossValue, int categoryCount) {
        SeriesCollection2 allSeries = chart.bldj();
        SheetComponentSet valueAxis = chart.bldl();
        SheetComponentSet categoryAxis = chart.bldd();
        float axisPosition = 0f;
        // The axis is placed where value 0 falls, measured from the plot's left side alqt() by the
        // share of the range that the axis bounds give. Example: bounds -50 to 150 and an alqv()
        // of 400 put it at alqt() + 300 when bskq() is true and at alqt() + 100 otherwise.
        if (chart.bldl().bskq()) {
            axisPosition = chart.bldp().alqt() + (float)System.Math.Abs(valueAxis.bskw() / (float)(valueAxis.bskw() - valueAxis.bsla())) * chart.bldp().alqv();
        } else {
            axisPosition = chart.bldp().alqt() + (float)System.Math.Abs(valueAxis.bsla() / (float)(valueAxis.bskw() - valueAxis.bsla())) * chart.bldp().alqv();
        }
        if (categoryAxis.bskl() == AxisKind.Date) {
            PlotStackedSeriesOnDateAxis(context, chart, axisPosition, crossValue);
            return;
        }
        System.Collections.ArrayList labels = new System.Collections.ArrayList();
        float slotHeight = chart.bldp().alqx() / categoryCount;
        double maxValue = valueAxis.bskp() ? DrawingUtils.Log10Safe(valueAxis.bskw()) : valueAxis.bskw();
        double minValue = valueAxis.bskp() ? DrawingUtils.Log10Safe(valueAxis.bsla()) : valueAxis.bsla();
        // There is one band per slot: every series in a category is stacked on the same barHeight.
        float barHeight = chart.bldp().alqr(true, categoryCount, 1);
        float barDepth = chart.bldp().alqz();
        float gap = barHeight * chart.GetPaddingTop() / 100f;
        for (int category = 0; category < categoryCount; category++) {
            // pending collects this category's segments, and a new list is made for each category.
            System.Collections.ArrayList pending = new System.Collections.ArrayList();
            System.Collections.IList visibleSeries = allSeries.bqav();
            for (int order = 0; order < visibleSeries.Count; order++) {
                ChartSeries current = (ChartSeries)visibleSeries[order];
                int seriesIndex = current.GetIndex();
                float top = slotHeight * category + gap / 2f;
                top = chart.bldp().alqu() - top;
                EntryCollection9 points = current.azbe();
                int pointIndex = category;
                if (categoryAxis.bskq()) {
                    pointIndex = categoryCount - 1 - pointIndex;
                }
                ChartBuilder point = points.ItemAt(pointIndex);
                if (point != null && !point.GetLocked() && !point.IsTagMatch()) {
                    double value = point.GetMargin();
                    double stackStart;
                    // ndb decides whether the segment is drawn and supplies stackStart. value is
                    // passed by ref, so it may change before it is scaled.
                    if (GeometryHelpers.ndb(ref value, out stackStart, visibleSeries, order, pointIndex, valueAxis.bskw(), valueAxis.bsla())) {
                        // stackLength - length is where the segment begins, measured from the
                        // axis. Example: value 15 and stackStart 45 on a 0 to 100 axis with an
                        // alqv() of 400 give a length of 60 and a stackLength of 180. With bskq()
                        // false the segment runs from axis + 120 to axis + 180; with it true it
                        // runs from axis - 120 to axis - 180.
                        float length = (float)(value / (maxValue - minValue) * chart.bldp().alqv());
                        float stackLength = (float)(stackStart / (maxValue - minValue) * chart.bldp().alqv());
                        float start;
                        if (valueAxis.bskq()) {
                            start = axisPosition - (stackLength - length);
                            length = -length;
                        } else {
                            start = axisPosition + (stackLength - length);
                        }
                        float end = start + length;
                        // Both ends are clamped to [alqt(), alqt() + alqv()] and the length is
                        // recomputed. A segment wholly outside collapses to zero length at the
                        // nearer edge, and one partly outside is cut. Example: alqt() 50, alqv()
                        // 400, start 420 and end 480 give start 420, end 450 and length 30.
                        if (start < chart.bldp().alqt()) {
                            start = chart.bldp().alqt();
                        }
                        if (start > chart.bldp().alqt() + chart.bldp().alqv()) {
                            start = chart.bldp().alqt() + chart.bldp().alqv();
                        }
                        if (end < chart.bldp().alqt()) {
                            end = chart.bldp().alqt();
                        }
                        if (end > chart.bldp().alqt() + chart.bldp().alqv()) {
                            end = chart.bldp().alqt() + chart.bldp().alqv();
                        }
                        length = end - start;
                        // The entry layout {point, top, start, length, stackStart} is what
                        // InsertByEndPosition and the drawing loop below read back by position.
                        object[] entry = new object[5];
                        entry[0] = point;
                        entry[1] = top;
                        entry[2] = start;
                        entry[3] = length;
                        entry[4] = stackStart;
                        InsertByEndPosition(value, entry, pending, valueAxis);
                        // The anchor is built from the clamped start and length, so each label
                        // follows the segment as drawn.
                        System.Drawing.PointF anchor = GetStackedLabelAnchor(chart, top, barHeight, barDepth, start, length);
                        object[] labelInfo = new object[3];
                        labelInfo[0] = seriesIndex;
                        labelInfo[1] = pointIndex;
                        labelInfo[2] = anchor;
                        labels.Add(labelInfo);
                    }
                }
            }
            // A category's segments are drawn only after all its series are queued, in order of
            // increasing end position. Each segment is therefore painted after, and over, the ones
            // whose ends lie to its left.
            for (int entryIndex = 0; entryIndex < pending.Count; entryIndex++) {
                object[] entry = (object[])pending[entryIndex];
                ChartBuilder pendingPoint = (ChartBuilder)entry[0];
                DrawBarShape(context, pendingPoint, chart, (float)entry[1], barHeight, barDepth, (float)entry[2], (float)entry[3], (double)entry[4]);
            }
            pending.Clear();
        }
        Draw3DLabels(context, chart, labels);
    }
    /// <summary>
    /// Date-axis counterpart of PlotStackedSeries, reusing its axisPosition. Slots count base units
    /// from the axis minimum, plus one. Every series of a category shares that slot's band, and
    /// segments are queued, ordered and drawn as in PlotStackedSeries.
    /// </summary>
    private static void PlotStackedSeriesOnDateAxis(RenderContext context, ChartContext2 chart, float axisPosition, double crossValue) {
        SeriesCollection2 allSeries = chart.bldj();
        SheetComponentSet valueAxis = chart.bldl();
        SheetComponentSet categoryAxis = chart.bldd();
        System.Collections.ArrayList labels = new System.Collections.ArrayList();
        int maxDate = (int)categoryAxis.bskw();
        int minDate = (int)categoryAxis.bsla();
        AxisScale baseUnit = categoryAxis.bskk();
        int slotCount = AxisRenderer.DateDifference(baseUnit, maxDate, minDate, chart.IsEnabledFlag()) + 1;
        float slotHeight = chart.bldp().alqx() / slotCount;
        double maxValue = valueAxis.bskp() ? DrawingUtils.Log10Safe(valueAxis.bskw()) : valueAxis.bskw();
        double minValue = valueAxis.bskp() ? DrawingUtils.Log10Safe(valueAxis.bsla()) : valueAxis.bsla();
        float barHeight = chart.bldp().alqr(true, slotCount, 1);
        float barDepth = chart.bldp().alqz();
        float gap = barHeight * chart.GetPaddingTop() / 100f;
        System.Collections.ArrayList categoryIndexes = ChartAxisLayout.anmq((System.Collections.IList)chart.bldj().bqao(), chart.IsEnabledFlag());
        int categoryTotal = categoryIndexes.Count;
        for (int category = 0; category < categoryTotal; category++) {
            System.Collections.ArrayList pending = new System.Collections.ArrayList();
            int date = int.Parse(categoryIndexes[category].ToString());
            date = AxisRenderer.StartOfDateUnit(baseUnit, date, chart.IsEnabledFlag());
            int slot = AxisRenderer.DateDifference(baseUnit, date, (int)categoryAxis.bsla(), chart.IsEnabledFlag());
            float top = (float)(slotHeight * slot) + gap / 2f;
            top = chart.bldp().alqu() - top;
            System.Collections.IList visibleSeries = allSeries.bqav();
            for (int order = 0; order < visibleSeries.Count; order++) {
                ChartSeries current = (ChartSeries)visibleSeries[order];
                int seriesIndex = current.GetIndex();
                EntryCollection9 points = current.azbe();
                int pointIndex = category;
                if (categoryAxis.bskq()) {
                    pointIndex = categoryTotal - 1 - pointIndex;
                }
                ChartBuilder point = points.ItemAt(pointIndex);
                if (point != null && !point.GetLocked() && !point.IsTagMatch()) {
                    double value = point.GetMargin();
                    double stackStart;
                    if (GeometryHelpers.ndb(ref value, out stackStart, visibleSeries, order, pointIndex, valueAxis.bskw(), valueAxis.bsla())) {
                        float length = (float)(value / (maxValue - minValue) * chart.bldp().alqv());
                        float stackLength = (float)(stackStart / (maxValue - minValue) * chart.bldp().alqv());
                        float start;
                        if (valueAxis.bskq()) {
                            start = axisPosition - (stackLength - length);
                            length = -length;
                        } else {
                            start = axisPosition + (stackLength - length);
                        }
                        float end = start + length;
                        if (start < chart.bldp().alqt()) {
                            start = chart.bldp().alqt();
                        }
                        if (start > chart.bldp().alqt() + chart.bldp().alqv()) {
                            start = chart.bldp().alqt() + chart.bldp().alqv();
                        }
                        if (end < chart.bldp().alqt()) {
                            end = chart.bldp().alqt();
                        }
                        if (end > chart.bldp().alqt() + chart.bldp().alqv()) {
                            end = chart.bldp().alqt() + chart.bldp().alqv();
                        }
                        length = end - start;
                        object[] entry = new object[5];
                        entry[0] = point;
                        entry[1] = top;
                        entry[2] = start;
                        entry[3] = length;
                        entry[4] = stackStart;
                        InsertByEndPosition(value, entry, pending, valueAxis);
                        System.Drawing.PointF anchor = GetStackedLabelAnchor(chart, top, barHeight, barDepth, start, length);
                        object[] labelInfo = new object[3];
                        labelInfo[0] = seriesIndex;
                        labelInfo[1] = pointIndex;
                        labelInfo[2] = anchor;
                        labels.Add(labelInfo);
                    }
                }
            }
            for (int entryIndex = 0; entryIndex < pending.Count; entryIndex++) {
                object[] entry = (object[])pending[entryIndex];
                ChartBuilder pendingPoint = (ChartBuilder)entry[0];
                DrawBarShape(context, pendingPoint, chart, (float)entry[1], barHeight, barDepth, (float)entry[2], (float)entry[3], (double)entry[4]);
            }
            pending.Clear();
        }
        Draw3DLabels(context, chart, labels);
    }
    /// <summary>
    /// Draws 100% stacked 3D bars on the primary axes. It repeats PlotStackedSeries with three
    /// differences. Each point is first checked against the sum of absolute values over the visible
    /// series. Start values come from GeometryHelpers.TryDistributeDeltaByRatio. Lengths are the
    /// value's percentage of that total, mapped onto the axis range.
    /// </summary>
    internal static void PlotPercentAreaSeries(RenderContext context, ChartContext2 chart, double crossValue, int categoryCount) {
        SeriesCollection2 allSeries = chart.bldj();
        SheetComponentSet valueAxis = chart.bldl();
        SheetComponentSet categoryAxis = chart.bldd();
        float axisPosition = 0f;
        // This gives the same zero position as PlotStackedSeries, written for bskq() false as the
        // right end minus the share above 0. Example: bounds 0 to 100 put the axis at alqt() +
        // alqv() when bskq() is true and at alqt() otherwise.
        if (chart.bldl().bskq()) {
            axisPosition = chart.bldp().alqt() + (float)System.Math.Abs(valueAxis.bskw() / (float)(valueAxis.bskw() - valueAxis.bsla())) * chart.bldp().alqv();
        } else {
            axisPosition = chart.bldp().alqt() + chart.bldp().alqv() - (float)System.Math.Abs(valueAxis.bskw() / (float)(valueAxis.bskw() - valueAxis.bsla())) * chart.bldp().alqv();
        }
        if (categoryAxis.bskl() == AxisKind.Date) {
            PlotPercentSeriesOnDateAxis(context, chart, axisPosition, crossValue);
            return;
        }
        System.Collections.ArrayList labels = new System.Collections.ArrayList();
        float slotHeight = chart.bldp().alqx() / categoryCount;
        double maxValue = valueAxis.bskp() ? DrawingUtils.Log10Safe(valueAxis.bskw()) : valueAxis.bskw();
        double minValue = valueAxis.bskp() ? DrawingUtils.Log10Safe(valueAxis.bsla()) : valueAxis.bsla();
        float barHeight = chart.bldp().alqr(true, categoryCount, 1);
        float barDepth = chart.bldp().alqz();
        float gap = barHeight * chart.GetPaddingTop() / 100f;
        for (int category = 0; category < categoryCount; category++) {
            System.Collections.ArrayList pending = new System.Collections.ArrayList();
            System.Collections.IList visibleSeries = allSeries.bqav();
            for (int order = 0; order < visibleSeries.Count; order++) {
                ChartSeries current = (ChartSeries)visibleSeries[order];
                int seriesIndex = current.GetIndex();
                float top = slotHeight * category + gap / 2f;
                top = chart.bldp().alqu() - top;
                EntryCollection9 points = current.azbe();
                int pointIndex = category;
                if (categoryAxis.bskq()) {
                    pointIndex = categoryCount - 1 - pointIndex;
                }
                ChartBuilder point = points.ItemAt(pointIndex);
                if (point != null && !point.GetLocked() && !point.IsTagMatch()) {
                    double total = GeometryHelpers.SumAbsoluteValues(visibleSeries, pointIndex);
                    // A total of 0 skips the point, so an all-zero category draws nothing and has
                    // no labels.
                    if (total != 0d) {
                        double value = point.GetMargin();
                        double stackStart;
                        // TryDistributeDeltaByRatio takes the total and the value axis (cast to
                        // AxisLayoutData). Like ndb in the stacked version, it may change value
                        // and yields stackStart, and a false result skips the point.
                        if (GeometryHelpers.TryDistributeDeltaByRatio(ref value, out stackStart, visibleSeries, order, pointIndex, (AxisLayoutData)valueAxis, total)) {
                            // Example: visible values of 10, 30 and 60 give a total of 100. For 30
                            // on a 0 to 100 axis with an alqv() of 400, the length is 30 * 100 /
                            // 100 / 100 * 400 = 120.
                            float length = (float)(value * 100d / total / (maxValue - minValue) * chart.bldp().alqv());
                            float stackLength = (float)(stackStart * 100d / total / (maxValue - minValue) * chart.bldp().alqv());
                            float start;
                            if (valueAxis.bskq()) {
                                start = axisPosition - (stackLength - length);
                                length = -length;
                            } else {
                                start = axisPosition + (stackLength - length);
                            }
                            float end = start + length;
                            if (start < chart.bldp().alqt()) {
                                start = chart.bldp().alqt();
                            }
                            if (start > chart.bldp().alqt() + chart.bldp().alqv()) {
                                start = chart.bldp().alqt() + chart.bldp().alqv();
                            }
                            if (end < chart.bldp().alqt()) {
                                end = chart.bldp().alqt();
                            }
                            if (end > chart.bldp().alqt() + chart.bldp().alqv()) {
                                end = chart.bldp().alqt() + chart.bldp().alqv();
                            }
                            length = end - start;
                            object[] entry = new object[5];
                            entry[0] = point;
                            entry[1] = top;
                            entry[2] = start;
                            entry[3] = length;
                            entry[4] = stackStart;
                            InsertByEndPosition(value, entry, pending, valueAxis);
                            System.Drawing.PointF anchor = GetStackedLabelAnchor(chart, top, barHeight, barDepth, start, length);
                            object[] labelInfo = new object[3];
                            labelInfo[0] = seriesIndex;
                            labelInfo[1] = pointIndex;
                            labelInfo[2] = anchor;
                            labels.Add(labelInfo);
                        }
                    }
                }
            }
            for (int entryIndex = 0; entryIndex < pending.Count; entryIndex++) {
                object[] entry = (object[])pending[entryIndex];
                ChartBuilder pendingPoint = (ChartBuilder)entry[0];
                DrawBarShape(context, pendingPoint, chart, (float)entry[1], barHeight, barDepth, (float)entry[2], (float)entry[3], (double)entry[4]);
            }
            pending.Clear();
        }
        Draw3DLabels(context, chart, labels);
    }
    /// <summary>
    /// Date-axis counterpart of PlotPercentAreaSeries, with date slots counted from the axis
    /// minimum plus one, and the same per-point total check and queued drawing.
    /// </summary>
    private static void PlotPercentSeriesOnDateAxis(RenderContext context, ChartContext2 chart, float axisPosition, double crossValue) {
        SeriesCollection2 allSeries = chart.bldj();
        SheetComponentSet valueAxis = chart.bldl();
        SheetComponentSet categoryAxis = chart.bldd();
        System.Collections.ArrayList labels = new System.Collections.ArrayList();
        int maxDate = (int)categoryAxis.bskw();
        int minDate = (int)categoryAxis.bsla();
        AxisScale baseUnit = categoryAxis.bskk();
        int slotCount = AxisRenderer.DateDifference(baseUnit, maxDate, minDate, chart.IsEnabledFlag()) + 1;
        float slotHeight = chart.bldp().alqx() / slotCount;
        double maxValue = valueAxis.bskp() ? DrawingUtils.Log10Safe(valueAxis.bskw()) : valueAxis.bskw();
        double minValue = valueAxis.bskp() ? DrawingUtils.Log10Safe(valueAxis.bsla()) : valueAxis.bsla();
        float barHeight = chart.bldp().alqr(true, slotCount, 1);
        float barDepth = chart.bldp().alqz();
        float gap = barHeight * chart.GetPaddingTop() / 100f;
        System.Collections.ArrayList categoryIndexes = ChartAxisLayout.anmq((System.Collections.IList)chart.bldj().bqao(), chart.IsEnabledFlag());
        int categoryTotal = categoryIndexes.Count;
        for (int category = 0; category < categoryTotal; category++) {
            System.Collections.ArrayList pending = new System.Collections.ArrayList();
            int date = int.Parse(categoryIndexes[category].ToString());
            date = AxisRenderer.StartOfDateUnit(baseUnit, date, chart.IsEnabledFlag());
            int slot = AxisRenderer.DateDifference(baseUnit, date, (int)categoryAxis.bsla(), chart.IsEnabledFlag());
            float top = (float)(slotHeight * slot) + gap / 2f;
            top = chart.bldp().alqu() - top;
            System.Collections.IList visibleSeries = allSeries.bqav();
            for (int order = 0; order < visibleSeries.Count; order++) {
                ChartSeries current = (ChartSeries)visibleSeries[order];
                int seriesIndex = current.GetIndex();
                EntryCollection9 points = current.azbe();
                int pointIndex = category;
                if (categoryAxis.bskq()) {
                    pointIndex = categoryTotal - 1 - pointIndex;
                }
                ChartBuilder point = points.ItemAt(pointIndex);
                if (point != null && !point.GetLocked() && !point.IsTagMatch()) {
                    double total = GeometryHelpers.SumAbsoluteValues(visibleSeries, pointIndex);
                    if (total != 0d) {
                        double value = point.GetMargin();
                        double stackStart;
                        if (GeometryHelpers.TryDistributeDeltaByRatio(ref value, out stackStart, visibleSeries, order, pointIndex, (AxisLayoutData)valueAxis, total)) {
                            float length = (float)(value * 100d / total / (maxValue - minValue) * chart.bldp().alqv());
                            float stackLength = (float)(stackStart * 100d / total / (maxValue - minValue) * chart.bldp().alqv());
                            float start;
                            if (valueAxis.bskq()) {
                                start = axisPosition - (stackLength - length);
                                length = -length;
                            } else {
                                start = axisPosition + (stackLength - length);
                            }
                            float end = start + length;
                            if (start < chart.bldp().alqt()) {
                                start = chart.bldp().alqt();
                            }
                            if (start > chart.bldp().alqt() + chart.bldp().alqv()) {
                                start = chart.bldp().alqt() + chart.bldp().alqv();
                            }
                            if (end < chart.bldp().alqt()) {
                                end = chart.bldp().alqt();
                            }
                            if (end > chart.bldp().alqt() + chart.bldp().alqv()) {
                                end = chart.bldp().alqt() + chart.bldp().alqv();
                            }
                            length = end - start;
                            object[] entry = new object[5];
                            entry[0] = point;
                            entry[1] = top;
                            entry[2] = start;
                            entry[3] = length;
                            entry[4] = stackStart;
                            InsertByEndPosition(value, entry, pending, valueAxis);
                            System.Drawing.PointF anchor = GetStackedLabelAnchor(chart, top, barHeight, barDepth, start, length);
                            object[] labelInfo = new object[3];
                            labelInfo[0] = seriesIndex;
                            labelInfo[1] = pointIndex;
                            labelInfo[2] = anchor;
                            labels.Add(labelInfo);
                        }
                    }
                }
            }
            for (int entryIndex = 0; entryIndex < pending.Count; entryIndex++) {
                object[] entry = (object[])pending[entryIndex];
                ChartBuilder pendingPoint = (ChartBuilder)entry[0];
                DrawBarShape(context, pendingPoint, chart, (float)entry[1], barHeight, barDepth, (float)entry[2], (float)entry[3], (double)entry[4]);
            }
            pending.Clear();
        }
        Draw3DLabels(context, chart, labels);
    }
    /// <summary>
    /// Inserts a queued 3D segment into pending so the list stays sorted by end position (start +
    /// length), ascending. Example: with ends 100 and 150 already queued, a new end of 120 gives
    /// 100, 120, 150. Equal ends are ordered by the value's sign and bskq(). With bskq() true, a
    /// value of 0 or more goes before the tied entry and a negative one after it; with bskq()
    /// false, a negative value goes before and any other after. Only the first tied entry is
    /// compared.
    /// </summary>
    private static void InsertByEndPosition(double value, object[] entry, System.Collections.ArrayList pending, SheetComponentSet valueAxis) {
        float entryEnd = (float)entry[2] + (float)entry[3];
        // The loop below never runs on an empty list, so the first entry has to be added here or
        // it would be lost.
        if (pending.Count == 0) {
            pending.Add(entry);
            return;
        }
        for (int index = 0; index < pending.Count; index++) {
            object[] existing = (object[])pending[index];
            float existingEnd = (float)existing[2] + (float)existing[3];
            if (entryEnd < existingEnd) {
                pending.Insert(index, entry);
                return;
            }
            if (entryEnd == existingEnd) {
                if (valueAxis.bskq()) {
                    if (value >= 0d) {
                        pending.Insert(index, entry);
                        return;
                    }
                    pending.Insert(index + 1, entry);
                    return;
                }
                if (value < 0d) {
                    pending.Insert(index, entry);
                    return;
                }
                pending.Insert(index + 1, entry);
                return;
            }
            // Reaching the last entry without an insertion means the new end is the largest, so
            // the entry is appended.
            if (index == pending.Count - 1) {
                pending.Add(entry);
                return;
            }
        }
    }
    /// <summary>
    /// Finds where a clustered 3D bar's label sits: x at the bar's end, and y halfway up the bar
    /// including the depth rise. Each position is turned into a width around the plot's alqy()
    /// centre, twice its distance from that centre; a centre of 300 and an end of 220 give 160.
    /// DrawBox and DrawCylinder pass widths of the same form to ArcRenderer.GetCornerPoint.
    /// </summary>
    private static System.Drawing.PointF GetLabelAnchor(ChartContext2 chart, float top, float height, float depth, float start, float length) {
        float end = start + length;
        float center = chart.bldp().alqy();
        float width;
        int corner;
        System.Drawing.PointF endPoint;
        // The corner requested depends on which side of the centre the end lies and on the
        // direction the bar runs. Corners 0 or 3 are used left of the centre and 1 or 2 right of
        // it, with 0 and 1 chosen when the bar runs toward smaller x.
        if (end <= center) {
            width = 2f * (center - end);
            if (start > end) {
                corner = 0;
            } else {
                corner = 3;
            }
            endPoint = ArcRenderer.GetCornerPoint(chart, top, width, depth, corner);
        } else {
            if (start > end) {
                corner = 1;
            } else {
                corner = 2;
            }
            width = 2f * (end - center);
            endPoint = ArcRenderer.GetCornerPoint(chart, top, width, depth, corner);
        }
        // The reference corner at width 1 gives the y of the band's top line. The rise is the
        // depth times the sine of GetGap() in degrees. Example: depth 20, a GetGap() of 30 and a
        // height of 16 put the anchor 13 px above the reference.
        System.Drawing.PointF reference = ArcRenderer.GetCornerPoint(chart, top, 1f, depth, 0);
        float rise = depth * (float)System.Math.Sin(chart.GetGap() * 3.141592653589793 / 180d);
        return new System.Drawing.PointF(endPoint.X, reference.Y - (height + rise) / 2f);
    }
    /// <summary>
    /// Anchors a stacked 3D segment's label at the middle of the segment, half a bar height above
    /// top. It uses corner 0 left of the centre and corner 1 right of it. Example: start 100 and
    /// length 60 give a midpoint of 130.
    /// </summary>
    private static System.Drawing.PointF GetStackedLabelAnchor(ChartContext2 chart, float top, float height, float depth, float start, float length) {
        start += length / 2f;
        float center = chart.bldp().alqy();
        float width;
        if (start <= center) {
            width = 2f * (center - start);
            return ArcRenderer.GetCornerPoint(chart, top - height / 2f, width, depth, 0);
        }
        width = 2f * (start - center);
        return ArcRenderer.GetCornerPoint(chart, top - height / 2f, width, depth, 1);
    }
    /// <summary>
    /// Paints the labels gathered by the 3D plot methods, from entries of the form {seriesIndex,
    /// pointIndex, PointF anchor}. Each label is measured with alqv() as its maximum width, centred
    /// on the anchor and written to the series label's scj().aodv. It is drawn with
    /// CellRenderer.DrawCell in that unrounded rectangle, always against the primary category axis.
    /// </summary>
    private static void Draw3DLabels(RenderContext context, ChartContext2 chart, System.Collections.ArrayList labels) {
        SeriesCollection2 allSeries = chart.bldj();
        for (int labelIndex = 0; labelIndex < labels.Count; labelIndex++) {
            object[] labelInfo = (object[])labels[labelIndex];
            int seriesIndex = (int)labelInfo[0];
            int pointIndex = (int)labelInfo[1];
            System.Drawing.PointF anchor = (System.Drawing.PointF)labelInfo[2];
            // The label object comes from the series (aqet()), not from the point, so its aodv is
            // rewritten for each point just before that point is drawn.
            ChartLabel label = (ChartLabel)(object)allSeries.bzoj(seriesIndex).aqet();
            System.Drawing.SizeF size = CellRenderer.MeasureCellSize(context, chart.bldd(), allSeries, seriesIndex, pointIndex, (int)chart.bldp().alqv());
            System.Drawing.RectangleF bounds = new System.Drawing.RectangleF(anchor.X - size.Width / 2f, anchor.Y - size.Height / 2f, size.Width, size.Height);
            label.scj().aodv = new System.Drawing.Rectangle(DrawingUtils.RoundToInt((double)bounds.X), DrawingUtils.RoundToInt((double)bounds.Y), DrawingUtils.CeilingToInt((double)bounds.Width), DrawingUtils.CeilingToInt((double)bounds.Height));
            label.scj().aebx();
            CellRenderer.RefreshDataLabel(chart, seriesIndex, pointIndex);
            CellRenderer.DrawCell(context, chart.bldd(), allSeries, seriesIndex, pointIndex, bounds);
        }
    }
    /// <summary>
    /// Chooses the 3D shape from the marker style of the point's root series and works out how much
    /// it tapers. tipScale and baseScale scale the cross-section at the end and at the start of the
    /// segment: 1 keeps the full size and 0 narrows it to a point. Boxes and cylinders keep both at
    /// 1. Pyramids are drawn by DrawBox and cones by DrawCylinder with the computed scales, and any
    /// other style draws nothing.
    /// </summary>
    private static void DrawBarShape(RenderContext context, ChartBuilder point, ChartContext2 chart, float top, float height, float depth, float start, float length, double stackStart) {
        double tipScale, baseScale;
        ChartSeries owner = point.GetChart().Root();
        tipScale = 1d;
        baseScale = 1d;
        switch (owner.GetMarkerStyle()) {
        default:
            return;
        case SeriesKind2.Box:
            DrawBox(context, point, chart, top, height, depth, start, length, (float)tipScale, (float)baseScale);
            return;
        case SeriesKind2.PyramidToPoint:
            // When aqhb() or aqhe() is true, the taper runs over the whole stack: each scale is
            // the part of that sign's total still ahead of that end. Example: a positive total of
            // 100, stackStart 60 and value 20 give a tipScale of 0.4 and a baseScale of 0.6, so
            // this segment's tip matches the next segment's base. A total of 0 keeps a scale of 1.
            // Otherwise a lone bar narrows from full size to a point.
            if (owner.aqhb() || owner.aqhe()) {
                double positiveTotal, negativeTotal;
                ArcRenderer.SumSeriesValues(owner.azbi(), point.GetIndex(), out positiveTotal, out negativeTotal);
                if (point.GetMargin() > 0d) {
                    tipScale = positiveTotal == 0d ? 1d : (positiveTotal - stackStart) / positiveTotal;
                    baseScale = positiveTotal == 0d ? 1d : (positiveTotal - (stackStart - point.GetMargin())) / positiveTotal;
                } else {
                    tipScale = negativeTotal == 0d ? 1d : (negativeTotal - stackStart) / negativeTotal;
                    baseScale = negativeTotal == 0d ? 1d : (negativeTotal - (stackStart - point.GetMargin())) / negativeTotal;
                }
            } else {
                tipScale = 0d;
            }
            DrawBox(context, point, chart, top, height, depth, start, length, (float)tipScale, (float)baseScale);
            return;
        case SeriesKind2.PyramidToMax:
            // With aqhb() true, the taper is measured against the maxPositive or maxNegative that
            // FindExtremeTotals returns instead of this point's totals. With only aqhe() true it
            // behaves like PyramidToPoint. Otherwise ComputeScaleFactor sets the tip and the base
            // stays at full size.
            if (owner.aqhb()) {
                double maxPositive, maxNegative;
                ArcRenderer.FindExtremeTotals(owner.azbi(), point.GetIndex(), out maxPositive, out maxNegative);
                if (point.GetMargin() > 0d) {
                    tipScale = maxPositive == 0d ? 1d : (maxPositive - stackStart) / maxPositive;
                    baseScale = maxPositive == 0d ? 1d : (maxPositive - (stackStart - point.GetMargin())) / maxPositive;
                } else {
                    tipScale = maxNegative == 0d ? 1d : (maxNegative - stackStart) / maxNegative;
                    baseScale = maxNegative == 0d ? 1d : (maxNegative - (stackStart - point.GetMargin())) / maxNegative;
                }
            } else if (owner.aqhe()) {
                double positiveTotal, negativeTotal;
                ArcRenderer.SumSeriesValues(owner.azbi(), point.GetIndex(), out positiveTotal, out negativeTotal);
                if (point.GetMargin() > 0d) {
                    tipScale = positiveTotal == 0d ? 1d : (positiveTotal - stackStart) / positiveTotal;
                    baseScale = positiveTotal == 0d ? 1d : (positiveTotal - (stackStart - point.GetMargin())) / positiveTotal;
                } else {
                    tipScale = negativeTotal == 0d ? 1d : (negativeTotal - stackStart) / negativeTotal;
                    baseScale = negativeTotal == 0d ? 1d : (negativeTotal - (stackStart - point.GetMargin())) / negativeTotal;
                }
            } else {
                tipScale = (float)ArcRenderer.ComputeScaleFactor(point);
                baseScale = 1d;
            }
            DrawBox(context, point, chart, top, height, depth, start, length, (float)tipScale, (float)baseScale);
            return;
        case SeriesKind2.Cylinder:
            DrawCylinder(context, point, chart, top, height, depth, start, length, (float)tipScale, (float)baseScale);
            return;
        // The cone cases repeat the pyramid arithmetic and differ only in drawing a round
        // cross-section through DrawCylinder.
        case SeriesKind2.ConeToPoint:
            if (owner.aqhb() || owner.aqhe()) {
                double positiveTotal, negativeTotal;
                ArcRenderer.SumSeriesValues(owner.azbi(), point.GetIndex(), out positiveTotal, out negativeTotal);
                if (point.GetMargin() > 0d) {
                    tipScale = positiveTotal == 0d ? 1d : (positiveTotal - stackStart) / positiveTotal;
                    baseScale = positiveTotal == 0d ? 1d : (positiveTotal - (stackStart - point.GetMargin())) / positiveTotal;
                } else {
                    tipScale = negativeTotal == 0d ? 1d : (negativeTotal - stackStart) / negativeTotal;
                    baseScale = negativeTotal == 0d ? 1d : (negativeTotal - (stackStart - point.GetMargin())) / negativeTotal;
                }
            } else {
                tipScale = 0d;
            }
            DrawCylinder(context, point, chart, top, height, depth, start, length, (float)tipScale, (float)baseScale);
            return;
        case SeriesKind2.ConeToMax:
            if (owner.aqhb()) {
                double maxPositive, maxNegative;
                ArcRenderer.FindExtremeTotals(owner.azbi(), point.GetIndex(), out maxPositive, out maxNegative);
                if (point.GetMargin() > 0d) {
                    tipScale = maxPositive == 0d ? 1d : (maxPositive - stackStart) / maxPositive;
                    baseScale = maxPositive == 0d ? 1d : (maxPositive - (stackStart - point.GetMargin())) / maxPositive;
                } else {
                    tipScale = maxNegative == 0d ? 1d : (maxNegative - stackStart) / maxNegative;
                    baseScale = maxNegative == 0d ? 1d : (maxNegative - (stackStart - point.GetMargin())) / maxNegative;
                }
            } else if (owner.aqhe()) {
                double positiveTotal, negativeTotal;
                ArcRenderer.SumSeriesValues(owner.azbi(), point.GetIndex(), out positiveTotal, out negativeTotal);
                if (point.GetMargin() > 0d) {
                    tipScale = positiveTotal == 0d ? 1d : (positiveTotal - stackStart) / positiveTotal;
                    baseScale = positiveTotal == 0d ? 1d : (positiveTotal - (stackStart - point.GetMargin())) / positiveTotal;
                } else {
                    tipScale = negativeTotal == 0d ? 1d : (negativeTotal - stackStart) / negativeTotal;
                    baseScale = negativeTotal == 0d ? 1d : (negativeTotal - (stackStart - point.GetMargin())) / negativeTotal;
                }
            } else {
                tipScale = (float)ArcRenderer.ComputeScaleFactor(point);
                baseScale = 1d;
            }
            DrawCylinder(context, point, chart, top, height, depth, start, length, (float)tipScale, (float)baseScale);
            return;
        }
    }
    /// <summary>
    /// Draws one 3D box or pyramid segment from start to start + length. Eight corners are built: 0
    /// and 3 on the start face, 1 and 2 on the end face along the bottom edge, and 4 to 7 as the
    /// same points raised by the face's scaled height. The start face uses baseScale and the end
    /// face uses tipScale, and both stay centred on the band. The corners are stored on the point,
    /// then the visible faces are filled and outlined.
    /// </summary>
    private static void DrawBox(RenderContext context, ChartBuilder point, ChartContext2 chart, float top, float height, float depth, float start, float length, float tipScale, float baseScale) {
        AreaDefaults format = point.GetFormat();
        System.Drawing.PointF[] corners = new System.Drawing.PointF[8];
        DrawingUtils.ProcessPoints(corners);
        float center = chart.bldp().alqy();
        float position = start;
        int farOffset = 3;
        float scaledDepth = depth * baseScale;
        float scaledHeight = height * baseScale;
        // Scaling keeps a face centred on the band: a height of 20 and a scale of 0.5 move the
        // bottom up by 5 and give a 10 px face, leaving 5 px above and below.
        float scaledTop = top - height * (1f - baseScale) / 2f;
        for (int face = 0; face < 2; face++) {
            float width;
            // Positions left of the plot centre use corners 0 and 3, and those right of it use
            // corners 1 and 2. The width is twice the distance from the centre, as in
            // GetLabelAnchor.
            if (position <= center) {
                width = 2f * (center - position);
                corners[face] = ArcRenderer.GetCornerPoint(chart, scaledTop, width, scaledDepth, 0);
                corners[face + 4].X = corners[face].X;
                corners[face + 4].Y = corners[face].Y - scaledHeight;
                corners[face + farOffset] = ArcRenderer.GetCornerPoint(chart, scaledTop, width, scaledDepth, 3);
                corners[face + farOffset + 4].X = corners[face + farOffset].X;
                corners[face + farOffset + 4].Y = corners[face + farOffset].Y - scaledHeight;
            } else {
                width = 2f * (position - center);
                corners[face] = ArcRenderer.GetCornerPoint(chart, scaledTop, width, scaledDepth, 1);
                corners[face + 4].X = corners[face].X;
                corners[face + 4].Y = corners[face].Y - scaledHeight;
                corners[face + farOffset] = ArcRenderer.GetCornerPoint(chart, scaledTop, width, scaledDepth, 2);
                corners[face + farOffset + 4].X = corners[face + farOffset].X;
                corners[face + farOffset + 4].Y = corners[face + farOffset].Y - scaledHeight;
            }
            // After the start face, the loop switches to the end face. farOffset 1 sends the
            // second point to index 2, and the scales change to tipScale.
            farOffset = 1;
            position += length;
            scaledTop = top - height * (1f - tipScale) / 2f;
            scaledDepth = depth * tipScale;
            scaledHeight = height * tipScale;
        }
        // The four bottom corners go to point.Entries and the four top corners to point.Series, in
        // index order.
        point.Entries.Add(new System.Drawing.PointF(corners[0].X, corners[0].Y));
        point.Entries.Add(new System.Drawing.PointF(corners[1].X, corners[1].Y));
        point.Entries.Add(new System.Drawing.PointF(corners[2].X, corners[2].Y));
        point.Entries.Add(new System.Drawing.PointF(corners[3].X, corners[3].Y));
        point.Series.Add(new System.Drawing.PointF(corners[4].X, corners[4].Y));
        point.Series.Add(new System.Drawing.PointF(corners[5].X, corners[5].Y));
        point.Series.Add(new System.Drawing.PointF(corners[6].X, corners[6].Y));
        point.Series.Add(new System.Drawing.PointF(corners[7].X, corners[7].Y));
        // The outline pen built from the point's layout is disposed in the finally block, which
        // also runs on the early returns below.
        LinePen outlinePen = LineDrawer.uof((LineStyle)point.GetLayout());
        try {
            // The front face (0, 1, 5, 4) and the top face (4, 5, 6, 7) are drawn only for a
            // non-zero length. The top brush gets a third argument of 0.6666667, while the front
            // brush gets none.
            if (length != 0f) {
                System.Drawing.Drawing2D.GraphicsPath frontFace = new System.Drawing.Drawing2D.GraphicsPath();
                frontFace.AddPolygon(new System.Drawing.PointF[]{corners[0], corners[1], corners[5], corners[4]});
                using (System.Drawing.Brush frontBrush = BrushFactory.avxc(format, RectangleHelper.vca(frontFace))) {
                    context.FillPath(frontBrush, frontFace);
                }
                System.Drawing.Drawing2D.GraphicsPath topFace = new System.Drawing.Drawing2D.GraphicsPath();
                topFace.AddPolygon(new System.Drawing.PointF[]{corners[4], corners[5], corners[6], corners[7]});
                using (System.Drawing.Brush topBrush = BrushFactory.avxc(format, RectangleHelper.vca(topFace), 0.6666667f)) {
                    context.FillPath(topBrush, topFace);
                }
                context.DrawPath(outlinePen, frontFace);
                context.DrawPath(outlinePen, topFace);
                frontFace.Dispose();
                topFace.Dispose();
            }
            // Exactly one end face follows. A positive length gets the face at the end (1, 2, 6,
            // 5) with 0.5, and a negative length gets the face at the start (0, 3, 7, 4) with 0. A
            // zero length gets that same start face with 0.5.
            if (length > 0f) {
                System.Drawing.Drawing2D.GraphicsPath endFace = new System.Drawing.Drawing2D.GraphicsPath();
                endFace.AddPolygon(new System.Drawing.PointF[]{corners[1], corners[2], corners[6], corners[5]});
                using (System.Drawing.Brush endBrush = BrushFactory.avxc(format, RectangleHelper.vca(endFace), 0.5f)) {
                    context.FillPath(endBrush, endFace);
                }
                context.DrawPath(outlinePen, endFace);
                endFace.Dispose();
                return;
            }
            if (length < 0f) {
                System.Drawing.Drawing2D.GraphicsPath startFace = new System.Drawing.Drawing2D.GraphicsPath();
                startFace.AddPolygon(new System.Drawing.PointF[]{corners[0], corners[3], corners[7], corners[4]});
                using (System.Drawing.Brush startBrush = BrushFactory.avxc(format, RectangleHelper.vca(startFace), 0f)) {
                    context.FillPath(startBrush, startFace);
                }
                context.DrawPath(outlinePen, startFace);
                startFace.Dispose();
                return;
            }
            System.Drawing.Drawing2D.GraphicsPath flatFace = new System.Drawing.Drawing2D.GraphicsPath();
            flatFace.AddPolygon(new System.Drawing.PointF[]{corners[0], corners[3], corners[7], corners[4]});
            using (System.Drawing.Brush flatBrush = BrushFactory.avxc(format, RectangleHelper.vca(flatFace), 0.5f)) {
                context.FillPath(flatBrush, flatFace);
            }
            context.DrawPath(outlinePen, flatFace);
            flatFace.Dispose();
        } finally {
            if (outlinePen != null) {
                ((System.IDisposable)outlinePen).Dispose();
            }
        }
    }
    /// <summary>
    /// Draws one 3D cylinder or cone segment. It traces two elliptical outlines as Hashtables keyed
    /// by whole degrees 0 to 360: the base at start with baseScale, and the tip at start + length
    /// with tipScale. It stores both outlines on the point and shades the visible side in strips
    /// between the topmost and bottommost outline points. Finally it draws the end cap and the
    /// outline lines.
    /// </summary>
    private static void DrawCylinder(RenderContext context, ChartBuilder point, ChartContext2 chart, float top, float height, float depth, float start, float length, float tipScale, float baseScale) {
        AreaDefaults format = point.GetFormat();
        float position = start;
        float center = chart.bldp().alqy();
        System.Collections.Hashtable baseOutline = new System.Collections.Hashtable();
        System.Collections.Hashtable tipOutline = new System.Collections.Hashtable();
        float middle = top - height / 2f;
        // Each degree from 0 to 90 yields four points, one per quadrant. Keys 180 - d and 180 + d
        // come from corner 0 or 1, and keys d and 360 - d from corner 3 or 2, so together they
        // fill keys 0 to 360, which is 361 entries. The depth shrinks with the cosine, and the
        // vertical offset around the band's middle grows with the sine.
        for (int degree = 0; degree <= 90; degree++) {
            double radians = degree * 3.141592653589793 / 180d;
            float radialDepth = (float)(depth * baseScale * System.Math.Cos(radians));
            float upper = (float)(middle - height * baseScale / 2f * System.Math.Sin(radians));
            float lower = (float)(middle + height * baseScale / 2f * System.Math.Sin(radians));
            float width;
            if (position <= center) {
                width = 2f * (center - position);
                // The ContainsKey guards matter where quadrants meet. At degree 0, both 180 - d
                // and 180 + d are 180; at degree 90, 180 - d and d are both 90, and 180 + d and
                // 360 - d are both 270. The first point added wins, and Hashtable.Add would throw
                // on the duplicate.
                if (!baseOutline.ContainsKey(180 - degree)) {
                    baseOutline.Add(180 - degree, ArcRenderer.GetCornerPoint(chart, upper, width, radialDepth, 0));
                }
                if (!baseOutline.ContainsKey(180 + degree)) {
                    baseOutline.Add(180 + degree, ArcRenderer.GetCornerPoint(chart, lower, width, radialDepth, 0));
                }
                if (!baseOutline.ContainsKey(degree)) {
                    baseOutline.Add(degree, ArcRenderer.GetCornerPoint(chart, upper, width, radialDepth, 3));
                }
                if (!baseOutline.ContainsKey(360 - degree)) {
                    baseOutline.Add(360 - degree, ArcRenderer.GetCornerPoint(chart, lower, width, radialDepth, 3));
                }
            } else {
                width = 2f * (position - center);
                if (!baseOutline.ContainsKey(180 - degree)) {
                    baseOutline.Add(180 - degree, ArcRenderer.GetCornerPoint(chart, upper, width, radialDepth, 1));
                }
                if (!baseOutline.ContainsKey(180 + degree)) {
                    baseOutline.Add(180 + degree, ArcRenderer.GetCornerPoint(chart, lower, width, radialDepth, 1));
                }
                if (!baseOutline.ContainsKey(degree)) {
                    baseOutline.Add(degree, ArcRenderer.GetCornerPoint(chart, upper, width, radialDepth, 2));
                }
                if (!baseOutline.ContainsKey(360 - degree)) {
                    baseOutline.Add(360 - degree, ArcRenderer.GetCornerPoint(chart, lower, width, radialDepth, 2));
                }
            }
            float tipPosition = position + length;
            radialDepth = (float)(depth * tipScale * System.Math.Cos(radians));
            upper = (float)(middle - height * tipScale / 2f * System.Math.Sin(radians));
            lower = (float)(middle + height * tipScale / 2f * System.Math.Sin(radians));
            if (tipPosition <= center) {
                width = 2f * (center - tipPosition);
                if (!tipOutline.ContainsKey(180 - degree)) {
                    tipOutline.Add(180 - degree, ArcRenderer.GetCornerPoint(chart, upper, width, radialDepth, 0));
                }
                if (!tipOutline.ContainsKey(180 + degree)) {
                    tipOutline.Add(180 + degree, ArcRenderer.GetCornerPoint(chart, lower, width, radialDepth, 0));
                }
                if (!tipOutline.ContainsKey(degree)) {
                    tipOutline.Add(degree, ArcRenderer.GetCornerPoint(chart, upper, width, radialDepth, 3));
                }
                if (!tipOutline.ContainsKey(360 - degree)) {
                    tipOutline.Add(360 - degree, ArcRenderer.GetCornerPoint(chart, lower, width, radialDepth, 3));
                }
            } else {
                width = 2f * (tipPosition - center);
                if (!tipOutline.ContainsKey(180 - degree)) {
                    tipOutline.Add(180 - degree, ArcRenderer.GetCornerPoint(chart, upper, width, radialDepth, 1));
                }
                if (!tipOutline.ContainsKey(180 + degree)) {
                    tipOutline.Add(180 + degree, ArcRenderer.GetCornerPoint(chart, lower, width, radialDepth, 1));
                }
                if (!tipOutline.ContainsKey(degree)) {
                    tipOutline.Add(degree, ArcRenderer.GetCornerPoint(chart, upper, width, radialDepth, 2));
                }
                if (!tipOutline.ContainsKey(360 - degree)) {
                    tipOutline.Add(360 - degree, ArcRenderer.GetCornerPoint(chart, lower, width, radialDepth, 2));
                }
            }
        }
        // Keys 0 to 359 are stored on the point in order: base points in point.Series and tip
        // points in point.Entries.
        for (int degree = 0; degree < 360; degree++) {
            point.Series.Add(baseOutline[degree]);
            point.Entries.Add(tipOutline[degree]);
        }
        // The highest and lowest points of each outline bound the visible side and give the ends
        // of its silhouette lines.
        System.Drawing.PointF baseLowest, baseHighest;
        int baseLowestAngle, baseHighestAngle;
        FindVerticalExtremes(baseOutline, out baseLowest, out baseHighest, out baseLowestAngle, out baseHighestAngle);
        System.Drawing.PointF tipLowest, tipHighest;
        int tipLowestAngle, tipHighestAngle;
        FindVerticalExtremes(tipOutline, out tipLowest, out tipHighest, out tipLowestAngle, out tipHighestAngle);
        if (length != 0f) {
            // Side shading walks from 90 - rotation to 270 - rotation degrees, where rotation is
            // GetGap(), in strips of 7.5 degrees. Each strip is a quadrilateral between the base
            // and tip outlines. The first strip starts at the highest points and the last one ends
            // at the lowest.
            int startAngle = 90;
            int endAngle = 270;
            float shade = 0.5f;
            int rotation = chart.GetGap();
            float step = 7.5f;
            float sweep = startAngle - rotation;
            while (sweep <= endAngle - rotation) {
                int fromKey = (int)(sweep % 360f);
                System.Drawing.PointF baseFrom = (System.Drawing.PointF)baseOutline[fromKey];
                System.Drawing.PointF tipFrom = (System.Drawing.PointF)tipOutline[fromKey];
                if (sweep == startAngle - rotation) {
                    baseFrom = baseHighest;
                    tipFrom = tipHighest;
                }
                float span = step;
                // Some strips are doubled to 15 degrees: where sweep - 90 is 30 and rotation is at
                // most 30, where sweep - 90 is 75, and where it is 120 and rotation exceeds 30.
                // These groupings follow from && binding tighter than ||.
                if (sweep - startAngle == 30f && rotation <= 30 || (sweep - startAngle == 75f || sweep - startAngle == 120f && rotation > 30)) {
                    span = 2f * step;
                }
                // When rotation is not a multiple of 7.5, the first strip takes only the
                // remainder, so later strips start on multiples of 7.5. Example: a rotation of 20
                // gives a first span of 5, from 70 to 75.
                if (sweep == startAngle - rotation && rotation % step != 0f) {
                    span = rotation % step;
                }
                // A strip that would pass the end stops at the end key, and its end points are
                // replaced by the lowest outline points.
                int toKey = sweep + span > endAngle - rotation ? (endAngle - rotation) % 360 : (int)((sweep + span) % 360f);
                System.Drawing.PointF baseTo = (System.Drawing.PointF)baseOutline[toKey];
                System.Drawing.PointF tipTo = (System.Drawing.PointF)tipOutline[toKey];
                if (sweep + span >= endAngle - rotation) {
                    baseTo = baseLowest;
                    tipTo = tipLowest;
                }
                System.Drawing.Drawing2D.GraphicsPath strip = new System.Drawing.Drawing2D.GraphicsPath();
                strip.AddLine(baseFrom, baseTo);
                strip.AddLine(baseTo, tipTo);
                strip.AddLine(tipTo, tipFrom);
                strip.AddLine(tipFrom, baseFrom);
                // Shade rises linearly with the sweep and falls after a peak where both formulas
                // give about 1. The peak is at sweep - 90 of 30 for rotations from 0 to 30, and at
                // 120 for larger rotations. Example: a rotation of 20 at sweep 75 gives 0.9166667
                // - 0.0416667 = 0.875. A shade of exactly 1 is lowered by 1/90.
                if (rotation >= 0 && rotation <= 30) {
                    if (sweep - startAngle <= 30f) {
                        shade = 0.9166667f + 0.5f * ((sweep - startAngle) / 180f);
                    } else {
                        shade = 1.0833334f - 0.5f * ((sweep - startAngle) / 180f);
                    }
                } else if (sweep - startAngle <= 120f) {
                    shade = 0.6666666f + 0.5f * ((sweep - startAngle) / 180f);
                } else {
                    shade = 1.3333334f - 0.5f * ((sweep - startAngle) / 180f);
                }
                if (shade == 1f) {
                    shade -= 0.011111111f;
                }
                System.Drawing.Brush stripBrush = BrushFactory.avxc(format, RectangleHelper.vca(strip), shade);
                // A pen made from the strip's own brush strokes the strip's four edges before the
                // fill. Pen, brush and path are disposed on each pass.
                LinePen stripPen = new LinePen(stripBrush);
                context.DrawLine(stripPen, baseFrom, tipFrom);
                context.DrawLine(stripPen, baseTo, tipTo);
                context.DrawLine(stripPen, tipTo, tipFrom);
                context.DrawLine(stripPen, baseFrom, baseTo);
                context.FillPath(stripBrush, strip);
                ((System.IDisposable)stripPen).Dispose();
                if (stripBrush != null) {
                    stripBrush.Dispose();
                }
                strip.Dispose();
                // Together, the two additions advance sweep by span.
                sweep += span - step;
                sweep += step;
            }
        }
        LinePen outlinePen = LineDrawer.uof((LineStyle)point.GetLayout());
        try {
            // The curve arrays hold all 361 outline points, keys 0 to 360, so the copy loop runs
            // to 360 inclusive.
            System.Drawing.PointF[] baseCurve = new System.Drawing.PointF[baseOutline.Count];
            System.Drawing.PointF[] tipCurve = new System.Drawing.PointF[tipOutline.Count];
            DrawingUtils.ProcessPoints(baseCurve);
            DrawingUtils.ProcessPoints(tipCurve);
            for (int degree = 0; degree <= 360; degree++) {
                baseCurve[degree] = (System.Drawing.PointF)baseOutline[degree];
                tipCurve[degree] = (System.Drawing.PointF)tipOutline[degree];
            }
            System.Drawing.Drawing2D.GraphicsPath baseEllipse = new System.Drawing.Drawing2D.GraphicsPath();
            baseEllipse.AddCurve(baseCurve);
            System.Drawing.Drawing2D.GraphicsPath tipEllipse = new System.Drawing.Drawing2D.GraphicsPath();
            tipEllipse.AddCurve(tipCurve);
            // With GetRotation() non-zero, an end cap is filled and outlined. A positive length
            // fills the tip ellipse with 0.7, a negative length fills the base ellipse with 0 (its
            // brush bounds taken from the tip ellipse), and a zero length fills the base ellipse
            // with 0.7. DrawCurveRange draws the base outline for a positive length, or the tip
            // outline for a negative one, between the base's lowest and highest keys. With
            // rotation 0, each outline is reduced to a straight line between its extremes.
            if (chart.GetRotation() != 0) {
                if (length > 0f) {
                    System.Drawing.Brush capBrush = BrushFactory.avxc(format, RectangleHelper.vca(tipEllipse), 0.7f);
                    try {
                        context.FillPath(capBrush, tipEllipse);
                    } finally {
                        if (capBrush != null) {
                            capBrush.Dispose();
                        }
                    }
                    context.DrawPath(outlinePen, tipEllipse);
                    ArcRenderer.DrawCurveRange(context, baseLowestAngle, baseHighestAngle, baseOutline, outlinePen);
                } else if (length < 0f) {
                    System.Drawing.Brush capBrush = BrushFactory.avxc(format, RectangleHelper.vca(tipEllipse), 0f);
                    try {
                        context.FillPath(capBrush, baseEllipse);
                    } finally {
                        if (capBrush != null) {
                            capBrush.Dispose();
                        }
                    }
                    context.DrawPath(outlinePen, baseEllipse);
                    ArcRenderer.DrawCurveRange(context, baseLowestAngle, baseHighestAngle, tipOutline, outlinePen);
                } else {
                    System.Drawing.Brush capBrush = BrushFactory.avxc(format, RectangleHelper.vca(tipEllipse), 0.7f);
                    try {
                        context.FillPath(capBrush, baseEllipse);
                    } finally {
                        if (capBrush != null) {
                            capBrush.Dispose();
                        }
                    }
                    context.DrawPath(outlinePen, baseEllipse);
                }
            } else {
                context.DrawLine(outlinePen, baseHighest.X, baseHighest.Y, baseLowest.X, baseLowest.Y);
                context.DrawLine(outlinePen, tipHighest.X, tipHighest.Y, tipLowest.X, tipLowest.Y);
            }
            // When the segment has length, two silhouette lines join the base and tip: one through
            // their highest points, one through their lowest points.
            if (length != 0f) {
                context.DrawLine(outlinePen, baseHighest.X, baseHighest.Y, tipHighest.X, tipHighest.Y);
                context.DrawLine(outlinePen, baseLowest.X, baseLowest.Y, tipLowest.X, tipLowest.Y);
            }
        } finally {
            if (outlinePen != null) {
                ((System.IDisposable)outlinePen).Dispose();
            }
        }
    }
    /// <summary>
    /// Returns the points with the largest Y (lowest) and the smallest Y (highest) in an outline,
    /// with their degree keys. Comparisons are strict, so among equal Y values the first one
    /// enumerated wins, and Hashtable enumeration order is not defined. PointF.Empty doubles as the
    /// unset marker, so while a result equals (0, 0) the next candidate replaces it whatever its Y.
    /// An empty table returns Empty and keys of 0.
    /// </summary>
    private static void FindVerticalExtremes(System.Collections.Hashtable outline, out System.Drawing.PointF lowest, out System.Drawing.PointF highest, out int lowestKey, out int highestKey) {
        lowest = System.Drawing.PointF.Empty;
        highest = System.Drawing.PointF.Empty;
        lowestKey = 0;
        highestKey = 0;
        System.Collections.IDictionaryEnumerator entries = outline.GetEnumerator();
        while (entries.MoveNext()) {
            System.Drawing.PointF candidate = (System.Drawing.PointF)entries.Value;
            if (lowest == System.Drawing.PointF.Empty || candidate.Y > lowest.Y) {
                lowest = candidate;
                lowestKey = (int)entries.Key;
            }
            if (highest == System.Drawing.PointF.Empty || candidate.Y < highest.Y) {
                highest = candidate;
                highestKey = (int)entries.Key;
            }
        }
    }
}
