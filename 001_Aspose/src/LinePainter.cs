/*
 * Renders area charts onto a RenderContext: flat, stacked and percent-stacked areas in 2D, and
 * plain and stacked areas in 3D. Each entry method routes a date category axis to a date variant,
 * which places categories by their distance in base units from the axis minimum instead of by
 * index. The 2D builders turn each category into a screen vertex, set error-bar positions and pass
 * parallel vertex and category lists to FillArea or FillStackedAreas. Those two record geometry on
 * the point objects, add label requests to the returned list, and fill and outline polygons inside
 * a saved and clipped graphics state. The 3D builders collect front and back corner pairs per
 * category and hand them to Draw3DSeriesSurface or Draw3DStackedSurfaces. Those paint slabs and
 * faces in an order chosen from the rotation angle, and ArcRenderer.PositionLabelBounds then
 * places the collected labels.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Stateless holder: every member is static and it keeps no fields, so all inputs come in as
/// parameters and results go out through return values or the objects passed in.
/// </summary>
internal struct LinePainter
{
    /// <summary>
    /// Entry point for a plain 2D area series. The result is a list of label requests, each an
    /// object array of series index, category, anchor point and category axis, for the caller to
    /// place; the area itself is painted during the call. baseline is the screen Y of the area's
    /// foot and baseValue is the data value that maps onto it.
    /// </summary>
    internal static ArrayList DrawArea(RenderContext context, ChartContext2 chart, ChartSeries series, Rectangle plot, float baseline, double baseValue, int categoryCount)
    {
        ArrayList labels = new ArrayList();
        // Fewer than two categories cannot form an area, so an empty list comes back before any
        // axis lookup or drawing.
        if (categoryCount < 2)
        {
            return labels;
        }
        SheetComponentSet categoryAxis;
        SheetComponentSet valueAxis;
        // The series' axis group selects the axis pair; a secondary-group series takes both its
        // horizontal placement and its value scale from the secondary axes.
        if (series.GetAxisGroup() == AxisGroup.Primary)
        {
            categoryAxis = chart.GetPrimaryCategoryAxis();
            valueAxis = chart.GetPrimaryValueAxis();
        }
        else
        {
            categoryAxis = chart.GetSecondaryCategoryAxis();
            valueAxis = chart.GetSecondaryValueAxis();
        }
        // A date category axis hands the whole job to DrawDateArea, which spaces categories by
        // date and scales heights on the linear axis range.
        if (categoryAxis.GetAxisKind() == AxisKind.Date)
        {
            return DrawDateArea(context, chart, series, plot, baseline, (float)baseValue);
        }
        // On a logarithmic value axis the range ends and the base value are moved into log10 space
        // through Log10Safe, and every pixel height below divides by that log range.
        double maximum = valueAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(valueAxis.GetMaximum()) : valueAxis.GetMaximum();
        double minimum = valueAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(valueAxis.GetMinimum()) : valueAxis.GetMinimum();
        baseValue = valueAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(baseValue) : baseValue;
        bool hasDropLines = series.HasDropLines();
        LineStyle dropLineStyle = series.GetDropLineStyle();
        // slotCount is the number of equal slices the plot width is divided into; the
        // between-categories rule below decides it.
        int slotCount = 0;
        int lastCategory = categoryCount;
        // A fixed category-axis maximum, truncated to int, replaces the caller's count as the
        // number of categories laid out, so both the slot count and the loop bound follow the
        // axis.
        if (categoryAxis.IsMaximumFixed)
        {
            lastCategory = (int)categoryAxis.GetMaximum();
        }
        // Between categories, each category sits in the middle of its own slot, so n categories
        // need n slots; otherwise they sit on slot edges and need n − 1. Example: 5 categories on
        // a 400 px plot give 80 px slots between categories and 100 px slots on edges.
        if (categoryAxis.IsBetweenCategories() || chart.IsBetweenCategoriesForced())
        {
            slotCount = lastCategory;
        }
        else
        {
            slotCount = lastCategory - 1;
            // Only a single laid-out category reaches zero here, for instance with a fixed axis
            // maximum of 1; it is raised to 1 so the slot width below does not divide by zero.
            if (slotCount == 0)
            {
                slotCount = 1;
            }
        }
        // Pixels per slot, kept as double; the per-category multiply below is done after a cast to
        // float.
        double slotWidth = (double)plot.Width / (double)slotCount;
        // points and indexes are parallel: entry k of points is a screen vertex and entry k of
        // indexes is the category it came from. missing collects categories that have no point
        // object at all.
        ArrayList points = new ArrayList();
        ArrayList indexes = new ArrayList();
        ArrayList missing = new ArrayList();
        EntryCollection9 entries = series.GetPoints();
        // positiveFlag starts at −1 and turns 1 once a positive value is seen; negativeFlag starts
        // at 1 and turns −1 once a negative value is seen. Their signs are decoded into signMode
        // after the loop.
        int positiveFlag = -1;
        int negativeFlag = 1;
        for (int category = 0; category < lastCategory; category++)
        {
            ChartBuilder point = entries.ItemAt(category);
            // x starts as the offset from the plot's left edge: category times slot width, plus
            // half a slot between categories. Example: slot 100 and category 2 on edges give 200;
            // slot 80 between categories gives 160 + 40 = 200.
            double x = (float)slotWidth * category;
            if (categoryAxis.IsBetweenCategories() || chart.IsBetweenCategoriesForced())
            {
                x += (float)(slotWidth / 2d);
            }
            // A reversed category axis measures the offset back from the right edge, so category 0
            // lands at plot.Right and later categories move left.
            if (categoryAxis.IsReversed())
            {
                x = plot.X + plot.Width - x;
            }
            else
            {
                x = plot.X + x;
            }
            // Three cases: an unlocked point gets a vertex at its value, a locked point gets a
            // vertex on the baseline, and a null point only enters missing and adds no vertex.
            if (point != null && !point.GetLocked())
            {
                // Because of the else-if, one value can set at most one flag, and a value of
                // exactly zero sets neither.
                if (point.GetMargin() > 0d && positiveFlag != 1)
                {
                    positiveFlag = 1;
                }
                else if (point.GetMargin() < 0d && negativeFlag != -1)
                {
                    negativeFlag = -1;
                }
                double y = baseline;
                double value = point.GetMargin();
                // Height is the value's distance from the base value as a share of the axis range,
                // scaled to the plot height. Example: value 30, base 0, range 0 to 100 and plot
                // height 200 give 60 px.
                double height = (value - baseValue) / (maximum - minimum) * plot.Height;
                // Screen Y grows downward, so a normal axis subtracts to rise above the baseline
                // and a reversed axis adds to fall below it.
                if (!valueAxis.IsReversed())
                {
                    y -= height;
                }
                else
                {
                    y += height;
                }
                PointF location = new PointF((float)x, (float)y);
                // When the series line is hidden and the last vertex lies within one pixel of the
                // right edge, it is pushed one pixel right; the clip set in FillArea is two pixels
                // wider than the plot, so the shifted vertex stays inside it.
                if (!series.GetLine().IsVisible() && category == lastCategory - 1 && plot.Right - location.X <= 1f)
                {
                    location.X += 1f;
                }
                // InsertSortedPoint records the vertex together with its category in the parallel
                // points and indexes lists that FillArea later reads by position.
                GeometryHelpers.InsertSortedPoint(location, points, indexes, category);
                // Error-bar extents are worked out per vertex and passed to SetPosition with the
                // vertex location; this method draws no bar itself, and the block is skipped when
                // the series has no error-bar object.
                DataLabel4 errorBar = series.GetErrorBar();
                double plusValue = 0d;
                double minusValue = 0d;
                float plusHeight = 0f;
                float minusHeight = 0f;
                if (errorBar != null)
                {
                    // FixedValue uses one amount both ways. Percentage takes that percent of the
                    // point's own value: amount 10 on value 50 gives 5 each way. Custom parses the
                    // entry at this category from the plus and minus lists, with 0 when a list is
                    // shorter. Any other mode leaves both extents at 0.
                    switch (errorBar.GetValueMode())
                    {
                        case LabelValueMode.FixedValue:
                            plusValue = errorBar.GetAmount();
                            minusValue = plusValue;
                            break;
                        case LabelValueMode.Percentage:
                            plusValue = errorBar.GetAmount() * value / 100d;
                            minusValue = plusValue;
                            break;
                        case LabelValueMode.Custom:
                            plusValue = errorBar.GetPlusValues().Count > category ? errorBar.ParseValue(errorBar.GetPlusValues()[category]) : 0d;
                            minusValue = errorBar.GetMinusValues().Count > category ? errorBar.ParseValue(errorBar.GetMinusValues()[category]) : 0d;
                            break;
                    }
                    // Extents use the same pixels per unit as the vertex: 5 on a range of 100 over
                    // 200 px gives 10 px. On a logarithmic axis the divisor is the log range
                    // computed above.
                    plusHeight = (float)plusValue / (float)(maximum - minimum) * plot.Height;
                    minusHeight = (float)minusValue / (float)(maximum - minimum) * plot.Height;
                    errorBar.SetPosition(location, plusHeight, minusHeight);
                }
            }
            else if (point == null)
            {
                // A null point leaves a gap: its category is listed here so that FillArea closes
                // the current run of vertices at that position.
                missing.Add(category);
            }
            else
            {
                // A locked point keeps the outline continuous by sitting on the baseline, which
                // gives the area zero height at that category instead of a break.
                GeometryHelpers.InsertSortedPoint(new PointF((float)x, baseline), points, indexes, category);
            }
        }
        // signMode is 1 when only positive values were seen, 2 when only negative ones, 3 when
        // both, and 0 when no non-zero value was seen (all zero, locked or null).
        int signMode = 0;
        if (positiveFlag > 0 && negativeFlag > 0)
        {
            signMode = 1;
        }
        else if (positiveFlag < 0 && negativeFlag < 0)
        {
            signMode = 2;
        }
        else if (positiveFlag > 0 && negativeFlag < 0)
        {
            signMode = 3;
        }
        // With every vertex known, FillArea stores the geometry on the point objects, adds label
        // requests to labels and paints the area.
        FillArea(context, series, points, indexes, missing, baseline, hasDropLines, dropLineStyle, labels, categoryAxis, plot, signMode);
        return labels;
    }

    /// <summary>
    /// Date-axis form of DrawArea. Categories come from the chart's category dates rather than a
    /// passed count, and each one is placed by its distance in base units from the axis minimum, so
    /// uneven gaps between dates give uneven spacing. Heights use the linear axis range, and sign
    /// mode 1 is passed to FillArea.
    /// </summary>
    private static ArrayList DrawDateArea(RenderContext context, ChartContext2 chart, ChartSeries series, Rectangle plot, float baseline, float baseValue)
    {
        ArrayList labels = new ArrayList();
        AxisGroup group = series.GetAxisGroup();
        SheetComponentSet categoryAxis;
        SheetComponentSet valueAxis;
        ArrayList dates;
        if (group == AxisGroup.Primary)
        {
            categoryAxis = chart.GetPrimaryCategoryAxis();
            valueAxis = chart.GetPrimaryValueAxis();
            // Dates come from the group's category list, read with the chart's 1904 date flag;
            // each entry's string form must parse as an int, or int.Parse throws in the loop
            // below.
            dates = ChartAxisLayout.GetCategoryDates((IList)chart.GetSeries().GetPrimaryCategories(), chart.IsDate1904());
        }
        else
        {
            categoryAxis = chart.GetSecondaryCategoryAxis();
            valueAxis = chart.GetSecondaryValueAxis();
            dates = ChartAxisLayout.GetCategoryDates((IList)chart.GetSeries().GetSecondaryCategories(), chart.IsDate1904());
        }
        double minimum = valueAxis.GetMinimum();
        double maximum = valueAxis.GetMaximum();
        bool hasDropLines = series.HasDropLines();
        LineStyle dropLineStyle = series.GetDropLineStyle();
        // The number of dates sets how many categories are laid out, and series points are looked
        // up by the same index.
        int categoryCount = dates.Count;
        AxisScale baseUnit = categoryAxis.GetBaseUnit();
        // Axis bounds are truncated to int serials. slotCount is the DateDifference count between
        // them, plus one between categories, with the same floor of 1 as DrawArea. Example: a
        // difference of 10 on a 500 px plot gives 50 px per unit on edges, or 11 slots of about
        // 45.45 px between categories.
        int firstDate = (int)categoryAxis.GetMinimum();
        int lastDate = (int)categoryAxis.GetMaximum();
        int slotCount = 0;
        if (categoryAxis.IsBetweenCategories() || chart.IsBetweenCategoriesForced())
        {
            slotCount = AxisRenderer.DateDifference(baseUnit, lastDate, firstDate, chart.IsDate1904()) + 1;
        }
        else
        {
            slotCount = AxisRenderer.DateDifference(baseUnit, lastDate, firstDate, chart.IsDate1904());
            if (slotCount == 0)
            {
                slotCount = 1;
            }
        }
        double slotWidth = (double)plot.Width / (double)slotCount;
        ArrayList points = new ArrayList();
        ArrayList indexes = new ArrayList();
        ArrayList missing = new ArrayList();
        for (int category = 0; category < categoryCount; category++)
        {
            ChartBuilder point = series.GetPoints().ItemAt(category);
            // Each date goes through StartOfDateUnit for the base unit before its offset from the
            // axis minimum is taken, so x depends on the unit count and not on the category index.
            // Example with 50 px units: an offset of 3 gives 150 px, or 175 px between categories.
            int date = int.Parse(dates[category].ToString());
            date = AxisRenderer.StartOfDateUnit(baseUnit, date, chart.IsDate1904());
            int offset = AxisRenderer.DateDifference(baseUnit, date, firstDate, chart.IsDate1904());
            float distance = (float)(slotWidth * offset);
            if (categoryAxis.IsBetweenCategories() || chart.IsBetweenCategoriesForced())
            {
                distance += (float)(slotWidth / 2d);
            }
            float x = 0f;
            if (categoryAxis.IsReversed())
            {
                x = plot.X + plot.Width - distance;
            }
            else
            {
                x = plot.X + distance;
            }
            // Same three cases as DrawArea: a vertex at the value, a baseline vertex for a locked
            // point, and a missing entry for a null one.
            if (point != null && !point.GetLocked())
            {
                float y = baseline;
                float value = (float)point.GetMargin();
                // Worked in float: the value minus the base, over the axis range, times the plot
                // height.
                float height = (float)((value - baseValue) / (maximum - minimum) * plot.Height);
                if (!valueAxis.IsReversed())
                {
                    y -= height;
                }
                else
                {
                    y += height;
                }
                PointF location = new PointF(x, y);
                GeometryHelpers.InsertSortedPoint(location, points, indexes, category);
                DataLabel4 errorBar = series.GetErrorBar();
                double plusValue = 0d;
                double minusValue = 0d;
                float plusHeight = 0f;
                float minusHeight = 0f;
                if (errorBar != null)
                {
                    switch (errorBar.GetValueMode())
                    {
                        case LabelValueMode.FixedValue:
                            plusValue = errorBar.GetAmount();
                            minusValue = plusValue;
                            break;
                        case LabelValueMode.Percentage:
                            plusValue = errorBar.GetAmount() * value / 100d;
                            minusValue = plusValue;
                            break;
                        case LabelValueMode.Custom:
                            plusValue = errorBar.GetPlusValues().Count > category ? errorBar.ParseValue(errorBar.GetPlusValues()[category]) : 0d;
                            minusValue = errorBar.GetMinusValues().Count > category ? errorBar.ParseValue(errorBar.GetMinusValues()[category]) : 0d;
                            break;
                    }
                    // Extents divide by the axis range read again from the axis, which matches the
                    // scale used for the vertex above.
                    plusHeight = (float)plusValue / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plot.Height;
                    minusHeight = (float)minusValue / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plot.Height;
                    errorBar.SetPosition(location, plusHeight, minusHeight);
                }
            }
            else if (point == null)
            {
                missing.Add(category);
            }
            else
            {
                GeometryHelpers.InsertSortedPoint(new PointF(x, baseline), points, indexes, category);
            }
        }
        // The sign mode is always 1 for date axes.
        FillArea(context, series, points, indexes, missing, baseline, hasDropLines, dropLineStyle, labels, categoryAxis, plot, 1);
        return labels;
    }

    /// <summary>
    /// Draws one member of a stacked area group as the band between its cumulative top line and
    /// that of the member directly below it. Only this series and its predecessor become vertex
    /// layers; every lower member enters only as a value added into the cumulative totals. Fewer
    /// than two categories return an empty list.
    /// </summary>
    internal static ArrayList DrawStackedArea(RenderContext context, ChartContext2 chart, ChartSeries series, Rectangle plot, float baseline, int categoryCount)
    {
        ArrayList labels = new ArrayList();
        if (categoryCount < 2)
        {
            return labels;
        }
        AxisGroup group = series.GetAxisGroup();
        ChartType2 stackType = ChartType2.Stacked;
        SheetComponentSet categoryAxis;
        SheetComponentSet valueAxis;
        if (group == AxisGroup.Primary)
        {
            categoryAxis = chart.GetPrimaryCategoryAxis();
            valueAxis = chart.GetPrimaryValueAxis();
        }
        else
        {
            categoryAxis = chart.GetSecondaryCategoryAxis();
            valueAxis = chart.GetSecondaryValueAxis();
        }
        if (categoryAxis.GetAxisKind() == AxisKind.Date)
        {
            return DrawStackedDateArea(context, chart, series, plot, baseline, group);
        }
        // zeroLine is the screen Y of value 0: max/(max − min) of the plot height below the top.
        // Example: an axis from −50 to 100 on a 300 px plot gives 100/150 × 300 = 200 px below
        // plot.Y. On a reversed axis the same distance is measured up from plot.Bottom.
        float zeroLine = 0f;
        if (!valueAxis.IsReversed())
        {
            zeroLine = plot.Y + (float)valueAxis.GetMaximum() / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plot.Height;
        }
        else
        {
            zeroLine = plot.Bottom - (float)valueAxis.GetMaximum() / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plot.Height;
        }
        SeriesCollection2 allSeries = chart.GetSeries();
        bool hasDropLines = series.HasDropLines();
        LineStyle dropLineStyle = series.GetDropLineStyle();
        int slotCount = 0;
        int lastCategory = categoryCount;
        if (categoryAxis.IsMaximumFixed)
        {
            lastCategory = (int)categoryAxis.GetMaximum();
        }
        if (categoryAxis.IsBetweenCategories() || chart.IsBetweenCategoriesForced())
        {
            slotCount = lastCategory;
        }
        else
        {
            slotCount = lastCategory - 1;
            if (slotCount == 0)
            {
                slotCount = 1;
            }
        }
        double slotWidth = (double)plot.Width / (double)slotCount;
        ArrayList pointLayers = new ArrayList();
        ArrayList indexLayers = new ArrayList();
        // stackSeries is every stacked series of this group in stack order; stackPosition is this
        // series' place in it and decides which predecessor forms the lower boundary.
        IList stackSeries = allSeries.GetSeriesOfType(group, stackType);
        ArrayList drawnSeries = new ArrayList();
        int stackPosition = allSeries.IndexOf(series, group, stackType);
        // drawnSeries holds the predecessor, when this series is not first, and then this series,
        // so layer 0 is the lower boundary and the last layer is the band to fill. At stack
        // position 0 there is only one layer and the band rests on the baseline.
        DataPoint previousSeries = null;
        if (stackPosition > 0)
        {
            previousSeries = allSeries.GetSeriesAt(stackPosition - 1, group, stackType);
        }
        if (previousSeries != null)
        {
            drawnSeries.Add(previousSeries);
        }
        drawnSeries.Add(series);
        for (int layer = 0; layer < drawnSeries.Count; layer++)
        {
            ChartSeries current = (ChartSeries)drawnSeries[layer];
            // Each layer's own stack index sets how many lower series are summed into its totals,
            // so the predecessor's layer stops one series lower than this one.
            int stackIndex = allSeries.IndexOf(current, group, stackType);
            int seriesIndex = current.GetIndex();
            ArrayList points = new ArrayList();
            ArrayList indexes = new ArrayList();
            EntryCollection9 entries = allSeries.GetSeriesByIndex(seriesIndex).GetPoints();
            // Every category adds exactly one vertex in either branch, so each layer's lists hold
            // categoryCount entries and position k means the same category in every layer; the
            // lower-layer lookup below and FillStackedAreas both depend on that.
            for (int category = 0; category < categoryCount; category++)
            {
                ChartBuilder point = entries.ItemAt(category);
                double x = (float)slotWidth * category;
                if (categoryAxis.IsBetweenCategories() || chart.IsBetweenCategoriesForced())
                {
                    x += (float)(slotWidth / 2d);
                }
                if (categoryAxis.IsReversed())
                {
                    x = plot.X + plot.Width - x;
                }
                else
                {
                    x = plot.X + x;
                }
                if (point != null && !point.GetLocked())
                {
                    double value = point.GetMargin();
                    // total is this value plus the same-category values of every series below in
                    // the stack; null lower points add nothing. Example: an own value of 20 above
                    // values 10 and 20 gives 50.
                    double total = value;
                    for (int below = 0; below < stackIndex; below++)
                    {
                        ChartBuilder lowerPoint = ((ChartSeries)stackSeries[below]).GetPoints().ItemAt(category);
                        if (lowerPoint != null)
                        {
                            total += lowerPoint.GetMargin();
                        }
                    }
                    // The pixel distance from zeroLine is |total| over the axis range times the
                    // plot height: 50 on a range of 150 with 300 px gives 100 px. A positive total
                    // rises above zeroLine on a normal axis and falls below it on a reversed one;
                    // zero or negative totals go the other way.
                    float y = (float)(Math.Abs(total) / (valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plot.Height);
                    if (!valueAxis.IsReversed())
                    {
                        if (total <= 0d)
                        {
                            y = zeroLine + y;
                        }
                        else
                        {
                            y = zeroLine - y;
                        }
                    }
                    else if (total <= 0d)
                    {
                        y = zeroLine - y;
                    }
                    else
                    {
                        y = zeroLine + y;
                    }
                    PointF location = new PointF((float)x, y);
                    GeometryHelpers.InsertSortedPoint(location, points, indexes, category);
                    // Only the requested series gets error-bar positions; the predecessor layer
                    // serves only as a boundary.
                    if (current.Equals(series))
                    {
                        DataLabel4 errorBar = series.GetErrorBar();
                        double plusValue = 0d;
                        double minusValue = 0d;
                        float plusHeight = 0f;
                        float minusHeight = 0f;
                        if (errorBar != null)
                        {
                            // Modes as in DrawArea; Percentage is taken of the series' own value,
                            // not of the stacked total.
                            switch (errorBar.GetValueMode())
                            {
                                case LabelValueMode.FixedValue:
                                    plusValue = errorBar.GetAmount();
                                    minusValue = plusValue;
                                    break;
                                case LabelValueMode.Percentage:
                                    plusValue = errorBar.GetAmount() * value / 100d;
                                    minusValue = plusValue;
                                    break;
                                case LabelValueMode.Custom:
                                    plusValue = errorBar.GetPlusValues().Count > category ? errorBar.ParseValue(errorBar.GetPlusValues()[category]) : 0d;
                                    minusValue = errorBar.GetMinusValues().Count > category ? errorBar.ParseValue(errorBar.GetMinusValues()[category]) : 0d;
                                    break;
                            }
                            // Extents scale by the full axis range, the same scale used for the
                            // vertex.
                            plusHeight = (float)plusValue / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plot.Height;
                            minusHeight = (float)minusValue / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plot.Height;
                            errorBar.SetPosition(location, plusHeight, minusHeight);
                        }
                    }
                }
                else
                {
                    // A null or locked point has no height of its own: the vertex is copied from
                    // the same position in the nearest lower layer, which closes the band to zero
                    // thickness there. Layer 0 has no lower layer and keeps the baseline foot.
                    PointF location = new PointF((float)x, baseline);
                    for (int lower = layer; lower > 0; lower--)
                    {
                        if (((ArrayList)pointLayers[lower - 1])[category] != null)
                        {
                            location = (PointF)((ArrayList)pointLayers[lower - 1])[category];
                            break;
                        }
                    }
                    if (layer == 0)
                    {
                        location = new PointF((float)x, baseline);
                    }
                    GeometryHelpers.InsertSortedPoint(location, points, indexes, category);
                }
            }
            // Layers are appended in drawnSeries order, so pointLayers[i], indexLayers[i] and
            // drawnSeries[i] describe the same series.
            pointLayers.Add(points);
            indexLayers.Add(indexes);
        }
        // FillStackedAreas paints the last layer as a band over the one before it and adds drop
        // lines for every layer.
        FillStackedAreas(context, drawnSeries, pointLayers, indexLayers, baseline, hasDropLines, dropLineStyle, labels, categoryAxis, plot);
        return labels;
    }

    /// <summary>
    /// Date-axis form of DrawStackedArea. Positions come from date offsets as in DrawDateArea, and
    /// the drop-line flag and style are read from the group's first stacked series rather than from
    /// the given series. An empty list comes back when the group has no series of this stack type.
    /// </summary>
    private static ArrayList DrawStackedDateArea(RenderContext context, ChartContext2 chart, ChartSeries series, Rectangle plot, float baseline, AxisGroup group)
    {
        ArrayList labels = new ArrayList();
        ChartType2 stackType = ChartType2.Stacked;
        SeriesCollection2 allSeries = chart.GetSeries();
        // Without any series of this stack type in the group there is nothing to stack.
        DataPoint firstSeries = chart.GetSeries().GetFirstSeries(group, stackType);
        if (firstSeries == null)
        {
            return labels;
        }
        SheetComponentSet categoryAxis;
        SheetComponentSet valueAxis;
        ArrayList dates;
        if (group == AxisGroup.Primary)
        {
            categoryAxis = chart.GetPrimaryCategoryAxis();
            valueAxis = chart.GetPrimaryValueAxis();
            dates = ChartAxisLayout.GetCategoryDates((IList)chart.GetSeries().GetPrimaryCategories(), chart.IsDate1904());
        }
        else
        {
            categoryAxis = chart.GetSecondaryCategoryAxis();
            valueAxis = chart.GetSecondaryValueAxis();
            dates = ChartAxisLayout.GetCategoryDates((IList)chart.GetSeries().GetSecondaryCategories(), chart.IsDate1904());
        }
        float zeroLine = 0f;
        if (!valueAxis.IsReversed())
        {
            zeroLine = plot.Y + (float)valueAxis.GetMaximum() / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plot.Height;
        }
        else
        {
            zeroLine = plot.Bottom - (float)valueAxis.GetMaximum() / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plot.Height;
        }
        bool hasDropLines = firstSeries.HasDropLines();
        LineStyle dropLineStyle = firstSeries.GetDropLineStyle();
        // The category count is the number of dates, so each layer holds one vertex per date.
        int categoryCount = dates.Count;
        AxisScale baseUnit = categoryAxis.GetBaseUnit();
        int firstDate = (int)categoryAxis.GetMinimum();
        int lastDate = (int)categoryAxis.GetMaximum();
        int slotCount = 0;
        if (categoryAxis.IsBetweenCategories() || chart.IsBetweenCategoriesForced())
        {
            slotCount = AxisRenderer.DateDifference(baseUnit, lastDate, firstDate, chart.IsDate1904()) + 1;
        }
        else
        {
            slotCount = AxisRenderer.DateDifference(baseUnit, lastDate, firstDate, chart.IsDate1904());
            if (slotCount == 0)
            {
                slotCount = 1;
            }
        }
        double slotWidth = (double)plot.Width / (double)slotCount;
        ArrayList pointLayers = new ArrayList();
        ArrayList indexLayers = new ArrayList();
        IList stackSeries = allSeries.GetSeriesOfType(group, stackType);
        ArrayList drawnSeries = new ArrayList();
        int stackPosition = allSeries.IndexOf(series, group, stackType);
        DataPoint previousSeries = null;
        if (stackPosition > 0)
        {
            previousSeries = allSeries.GetSeriesAt(stackPosition - 1, group, stackType);
        }
        if (previousSeries != null)
        {
            drawnSeries.Add(previousSeries);
        }
        drawnSeries.Add(series);
        for (int layer = 0; layer < drawnSeries.Count; layer++)
        {
            ChartSeries current = (ChartSeries)drawnSeries[layer];
            int stackIndex = allSeries.IndexOf(current, group, stackType);
            int seriesIndex = current.GetIndex();
            ArrayList points = new ArrayList();
            ArrayList indexes = new ArrayList();
            for (int category = 0; category < categoryCount; category++)
            {
                ChartBuilder point = allSeries.GetSeriesByIndex(seriesIndex).GetPoints().ItemAt(category);
                // Same date placement as DrawDateArea: StartOfDateUnit, then the offset from the
                // axis minimum in base units, plus half a slot between categories.
                int date = int.Parse(dates[category].ToString());
                date = AxisRenderer.StartOfDateUnit(baseUnit, date, chart.IsDate1904());
                int offset = AxisRenderer.DateDifference(baseUnit, date, firstDate, chart.IsDate1904());
                float distance = (float)(slotWidth * offset);
                if (categoryAxis.IsBetweenCategories() || chart.IsBetweenCategoriesForced())
                {
                    distance += (float)(slotWidth / 2d);
                }
                float x = 0f;
                if (categoryAxis.IsReversed())
                {
                    x = plot.X + plot.Width - distance;
                }
                else
                {
                    x = plot.X + distance;
                }
                if (point != null && !point.GetLocked())
                {
                    double value = point.GetMargin();
                    // Cumulative total over this series and all series below it in the stack, as
                    // in DrawStackedArea.
                    double total = value;
                    for (int below = 0; below < stackIndex; below++)
                    {
                        ChartBuilder lowerPoint = ((ChartSeries)stackSeries[below]).GetPoints().ItemAt(category);
                        if (lowerPoint != null)
                        {
                            total += lowerPoint.GetMargin();
                        }
                    }
                    // Distance from zeroLine, with the direction chosen by the total's sign and by
                    // axis reversal, as in DrawStackedArea.
                    float y = (float)(Math.Abs(total) / (valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plot.Height);
                    if (!valueAxis.IsReversed())
                    {
                        if (total <= 0d)
                        {
                            y = zeroLine + y;
                        }
                        else
                        {
                            y = zeroLine - y;
                        }
                    }
                    else if (total <= 0d)
                    {
                        y = zeroLine - y;
                    }
                    else
                    {
                        y = zeroLine + y;
                    }
                    PointF location = new PointF(x, y);
                    GeometryHelpers.InsertSortedPoint(location, points, indexes, category);
                    // Error bars are positioned only for the requested series.
                    if (current.Equals(series))
                    {
                        DataLabel4 errorBar = series.GetErrorBar();
                        double plusValue = 0d;
                        double minusValue = 0d;
                        float plusHeight = 0f;
                        float minusHeight = 0f;
                        if (errorBar != null)
                        {
                            switch (errorBar.GetValueMode())
                            {
                                case LabelValueMode.FixedValue:
                                    plusValue = errorBar.GetAmount();
                                    minusValue = plusValue;
                                    break;
                                case LabelValueMode.Percentage:
                                    plusValue = errorBar.GetAmount() * value / 100d;
                                    minusValue = plusValue;
                                    break;
                                case LabelValueMode.Custom:
                                    plusValue = errorBar.GetPlusValues().Count > category ? errorBar.ParseValue(errorBar.GetPlusValues()[category]) : 0d;
                                    minusValue = errorBar.GetMinusValues().Count > category ? errorBar.ParseValue(errorBar.GetMinusValues()[category]) : 0d;
                                    break;
                            }
                            plusHeight = (float)plusValue / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plot.Height;
                            minusHeight = (float)minusValue / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plot.Height;
                            errorBar.SetPosition(location, plusHeight, minusHeight);
                        }
                    }
                }
                else
                {
                    // For a null or locked point, the vertex is the nearest lower layer's vertex
                    // at this position, or the baseline foot on layer 0.
                    PointF location = new PointF(x, baseline);
                    for (int lower = layer; lower > 0; lower--)
                    {
                        if (((ArrayList)pointLayers[lower - 1])[category] != null)
                        {
                            location = (PointF)((ArrayList)pointLayers[lower - 1])[category];
                            break;
                        }
                    }
                    if (layer == 0)
                    {
                        location = new PointF(x, baseline);
                    }
                    GeometryHelpers.InsertSortedPoint(location, points, indexes, category);
                }
            }
            pointLayers.Add(points);
            indexLayers.Add(indexes);
        }
        // Same painting step as the non-date form.
        FillStackedAreas(context, drawnSeries, pointLayers, indexLayers, baseline, hasDropLines, dropLineStyle, labels, categoryAxis, plot);
        return labels;
    }

    /// <summary>
    /// Percent-stacked variant of DrawStackedArea: each layer's cumulative value is drawn as a
    /// percentage of the category's sum of absolute values across the whole stack, scaled against
    /// the value axis range. When all values are positive, the top series reaches the axis value
    /// 100.
    /// </summary>
    internal static ArrayList DrawPercentStackedArea(RenderContext context, ChartContext2 chart, ChartSeries series, Rectangle plot, float baseline, int categoryCount)
    {
        ArrayList labels = new ArrayList();
        if (categoryCount < 2)
        {
            return labels;
        }
        AxisGroup group = series.GetAxisGroup();
        ChartType2 stackType = ChartType2.PercentStacked;
        SheetComponentSet categoryAxis;
        SheetComponentSet valueAxis;
        if (group == AxisGroup.Primary)
        {
            categoryAxis = chart.GetPrimaryCategoryAxis();
            valueAxis = chart.GetPrimaryValueAxis();
        }
        else
        {
            categoryAxis = chart.GetSecondaryCategoryAxis();
            valueAxis = chart.GetSecondaryValueAxis();
        }
        if (categoryAxis.GetAxisKind() == AxisKind.Date)
        {
            return DrawPercentStackedDateArea(context, chart, series, plot, baseline, group);
        }
        float zeroLine = 0f;
        if (!valueAxis.IsReversed())
        {
            zeroLine = plot.Y + (float)valueAxis.GetMaximum() / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plot.Height;
        }
        else
        {
            zeroLine = plot.Bottom - (float)valueAxis.GetMaximum() / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plot.Height;
        }
        SeriesCollection2 allSeries = chart.GetSeries();
        bool hasDropLines = series.HasDropLines();
        LineStyle dropLineStyle = series.GetDropLineStyle();
        int slotCount = 0;
        int lastCategory = categoryCount;
        if (categoryAxis.IsMaximumFixed)
        {
            lastCategory = (int)categoryAxis.GetMaximum();
        }
        if (categoryAxis.IsBetweenCategories() || chart.IsBetweenCategoriesForced())
        {
            slotCount = lastCategory;
        }
        else
        {
            slotCount = lastCategory - 1;
            if (slotCount == 0)
            {
                slotCount = 1;
            }
        }
        double slotWidth = (double)plot.Width / (double)slotCount;
        ArrayList pointLayers = new ArrayList();
        ArrayList indexLayers = new ArrayList();
        IList stackSeries = allSeries.GetSeriesOfType(group, stackType);
        ArrayList drawnSeries = new ArrayList();
        int stackPosition = allSeries.IndexOf(series, group, stackType);
        DataPoint previousSeries = null;
        if (stackPosition > 0)
        {
            previousSeries = allSeries.GetSeriesAt(stackPosition - 1, group, stackType);
        }
        if (previousSeries != null)
        {
            drawnSeries.Add(previousSeries);
        }
        drawnSeries.Add(series);
        for (int layer = 0; layer < drawnSeries.Count; layer++)
        {
            ChartSeries current = (ChartSeries)drawnSeries[layer];
            int stackIndex = allSeries.IndexOf(current, group, stackType);
            int seriesIndex = current.GetIndex();
            ArrayList points = new ArrayList();
            ArrayList indexes = new ArrayList();
            EntryCollection9 entries = allSeries.GetSeriesByIndex(seriesIndex).GetPoints();
            for (int category = 0; category < categoryCount; category++)
            {
                ChartBuilder point = entries.ItemAt(category);
                double x = (float)slotWidth * category;
                if (categoryAxis.IsBetweenCategories() || chart.IsBetweenCategoriesForced())
                {
                    x += (float)(slotWidth / 2d);
                }
                if (categoryAxis.IsReversed())
                {
                    x = plot.X + plot.Width - x;
                }
                else
                {
                    x = plot.X + x;
                }
                if (point != null && !point.GetLocked())
                {
                    // stacked sums this value and those below it, as total does in
                    // DrawStackedArea; total here sums the absolute values of every stacked series
                    // at this category, including those above.
                    double value = point.GetMargin();
                    double stacked = value;
                    double total = 0d;
                    for (int below = 0; below < stackIndex; below++)
                    {
                        ChartBuilder lowerPoint = ((ChartSeries)stackSeries[below]).GetPoints().ItemAt(category);
                        if (lowerPoint != null)
                        {
                            stacked += lowerPoint.GetMargin();
                        }
                    }
                    // Example: three series with 10, 20 and 30 at one category; for the second
                    // series stacked is 30 and total is 60, giving 50 %, which on an axis of 0 to
                    // 100 over 200 px is 100 px from zeroLine.
                    for (int other = 0; other < stackSeries.Count; other++)
                    {
                        ChartBuilder otherPoint = ((ChartSeries)stackSeries[other]).GetPoints().ItemAt(category);
                        if (otherPoint != null)
                        {
                            total += Math.Abs(otherPoint.GetMargin());
                        }
                    }
                    float y = 0f;
                    // A zero total, with every value zero or absent, leaves y at 0, so the vertex
                    // sits on zeroLine instead of dividing by zero.
                    if (total != 0d)
                    {
                        y = (float)Math.Abs(stacked) * 100f / (float)total / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plot.Height;
                    }
                    if (!valueAxis.IsReversed())
                    {
                        if (stacked <= 0d)
                        {
                            y = zeroLine + y;
                        }
                        else
                        {
                            y = zeroLine - y;
                        }
                    }
                    else if (stacked <= 0d)
                    {
                        y = zeroLine - y;
                    }
                    else
                    {
                        y = zeroLine + y;
                    }
                    PointF location = new PointF((float)x, y);
                    GeometryHelpers.InsertSortedPoint(location, points, indexes, category);
                    if (current.Equals(series))
                    {
                        DataLabel4 errorBar = series.GetErrorBar();
                        double plusValue = 0d;
                        double minusValue = 0d;
                        float plusHeight = 0f;
                        float minusHeight = 0f;
                        if (errorBar != null)
                        {
                            switch (errorBar.GetValueMode())
                            {
                                case LabelValueMode.FixedValue:
                                    plusValue = errorBar.GetAmount();
                                    minusValue = plusValue;
                                    break;
                                case LabelValueMode.Percentage:
                                    plusValue = errorBar.GetAmount() * value / 100d;
                                    minusValue = plusValue;
                                    break;
                                case LabelValueMode.Custom:
                                    plusValue = errorBar.GetPlusValues().Count > category ? errorBar.ParseValue(errorBar.GetPlusValues()[category]) : 0d;
                                    minusValue = errorBar.GetMinusValues().Count > category ? errorBar.ParseValue(errorBar.GetMinusValues()[category]) : 0d;
                                    break;
                            }
                            // Error extents are turned into percent of the category total before
                            // scaling: 6 with a total of 120 gives 5, and 5/100 × 200 px gives 10
                            // px. With a zero total both become 0.
                            minusValue = total != 0d ? minusValue * 100d / total : 0d;
                            plusValue = total != 0d ? plusValue * 100d / total : 0d;
                            plusHeight = (float)plusValue / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plot.Height;
                            minusHeight = (float)minusValue / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plot.Height;
                            errorBar.SetPosition(location, plusHeight, minusHeight);
                        }
                    }
                }
                else
                {
                    // For a null or locked point, the vertex is the nearest lower layer's vertex
                    // at this position, or the baseline foot on layer 0.
                    PointF location = new PointF((float)x, baseline);
                    for (int lower = layer; lower > 0; lower--)
                    {
                        if (((ArrayList)pointLayers[lower - 1])[category] != null)
                        {
                            location = (PointF)((ArrayList)pointLayers[lower - 1])[category];
                            break;
                        }
                    }
                    if (layer == 0)
                    {
                        location = new PointF((float)x, baseline);
                    }
                    GeometryHelpers.InsertSortedPoint(location, points, indexes, category);
                }
            }
            pointLayers.Add(points);
            indexLayers.Add(indexes);
        }
        FillStackedAreas(context, drawnSeries, pointLayers, indexLayers, baseline, hasDropLines, dropLineStyle, labels, categoryAxis, plot);
        return labels;
    }

    /// <summary>
    /// Date-axis form of DrawPercentStackedArea, combining the date placement of DrawDateArea with
    /// the percent arithmetic above. Drop-line settings come from the group's first percent-stacked
    /// series, and an empty list comes back when there is none.
    /// </summary>
    private static ArrayList DrawPercentStackedDateArea(RenderContext context, ChartContext2 chart, ChartSeries series, Rectangle plot, float baseline, AxisGroup group)
    {
        ArrayList labels = new ArrayList();
        ChartType2 stackType = ChartType2.PercentStacked;
        SeriesCollection2 allSeries = chart.GetSeries();
        DataPoint firstSeries = chart.GetSeries().GetFirstSeries(group, stackType);
        if (firstSeries == null)
        {
            return labels;
        }
        SheetComponentSet categoryAxis;
        SheetComponentSet valueAxis;
        ArrayList dates;
        if (group == AxisGroup.Primary)
        {
            categoryAxis = chart.GetPrimaryCategoryAxis();
            valueAxis = chart.GetPrimaryValueAxis();
            dates = ChartAxisLayout.GetCategoryDates((IList)chart.GetSeries().GetPrimaryCategories(), chart.IsDate1904());
        }
        else
        {
            categoryAxis = chart.GetSecondaryCategoryAxis();
            valueAxis = chart.GetSecondaryValueAxis();
            dates = ChartAxisLayout.GetCategoryDates((IList)chart.GetSeries().GetSecondaryCategories(), chart.IsDate1904());
        }
        float zeroLine = 0f;
        if (!valueAxis.IsReversed())
        {
            zeroLine = plot.Y + (float)valueAxis.GetMaximum() / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plot.Height;
        }
        else
        {
            zeroLine = plot.Bottom - (float)valueAxis.GetMaximum() / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plot.Height;
        }
        bool hasDropLines = firstSeries.HasDropLines();
        LineStyle dropLineStyle = firstSeries.GetDropLineStyle();
        int categoryCount = dates.Count;
        AxisScale baseUnit = categoryAxis.GetBaseUnit();
        int firstDate = (int)categoryAxis.GetMinimum();
        int lastDate = (int)categoryAxis.GetMaximum();
        int slotCount = 0;
        if (categoryAxis.IsBetweenCategories() || chart.IsBetweenCategoriesForced())
        {
            slotCount = AxisRenderer.DateDifference(baseUnit, lastDate, firstDate, chart.IsDate1904()) + 1;
        }
        else
        {
            slotCount = AxisRenderer.DateDifference(baseUnit, lastDate, firstDate, chart.IsDate1904());
            if (slotCount == 0)
            {
                slotCount = 1;
            }
        }
        double slotWidth = (double)plot.Width / (double)slotCount;
        ArrayList pointLayers = new ArrayList();
        ArrayList indexLayers = new ArrayList();
        IList stackSeries = allSeries.GetSeriesOfType(group, stackType);
        ArrayList drawnSeries = new ArrayList();
        int stackPosition = allSeries.IndexOf(series, group, stackType);
        DataPoint previousSeries = null;
        if (stackPosition > 0)
        {
            previousSeries = allSeries.GetSeriesAt(stackPosition - 1, group, stackType);
        }
        if (previousSeries != null)
        {
            drawnSeries.Add(previousSeries);
        }
        drawnSeries.Add(series);
        for (int layer = 0; layer < drawnSeries.Count; layer++)
        {
            ChartSeries current = (ChartSeries)drawnSeries[layer];
            int stackIndex = allSeries.IndexOf(current, group, stackType);
            int seriesIndex = current.GetIndex();
            ArrayList points = new ArrayList();
            ArrayList indexes = new ArrayList();
            for (int category = 0; category < categoryCount; category++)
            {
                ChartBuilder point = allSeries.GetSeriesByIndex(seriesIndex).GetPoints().ItemAt(category);
                // Date placement: StartOfDateUnit, then the offset from the axis minimum in base
                // units, scaled by the slot width.
                int date = int.Parse(dates[category].ToString());
                date = AxisRenderer.StartOfDateUnit(baseUnit, date, chart.IsDate1904());
                int offset = AxisRenderer.DateDifference(baseUnit, date, firstDate, chart.IsDate1904());
                float distance = (float)(slotWidth * offset);
                if (categoryAxis.IsBetweenCategories() || chart.IsBetweenCategoriesForced())
                {
                    distance += (float)(slotWidth / 2d);
                }
                float x = 0f;
                if (categoryAxis.IsReversed())
                {
                    x = plot.X + plot.Width - distance;
                }
                else
                {
                    x = plot.X + distance;
                }
                if (point != null && !point.GetLocked())
                {
                    double value = point.GetMargin();
                    // Cumulative value over this series and those below it, then the sum of
                    // absolute values over the whole stack, as in DrawPercentStackedArea.
                    double stacked = value;
                    double total = 0d;
                    for (int below = 0; below < stackIndex; below++)
                    {
                        ChartBuilder lowerPoint = ((ChartSeries)stackSeries[below]).GetPoints().ItemAt(category);
                        if (lowerPoint != null)
                        {
                            stacked += lowerPoint.GetMargin();
                        }
                    }
                    for (int other = 0; other < stackSeries.Count; other++)
                    {
                        ChartBuilder otherPoint = ((ChartSeries)stackSeries[other]).GetPoints().ItemAt(category);
                        if (otherPoint != null)
                        {
                            total += Math.Abs(otherPoint.GetMargin());
                        }
                    }
                    float y = 0f;
                    // A zero total leaves the vertex on zeroLine.
                    if (total != 0d)
                    {
                        y = (float)Math.Abs(stacked) * 100f / (float)total / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plot.Height;
                    }
                    if (!valueAxis.IsReversed())
                    {
                        if (stacked <= 0d)
                        {
                            y = zeroLine + y;
                        }
                        else
                        {
                            y = zeroLine - y;
                        }
                    }
                    else if (stacked <= 0d)
                    {
                        y = zeroLine - y;
                    }
                    else
                    {
                        y = zeroLine + y;
                    }
                    PointF location = new PointF(x, y);
                    GeometryHelpers.InsertSortedPoint(location, points, indexes, category);
                    if (current.Equals(series))
                    {
                        DataLabel4 errorBar = series.GetErrorBar();
                        double plusValue = 0d;
                        double minusValue = 0d;
                        float plusHeight = 0f;
                        float minusHeight = 0f;
                        if (errorBar != null)
                        {
                            switch (errorBar.GetValueMode())
                            {
                                case LabelValueMode.FixedValue:
                                    plusValue = errorBar.GetAmount();
                                    minusValue = plusValue;
                                    break;
                                case LabelValueMode.Percentage:
                                    plusValue = errorBar.GetAmount() * value / 100d;
                                    minusValue = plusValue;
                                    break;
                                case LabelValueMode.Custom:
                                    plusValue = errorBar.GetPlusValues().Count > category ? errorBar.ParseValue(errorBar.GetPlusValues()[category]) : 0d;
                                    minusValue = errorBar.GetMinusValues().Count > category ? errorBar.ParseValue(errorBar.GetMinusValues()[category]) : 0d;
                                    break;
                            }
                            // Error extents become percent of the category total, or 0 when that
                            // total is zero.
                            minusValue = total != 0d ? minusValue * 100d / total : 0d;
                            plusValue = total != 0d ? plusValue * 100d / total : 0d;
                            plusHeight = (float)plusValue / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plot.Height;
                            minusHeight = (float)minusValue / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plot.Height;
                            errorBar.SetPosition(location, plusHeight, minusHeight);
                        }
                    }
                }
                else
                {
                    PointF location = new PointF(x, baseline);
                    for (int lower = layer; lower > 0; lower--)
                    {
                        if (((ArrayList)pointLayers[lower - 1])[category] != null)
                        {
                            location = (PointF)((ArrayList)pointLayers[lower - 1])[category];
                            break;
                        }
                    }
                    if (layer == 0)
                    {
                        location = new PointF(x, baseline);
                    }
                    GeometryHelpers.InsertSortedPoint(location, points, indexes, category);
                }
            }
            pointLayers.Add(points);
            indexLayers.Add(indexes);
        }
        FillStackedAreas(context, drawnSeries, pointLayers, indexLayers, baseline, hasDropLines, dropLineStyle, labels, categoryAxis, plot);
        return labels;
    }

    /// <summary>
    /// Axis-aligned bounding box of the points, used to size fill brushes. An empty array gives an
    /// empty rectangle at the origin; a single point gives zero width and height at that point.
    /// </summary>
    internal static RectangleF GetBounds(PointF[] points)
    {
        float left = 0f;
        float right = 0f;
        float top = 0f;
        float bottom = 0f;
        if (points.Length != 0)
        {
            left = points[0].X;
            right = points[0].X;
            top = points[0].Y;
            bottom = points[0].Y;
        }
        for (int index = 1; index < points.Length; index++)
        {
            PointF point = points[index];
            if (point.X < left)
            {
                left = point.X;
            }
            if (point.X > right)
            {
                right = point.X;
            }
            if (point.Y < top)
            {
                top = point.Y;
            }
            if (point.Y > bottom)
            {
                bottom = point.Y;
            }
        }
        return new RectangleF(left, top, right - left, bottom - top);
    }

    /// <summary>
    /// Paints one plain area series from the parallel points and indexes lists. It first records
    /// each vertex on its point object, then, inside a clip, adds label requests, fills one polygon
    /// per unbroken run of vertices down to the baseline, and draws drop lines.
    /// </summary>
    private static void FillArea(RenderContext context, ChartSeries series, IList points, IList indexes, ArrayList missing, float baseline, bool hasDropLines, LineStyle dropLineStyle, ArrayList labels, SheetComponentSet categoryAxis, Rectangle plot, int signMode)
    {
        for (int k = 0; k < points.Count; k++)
        {
            PointF location = (PointF)points[k];
            // indexes[k] maps the vertex back to its category so that the right point object is
            // updated; Entries and Overlays are appended to, not replaced, and each receives the
            // vertex or its baseline foot.
            ChartBuilder point = series.GetPoints().ItemAt((int)indexes[k]);
            if (point != null)
            {
                point.SetBounds(new RectangleF(location.X, location.Y, 0f, 0f));
                point.Entries.Add(new PointF(location.X, location.Y));
                point.Overlays.Add(new PointF(location.X, baseline));
            }
        }
        // A single vertex cannot form a polygon; its geometry has still been recorded above.
        if (points.Count < 2)
        {
            return;
        }
        // The clip is the plot moved one pixel down and made two pixels wider, which leaves room
        // for the one-pixel push of the last vertex in DrawArea.
        Rectangle clip = new Rectangle(plot.X, plot.Y + 1, plot.Width + 2, plot.Height);
        // Save, Bounds and SetClip are undone by RestoreState at the end, and there is no early
        // return in between.
        GraphicsState state = context.Save();
        context.Bounds();
        context.SetClip(clip);
        // When AllPointsLoaded is false, each vertex position not listed in missing gets its own
        // label request, anchored halfway between the vertex and the baseline. When it is true,
        // the series gets one request for point 0, anchored at the middle of the area.
        if (!series.AllPointsLoaded())
        {
            for (int k = 0; k < points.Count; k++)
            {
                PointF location = (PointF)points[k];
                if (!ContainsIndex(k, missing) && series.GetDataLabels()[k] != null)
                {
                    // Request layout: series index, the category from indexes, the anchor and the
                    // category axis. Data labels are looked up by position k.
                    labels.Add(new object[] { series.GetIndex(), (int)indexes[k], new PointF(location.X, (location.Y + baseline) / 2f), categoryAxis });
                }
            }
        }
        else
        {
            PointF center = PointF.Empty;
            // Even count: x halfway between the two middle vertices and y the average of their
            // half-heights; with 4 vertices these are positions 1 and 2. Odd count: the middle
            // vertex's half-height, for example position 2 of 5. Example: middle vertices at y 100
            // and 140 over baseline 300 give (200 + 220) / 2 = 210.
            if (points.Count % 2 == 0)
            {
                PointF right = (PointF)points[points.Count / 2];
                PointF left = (PointF)points[points.Count / 2 - 1];
                center.X = (right.X + left.X) / 2f;
                center.Y = ((right.Y + baseline) / 2f + (left.Y + baseline) / 2f) / 2f;
            }
            else
            {
                PointF middle = (PointF)points[points.Count / 2];
                center = new PointF(middle.X, (middle.Y + baseline) / 2f);
            }
            // The single label is added only when a data label exists at position 0.
            if (series.GetDataLabels()[0] != null)
            {
                labels.Add(new object[] { series.GetIndex(), 0, center, categoryAxis });
            }
        }
        // Vertices build up in segment until a position listed in missing or the last position is
        // reached, which closes the run. A listed position is not added itself, so the area breaks
        // there; the last position is added unless it is listed.
        ArrayList segment = new ArrayList();
        for (int k = 0; k < points.Count; k++)
        {
            PointF location = (PointF)points[k];
            if (ContainsIndex(k, missing) || k == points.Count - 1)
            {
                if (!ContainsIndex(k, missing) && k == points.Count - 1)
                {
                    segment.Add(location);
                }
                // Runs of one vertex are dropped.
                if (segment.Count > 1)
                {
                    // The polygon walks the run's vertices forward and then their baseline feet
                    // backward, closing the shape. Example with a run of 3: slots 0 to 2 hold the
                    // vertices and slots 5, 4 and 3 hold their feet, so slot 3 lies below the last
                    // vertex.
                    PointF[] polygon = new PointF[2 * segment.Count];
                    DrawingUtils.ProcessPoints(polygon);
                    for (int j = 0; j < segment.Count; j++)
                    {
                        PointF edge = (PointF)segment[j];
                        polygon[j] = edge;
                        polygon[polygon.Length - 1 - j] = new PointF(edge.X, baseline);
                    }
                    RectangleF bounds = GetBounds(polygon);
                    // The brush is sized to this run's polygon bounds; the polygon is filled and
                    // then outlined with a pen made from the series line.
                    using (Brush brush = BrushFactory.CreateBrush(series.GetAreaFormat(), bounds))
                    {
                        context.FillPolygon(brush, polygon);
                        using (LinePen pen = LineDrawer.CreatePen(series.GetLine()))
                        {
                            context.DrawPolygon(pen, polygon);
                        }
                    }
                    // A separate vertical edge from the run's first vertex down to the baseline is
                    // drawn in the series line style.
                    PointF first = polygon[0];
                    LineDrawer.DrawLine(context, first.X, first.Y, first.X, baseline, series.GetLine());
                }
                // A fresh list starts the next run.
                segment = new ArrayList();
            }
            else
            {
                segment.Add(location);
            }
        }
        // Drop lines go from each interior vertex down to the baseline; the first and last
        // positions are skipped, and so are positions listed in missing.
        if (hasDropLines)
        {
            for (int k = 1; k < points.Count - 1; k++)
            {
                PointF location = (PointF)points[k];
                if (!ContainsIndex(k, missing))
                {
                    LineDrawer.DrawLine(context, location.X, location.Y, location.X, baseline, dropLineStyle);
                }
            }
        }
        // Restores the state saved before clipping.
        context.RestoreState(state);
    }

    /// <summary>
    /// Linear search through a list of boxed ints; every element must be an int or the unbox
    /// throws. Each call scans the whole list when the index is absent.
    /// </summary>
    private static bool ContainsIndex(int index, ArrayList list)
    {
        for (int k = 0; k < list.Count; k++)
        {
            if ((int)list[k] == index)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Paints the band for the last layer in pointLayers, which the stacked builders make the
    /// requested series, between its vertices and the layer below it, or the baseline when there is
    /// only one layer. Geometry is recorded only on the last layer's points, while drop lines are
    /// drawn for every layer.
    /// </summary>
    private static void FillStackedAreas(RenderContext context, IList seriesList, IList pointLayers, IList indexLayers, float baseline, bool hasDropLines, LineStyle dropLineStyle, ArrayList labels, SheetComponentSet categoryAxis, Rectangle plot)
    {
        // Starting at the last layer, this loop runs once, for the requested series.
        for (int layer = pointLayers.Count - 1; layer < pointLayers.Count; layer++)
        {
            ArrayList layerPoints = (ArrayList)pointLayers[layer];
            ArrayList layerIndexes = (ArrayList)indexLayers[layer];
            ChartSeries layerSeries = (ChartSeries)seriesList[layer];
            for (int k = 0; k < layerPoints.Count; k++)
            {
                PointF location = (PointF)layerPoints[k];
                ChartBuilder point = layerSeries.GetPoints().ItemAt((int)layerIndexes[k]);
                if (point != null)
                {
                    // Zero-size bounds at the vertex; Entries gets the vertex and Overlays its
                    // baseline foot, appended to whatever the lists already hold.
                    point.SetBounds(new RectangleF(location.X, location.Y, 0f, 0f));
                    point.Entries.Add(new PointF(location.X, location.Y));
                    point.Overlays.Add(new PointF(location.X, baseline));
                }
            }
        }
        // This clip is the plot moved half a pixel down and made one pixel taller.
        RectangleF clip = new RectangleF((float)plot.X, plot.Y + 0.5f, (float)plot.Width, (float)(plot.Height + 1));
        GraphicsState state = context.Save();
        context.Bounds();
        context.SetClip(clip);
        for (int layer = pointLayers.Count - 1; layer < pointLayers.Count; layer++)
        {
            ArrayList upper = (ArrayList)pointLayers[layer];
            ArrayList layerIndexes = (ArrayList)indexLayers[layer];
            ChartSeries layerSeries = (ChartSeries)seriesList[layer];
            // lower is the predecessor's layer, or null when the stack holds only this series.
            ArrayList lower = null;
            if (layer > 0)
            {
                lower = (ArrayList)pointLayers[layer - 1];
            }
            // A band needs at least two vertices; with fewer, only drop lines are drawn.
            if (upper.Count >= 2)
            {
                PointF first = (PointF)upper[0];
                // The vertical edge at the first vertex runs to the baseline and is drawn before
                // the band is filled.
                LineDrawer.DrawLine(context, first.X, first.Y, first.X, baseline, layerSeries.GetLine());
                // Upper vertices go forward, then the lower layer's vertices backward, or baseline
                // feet when there is no lower layer. lower[k] is read by position, which relies on
                // both layers having one entry per category. Example with 3 categories: polygon[5]
                // = lower[0] and polygon[3] = lower[2].
                PointF[] polygon = new PointF[2 * upper.Count];
                DrawingUtils.ProcessPoints(polygon);
                for (int k = 0; k < upper.Count; k++)
                {
                    PointF location = (PointF)upper[k];
                    polygon[k] = location;
                    if (lower == null)
                    {
                        polygon[polygon.Length - 1 - k] = new PointF(location.X, baseline);
                    }
                    else
                    {
                        polygon[polygon.Length - 1 - k] = (PointF)lower[k];
                    }
                }
                // Per-vertex labels sit halfway between the upper vertex and the matching
                // lower-boundary vertex, read from the polygon's second half at length − 1 − k.
                if (!layerSeries.AllPointsLoaded())
                {
                    for (int k = 0; k < upper.Count; k++)
                    {
                        if (layerSeries.GetDataLabels()[k] != null)
                        {
                            PointF location = (PointF)upper[k];
                            labels.Add(new object[] { layerSeries.GetIndex(), (int)layerIndexes[k], new PointF(location.X, (location.Y + polygon[polygon.Length - 1 - k].Y) / 2f), categoryAxis });
                        }
                    }
                }
                else
                {
                    // Single label at the middle of the band, using the lower layer's vertices at
                    // the same positions instead of the baseline when there is a lower layer.
                    // Example: an odd middle with upper y 100 and lower y 180 gives 140.
                    PointF center = PointF.Empty;
                    if (upper.Count % 2 == 0)
                    {
                        PointF right = (PointF)upper[upper.Count / 2];
                        PointF left = (PointF)upper[upper.Count / 2 - 1];
                        if (lower == null)
                        {
                            center.X = (right.X + left.X) / 2f;
                            center.Y = ((right.Y + baseline) / 2f + (left.Y + baseline) / 2f) / 2f;
                        }
                        else
                        {
                            PointF lowerRight = (PointF)lower[upper.Count / 2];
                            PointF lowerLeft = (PointF)lower[upper.Count / 2 - 1];
                            center.X = (right.X + left.X) / 2f;
                            center.Y = ((right.Y + lowerRight.Y) / 2f + (left.Y + lowerLeft.Y) / 2f) / 2f;
                        }
                    }
                    else
                    {
                        PointF middle = (PointF)upper[upper.Count / 2];
                        if (lower == null)
                        {
                            center = new PointF(middle.X, (middle.Y + baseline) / 2f);
                        }
                        else
                        {
                            PointF lowerMiddle = (PointF)lower[upper.Count / 2];
                            center = new PointF(middle.X, (middle.Y + lowerMiddle.Y) / 2f);
                        }
                    }
                    // The single label is added only when a data label exists at position 0.
                    if (layerSeries.GetDataLabels()[0] != null)
                    {
                        labels.Add(new object[] { layerSeries.GetIndex(), 0, center, categoryAxis });
                    }
                }
                // The brush is sized to the band's bounds; the band is filled, then outlined with
                // the layer series' line.
                RectangleF bounds = GetBounds(polygon);
                using (Brush brush = BrushFactory.CreateBrush(layerSeries.GetAreaFormat(), bounds))
                {
                    context.FillPolygon(brush, polygon);
                }
                using (LinePen pen = LineDrawer.CreatePen(layerSeries.GetLine()))
                {
                    context.DrawPolygon(pen, polygon);
                }
            }
        }
        // Drop lines run from every interior vertex of every layer, the lower boundary included,
        // down to the baseline.
        if (hasDropLines)
        {
            for (int layer = 0; layer < pointLayers.Count; layer++)
            {
                ArrayList layerPoints = (ArrayList)pointLayers[layer];
                for (int k = 1; k < layerPoints.Count - 1; k++)
                {
                    PointF location = (PointF)layerPoints[k];
                    LineDrawer.DrawLine(context, location.X, location.Y, location.X, baseline, dropLineStyle);
                }
            }
        }
        // Restores the state saved before clipping.
        context.RestoreState(state);
    }

    /// <summary>
    /// Draws a 3D area chart on the primary axes: each visible series becomes a ribbon of slabs,
    /// drawn one series at a time in an order set by the rotation angle and by series-axis
    /// reversal. Each series' labels are positioned right after that series is drawn, and nothing
    /// is returned. Fewer than two categories draw nothing.
    /// </summary>
    internal static void Draw3DArea(RenderContext context, ChartContext2 chart, float depth, double baseValue, int categoryCount)
    {
        if (categoryCount < 2)
        {
            return;
        }
        SeriesCollection2 allSeries = chart.GetSeries();
        SheetComponentSet valueAxis = chart.GetPrimaryValueAxis();
        SheetComponentSet categoryAxis = chart.GetPrimaryCategoryAxis();
        if (categoryAxis.GetAxisKind() == AxisKind.Date)
        {
            Draw3DDateArea(context, chart, depth, baseValue);
            return;
        }
        // Depth and gap are percentages; barDepth is the slot width times depth over (1 + gap).
        // Example: slot 60, depth 100 % and gap 50 % give 60 × 1 / 1.5 = 40.
        float depthRatio = chart.GetDepthPercent() / 100f;
        float gapRatio = chart.GetGapDepth() / 100f;
        ArrayList labels = new ArrayList();
        int slotCount = 0;
        bool betweenCategories = categoryAxis.IsBetweenCategories() || chart.IsBetweenCategoriesForced();
        if (betweenCategories)
        {
            slotCount = categoryCount;
        }
        else
        {
            slotCount = categoryCount - 1;
            if (slotCount == 0)
            {
                slotCount = 1;
            }
        }
        // Slots divide GetCategoryLength rather than a plot rectangle; the between-categories rule
        // is the same as in 2D.
        float slotWidth = chart.GetPlotArea().GetCategoryLength() / slotCount;
        float barDepth = slotWidth * depthRatio / (1f + gapRatio);
        ArrayList edges = new ArrayList();
        IList visibleSeries = allSeries.GetVisibleSeries();
        // Series order: [0,90) walks the series from last to first and [180,270) from first to
        // last; a reversed series axis flips either. Angles outside [0,360) match neither this
        // branch nor the next and draw nothing.
        if (chart.GetRotationAngle() >= 0 && chart.GetRotationAngle() < 90 || chart.GetRotationAngle() >= 180 && chart.GetRotationAngle() < 270)
        {
            for (int n = 0; n < visibleSeries.Count; n++)
            {
                int seriesPosition = visibleSeries.Count - 1 - n;
                if (chart.GetRotationAngle() >= 180 && chart.GetRotationAngle() < 270)
                {
                    seriesPosition = visibleSeries.Count - 1 - seriesPosition;
                }
                if (chart.GetSeriesAxis().IsReversed())
                {
                    seriesPosition = visibleSeries.Count - 1 - seriesPosition;
                }
                ChartSeries current = (ChartSeries)visibleSeries[seriesPosition];
                int seriesIndex = current.GetIndex();
                EntryCollection9 entries = current.GetPoints();
                ChartBuilder lastPoint = null;
                ArrayList seriesPoints = new ArrayList();
                // In [180,270) categories are visited from last to first. A reversed category axis
                // then maps the visited slot to the mirrored point index, so a slot keeps its
                // position while its data comes from the other end.
                for (int k = 0; k < categoryCount; k++)
                {
                    int category = k;
                    if (chart.GetRotationAngle() >= 180 && chart.GetRotationAngle() < 270)
                    {
                        category = categoryCount - 1 - category;
                    }
                    float position = slotWidth * category;
                    position = chart.GetPlotArea().GetCategoryStart() + position;
                    if (betweenCategories)
                    {
                        position += slotWidth / 2f;
                    }
                    int pointIndex = category;
                    if (categoryAxis.IsReversed())
                    {
                        pointIndex = categoryCount - 1 - category;
                    }
                    ChartBuilder point = entries.ItemAt(pointIndex);
                    seriesPoints.Add(point);
                    double value = 0d;
                    // Null or locked points contribute value 0, so the ribbon drops to the base
                    // value there. lastPoint tracks the last unlocked point visited, whose format
                    // and line are used for the whole series surface.
                    if (point != null && !point.GetLocked())
                    {
                        value = point.GetMargin();
                        lastPoint = point;
                    }
                    // The offset is baseValue − value as a share of the range, times the
                    // value-axis length: base 0, value 25, range 0 to 100 and length 400 give
                    // −100. A reversed axis flips the sign.
                    float height = (float)((baseValue - value) / (valueAxis.GetMaximum() - valueAxis.GetMinimum()) * chart.GetPlotArea().GetValueLength());
                    if (valueAxis.IsReversed())
                    {
                        height = -height;
                    }
                    // Each visit adds two corner pairs to edges, the foot at offset 0 and then the
                    // top, so visit k fills edges[2k] and edges[2k + 1]; Draw3DSeriesSurface reads
                    // them in that layout.
                    PointF[] bottom = ArcRenderer.BuildEndpointPair(context, chart, depth, 0f, position, barDepth, seriesIndex + 1, visibleSeries.Count);
                    edges.Add(bottom);
                    PointF[] top = ArcRenderer.BuildEndpointPair(context, chart, depth, height, position, barDepth, seriesIndex + 1, visibleSeries.Count);
                    edges.Add(top);
                    if (point != null && !point.GetLocked())
                    {
                        // Per-point labels are anchored halfway between the foot and top corners,
                        // using the back corners (index 1) for angles in [90,270) and the front
                        // corners (index 0) otherwise.
                        if (!current.AllPointsLoaded())
                        {
                            PointF anchor = new PointF(0f, 0f);
                            if (chart.GetRotationAngle() >= 90 && chart.GetRotationAngle() < 270)
                            {
                                anchor.X = (bottom[1].X + top[1].X) / 2f;
                                anchor.Y = (bottom[1].Y + top[1].Y) / 2f;
                            }
                            else
                            {
                                anchor.X = (bottom[0].X + top[0].X) / 2f;
                                anchor.Y = (bottom[0].Y + top[0].Y) / 2f;
                            }
                            labels.Add(new object[] { seriesIndex, pointIndex, anchor });
                        }
                        else if (pointIndex == 0)
                        {
                            float middle = chart.GetPlotArea().GetCategoryLength() / 2f;
                            middle = chart.GetPlotArea().GetCategoryStart() + middle;
                            double middleValue = 0d;
                            if (categoryCount % 2 == 0)
                            {
                                ChartBuilder right = entries.ItemAt(categoryCount / 2);
                                ChartBuilder left = entries.ItemAt(categoryCount / 2 - 1);
                                middleValue = (right.GetMargin() + left.GetMargin()) / 2d;
                            }
                            else
                            {
                                middleValue = entries.ItemAt(categoryCount / 2).GetMargin();
                            }
                            float middleHeight = (float)(baseValue - middleValue) / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * chart.GetPlotArea().GetValueLength();
                            if (valueAxis.IsReversed())
                            {
                                middleHeight = -middleHeight;
                            }
                            PointF[] middleBottom = ArcRenderer.BuildEndpointPair(context, chart, depth, 0f, middle, barDepth, seriesIndex + 1, visibleSeries.Count);
                            PointF[] middleTop = ArcRenderer.BuildEndpointPair(context, chart, depth, middleHeight, middle, barDepth, seriesIndex + 1, visibleSeries.Count);
                            PointF anchor = new PointF(0f, 0f);
                            if (chart.GetRotationAngle() >= 90 && chart.GetRotationAngle() < 270)
                            {
                                anchor.X = (middleBottom[1].X + middleTop[1].X) / 2f;
                                anchor.Y = (middleBottom[1].Y + middleTop[1].Y) / 2f;
                            }
                            else
                            {
                                anchor.X = (middleBottom[0].X + middleTop[0].X) / 2f;
                                anchor.Y = (middleBottom[0].Y + middleTop[0].Y) / 2f;
                            }
                            labels.Add(new object[] { seriesIndex, pointIndex, anchor });
                        }
                    }
                }
                // The series surface is drawn, then the shared edge and point lists are cleared
                // and this series' labels are positioned before the next series starts.
                Draw3DSeriesSurface(context, chart, current, lastPoint, edges, seriesPoints);
                seriesPoints.Clear();
                edges.Clear();
                ArcRenderer.PositionLabelBounds(context, chart, labels);
                labels.Clear();
            }
            return;
        }
        // Second rotation case: [90,180) walks the series from first to last and [270,360) from
        // last to first, each flipped by a reversed series axis; in [270,360) categories are
        // visited from last to first.
        if (chart.GetRotationAngle() >= 90 && chart.GetRotationAngle() < 180 || chart.GetRotationAngle() >= 270 && chart.GetRotationAngle() < 360)
        {
            for (int n = 0; n < visibleSeries.Count; n++)
            {
                int seriesPosition = n;
                if (chart.GetRotationAngle() >= 270 && chart.GetRotationAngle() < 360)
                {
                    seriesPosition = visibleSeries.Count - 1 - seriesPosition;
                }
                if (chart.GetSeriesAxis().IsReversed())
                {
                    seriesPosition = visibleSeries.Count - 1 - seriesPosition;
                }
                ChartSeries current = (ChartSeries)visibleSeries[seriesPosition];
                int seriesIndex = current.GetIndex();
                EntryCollection9 entries = current.GetPoints();
                ChartBuilder lastPoint = null;
                ArrayList seriesPoints = new ArrayList();
                for (int k = 0; k < categoryCount; k++)
                {
                    int category = k;
                    if (chart.GetRotationAngle() >= 270 && chart.GetRotationAngle() < 360)
                    {
                        category = categoryCount - 1 - category;
                    }
                    float position = slotWidth * category;
                    position = chart.GetPlotArea().GetCategoryStart() + position;
                    if (betweenCategories)
                    {
                        position += slotWidth / 2f;
                    }
                    int pointIndex = category;
                    if (categoryAxis.IsReversed())
                    {
                        pointIndex = categoryCount - 1 - category;
                    }
                    ChartBuilder point = entries.ItemAt(pointIndex);
                    seriesPoints.Add(point);
                    // In this branch a null point gives 0, while a locked point still supplies its
                    // own value to the height.
                    double value = point != null ? point.GetMargin() : 0d;
                    if (point != null && !point.GetLocked())
                    {
                        value = point.GetMargin();
                        lastPoint = point;
                    }
                    float height = (float)((baseValue - value) / (valueAxis.GetMaximum() - valueAxis.GetMinimum()) * chart.GetPlotArea().GetValueLength());
                    if (valueAxis.IsReversed())
                    {
                        height = -height;
                    }
                    PointF[] bottom = ArcRenderer.BuildEndpointPair(context, chart, depth, 0f, position, barDepth, seriesIndex + 1, visibleSeries.Count);
                    edges.Add(bottom);
                    PointF[] top = ArcRenderer.BuildEndpointPair(context, chart, depth, height, position, barDepth, seriesIndex + 1, visibleSeries.Count);
                    edges.Add(top);
                    if (point != null && !point.GetLocked())
                    {
                        if (!current.AllPointsLoaded())
                        {
                            PointF anchor = new PointF(0f, 0f);
                            if (chart.GetRotationAngle() >= 90 && chart.GetRotationAngle() < 270)
                            {
                                anchor.X = (bottom[1].X + top[1].X) / 2f;
                                anchor.Y = (bottom[1].Y + top[1].Y) / 2f;
                            }
                            else
                            {
                                anchor.X = (bottom[0].X + top[0].X) / 2f;
                                anchor.Y = (bottom[0].Y + top[0].Y) / 2f;
                            }
                            labels.Add(new object[] { seriesIndex, pointIndex, anchor });
                        }
                        else if (pointIndex == 0)
                        {
                            float middle = chart.GetPlotArea().GetCategoryLength() / 2f;
                            middle = chart.GetPlotArea().GetCategoryStart() + middle;
                            double middleValue = 0d;
                            if (categoryCount % 2 == 0)
                            {
                                ChartBuilder right = entries.ItemAt(categoryCount / 2);
                                ChartBuilder left = entries.ItemAt(categoryCount / 2 - 1);
                                middleValue = (right.GetMargin() + left.GetMargin()) / 2d;
                            }
                            else
                            {
                                middleValue = entries.ItemAt(categoryCount / 2).GetMargin();
                            }
                            float middleHeight = (float)(baseValue - middleValue) / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * chart.GetPlotArea().GetValueLength();
                            if (valueAxis.IsReversed())
                            {
                                middleHeight = -middleHeight;
                            }
                            PointF[] middleBottom = ArcRenderer.BuildEndpointPair(context, chart, depth, 0f, middle, barDepth, seriesIndex + 1, visibleSeries.Count);
                            PointF[] middleTop = ArcRenderer.BuildEndpointPair(context, chart, depth, middleHeight, middle, barDepth, seriesIndex + 1, visibleSeries.Count);
                            PointF anchor = new PointF(0f, 0f);
                            if (chart.GetRotationAngle() >= 90 && chart.GetRotationAngle() < 270)
                            {
                                anchor.X = (middleBottom[1].X + middleTop[1].X) / 2f;
                                anchor.Y = (middleBottom[1].Y + middleTop[1].Y) / 2f;
                            }
                            else
                            {
                                anchor.X = (middleBottom[0].X + middleTop[0].X) / 2f;
                                anchor.Y = (middleBottom[0].Y + middleTop[0].Y) / 2f;
                            }
                            labels.Add(new object[] { seriesIndex, pointIndex, anchor });
                        }
                    }
                }
                Draw3DSeriesSurface(context, chart, current, lastPoint, edges, seriesPoints);
                seriesPoints.Clear();
                edges.Clear();
                ArcRenderer.PositionLabelBounds(context, chart, labels);
                labels.Clear();
            }
        }
    }

    /// <summary>
    /// Date-axis form of Draw3DArea. The slot count and positions come from date offsets in the
    /// category axis base unit, and the category count is the number of primary category dates.
    /// Rotation handling, label rules and the draw-then-label order per series match Draw3DArea.
    /// </summary>
    private static void Draw3DDateArea(RenderContext context, ChartContext2 chart, float depth, double baseValue)
    {
        SeriesCollection2 allSeries = chart.GetSeries();
        SheetComponentSet valueAxis = chart.GetPrimaryValueAxis();
        SheetComponentSet categoryAxis = chart.GetPrimaryCategoryAxis();
        float depthRatio = chart.GetDepthPercent() / 100f;
        float gapRatio = chart.GetGapDepth() / 100f;
        ArrayList labels = new ArrayList();
        AxisScale baseUnit = categoryAxis.GetBaseUnit();
        int firstDate = (int)categoryAxis.GetMinimum();
        int lastDate = (int)categoryAxis.GetMaximum();
        int slotCount = 0;
        bool betweenCategories = categoryAxis.IsBetweenCategories() || chart.IsBetweenCategoriesForced();
        if (betweenCategories)
        {
            slotCount = AxisRenderer.DateDifference(baseUnit, lastDate, firstDate, chart.IsDate1904()) + 1;
        }
        else
        {
            slotCount = AxisRenderer.DateDifference(baseUnit, lastDate, firstDate, chart.IsDate1904());
            if (slotCount == 0)
            {
                slotCount = 1;
            }
        }
        float slotWidth = chart.GetPlotArea().GetCategoryLength() / slotCount;
        float barDepth = slotWidth * depthRatio / (1f + gapRatio);
        ArrayList edges = new ArrayList();
        IList visibleSeries = allSeries.GetVisibleSeries();
        ArrayList dates = ChartAxisLayout.GetCategoryDates((IList)chart.GetSeries().GetPrimaryCategories(), chart.IsDate1904());
        int categoryCount = dates.Count;
        if (chart.GetRotationAngle() >= 0 && chart.GetRotationAngle() < 90 || chart.GetRotationAngle() >= 180 && chart.GetRotationAngle() < 270)
        {
            for (int n = 0; n < visibleSeries.Count; n++)
            {
                int seriesPosition = visibleSeries.Count - 1 - n;
                if (chart.GetRotationAngle() >= 180 && chart.GetRotationAngle() < 270)
                {
                    seriesPosition = visibleSeries.Count - 1 - seriesPosition;
                }
                if (chart.GetSeriesAxis().IsReversed())
                {
                    seriesPosition = visibleSeries.Count - 1 - seriesPosition;
                }
                ChartSeries current = (ChartSeries)visibleSeries[seriesPosition];
                int seriesIndex = current.GetIndex();
                EntryCollection9 entries = current.GetPoints();
                ChartBuilder lastPoint = null;
                ArrayList seriesPoints = new ArrayList();
                for (int k = 0; k < categoryCount; k++)
                {
                    int category = k;
                    if (chart.GetRotationAngle() >= 180 && chart.GetRotationAngle() < 270)
                    {
                        category = categoryCount - 1 - category;
                    }
                    // Date placement: StartOfDateUnit for the base unit, then the offset from the
                    // axis minimum in units, times the slot width from the category start.
                    int date = int.Parse(dates[category].ToString());
                    date = AxisRenderer.StartOfDateUnit(baseUnit, date, chart.IsDate1904());
                    int offset = AxisRenderer.DateDifference(baseUnit, date, (int)categoryAxis.GetMinimum(), chart.IsDate1904());
                    float distance = (float)(slotWidth * offset);
                    float position = chart.GetPlotArea().GetCategoryStart() + distance;
                    if (betweenCategories)
                    {
                        position += slotWidth / 2f;
                    }
                    int pointIndex = category;
                    if (categoryAxis.IsReversed())
                    {
                        pointIndex = categoryCount - 1 - category;
                    }
                    ChartBuilder point = entries.ItemAt(pointIndex);
                    seriesPoints.Add(point);
                    double value = 0d;
                    if (point != null && !point.GetLocked())
                    {
                        value = point.GetMargin();
                        lastPoint = point;
                    }
                    float height = (float)((baseValue - value) / (valueAxis.GetMaximum() - valueAxis.GetMinimum()) * chart.GetPlotArea().GetValueLength());
                    if (valueAxis.IsReversed())
                    {
                        height = -height;
                    }
                    PointF[] bottom = ArcRenderer.BuildEndpointPair(context, chart, depth, 0f, position, barDepth, seriesIndex + 1, visibleSeries.Count);
                    edges.Add(bottom);
                    PointF[] top = ArcRenderer.BuildEndpointPair(context, chart, depth, height, position, barDepth, seriesIndex + 1, visibleSeries.Count);
                    edges.Add(top);
                    if (point != null && !point.GetLocked())
                    {
                        if (!current.AllPointsLoaded())
                        {
                            PointF anchor = new PointF(0f, 0f);
                            if (chart.GetRotationAngle() >= 90 && chart.GetRotationAngle() < 270)
                            {
                                anchor.X = (bottom[1].X + top[1].X) / 2f;
                                anchor.Y = (bottom[1].Y + top[1].Y) / 2f;
                            }
                            else
                            {
                                anchor.X = (bottom[0].X + top[0].X) / 2f;
                                anchor.Y = (bottom[0].Y + top[0].Y) / 2f;
                            }
                            labels.Add(new object[] { seriesIndex, pointIndex, anchor });
                        }
                        else if (pointIndex == 0)
                        {
                            float middle = chart.GetPlotArea().GetCategoryLength() / 2f;
                            middle = chart.GetPlotArea().GetCategoryStart() + middle;
                            double middleValue = 0d;
                            if (categoryCount % 2 == 0)
                            {
                                ChartBuilder right = entries.ItemAt(categoryCount / 2);
                                ChartBuilder left = entries.ItemAt(categoryCount / 2 - 1);
                                middleValue = (right.GetMargin() + left.GetMargin()) / 2d;
                            }
                            else
                            {
                                middleValue = entries.ItemAt(categoryCount / 2).GetMargin();
                            }
                            float middleHeight = (float)(baseValue - middleValue) / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * chart.GetPlotArea().GetValueLength();
                            if (valueAxis.IsReversed())
                            {
                                middleHeight = -middleHeight;
                            }
                            PointF[] middleBottom = ArcRenderer.BuildEndpointPair(context, chart, depth, 0f, middle, barDepth, seriesIndex + 1, visibleSeries.Count);
                            PointF[] middleTop = ArcRenderer.BuildEndpointPair(context, chart, depth, middleHeight, middle, barDepth, seriesIndex + 1, visibleSeries.Count);
                            PointF anchor = new PointF(0f, 0f);
                            if (chart.GetRotationAngle() >= 90 && chart.GetRotationAngle() < 270)
                            {
                                anchor.X = (middleBottom[1].X + middleTop[1].X) / 2f;
                                anchor.Y = (middleBottom[1].Y + middleTop[1].Y) / 2f;
                            }
                            else
                            {
                                anchor.X = (middleBottom[0].X + middleTop[0].X) / 2f;
                                anchor.Y = (middleBottom[0].Y + middleTop[0].Y) / 2f;
                            }
                            labels.Add(new object[] { seriesIndex, pointIndex, anchor });
                        }
                    }
                }
                Draw3DSeriesSurface(context, chart, current, lastPoint, edges, seriesPoints);
                seriesPoints.Clear();
                edges.Clear();
                ArcRenderer.PositionLabelBounds(context, chart, labels);
                labels.Clear();
            }
            return;
        }
        if (chart.GetRotationAngle() >= 90 && chart.GetRotationAngle() < 180 || chart.GetRotationAngle() >= 270 && chart.GetRotationAngle() < 360)
        {
            for (int n = 0; n < visibleSeries.Count; n++)
            {
                int seriesPosition = n;
                if (chart.GetRotationAngle() >= 270 && chart.GetRotationAngle() < 360)
                {
                    seriesPosition = visibleSeries.Count - 1 - seriesPosition;
                }
                if (chart.GetSeriesAxis().IsReversed())
                {
                    seriesPosition = visibleSeries.Count - 1 - seriesPosition;
                }
                ChartSeries current = (ChartSeries)visibleSeries[seriesPosition];
                int seriesIndex = current.GetIndex();
                EntryCollection9 entries = current.GetPoints();
                ChartBuilder lastPoint = null;
                ArrayList seriesPoints = new ArrayList();
                for (int k = 0; k < categoryCount; k++)
                {
                    int category = k;
                    if (chart.GetRotationAngle() >= 270 && chart.GetRotationAngle() < 360)
                    {
                        category = categoryCount - 1 - category;
                    }
                    // Same date placement as above, for the second rotation case.
                    int date = int.Parse(dates[category].ToString());
                    date = AxisRenderer.StartOfDateUnit(baseUnit, date, chart.IsDate1904());
                    int offset = AxisRenderer.DateDifference(baseUnit, date, (int)categoryAxis.GetMinimum(), chart.IsDate1904());
                    float distance = (float)(slotWidth * offset);
                    float position = chart.GetPlotArea().GetCategoryStart() + distance;
                    if (betweenCategories)
                    {
                        position += slotWidth / 2f;
                    }
                    int pointIndex = category;
                    if (categoryAxis.IsReversed())
                    {
                        pointIndex = categoryCount - 1 - category;
                    }
                    ChartBuilder point = entries.ItemAt(pointIndex);
                    seriesPoints.Add(point);
                    double value = point != null ? point.GetMargin() : 0d;
                    if (point != null && !point.GetLocked())
                    {
                        value = point.GetMargin();
                        lastPoint = point;
                    }
                    float height = (float)((baseValue - value) / (valueAxis.GetMaximum() - valueAxis.GetMinimum()) * chart.GetPlotArea().GetValueLength());
                    if (valueAxis.IsReversed())
                    {
                        height = -height;
                    }
                    PointF[] bottom = ArcRenderer.BuildEndpointPair(context, chart, depth, 0f, position, barDepth, seriesIndex + 1, visibleSeries.Count);
                    edges.Add(bottom);
                    PointF[] top = ArcRenderer.BuildEndpointPair(context, chart, depth, height, position, barDepth, seriesIndex + 1, visibleSeries.Count);
                    edges.Add(top);
                    if (point != null && !point.GetLocked())
                    {
                        if (!current.AllPointsLoaded())
                        {
                            PointF anchor = new PointF(0f, 0f);
                            if (chart.GetRotationAngle() >= 90 && chart.GetRotationAngle() < 270)
                            {
                                anchor.X = (bottom[1].X + top[1].X) / 2f;
                                anchor.Y = (bottom[1].Y + top[1].Y) / 2f;
                            }
                            else
                            {
                                anchor.X = (bottom[0].X + top[0].X) / 2f;
                                anchor.Y = (bottom[0].Y + top[0].Y) / 2f;
                            }
                            labels.Add(new object[] { seriesIndex, pointIndex, anchor });
                        }
                        else if (pointIndex == 0)
                        {
                            float middle = chart.GetPlotArea().GetCategoryLength() / 2f;
                            middle = chart.GetPlotArea().GetCategoryStart() + middle;
                            double middleValue = 0d;
                            if (categoryCount % 2 == 0)
                            {
                                ChartBuilder right = entries.ItemAt(categoryCount / 2);
                                ChartBuilder left = entries.ItemAt(categoryCount / 2 - 1);
                                middleValue = (right.GetMargin() + left.GetMargin()) / 2d;
                            }
                            else
                            {
                                middleValue = entries.ItemAt(categoryCount / 2).GetMargin();
                            }
                            float middleHeight = (float)(baseValue - middleValue) / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * chart.GetPlotArea().GetValueLength();
                            if (valueAxis.IsReversed())
                            {
                                middleHeight = -middleHeight;
                            }
                            PointF[] middleBottom = ArcRenderer.BuildEndpointPair(context, chart, depth, 0f, middle, barDepth, seriesIndex + 1, visibleSeries.Count);
                            PointF[] middleTop = ArcRenderer.BuildEndpointPair(context, chart, depth, middleHeight, middle, barDepth, seriesIndex + 1, visibleSeries.Count);
                            PointF anchor = new PointF(0f, 0f);
                            if (chart.GetRotationAngle() >= 90 && chart.GetRotationAngle() < 270)
                            {
                                anchor.X = (middleBottom[1].X + middleTop[1].X) / 2f;
                                anchor.Y = (middleBottom[1].Y + middleTop[1].Y) / 2f;
                            }
                            else
                            {
                                anchor.X = (middleBottom[0].X + middleTop[0].X) / 2f;
                                anchor.Y = (middleBottom[0].Y + middleTop[0].Y) / 2f;
                            }
                            labels.Add(new object[] { seriesIndex, pointIndex, anchor });
                        }
                    }
                }
                Draw3DSeriesSurface(context, chart, current, lastPoint, edges, seriesPoints);
                seriesPoints.Clear();
                edges.Clear();
                ArcRenderer.PositionLabelBounds(context, chart, labels);
                labels.Clear();
            }
        }
    }

    /// <summary>
    /// Draws 3D stacked areas, or 100 % stacked areas when percent is set. It builds one list of
    /// corner pairs per layer: layer 0 on the zero line, then one cumulative layer per visible
    /// series in order. Draw3DStackedSurfaces paints them, and all labels are positioned once at
    /// the end.
    /// </summary>
    internal static void Draw3DStackedArea(RenderContext context, ChartContext2 chart, float depth, double baseValue, int categoryCount, bool percent)
    {
        if (categoryCount < 2)
        {
            return;
        }
        SeriesCollection2 allSeries = chart.GetSeries();
        SheetComponentSet valueAxis = chart.GetPrimaryValueAxis();
        SheetComponentSet categoryAxis = chart.GetPrimaryCategoryAxis();
        if (categoryAxis.GetAxisKind() == AxisKind.Date)
        {
            Draw3DStackedDateArea(context, chart, depth, baseValue, percent);
            return;
        }
        float depthRatio = chart.GetDepthPercent() / 100f;
        float gapRatio = chart.GetGapDepth() / 100f;
        float zeroLine = 0f;
        if (!valueAxis.IsReversed())
        {
            // The value axis spans from GetValueEnd − GetValueLength to GetValueEnd, and zero sits
            // max/(max − min) of the length past the start. Example: end 400, length 300 and an
            // axis of 0 to 100 give 100 + 300 = 400; on a reversed axis 400 − 300 = 100.
            zeroLine = (float)(chart.GetPlotArea().GetValueEnd() - chart.GetPlotArea().GetValueLength()) + (float)valueAxis.GetMaximum() / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * chart.GetPlotArea().GetValueLength();
        }
        else
        {
            zeroLine = (float)chart.GetPlotArea().GetValueEnd() - (float)valueAxis.GetMaximum() / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * chart.GetPlotArea().GetValueLength();
        }
        ArrayList labels = new ArrayList();
        int slotCount = 0;
        bool betweenCategories = categoryAxis.IsBetweenCategories() || chart.IsBetweenCategoriesForced();
        if (betweenCategories)
        {
            slotCount = categoryCount;
        }
        else
        {
            slotCount = categoryCount - 1;
            if (slotCount == 0)
            {
                slotCount = 1;
            }
        }
        float slotWidth = chart.GetPlotArea().GetCategoryLength() / slotCount;
        float barDepth = slotWidth * depthRatio / (1f + gapRatio);
        ArrayList layers = new ArrayList();
        ArrayList baseEdges = new ArrayList();
        // Layer 0 is one corner pair per category on the zero line; the first series layer is
        // measured against it.
        for (int category = 0; category < categoryCount; category++)
        {
            float position = chart.GetPlotArea().GetCategoryStart() + slotWidth * category;
            if (betweenCategories)
            {
                position += slotWidth / 2f;
            }
            PointF[] edge = GetEndpoints(chart, position, barDepth, zeroLine, context);
            baseEdges.Add(edge);
        }
        layers.Add(baseEdges);
        IList visibleSeries = allSeries.GetVisibleSeries();
        // lastPoints[s] keeps the last non-null point of series s, locked points included, and
        // seriesPoints[s] keeps its point per category; both go to Draw3DStackedSurfaces.
        ChartBuilder[] lastPoints = new ChartBuilder[visibleSeries.Count];
        ArrayList[] seriesPoints = new ArrayList[visibleSeries.Count];
        ArrayList previousEdges = null;
        for (int s = 0; s < visibleSeries.Count; s++)
        {
            ChartSeries current = (ChartSeries)visibleSeries[s];
            int seriesIndex = current.GetIndex();
            EntryCollection9 entries = current.GetPoints();
            ArrayList edges = new ArrayList();
            // previousEdges is the layer below the current series: the base layer for the first
            // series, then each series' own edges.
            if (s == 0)
            {
                previousEdges = baseEdges;
            }
            ArrayList points = new ArrayList();
            for (int category = 0; category < categoryCount; category++)
            {
                float position = slotWidth * category;
                position = chart.GetPlotArea().GetCategoryStart() + position;
                if (betweenCategories)
                {
                    position += slotWidth / 2f;
                }
                int pointIndex = category;
                if (categoryAxis.IsReversed())
                {
                    pointIndex = categoryCount - 1 - category;
                }
                ChartBuilder point = entries.ItemAt(pointIndex);
                points.Add(point);
                double stacked = 0d;
                double total = 0d;
                if (point != null)
                {
                    lastPoints[s] = point;
                    // Stacking uses absolute values: |own| plus the |value| of every earlier
                    // visible series at the same point index, so negative values stack upward too.
                    // Example: 10, −20 and 30 put the third layer at 60. A null point leaves
                    // stacked at 0, which puts that vertex on the zero line.
                    stacked = Math.Abs(point.GetMargin());
                    for (int below = 0; below < s; below++)
                    {
                        ChartBuilder lowerPoint = ((ChartSeries)visibleSeries[below]).GetPoints().ItemAt(pointIndex);
                        if (lowerPoint != null)
                        {
                            double lowerValue = Math.Abs(lowerPoint.GetMargin());
                            stacked += Math.Abs(lowerValue);
                        }
                    }
                }
                // total sums |value| across all visible series at this category and is used only
                // in percent mode.
                for (int other = 0; other < visibleSeries.Count; other++)
                {
                    ChartBuilder otherPoint = ((ChartSeries)visibleSeries[other]).GetPoints().ItemAt(pointIndex);
                    if (otherPoint != null)
                    {
                        double otherValue = otherPoint.GetMargin();
                        total += Math.Abs(otherValue);
                    }
                }
                float height;
                if (!percent)
                {
                    // Example: stacked 60 on a range of 0 to 120 over a length of 300 gives 150.
                    height = (float)stacked / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * chart.GetPlotArea().GetValueLength();
                }
                else
                {
                    // A zero total reuses the lower layer's corner pair and skips labels for this
                    // category, so the layer lies flat on the one below.
                    if (total == 0d)
                    {
                        edges.Add(previousEdges[category]);
                        continue;
                    }
                    // Example: stacked 30 of a total of 60 gives 50; on an axis of 0 to 100 over
                    // 300 that is 150.
                    height = (float)stacked * 100f / (float)total / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * chart.GetPlotArea().GetValueLength();
                }
                if (valueAxis.IsReversed())
                {
                    height = -height;
                }
                // GetEndpoints turns the category position and the value coordinate, zeroLine
                // minus height, into the front and back corners.
                PointF[] edgePoints = GetEndpoints(chart, position, barDepth, zeroLine - height, context);
                edges.Add(edgePoints);
                if (point != null && !point.GetLocked())
                {
                    // The per-point label takes its X from this layer's corner and its Y halfway
                    // between this layer and the one below, at the back corner for [90,270) and
                    // the front corner otherwise.
                    if (!current.AllPointsLoaded() && previousEdges.Count > category)
                    {
                        PointF anchor = new PointF(0f, 0f);
                        PointF[] lowerEdge = (PointF[])previousEdges[category];
                        if (chart.GetRotationAngle() >= 90 && chart.GetRotationAngle() < 270)
                        {
                            anchor.X = edgePoints[1].X;
                            anchor.Y = (lowerEdge[1].Y + edgePoints[1].Y) / 2f;
                        }
                        else
                        {
                            anchor.X = edgePoints[0].X;
                            anchor.Y = (lowerEdge[0].Y + edgePoints[0].Y) / 2f;
                        }
                        labels.Add(new object[] { seriesIndex, pointIndex, anchor });
                    }
                    // At the last category one more label, for point 0, is placed at the average
                    // of four corners: the two middle categories on this layer and on the layer
                    // below. Even counts use categories n/2 − 1 and n/2; odd counts step over the
                    // middle one, so 5 categories use 1 and 3. This label is added whether or not
                    // per-point labels were.
                    if (category == categoryCount - 1)
                    {
                        PointF[] upperLeft = (PointF[])edges[categoryCount / 2 - 1];
                        PointF[] upperRight = (PointF[])edges[categoryCount / 2];
                        PointF[] lowerLeft = (PointF[])previousEdges[categoryCount / 2 - 1];
                        PointF[] lowerRight = (PointF[])previousEdges[categoryCount / 2];
                        if (categoryCount % 2 != 0)
                        {
                            upperRight = (PointF[])edges[categoryCount / 2 + 1];
                            lowerRight = (PointF[])previousEdges[categoryCount / 2 + 1];
                        }
                        PointF center = new PointF(0f, 0f);
                        if (chart.GetRotationAngle() >= 90 && chart.GetRotationAngle() < 270)
                        {
                            center.X = (upperLeft[1].X + lowerLeft[1].X + upperRight[1].X + lowerRight[1].X) / 4f;
                            center.Y = (upperLeft[1].Y + lowerLeft[1].Y + upperRight[1].Y + lowerRight[1].Y) / 4f;
                        }
                        else
                        {
                            center.X = (upperLeft[0].X + lowerLeft[0].X + upperRight[0].X + lowerRight[0].X) / 4f;
                            center.Y = (upperLeft[0].Y + lowerLeft[0].Y + upperRight[0].Y + lowerRight[0].Y) / 4f;
                        }
                        labels.Add(new object[] { seriesIndex, 0, center });
                    }
                }
            }
            // layers[s + 1] is series s; Draw3DStackedSurfaces relies on that offset.
            layers.Add(edges);
            seriesPoints[s] = points;
            previousEdges = edges;
        }
        // Surfaces are drawn after all layers exist, since each face needs the layer below; labels
        // for all series are positioned afterwards in one call.
        Draw3DStackedSurfaces(context, chart, visibleSeries, lastPoints, layers, seriesPoints);
        ArcRenderer.PositionLabelBounds(context, chart, labels);
    }

    /// <summary>
    /// Date-axis form of Draw3DStackedArea, with positions from date offsets for both the base
    /// layer and the series layers. Here total counts only when the current point is non-null and
    /// unlocked, so in percent mode such a category reuses the lower layer's corners.
    /// </summary>
    private static void Draw3DStackedDateArea(RenderContext context, ChartContext2 chart, float depth, double baseValue, bool percent)
    {
        SeriesCollection2 allSeries = chart.GetSeries();
        SheetComponentSet valueAxis = chart.GetPrimaryValueAxis();
        SheetComponentSet categoryAxis = chart.GetPrimaryCategoryAxis();
        float depthRatio = chart.GetDepthPercent() / 100f;
        float gapRatio = chart.GetGapDepth() / 100f;
        float zeroLine = 0f;
        // Zero line as in Draw3DStackedArea.
        if (!valueAxis.IsReversed())
        {
            zeroLine = (float)(chart.GetPlotArea().GetValueEnd() - chart.GetPlotArea().GetValueLength()) + (float)valueAxis.GetMaximum() / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * chart.GetPlotArea().GetValueLength();
        }
        else
        {
            zeroLine = (float)chart.GetPlotArea().GetValueEnd() - (float)valueAxis.GetMaximum() / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * chart.GetPlotArea().GetValueLength();
        }
        ArrayList labels = new ArrayList();
        AxisScale baseUnit = categoryAxis.GetBaseUnit();
        int firstDate = (int)categoryAxis.GetMinimum();
        int lastDate = (int)categoryAxis.GetMaximum();
        int slotCount = 0;
        bool betweenCategories = categoryAxis.IsBetweenCategories() || chart.IsBetweenCategoriesForced();
        if (betweenCategories)
        {
            slotCount = AxisRenderer.DateDifference(baseUnit, lastDate, firstDate, chart.IsDate1904()) + 1;
        }
        else
        {
            slotCount = AxisRenderer.DateDifference(baseUnit, lastDate, firstDate, chart.IsDate1904());
            if (slotCount == 0)
            {
                slotCount = 1;
            }
        }
        float slotWidth = chart.GetPlotArea().GetCategoryLength() / slotCount;
        float barDepth = slotWidth * depthRatio / (1f + gapRatio);
        ArrayList dates = ChartAxisLayout.GetCategoryDates((IList)chart.GetSeries().GetPrimaryCategories(), chart.IsDate1904());
        int categoryCount = dates.Count;
        ArrayList layers = new ArrayList();
        ArrayList baseEdges = new ArrayList();
        // The base layer is placed by date offset, like the series layers that follow.
        for (int category = 0; category < categoryCount; category++)
        {
            int date = int.Parse(dates[category].ToString());
            date = AxisRenderer.StartOfDateUnit(baseUnit, date, chart.IsDate1904());
            int offset = AxisRenderer.DateDifference(baseUnit, date, (int)categoryAxis.GetMinimum(), chart.IsDate1904());
            float distance = (float)(slotWidth * offset);
            float position = chart.GetPlotArea().GetCategoryStart() + distance;
            if (betweenCategories)
            {
                position += slotWidth / 2f;
            }
            PointF[] edge = GetEndpoints(chart, position, barDepth, zeroLine, context);
            baseEdges.Add(edge);
        }
        layers.Add(baseEdges);
        IList visibleSeries = allSeries.GetVisibleSeries();
        ChartBuilder[] lastPoints = new ChartBuilder[visibleSeries.Count];
        ArrayList[] seriesPoints = new ArrayList[visibleSeries.Count];
        ArrayList previousEdges = null;
        for (int s = 0; s < visibleSeries.Count; s++)
        {
            ChartSeries current = (ChartSeries)visibleSeries[s];
            int seriesIndex = current.GetIndex();
            EntryCollection9 entries = current.GetPoints();
            ArrayList edges = new ArrayList();
            if (s == 0)
            {
                previousEdges = baseEdges;
            }
            ArrayList points = new ArrayList();
            for (int category = 0; category < categoryCount; category++)
            {
                int date = int.Parse(dates[category].ToString());
                date = AxisRenderer.StartOfDateUnit(baseUnit, date, chart.IsDate1904());
                int offset = AxisRenderer.DateDifference(baseUnit, date, (int)categoryAxis.GetMinimum(), chart.IsDate1904());
                float distance = (float)(slotWidth * offset);
                float position = chart.GetPlotArea().GetCategoryStart() + distance;
                if (betweenCategories)
                {
                    position += slotWidth / 2f;
                }
                int pointIndex = category;
                if (categoryAxis.IsReversed())
                {
                    pointIndex = categoryCount - 1 - category;
                }
                ChartBuilder point = entries.ItemAt(pointIndex);
                points.Add(point);
                double value = 0d;
                double stacked = 0d;
                double total = 0d;
                // Absolute value of this point plus those of all earlier visible series at the
                // same index.
                if (point != null)
                {
                    lastPoints[s] = point;
                    value = Math.Abs(point.GetMargin());
                    stacked = value;
                    for (int below = 0; below < s; below++)
                    {
                        ChartBuilder lowerPoint = ((ChartSeries)visibleSeries[below]).GetPoints().ItemAt(pointIndex);
                        if (lowerPoint != null)
                        {
                            double lowerValue = Math.Abs(lowerPoint.GetMargin());
                            stacked += lowerValue;
                        }
                    }
                }
                for (int other = 0; other < visibleSeries.Count; other++)
                {
                    ChartBuilder otherPoint = ((ChartSeries)visibleSeries[other]).GetPoints().ItemAt(pointIndex);
                    // The total grows only while the current point is present and unlocked;
                    // otherwise it stays 0.
                    if (otherPoint != null && point != null && !point.GetLocked())
                    {
                        double otherValue = otherPoint.GetMargin();
                        total += Math.Abs(otherValue);
                    }
                }
                float height;
                if (!percent)
                {
                    height = (float)(stacked / (valueAxis.GetMaximum() - valueAxis.GetMinimum()) * chart.GetPlotArea().GetValueLength());
                }
                else
                {
                    // A zero total reuses the lower layer's corners and skips labels for this
                    // category.
                    if (total == 0d)
                    {
                        edges.Add(previousEdges[category]);
                        continue;
                    }
                    height = (float)stacked * 100f / (float)total / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * chart.GetPlotArea().GetValueLength();
                }
                if (valueAxis.IsReversed())
                {
                    height = -height;
                }
                PointF[] edgePoints = GetEndpoints(chart, position, barDepth, zeroLine - height, context);
                edges.Add(edgePoints);
                if (point != null && !point.GetLocked())
                {
                    if (!current.AllPointsLoaded() && previousEdges.Count > category)
                    {
                        PointF anchor = new PointF(0f, 0f);
                        PointF[] lowerEdge = (PointF[])previousEdges[category];
                        if (chart.GetRotationAngle() >= 90 && chart.GetRotationAngle() < 270)
                        {
                            anchor.X = edgePoints[1].X;
                            anchor.Y = (lowerEdge[1].Y + edgePoints[1].Y) / 2f;
                        }
                        else
                        {
                            anchor.X = edgePoints[0].X;
                            anchor.Y = (lowerEdge[0].Y + edgePoints[0].Y) / 2f;
                        }
                        labels.Add(new object[] { seriesIndex, pointIndex, anchor });
                    }
                    if (category == categoryCount - 1)
                    {
                        PointF[] upperLeft = (PointF[])edges[categoryCount / 2 - 1];
                        PointF[] upperRight = (PointF[])edges[categoryCount / 2];
                        PointF[] lowerLeft = (PointF[])previousEdges[categoryCount / 2 - 1];
                        PointF[] lowerRight = (PointF[])previousEdges[categoryCount / 2];
                        if (categoryCount % 2 != 0)
                        {
                            upperRight = (PointF[])edges[categoryCount / 2 + 1];
                            lowerRight = (PointF[])previousEdges[categoryCount / 2 + 1];
                        }
                        PointF center = new PointF(0f, 0f);
                        if (chart.GetRotationAngle() >= 90 && chart.GetRotationAngle() < 270)
                        {
                            center.X = (upperLeft[1].X + lowerLeft[1].X + upperRight[1].X + lowerRight[1].X) / 4f;
                            center.Y = (upperLeft[1].Y + lowerLeft[1].Y + upperRight[1].Y + lowerRight[1].Y) / 4f;
                        }
                        else
                        {
                            center.X = (upperLeft[0].X + lowerLeft[0].X + upperRight[0].X + lowerRight[0].X) / 4f;
                            center.Y = (upperLeft[0].Y + lowerLeft[0].Y + upperRight[0].Y + lowerRight[0].Y) / 4f;
                        }
                        labels.Add(new object[] { seriesIndex, 0, center });
                    }
                }
            }
            // This layer becomes the lower boundary for the next series.
            previousEdges = edges;
            seriesPoints[s] = points;
            layers.Add(edges);
        }
        // Painting happens once all layers are built, followed by label placement.
        Draw3DStackedSurfaces(context, chart, visibleSeries, lastPoints, layers, seriesPoints);
        ArcRenderer.PositionLabelBounds(context, chart, labels);
    }

    /// <summary>
    /// Turns one series' alternating foot and top corner pairs into slabs between neighbouring
    /// categories, then draws one front or back face over them. Point geometry is recorded first:
    /// for the kth point, the top corners from edges[2k + 1] go to Entries and the foot corners
    /// from edges[2k] go to Overlays.
    /// </summary>
    private static void Draw3DSeriesSurface(RenderContext context, ChartContext2 chart, ChartSeries series, ChartBuilder lastPoint, IList edges, ArrayList points)
    {
        for (int k = 0; k < points.Count; k++)
        {
            ChartBuilder point = (ChartBuilder)points[k];
            if (point != null)
            {
                PointF[] top = (PointF[])edges[k * 2 + 1];
                PointF[] bottom = (PointF[])edges[k * 2];
                for (int j = 0; j < top.Length; j++)
                {
                    point.Entries.Add(top[j]);
                    point.Overlays.Add(bottom[j]);
                }
            }
        }
        // Four entries are two categories; with fewer, or without an unlocked point to supply
        // format and line, nothing is painted.
        if (edges.Count < 4 || lastPoint == null)
        {
            return;
        }
        // The corner pairs are split into four polylines along the category axis: foot front, foot
        // back, top front and top back.
        int pairCount = edges.Count / 2;
        PointF[] baseFront = new PointF[pairCount];
        PointF[] baseBack = new PointF[pairCount];
        PointF[] valueFront = new PointF[pairCount];
        PointF[] valueBack = new PointF[pairCount];
        DrawingUtils.ProcessPoints(baseFront);
        DrawingUtils.ProcessPoints(baseBack);
        DrawingUtils.ProcessPoints(valueFront);
        DrawingUtils.ProcessPoints(valueBack);
        for (int k = 0; k < edges.Count; k += 2)
        {
            PointF[] bottom = (PointF[])edges[k];
            PointF[] top = (PointF[])edges[k + 1];
            baseFront[k / 2] = bottom[0];
            baseBack[k / 2] = bottom[1];
            valueFront[k / 2] = top[0];
            valueBack[k / 2] = top[1];
        }
        // Each neighbouring pair of categories gives a slab of eight corners: 0 to 3 are the base
        // quad (front k − 1, front k, back k, back k − 1) and 4 to 7 are the value quad in the
        // same order.
        for (int k = 1; k < pairCount; k++)
        {
            PointF[] slab = new PointF[8];
            DrawingUtils.ProcessPoints(slab);
            PointF frontCrossing;
            PointF backCrossing;
            // When the value line crosses the base line inside the step, on the front and on the
            // back, the slab is split at the crossing into two slabs, one on each side.
            if (TryIntersect(baseFront[k - 1], baseFront[k], valueFront[k - 1], valueFront[k], out frontCrossing))
            {
                if (TryIntersect(baseBack[k - 1], baseBack[k], valueBack[k - 1], valueBack[k], out backCrossing))
                {
                    slab[0] = baseFront[k - 1];
                    slab[1] = frontCrossing;
                    slab[2] = backCrossing;
                    slab[3] = baseBack[k - 1];
                    slab[4] = valueFront[k - 1];
                    slab[5] = frontCrossing;
                    slab[6] = backCrossing;
                    slab[7] = valueBack[k - 1];
                    DrawSlab(context, chart, lastPoint, slab);
                    slab[0] = frontCrossing;
                    slab[1] = baseFront[k];
                    slab[2] = baseBack[k];
                    slab[3] = backCrossing;
                    slab[4] = frontCrossing;
                    slab[5] = valueFront[k];
                    slab[6] = valueBack[k];
                    slab[7] = backCrossing;
                    DrawSlab(context, chart, lastPoint, slab);
                }
            }
            else
            {
                // No front crossing: one slab spans the whole step.
                slab[0] = baseFront[k - 1];
                slab[1] = baseFront[k];
                slab[2] = baseBack[k];
                slab[3] = baseBack[k - 1];
                slab[4] = valueFront[k - 1];
                slab[5] = valueFront[k];
                slab[6] = valueBack[k];
                slab[7] = valueBack[k - 1];
                DrawSlab(context, chart, lastPoint, slab);
            }
        }
        // The front or back face is drawn after all slabs, so it paints over them.
        DrawSurfaceEdge(context, chart, lastPoint, baseFront, baseBack, valueFront, valueBack);
    }

    /// <summary>
    /// Intersects the lines through two segments and reports true only when the point lies strictly
    /// inside both segments' X spans with both running the same way in X. Vertical segments and
    /// equal slopes give false. Example: (0,0)–(10,10) and (0,10)–(10,0) have slopes 1 and −1 and
    /// offsets 0 and 10, so X = 10 / 2 = 5 and Y = 5, which is inside both spans.
    /// </summary>
    private static bool TryIntersect(PointF firstStart, PointF firstEnd, PointF secondStart, PointF secondEnd, out PointF intersection)
    {
        intersection = new PointF(0f, 0f);
        if (firstStart.X != firstEnd.X && secondStart.X != secondEnd.X)
        {
            float firstSlope = (firstStart.Y - firstEnd.Y) / (firstStart.X - firstEnd.X);
            float firstOffset = firstStart.Y - firstSlope * firstStart.X;
            float secondSlope = (secondStart.Y - secondEnd.Y) / (secondStart.X - secondEnd.X);
            float secondOffset = secondStart.Y - secondSlope * secondStart.X;
            // Equal slopes mean parallel or identical lines with no single crossing.
            if (firstSlope == secondSlope)
            {
                return false;
            }
            intersection.X = (secondOffset - firstOffset) / (firstSlope - secondSlope);
            intersection.Y = firstSlope * intersection.X + firstOffset;
            // Meeting exactly at an endpoint X does not count, and neither does a pair where one
            // segment runs left to right and the other right to left.
            if (firstStart.X < intersection.X && firstEnd.X > intersection.X && secondStart.X < intersection.X && secondEnd.X > intersection.X || firstStart.X > intersection.X && firstEnd.X < intersection.X && secondStart.X > intersection.X && secondEnd.X < intersection.X)
            {
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Paints one slab's base and value quads and the side quad at its category-k end, with fill
    /// from the point's format and a pen from its layout cast to LineStyle. Later faces cover
    /// earlier ones, so the order below decides which quad shows on top.
    /// </summary>
    private static void DrawSlab(RenderContext context, ChartContext2 chart, ChartBuilder point, PointF[] corners)
    {
        AreaDefaults fill = point.GetFormat();
        using (LinePen pen = LineDrawer.CreatePen((LineStyle)point.GetLayout()))
        {
            // Screen Y grows downward, so a larger Y sum means the base quad sits lower on screen
            // than the value quad.
            bool baseIsLower = corners[0].Y + corners[1].Y + corners[2].Y + corners[3].Y > corners[4].Y + corners[5].Y + corners[6].Y + corners[7].Y;
            // With positive elevation the lower quad is painted first and the upper one over it;
            // with zero or negative elevation that order is reversed. The third CreateBrush
            // argument is 0.6666667 for these quads and 0.5 for the side quad.
            if (chart.GetElevation() > 0)
            {
                if (baseIsLower)
                {
                    GraphicsPath basePath = new GraphicsPath();
                    basePath.AddPolygon(new PointF[] { corners[0], corners[1], corners[2], corners[3] });
                    using (Brush brush = BrushFactory.CreateBrush(fill, RectangleHelper.GetBounds(basePath), 0.6666667f))
                    {
                        context.FillPath(brush, basePath);
                    }
                    context.DrawPath(pen, basePath);
                    GraphicsPath valuePath = new GraphicsPath();
                    valuePath.AddPolygon(new PointF[] { corners[4], corners[5], corners[6], corners[7] });
                    using (Brush brush = BrushFactory.CreateBrush(fill, RectangleHelper.GetBounds(valuePath), 0.6666667f))
                    {
                        context.FillPath(brush, valuePath);
                    }
                    context.DrawPath(pen, valuePath);
                }
                else
                {
                    GraphicsPath valuePath = new GraphicsPath();
                    valuePath.AddPolygon(new PointF[] { corners[4], corners[5], corners[6], corners[7] });
                    using (Brush brush = BrushFactory.CreateBrush(fill, RectangleHelper.GetBounds(valuePath), 0.6666667f))
                    {
                        context.FillPath(brush, valuePath);
                    }
                    context.DrawPath(pen, valuePath);
                    GraphicsPath basePath = new GraphicsPath();
                    basePath.AddPolygon(new PointF[] { corners[0], corners[1], corners[2], corners[3] });
                    using (Brush brush = BrushFactory.CreateBrush(fill, RectangleHelper.GetBounds(basePath), 0.6666667f))
                    {
                        context.FillPath(brush, basePath);
                    }
                    context.DrawPath(pen, basePath);
                }
            }
            else if (!baseIsLower)
            {
                GraphicsPath basePath = new GraphicsPath();
                basePath.AddPolygon(new PointF[] { corners[0], corners[1], corners[2], corners[3] });
                using (Brush brush = BrushFactory.CreateBrush(fill, RectangleHelper.GetBounds(basePath), 0.6666667f))
                {
                    context.FillPath(brush, basePath);
                }
                context.DrawPath(pen, basePath);
                GraphicsPath valuePath = new GraphicsPath();
                valuePath.AddPolygon(new PointF[] { corners[4], corners[5], corners[6], corners[7] });
                using (Brush brush = BrushFactory.CreateBrush(fill, RectangleHelper.GetBounds(valuePath), 0.6666667f))
                {
                    context.FillPath(brush, valuePath);
                }
                context.DrawPath(pen, valuePath);
            }
            else
            {
                GraphicsPath valuePath = new GraphicsPath();
                valuePath.AddPolygon(new PointF[] { corners[4], corners[5], corners[6], corners[7] });
                using (Brush brush = BrushFactory.CreateBrush(fill, RectangleHelper.GetBounds(valuePath), 0.6666667f))
                {
                    context.FillPath(brush, valuePath);
                }
                context.DrawPath(pen, valuePath);
                GraphicsPath basePath = new GraphicsPath();
                basePath.AddPolygon(new PointF[] { corners[0], corners[1], corners[2], corners[3] });
                using (Brush brush = BrushFactory.CreateBrush(fill, RectangleHelper.GetBounds(basePath), 0.6666667f))
                {
                    context.FillPath(brush, basePath);
                }
                context.DrawPath(pen, basePath);
            }
            // The side quad joins corners 1, 2, 6 and 5, the end at category k, and is drawn for
            // every rotation angle up to 360.
            if (chart.GetRotationAngle() <= 90 || chart.GetRotationAngle() == 360 || chart.GetRotationAngle() > 90 && chart.GetRotationAngle() <= 180 || chart.GetRotationAngle() > 180 && chart.GetRotationAngle() <= 270 || chart.GetRotationAngle() > 270 && chart.GetRotationAngle() < 360)
            {
                GraphicsPath sidePath = new GraphicsPath();
                sidePath.AddPolygon(new PointF[] { corners[1], corners[2], corners[6], corners[5] });
                using (Brush brush = BrushFactory.CreateBrush(fill, RectangleHelper.GetBounds(sidePath), 0.5f))
                {
                    context.FillPath(brush, sidePath);
                }
                context.DrawPath(pen, sidePath);
            }
        }
    }

    /// <summary>
    /// Fills one face of the ribbon: for angles up to 90, exactly 360, or in (270,360), the front
    /// face from baseFront forward and valueFront backward; for (90,270], the same shape built from
    /// the back polylines. Angles above 360 paint nothing.
    /// </summary>
    private static void DrawSurfaceEdge(RenderContext context, ChartContext2 chart, ChartBuilder point, PointF[] baseFront, PointF[] baseBack, PointF[] valueFront, PointF[] valueBack)
    {
        AreaDefaults fill = point.GetFormat();
        using (LinePen pen = LineDrawer.CreatePen((LineStyle)point.GetLayout()))
        {
            // Example with three categories: the polygon holds baseFront[0..2] in slots 0 to 2 and
            // valueFront[2], [1], [0] in slots 3 to 5.
            if (chart.GetRotationAngle() <= 90 || chart.GetRotationAngle() == 360 || chart.GetRotationAngle() > 270 && chart.GetRotationAngle() < 360)
            {
                PointF[] front = new PointF[baseFront.Length * 2];
                DrawingUtils.ProcessPoints(front);
                for (int k = 0; k < baseFront.Length; k++)
                {
                    front[k] = baseFront[k];
                    front[front.Length - 1 - k] = valueFront[k];
                }
                GraphicsPath frontPath = new GraphicsPath();
                frontPath.AddPolygon(front);
                using (Brush brush = BrushFactory.CreateBrush(fill, RectangleHelper.GetBounds(frontPath)))
                {
                    context.FillPath(brush, frontPath);
                }
                context.DrawPath(pen, frontPath);
                return;
            }
            // The back face uses the back polylines in the same forward-then-backward order.
            if (chart.GetRotationAngle() > 90 && chart.GetRotationAngle() <= 180 || chart.GetRotationAngle() > 180 && chart.GetRotationAngle() <= 270)
            {
                PointF[] back = new PointF[baseBack.Length * 2];
                DrawingUtils.ProcessPoints(back);
                for (int k = 0; k < baseBack.Length; k++)
                {
                    back[k] = baseBack[k];
                    back[back.Length - 1 - k] = valueBack[k];
                }
                GraphicsPath backPath = new GraphicsPath();
                backPath.AddPolygon(back);
                using (Brush brush = BrushFactory.CreateBrush(fill, RectangleHelper.GetBounds(backPath)))
                {
                    context.FillPath(brush, backPath);
                }
                context.DrawPath(pen, backPath);
            }
        }
    }

    /// <summary>
    /// Builds the corner pair for one category position at a given value coordinate. Positions at
    /// or before the category centre use corners 0 and 3 with an offset of twice their distance to
    /// the centre; later positions use corners 1 and 2. Callers treat element 0 as the front corner
    /// and element 1 as the back.
    /// </summary>
    private static PointF[] GetEndpoints(ChartContext2 chart, float position, float barDepth, float value, RenderContext context)
    {
        PointF[] ends = new PointF[2];
        DrawingUtils.ProcessPoints(ends);
        float center = chart.GetPlotArea().GetCategoryCenter();
        float offset;
        // Example: centre 200 and position 150 give offset 100 with corners 0 and 3; position 260
        // gives offset 120 with corners 1 and 2.
        if (position <= center)
        {
            offset = 2f * (center - position);
            ends[0] = ArcRenderer.GetCornerPoint(chart, value, offset, barDepth, 0);
            ends[1] = ArcRenderer.GetCornerPoint(chart, value, offset, barDepth, 3);
        }
        else
        {
            offset = 2f * (position - center);
            ends[0] = ArcRenderer.GetCornerPoint(chart, value, offset, barDepth, 1);
            ends[1] = ArcRenderer.GetCornerPoint(chart, value, offset, barDepth, 2);
        }
        return ends;
    }

    /// <summary>
    /// Paints all stacked layers, where layers[0] is the base layer and layers[s + 1] is series s.
    /// After recording geometry, it draws the top series' faces between neighbouring categories,
    /// then an end face per layer, then a front or back outline per layer; each pass covers the
    /// previous ones.
    /// </summary>
    private static void Draw3DStackedSurfaces(RenderContext context, ChartContext2 chart, IList seriesList, ChartBuilder[] lastPoints, IList layers, ArrayList[] seriesPoints)
    {
        for (int s = 0; s < seriesPoints.Length; s++)
        {
            ArrayList points = seriesPoints[s];
            IList topEdges = (IList)layers[s + 1];
            // Overlays receive the base layer's corners, not the layer directly below, so every
            // point records its extent from the zero line.
            IList bottomEdges = (IList)layers[0];
            for (int k = 0; k < points.Count; k++)
            {
                ChartBuilder point = (ChartBuilder)points[k];
                if (point == null)
                {
                    continue;
                }
                PointF[] top = (PointF[])topEdges[k];
                PointF[] bottom = (PointF[])bottomEdges[k];
                for (int j = 0; j < top.Length; j++)
                {
                    point.Entries.Add(top[j]);
                    point.Overlays.Add(bottom[j]);
                }
            }
        }
        // Without at least one series layer over the base there is nothing to paint.
        if (layers.Count < 2)
        {
            return;
        }
        IList baseLayer = (IList)layers[0];
        // The last series in the list is the top of the stack; its fill and line are used for all
        // top faces.
        ChartSeries topSeries = (ChartSeries)seriesList[seriesList.Count - 1];
        AreaDefaults topFill = topSeries.GetAreaFormat();
        if (layers.Count >= 2)
        {
            IList topLayer = (IList)layers[layers.Count - 1];
            // One top face per neighbouring category pair on the highest layer, drawn only when
            // elevation is not negative.
            for (int k = 1; k < baseLayer.Count; k++)
            {
                if (chart.GetElevation() >= 0)
                {
                    int topIndex = layers.Count - 1;
                    using (LinePen pen = LineDrawer.CreatePen(topSeries.GetLine()))
                    {
                        PointF[] crossing;
                        bool crosses = TryGetCrossing(topLayer, baseLayer, k, out crossing);
                        if (!chart.GetPrimaryValueAxis().IsReversed())
                        {
                            // On a normal axis a face is drawn only when the top layer lies above
                            // the base at both ends of the step; otherwise the step is skipped.
                            if (LiesAbove(topLayer, baseLayer, k))
                            {
                                IList edges = (IList)layers[topIndex];
                                // LiesAbove reports true for a top layer too short to reach index
                                // k, and this check then skips the step.
                                if (edges.Count <= k)
                                {
                                    continue;
                                }
                                // Face corners: front and back at category k − 1, then back and
                                // front at k, forming a quad in drawing order.
                                PointF[] face = new PointF[4];
                                DrawingUtils.ProcessPoints(face);
                                PointF[] edge = (PointF[])edges[k - 1];
                                face[0] = edge[0];
                                face[1] = edge[1];
                                edge = (PointF[])edges[k];
                                face[2] = edge[1];
                                face[3] = edge[0];
                                GraphicsPath facePath = new GraphicsPath();
                                facePath.AddPolygon(face);
                                using (Brush brush = BrushFactory.CreateBrush(topFill, RectangleHelper.GetBounds(facePath), 0.6666667f))
                                {
                                    context.FillPath(brush, facePath);
                                }
                                context.DrawPath(pen, facePath);
                            }
                            continue;
                        }
                        // On a reversed axis a face pair is drawn only where the top layer's front
                        // line crosses the base's. Each quad joins one category's corners to the
                        // back and front crossing points.
                        if (crosses)
                        {
                            IList edges = (IList)layers[topIndex];
                            PointF[] face = new PointF[4];
                            DrawingUtils.ProcessPoints(face);
                            PointF[] edge = (PointF[])edges[k - 1];
                            // When the crossing lies at or below the top layer's front corner
                            // (equal or larger Y), the base layer's corners are used for that side
                            // instead of the top layer's.
                            if (crossing[0].Y >= edge[0].Y)
                            {
                                PointF[] baseEdge = (PointF[])baseLayer[k - 1];
                                face[0] = baseEdge[0];
                                face[1] = baseEdge[1];
                            }
                            else
                            {
                                face[0] = edge[0];
                                face[1] = edge[1];
                            }
                            face[2] = crossing[1];
                            face[3] = crossing[0];
                            GraphicsPath firstPath = new GraphicsPath();
                            firstPath.AddPolygon(face);
                            using (Brush brush = BrushFactory.CreateBrush(topFill, RectangleHelper.GetBounds(firstPath), 0.6666667f))
                            {
                                context.FillPath(brush, firstPath);
                            }
                            context.DrawPath(pen, firstPath);
                            edge = (PointF[])edges[k];
                            if (crossing[0].Y >= edge[0].Y)
                            {
                                PointF[] baseEdge = (PointF[])baseLayer[k];
                                face[0] = baseEdge[0];
                                face[1] = baseEdge[1];
                            }
                            else
                            {
                                face[0] = edge[0];
                                face[1] = edge[1];
                            }
                            face[2] = crossing[1];
                            face[3] = crossing[0];
                            GraphicsPath secondPath = new GraphicsPath();
                            secondPath.AddPolygon(face);
                            using (Brush brush = BrushFactory.CreateBrush(topFill, RectangleHelper.GetBounds(secondPath), 0.6666667f))
                            {
                                context.FillPath(brush, secondPath);
                            }
                            context.DrawPath(pen, secondPath);
                        }
                    }
                }
            }
            // End faces: each layer is joined to the one below it at a single end category.
            for (int layer = 1; layer < layers.Count; layer++)
            {
                ChartSeries layerSeries = (ChartSeries)seriesList[layer - 1];
                AreaDefaults layerFill = layerSeries.GetAreaFormat();
                using (LinePen pen = LineDrawer.CreatePen(layerSeries.GetLine()))
                {
                    IList lower = (IList)layers[layer - 1];
                    IList upper = (IList)layers[layer];
                    PointF[] lowerEdge;
                    PointF[] upperEdge;
                    // Up to 180 degrees the last category's end is used; beyond that, the first
                    // category's end.
                    if (chart.GetRotationAngle() <= 180)
                    {
                        lowerEdge = (PointF[])lower[lower.Count - 1];
                        upperEdge = (PointF[])upper[upper.Count - 1];
                    }
                    else
                    {
                        lowerEdge = (PointF[])lower[0];
                        upperEdge = (PointF[])upper[0];
                    }
                    GraphicsPath sidePath = new GraphicsPath();
                    sidePath.AddPolygon(new PointF[] { lowerEdge[0], lowerEdge[1], upperEdge[1], upperEdge[0] });
                    using (Brush brush = BrushFactory.CreateBrush(layerFill, RectangleHelper.GetBounds(sidePath), 0.5f))
                    {
                        context.FillPath(brush, sidePath);
                    }
                    context.DrawPath(pen, sidePath);
                }
            }
            // Outline faces: each layer's front or back polygon, from the layer below up to this
            // one, filled with this layer's series format.
            for (int layer = 1; layer < layers.Count; layer++)
            {
                ChartSeries layerSeries = (ChartSeries)seriesList[layer - 1];
                AreaDefaults layerFill = layerSeries.GetAreaFormat();
                using (LinePen pen = LineDrawer.CreatePen(layerSeries.GetLine()))
                {
                    IList lower = (IList)layers[layer - 1];
                    IList upper = (IList)layers[layer];
                    // The outline holds the lower corners forward and the upper corners backward;
                    // its size is twice the upper count, and only positions present in both layers
                    // are filled in.
                    int size = upper.Count * 2;
                    PointF[] outline = new PointF[size];
                    DrawingUtils.ProcessPoints(outline);
                    for (int k = 0; k < lower.Count; k++)
                    {
                        if (upper.Count > k)
                        {
                            PointF[] lowerEdge = (PointF[])lower[k];
                            PointF[] upperEdge = (PointF[])upper[k];
                            // Front corners (index 0) are used for angles up to 90, exactly 360 or
                            // in (270,360); back corners (index 1) otherwise.
                            if (chart.GetRotationAngle() <= 90 || chart.GetRotationAngle() == 360 || chart.GetRotationAngle() > 270 && chart.GetRotationAngle() < 360)
                            {
                                outline[k] = lowerEdge[0];
                                outline[size - k - 1] = upperEdge[0];
                            }
                            else
                            {
                                outline[k] = lowerEdge[1];
                                outline[size - k - 1] = upperEdge[1];
                            }
                        }
                    }
                    GraphicsPath outlinePath = new GraphicsPath();
                    outlinePath.AddPolygon(outline);
                    using (Brush brush = BrushFactory.CreateBrush(layerFill, RectangleHelper.GetBounds(outlinePath)))
                    {
                        context.FillPath(brush, outlinePath);
                    }
                    context.DrawPath(pen, outlinePath);
                }
            }
        }
    }

    /// <summary>
    /// True when the upper layer's front line is level with or above the lower's, meaning Y is not
    /// greater, at both ends of the step from index − 1 to index; also true when upper has no entry
    /// at index.
    /// </summary>
    private static bool LiesAbove(IList upper, IList lower, int index)
    {
        if (upper.Count <= index)
        {
            return true;
        }
        PointF upperStart = ((PointF[])upper[index - 1])[0];
        PointF upperEnd = ((PointF[])upper[index])[0];
        PointF lowerStart = ((PointF[])lower[index - 1])[0];
        PointF lowerEnd = ((PointF[])lower[index])[0];
        // Example: upper Y 100 and 120 over lower Y 300 and 300 gives true; an upper Y of 310 at
        // either end gives false.
        if (upperStart.Y <= lowerStart.Y && upperEnd.Y <= lowerEnd.Y)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Intersects the two layers' front lines and their back lines over the step from index − 1 to
    /// index. crossing[0] receives the front point and crossing[1] the back point, and the return
    /// value is the front result alone. A layer without an entry at index gives false.
    /// </summary>
    private static bool TryGetCrossing(IList upper, IList lower, int index, out PointF[] crossing)
    {
        crossing = new PointF[2];
        if (upper.Count <= index)
        {
            return false;
        }
        PointF upperStart = ((PointF[])upper[index - 1])[0];
        PointF upperEnd = ((PointF[])upper[index])[0];
        PointF lowerStart = ((PointF[])lower[index - 1])[0];
        PointF lowerEnd = ((PointF[])lower[index])[0];
        PointF frontCrossing;
        // The front pair decides whether the caller splits the face.
        bool crosses = TryIntersect(upperStart, upperEnd, lowerStart, lowerEnd, out frontCrossing);
        PointF upperBackStart = ((PointF[])upper[index - 1])[1];
        upperEnd = ((PointF[])upper[index])[1];
        lowerStart = ((PointF[])lower[index - 1])[1];
        lowerEnd = ((PointF[])lower[index])[1];
        PointF backCrossing;
        // The back intersection's point is stored as computed, whatever TryIntersect returns for
        // it.
        TryIntersect(upperBackStart, upperEnd, lowerStart, lowerEnd, out backCrossing);
        DrawingUtils.ProcessPoints(crossing);
        crossing[0] = frontCrossing;
        crossing[1] = backCrossing;
        return crosses;
    }
}
