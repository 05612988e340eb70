/*
 * Measures, places and draws a chart legend, with one entry per series or trendline (LayoutLegend,
 * GetLegendSize, DrawLegend, DrawEntrySymbol) or one entry per data point of a single series
 * (LayoutPointLegend, GetPointLegendSize, DrawPointLegend, DrawPointSymbol). The layout methods
 * measure the legend, set its LayoutRect from the LegendPosition, and shrink the caller's plotRect
 * and the chart clip bounds to make room. The draw methods then read the prepared ContentRect,
 * choose entries per row and the row spacing, and draw each symbol and label under a clip. State
 * passes between the phases through the layout object: SetMeasured and SetSpacing during sizing
 * are read back as IsMeasured and Spacing while drawing. Layout also sets
 * chart.Style.columnFieldsOffset, which drawing reads. GetTotalEntrySize refills layout.lineSizes,
 * and FitsInWidth reads it, so GetTotalEntrySize must run first; both draw methods call it before
 * FitsInWidth.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Pivot;

/// <summary>
/// A value type with no instance state: both fields and all methods are static, so it works only as
/// a container for legend helpers.
/// </summary>
internal struct LegendLayout
{
    /// <summary>
    /// Mutable static, so a new value applies to every legend handled afterwards; the attribute
    /// only hides it from debugger variable windows.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static int DefaultMarkerSize = 4;
    /// <summary>
    /// Fraction of a symbol rectangle's height used for point-legend marker sizing in
    /// DrawPointSymbol and for the symbol width in GetCategorySymbolSize. For example, a 20 px tall
    /// rectangle gives 8 px.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static float SymbolSizeRatio = 0.4f;

    /// <summary>
    /// 获取该系列最大的数据标签
    /// </summary>
    private static SizeF GetMaxSeriesNameSize(RenderContext graphics, TextCellLayout layout)
    {
        // Width and height are kept as separate maxima, so the result can pair the widest name
        // with the height of a different name. With no points both stay 0, and GetSymbolSize reads
        // a zero width as "no names to size against".
        var serieses = layout.GetContext().GetChart().GetPoints();
        SizeF size1 = new SizeF(0, 0);
        for (int i = 0; i < serieses.Count; i++)
        {
            DataPoint series1 = serieses[i];
            SizeF tmp = graphics.MeasureString8(series1.GetSeriesName(), layout.GetContext().GetFont());
            if (size1.Width < tmp.Width)
                size1.Width = tmp.Width;
            if (size1.Height < tmp.Height)
                size1.Height = tmp.Height;

        }

        return size1;

    }

    /// <summary>
    /// 获取该系列的标签和
    /// </summary>
    internal static SizeF GetTotalSeriesNameSize(RenderContext graphics, TextCellLayout layout)
    {
        // Widths are added and heights kept as a maximum, which gives the size of all names laid
        // end to end on one row. For example, names 30×12 and 45×14 give 75×14. An empty
        // collection gives 0×0.
        var serieses = layout.GetContext().GetChart().GetPoints();
        SizeF size1 = new SizeF(0, 0);
        for (int i = 0; i < serieses.Count; i++)
        {
            DataPoint series1 = serieses[i];
            SizeF tmp = graphics.MeasureString8(series1.GetSeriesName(), layout.GetContext().GetFont());
            size1.Width += tmp.Width;
            if (size1.Height < tmp.Height)
                size1.Height = tmp.Height;

        }

        return size1;

    }

    /// <summary>
    /// 是否含有数据标记
    /// </summary>
    private static bool HasLineWithMarkers(FormatConditionList list)
    {
        // Stops at the first series that has both a visible border line and markers. An empty list
        // returns false.
        bool isShowDataMarker = false;
        for (int i = 0; i < list.Count; i++)
        {
            ChartSeriesNode series = list.GetConditionAt(i);
            if (series.GetBorder().IsVisible() && series.HasMarkers())
            {
                isShowDataMarker = true;
                break;
            }
        }
        return isShowDataMarker;
    }

    /// <summary>
    /// 获取数据项大小
    /// </summary>
    internal static SizeF GetSymbolSize(RenderContext graphics, TextCellLayout layout)
    {

        // The name size and the marker check both depend on the chart's points and canvas, so both
        // are read fresh on each call and nothing is cached on the layout.
        SizeF baseSize = GetMaxSeriesNameSize(graphics, layout);
        bool isShowDataMarker = HasLineWithMarkers(layout.GetContext().GetChart().GetCanvas());
        // A zero width means there were no points or every name measured empty. The symbol then
        // falls back to a fixed width by marker state and the layout's single-line height.
        if (baseSize.Width == 0)
        {
            if (isShowDataMarker)
                return new SizeF(LayoutRatios.DefaultMarkerWidth, layout.GetMaxHeight());
            else
                return new SizeF(layout.GetFontScale(), layout.GetMaxHeight());
        }
        else
        {
            // With names present, the symbol keeps the tallest name's height and derives its width
            // from that height through MarkerHeightRatio. A visible line-with-markers series
            // replaces the width with the fixed DefaultMarkerWidth so the line segment has room.
            float width = baseSize.Height * LayoutRatios.MarkerHeightRatio;
            float height = baseSize.Height;
            if (isShowDataMarker)
                width = LayoutRatios.DefaultMarkerWidth;
            return new SizeF(width, height);
        }
    }

    /// <summary>
    /// Only Left and Right positions move the legend. Every other position leaves LayoutRect
    /// unchanged. Only Y changes, and X and the size are kept.
    /// </summary>
    internal static void AlignVertically(TextCellLayout layout, Rectangle plotRect)
    {
        Size size = layout.GetContext().LayoutRect.Size;
        int height = plotRect.Height;
        switch (layout.GetPosition())
        {
            case LegendPosition.Left:
            case LegendPosition.Right:
                if (layout.GetContext().GetChart().GetLegend().IsOverlay())
                {
                    // Centers the legend on the plot with integer division. For example, plot Y 40
                    // and height 300 with legend height 101 gives 40 + 199/2 = 139.
                    layout.GetContext().LayoutRect.Y = plotRect.Y + (height - size.Height) / 2;
                    return;
                }
                // The non-overlay path sets the same centered Y and then leaves the switch.
                layout.GetContext().LayoutRect.Y = plotRect.Y + (height - size.Height) / 2;
                break;
        }
    }

    /// <summary>
    /// Draws the legend symbol for a whole series in one of three forms: a circle for bubble
    /// series, a filled square for series without markers, or a line segment with an optional
    /// marker.
    /// </summary>
    internal static void DrawSeriesSymbol(RenderContext graphics, RectangleF rect, ChartSeriesNode series)
    {
        series.GetChartType();
        // The weight cap below is applied to the object returned by Clone and not to the border
        // object GetBorder returns.
        FillFormat3 sLine = (FillFormat3)series.GetBorder().Clone();
        // The weight is truncated to an int and then capped at 2. So 3.5 draws as 2 and 1.7 draws
        // as 1.
        int weight = (int)sLine.GetWeight();
        if (weight > 2)
        {
            weight = 2;
        }
        sLine.GetLineStyle().SetWeight(weight);
        if (series.IsBubble())
        {
            // The circle's diameter is the rectangle's width, centered vertically. For example, a
            // 10×16 rectangle at y 0 gives a circle whose top is at 3.
            float size = rect.Width;
            RectangleF circle = new RectangleF(rect.X, rect.Y + (rect.Height - size) / 2f, size, size);
            GraphicsPath gp = new GraphicsPath();
            gp.AddEllipse(circle);
            series.GetDataLabels().Fill(gp);
            sLine.Draw(gp);
            return;
        }
        if (!series.HasMarkers())
        {
            float size = rect.Width;
            // Uses the same width-sized square as the bubble case, so non-marker symbols keep
            // equal sides whatever the rectangle height.
            RectangleF square = new RectangleF(rect.X, rect.Y + (rect.Height - size) / 2f, size, size);
            square = DrawingUtils.RoundRectangleF(square);
            series.GetDataLabels().Fill(square);
            sLine.Draw(square);
            return;
        }
        if (series.GetBorder().IsVisible())
        {
            // The series line runs the full width of the rectangle at its vertical middle, and the
            // marker drawn next sits on it.
            sLine.Draw(new PointF(rect.X, rect.Y + rect.Height / 2f), new PointF(rect.X + rect.Width, rect.Y + rect.Height / 2f));
        }
        if (series.GetErrorBars().HasMarker())
        {
            float x = rect.X + rect.Width / 2f;
            float y = rect.Y + rect.Height / 2f;
            // The marker is centered on the line and limited to MarkerHeightRatio of the rectangle
            // height, so large series markers do not overflow the legend row.
            float maxSize = rect.Height * LayoutRatios.MarkerHeightRatio;
            float markerSize = series.GetErrorBars().GetMarkerSize();
            if (markerSize > maxSize)
            {
                markerSize = maxSize;
            }
            series.GetErrorBars().DrawMarker(x, y, markerSize);
        }
    }

    /// <summary>
    /// Chooses a marker shape for a series index: -1 always gives Diamond, and a bubble series
    /// always gives Circle.
    /// </summary>
    internal static MarkerShape GetDefaultMarker(ChartSeriesNode series, int index)
    {
        if (index == -1)
        {
            return MarkerShape.Diamond;
        }
        if (series.GetChartType() == ChartType2.Bubble)
        {
            return MarkerShape.Circle;
        }
        // Non-negative indices cycle every nine: 0 maps to case 2 (Square), 4 to case 6 (Star) and
        // 9 back to Square. Because C# % keeps the sign, other negative indices such as -2 or -3
        // land below 2 and fall to None.
        index %= 9;
        index += 2;
        switch (index)
        {
            case 2:
                return MarkerShape.Square;
            case 3:
                return MarkerShape.Diamond;
            case 4:
                return MarkerShape.Triangle;
            case 5:
                return MarkerShape.X;
            case 6:
                return MarkerShape.Star;
            case 7:
                return MarkerShape.Circle;
            case 8:
                return MarkerShape.Plus;
            case 9:
                return MarkerShape.Dash;
            case 10:
                return MarkerShape.Dot;
            default:
                return MarkerShape.None;
        }
    }

    /// <summary>
    /// True only when the canvas holds exactly one series, that series is a plain Line with at
    /// least one data point and a non-empty point collection, and the first point of the target
    /// chart's first series is not customized.
    /// </summary>
    internal static bool IsPlainSingleLine(ChartTitle chart)
    {
        if (chart.GetCanvas().Count == 1)
        {
            ChartSeriesNode series = chart.GetCanvas().GetConditionAt(0);
            if (series.GetChartType() == ChartType2.Line && series.GetDataPoints() != null && series.GetDataPoints().Count > 0 && series.GetSeriesCollection().Count > 0)
            {
                // The customization check reads NSeries[0] of the target chart and not the canvas
                // series obtained above.
                Series first = chart.GetTargetChart().NSeries[0];
                if (first.Points.Count > 0 && first.Points.IsCustomized(0))
                {
                    return false;
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Decides whether the legend lists individual points instead of series. Treemap and Sunburst
    /// always do. Otherwise the chart needs exactly one series of a listed type that is smooth, is
    /// a gradient-filled stacked column with varied colors, or has points with differing formats.
    /// </summary>
    internal static bool IsLegendByPoints(ChartTitle chart)
    {
        if (chart.GetChartKind() == ChartType2.Treemap || chart.GetChartKind() == ChartType2.Sunburst)
        {
            return true;
        }
        if (chart.GetCanvas().Count != 1)
        {
            return false;
        }
        // A plain single line series keeps a series legend even though Line is in the type list
        // below.
        if (IsPlainSingleLine(chart))
        {
            return false;
        }
        ChartSeriesNode series = chart.GetCanvas().GetConditionAt(0);
        ChartType2[] kinds = new ChartType2[]
        {
            ChartType2.Column, ChartType2.Column100PercentStacked, ChartType2.Column3DClustered, ChartType2.Column3D,
            ChartType2.Column3DStacked, ChartType2.Column3D100PercentStacked, ChartType2.ColumnStacked,
            ChartType2.Bar, ChartType2.Bar100PercentStacked, ChartType2.Bar3D100PercentStacked, ChartType2.Bar3DClustered, ChartType2.BarStacked,
            ChartType2.Line, ChartType2.Line100PercentStacked, ChartType2.Line100PercentStackedWithDataMarkers, ChartType2.Line3D,
            ChartType2.LineStacked, ChartType2.LineStackedWithDataMarkers, ChartType2.LineWithDataMarkers,
            ChartType2.Scatter, ChartType2.ScatterConnectedByCurvesWithDataMarker, ChartType2.ScatterConnectedByCurvesWithoutDataMarker,
            ChartType2.ScatterConnectedByLinesWithDataMarker, ChartType2.ScatterConnectedByLinesWithoutDataMarker,
            ChartType2.Radar, ChartType2.RadarFilled, ChartType2.RadarWithDataMarkers,
            ChartType2.Bubble, ChartType2.Bubble3D,
            ChartType2.Cylinder, ChartType2.Cylinder100PercentStacked, ChartType2.CylindricalBar, ChartType2.CylindricalBar100PercentStacked,
            ChartType2.CylindricalBarStacked, ChartType2.CylindricalColumn3D, ChartType2.CylinderStacked,
            ChartType2.Cone, ChartType2.Cone100PercentStacked, ChartType2.ConeStacked, ChartType2.ConicalBar,
            ChartType2.ConicalBar100PercentStacked, ChartType2.ConicalBarStacked, ChartType2.ConicalColumn3D,
            ChartType2.Pyramid, ChartType2.Pyramid100PercentStacked, ChartType2.PyramidBar, ChartType2.PyramidBar100PercentStacked,
            ChartType2.PyramidBarStacked, ChartType2.PyramidColumn3D, ChartType2.PyramidStacked
        };
        // Linear search. When the loop runs to the end, i equals kinds.Length, which means the
        // type was not found.
        int i = 0;
        for (; i < kinds.Length; i++)
        {
            if (series.GetChartType() == kinds[i])
            {
                break;
            }
        }
        if (i == kinds.Length)
        {
            return false;
        }
        DataPointCollection points = series.GetSeriesCollection();
        series.GetChartType();
        if (series.IsSmooth())
        {
            return true;
        }
        // This case needs all of the following: a gradient fill of type FillFormat2, a
        // ColumnStacked chart kind, a single canvas series, more than five points and varied
        // colors. Missing any one of them falls through to the uniformity test.
        if (series.GetFormat().GetFill() is FillFormat2
            && ((FillFormat2)series.GetFormat().GetFill()).GetFillType() == ChartLayoutOption.Gradient
            && chart.GetChartKind() == ChartType2.ColumnStacked
            && chart.GetCanvas().Count == 1
            && series.GetSeriesCollection().Count > 5
            && series.HasVaryColors())
        {
            return true;
        }
        // The count check comes first because ArePointsUniform reads point 0 without checking.
        // With no points the result is false.
        if (points.Count > 0 && !ArePointsUniform(points))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Compares the line, fill and text formats of every point with point 0. With one point the
    /// loop does not run, so the result depends only on the Bar check below.
    /// </summary>
    private static bool ArePointsUniform(DataPointCollection points)
    {
        for (int i = 1; i < points.Count; i++)
        {
            if (!points.GetPoint(0).GetLineFormat().IsSameAs(points.GetPoint(i).GetLineFormat())
                || !points.GetPoint(0).GetFillFormat().IsSameAs(points.GetPoint(i).GetFillFormat())
                || !points.GetPoint(0).GetTextFormat().IsSameAs(points.GetPoint(i).GetTextFormat()))
            {
                return false;
            }
        }
        // A Bar series with at most two points counts as non-uniform when the fill reached through
        // point 0's GetLineFormat is a gradient.
        if (points.GetSeries().GetChartType() == ChartType2.Bar && points.Count <= 2)
        {
            FillFormat2 fill = points.GetPoint(0).GetLineFormat().GetFill() as FillFormat2;
            if (fill != null && fill.GetFillType() == ChartLayoutOption.Gradient)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Per-point counterpart of DrawLegend: it lays out and draws one entry per data point of the
    /// given series inside the prepared content rectangle.
    /// </summary>
    internal static void DrawPointLegend(RenderContext graphics, TextCellLayout layout, ChartSeriesNode series)
    {
        // Prepare must run before ContentRect is read below, because the width and height of the
        // legend area come from it.
        layout.GetContext().Prepare();
        layout.GetValueFonts();
        // The row arithmetic uses GetVisibleCount, while the drawing loop walks every entry and
        // skips the linked ones.
        int numberOfDataEntries = layout.GetValueFonts().GetVisibleCount();
        ChartElement chart = layout.GetContext().GetChart();
        layout.GetContext().ResetLayout();
        // In the wrapped layout, a third of the chart height is the height bound passed to
        // GetMaxEntrySize.
        float count = chart.Height / 3f;
        SizeF markerSize = GetMarkerSize(graphics, layout);
        int padding = layout.GetPaddingLeft();
        int width = layout.GetMinPadding();
        // Minimum gap between rows; it applies only when each entry is a single text line.
        float space = layout.GetTopOffset();//间距
        layout.GetBottomOffset();
        int numOfLines = 1;// 行数量
        int rectWidth = layout.GetContext().ContentRect.Width;// 图例区域宽度
        int rectHeight = layout.GetContext().ContentRect.Height;// 图例区域的高度

        // LayoutPointLegend stores the pivot column-field drop-zone height in columnFieldsOffset.
        // That strip is taken off the top of the area before rows are fitted.
        int realHeight = 0;
        if (chart.Style != null)
        {
            realHeight = chart.Style.columnFieldsOffset;
        }
        rectHeight -= realHeight;

        float startX = 0f;
        float spaceOne = 0f;
        SizeF maxEntrySize = SizeF.Empty;
        int maxWidth2 = 0;
        SizeF entrySize = SizeF.Empty;
        // The labels are measured against the whole chart size. This call also rebuilds
        // layout.lineSizes, which FitsInWidth reads further down.
        SizeF size = GetTotalEntrySize(graphics, layout, new SizeF(chart.Width, chart.Height));
        // Width of one unwrapped row: every marker plus every label width, and each label already
        // includes 2×GetMinPadding. For example, 4 entries with 8 px markers and 200 px of labels
        // give 232.
        int intWidth = (int)(markerSize.Width * numberOfDataEntries + size.Width);
        bool yanshen1 = false;
        bool yanshen = false;
        int numberOfDataEntriesPerLine;
        // Single-row case: the leftover width is split evenly per entry as startX. For example,
        // content width 300, padding 5 and intWidth 232 give (300 − 5 − 232)/4 = 15.75.
        if (intWidth <= rectWidth - padding)
        {
            numberOfDataEntriesPerLine = numberOfDataEntries;
            int numLines = 1;
            startX = (float)(rectWidth - padding - intWidth) / numberOfDataEntriesPerLine;
            spaceOne = (rectHeight - layout.GetMaxHeight() * numLines) / numLines;
            yanshen = true;
            // When the per-entry gap is larger than the entry count and sizing flagged the layout
            // as measured, the padding is subtracted a second time. yanshen1 then moves the start
            // right by one more padding.
            if (startX > numberOfDataEntriesPerLine && layout.IsMeasured())
            {
                startX = (float)(rectWidth - 2 * padding - intWidth) / numberOfDataEntriesPerLine;
                yanshen1 = true;
            }
        }
        else
        {
            // Wrapped case: entries go into a grid of equal cells sized by the widest label plus a
            // marker.
            int z = rectWidth - padding;    // 宽度
            int maxWidth = z - (int)markerSize.Width;
            maxEntrySize = new SizeF(maxWidth, count);
            entrySize = GetMaxEntrySize(graphics, layout, maxEntrySize);
            maxWidth2 = (int)(markerSize.Width + entrySize.Width);    // 控制一行数量大小
            // The number of cells per row is floored and kept at least 1. For example, a usable
            // width of 295 with 90 px cells gives 3.
            numberOfDataEntriesPerLine = DrawingUtils.FloorToInt((float)z / maxWidth2);
            if (numberOfDataEntriesPerLine < 1)
            {
                numberOfDataEntriesPerLine = 1;
            }

            int numLines;
            // For an auto-sized legend that holds one entry per row, the row count comes from the
            // spacing that GetPointLegendSize stored through CountFittingEntries.
            if (layout.GetContext().IsAutoSized() && layout.Spacing() > 0 && numberOfDataEntriesPerLine == 1)
            {
                numLines = layout.Spacing();
            }
            else
            {
                // Otherwise the row count is a ceiling division. For example, 7 entries at 3 per
                // row need 3 rows.
                numLines = DrawingUtils.CeilingToInt((float)numberOfDataEntries / numberOfDataEntriesPerLine);
            }

            if (!layout.GetContext().IsAutoSized())
            {
                // For a manually sized legend, a negative spaceOne means the rows overflow the
                // height. One more entry per row is tried if FitsInWidth confirms the rows still
                // fit the width.
                spaceOne = (rectHeight - entrySize.Height * numLines) / numLines;
                int intlegwidth = rectWidth - padding; //图例宽度
                if (numberOfDataEntriesPerLine < numberOfDataEntries
                    && spaceOne < 0
                    && FitsInWidth(layout, intlegwidth, numberOfDataEntriesPerLine + 1, markerSize.Width))
                {
                    numberOfDataEntriesPerLine++;
                    numLines = DrawingUtils.CeilingToInt((float)numberOfDataEntries / numberOfDataEntriesPerLine);
                }
            }

            // Rebalances short grids. For example, 5 entries at 4 per row need 2 rows, and
            // ceil(5/2) = 3 per row gives rows of 3 and 2 instead of 4 and 1.
            if ((numLines > 1) && (numberOfDataEntriesPerLine > numLines))
            {
                int val = (int)Math.Ceiling((float)numberOfDataEntries / numLines);
                if (val < numberOfDataEntriesPerLine)
                {
                    numberOfDataEntriesPerLine = val;
                }
            }

            //最大行数
            int intm = DrawingUtils.FloorToInt(rectHeight / entrySize.Height);
            //最大显示行数
            int intn = DrawingUtils.FloorToInt(rectHeight / entrySize.Height + intm * 0.15f);

            // intm is the number of whole rows that fit, and intn allows 15% of intm as extra rows
            // that may overlap. For example, height 100 with 18 px rows gives intm 5 and intn
            // floor(5.56 + 0.75) = 6. When intn is 0, one row is still drawn.
            if (intn == 0)
            {
                numLines = 1;
            }
            else if (numLines > intn)
            {
                numLines = intn;
            }
            // The gap per cell can come out negative when the grid is wider than the area. It is
            // clamped to 0 just below.
            startX = (float)(z - maxWidth2 * numberOfDataEntriesPerLine) / numberOfDataEntriesPerLine;
            spaceOne = (rectHeight - entrySize.Height * numLines) / numLines;
            // numOfLines is the number of text lines in the tallest entry. For example, a 30 px
            // entry with a 14 px line height gives 3.
            numOfLines = DrawingUtils.CeilingToInt(entrySize.Height / layout.GetMaxHeight());
        }

        if (startX < 0)
            startX = 0;

        // Rows of single-line entries never get closer than the layout's top offset. Multi-line
        // entries keep the computed spacing, even when it is negative.
        if (numOfLines <= 1 && spaceOne < space)
        {
            spaceOne = space;
        }

        float left = layout.GetContext().ContentRect.X;//新的区域X
        float top = layout.GetContext().ContentRect.Y; //新的区域Y

        // With automatic placement, the legend's contents move up by the row-field offset. Left,
        // Right and Corner positions are excluded.
        if (layout.GetContext().IsAutoPosition())
        {
            int i2 = 0;
            if ((chart.Style != null) && (chart.Style.rowFieldsOffset > 0) && (layout.GetPosition() != LegendPosition.Right) && (layout.GetPosition() != LegendPosition.Left) && (layout.GetPosition() != LegendPosition.Corner))
            {
                i2 = chart.Style.rowFieldsOffset;
            }
            top -= i2;
        }

        // The drop-zone strip is drawn at the top of the content area, and the entries then start
        // below it.
        if (realHeight > 0)
        {
            chart.Style.columnFieldsBounds = new Rectangle((int)left, (int)top, layout.GetContext().ContentRect.Width, realHeight);
            chart.Style.DrawColumnFields();
        }
        top += realHeight;

        left += padding;
        if (yanshen1)
        {
            left += padding;
        }
        // Half of one gap goes before the first entry, so the leftover width is shared between the
        // edges and the spaces between entries.
        left += startX / 2f;

        // Both branches add half the vertical slack above the first row. A negative slack moves
        // the rows up.
        if (spaceOne > 0)
        {
            top += spaceOne / 2f;
        }
        else
        {
            top += spaceOne / 2f;
        }

        // The graphics state is saved before clipping to the content rectangle and restored after
        // the loop. Every exit from the loop is a break, so the restore always runs.
        GraphicsState state = graphics.Save();
        graphics.Bounds();
        graphics.SetClip(layout.GetContext().ContentRect);

        StringFormat format = new StringFormat(StringFormat.GenericTypographic);

        // The index i also counts skipped linked entries, so they take part in the row-break test
        // in the wrapped layout.
        for (int i = 0; i < layout.GetValueFonts().Count; i++)
        {
            LegendEntry2 l = (LegendEntry2)layout.GetValueFonts()[i];
            if (!l.IsLinked())
            {
                // Entries whose top lies below the content area stop the loop, and the rest are
                // not drawn.
                if (top > layout.GetContext().ContentRect.Bottom)
                    break;

                RectangleF rect = new RectangleF(left, top, markerSize.Width, markerSize.Height);
                // The entry's GetDepth value serves as the point index for the symbol.
                DrawPointSymbol(graphics, rect, series, l.GetDepth());

                string t = l.GetLabel();
                PointF point = new PointF(left + markerSize.Width + width, top);
                bool isRightToLeft = DrawingUtils.ContainsRightToLeft(t);
                // When the label splits into direction runs, a TextRenderer built from those runs
                // draws it instead of a plain DrawString.
                ArrayList runs = DrawingUtils.SplitTextRuns(t, layout.GetTextDirection(), layout.GetFrame().GetFont(), false);
                TextRenderer fv = null;
                if (runs.Count > 0)
                {
                    fv = new TextRenderer();
                    DrawingUtils.DrawTextRuns(runs, fv, l.GetFont(), l.GetColor(), new SolidPen());
                }
                else if (l.GetCellFont() is TextOptions)
                {
                    // Letter spacing from the legend's text font applies only to entries whose own
                    // cell font is a TextOptions, and only when that spacing is set.
                    TextOptions entryTextOptions = chart.GetTargetChart().Legend.GetTextFont() as TextOptions;
                    if (entryTextOptions != null && entryTextOptions.IsSpacingSet())
                    {
                        fv = new TextRenderer();
                        fv.AddTheme(l.GetLabel(), l.GetFont(), l.GetColor(), l.GetLayout(), TextFormatKind.Legend, entryTextOptions.Spacing);
                    }
                }

                // Single-row layout: each label is drawn at its natural width, and the next entry
                // starts after the measured width.
                if (yanshen)
                {
                    var size2 = layout.GetContext().ContentRect.Size;
                    if (fv != null)
                    {
                        DrawRichText(graphics, new RectangleF(point.X, point.Y, size2.Width, size2.Height), fv, layout.GetRotation(), l.GetFont(), isRightToLeft, layout.GetFrame().GetFont() as TextOptions, chart.GetSettings().WarningCallback, chart.IsEnabled());
                    }
                    else if (layout.GetRotation() == 0)
                    {
                        // Unrotated plain labels are drawn at a point with the typographic format,
                        // with no bounding box.
                        graphics.DrawString(t, l.GetFont(), new SolidBrush(l.GetColor()), point.X, point.Y, format);
                    }
                    else
                    {
                        // Rotated text is measured first, so that DrawText gets a box the size of
                        // the rotated label.
                        Size textSize = TextLayout.MeasureText(graphics, t, layout.GetRotation(), l.GetFont(), size2, TextAlignment.Near, TextAlignment.Near, 0, chart.IsEnabled());
                        TextLayout.DrawText(graphics, new RectangleF(point.X, point.Y, textSize.Width, textSize.Height), t, layout.GetRotation(), l.GetFont(), l.GetColor(), TextAlignment.Near, TextAlignment.Near, 0, TextDirectionType.Context);
                    }

                    // The measuring box is made at least one line plus 1 px tall, so a short
                    // legend area still lets the label be measured at full width.
                    if (size2.Height < layout.GetMaxHeight())
                    {
                        size2.Height = DrawingUtils.RoundToInt(layout.GetMaxHeight() + 1f);
                    }

                    SizeF tt = DrawingUtils.MeasureTextAntiAliasBounds(graphics, chart.IsEnabled(), t, l.GetFont(), RectangleHelper.ToSizeF(size2));

                    // The advance is the marker, the measured text, padding on both sides and the
                    // per-entry gap.
                    left += markerSize.Width + tt.Width + 2 * width;
                    left += startX;
                }
                else
                {
                    // Grid layout: the label is drawn into a fixed cell whose size comes from the
                    // wrap bounds used in measurement, rounded up.
                    float width1 = DrawingUtils.CeilingToInt(maxEntrySize.Width);
                    float height1 = DrawingUtils.CeilingToInt(maxEntrySize.Height);

                    RectangleF rect1 = new RectangleF(point.X, point.Y, width1, height1);

                    if (fv != null)
                    {
                        DrawRichText(graphics, rect1, fv, layout.GetRotation(), l.GetFont(), isRightToLeft, layout.GetFrame().GetFont() as TextOptions, chart.GetSettings().WarningCallback, chart.IsEnabled());
                    }
                    else
                    {
                        SizeF textSize = graphics.MeasureString8(t, l.GetFont());
                        TextOptions txtOptions = chart.GetTargetChart().Legend.GetTextFont() as TextOptions;
                        // A plain label that overflows its cell by more than 2 px is rerouted
                        // through a TextRenderer with the legend spacing, but only when the legend
                        // font is a TextOptions and the entry has a nonzero wrapCount.
                        if (textSize.Width > rect1.Width + 2f && txtOptions != null && l.wrapCount > 0)
                        {
                            fv = new TextRenderer();
                            fv.AddTheme(l.GetLabel(), l.GetFont(), l.GetColor(), l.GetLayout(), TextFormatKind.Legend, txtOptions.Spacing);
                            DrawRichText(graphics, rect1, fv, layout.GetRotation(), l.GetFont(), isRightToLeft, layout.GetFrame().GetFont() as TextOptions, chart.GetSettings().WarningCallback, chart.IsEnabled());
                        }
                        else
                        {
                            graphics.DrawString(t, l.GetFont(), new SolidBrush(l.GetColor()), rect1, format);
                        }
                    }

                    left += maxWidth2;
                    left += startX;

                    // After every numberOfDataEntriesPerLine entries, left goes back to the row
                    // start and top moves down one entry height plus the row spacing.
                    if ((i + 1) % numberOfDataEntriesPerLine == 0)
                    {
                        left = layout.GetContext().ContentRect.X + padding + startX / 2f;
                        top += entrySize.Height;
                        top += spaceOne;
                    }

                    // Drawing stops once the middle of the next row would lie below the content
                    // area.
                    if (top + entrySize.Height / 2f > layout.GetContext().ContentRect.Bottom)
                    {
                        break;
                    }
                }
            }
        }

        graphics.RestoreState(state);
    }

    /// <summary>
    /// Draws rich text in a rectangle, rotated about the rectangle's center when rotation is
    /// nonzero. Save and RestoreState keep the transform from affecting later drawing.
    /// </summary>
    private static void DrawRichText(RenderContext graphics, RectangleF rect, IThemeCollection text, int rotation, System.Drawing.Font font, bool isRightToLeft, TextOptions options, IWarningCallback callback, bool antiAlias)
    {
        GraphicsState state = graphics.Save();
        if (rotation != 0)
        {
            float centerX = rect.X + rect.Width / 2f;
            float centerY = rect.Y + rect.Height / 2f;
            // The rectangle is rebuilt centered on the origin, with width and height swapped for
            // the rotated frame. For example, 100×20 at (10,10) becomes (−10,−50,20,100), and the
            // origin is then moved to the center (60,20).
            rect = new RectangleF(-rect.Height / 2f, -rect.Width / 2f, rect.Height, rect.Width);
            graphics.TranslateTransform(centerX, centerY);
            graphics.RotateTransform(-rotation);
        }
        PenStyle format = new PenStyle();
        format.SetAlignment(StringAlignment.Near);
        format.SetLineAlignment(StringAlignment.Near);
        // Text is anchored top-left (Near/Near) inside the rectangle. The three true flags are
        // passed as they stand.
        CharacterClass htl = new CharacterClass(rect, format, text, font, isRightToLeft, true, true, true);
        htl.TextOptions = options;
        htl.WarningCallback = callback;
        htl.Draw(graphics, antiAlias);
        graphics.RestoreState(state);
    }

    /// <summary>
    /// Draws the symbol for one data point, taking its formatting from the point at the given
    /// index.
    /// </summary>
    internal static void DrawPointSymbol(RenderContext graphics, RectangleF rect, ChartSeriesNode series, int index)
    {
        series.GetChartType();
        ChartElement3 point = series.GetSeriesCollection().GetPoint(index);
        // When the index has no point, the series' GetChart result stands in. If that is also
        // null, nothing is drawn.
        if (point == null)
        {
            point = series.GetChart();
            if (point == null)
            {
                return;
            }
        }
        if (series.IsBubble())
        {
            // The bubble diameter comes from the host chart's overlay font scale and not from the
            // rectangle, so every bubble entry has the same size.
            float size = series.GetHost().GetOverlay().GetFontScale();
            RectangleF circle = new RectangleF(rect.X, rect.Y + (rect.Height - size) / 2f, size, size);
            GraphicsPath gp = new GraphicsPath();
            gp.AddEllipse(circle);
            point.GetLineFormat().Fill(gp);
            point.GetFillFormat().Draw(gp);
            return;
        }
        if (!series.HasMarkers())
        {
            float width = rect.Width;
            // The square's height is the rectangle width, so the shape is square and centered
            // vertically.
            float height = rect.Width;
            RectangleF square = new RectangleF(rect.X, rect.Y + rect.Height / 2f - height / 2f, width, height);
            square = DrawingUtils.RoundRectangleF(square);
            point.GetLineFormat().Fill(square);
            point.GetFillFormat().Draw(square);
            return;
        }
        if (series.GetBorder().IsVisible())
        {
            point.GetFillFormat().Draw(rect.X, rect.Y + rect.Height / 2f, rect.X + rect.Width, rect.Y + rect.Height / 2f);
        }
        // Marker size has three cases. A size of 0 uses the cap, rectHeight × SymbolSizeRatio. A
        // size within the cap is used as it is. A larger size grows the cap by its share of the
        // plot-area height, at most doubling it.
        if (point.GetTextFormat().HasMarker())
        {
            float x = rect.X + rect.Width / 2f;
            float y = rect.Y + rect.Height / 2f;
            float maxSize;
            if (series.GetErrorBars().GetMarkerSize() == 0)
            {
                maxSize = rect.Height * SymbolSizeRatio;
            }
            else if (series.GetErrorBars().GetMarkerSize() <= rect.Height * SymbolSizeRatio)
            {
                maxSize = series.GetErrorBars().GetMarkerSize();
            }
            else
            {
                // For example, a 20 px row gives a cap of 8. A 12 px marker on a 300 px plot gives
                // ratio 0.04 and a size of 8 × 1.04 = 8.32.
                float ratio = series.GetErrorBars().GetMarkerSize() / series.GetHost().GetPlotArea().GetHeight();
                if (ratio > 1f)
                {
                    ratio = 1f;
                }
                maxSize = rect.Height * SymbolSizeRatio * (1f + ratio);
            }
            point.GetTextFormat().DrawMarker(x, y, maxSize);
        }
    }

    /// <summary>
    /// Largest rendered category label for the series. Primary-axis series read the ordered
    /// category items, and others read the reversed list.
    /// </summary>
    internal static SizeF GetMaxCategorySize(RenderContext graphics, TextCellLayout layout, ChartSeriesNode series)
    {
        DataPointCollection points = series.GetSeriesCollection();
        SizeF maxSize = new SizeF(0f, 0f);
        ChartTitle chart = layout.GetContext().GetChart();
        ArrayList categories;
        if (series.GetAxisGroup() == AxisGroup.Primary)
        {
            categories = chart.GetCanvas().GetOrderedItems();
        }
        else
        {
            categories = chart.GetCanvas().GetReverseItems();
        }
        SizeF size;
        if (categories.Count > 0)
        {
            // The loop runs over the points and not the categories. Point indexes past the end of
            // the category list are measured with the fixed string table entry instead.
            for (int i = 0; i < points.Count; i++)
            {
                if (categories.Count > i)
                {
                    ChildNode2 node = (ChildNode2)categories[i];
                    int level = 0;
                    string text = GetCategoryText(chart, node, chart.IsEnabledFlag(), ref level);
                    size = graphics.MeasureString8(text, layout.GetContext().GetFont());
                }
                else
                {
                    size = graphics.MeasureString8(StringTable.GetString(-301352415), layout.GetContext().GetFont());
                }
                if (maxSize.Width < size.Width)
                    maxSize.Width = size.Width;
                if (maxSize.Height < size.Height)
                    maxSize.Height = size.Height;
            }
        }
        else
        {
            // With no categories, the labels are the 1-based point numbers, so 12 points measure
            // "1" through "12".
            for (int x = 1; x <= points.Count; x++)
            {
                size = graphics.MeasureString8(x.ToString(), layout.GetContext().GetFont());
                if (maxSize.Width < size.Width)
                    maxSize.Width = size.Width;
                if (maxSize.Height < size.Height)
                    maxSize.Height = size.Height;
            }
        }
        // With nothing measured, the result keeps zero width and takes one line height.
        // GetCategorySymbolSize checks for this zero width.
        if (maxSize.Width == 0f)
        {
            return new SizeF(0f, layout.GetMaxHeight());
        }
        return maxSize;
    }

    /// <summary>
    /// Builds the label path from a node up to its root: each parent's text is put in front with
    /// the fixed string table separator, and level is incremented once per ancestor.
    /// </summary>
    internal static string GetCategoryText(ChartTitle chart, CategoryLabel label, bool date1904, ref int level)
    {
        string text = FormatCategory(chart, label, date1904);
        // A parent node with empty text returns at once, with level left unchanged and none of its
        // ancestors added.
        if (string.IsNullOrEmpty(text) && label is ChildNode2 && ((ChildNode2)label).GetChildCount() > 0)
        {
            return text;
        }
        while (label.GetParent() != null)
        {
            label = label.GetParent();
            text = FormatCategory(chart, label, date1904) + StringTable.GetString(-301352415) + text;
            level++;
        }
        return text;
    }

    /// <summary>
    /// Formats one category value with its own number format, using the chart's print settings.
    /// </summary>
    private static string FormatCategory(ChartTitle chart, CategoryLabel label, bool date1904)
    {
        string numberFormat = label.GetNumberFormat();
        if (label.IsDate())
        {
            double value = 0d;
            try
            {
                // Date categories hold serial numbers. If the value cannot be converted to double,
                // the raw value's ToString is returned without any date formatting.
                value = Convert.ToDouble(label.GetValue());
            }
            catch
            {
                return label.GetValue().ToString();
            }
            // The serial is converted using the 1900 or 1904 date system that the caller selects.
            DateTime date = DrawingUtils.FromExcelDate(value, date1904);
            return ValueFormatter.Format(chart.GetPrintSettings(), date, numberFormat, date1904);
        }
        return ValueFormatter.Format(chart.GetPrintSettings(), label.GetValue(), numberFormat);
    }

    /// <summary>
    /// Total width of all category labels on one row, with the tallest height. Unlike
    /// GetMaxCategorySize, the loop runs over the categories.
    /// </summary>
    internal static SizeF GetTotalCategorySize(RenderContext graphics, TextCellLayout layout, ChartSeriesNode series)
    {
        ChartTitle chart = layout.GetContext().GetChart();
        DataPointCollection points = series.GetSeriesCollection();
        SizeF totalSize = new SizeF(0f, 0f);
        ArrayList categories;
        if (series.GetAxisGroup() == AxisGroup.Primary)
        {
            categories = chart.GetCanvas().GetOrderedItems();
        }
        else
        {
            categories = chart.GetCanvas().GetReverseItems();
        }
        SizeF size;
        if (categories.Count > 0)
        {
            for (int i = 0; i < categories.Count; i++)
            {
                // When there are fewer categories than points, every category slot is measured
                // with the fixed string table entry instead of its own text.
                if (categories.Count >= points.Count)
                {
                    ChildNode2 node = (ChildNode2)categories[i];
                    int level = 0;
                    string text = GetCategoryText(chart, node, chart.IsEnabledFlag(), ref level);
                    size = graphics.MeasureString8(text, layout.GetContext().GetFont());
                }
                else
                {
                    size = graphics.MeasureString8(StringTable.GetString(-301352415), layout.GetContext().GetFont());
                }
                totalSize.Width += size.Width;
                if (totalSize.Height < size.Height)
                    totalSize.Height = size.Height;
            }
        }
        else
        {
            // With no categories, the point numbers 1…n are measured and summed.
            for (int x = 1; x <= points.Count; x++)
            {
                size = graphics.MeasureString8(x.ToString(), layout.GetContext().GetFont());
                totalSize.Width += size.Width;
                if (totalSize.Height < size.Height)
                    totalSize.Height = size.Height;
            }
        }
        return totalSize;
    }

    /// <summary>
    /// Symbol size for category legends. A zero-width category measure falls back to the font scale
    /// and one line height.
    /// </summary>
    internal static SizeF GetCategorySymbolSize(RenderContext graphics, TextCellLayout layout, ChartSeriesNode series)
    {
        SizeF size = GetMaxCategorySize(graphics, layout, series);
        if (size.Width == 0)
        {
            return new SizeF(layout.GetFontScale(), layout.GetMaxHeight());
        }
        else
        {
            // The width is the label height times SymbolSizeRatio. For example, 15 px text gives a
            // 6×15 symbol.
            float width = size.Height * SymbolSizeRatio;
            float height = size.Height;
            return new SizeF(width, height);
        }
    }

    /// <summary>
    /// Measures the point legend. A manual size is returned only when the legend is not auto-sized
    /// and the caller asks for it. LayoutPointLegend passes false, so it always measures.
    /// </summary>
    internal static Size GetPointLegendSize(RenderContext graphics, TextCellLayout layout, ChartSeriesNode series, Rectangle plotRect, bool useManualSize)
    {
        if (!layout.GetContext().IsAutoSized() & useManualSize)
        {
            return layout.GetContext().GetManualSize();
        }
        int maxWidth, maxHeight;
        ChartTitle chart = series.GetHost();
        int count = layout.GetValueFonts().GetVisibleCount();
        int padding = layout.GetPaddingLeft();
        int chartpading = layout.GetLineOffset();

        // Top and bottom legends may use 90% of the chart width, and half the plot height minus 10
        // as the text bound.
        if (layout.GetPosition() == LegendPosition.Top || layout.GetPosition() == LegendPosition.Bottom)
        {
            SizeF sizeNeed = GetMarkerSize(graphics, layout);
            SizeF size2 = new SizeF(((ChartElement)layout.GetContext().GetChart()).Width * 0.9f, (float)(layout.GetContext().GetChart().GetPlotArea().GetHeight() / 2 - 10));

            int maxWidth2 = DrawingUtils.CeilingToInt(size2.Width);

            size2.Width -= 2 * layout.GetMinPadding();
            size2.Width -= sizeNeed.Width;

            SizeF sizeNeed3 = GetMaxEntrySize(graphics, layout, size2);
            // snapWidth is one grid cell (marker plus widest label) plus 1 px. intMax2 is the
            // number of cells that fit the allowed width, at least 1.
            int snapWidth = (int)(sizeNeed.Width + sizeNeed3.Width) + 1;

            int intMax2 = maxWidth2 / snapWidth;
            if (intMax2 == 0)
            {
                intMax2 = 1;
            }

            SizeF sizeNeed5 = GetTotalEntrySize(graphics, layout, size2);
            int maxWidth4 = (int)(sizeNeed.Width * count + sizeNeed5.Width) + 1;

            // When every entry fits on one row, padding is added on both sides of each entry, and
            // the measured flag tells DrawPointLegend to use its single-row spacing.
            if (maxWidth4 <= maxWidth2)
            {
                maxWidth = maxWidth4 + padding * count * 2;
                layout.SetMeasured(true);
                maxHeight = (int)sizeNeed5.Height + 2 * padding;
            }
            else
            {
                // Otherwise the rows are a ceiling of count/intMax2, and the columns are spread
                // back over those rows. For example, 7 entries at 3 per row give 3 rows and
                // ceil(7/3) = 3 columns.
                int lines = DrawingUtils.CeilingToInt((double)count / (double)intMax2);
                int colCount = DrawingUtils.CeilingToInt((double)count / (double)lines);
                maxWidth = padding + colCount * snapWidth;
                maxHeight = lines * (int)sizeNeed5.Height + 2 * padding;
            }
            // The height never exceeds the plot height minus 20.
            if (maxHeight > layout.GetContext().GetChart().GetPlotArea().GetHeight() - 20)
                maxHeight = layout.GetContext().GetChart().GetPlotArea().GetHeight() - 20;
        }
        else
        {
            SizeF sizeNeed6 = GetMarkerSize(graphics, layout);
            // Side legends are bounded by 90% of (plot height + 20). For example, a 300 px plot
            // gives 288. The width is bounded by a third of the chart width.
            int height3 = (int)((plotRect.Height + 20) * 0.9f);
            int maxWidth6 = DrawingUtils.FloorToInt(((ChartElement)chart).Width / 3 - layout.GetPaddingLeft() - sizeNeed6.Width);
            SizeF size3 = new SizeF(maxWidth6, height3);
            SizeF sizeNeed7 = GetMaxEntrySize(graphics, layout, size3);
            maxWidth = (int)(padding + sizeNeed6.Width + sizeNeed7.Width) + 1;
            float height5 = sizeNeed7.Height + chartpading;
            // Each entry takes the tallest entry height plus the line offset, stacked in one
            // column.
            maxHeight = (int)(count * height5);

            if (maxWidth > ((ChartElement)layout.GetContext().GetChart()).Width)
            {
                maxWidth = ((ChartElement)layout.GetContext().GetChart()).Width;
            }

            // When the column is too tall, CountFittingEntries finds how many entries fit, stores
            // that as the layout spacing and returns the height they use.
            if (maxHeight > height3)
            {
                int height4 = 0;
                int i4 = CountFittingEntries(graphics, layout, size3, height3 - 2 * padding, ref height4);
                layout.SetSpacing(i4);
                maxHeight = height4 + 2 * padding;
                if (maxHeight > height3)
                    maxHeight = height3;
            }
        }
        return new Size(maxWidth, maxHeight);
    }

    /// <summary>
    /// Places the point legend, reserves its space out of plotRect (a ref parameter) and returns
    /// the legend's top-left corner. It also writes the chart Style fields for the pivot drop zone.
    /// </summary>
    internal static Point LayoutPointLegend(RenderContext graphics, TextCellLayout layout, ChartSeriesNode series, ref Rectangle plotRect)
    {
        ChartTitle chart = layout.GetContext().GetChart();
        float x = 0f;
        float y = 0f;
        Size size = GetPointLegendSize(graphics, layout, series, plotRect, false);
        int margin = 10;
        int gap = 8;
        // The size is stored before the switch so that Prepare in the Bottom case works from the
        // measured size. The final size is written again below.
        layout.GetContext().LayoutRect.Size = size;
        PivotOptions options = chart.GetTargetChart().PivotOptions;
        int dropZoneHeight = 0;
        // Non-radial charts reserve room for a series drop zone when any pivot column field has a
        // name. Radial charts use row fields in the next block. The two conditions exclude each
        // other, so at most one adds height.
        if (chart.Style != null && options.DropZoneSeries && chart.Style.pivotTable != null && !PivotTableLayout.IsRadialChartKind(chart.GetChartKind()))
        {
            chart.Style.columnFieldsLayout = layout.GetPosition();
            foreach (PivotField field in chart.Style.pivotTable.ColumnFields)
            {
                if (!string.IsNullOrEmpty(PivotTableLayout.GetFieldName(field)))
                {
                    dropZoneHeight = chart.Style.layoutSize.Height;
                    break;
                }
            }
            size.Height += dropZoneHeight;
            // The grown height is limited to the plot height minus half the gap (4 px).
            if (size.Height > plotRect.Height - gap / 2)
            {
                size.Height = plotRect.Height - gap / 2;
            }
            // DrawPointLegend reads this offset to draw the field strip and push the entries below
            // it.
            chart.Style.columnFieldsOffset = dropZoneHeight;
        }
        if (chart.Style != null && options.DropZoneCategories && chart.Style.pivotTable != null && PivotTableLayout.IsRadialChartKind(chart.GetChartKind()))
        {
            chart.Style.columnFieldsLayout = layout.GetPosition();
            foreach (PivotField field in chart.Style.pivotTable.RowFields)
            {
                if (!string.IsNullOrEmpty(PivotTableLayout.GetFieldName(field)))
                {
                    dropZoneHeight = chart.Style.layoutSize.Height;
                    break;
                }
            }
            size.Height += dropZoneHeight;
            if (size.Height > plotRect.Height - gap / 2)
            {
                size.Height = plotRect.Height - gap / 2;
            }
            chart.Style.columnFieldsOffset = dropZoneHeight;
        }
        switch (layout.GetPosition())
        {
            case LegendPosition.Bottom:
                // The legend is centered horizontally and sits a 10 px margin above the bottom of
                // the chart bounds. The plot loses the legend height plus the 8 px gap.
                x = (((ChartElement)chart).Width - size.Width) / 2f;
                y = chart.GetBounds2().Bottom - margin - size.Height;
                plotRect.Height -= size.Height + gap;
                chart.ClipBounds.Height = plotRect.Bottom - chart.ClipBounds.Y;
                layout.GetContext().Prepare();
                // After Prepare, if the content area still starts inside the plot, the plot is cut
                // to end where the content starts. Period chart kinds are exempt.
                if (layout.GetContext().ContentRect.Y > 0 && plotRect.Bottom > layout.GetContext().ContentRect.Y && !AxisTickCalculator.IsPeriodKind(chart.GetChartKind()))
                {
                    plotRect.Height = layout.GetContext().ContentRect.Y - plotRect.Y;
                }
                break;
            case LegendPosition.Corner:
                x = chart.GetBounds2().Right - margin - size.Width;
                if (layout.GetContext().GetChart().GetTitleElement().IsVisible())
                {
                    // The corner legend sits below a visible title, at the title height plus the
                    // gap. Only the plot width shrinks.
                    y = chart.GetBounds2().Y + margin + layout.GetContext().GetChart().GetTitleElement().GetRenderer().LayoutRect.Height + gap;
                }
                else
                {
                    y = chart.GetBounds2().Y + margin;
                }
                plotRect.Width -= size.Width + gap;
                break;
            case LegendPosition.Left:
                x = chart.GetBounds2().X + margin;
                if (chart.GetTitleElement().IsVisible() && !chart.GetTitleElement().IsOverlay())
                {
                    // With a visible, non-overlay title, side legends center on the plot area.
                    // Otherwise they center on the whole chart height.
                    y = plotRect.Y + (plotRect.Height - gap - size.Height) / 2;
                }
                else
                {
                    y = (((ChartElement)chart).Height - size.Height) / 2f;
                }
                plotRect.X += size.Width + gap;
                plotRect.Width -= size.Width + gap;
                // The clip rectangle's left edge follows the moved plot, staying one gap to its
                // left, and the right edge is kept.
                if (plotRect.X - gap - chart.ClipBounds.X > 0)
                {
                    chart.ClipBounds.Width -= plotRect.X - gap - chart.ClipBounds.X;
                    chart.ClipBounds.X = plotRect.X - gap;
                }
                break;
            case LegendPosition.Right:
                x = chart.GetBounds2().Right - margin - size.Width;
                if (chart.GetTitleElement().IsVisible() && !chart.GetTitleElement().IsOverlay())
                {
                    y = plotRect.Y + (plotRect.Height - gap - size.Height) / 2;
                }
                else
                {
                    y = (((ChartElement)chart).Height - size.Height) / 2f;
                }
                plotRect.Width -= size.Width + gap;
                chart.ClipBounds.Width = plotRect.Right - chart.ClipBounds.X;
                break;
            case LegendPosition.Top:
                // Only the top position takes its margin from the workbook render settings. The
                // other positions use the fixed 10 px.
                margin = chart.Workbook.RenderSettings.LegendMargin;
                x = (((ChartElement)chart).Width - size.Width) / 2f;
                y = chart.GetBounds2().Y + margin + layout.GetContext().GetChart().GetTitleElement().GetRenderer().LayoutRect.Height + gap;
                plotRect.Y += size.Height + gap;
                plotRect.Height -= size.Height + gap;
                if (plotRect.Y - gap - chart.ClipBounds.Y > 0)
                {
                    chart.ClipBounds.Height -= plotRect.Y - gap - chart.ClipBounds.Y;
                    chart.ClipBounds.Y = plotRect.Y - gap;
                }
                break;
            case LegendPosition.Custom:
                // Custom positions are fractions of the chart bounds. For example, 0.25 of a 400
                // px width gives x = 100. plotRect is left unchanged.
                double relativeX = layout.GetContext().GetRelativeX();
                x = (float)(relativeX * chart.GetBounds2().Width);
                double relativeY = layout.GetContext().GetRelativeY();
                y = (float)(relativeY * chart.GetBounds2().Height);
                break;
        }
        // The coordinates are truncated to whole pixels, and the size includes any drop-zone
        // height added above.
        layout.GetContext().LayoutRect.X = (int)x;
        layout.GetContext().LayoutRect.Y = (int)y;
        layout.GetContext().LayoutRect.Size = size;
        return new Point(layout.GetContext().LayoutRect.X, layout.GetContext().LayoutRect.Y);
    }

    /// <summary>
    /// Places a series legend in the same way as LayoutPointLegend, but it uses chart width and
    /// height instead of bounds. An overlay legend leaves plotRect and the clip bounds untouched.
    /// </summary>
    internal static Point LayoutLegend(RenderContext graphics, TextCellLayout layout, ref Rectangle plotRect)
    {
        float x = 0f;
        float y = 0f;
        // GetLegendSize also records the measured flag and spacing on the layout, which DrawLegend
        // uses later.
        Size size = GetLegendSize(graphics, layout, plotRect);
        int chartHeight = ((ChartElement)layout.GetContext().GetChart()).Height;
        int chartWidth = ((ChartElement)layout.GetContext().GetChart()).Width;
        int margin = 10;
        int gap = 8;
        ChartTitle chart = layout.GetContext().GetChart();
        PivotOptions options = chart.GetTargetChart().PivotOptions;
        int dropZoneHeight = 0;
        // These are the same drop-zone rules as for the point legend. The two blocks exclude each
        // other through IsRadialChartKind.
        if (chart.Style != null && options.DropZoneSeries && chart.Style.pivotTable != null && !PivotTableLayout.IsRadialChartKind(chart.GetChartKind()))
        {
            chart.Style.columnFieldsLayout = layout.GetPosition();
            foreach (PivotField field in chart.Style.pivotTable.ColumnFields)
            {
                if (!string.IsNullOrEmpty(PivotTableLayout.GetFieldName(field)))
                {
                    dropZoneHeight = chart.Style.layoutSize.Height;
                    break;
                }
            }
            size.Height += dropZoneHeight;
            if (size.Height > plotRect.Height - gap / 2)
            {
                size.Height = plotRect.Height - gap / 2;
            }
            chart.Style.columnFieldsOffset = dropZoneHeight;
        }
        if (chart.Style != null && options.DropZoneCategories && chart.Style.pivotTable != null && PivotTableLayout.IsRadialChartKind(chart.GetChartKind()))
        {
            chart.Style.columnFieldsLayout = layout.GetPosition();
            foreach (PivotField field in chart.Style.pivotTable.RowFields)
            {
                if (!string.IsNullOrEmpty(PivotTableLayout.GetFieldName(field)))
                {
                    dropZoneHeight = chart.Style.layoutSize.Height;
                    break;
                }
            }
            size.Height += dropZoneHeight;
            if (size.Height > plotRect.Height - gap / 2)
            {
                size.Height = plotRect.Height - gap / 2;
            }
            chart.Style.columnFieldsOffset = dropZoneHeight;
        }
        switch (layout.GetPosition())
        {
            case LegendPosition.Bottom:
                x = (chartWidth - size.Width) / 2f;
                y = chartHeight - margin - size.Height;
                if (!layout.IsOverlay())
                {
                    plotRect.Height -= size.Height + gap;
                    chart.ClipBounds.Height = plotRect.Bottom - chart.ClipBounds.Y;
                    layout.GetContext().Prepare();
                    Rectangle legendRect = layout.GetContext().ContentRect;
                    // If the content top lands inside the last legend-height band of the plot, the
                    // plot shrinks again. For example, with plot bottom 400 and content height 60,
                    // legendTop is 340. A content top of 360 triggers the shrink, by 40% of the
                    // legend height because legendTop is above 50.
                    int legendTop = plotRect.Bottom - legendRect.Height;
                    if (plotRect.Bottom > legendRect.Y && legendRect.Y > legendTop)
                    {
                        if (legendTop > 50)
                        {
                            plotRect.Height -= (int)(size.Height * 0.4f);
                        }
                        else
                        {
                            // When legendTop is 50 or less, a 40% shrink could leave too little
                            // plot, so the plot ends at the content top instead.
                            plotRect.Height = legendRect.Y - plotRect.Y;
                        }
                    }
                }
                break;
            case LegendPosition.Corner:
                x = chartWidth - margin - size.Width;
                if (layout.GetContext().GetChart().GetTitleElement().IsVisible())
                {
                    y = margin + layout.GetContext().GetChart().GetTitleElement().GetRenderer().LayoutRect.Height + gap;
                }
                else
                {
                    y = margin;
                }
                // Corner and top legends also move below the pivot filter-field area when it has
                // height.
                if (chart.Style != null && chart.Style.filterFieldsBounds.Height > 0)
                {
                    y += chart.Style.filterFieldsBounds.Height;
                }
                if (!layout.IsOverlay())
                {
                    plotRect.Width -= size.Width + gap;
                    // The plot also moves below a corner legend only when it is more than three
                    // legend heights tall. Otherwise it only narrows.
                    if (plotRect.Height > size.Height * 3)
                    {
                        plotRect.Y += size.Height + gap;
                        plotRect.Height -= size.Height + gap;
                    }
                }
                break;
            case LegendPosition.Left:
                x = margin;
                if (chart.GetTitleElement().IsVisible() && !chart.GetTitleElement().IsOverlay())
                {
                    y = plotRect.Y + (plotRect.Height - gap - size.Height) / 2;
                }
                else
                {
                    y = (chartHeight - size.Height) / 2f;
                }
                if (!layout.IsOverlay())
                {
                    plotRect.X += size.Width + gap;
                    plotRect.Width -= size.Width + gap;
                    if (plotRect.X - gap - chart.ClipBounds.X > 0)
                    {
                        chart.ClipBounds.Width -= plotRect.X - gap - chart.ClipBounds.X;
                        chart.ClipBounds.X = plotRect.X - gap;
                    }
                }
                break;
            case LegendPosition.Right:
                x = chartWidth - margin - size.Width;
                if (chart.GetTitleElement().IsVisible() && !chart.GetTitleElement().IsOverlay())
                {
                    y = plotRect.Y + (plotRect.Height - gap - size.Height) / 2;
                }
                else
                {
                    y = (chartHeight - size.Height) / 2f;
                }
                if (!layout.IsOverlay())
                {
                    plotRect.Width -= size.Width + gap;
                    chart.ClipBounds.Width = plotRect.Right - chart.ClipBounds.X;
                }
                break;
            case LegendPosition.Top:
                x = (chartWidth - size.Width) / 2f;
                // With no title height the legend sits at the margin, and no gap is added for a
                // missing title.
                if (layout.GetContext().GetChart().GetTitleElement().GetRenderer().LayoutRect.Height == 0)
                {
                    y = margin;
                }
                else
                {
                    y = margin + layout.GetContext().GetChart().GetTitleElement().GetRenderer().LayoutRect.Height + gap;
                }
                if (chart.Style != null && chart.Style.filterFieldsBounds.Height > 0)
                {
                    y += chart.Style.filterFieldsBounds.Height;
                }
                if (!layout.IsOverlay())
                {
                    plotRect.Y += size.Height + gap;
                    plotRect.Height -= size.Height + gap;
                    if (plotRect.Y - gap - chart.ClipBounds.Y > 0)
                    {
                        chart.ClipBounds.Height -= plotRect.Y - gap - chart.ClipBounds.Y;
                        chart.ClipBounds.Y = plotRect.Y - gap;
                    }
                }
                break;
            case LegendPosition.Custom:
                // Custom placement here uses absolute manual coordinates and not fractions.
                x = layout.GetContext().GetManualX();
                y = layout.GetContext().GetManualY();
                break;
        }
        layout.GetContext().LayoutRect.X = (int)x;
        layout.GetContext().LayoutRect.Y = (int)y;
        layout.GetContext().LayoutRect.Size = size;
        return new Point(layout.GetContext().LayoutRect.X, layout.GetContext().LayoutRect.Y);
    }

    /// <summary>
    /// Computes the series legend size. Top, Bottom and Custom legends without a manual size are
    /// laid out in rows, and all others in a single column.
    /// </summary>
    private static Size GetLegendSize(RenderContext graphics, TextCellLayout layout, Rectangle plotRect)
    {
        int snapWidth, maxWidth, maxHeight, padding, width, chartpading;
        ChartTitle chart;
        int count;

        SizeF sizeNeed = GetMarkerSize(graphics, layout);
        chart = layout.GetContext().GetChart();
        layout.GetContext();
        padding = layout.GetPaddingLeft();
        width = layout.GetMinPadding();
        chartpading = layout.GetLineOffset();
        layout.GetContext().GetChart().GetCanvas();
        count = layout.GetValueFonts().GetVisibleCount();

        // && binds tighter than ||, so Custom joins the row layout only when it has no manual
        // size.
        if (layout.GetPosition() == LegendPosition.Top || layout.GetPosition() == LegendPosition.Bottom || layout.GetPosition() == LegendPosition.Custom && !layout.HasManualSize())
        {
            SizeF size2 = new SizeF(((ChartElement)layout.GetContext().GetChart()).Width * 0.9f, (float)(layout.GetContext().GetChart().GetPlotArea().GetHeight() / 2 - 10));

            var maxWidth2 = DrawingUtils.CeilingToInt(size2.Width);

            size2.Width -= 2 * layout.GetMinPadding();
            size2.Width -= sizeNeed.Width;

            SizeF sizeNeed3 = GetMaxEntrySize(graphics, layout, size2);
            snapWidth = DrawingUtils.CeilingToInt(sizeNeed.Width + sizeNeed3.Width);

            // Integer division gives the cells per row, raised to 1 when even one cell is wider
            // than the limit.
            var intMax2 = maxWidth2 / snapWidth;

            if (intMax2 == 0)
            {
                intMax2 = 1;
            }

            var sizeNeed5 = GetTotalEntrySize(graphics, layout, size2);
            var maxWidth4 = DrawingUtils.CeilingToInt(sizeNeed.Width * count + sizeNeed5.Width);

            // The single row must fit strictly within the width limit. Each entry then gets
            // padding and minimum padding on both sides. For example, 4 entries with padding 5 and
            // minimum padding 2 add 56 px.
            if (maxWidth4 < maxWidth2)
            {
                maxWidth = maxWidth4 + (padding + width) * count * 2;
                if (layout.GetValueFonts().HasCustomMarkers())
                {
                    // Custom markers add room per entry based on the longest label's character
                    // count (divided by 3, plus 3), and 2 px more when the layout has a border.
                    int labelLength = GetMaxLabelLength(graphics, layout) / 3;
                    maxWidth += count * (3 + labelLength);
                    if (layout.HasBorder())
                    {
                        maxWidth += 2;
                    }
                }

                layout.SetMeasured(true);
                if (maxWidth > maxWidth2)
                {
                    maxWidth = maxWidth2;
                }
                maxHeight = DrawingUtils.CeilingToInt(sizeNeed5.Height + 2 * padding);
            }
            else
            {
                maxWidth = padding + intMax2 * snapWidth + width;
                // Grid height is rows × (rounded entry height + minimum padding) plus padding top
                // and bottom. For example, 10 entries at 3 per row, with 15 px entries, minimum
                // padding 2 and padding 5, give 4 × 17 + 10 = 78.
                maxHeight = DrawingUtils.CeilingToInt((float)count / intMax2) * (DrawingUtils.CeilingToInt(sizeNeed3.Height) + width) + 2 * padding;
                var maxHeight2 = chart.GetPlotArea().GetHeight() / 2 - 10;

                if (maxHeight > maxHeight2)
                {
                    var lineMax = 0;
                    int z = 0;
                    // Grows the row count one row at a time until the height passes the limit.
                    // With a limit of 40 in the example, this yields 10, 27 and then 44 with z =
                    // 9.
                    while (lineMax <= maxHeight2 && z <= count)
                    {
                        lineMax = DrawingUtils.CeilingToInt((float)z / intMax2) * (DrawingUtils.CeilingToInt(sizeNeed3.Height) + width) + 2 * padding;
                        z += intMax2;
                    }

                    // If all entries were covered, or the height hit the limit exactly, that
                    // height is kept. Otherwise the last row is dropped: since 9 < 10, the example
                    // ends at 44 − 17 = 27.
                    if (z >= count || lineMax == maxHeight2)
                    {
                        maxHeight = lineMax;
                    }
                    else if (lineMax > maxHeight2)
                    {
                        maxHeight = lineMax - (DrawingUtils.CeilingToInt(sizeNeed3.Height) + width);
                    }
                }

            }
            if (maxHeight > chart.GetPlotArea().GetHeight() - 20)
                maxHeight = chart.GetPlotArea().GetHeight() - 20;
        }
        else
        {
            // For example, a 300 px plot gives a column bound of 288, and the label width is
            // bounded by a third of the chart width less padding and marker.
            var height3 = (int)((plotRect.Height + 20) * 0.9f);
            var maxWidth5 = ((ChartElement)chart).Width / 3;
            int maxWidth6 = DrawingUtils.FloorToInt(maxWidth5 - padding - sizeNeed.Width);
            SizeF size3 = new SizeF((float)maxWidth6, (float)height3);
            SizeF sizeNeed7 = GetMaxEntrySize(graphics, layout, size3);
            maxWidth = DrawingUtils.CeilingToInt(padding + sizeNeed.Width + sizeNeed7.Width);
            var height5 = sizeNeed7.Height + chartpading;
            maxHeight = DrawingUtils.CeilingToInt(count * height5);

            // The column width is capped at a third of the chart width.
            if (maxWidth > maxWidth5)
            {
                maxWidth = maxWidth5;
            }

            if (maxHeight > height3)
            {
                int height4 = 0;
                // The entries that fit become the layout spacing, which DrawLegend uses as the row
                // count for a one-per-row legend.
                var i4 = CountFittingEntries(graphics, layout, size3, height3 - 2 * padding, ref height4);
                layout.SetSpacing(i4);
                maxHeight = height4 + 2 * padding;
                if (maxHeight > height3)
                    maxHeight = height3;
            }
        }
        return new Size(maxWidth, maxHeight);
    }

    /// <summary>
    /// Measures all non-linked labels laid end to end: the sum of widths and the maximum height,
    /// with 2×GetMinPadding per label.
    /// </summary>
    internal static SizeF GetTotalEntrySize(RenderContext graphics, TextCellLayout layout, SizeF bounds)
    {
        ChartTitle chart = layout.GetContext().GetChart();
        RowCollection2 legendEntryCollection = layout.GetValueFonts();

        SizeF maxSize = new SizeF(0, 0);

        int width = layout.GetMinPadding();

        // lineSizes is replaced on every call and holds only non-linked entries, so its positions
        // shift relative to the collection when linked entries exist.
        layout.lineSizes = new ArrayList();
        for (int i = 0; i < legendEntryCollection.Count; i++)
        {
            string t = legendEntryCollection[i].GetLabel();

            if (!legendEntryCollection[i].IsLinked())
            {
                TextOptions entryTextOptions = chart.GetTargetChart().Legend.GetTextFont() as TextOptions;
                SizeF size;
                // When the legend font sets letter spacing, the label is measured through the
                // rich-text path with wrapping off, so that the spacing counts in the width.
                if (entryTextOptions != null && entryTextOptions.IsSpacingSet())
                {
                    LegendEntry2 option = (LegendEntry2)legendEntryCollection[i];

                    PenStyle format = new PenStyle();
                    format.SetAlignment(StringAlignment.Near);
                    format.SetLineAlignment(StringAlignment.Near);
                    RectangleF rect = new RectangleF(0, 0, bounds.Width, bounds.Height);
                    TextRenderer fv = new TextRenderer();
                    fv.AddTheme(option.GetLabel(), option.GetFont(), option.GetColor(), option.GetLayout(), TextFormatKind.Legend, entryTextOptions.Spacing);
                    CharacterClass htl = new CharacterClass(rect, format, fv, option.GetFont(), option.IsRightToLeft(), true);
                    htl.TextOptions = entryTextOptions;
                    htl.WarningCallback = chart.GetSettings().WarningCallback;
                    htl.WordWrap = false;

                    var rf = htl.Measure(graphics, chart.IsEnabled());
                    size = rf.Size;
                }
                else
                {
                    size = DrawingUtils.MeasureTextAntiAliasBounds(graphics, chart.IsEnabled(), t, legendEntryCollection[i].GetFont(), bounds);
                }
                size.Width += 2 * width;
                layout.lineSizes.Add(new SizeF(size.Width, size.Height));
                maxSize.Width += size.Width;
                if (maxSize.Height < size.Height)
                    maxSize.Height = size.Height;

            }

        }
        return maxSize;
    }

    /// <summary>
    /// 获取数据标记大小
    /// </summary>
    internal static SizeF GetMarkerSize(RenderContext graphics, TextCellLayout layout)
    {
        // Custom markers use the layout's preferred size. Otherwise the marker is one font-scale
        // wide and one line tall.
        if (layout.GetValueFonts().HasCustomMarkers())
        {
            return layout.GetPreferredSize();
        }
        return new SizeF(layout.GetFontScale(), layout.GetMaxHeight());

    }

    /// <summary>
    /// 获取该图的最大数据标签大小
    /// </summary>
    internal static SizeF GetMaxEntrySize(RenderContext graphics, TextCellLayout layout, SizeF bounds)
    {
        // Largest single label, with the width and height maxima taken separately and
        // 2×GetMinPadding added to each width. The bounds constrain wrapping.
        ChartTitle chart = layout.GetContext().GetChart();
        bounds = new SizeF(bounds.Width, bounds.Height);
        RowCollection2 legendEntryCollection = layout.GetValueFonts();
        SizeF maxSize = new SizeF(0, 0);
        int width = layout.GetMinPadding();
        LegendEntryCollection legendes;
        legendes = chart.GetTargetChart().Legend.GetLegendEntries();
        for (int i = 0; i < legendEntryCollection.Count; i++)
        {
            LegendEntry2 l = (LegendEntry2)legendEntryCollection[i];
            string t = l.GetLabel();
            if (!l.IsLinked())
            {
                SizeF size;
                // Rich-text entries are measured with their own runs and cell font. They may wrap
                // inside the bounds, because WordWrap is left unchanged.
                if (l.HasRichText())
                {
                    var format = new PenStyle();
                    format.SetAlignment(StringAlignment.Near);
                    format.SetLineAlignment(StringAlignment.Near);
                    RectangleF rect = new RectangleF(0, 0, bounds.Width, bounds.Height);
                    CharacterClass htl = new CharacterClass(rect, format, l.GetRichText(), l.GetFont(), l.IsRightToLeft(), true);
                    htl.TextOptions = l.GetCellFont() as TextOptions;
                    htl.WarningCallback = chart.GetSettings().WarningCallback;

                    var rf = htl.Measure(graphics, chart.IsEnabled());
                    size = rf.Size;
                }
                else
                {
                    TextOptions txtOptions = chart.GetTargetChart().Legend.GetTextFont() as TextOptions;
                    // A font set on the matching legend entry overrides the legend's text font.
                    // The lookup uses the collection index i, which also counts linked entries.
                    if (legendes != null && legendes.GetEntry(i) != null)
                    {
                        Aspose.Cells.Font f = legendes.GetEntry(i).GetFont();
                        if (f != null)
                        {
                            txtOptions = f as TextOptions;
                        }
                    }
                    bool usePhoneticText = txtOptions != null;
                    // The rich-text measure is chosen when the label has far-east characters that
                    // the far-east font can render, or when letter spacing is set. Otherwise the
                    // anti-aliased bounds are measured.
                    usePhoneticText = usePhoneticText && CharacterClass.HasFarEastChars(l.GetLabel()) && FontCatalog.GetInstance().HasGlyphs(txtOptions.FarEastName, l.GetFont().Style, l.GetLabel());
                    if (!usePhoneticText && txtOptions != null && txtOptions.IsSpacingSet())
                    {
                        usePhoneticText = true;
                    }

                    if (usePhoneticText)
                    {
                        PenStyle format = new PenStyle();
                        format.SetAlignment(StringAlignment.Near);
                        format.SetLineAlignment(StringAlignment.Near);
                        RectangleF rect = new RectangleF(0, 0, bounds.Width, bounds.Height);
                        TextRenderer fv = new TextRenderer();
                        fv.AddTheme(l.GetLabel(), l.GetFont(), l.GetColor(), l.GetLayout(), TextFormatKind.Legend, txtOptions.Spacing);
                        CharacterClass htl = new CharacterClass(rect, format, fv, l.GetFont(), l.IsRightToLeft(), true);
                        htl.TextOptions = txtOptions;
                        htl.WarningCallback = chart.GetSettings().WarningCallback;
                        htl.WordWrap = false;

                        var rf = htl.Measure(graphics, chart.IsEnabled());
                        size = rf.Size;
                    }
                    else
                        size = DrawingUtils.MeasureTextAntiAliasBounds(graphics, chart.IsEnabled(), t, l.GetFont(), bounds);
                }
                size.Width += 2 * width;
                if (maxSize.Width < size.Width)
                    maxSize.Width = size.Width;
                if (maxSize.Height < size.Height)
                    maxSize.Height = size.Height;
            }
        }
        return maxSize;
    }

    /// <summary>
    /// Adds up entry heights plus the line offset until maxHeight is used up. It returns how many
    /// entries fit and sets totalHeight to the height used, which includes the first entry that
    /// overflows.
    /// </summary>
    private static int CountFittingEntries(RenderContext graphics, TextCellLayout layout, SizeF bounds, int maxHeight, ref int totalHeight)
    {
        ChartTitle chart = layout.GetContext().GetChart();
        SizeF size = new SizeF(bounds.Width, bounds.Height);
        RowCollection2 legendEntryCollection = layout.GetValueFonts();
        int lineOffset = layout.GetLineOffset();
        int fitted = 0;
        totalHeight = 0;
        for (int i = 0; i < legendEntryCollection.Count; i++)
        {
            LegendEntry2 l = (LegendEntry2)legendEntryCollection[i];
            string t = l.GetLabel();
            if (!l.IsLinked())
            {
                // Rich-text entries replace this plain measurement with their rich layout.
                SizeF entrySize = DrawingUtils.MeasureTextAntiAliasBounds(graphics, chart.IsEnabled(), t, legendEntryCollection[i].GetFont(), size);
                if (l.HasRichText())
                {
                    PenStyle format = new PenStyle();
                    format.SetAlignment(StringAlignment.Near);
                    format.SetLineAlignment(StringAlignment.Near);
                    CharacterClass htl = new CharacterClass(new RectangleF(0, 0, size.Width, size.Height), format, l.GetRichText(), l.GetFont(), l.IsRightToLeft(), true);
                    htl.TextOptions = l.GetCellFont() as TextOptions;
                    htl.WarningCallback = chart.GetSettings().WarningCallback;
                    entrySize = htl.Measure(graphics, chart.IsEnabled()).Size;
                }
                totalHeight += DrawingUtils.CeilingToInt(entrySize.Height + lineOffset);
                // An entry counts only while strictly less than the limit has been used.
                if (maxHeight - totalHeight > 0)
                {
                    fitted++;
                }
                else
                {
                    // On the first overflow, one more entry is still counted when the limit is
                    // over 150 px and the overflow is under 2 px. For example, limit 200 and total
                    // 201 count it.
                    if (fitted < legendEntryCollection.Count && maxHeight > 150 && totalHeight - maxHeight < 2)
                    {
                        fitted++;
                    }
                    break;
                }
            }
        }
        return fitted;
    }

    /// <summary>
    /// Counts characters and not pixels. GetLegendSize uses a third of this value as extra width
    /// per entry.
    /// </summary>
    internal static int GetMaxLabelLength(RenderContext graphics, TextCellLayout layout)
    {
        layout.GetContext().GetChart();
        RowCollection2 legendEntryCollection = layout.GetValueFonts();
        int maxLength = 0;
        for (int i = 0; i < legendEntryCollection.Count; i++)
        {
            TextStyleBase entry = legendEntryCollection[i];
            string t = entry.GetLabel();
            if (!entry.IsLinked() && t.Length > maxLength)
            {
                maxLength = t.Length;
            }
        }
        return maxLength;
    }

    /// <summary>
    /// 绘制
    /// </summary>
    internal static void DrawLegend(RenderContext graphics, TextCellLayout layout, bool flag, ChartSeriesNode series, bool usePointFormat)
    {
        // Prepare must come before ContentRect is read. ResetLayout follows it once the chart is
        // known.
        layout.GetContext().Prepare();
        RowCollection2 legendEntryCollection = layout.GetValueFonts();
        // Unlike the point legend, the entry count includes linked entries, so they also add
        // marker width to intWidth.
        int numberOfDataEntries = legendEntryCollection.Count;
        ChartTitle chart = layout.GetContext().GetChart();
        layout.GetContext().ResetLayout();
        float count = ((ChartElement)chart).Height / 3f;
        SizeF markerSize = GetMarkerSize(graphics, layout);
        int padding = layout.GetPaddingLeft();

        int width = layout.GetMinPadding();


        int numOfLines = 1;// 行数量
        float space = layout.GetTopOffset();//间距
        layout.GetBottomOffset();

        int rectWidth = layout.GetContext().ContentRect.Width;// 图例区域宽度
        int rectHeight = layout.GetContext().ContentRect.Height;// 图例区域的高度

        var realHeight = 0;
        if (chart.Style != null)
        {
            realHeight = chart.Style.columnFieldsOffset;
        }
        rectHeight -= realHeight;

        // The usable width never exceeds the chart's effective width.
        if (rectWidth > ((ChartElement)layout.GetContext().GetChart()).EffectiveWidth)
            rectWidth = ((ChartElement)layout.GetContext().GetChart()).EffectiveWidth;
        float startX = 0;// 当前开始的进度
        float spaceOne = 0;
        SizeF entrySize = SizeF.Empty;
        int maxWidth2 = 0;
        SizeF maxEntrySize = SizeF.Empty;
        SizeF size = GetTotalEntrySize(graphics, layout, new SizeF(((ChartElement)chart).Width, ((ChartElement)chart).Height));


        int intWidth = (int)(markerSize.Width * numberOfDataEntries + size.Width);

        // Estimates how many text lines the tallest label spans, rounding after subtracting 0.1.
        // For example, a height of 30 with 14 px lines gives 2.04, which rounds to 2.
        int maxNumLines = (int)Math.Round((double)(size.Height / layout.GetMaxHeight() - 0.1f));
        bool yanshen = false;
        bool yanshen1 = false;
        int numberOfDataEntriesPerLine;
        // The single row is accepted even when it is up to 3 px too wide.
        if (intWidth - 3 <= rectWidth - padding)
        {
            numberOfDataEntriesPerLine = numberOfDataEntries;
            int num3 = 1;
            if (maxNumLines > 1)
            {
                num3 = maxNumLines;
            }
            startX = (rectWidth - padding - intWidth) / (float)numberOfDataEntriesPerLine;
            // The vertical slack is shared over the text lines of the tallest label.
            spaceOne = (rectHeight - layout.GetMaxHeight() * num3) / (float)num3;
            yanshen = true;
            if ((startX > numberOfDataEntriesPerLine) && layout.IsMeasured())
            {
                startX = (rectWidth - 2 * padding - intWidth) / (float)numberOfDataEntriesPerLine;
                yanshen1 = true;
            }

            if (numberOfDataEntriesPerLine >= 2)
            {
                // With two or more entries, the leftover width is split into n + 1 equal gaps, so
                // that the edges and the spaces between entries match. For example, width 300 with
                // intWidth 232 and 4 entries gives 68/5 = 13.6.
                startX = (rectWidth - intWidth) / (float)(numberOfDataEntriesPerLine + 1);
            }
        }
        else
        {
            int z = rectWidth - padding;    // 宽度
            // Unlike the point legend, the wrap bound also subtracts the minimum padding.
            int maxWidth = z - (int)markerSize.Width - width;
            maxEntrySize = new SizeF(maxWidth, count);

            SizeF size2 = GetMaxEntrySize(graphics, layout, maxEntrySize);
            entrySize = size2;
            maxWidth2 = (int)(markerSize.Width + entrySize.Width);    // 控制一行数量大小
            numberOfDataEntriesPerLine = DrawingUtils.FloorToInt(z / (float)maxWidth2);
            if (numberOfDataEntriesPerLine < 1)
            {
                numberOfDataEntriesPerLine = 1;
            }

            int numLines;
            // 如果是多行且不是统一一行 - 行数量就统一
            if (layout.GetContext().IsAutoSized() && (layout.Spacing() > 0) && (1 == numberOfDataEntriesPerLine))
            {
                // The spacing saved by GetLegendSize becomes the row count when each row holds one
                // entry.
                numLines = layout.Spacing();
            }
            else
            {
                numLines = DrawingUtils.CeilingToInt((double)(numberOfDataEntries / (float)numberOfDataEntriesPerLine));
            }

            // 重新调整行列
            if (!layout.GetContext().IsAutoSized())
            {
                // 如果行高小于指定的默认行高
                spaceOne = (float)(rectHeight - entrySize.Height * numLines) / numLines;
                // For a manually sized legend whose rows overflow, one more entry per row is tried
                // when FitsInWidth confirms it.
                int intlegwidth = rectWidth - padding; //图例宽度
                if (numberOfDataEntriesPerLine < numberOfDataEntries
                    && spaceOne < 0
                    && FitsInWidth(layout, intlegwidth, numberOfDataEntriesPerLine + 1, markerSize.Width))
                {
                    numberOfDataEntriesPerLine = numberOfDataEntriesPerLine + 1;
                    numLines = DrawingUtils.CeilingToInt((float)numberOfDataEntries / numberOfDataEntriesPerLine);
                    // If the added column brings everything onto one row, the single-row drawing
                    // path (yanshen) is used.
                    if (numLines == 1)
                    {
                        yanshen = true;
                    }
                }
            }

            if ((numLines > 1) && (numberOfDataEntriesPerLine > numLines))
            {
                // Rebalances so that the rows are as even as possible. For example, 5 entries at 4
                // per row over 2 rows become 3 per row.
                int val = (int)Math.Ceiling((float)numberOfDataEntries / numLines);
                if (val < numberOfDataEntriesPerLine)
                {
                    numberOfDataEntriesPerLine = val;
                }
            }


            //最大行数
            int intm = DrawingUtils.FloorToInt(rectHeight / entrySize.Height + 0.5f);
            //最大显示行数
            int intn = DrawingUtils.FloorToInt(rectHeight / entrySize.Height + intm * 0.15f);
            // Here intm rounds to the nearest whole row count. intn allows 15% more rows for
            // overlap and is never below intm.
            if (intn < intm)
                intn = intm;


            if (intn == 0)
            {
                numLines = 1;
            }
            else if (numLines > intn)
            {
                numLines = intn;
            }
            startX = (z - maxWidth2 * numberOfDataEntriesPerLine) / (float)numberOfDataEntriesPerLine;
            spaceOne = (rectHeight - entrySize.Height * numLines) / (float)numLines;
            //检查下间距是否过大
            if (numLines > 1 && spaceOne < (-layout.GetMaxHeight() / 4f))
            {
                // When the rows overlap by more than a quarter of a line height, one row is
                // dropped and the spacing is recomputed.
                numLines--;
                spaceOne = (rectHeight - entrySize.Height * numLines) / (float)numLines;
            }
            // The number of text lines in the tallest entry decides below whether the minimum row
            // gap applies.
            numOfLines = DrawingUtils.CeilingToInt((double)(entrySize.Height / layout.GetMaxHeight()));
        }

        if (startX < 0)
            startX = 0;

        if (numOfLines <= 1 && spaceOne < space)
        {
            spaceOne = space;
        }

        float left = layout.GetContext().ContentRect.X;//新的区域X
        float top = layout.GetContext().ContentRect.Y; //新的区域Y


        if (layout.GetContext().IsAutoPosition())
        {
            int i2 = 0;
            if ((chart.Style != null) && (chart.Style.rowFieldsOffset > 0) && (layout.GetPosition() != LegendPosition.Right) && (layout.GetPosition() != LegendPosition.Left) && (layout.GetPosition() != LegendPosition.Corner))
            {
                i2 = chart.Style.rowFieldsOffset;
            }
            top -= i2;
        }

        if (realHeight > 0)
        {
            chart.Style.columnFieldsBounds = new Rectangle((int)left, (int)top, layout.GetContext().ContentRect.Width, realHeight);
            chart.Style.DrawColumnFields();
        }
        top += realHeight;

        // For single-row layouts with two or more entries, a full gap comes first, to match the n
        // + 1 gap split above.
        if (yanshen && numberOfDataEntriesPerLine >= 2)
        {
            left += padding;
            left += startX;
        }
        else
        {
            left += padding;
            if (yanshen1)
            {
                left += padding;
            }
            left += startX / 2;

        }

        if (spaceOne > 0)
        {
            // Positive slack puts half above the first row, less 0.5 px.
            top += spaceOne / 2 - 0.5f;
        }
        else
        {
            top += (float)spaceOne / 2;
            // If the first row would cross the bottom of the chart, the rows move up another 0.5
            // px.
            if (top + layout.GetMaxHeight() > ((ChartElement)layout.GetContext().GetChart()).Height)
            {
                //放置图例区域超出图表底部边界
                top -= 0.5f;
            }
        }

        // The state is saved and the clip set to the content area. It is restored after the loop,
        // and every exit from the loop is a continue or a break.
        GraphicsState state = graphics.Save();
        graphics.Bounds();
        graphics.SetClip(layout.GetContext().ContentRect);

        StringFormat format = new StringFormat(StringFormat.GenericTypographic);

        chart.GetTargetChart().Legend.GetLegendEntries();

        for (int i = 0; i < legendEntryCollection.Count; i++)
        {
            LegendEntry2 l = (LegendEntry2)legendEntryCollection[i];

            // Linked entries are skipped, but i still counts them, so they take part in the
            // row-break test below.
            if (l.IsLinked())
                continue;

            if (top > layout.GetContext().ContentRect.Bottom)
                break;

            RectangleF rect = new RectangleF(left, top, markerSize.Width, markerSize.Height);
            // The symbol box is one marker size, and the label starts after it plus the minimum
            // padding.
            DrawEntrySymbol(graphics, layout, rect, l, usePointFormat);

            string t = l.GetLabel();

            PointF point = new PointF(left + markerSize.Width + width, top);

            // For filled or shadowed layouts, the label moves so that the top of its font sits 1
            // px above the base font's baseline, then up by Opacity percent of the base font size.
            if (l.GetLayout().Filled() || l.GetLayout().Shadowed())
            {
                System.Drawing.Font ff = l.GetBaseFont();
                var size1 = (float)Math.Ceiling(graphics.ActiveSettings().GetFontSize(ff));
                float m1 = size1 * ff.FontFamily.GetCellAscent(ff.Style) / (float)ff.FontFamily.GetEmHeight(ff.Style);
                float m3 = size1 * ff.FontFamily.GetLineSpacing(ff.Style) / (float)ff.FontFamily.GetEmHeight(ff.Style);
                // For example, a base size of 10 with ascent ratio 0.9 and line-spacing ratio 1.15
                // gives m1 = 9, m3 = 11.5 and a baseline at Y − 0.75 + 9 = Y + 8.25.
                float m4 = point.Y - (m3 - size1) / 2 + m1;

                System.Drawing.Font ff2 = l.GetFont();
                var size2 = (float)Math.Ceiling(graphics.ActiveSettings().GetFontSize(ff2));
                float m22 = size2 * ff2.FontFamily.GetCellAscent(ff2.Style) / (float)ff2.FontFamily.GetEmHeight(ff2.Style);
                float m24 = m4 - m22 - 1;

                point.Y = m24 - (float)(l.GetLayout().Opacity() / 100d * size1);
            }

            if (yanshen)
            {
                if (l.HasRichText())
                {
                    PenStyle format1 = new PenStyle();
                    format1.SetAlignment(StringAlignment.Near);
                    format1.SetLineAlignment(StringAlignment.Near);
                    IThemeCollection fv = l.GetRichText();

                    // The rich-text box in the single-row layout is effectively unbounded, so
                    // labels never wrap there.
                    RectangleF fRect = new RectangleF(point.X, point.Y, Int32.MaxValue, Int32.MaxValue);

                    CharacterClass htl = new CharacterClass(fRect, format1, fv, l.GetFont(), l.IsRightToLeft(), true);
                    htl.TextOptions = l.GetCellFont() as TextOptions;
                    htl.WarningCallback = chart.GetSettings().WarningCallback;

                    htl.Draw(graphics, chart.IsEnabled());
                }
                else
                {
                    TextOptions txtOptions = l.GetCellFont() as TextOptions;
                    // Far-east labels that the far-east font can render go through the rich-text
                    // path with letter spacing and no wrapping.
                    if (txtOptions != null && CharacterClass.HasFarEastChars(l.GetLabel()) && FontCatalog.GetInstance().HasGlyphs(txtOptions.FarEastName, l.GetFont().Style, l.GetLabel()))
                    {
                        PenStyle format1 = new PenStyle();
                        format1.SetAlignment(StringAlignment.Near);
                        format1.SetLineAlignment(StringAlignment.Near);
                        TextRenderer fv = new TextRenderer();
                        fv.AddTheme(l.GetLabel(), l.GetFont(), l.GetColor(), l.GetLayout(), TextFormatKind.Legend, txtOptions.Spacing);
                        RectangleF fRect = new RectangleF(point.X, point.Y, Int32.MaxValue, Int32.MaxValue);

                        CharacterClass htl = new CharacterClass(fRect, format1, fv, l.GetFont(), l.IsRightToLeft(), true);
                        htl.TextOptions = txtOptions;
                        htl.WarningCallback = chart.GetSettings().WarningCallback;
                        htl.WordWrap = false;

                        htl.Draw(graphics, chart.IsEnabled());
                    }
                    else if (CharacterClass.IsSpecialFont(l.GetFont().Name))
                    {
                        // Special fonts are centered on the middle of the symbol row. When the
                        // frame border is disabled and the output is not a bitmap, the label moves
                        // down a further quarter of the font scale.
                        var fontHeight = rect.Height / 2;
                        if (!layout.GetFrame().GetBorder().IsEnabled())
                        {
                            if (!(graphics is BitmapRenderer))
                            {
                                fontHeight += layout.GetFontScale() / 4;
                            }
                        }

                        StringFormat format2 = new StringFormat(StringFormat.GenericTypographic);
                        format2.LineAlignment = StringAlignment.Center;
                        graphics.DrawString(l.GetLabel(), l.GetFont(),
                            new SolidBrush(l.GetColor()),
                            point.X,
                            point.Y + fontHeight,
                            format2);
                    }
                    else
                        graphics.DrawString(
                             l.GetLabel(), l.GetFont(),
                         new SolidBrush(l.GetColor()),
                           point.X,
                          point.Y
                            ,
                            format
                            );
                }


                var legendSize = layout.GetContext().ContentRect.Size;
                // The measuring box is at least one line plus 1 px tall, so the label width is
                // measured on a single line.
                if (legendSize.Height < layout.GetMaxHeight())
                {
                    legendSize.Height = DrawingUtils.RoundToInt(layout.GetMaxHeight() + 1f);
                }


                SizeF tt = DrawingUtils.MeasureTextAntiAliasBounds(graphics, chart.IsEnabled(), t, l.GetFont(), RectangleHelper.ToSizeF(legendSize));

                // The next entry starts after the marker, the label and padding on both sides,
                // plus the computed gap.
                left += markerSize.Width + tt.Width + 2 * width;
                left += startX;

            }
            else
            {
                // Grid cells use the wrap bound width rounded up, with the height from the
                // chart-height bound, so long labels wrap inside their cell.
                float width1 = DrawingUtils.CeilingToInt((double)maxEntrySize.Width);
                float height1 = maxEntrySize.Height;

                RectangleF rect1 = new RectangleF(point.X, point.Y, width1, height1);

                if (l.HasRichText())
                {
                    PenStyle format1 = new PenStyle();
                    format1.SetAlignment(StringAlignment.Near);
                    format1.SetLineAlignment(StringAlignment.Near);
                    CharacterClass htl = new CharacterClass(rect1, format1, l.GetRichText(), l.GetFont(), l.IsRightToLeft(), true);
                    htl.TextOptions = l.GetCellFont() as TextOptions;
                    htl.WarningCallback = chart.GetSettings().WarningCallback;
                    htl.Draw(graphics, chart.IsEnabled());
                }
                else
                {
                    string entryText = l.GetLabel();
                    System.Drawing.Font entryTxtFont = l.GetFont();

                    TextOptions txtOptions = l.GetCellFont() as TextOptions;

                    if (txtOptions != null && CharacterClass.HasFarEastChars(entryText) && FontCatalog.GetInstance().HasGlyphs(txtOptions.FarEastName, entryTxtFont.Style, entryText))
                    {
                        PenStyle format1 = new PenStyle();
                        format1.SetAlignment(StringAlignment.Near);
                        format1.SetLineAlignment(StringAlignment.Near);
                        TextRenderer fv = new TextRenderer();
                        fv.AddTheme(entryText, entryTxtFont, l.GetColor(), l.GetLayout(), TextFormatKind.Legend, txtOptions.Spacing);
                        CharacterClass htl = new CharacterClass(rect1, format1, fv, entryTxtFont, l.IsRightToLeft(), true);
                        htl.TextOptions = txtOptions;
                        htl.WarningCallback = chart.GetSettings().WarningCallback;
                        htl.WordWrap = false;

                        htl.Draw(graphics, chart.IsEnabled());
                    }
                    else
                        graphics.DrawString(
                                           entryText,
                                           entryTxtFont,
                            new SolidBrush(l.GetColor()),
                                             rect1
                                           ,
                               format
                               );
                }

                left += maxWidth2;
                left += startX;

                // After each full row, left returns to the row start (padding plus half a gap) and
                // top moves down one entry height plus the row spacing.
                if ((i + 1) % numberOfDataEntriesPerLine == 0)
                {
                    left = layout.GetContext().ContentRect.X + padding + startX / 2;
                    top += entrySize.Height;
                    top += spaceOne;
                }

                // Drawing stops once the middle of the next row falls below the content area.
                if (top + entrySize.Height / 2 > layout.GetContext().ContentRect.Bottom)
                {
                    break;
                }
            }
        }

        graphics.RestoreState(state);
    }

    /// <summary>
    /// 绘制图例标记
    /// </summary>
    internal static void DrawEntrySymbol(RenderContext graphics, TextCellLayout layout, RectangleF rect, LegendEntry2 entry, bool usePointFormat)
    {
        // Line weights are capped by the base font size, so a thick series border does not outgrow
        // small legend text.
        int iMaxSize = GetMaxLineWidth(entry.GetBaseFont());
        FillFormat3 sLine = null;
        // Line entries draw their trendline border across the middle of the box and nothing else.
        if (entry.GetMode() == ItemRole.Line)
        {
            PointF p1 = new PointF(rect.X, rect.Y + rect.Height / 2);
            PointF p2 = new PointF(rect.Right, rect.Y + rect.Height / 2);
            sLine = (FillFormat3)entry.GetTrendline().GetBorder().Clone();
            if (sLine.GetWeight() > iMaxSize)
            {
                sLine.GetLineStyle().SetWeight(iMaxSize);
            }
            sLine.Draw(p1, p2);
            return;
        }
        else if (entry.GetMode() == ItemRole.Point)
        {
            ChartSeriesNode chartSeries = entry.GetSeries();
            // Point entries work on the object returned by Clone, so the weight cap leaves the
            // border returned by GetBorder unchanged.
            sLine = (FillFormat3)chartSeries.GetBorder().Clone();
            if (sLine.GetWeight() > iMaxSize)
            {
                sLine.GetLineStyle().SetWeight(iMaxSize);
            }
            if (chartSeries.IsBubble())
            {
                // The bubble diameter equals the font scale, centered vertically in the box.
                float x = layout.GetFontScale();
                RectangleF rect1 = new RectangleF(rect.X, rect.Y + (rect.Height - x) / 2, x, x);

                GraphicsPath gp = new GraphicsPath();
                gp.AddEllipse(rect1);
                chartSeries.GetDataLabels().Fill(gp);

                sLine.Draw(gp);
                return;
            }
            else if (!chartSeries.HasMarkers())
            {
                float width = rect.Width;
                // Series without markers get a box as wide as the symbol and one font-scale tall.
                // When usePointFormat is set, the fill comes from the first point instead of the
                // series.
                float height = layout.GetFontScale();
                RectangleF rect1 = new RectangleF(rect.X, rect.Y + rect.Height / 2 - height / 2, width, height);
                rect1 = DrawingUtils.RoundRectangleF(rect1);
                if (!usePointFormat)
                {
                    chartSeries.GetDataLabels().Fill(rect1);
                }
                else
                {
                    chartSeries.GetSeriesCollection().GetPoint(0).GetLineFormat().Fill(rect1);
                }

                sLine.Draw(rect1);
                return;
            }
            else
            {
                // This visibility test reads the clone's visibility, not the series border's.
                if (sLine.IsVisible())
                {
                    sLine.Draw(rect.X, rect.Y + rect.Height / 2, rect.X + rect.Width, rect.Y + rect.Height / 2);
                }
                if (chartSeries.GetErrorBars().GetMarkerStyle() != MarkerShape.None)
                {
                    float x = rect.X + rect.Width / 2;
                    float y = rect.Y + rect.Height / 2;

                    float maxSize;
                    // The marker size is capped at MarkerHeightRatio of the box height, and a size
                    // of 0 or an oversized marker both use that cap.
                    if (chartSeries.GetErrorBars().GetMarkerSize() == 0)
                    {
                        maxSize = (float)(rect.Height * LayoutRatios.MarkerHeightRatio);
                    }
                    else if (chartSeries.GetErrorBars().GetMarkerSize() <= rect.Height * LayoutRatios.MarkerHeightRatio)
                    {
                        maxSize = chartSeries.GetErrorBars().GetMarkerSize();
                    }
                    else
                    {
                        maxSize = (float)(rect.Height * LayoutRatios.MarkerHeightRatio);
                    }

                    chartSeries.GetErrorBars().DrawMarker(x, y, maxSize);
                }
            }

        }
    }

    /// <summary>
    /// Maps font size to a maximum line weight in steps: up to 4 pt gives 1, and 11–12 pt give 6.
    /// Above 15 pt the cap is the truncated size minus 8, so 20 pt gives 12.
    /// </summary>
    private static int GetMaxLineWidth(System.Drawing.Font fnt)
    {
        float fSize = fnt.Size;

        if (fSize <= 4)
        {
            return 1;
        }
        else if (fSize <= 6)
        {
            return 2;
        }
        else if (fSize <= 8)
        {
            return 3;
        }
        else if (fSize <= 9)
        {
            return 4;
        }
        else if (fSize <= 10)
        {
            return 5;
        }
        else if (fSize <= 12)
        {
            return 6;
        }
        else if (fSize <= 13)
        {
            return 7;
        }
        else if (fSize <= 15)
        {
            return 8;
        }
        else
        {
            return (int)fSize - 8;
        }
    }

    /// <summary>
    /// Checks whether the entries in lineSizes, grouped perLine to a row, fit maxWidth. Each slot
    /// takes a marker plus the widest entry width, except the last slot of a full row, which uses
    /// that entry's own width.
    /// </summary>
    private static bool FitsInWidth(TextCellLayout layout, int maxWidth, int perLine, float markerWidth)
    {
        float j1Total;
        int nIdx;

        int nLineJ;
        float dMaxColItemWidth = 0;
        for (nLineJ = 0; nLineJ < layout.lineSizes.Count; nLineJ++)
        {
            SizeF sizeTemp = (SizeF)layout.lineSizes[nLineJ];

            // Widths are truncated to whole pixels before the widest is chosen.
            if ((int)sizeTemp.Width > dMaxColItemWidth)
            {
                dMaxColItemWidth = (int)sizeTemp.Width;
            }
        }

        for (nLineJ = 0; nLineJ < layout.lineSizes.Count; nLineJ += perLine)
        {
            j1Total = 0;
            // Each entry in the row adds one marker width.
            for (nIdx = 0; nIdx < perLine; nIdx++)
            {
                if (nLineJ + nIdx >= layout.lineSizes.Count)
                    break;
                j1Total += markerWidth;
                // In a short last row, no slot reaches perLine − 1, so every entry counts as
                // widest. For example, widths 60, 40 and 50 with 2 per row and 8 px markers give
                // rows of 116 and 68.
                if (nIdx < perLine - 1)
                {
                    j1Total += dMaxColItemWidth;
                }
                else
                {
                    SizeF sizeTemp = (SizeF)layout.lineSizes[nLineJ + nIdx];
                    j1Total += sizeTemp.Width;
                }
            }
            // Any single row over the limit fails the whole check. With no measured entries, the
            // loop does not run and the result is true.
            if (j1Total > maxWidth)
            {
                return false;
            }
        }

        return true;
    }
}
