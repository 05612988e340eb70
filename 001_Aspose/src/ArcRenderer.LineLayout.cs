/*
 * Computes pixel positions for the points of line-type series and for stacked column bars inside a
 * plot rectangle, and draws drop lines, error bars, connecting lines, high-low lines, up/down
 * bars, markers and bars through the drawing helpers. LayoutColumns handles category axes and
 * hands date axes to LayoutStackedColumns; LayoutBars likewise hands date axes to LayoutDateBars.
 * Each layout method returns a list of object arrays saying where data labels belong.
 * DrawDataLabels later passes each four-slot entry to PositionDataLabel, which measures, places
 * and draws the label. Marker drawing waits until a layout pass has collected one position or null
 * per point, so markers are drawn after that pass's lines and bars.
 */
using System;
using System.Collections;
using System.Drawing;

internal partial struct ArcRenderer
{
    /// <summary>
    /// Clips only in the vertical direction: an endpoint above bounds.Y or below bounds.Bottom is
    /// slid along the segment's line onto that edge, and the X bounds are ignored. Returns true
    /// with nothing changed when the slope is under 0.0001 in size, and false when a segment with
    /// equal X values needs an endpoint moved.
    /// </summary>
    private static bool ClipSegmentToRect(Rectangle bounds, ref PointF start, ref PointF end)
    {
        // Y-intercept b of y = slope*x + b, from b = y1 - slope*x1 over a common denominator.
        // Example: start (0,-50), end (100,50) give b = -50 and slope 1; with bounds.Y = 0 the
        // start moves to (50,0).
        float intercept = (start.Y * end.X - start.X * end.Y) / (end.X - start.X);
        float slope = (end.Y - start.Y) / (end.X - start.X);
        if (Math.Abs(slope) < 0.0001f) { return true; }
        // Each endpoint is tested against the top edge first and then the bottom edge; solving x =
        // (y - b) / slope keeps the moved point on the original line.
        if (start.Y < bounds.Y) { if (end.X == start.X) { return false; }
            start.Y = (float)bounds.Y; start.X = (start.Y - intercept) / slope; }
        if (start.Y > bounds.Bottom) { if (end.X == start.X) { return false; }
            start.Y = (float)bounds.Bottom; start.X = (start.Y - intercept) / slope; }
        if (end.Y < bounds.Y) { if (end.X == start.X) { return false; }
            end.Y = (float)bounds.Y; end.X = (end.Y - intercept) / slope; }
        if (end.Y > bounds.Bottom) { if (end.X == start.X) { return false; }
            end.Y = (float)bounds.Bottom; end.X = (end.Y - intercept) / slope; }
        return true;
    }

    /// <summary>
    /// Removes, in place, each point lying less than 1 pixel away on both axes from the last kept
    /// point. It compares against the kept point, not the immediate neighbour, so a run of
    /// sub-pixel steps collapses to one point. Every entry must unbox as a PointF.
    /// </summary>
    private static void RemoveDuplicatePoints(ArrayList points)
    {
        PointF previous = PointF.Empty;
        if (points.Count > 0) { previous = (PointF)points[0]; }
        for (int index = 1; index < points.Count; index++)
        {
            PointF current = (PointF)points[index];
            // Stops as soon as two points remain, so a list that started with more than two never
            // shrinks below two. Example: (0,0),(0.5,0.5),(3,3) loses the middle point and then
            // halts with two.
            if (points.Count <= 2) { break; }
            if (Math.Abs(previous.X - current.X) < 1f && Math.Abs(previous.Y - current.Y) < 1f)
            { points.RemoveAt(index); index--; }
            else { previous = (PointF)points[index]; }
        }
    }

    /// <summary>
    /// Array form of RemoveDuplicatePoints with the same 1-pixel rule and two-point floor. Dropped
    /// slots are first overwritten with PointF.Empty in the caller's array and then filtered into a
    /// new, shorter array; when nothing is dropped the same array instance is returned.
    /// </summary>
    private static PointF[] RemoveDuplicatePointArray(PointF[] points)
    {
        PointF previous = PointF.Empty;
        if (points.Length != 0) { previous = points[0]; }
        int removed = 0;
        for (int i = 1; i < points.Length; i++)
        {
            PointF current = points[i];
            // points.Length - removed is the number still kept, so this mirrors the list version's
            // floor of two.
            if (points.Length - removed <= 2) { break; }
            if (Math.Abs(previous.X - current.X) < 1f && Math.Abs(previous.Y - current.Y) < 1f)
            { points[i] = PointF.Empty; removed++; }
            else { previous = points[i]; }
        }
        if (removed > 0)
        {
            // Compaction copies every non-empty entry, using Empty as the mark for dropped slots.
            PointF[] result = new PointF[points.Length - removed];
            int position = 0;
            for (int j = 0; j < points.Length; j++)
            {
                if (!points[j].IsEmpty) { result[position] = points[j]; position++; }
            }
            return result;
        }
        return points;
    }

    /// <summary>
    /// Draws a marker for each non-null position whose point's GetAxis object reports visible and
    /// whose position lies within bounds grown by one pixel on every side. The list is indexed in
    /// step with the series points, so a null entry stands for a point with no marker and keeps
    /// later indexes aligned.
    /// </summary>
    internal static void DrawPointMarkers(RenderContext context, ChartSeries series, IList points, Rectangle bounds)
    {
        // Rectangle is a value type, so inflating here leaves the caller's rectangle unchanged;
        // the extra pixel keeps markers sitting exactly on the plot edge.
        bounds.Inflate(1, 1);
        for (int index = 0; index < points.Count; index++)
        {
            object item = points[index];
            if (item != null)
            {
                ChartBuilder point = series.GetPoints().ItemAt(index);
                PointF location = (PointF)item;
                // Inclusive test: a point exactly on bounds.Right or bounds.Bottom still counts as
                // inside.
                bool inside = !(location.X < bounds.X) && !(location.Y < bounds.Y) && !(location.X > bounds.Right) && !(location.Y > bounds.Bottom);
                if (inside && point.GetAxis().IsVisible())
                { SeriesPainter2.DrawMarker(context, location.X, location.Y, point.GetAxis(), (float)point.GetAxis().GetSize(), false); }
            }
        }
    }

    /// <summary>
    /// Lays out every line or line-with-markers series on series's axis group against a category
    /// axis. It draws series's own connecting line, drop lines, error bars and markers, and uses
    /// the other series' positions to draw high-low lines and up/down bars per category. Returns
    /// four-slot label entries (series index, point index, pixel location, category axis) for
    /// DrawDataLabels. baseline is the pixel Y of baseValue.
    /// </summary>
    internal static ArrayList LayoutColumns(RenderContext context, ChartSeries series, Rectangle plotArea, float baseline, double baseValue, int pointCount)
    {
        ArrayList labels = new ArrayList();
        ChartContext2 chart = series.GetChart();
        ChartType2[] lineTypes = new ChartType2[2] { ChartType2.Line, ChartType2.LineWithDataMarkers };
        AxisGroup axisGroup = series.GetAxisGroup();
        SheetComponentSet categoryAxis;
        SheetComponentSet valueAxis;
        if (axisGroup == AxisGroup.Primary)
        {
            categoryAxis = chart.GetCategoryAxis();
            valueAxis = chart.GetValueAxis();
        }
        else
        {
            categoryAxis = chart.GetSecondaryCategoryAxis();
            valueAxis = chart.GetSecondaryValueAxis();
        }
        // A date category axis places points by date distance rather than by index, so the whole
        // job moves to LayoutStackedColumns.
        if (categoryAxis.GetAxisKind() == AxisKind.Date) { return LayoutStackedColumns(context, series, plotArea, baseline, (float)baseValue); }
        SeriesCollection2 seriesList = chart.GetSeriesCollection();
        // Used later for up/down bar width: bars get categoryWidth / (1 + gapRatio).
        float gapRatio = series.GetOpacity() / 100f;
        // For a logarithmic value axis the limits and baseValue are moved to log10 space before
        // the height ratio is formed.
        double maxValue = valueAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(valueAxis.GetMaxValue()) : valueAxis.GetMaxValue();
        double minValue = valueAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(valueAxis.GetMinValue()) : valueAxis.GetMinValue();
        baseValue = (valueAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(baseValue) : baseValue);
        bool hasDropLines = series.HasDropLines();
        LineStyle dropLineStyle = series.GetDropLineStyle();
        LineStyle highLowLineStyle = series.GetHighLowLineStyle();
        DiagramElement upBars = series.GetUpBars();
        DiagramElement downBars = series.GetDownBars();
        int intervals = 0;
        int categoryCount = pointCount;
        // A fixed axis maximum replaces the point count as the number of categories, which changes
        // the slot width for every point.
        if (categoryAxis.IsMaxFixed) { categoryCount = (int)categoryAxis.GetMaxValue(); }
        // Between-categories or a visible legend centres each point in its own slot, giving one
        // slot per category. Otherwise points sit on slot boundaries and n categories need n - 1
        // gaps, at least 1 so the division stays finite. Example: width 400 and 5 categories give
        // 80-pixel slots with the first point at 1 + 40 = 41, or 100-pixel gaps with the first
        // point at 1.
        if (categoryAxis.IsBetweenCategories() || chart.IsLegendVisible()) { intervals = categoryCount; }
        else
        {
            intervals = categoryCount - 1;
            if (intervals == 0) { intervals = 1; }
        }
        double categoryWidth = (double)plotArea.Width / (double)intervals;
        ArrayList seriesPoints = new ArrayList();
        ArrayList markerPoints = new ArrayList();
        IList lineSeries = seriesList.FindSeries(axisGroup, lineTypes);
        for (int seriesIndex = 0; seriesIndex < lineSeries.Count; seriesIndex++)
        {
            ChartSeries current = (ChartSeries)lineSeries[seriesIndex];
            // When chart.IsClipped2() is true, or series has neither up/down bars nor high-low
            // lines, the other series are not needed and are skipped entirely.
            if (chart.IsClipped2() && !current.Equals((object)series)) { continue; }
            if (!series.HasUpDownBars() && !series.HasHighLowLines() && !current.Equals((object)series)) { continue; }
            int currentIndex = current.GetIndex();
            ArrayList points = new ArrayList();
            IndexList pointIndexes = new IndexList();
            EntryCollection9 entries = current.GetPoints();
            // Each pass appends exactly one entry, a location or null, per point index, so the
            // lists in seriesPoints stay aligned by index for the second loop.
            for (int pointIndex = 0; pointIndex < pointCount; pointIndex++)
            {
                ChartBuilder point = entries.ItemAt(pointIndex);
                // Null, locked and tag-matched points become gaps: a null location here and a null
                // marker slot below.
                if (point != null && !point.GetLocked() && !point.IsTagMatch())
                {
                    // One pixel is added to every x offset before the plot origin or the reversed
                    // mirror is applied.
                    double x = (float)categoryWidth * pointIndex + 1f;
                    if (categoryAxis.IsBetweenCategories() || chart.IsLegendVisible())
                    {
                        x += (float)(categoryWidth / 2.0);
                    }
                    if (categoryAxis.IsReversed())
                    { x = plotArea.X + plotArea.Width - x; }
                    else { x = plotArea.X + x; }
                    double y = baseline;
                    double value = point.GetMargin();
                    // Pixel height of the value above baseValue. Example: axis 0 to 100, baseValue
                    // 0, plot height 200 and value 25 give 50, so y becomes baseline - 50 on a
                    // normal axis or baseline + 50 on a reversed one.
                    double height = (value - baseValue) / (maxValue - minValue) * plotArea.Height;
                    bool overflow = false;
                    // A value taller than the plot still joins the line but gets no marker and a
                    // shortened drop line.
                    if (height > plotArea.Height) { overflow = true; }
                    // Error bars are read from series, not current, and are recorded only while
                    // current is series; amounts become pixels with the same scale as the value.
                    DataLabel4 errorBars = series.GetErrorBars();
                    if (errorBars != null && errorBars.GetDisplayType() != Alignment.None)
                    {
                        PointF barPoint = new PointF((float)x, baseline);
                        double plusAmount = 0.0;
                        double minusAmount = 0.0;
                        float plusHeight = 0f;
                        float minusHeight = 0f;
                        switch (errorBars.GetValueMode())
                        {
                        case LabelValueMode.FixedValue:
                            plusAmount = errorBars.GetAmount();
                            minusAmount = plusAmount;
                            break;
                        case LabelValueMode.Percentage:
                            // Percentage mode scales with the point's own value, so a negative
                            // value yields negative amounts.
                            plusAmount = errorBars.GetAmount() * value / 100.0;
                            minusAmount = plusAmount;
                            break;
                        case LabelValueMode.Custom:
                            // Custom amounts are looked up by point index; a point past the end of
                            // either list gets 0 on that side.
                            plusAmount = ((errorBars.GetPlusValues().Count > pointIndex) ? errorBars.ToDouble(errorBars.GetPlusValues()[pointIndex]) : 0.0);
                            minusAmount = ((errorBars.GetMinusValues().Count > pointIndex) ? errorBars.ToDouble(errorBars.GetMinusValues()[pointIndex]) : 0.0);
                            break;
                        }
                        plusHeight = (float)plusAmount / (float)(maxValue - minValue) * plotArea.Height;
                        minusHeight = (float)minusAmount / (float)(maxValue - minValue) * plotArea.Height;
                        // barPoint ends at the value's end, the anchor for the plus and minus
                        // heights.
                        if (!valueAxis.IsReversed()) { barPoint.Y -= (float)height; }
                        else { barPoint.Y += (float)height; }
                        if (current.Equals((object)series))
                        { errorBars.AddErrorBar(barPoint, plusHeight, minusHeight); }
                    }
                    if (!valueAxis.IsReversed()) { y -= height; }
                    else { y += height; }
                    PointF location = new PointF((float)x, (float)y);
                    points.Add(location);
                    pointIndexes.Add(pointIndex);
                    // Other series only contribute positions; drop lines, markers and labels
                    // belong to series alone.
                    if (!current.Equals((object)series)) { continue; }
                    if (hasDropLines)
                    {
                        if (!overflow) { LineDrawer.DrawLine(context, (float)x, (float)y, (float)x, baseline, dropLineStyle); }
                        else
                        {
                            float lineTop;
                            // With overflow the drop line starts one plot height from the baseline
                            // (above it on a normal axis, below it when reversed) instead of at
                            // the off-plot y.
                            if (!valueAxis.IsReversed()) { lineTop = (float)(y + height - plotArea.Height); }
                            else { lineTop = (float)(y - height + plotArea.Height); }
                            LineDrawer.DrawLine(context, (float)x, lineTop, (float)x, baseline, dropLineStyle);
                        }
                    }
                    if (!overflow) { markerPoints.Add(location); }
                    else { markerPoints.Add(null); }
                    object[] entry = new object[4] { currentIndex, pointIndex, location, categoryAxis };
                    // The label entry is built for every placed point of series but kept only when
                    // IsValueInRange accepts it.
                    if (IsValueInRange(point, maxValue, minValue)) { labels.Add(entry); }
                }
                else
                {
                    points.Add(null);
                    pointIndexes.Add(pointIndex);
                    // Marker slots are only kept for series itself, so markerPoints is indexed by
                    // series's point indexes.
                    if (current.Equals((object)series)) { markerPoints.Add(null); }
                }
            }
            if (current.Equals((object)series))
            {
                // The pen is created per draw and disposed right after DrawSeriesLine returns.
                LinePen pen = LineDrawer.CreatePen(current.GetLineFormat());
                DrawSeriesLine(context, series, points, pointIndexes, pen, plotArea);
                pen.Dispose();
            }
            seriesPoints.Add(points);
        }
        // Second pass per category: scans the collected lists for the largest and smallest pixel Y
        // and for the Y values of the first and last list.
        for (int pointIndex = 0; pointIndex < pointCount; pointIndex++)
        {
            bool hasMaxY = false;
            bool hasMinY = false;
            float maxY = 0f;
            float minY = 0f;
            float x = 0f;
            bool hasFirst = false;
            bool hasLast = false;
            float first = 0f;
            float last = 0f;
            for (int listIndex = 0; listIndex < seriesPoints.Count; listIndex++)
            {
                ArrayList points = (ArrayList)seriesPoints[listIndex];
                if (points.Count > pointIndex && points[pointIndex] != null)
                {
                    PointF location = (PointF)points[pointIndex];
                    x = location.X;
                    // maxY and minY are pixel values, so maxY is the lower point on screen for a
                    // normal axis. The pair is only complete after two non-null points: the first
                    // goes into maxY and the second is ordered against it.
                    if (!hasMaxY) { maxY = location.Y; hasMaxY = true; }
                    else if (!hasMinY)
                    {
                        if (maxY < location.Y)
                        {
                            minY = maxY;
                            maxY = location.Y;
                            hasMinY = true;
                        }
                        else
                        { minY = location.Y; hasMinY = true; }
                    }
                    else
                    {
                        if (maxY < location.Y) { maxY = location.Y; }
                        if (minY > location.Y) { minY = location.Y; }
                    }
                    // first comes only from list 0 and last only from the final list; with a
                    // single list last is never set, so no up/down bar appears. x ends as the X of
                    // the last non-null point seen.
                    if (listIndex == 0) { first = location.Y; hasFirst = true; }
                    else if (listIndex == seriesPoints.Count - 1) { last = location.Y; hasLast = true; }
                }
            }
            // x is passed as both endpoints' X, so any horizontal clamp moves the whole vertical
            // line.
            if (series.HasHighLowLines() && hasMaxY && hasMinY && ClipLabelToBounds(valueAxis.GetLineWidth(), plotArea, ref x, ref maxY, ref x, ref minY))
            { LineDrawer.DrawLine(context, x, maxY, x, minY, highLowLineStyle); }
            if (series.HasUpDownBars() && hasFirst && hasLast)
            {
                // Example: categoryWidth 80 and gapRatio 1.5 give an int width of 32, centred on
                // x.
                int barWidth = (int)(categoryWidth / (double)(1f + gapRatio));
                RectangleF rect = default(RectangleF);
                // first <= last in pixels means the first series sits higher on screen than the
                // last; that case uses downBars and the other uses upBars, and the rectangle
                // always runs from the smaller Y to the larger.
                if (first <= last)
                {
                    rect.Width = barWidth;
                    rect.Height = last - first;
                    rect.X = x - rect.Width / 2f;
                    rect.Y = first;
                    DrawUpDownBar(context, downBars, rect);
                }
                else
                {
                    rect.Width = barWidth;
                    rect.Height = first - last;
                    rect.X = x - rect.Width / 2f;
                    rect.Y = last;
                    DrawUpDownBar(context, upBars, rect);
                }
            }
        }
        // Markers are drawn after all lines and bars of this pass.
        DrawPointMarkers(context, series, markerPoints, plotArea);
        return labels;
    }

    /// <summary>
    /// Accepts a point for labelling unless it is tag-matched or its GetMargin value lies outside
    /// [minValue, maxValue]; both bounds are inclusive and compared directly with the values the
    /// caller passed.
    /// </summary>
    private static bool IsValueInRange(ChartBuilder point, double maxValue, double minValue)
    {
        if (point.IsTagMatch()) { return false; }
        if (point.GetMargin() > maxValue) { return false; }
        if (point.GetMargin() < minValue) { return false; }
        return true;
    }

    /// <summary>
    /// Rejects a segment whose two endpoints both lie beyond the same side of bounds by more than a
    /// margin of 1.5 line widths. Otherwise it clamps each coordinate into bounds grown by that
    /// margin, so a partly visible line is shortened but keeps its ends just past the edge.
    /// Example: lineWidth 2 gives margin 3; with bounds.Y = 10, a y1 of 0 becomes 7.
    /// </summary>
    private static bool ClipLabelToBounds(int lineWidth, Rectangle bounds, ref float x1, ref float y1, ref float x2, ref float y2)
    {
        float margin = lineWidth * 1.5f;
        if ((x1 + margin <= bounds.X && x2 + margin <= bounds.X) || (x1 - margin >= bounds.Right && x2 - margin >= bounds.Right)) { return false; }
        if ((y1 + margin <= bounds.Y && y2 + margin <= bounds.Y) || (y1 - margin >= bounds.Bottom && y2 - margin >= bounds.Bottom)) { return false; }
        // Each coordinate is clamped independently, so a diagonal segment may change slope; the
        // callers here pass vertical lines.
        if (x1 + margin < bounds.X) { x1 = bounds.X - margin; }
        if (x1 - margin > bounds.Right) { x1 = bounds.Right + margin; }
        if (x2 + margin < bounds.X) { x2 = bounds.X - margin; }
        if (x2 - margin > bounds.Right) { x2 = bounds.Right + margin; }
        if (y1 + margin < bounds.Y) { y1 = bounds.Y - margin; }
        if (y1 - margin > bounds.Bottom) { y1 = bounds.Bottom + margin; }
        if (y2 + margin < bounds.Y) { y2 = bounds.Y - margin; }
        if (y2 - margin > bounds.Bottom) { y2 = bounds.Bottom + margin; }
        return true;
    }

    /// <summary>
    /// Places and draws each label entry in list order. The casts expect the four-slot entries from
    /// LayoutColumns and LayoutStackedColumns; LayoutBars' entries hold a RectangleF in slot 2 and
    /// do not fit this reader.
    /// </summary>
    internal static void DrawDataLabels(RenderContext context, ChartContext2 chart, ArrayList labels)
    {
        for (int i = 0; i < labels.Count; i++)
        {
            object[] entry = (object[])labels[i];
            int seriesIndex = (int)entry[0];
            int pointIndex = (int)entry[1];
            PointF location = (PointF)entry[2];
            SheetComponentSet axis = (SheetComponentSet)entry[3];
            // maxWidth, one fifth of the chart width, is passed on to measuring. Example: a
            // 500-pixel chart gives 100.
            int maxWidth = (int)(((ChartElement)chart).Width * 0.2f);
            // The label is refreshed before PositionDataLabel measures it, and PositionDataLabel
            // refreshes it again after the frame moves.
            CellRenderer.RefreshDataLabel(chart, seriesIndex, pointIndex);
            PositionDataLabel(context, axis, seriesIndex, pointIndex, location, maxWidth);
        }
    }

    /// <summary>
    /// Measures one point's label and offsets it from location by 4 pixels plus half the bubble
    /// scale or half the marker size. It then writes the rounded bounds to the label frame, applies
    /// the frame's layout and draws the cell into the resulting LayoutBounds.
    /// </summary>
    internal static void PositionDataLabel(RenderContext context, SheetComponentSet axis, int seriesIndex, int pointIndex, PointF location, int maxWidth)
    {
        SeriesCollection2 seriesList = axis.GetContainer().GetSeriesCollection();
        ChartSeries series = seriesList.GetSeries(seriesIndex);
        ChartBuilder point = series.GetPoints().ItemAt(pointIndex);
        ChartLabel label = point.GetLabelSet();
        SizeF size = CellRenderer.MeasureCellSize(context, axis, seriesList, seriesIndex, pointIndex, maxWidth);
        float x = 0f;
        float y = 0f;
        float offset = 4f;
        // Bubble types use point.Scale for the clearance; other types use the marker size only
        // when a marker shape is set, truncated after halving. Example: a marker of size 7 gives
        // offset 4 + 3 = 7.
        if (series.GetChartType() == ChartType2.Bubble || series.GetChartType() == ChartType2.Bubble3D)
        { offset += point.Scale / 2f; }
        else if (point.GetAxis().GetShape() != MarkerShape.None)
        {
            offset += (int)(point.GetAxis().GetSize() / 2f);
        }
        LabelPosition2 position = label.GetPosition();
        // BestFit is resolved to a concrete position from the series' chart type before the
        // switch.
        if (position == LabelPosition2.BestFit)
        { position = CellRenderer.GetCellCategory(seriesList[seriesIndex].GetChartType()); }
        switch (position)
        {
        // Positions without their own case put the label to the right of the point, vertically
        // centred, with padding only when the label asks for it.
        default:
            x = location.X + offset;
            y = location.Y - size.Height / 2f;
            if (label.IsPaddingApplied()) { x += CellRenderer.LabelPadding; }
            break;
        case LabelPosition2.Center:
            x = location.X - size.Width / 2f;
            y = location.Y - size.Height / 2f;
            break;
        // Above and Below always add LabelPadding. Example: location (100,50), size 40x10 and
        // offset 7 put an Above label at (80, 33 - LabelPadding).
        case LabelPosition2.Above:
            x = location.X - size.Width / 2f;
            y = location.Y - size.Height - offset;
            y -= CellRenderer.LabelPadding;
            break;
        case LabelPosition2.Below:
            x = location.X - size.Width / 2f;
            y = location.Y + offset;
            y += CellRenderer.LabelPadding;
            break;
        case LabelPosition2.Left:
            x = location.X - size.Width - offset;
            y = location.Y - size.Height / 2f;
            if (label.IsPaddingApplied()) { x -= CellRenderer.LabelPadding; }
            break;
        }
        // Position is rounded and size rounded up so the integer frame never cuts the measured
        // size. ApplyLayout runs after Bounds is set because the drawing uses LayoutBounds, not
        // Bounds.
        label.GetFrame().Bounds = new Rectangle(DrawingUtils.RoundToInt((double)x), DrawingUtils.RoundToInt((double)y), DrawingUtils.CeilingToInt((double)size.Width), DrawingUtils.CeilingToInt((double)size.Height));
        label.GetFrame().ApplyLayout();
        CellRenderer.RefreshDataLabel(series.GetChart(), seriesIndex, pointIndex);
        CellRenderer.DrawCell(context, axis, seriesList, seriesIndex, pointIndex, label.GetFrame().LayoutBounds);
    }

    /// <summary>
    /// Date-axis version of LayoutColumns for line series: each point's X comes from the base-unit
    /// distance between its category date and the axis minimum, not from its index. Category values
    /// are sorted first, must parse as int, and are snapped to the start of the axis base unit.
    /// Returns the same four-slot label entries.
    /// </summary>
    private static ArrayList LayoutStackedColumns(RenderContext context, ChartSeries series, Rectangle plotArea, float baseline, double baseValue)
    {
        ArrayList labels = new ArrayList();
        ChartContext2 chart = series.GetChart();
        ChartType2[] lineTypes = new ChartType2[2] { ChartType2.Line, ChartType2.LineWithDataMarkers };
        AxisGroup axisGroup = series.GetAxisGroup();
        SeriesCollection2 seriesList = chart.GetSeriesCollection();
        int seriesCount = seriesList.Count;
        float gapRatio = series.GetOpacity() / 100f;
        SheetComponentSet categoryAxis;
        SheetComponentSet valueAxis;
        ArrayList categories;
        if (axisGroup == AxisGroup.Primary)
        {
            categoryAxis = chart.GetCategoryAxis();
            valueAxis = chart.GetValueAxis();
            // Primary and secondary groups each sort their own category value list.
            categories = ChartAxisLayout.GetSortedCategories((IList)chart.GetSeriesCollection().GetCategoryValues(), series.GetChart().IsEnabledFlag());
        }
        else
        {
            categoryAxis = chart.GetSecondaryCategoryAxis();
            valueAxis = chart.GetSecondaryValueAxis();
            categories = ChartAxisLayout.GetSortedCategories((IList)chart.GetSeriesCollection().GetSecondaryCategoryValues(), series.GetChart().IsEnabledFlag());
        }
        double maxValue = valueAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(valueAxis.GetMaxValue()) : valueAxis.GetMaxValue();
        double minValue = valueAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(valueAxis.GetMinValue()) : valueAxis.GetMinValue();
        baseValue = (valueAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(baseValue) : baseValue);
        bool hasDropLines = series.HasDropLines();
        LineStyle dropLineStyle = series.GetDropLineStyle();
        LineStyle highLowLineStyle = series.GetHighLowLineStyle();
        DiagramElement upBars = series.GetUpBars();
        DiagramElement downBars = series.GetDownBars();
        int categoryCount = categories.Count;
        AxisScale baseUnit = categoryAxis.GetBaseUnit();
        int minDate = (int)categoryAxis.GetMinValue();
        int maxDate = (int)categoryAxis.GetMaxValue();
        int intervals = 0;
        // Intervals count base units between the axis limits, plus one slot when points are
        // centred. Example: limits 100 and 130 in day units give 31 slots between categories or 30
        // gaps otherwise; at width 620 the first gives 20-pixel slots.
        if (categoryAxis.IsBetweenCategories() || chart.IsLegendVisible()) { intervals = AxisRenderer.DateDifference(baseUnit, maxDate, minDate, series.GetChart().IsEnabledFlag()) + 1; }
        else
        {
            intervals = AxisRenderer.DateDifference(baseUnit, maxDate, minDate, series.GetChart().IsEnabledFlag());
            if (intervals == 0) { intervals = 1; }
        }
        double categoryWidth = (double)plotArea.Width / (double)intervals;
        // barSpan is overwritten for every non-null point, so all up/down bars use the span of the
        // last point processed: the pixel width of one major unit starting at that point's date.
        float barSpan = 0f;
        ArrayList seriesPoints = new ArrayList();
        ArrayList markerPoints = new ArrayList();
        IList lineSeries = seriesList.FindSeries(axisGroup, lineTypes);
        for (int seriesIndex = 0; seriesIndex < lineSeries.Count; seriesIndex++)
        {
            ChartSeries current = (ChartSeries)lineSeries[seriesIndex];
            if (chart.IsClipped2() && !current.Equals((object)series)) { continue; }
            if (!series.HasUpDownBars() && !series.HasHighLowLines() && !current.Equals((object)series)) { continue; }
            int currentIndex = current.GetIndex();
            ArrayList points = new ArrayList();
            IndexList pointIndexes = new IndexList();
            // Locked or tag-matched points are still placed and inserted; their indexes are
            // collected here and handed to ClearRemovedEntries before the line is drawn.
            IndexList hiddenIndexes = new IndexList();
            for (int pointIndex = 0; pointIndex < categoryCount; pointIndex++)
            {
                ChartBuilder point = current.GetPoints().ItemAt(pointIndex);
                if (point != null)
                {
                    bool visible = !point.GetLocked() && !point.IsTagMatch();
                    // int.Parse throws for a category whose text is not an integer.
                    int category = int.Parse(categories[pointIndex].ToString());
                    category = AxisRenderer.StartOfDateUnit(baseUnit, category, series.GetChart().IsEnabledFlag());
                    // Example: minDate 100, snapped category 105 in day units and categoryWidth 20
                    // give position 100, plus 10 when centred.
                    int offset = AxisRenderer.DateDifference(baseUnit, category, minDate, series.GetChart().IsEnabledFlag());
                    float position = (float)(categoryWidth * offset);
                    barSpan = (float)(categoryWidth * AxisRenderer.DateDifference(baseUnit, AxisRenderer.AddDateUnits(categoryAxis.GetBaseUnit(), categoryAxis.GetMajorUnitScale(), (int)categoryAxis.GetMajorUnit(), category, series.GetChart().IsEnabledFlag()), category, series.GetChart().IsEnabledFlag()));
                    if (categoryAxis.IsBetweenCategories() || chart.IsLegendVisible()) { position += (float)(categoryWidth / 2.0); }
                    float x = 0f;
                    if (categoryAxis.IsReversed())
                    { x = plotArea.X + plotArea.Width - position; }
                    else { x = plotArea.X + position; }
                    float y = baseline;
                    float value = (float)point.GetMargin();
                    // Same height rule as LayoutColumns, in float. There is no overflow flag here:
                    // drop lines run from the point even when it lies past the plot, and only
                    // DrawPointMarkers' bounds check keeps off-plot markers away.
                    float height = (float)((value - baseValue) / (maxValue - minValue) * plotArea.Height);
                    DataLabel4 errorBars = series.GetErrorBars();
                    if (errorBars != null && errorBars.GetDisplayType() != Alignment.None && visible)
                    {
                        PointF barPoint = new PointF(x, baseline);
                        double plusAmount = 0.0;
                        double minusAmount = 0.0;
                        float plusHeight = 0f;
                        float minusHeight = 0f;
                        switch (errorBars.GetValueMode())
                        {
                        case LabelValueMode.FixedValue:
                            plusAmount = errorBars.GetAmount();
                            minusAmount = plusAmount;
                            break;
                        case LabelValueMode.Percentage:
                            plusAmount = errorBars.GetAmount() * (double)value / 100.0;
                            minusAmount = plusAmount;
                            break;
                        case LabelValueMode.Custom:
                            plusAmount = ((errorBars.GetPlusValues().Count > pointIndex) ? errorBars.ToDouble(errorBars.GetPlusValues()[pointIndex]) : 0.0);
                            minusAmount = ((errorBars.GetMinusValues().Count > pointIndex) ? errorBars.ToDouble(errorBars.GetMinusValues()[pointIndex]) : 0.0);
                            break;
                        }
                        plusHeight = (float)plusAmount / (float)(maxValue - minValue) * plotArea.Height;
                        minusHeight = (float)minusAmount / (float)(maxValue - minValue) * plotArea.Height;
                        if (!valueAxis.IsReversed()) { barPoint.Y -= height; }
                        else { barPoint.Y += height; }
                        if (current.Equals((object)series))
                        { errorBars.AddErrorBar(barPoint, plusHeight, minusHeight); }
                    }
                    if (!valueAxis.IsReversed()) { y -= height; }
                    else { y += height; }
                    PointF location = new PointF(x, y);
                    if (!visible) { hiddenIndexes.Add(pointIndex); }
                    // Inserted through InsertPointOrdered with the reversed flag rather than
                    // appended; the location and its index are kept in step in points and
                    // pointIndexes.
                    GeometryHelpers.InsertPointOrdered(location, points, pointIndexes, pointIndex, categoryAxis.IsReversed());
                    if (current.Equals((object)series) && visible)
                    {
                        if (hasDropLines) { LineDrawer.DrawLine(context, x, y, x, baseline, dropLineStyle); }
                        markerPoints.Add(location);
                        object[] entry = new object[4] { currentIndex, pointIndex, location, categoryAxis };
                        if (IsValueInRange(point, maxValue, minValue)) { labels.Add(entry); }
                    }
                    else if (current.Equals((object)series)) { markerPoints.Add(null); }
                }
                else
                {
                    // Missing points go to the front of the lists on a reversed axis and to the
                    // end otherwise, with the index kept alongside.
                    if (categoryAxis.IsReversed())
                    {
                        points.Insert(0, null);
                        pointIndexes.Insert(0, pointIndex);
                    }
                    else
                    {
                        points.Add(null);
                        pointIndexes.Add(pointIndex);
                    }
                    if (current.Equals((object)series)) { markerPoints.Add(null); }
                }
            }
            // Runs after every point of this series is placed and before its line is drawn and its
            // list is stored for the second pass.
            GeometryHelpers.ClearRemovedEntries(points, pointIndexes, hiddenIndexes);
            if (current.Equals((object)series))
            {
                LinePen pen = LineDrawer.CreatePen(current.GetLineFormat());
                DrawSeriesLine(context, series, points, pointIndexes, pen, plotArea);
                pen.Dispose();
            }
            seriesPoints.Add(points);
        }
        for (int pointIndex = 0; pointIndex < categoryCount; pointIndex++)
        {
            bool hasMaxY = false;
            bool hasMinY = false;
            float maxY = 0f;
            float minY = 0f;
            float x = 0f;
            bool hasFirst = false;
            bool hasLast = false;
            float first = 0f;
            float last = 0f;
            for (int listIndex = 0; listIndex < seriesPoints.Count; listIndex++)
            {
                ArrayList points = (ArrayList)seriesPoints[listIndex];
                ChartBuilder point = ((ChartSeries)lineSeries[listIndex]).GetPoints().ItemAt(pointIndex);
                // Points that report GetPrintable or a tag match are left out of high-low lines
                // and up/down bars for this category.
                if (point != null && (point.GetPrintable() || point.IsTagMatch())) { continue; }
                if (points.Count > pointIndex && points[pointIndex] != null)
                {
                    PointF location = (PointF)points[pointIndex];
                    x = location.X;
                    if (!hasMaxY) { maxY = location.Y; hasMaxY = true; }
                    else if (!hasMinY)
                    {
                        if (maxY < location.Y)
                        {
                            minY = maxY;
                            maxY = location.Y;
                            hasMinY = true;
                        }
                        else
                        { minY = location.Y; hasMinY = true; }
                    }
                    else
                    {
                        if (maxY < location.Y) { maxY = location.Y; }
                        if (minY > location.Y) { minY = location.Y; }
                    }
                    if (listIndex == 0) { first = location.Y; hasFirst = true; }
                    else if (listIndex == seriesPoints.Count - 1) { last = location.Y; hasLast = true; }
                }
            }
            if (series.HasHighLowLines() && hasMaxY && hasMinY && ClipLabelToBounds(valueAxis.GetLineWidth(), plotArea, ref x, ref maxY, ref x, ref minY))
            { LineDrawer.DrawLine(context, x, maxY, x, minY, highLowLineStyle); }
            if (series.HasUpDownBars() && hasFirst && hasLast)
            {
                // Unlike LayoutColumns, width comes from barSpan, one major unit wide, rather than
                // from the slot width.
                int barWidth = (int)(barSpan / (1f + gapRatio));
                RectangleF rect = default(RectangleF);
                if (first <= last)
                {
                    rect.Width = barWidth;
                    rect.Height = last - first;
                    rect.X = x - rect.Width / 2f;
                    rect.Y = first;
                    DrawUpDownBar(context, downBars, rect);
                }
                else
                {
                    rect.Width = barWidth;
                    rect.Height = first - last;
                    rect.X = x - rect.Width / 2f;
                    rect.Y = last;
                    DrawUpDownBar(context, upBars, rect);
                }
            }
        }
        DrawPointMarkers(context, series, markerPoints, plotArea);
        return labels;
    }

    /// <summary>
    /// Lays out one stacked-column series. Each point's bar sits on top of the same-sign values of
    /// the stacked series before it on the axis group, is clipped to the plot and drawn with the
    /// group's fill. Each kept point yields a five-slot label entry: series index, point index,
    /// clipped RectangleF, category axis and a label-above flag. Date category axes go to
    /// LayoutDateBars, and a series not found among stacked columns gives an empty list.
    /// </summary>
    internal static ArrayList LayoutBars(RenderContext context, ChartSeries series, Rectangle plotArea, int pointCount)
    {
        ChartContext2 chart = series.GetChart();
        SheetComponentSet categoryAxis;
        SheetComponentSet valueAxis;
        int groupSeriesCount;
        ChartType2 barType = ChartType2.ColumnStacked;
        SeriesCollection2 seriesList = chart.GetSeriesCollection();
        AxisGroup axisGroup = series.GetAxisGroup();
        if (axisGroup == AxisGroup.Primary)
        {
            categoryAxis = chart.GetCategoryAxis();
            valueAxis = chart.GetValueAxis();
            groupSeriesCount = seriesList.CountSeries(AxisGroup.Primary, barType);
        }
        else
        {
            categoryAxis = chart.GetSecondaryCategoryAxis();
            valueAxis = chart.GetSecondaryValueAxis();
            groupSeriesCount = seriesList.CountSeries(AxisGroup.Secondary, barType);
        }
        if (categoryAxis.GetAxisKind() == AxisKind.Date) { return LayoutDateBars(context, series, plotArea); }
        double maxValue = valueAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(valueAxis.GetMaxValue()) : valueAxis.GetMaxValue();
        double minValue = valueAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(valueAxis.GetMinValue()) : valueAxis.GetMinValue();
        float baseline = 0f;
        // baseline is the pixel Y of value zero. Example: axis -50 to 100 and plot height 300 put
        // it 100/150*300 = 200 pixels below plotArea.Y, or 200 above the bottom when reversed.
        if (!valueAxis.IsReversed()) { baseline = plotArea.Y + (float)maxValue / (float)(maxValue - minValue) * plotArea.Height; }
        else { baseline = plotArea.Bottom - (float)maxValue / (float)(maxValue - minValue) * plotArea.Height; }
        // overlap and gapRatio are fractions of one bar width: overlap comes from GetBarGap and
        // the gap from GetOpacity.
        float overlap = series.GetBarGap() / 100f;
        float gapRatio = series.GetOpacity() / 100f;
        ArrayList labels = new ArrayList();
        int intervals = 0;
        int categoryCount = pointCount;
        if (categoryAxis.IsMaxFixed) { categoryCount = (int)categoryAxis.GetMaxValue(); }
        if (categoryAxis.IsBetweenCategories() || chart.IsLegendVisible()) { intervals = categoryCount; }
        else
        {
            intervals = categoryCount - 1;
            if (intervals == 0) { intervals = 1; }
        }
        double categoryWidth = (double)plotArea.Width / (double)intervals;
        float offset = 0f;
        IList stackedSeries = seriesList.GetSeriesOfType(axisGroup, barType);
        int seriesPosition = seriesList.IndexOfSeries((DataPoint)series, axisGroup, new ChartType2[] { barType });
        if (seriesPosition == -1) { return new ArrayList(); }
        int seriesIndex = series.GetIndex();
        EntryCollection9 points = series.GetPoints();
        ArrayList seriesLines = new ArrayList();
        for (int pointIndex = 0; pointIndex < points.Count; pointIndex++)
        {
            ChartBuilder point = points.ItemAt(pointIndex);
            // n bars overlapping by overlap share a slot with one gap: n - overlap*(n - 1) +
            // gapRatio bar widths fill categoryWidth. Example: width 100, n = 3, overlap 1 and gap
            // 1.5 give 40-pixel bars and a 60-pixel gap, 30 on each side. Offset is 0, so every
            // stacked series shares the same left edge.
            float barWidth = (float)categoryWidth / (groupSeriesCount - overlap * (groupSeriesCount - 1) + gapRatio);
            float overlapWidth = barWidth * overlap;
            float gapWidth = barWidth * gapRatio;
            offset = seriesPosition * (barWidth - overlapWidth);
            float left = (float)categoryWidth * pointIndex + gapWidth / 2f + offset;
            // Without between-categories spacing the slot is centred on the tick, so the bar
            // shifts back half a slot.
            if (!categoryAxis.IsBetweenCategories() && !chart.IsLegendVisible()) { left -= (float)(categoryWidth / 2.0); }
            // On a reversed axis left is mirrored and then moved by barWidth, so the bar's right
            // edge lands where its left edge would have been.
            if (categoryAxis.IsReversed()) { left = plotArea.X + plotArea.Width - left - barWidth; }
            else { left = plotArea.X + left; }
            ArrayList lineSegment = new ArrayList();
            double value = point.GetMargin();
            double stackedValue = value;
            // Positive values stack on earlier positive values and negative values on earlier
            // values at or below zero, so the two signs build away from the baseline separately;
            // missing earlier points are skipped.
            if (value >= 0.0)
            {
                for (int k = 0; k < seriesPosition; k++)
                {
                    ChartBuilder below = ((ChartSeries)stackedSeries[k]).GetPoints().ItemAt(pointIndex);
                    if (below == null) { continue; }
                    double belowValue = below.GetMargin();
                    if (belowValue > 0.0) { stackedValue += belowValue; }
                }
            }
            else
            {
                for (int l = 0; l < seriesPosition; l++)
                {
                    ChartBuilder below = ((ChartSeries)stackedSeries[l]).GetPoints().ItemAt(pointIndex);
                    if (below == null) { continue; }
                    double belowValue = below.GetMargin();
                    if (belowValue <= 0.0) { stackedValue += belowValue; }
                }
            }
            // barHeight is this segment alone and stackedHeight is the whole stack up to and
            // including it. Example: an earlier 30 and this 20 at 2 pixels per unit give 40 and
            // 100.
            float barHeight = (float)(Math.Abs(value) / (maxValue - minValue) * plotArea.Height);
            float stackedHeight = (float)(Math.Abs(stackedValue) / (maxValue - minValue) * plotArea.Height);
            bool isZero = false;
            // A zero-height bar is not painted but still gets its label and series-line segment.
            if (barHeight == 0f) { isZero = true; }
            DataLabel4 errorBars = series.GetErrorBars();
            if (errorBars != null && errorBars.GetDisplayType() != Alignment.None)
            {
                PointF barPoint = new PointF(left + barWidth / 2f, baseline);
                double plusAmount = 0.0;
                double minusAmount = 0.0;
                float plusHeight = 0f;
                float minusHeight = 0f;
                switch (errorBars.GetValueMode())
                {
                case LabelValueMode.FixedValue:
                    plusAmount = errorBars.GetAmount();
                    minusAmount = plusAmount;
                    break;
                case LabelValueMode.Percentage:
                    plusAmount = errorBars.GetAmount() * value / 100.0;
                    minusAmount = plusAmount;
                    break;
                case LabelValueMode.Custom:
                    plusAmount = ((errorBars.GetPlusValues().Count > pointIndex) ? errorBars.ToDouble(errorBars.GetPlusValues()[pointIndex]) : 0.0);
                    minusAmount = ((errorBars.GetMinusValues().Count > pointIndex) ? errorBars.ToDouble(errorBars.GetMinusValues()[pointIndex]) : 0.0);
                    break;
                }
                plusHeight = (float)plusAmount / (float)(maxValue - minValue) * plotArea.Height;
                minusHeight = (float)minusAmount / (float)(maxValue - minValue) * plotArea.Height;
                // The error bar anchors at the outer end of the stack, not of this segment, and is
                // recorded for every point.
                if (!valueAxis.IsReversed())
                {
                    if (value < 0.0) { barPoint.Y += stackedHeight; }
                    else { barPoint.Y -= stackedHeight; }
                }
                else if (value < 0.0) { barPoint.Y -= stackedHeight; }
                else
                {
                    barPoint.Y += stackedHeight;
                }
                errorBars.AddErrorBar(barPoint, plusHeight, minusHeight);
            }
            float top;
            // For a positive value on a normal axis the top is the stack's outer end, baseline -
            // 100 in the example, so the segment covers baseline - 100 to baseline - 60. Negative
            // values grow downward, so their top is the inner end.
            if (!valueAxis.IsReversed())
            {
                if (value < 0.0) { top = baseline + stackedHeight - barHeight; }
                else { top = baseline - stackedHeight; }
            }
            else if (value < 0.0) { top = baseline - stackedHeight; }
            else
            {
                top = baseline + stackedHeight - barHeight;
            }
            // With a border the drawn height equals barHeight; without one the rectangle is one
            // pixel taller.
            if (point.GetLayout().HasBorder()) { barHeight -= 1f; }
            RectangleF bar = new RectangleF(left, top, barWidth, barHeight + 1f);
            // The unclipped copy decides label placement, so a bar cut by the plot edge still
            // labels by its true centre.
            RectangleF original = new RectangleF(bar.X, bar.Y, bar.Width, bar.Height);
            if (bar.Y < plotArea.Y)
            {
                bar.Height -= plotArea.Y - bar.Y;
                bar.Y = (float)plotArea.Y;
            }
            // A single pixel of overhang at the bottom is tolerated; more is cut to
            // plotArea.Bottom.
            if (bar.Bottom > plotArea.Bottom + 1) { bar.Height -= bar.Bottom - plotArea.Bottom; }
            // Bars wholly outside the plot horizontally are neither drawn nor labelled, but
            // DrawSeriesLines still receives an empty segment for them.
            if (bar.Right >= plotArea.X && bar.Left <= plotArea.Right)
            {
                if (bar.X < plotArea.X)
                {
                    bar.Width -= plotArea.X - bar.X;
                    bar.X = (float)plotArea.X;
                }
                else if (bar.Right > plotArea.Right) { bar.Width -= bar.Right - plotArea.Right; }
                // Drawn only when about a third of the bar or more is left after clipping.
                // Example: barWidth 40 needs clipped width + 1 >= 13.
                if (bar.Width + 1f >= (barWidth - 1f) / 3f && bar.Height >= 0f)
                {
                    if (!isZero) { DrawBar(context, point, bar, chart.GetChartGroup(series.GetGroupType()).GetSeriesFill(seriesIndex), baseline, valueAxis); }
                    bool labelAbove;
                    // A bar whose centre is above the baseline labels above; a zero value labels
                    // above unless the value axis is reversed; other values label below.
                    if (original.Y + original.Height / 2f < baseline) { labelAbove = true; }
                    else if (value != 0.0) { labelAbove = false; }
                    else if (valueAxis.IsReversed()) { labelAbove = false; }
                    else { labelAbove = true; }
                    object[] entry = new object[5] { seriesIndex, pointIndex, bar, categoryAxis, labelAbove };
                    // Locked points are drawn but get no label entry.
                    if (!point.GetLocked()) { labels.Add(entry); }
                    if (series.HasSeriesLines())
                    {
                        lineSegment.Add(bar);
                        lineSegment.Add(labelAbove);
                    }
                }
            }
            // Called for every point, so seriesLines, passed by reference, builds up across
            // points; lineSegment holds the clipped bar and its flag only when series lines are
            // on.
            DrawSeriesLines(context, series, ref seriesLines, lineSegment);
        }
        return labels;
    }
}
