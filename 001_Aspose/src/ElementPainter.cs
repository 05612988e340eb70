/*
 * Fits, draws and labels trendlines for chart series. LayoutSeries collects each series' usable
 * X/Y values, fits linear, exponential, logarithmic, polynomial or power regressions, and stores
 * the coefficients and R² on each trendline. GetMaxValues and ExpandRange evaluate those fits
 * beyond the data to widen an axis range. DrawSeries and DrawSeriesPoints map trend values into
 * the plot rectangle, with categories across the width or up the height, and record each
 * trendline's LabelLocation. DrawTrendLabels reads that location, so it must run after drawing;
 * every step reads coefficient arrays in the order TryEvaluateTrend expects.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;

/// <summary>
/// Holds only static helpers and keeps no instance state, so calls share data only through the
/// series, trendline and chart objects passed in.
/// </summary>
internal struct ElementPainter
{
    /// <summary>
    /// Scans every visible trendline of every series and returns the largest forward extension in
    /// dmaxX and the largest backward extension in dmaxY. Both start at 0, so zero or negative
    /// extensions never register, and the result is true only when at least one is positive.
    /// Example: forwards 2 and 5 with backwards 0 give dmaxX 5, dmaxY 0 and true.
    /// </summary>
    internal static bool GetMaxValues(FormatConditionList c, out double dmaxX, out double dmaxY)
    {
        dmaxX = 0;
        dmaxY = 0;
        for (int i = 0; i < c.Count; i++)
        {
            ChartSeriesNode pSerie = c.GetConditionAt(i);
            for (int j = 0; j < pSerie.GetDataPoints().Count; j++)
            {
                DrawingContainer pTrendline = pSerie.GetDataPoints().GetAt(j);
                // Only trendlines whose GetFieldSet reports visible count; the others contribute
                // nothing even if they carry extensions.
                if (pTrendline.GetFieldSet().IsVisible())
                {
                    if (pTrendline.GetForward() > dmaxX)
                        dmaxX = pTrendline.GetForward();
                    if (pTrendline.GetBackward() > dmaxY)
                        dmaxY = pTrendline.GetBackward();
                }
            }
        }
        if ((dmaxX > 0) || (dmaxY > 0))
            return true;
        else
            return false;
    }

    /// <summary>
    /// Widens the ref range [dmin, dmax] so it also covers each visible trendline evaluated at the
    /// extended ends of its series' X data. The extensions passed in apply to every trendline
    /// alike, not to each trendline's own periods. Example: X values 1..5, dmaxX 2 and a linear fit
    /// f = {2, 1} evaluate at 7 to 15, so a dmax of 12 grows to 15.
    /// </summary>
    internal static void ExpandRange(FormatConditionList c, double dmaxX, double dmaxY, ref double dmin, ref double dmax)
    {
        for (int i = 0; i < c.Count; i++)
        {
            ChartSeriesNode pSerie = c.GetConditionAt(i);
            for (int j = 0; j < pSerie.GetDataPoints().Count; j++)
            {
                DrawingContainer pTrendline = pSerie.GetDataPoints().GetAt(j);
                if (pTrendline.GetFieldSet().IsVisible())
                {
                    // The X extent is taken from all non-null, non-blank points of the series, so
                    // it is the same for every trendline of that series.
                    DataPointCollection pointList = pSerie.GetSeriesCollection();
                    double dMin = 0;
                    double dMax = 0;
                    // bfirst seeds min and max from the first usable point; with no usable point
                    // both stay 0 and the ends are evaluated around X = 0.
                    bool bfirst = true;
                    for (int k = 0; k < pointList.Count; k++)
                    {
                        if (pointList[k] == null || pointList[k].IsBlank())
                            continue;
                        double dValue = pointList[k].GetXValue();
                        if (bfirst)
                        {
                            dMin = dValue;
                            dMax = dValue;
                            bfirst = false;
                        }

                        if (dValue < dMin)
                            dMin = dValue;

                        if (dValue > dMax)
                            dMax = dValue;
                    }

                    // The forward end is evaluated only when some extension is positive; a failed
                    // evaluation (missing or NaN coefficients) leaves the range untouched.
                    if (dmaxX > 0)
                    {
                        double dmax1 = 0;
                        // A trend can fall as well as rise beyond the data, so the value is tested
                        // against both ends of the range.
                        if (TryEvaluateTrend(pTrendline, dMax + dmaxX, out dmax1))
                        {
                            if (dmax1 > dmax)
                                dmax = dmax1;

                            if (dmax1 < dmin)
                                dmin = dmax1;
                        }
                    }
                    // The backward end mirrors the forward one and is evaluated at the smallest X
                    // minus the backward extension.
                    if (dmaxY > 0)
                    {
                        double dmin1 = 0;
                        if (TryEvaluateTrend(pTrendline, dMin - dmaxY, out dmin1))
                        {
                            if (dmin1 > dmax)
                                dmax = dmin1;

                            if (dmin1 < dmin)
                                dmin = dmin1;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fits every non-hidden trendline of each series and stores its coefficients and R². Series
    /// without trendlines are skipped before any axis lookup. The category axis, chosen by
    /// IsOnSecondaryAxis, decides whether X and Y are log-transformed before fitting, so the
    /// coefficients describe the fit in that transformed space.
    /// </summary>
    internal static void LayoutSeries(ChartTitle pChart, FormatConditionList c)
    {
        for (int i = 0; i < c.Count; i++)
        {
            ChartSeriesNode pSerie = c.GetConditionAt(i);
            if (pSerie.GetDataPoints().Count == 0)
                continue;
            ChartAxisScale pCategoryAxis;
            if (pSerie.IsOnSecondaryAxis())
                pCategoryAxis = pChart.GetSecondaryAxis();
            else
                pCategoryAxis = pChart.GetPrimaryAxis();
            for (int j = 0; j < pSerie.GetDataPoints().Count; j++)
            {
                double[] yValues, xValues;
                // The X/Y arrays are rebuilt for each trendline because the fitting helpers
                // overwrite them in place, by shifting them by an intercept or taking logarithms;
                // one shared pair would feed the second fit altered data.
                CalculateXandY(pSerie, pCategoryAxis, out yValues, out xValues);
                double dRSquared = 0;
                DrawingContainer pTrendline = pSerie.GetDataPoints().GetAt(j);
                // A fit needs at least two usable points; otherwise the trendline keeps whatever
                // coefficients and R² it already had.
                if (pTrendline.IsHidden() || xValues.Length < 2 || yValues.Length < 2)
                    continue;
                // Moving averages and any other type match no case, so their coefficients stay as
                // they are while R² is still set to the initial 0 below.
                switch (pTrendline.GetTrendType())
                {
                    case ItemValue.Linear:
                        pTrendline.SetCoefficients(LinearLine(yValues, xValues, pTrendline.HasIntercept(), pTrendline.GetIntercept(), out dRSquared));
                        break;
                    case ItemValue.Exponential:
                        pTrendline.SetCoefficients(ExponentialLine(yValues, xValues, pTrendline.HasIntercept(), pTrendline.GetIntercept(), out dRSquared));
                        break;
                    case ItemValue.Logarithmic:
                        pTrendline.SetCoefficients(LogarithmicLine(yValues, xValues, out dRSquared));
                        break;
                    case ItemValue.Polynomial:
                        // The requested order is passed through unchanged; PolynomialLine caps it
                        // at one less than the point count.
                        pTrendline.SetCoefficients(PolynomialLine(yValues, xValues, pTrendline.GetOrder(), pTrendline.HasIntercept(), pTrendline.GetIntercept(), out dRSquared));
                        break;
                    case ItemValue.Power:
                        pTrendline.SetCoefficients(PowerLine(yValues, xValues, out dRSquared));
                        break;
                }
                pTrendline.SetRSquared(dRSquared);
            }
        }
    }

    /// <summary>
    /// Draws every non-hidden trendline of one series on a chart whose categories run across the
    /// width. fOrigin is the pixel row of dOriginValue on the value axis, and every vertical offset
    /// is measured from it. The graphics state is saved and clipped to rect, so extended lines
    /// cannot spill out of the plot, and it is restored after all trendlines.
    /// </summary>
    internal static void DrawSeries(RenderContext g, ChartSeriesNode serie, Rectangle rect, float fOrigin, double dOriginValue)
    {
        // An empty plot rectangle gives no usable pixel scale, so nothing is drawn.
        if (DrawingUtils.IsEmptyRectangle(rect))
            return;

        GraphicsState gsaved = g.Save();
        g.SetClip(rect);
        for (int i = 0; i < serie.GetDataPoints().Count; i++)
        {
            DrawingContainer pTrendline = serie.GetDataPoints().GetAt(i);
            if (pTrendline.IsHidden())
                continue;
            switch (pTrendline.GetTrendType())
            {
                case ItemValue.Linear:
                    // Regression types need a full coefficient array with no NaN; the moving
                    // average is computed from the points and needs none.
                    if (!IsValidCoefficients(pTrendline.GetCoefficients()))
                        continue;
                    DrawLinearRegressLine(g, serie, rect, fOrigin, dOriginValue, pTrendline);
                    break;

                case ItemValue.Exponential:
                case ItemValue.Logarithmic:
                case ItemValue.Polynomial:
                case ItemValue.Power:
                    if (!IsValidCoefficients(pTrendline.GetCoefficients()))
                        continue;
                    DrawCurveRegressLine(g, serie, rect, fOrigin, dOriginValue, pTrendline);
                    break;

                case ItemValue.MovingAverage:
                    DrawMovingAverageLine(g, serie, rect, fOrigin, dOriginValue, pTrendline);
                    break;
                default:
                    break;
            }
        }
        g.RestoreState(gsaved);
    }

    /// <summary>
    /// Draws a linear fit as one segment between its two extended X ends. X maps to pixels as (x −
    /// axis min) × width / range, shifted half a major unit when categories sit between tick marks.
    /// Y maps as fOrigin minus (value − origin) × height / (max − min), with the sign flipped on a
    /// reversed axis. The end point becomes LabelLocation for DrawTrendLabels.
    /// </summary>
    private static void DrawLinearRegressLine(RenderContext g, ChartSeriesNode c, Rectangle rect, float fOrigin, double dOriginValue, DrawingContainer pTrendLine)
    {
        if (pTrendLine.IsHidden())
            return;
        ChartAxisScale pCategoryAxis, pValueAxis;
        ChartTitle pParentChart = c.GetHost();
        // Primary-group series pair the primary axis with GetTitleAxis as the value axis; other
        // series use the secondary axis with GetValueAxis.
        if (c.GetAxisGroup() == AxisGroup.Primary)
        {
            pCategoryAxis = pParentChart.GetPrimaryAxis();
            pValueAxis = pParentChart.GetTitleAxis();
        }
        else
        {
            pCategoryAxis = pParentChart.GetSecondaryAxis();
            pValueAxis = pParentChart.GetValueAxis();
        }
        double dXStart, dXEnd;
        // dXStart and dXEnd are the data's X extent widened by the trendline's backward and
        // forward periods.
        GetTrendXRange(c, pCategoryAxis, pTrendLine, out dXStart, out dXEnd);
        // On a logarithmic value axis the bounds, the origin and the trend values all pass through
        // ScaleValue, so distances are measured on the scaled axis.
        double dYMin = pValueAxis.IsLogScale() ? pValueAxis.ScaleValue(pValueAxis.GetMin()) : pValueAxis.GetMin();
        double dYMax = pValueAxis.IsLogScale() ? pValueAxis.ScaleValue(pValueAxis.GetMax()) : pValueAxis.GetMax();
        dOriginValue = pValueAxis.IsLogScale() ? pValueAxis.ScaleValue(dOriginValue) : dOriginValue;
        double dRange = 0;
        double dMajorUnit = pCategoryAxis.IsLogScale() ? pCategoryAxis.ScaleValue(pCategoryAxis.GetMajorUnit()) : pCategoryAxis.GetMajorUnit();
        double dXMax = pCategoryAxis.IsLogScale() ? pCategoryAxis.ScaleValue(pCategoryAxis.GetMax()) : pCategoryAxis.GetMax();
        double dXMin = pCategoryAxis.IsLogScale() ? pCategoryAxis.ScaleValue(pCategoryAxis.GetMin()) : pCategoryAxis.GetMin();
        // On a date axis the major unit is counted in base units; AddDateInterval converts it to a
        // day span that matches X values held as date serials.
        if (pCategoryAxis.GetKind() == AxisKind.Date)
            dMajorUnit = AxisPainter.AddDateInterval(AxisScale.Days, pCategoryAxis.GetBaseUnit(), (int)pCategoryAxis.GetMajorUnit(), 0, c.GetHost().Is1904Date());
        double dStart, dEnd;
        // With categories between tick marks the axis spans one extra major unit and each category
        // centre sits half a unit in. Example: min 1, max 5 and unit 1 give a range of 5; on a 500
        // px rectangle that is 100 px per unit, so X = 1 lands 50 px in.
        if (pCategoryAxis.IsBetweenCategories() || pParentChart.IsCategoryShifted())
        {
            dRange = dXMax - dXMin + dMajorUnit;
            dStart = dXStart - dXMin + dMajorUnit / 2;
            // dMajorUnit − dMajorUnit / 2 is the same half-unit shift used for the start, so both
            // ends sit at category centres.
            dEnd = dXEnd - dXMin + dMajorUnit - dMajorUnit / 2;
        }
        else
        {
            dRange = dXMax - dXMin;
            dStart = dXStart - dXMin;
            dEnd = dXEnd - dXMin;
        }
        // Pixels per X unit; on a reversed axis x1 is measured in from the right edge, otherwise
        // from the left.
        double dScale = rect.Width / dRange;
        double x1 = dStart * dScale;
        if (pCategoryAxis.IsReversed())
            x1 = rect.Right - x1;
        else
            x1 = rect.Left + x1;
        // If the evaluation fails the point stays on the origin row, so the segment then touches
        // the origin line.
        double y1 = fOrigin;
        double dValue1 = 0;
        // On a logarithmic category axis the trend is evaluated at TransformValue of X, matching
        // the transformed X values that CalculateXandY fitted against.
        if (TryEvaluateTrend(pTrendLine, pCategoryAxis.IsLogScale() ? pCategoryAxis.TransformValue(dXStart) : dXStart, out dValue1))
        {
            if (pValueAxis.IsLogScale())
                dValue1 = pValueAxis.ScaleValue(dValue1);
            // The offset is the fraction of the value span times the plot height. Example: origin
            // 0, min 0, max 100, height 200 and a value of 25 give 50 px. Screen Y grows downward,
            // so the offset is subtracted unless the value axis is reversed.
            double dOffset = (dValue1 - dOriginValue) / (dYMax - dYMin) * rect.Height;
            if (!pValueAxis.IsReversed())
                y1 -= dOffset;
            else
                y1 += dOffset;
        }
        double x2 = dEnd * dScale;
        if (pCategoryAxis.IsReversed())
            x2 = rect.Right - x2;
        else
            x2 = rect.Left + x2;
        double y2 = fOrigin;
        double dValue2 = 0;
        if (TryEvaluateTrend(pTrendLine, pCategoryAxis.IsLogScale() ? pCategoryAxis.TransformValue(dXEnd) : dXEnd, out dValue2))
        {
            if (pValueAxis.IsLogScale())
                dValue2 = pValueAxis.ScaleValue(dValue2);
            double dOffset = (dValue2 - dOriginValue) / (dYMax - dYMin) * rect.Height;
            if (!pValueAxis.IsReversed())
                y2 -= dOffset;
            else
                y2 += dOffset;
        }
        // Strokes the segment with the trendline's own line format, in float pixel coordinates.
        pTrendLine.GetFieldSet().Draw((float)x1, (float)y1, (float)x2, (float)y2);
        // The label anchor is the end of the line, pulled down to at least 10 px below the plot
        // area's top so a label placed around it does not start above the plot.
        pTrendLine.LabelLocation = new PointF((float)x2, (float)y2);
        if (pTrendLine.LabelLocation.Y < pParentChart.GetSecondaryPlotArea().ActualBounds.Y + 10)
        {
            pTrendLine.LabelLocation.Y = pParentChart.GetSecondaryPlotArea().ActualBounds.Y + 10;
        }
    }

    /// <summary>
    /// Draws exponential, logarithmic, polynomial and power fits by sampling the trend about once
    /// per horizontal pixel and joining the samples with a smooth curve. Sampling covers only the
    /// overlap of the extended data range and the axis range. The last kept sample becomes
    /// LabelLocation.
    /// </summary>
    private static void DrawCurveRegressLine(RenderContext g, ChartSeriesNode c, Rectangle rect, float fOrigin, double dOriginValue, DrawingContainer pTrendLine)
    {
        // A trendline whose line format is not visible draws nothing and leaves LabelLocation
        // unchanged.
        if (!pTrendLine.GetFieldSet().IsVisible())
            return;
        ChartAxisScale pCategoryAxis, pValueAxis;
        ChartTitle pParentChart = c.GetHost();
        if (c.GetAxisGroup() == AxisGroup.Primary)
        {
            pCategoryAxis = pParentChart.GetPrimaryAxis();
            pValueAxis = pParentChart.GetTitleAxis();
        }
        else
        {
            pCategoryAxis = pParentChart.GetSecondaryAxis();
            pValueAxis = pParentChart.GetValueAxis();
        }
        double dYMin = pValueAxis.IsLogScale() ? pValueAxis.ScaleValue(pValueAxis.GetMin()) : pValueAxis.GetMin();
        double dYMax = pValueAxis.IsLogScale() ? pValueAxis.ScaleValue(pValueAxis.GetMax()) : pValueAxis.GetMax();
        dOriginValue = pValueAxis.IsLogScale() ? pValueAxis.ScaleValue(dOriginValue) : dOriginValue;
        double dXStart, dXEnd;
        GetTrendXRange(c, pCategoryAxis, pTrendLine, out dXStart, out dXEnd);
        double dRange = 0;
        double dMajorUnit = pCategoryAxis.IsLogScale() ? pCategoryAxis.ScaleValue(pCategoryAxis.GetMajorUnit()) : pCategoryAxis.GetMajorUnit();
        double dXMax = pCategoryAxis.IsLogScale() ? pCategoryAxis.ScaleValue(pCategoryAxis.GetMax()) : pCategoryAxis.GetMax();
        double dXMin = pCategoryAxis.IsLogScale() ? pCategoryAxis.ScaleValue(pCategoryAxis.GetMin()) : pCategoryAxis.GetMin();
        if (pCategoryAxis.GetKind() == AxisKind.Date)
            dMajorUnit = AxisPainter.AddDateInterval(AxisScale.Days, pCategoryAxis.GetBaseUnit(), (int)pCategoryAxis.GetMajorUnit(), 0, c.GetHost().Is1904Date());
        if (pCategoryAxis.IsBetweenCategories() || pParentChart.IsCategoryShifted())
            dRange = dXMax - dXMin + dMajorUnit;
        else
            dRange = dXMax - dXMin;
        IList points = new ArrayList();
        // The step gives one sample per pixel of width. Example: a range of 5 units over 500 px
        // samples every 0.01 units, about 500 points.
        double dStep = dRange / rect.Width;
        // Clamping to the axis keeps extrapolated ends, where power or exponential values can grow
        // very large, inside the visible range.
        double dFrom = dXStart < dXMin ? dXMin : dXStart;
        double dTo = dXEnd > dXMax ? dXMax : dXEnd;
        double dX = dFrom;
        while (dX <= dTo)
        {
            double x;
            // Each sample uses the same X-to-pixel mapping, including the half-unit shift, as
            // DrawLinearRegressLine.
            if (pCategoryAxis.IsBetweenCategories() || pParentChart.IsCategoryShifted())
                x = (dX - dXMin + dMajorUnit / 2) * rect.Width / dRange;
            else
                x = (dX - dXMin) * rect.Width / dRange;
            if (pCategoryAxis.IsReversed())
                x = rect.Right - x;
            else
                x = rect.Left + x;
            double y = fOrigin;
            // The argument is transformed on a logarithmic category axis to match the space the
            // coefficients were fitted in.
            double dArgument = pCategoryAxis.IsLogScale() ? pCategoryAxis.TransformValue(dX) : dX;
            double dValue = 0;
            if (TryEvaluateTrend(pTrendLine, dArgument, out dValue))
            {
                if (pValueAxis.IsLogScale())
                    dValue = pValueAxis.ScaleValue(dValue);
                double dOffset = (dValue - dOriginValue) / (dYMax - dYMin) * rect.Height;
                if (!pValueAxis.IsReversed())
                    y -= dOffset;
                else
                    y += dOffset;
            }
            // A logarithmic evaluation at X = 0 fails but leaves an infinite dY, and power or
            // exponential fits can overflow to infinity; those samples are dropped. Other failed
            // evaluations leave 0 and put the sample on the origin row.
            if (!double.IsNegativeInfinity(dValue) && !double.IsPositiveInfinity(dValue))
                points.Add(new PointF((float)x, (float)y));
            dX += dStep;
        }
        // true selects a cardinal-spline curve through the samples instead of straight segments.
        DrawPolyline(g, points, pTrendLine, true);
        // With no kept samples LabelLocation keeps its earlier value.
        if (points.Count > 0)
        {
            pTrendLine.LabelLocation = (PointF)points[points.Count - 1];
            if (pTrendLine.LabelLocation.Y < pParentChart.GetSecondaryPlotArea().ActualBounds.Y + 10)
            {
                pTrendLine.LabelLocation.Y = pParentChart.GetSecondaryPlotArea().ActualBounds.Y + 10;
            }
        }
    }

    /// <summary>
    /// Draws a moving average over the series' points sorted by category. Each window of GetPeriod
    /// points ending at index i gives one vertex at point i's X value, with Y the mean of the
    /// window's present values. Windows in which every point is missing are skipped. Vertices are
    /// joined by straight segments, and LabelLocation is not updated.
    /// </summary>
    private static void DrawMovingAverageLine(RenderContext g, ChartSeriesNode c, Rectangle rect, float fOrigin, double dOriginValue, DrawingContainer pTrendLine)
    {
        if (!pTrendLine.GetFieldSet().IsVisible())
            return;
        ChartAxisScale pCategoryAxis, pValueAxis;
        ChartTitle pParentChart = c.GetHost();
        if (c.GetAxisGroup() == AxisGroup.Primary)
        {
            pCategoryAxis = pParentChart.GetPrimaryAxis();
            pValueAxis = pParentChart.GetTitleAxis();
        }
        else
        {
            pCategoryAxis = pParentChart.GetSecondaryAxis();
            pValueAxis = pParentChart.GetValueAxis();
        }
        double dYMin = pValueAxis.IsLogScale() ? pValueAxis.ScaleValue(pValueAxis.GetMin()) : pValueAxis.GetMin();
        double dYMax = pValueAxis.IsLogScale() ? pValueAxis.ScaleValue(pValueAxis.GetMax()) : pValueAxis.GetMax();
        dOriginValue = pValueAxis.IsLogScale() ? pValueAxis.ScaleValue(dOriginValue) : dOriginValue;
        double dRange = 0;
        double dMajorUnit = pCategoryAxis.IsLogScale() ? pCategoryAxis.ScaleValue(pCategoryAxis.GetMajorUnit()) : pCategoryAxis.GetMajorUnit();
        double dXMax = pCategoryAxis.IsLogScale() ? pCategoryAxis.ScaleValue(pCategoryAxis.GetMax()) : pCategoryAxis.GetMax();
        double dXMin = pCategoryAxis.IsLogScale() ? pCategoryAxis.ScaleValue(pCategoryAxis.GetMin()) : pCategoryAxis.GetMin();
        if (pCategoryAxis.GetKind() == AxisKind.Date)
            dMajorUnit = AxisPainter.AddDateInterval(AxisScale.Days, pCategoryAxis.GetBaseUnit(), (int)pCategoryAxis.GetMajorUnit(), 0, c.GetHost().Is1904Date());
        if (pCategoryAxis.IsBetweenCategories() || pParentChart.IsCategoryShifted())
            dRange = dXMax - dXMin + dMajorUnit;
        else
            dRange = dXMax - dXMin;
        // Uses the same X scale as the regression lines, so the average lines up with them and
        // with the data.
        double dScale = rect.Width / dRange;
        IList points = new ArrayList();
        // Sorting by category makes each window cover neighbouring categories even when the points
        // are stored in another order.
        ArrayList sortedPoints = c.GetSeriesCollection().GetSortedByCategory();
        // Starting at period − 1 makes the first vertex the first full window; a period of 3
        // starts at index 2 and averages indexes 0 to 2. A period larger than the point count adds
        // no vertices.
        for (int i = pTrendLine.GetPeriod() - 1; i < sortedPoints.Count; i++)
        {
            ChartElement3 point = (ChartElement3)sortedPoints[i];
            double dAverage;
            if (IsMovingAverageEmpty(i, pTrendLine.GetPeriod(), sortedPoints, out dAverage))
                continue;
            double x;
            if (pCategoryAxis.IsBetweenCategories() || pParentChart.IsCategoryShifted())
                x = (point.GetXValue() - dXMin + dMajorUnit / 2) * dScale;
            else
                x = (point.GetXValue() - dXMin) * dScale;
            if (pCategoryAxis.IsReversed())
                x = rect.Right - x;
            else
                x = rect.Left + x;
            double y = fOrigin;
            // The vertical offset uses the same fraction-of-span mapping from fOrigin as the
            // regression lines.
            double dOffset = (dAverage - dOriginValue) / (dYMax - dYMin) * rect.Height;
            if (!pValueAxis.IsReversed())
                y -= dOffset;
            else
                y += dOffset;
            points.Add(new PointF((float)x, (float)y));
        }
        // false joins the averages with straight segments.
        DrawPolyline(g, points, pTrendLine, false);
    }

    /// <summary>
    /// Draws trendlines for charts whose categories run up the height. Every type except the moving
    /// average, which has no coefficients, is skipped when its coefficients are null or hold NaN.
    /// </summary>
    internal static void DrawSeriesPoints(RenderContext g, ChartSeriesNode serie, Rectangle rect, float fOrigin, double dOriginValue)
    {
        // As in DrawSeries, an empty rectangle draws nothing; the state is saved, clipped to rect
        // and restored after all trendlines.
        if (DrawingUtils.IsEmptyRectangle(rect))
            return;

        GraphicsState gsaved = g.Save();
        g.SetClip(rect);
        for (int i = 0; i < serie.GetDataPoints().Count; i++)
        {
            DrawingContainer pTrendline = serie.GetDataPoints().GetAt(i);
            // The coefficient check is made here once for all regression types, so the rotated
            // helpers below can evaluate without checking again.
            if (pTrendline.IsHidden() || (pTrendline.GetTrendType() != ItemValue.MovingAverage && !IsValidCoefficients(pTrendline.GetCoefficients())))
                continue;
            switch (pTrendline.GetTrendType())
            {
                case ItemValue.Linear:
                    DrawLinearRegressLineRotated(g, serie, rect, fOrigin, dOriginValue, pTrendline);
                    break;

                case ItemValue.Exponential:
                case ItemValue.Logarithmic:
                case ItemValue.Polynomial:
                case ItemValue.Power:
                    DrawCurveRegressLineRotated(g, serie, rect, fOrigin, dOriginValue, pTrendline);
                    break;

                case ItemValue.MovingAverage:
                    DrawMovingAverageLineRotated(g, serie, rect, fOrigin, dOriginValue, pTrendline);
                    break;
                default:
                    break;
            }
        }
        g.RestoreState(gsaved);
    }

    /// <summary>
    /// Draws a linear fit when the category axis runs up the rectangle's height and values run
    /// across its width. Category positions are measured up from the bottom edge, or down from the
    /// top when reversed. Value offsets are added to the origin column fOrigin, or subtracted on a
    /// reversed value axis. Example: a height of 400 over a range of 4 gives 100 px per unit, so
    /// axis min + 1 sits 100 px above the bottom.
    /// </summary>
    private static void DrawLinearRegressLineRotated(RenderContext g, ChartSeriesNode c, Rectangle rect, float fOrigin, double dOriginValue, DrawingContainer pTrendLine)
    {
        if (pTrendLine.IsHidden())
            return;
        ChartAxisScale pCategoryAxis, pValueAxis;
        ChartTitle pParentChart = c.GetHost();
        if (c.GetAxisGroup() == AxisGroup.Primary)
        {
            pCategoryAxis = pParentChart.GetPrimaryAxis();
            pValueAxis = pParentChart.GetTitleAxis();
        }
        else
        {
            pCategoryAxis = pParentChart.GetSecondaryAxis();
            pValueAxis = pParentChart.GetValueAxis();
        }
        double dXStart, dXEnd;
        GetTrendXRange(c, pCategoryAxis, pTrendLine, out dXStart, out dXEnd);
        double dYMin = pValueAxis.IsLogScale() ? pValueAxis.ScaleValue(pValueAxis.GetMin()) : pValueAxis.GetMin();
        double dYMax = pValueAxis.IsLogScale() ? pValueAxis.ScaleValue(pValueAxis.GetMax()) : pValueAxis.GetMax();
        dOriginValue = pValueAxis.IsLogScale() ? pValueAxis.ScaleValue(dOriginValue) : dOriginValue;
        double dRange = 0;
        double dMajorUnit = pCategoryAxis.IsLogScale() ? pCategoryAxis.ScaleValue(pCategoryAxis.GetMajorUnit()) : pCategoryAxis.GetMajorUnit();
        double dXMax = pCategoryAxis.IsLogScale() ? pCategoryAxis.ScaleValue(pCategoryAxis.GetMax()) : pCategoryAxis.GetMax();
        double dXMin = pCategoryAxis.IsLogScale() ? pCategoryAxis.ScaleValue(pCategoryAxis.GetMin()) : pCategoryAxis.GetMin();
        if (pCategoryAxis.GetKind() == AxisKind.Date)
            dMajorUnit = AxisPainter.AddDateInterval(AxisScale.Days, pCategoryAxis.GetBaseUnit(), (int)pCategoryAxis.GetMajorUnit(), 0, c.GetHost().Is1904Date());
        double dStart, dEnd;
        if (pCategoryAxis.IsBetweenCategories() || pParentChart.IsCategoryShifted())
        {
            dRange = dXMax - dXMin + dMajorUnit;
            dStart = dXStart - dXMin + dMajorUnit / 2;
            dEnd = dXEnd - dXMin + dMajorUnit - dMajorUnit / 2;
        }
        else
        {
            dRange = dXMax - dXMin;
            dStart = dXStart - dXMin;
            dEnd = dXEnd - dXMin;
        }
        // Pixels per category unit along the height.
        double dScale = rect.Height / dRange;
        double y1 = dStart * dScale;
        if (!pCategoryAxis.IsReversed())
            y1 = rect.Bottom - y1;
        else
            y1 = rect.Top + y1;
        double x1 = fOrigin;
        double dValue1 = 0;
        if (TryEvaluateTrend(pTrendLine, pCategoryAxis.IsLogScale() ? pCategoryAxis.TransformValue(dXStart) : dXStart, out dValue1))
        {
            if (pValueAxis.IsLogScale())
                dValue1 = pValueAxis.ScaleValue(dValue1);
            // The offset is the fraction of the value span times the width; values grow to the
            // right, so it is added unless the value axis is reversed.
            double dOffset = (dValue1 - dOriginValue) / (dYMax - dYMin) * rect.Width;
            if (!pValueAxis.IsReversed())
                x1 += dOffset;
            else
                x1 -= dOffset;
        }
        double y2 = dEnd * dScale;
        if (!pCategoryAxis.IsReversed())
            y2 = rect.Bottom - y2;
        else
            y2 = rect.Top + y2;
        double x2 = fOrigin;
        double dValue2 = 0;
        if (TryEvaluateTrend(pTrendLine, pCategoryAxis.IsLogScale() ? pCategoryAxis.TransformValue(dXEnd) : dXEnd, out dValue2))
        {
            if (pValueAxis.IsLogScale())
                dValue2 = pValueAxis.ScaleValue(dValue2);
            double dOffset = (dValue2 - dOriginValue) / (dYMax - dYMin) * rect.Width;
            if (!pValueAxis.IsReversed())
                x2 += dOffset;
            else
                x2 -= dOffset;
        }
        pTrendLine.GetFieldSet().Draw((float)x1, (float)y1, (float)x2, (float)y2);
        // LabelLocation is the dXEnd end, the upper end on an unreversed category axis, with the
        // same 10 px clamp against the plot area's top as the horizontal case.
        pTrendLine.LabelLocation = new PointF((float)x2, (float)y2);
        if (pTrendLine.LabelLocation.Y < pParentChart.GetSecondaryPlotArea().ActualBounds.Y + 10)
        {
            pTrendLine.LabelLocation.Y = pParentChart.GetSecondaryPlotArea().ActualBounds.Y + 10;
        }
    }

    /// <summary>
    /// Samples the fit once per vertical pixel and draws a smooth curve, mapping categories to Y
    /// and values to X as DrawLinearRegressLineRotated does. Unlike the horizontal version,
    /// sampling runs over the whole extended range without clamping to the axis, and every sample
    /// is kept; a sample whose evaluation fails sits on the origin column.
    /// </summary>
    private static void DrawCurveRegressLineRotated(RenderContext g, ChartSeriesNode c, Rectangle rect, float fOrigin, double dOriginValue, DrawingContainer pTrendLine)
    {
        if (!pTrendLine.GetFieldSet().IsVisible())
            return;
        ChartAxisScale pCategoryAxis, pValueAxis;
        ChartTitle pParentChart = c.GetHost();
        if (c.GetAxisGroup() == AxisGroup.Primary)
        {
            pCategoryAxis = pParentChart.GetPrimaryAxis();
            pValueAxis = pParentChart.GetTitleAxis();
        }
        else
        {
            pCategoryAxis = pParentChart.GetSecondaryAxis();
            pValueAxis = pParentChart.GetValueAxis();
        }
        double dYMin = pValueAxis.IsLogScale() ? pValueAxis.ScaleValue(pValueAxis.GetMin()) : pValueAxis.GetMin();
        double dYMax = pValueAxis.IsLogScale() ? pValueAxis.ScaleValue(pValueAxis.GetMax()) : pValueAxis.GetMax();
        dOriginValue = pValueAxis.IsLogScale() ? pValueAxis.ScaleValue(dOriginValue) : dOriginValue;
        double dXStart, dXEnd;
        GetTrendXRange(c, pCategoryAxis, pTrendLine, out dXStart, out dXEnd);
        double dRange = 0;
        double dMajorUnit = pCategoryAxis.IsLogScale() ? pCategoryAxis.ScaleValue(pCategoryAxis.GetMajorUnit()) : pCategoryAxis.GetMajorUnit();
        double dXMax = pCategoryAxis.IsLogScale() ? pCategoryAxis.ScaleValue(pCategoryAxis.GetMax()) : pCategoryAxis.GetMax();
        double dXMin = pCategoryAxis.IsLogScale() ? pCategoryAxis.ScaleValue(pCategoryAxis.GetMin()) : pCategoryAxis.GetMin();
        if (pCategoryAxis.GetKind() == AxisKind.Date)
            dMajorUnit = AxisPainter.AddDateInterval(AxisScale.Days, pCategoryAxis.GetBaseUnit(), (int)pCategoryAxis.GetMajorUnit(), 0, c.GetHost().Is1904Date());
        if (pCategoryAxis.IsBetweenCategories() || pParentChart.IsCategoryShifted())
            dRange = dXMax - dXMin + dMajorUnit;
        else
            dRange = dXMax - dXMin;
        IList points = new ArrayList();
        // One sample per vertical pixel; a range of 4 over 400 px steps by 0.01 units.
        double dStep = dRange / rect.Height;
        double dX = dXStart;
        while (dX <= dXEnd)
        {
            double y;
            if (pCategoryAxis.IsBetweenCategories() || pParentChart.IsCategoryShifted())
                y = (dX - dXMin + dMajorUnit / 2) * rect.Height / dRange;
            else
                y = (dX - dXMin) * rect.Height / dRange;
            if (!pCategoryAxis.IsReversed())
                y = rect.Bottom - y;
            else
                y = rect.Top + y;
            double x = fOrigin;
            double dArgument = pCategoryAxis.IsLogScale() ? pCategoryAxis.TransformValue(dX) : dX;
            double dValue = 0;
            if (TryEvaluateTrend(pTrendLine, dArgument, out dValue))
            {
                if (pValueAxis.IsLogScale())
                    dValue = pValueAxis.ScaleValue(dValue);
                double dOffset = (dValue - dOriginValue) / (dYMax - dYMin) * rect.Width;
                if (!pValueAxis.IsReversed())
                    x += dOffset;
                else
                    x -= dOffset;
            }
            // The last sample added becomes LabelLocation below; it is the top one on an
            // unreversed category axis.
            points.Add(new PointF((float)x, (float)y));
            dX += dStep;
        }
        DrawPolyline(g, points, pTrendLine, true);
        if (points.Count > 0)
        {
            pTrendLine.LabelLocation = (PointF)points[points.Count - 1];
            if (pTrendLine.LabelLocation.Y < pParentChart.GetSecondaryPlotArea().ActualBounds.Y + 10)
            {
                pTrendLine.LabelLocation.Y = pParentChart.GetSecondaryPlotArea().ActualBounds.Y + 10;
            }
        }
    }

    /// <summary>
    /// Draws the moving average on a chart whose categories run up the height. It uses the same
    /// windows as DrawMovingAverageLine, with each point's X value mapped up the height and its
    /// average mapped across the width from the origin column.
    /// </summary>
    private static void DrawMovingAverageLineRotated(RenderContext g, ChartSeriesNode c, Rectangle rect, float fOrigin, double dOriginValue, DrawingContainer pTrendLine)
    {
        if (!pTrendLine.GetFieldSet().IsVisible())
            return;
        ChartAxisScale pCategoryAxis, pValueAxis;
        ChartTitle pParentChart = c.GetHost();
        if (c.GetAxisGroup() == AxisGroup.Primary)
        {
            pCategoryAxis = pParentChart.GetPrimaryAxis();
            pValueAxis = pParentChart.GetTitleAxis();
        }
        else
        {
            pCategoryAxis = pParentChart.GetSecondaryAxis();
            pValueAxis = pParentChart.GetValueAxis();
        }
        double dYMin = pValueAxis.IsLogScale() ? pValueAxis.ScaleValue(pValueAxis.GetMin()) : pValueAxis.GetMin();
        double dYMax = pValueAxis.IsLogScale() ? pValueAxis.ScaleValue(pValueAxis.GetMax()) : pValueAxis.GetMax();
        dOriginValue = pValueAxis.IsLogScale() ? pValueAxis.ScaleValue(dOriginValue) : dOriginValue;
        double dRange = 0;
        double dMajorUnit = pCategoryAxis.IsLogScale() ? pCategoryAxis.ScaleValue(pCategoryAxis.GetMajorUnit()) : pCategoryAxis.GetMajorUnit();
        double dXMax = pCategoryAxis.IsLogScale() ? pCategoryAxis.ScaleValue(pCategoryAxis.GetMax()) : pCategoryAxis.GetMax();
        double dXMin = pCategoryAxis.IsLogScale() ? pCategoryAxis.ScaleValue(pCategoryAxis.GetMin()) : pCategoryAxis.GetMin();
        if (pCategoryAxis.GetKind() == AxisKind.Date)
            dMajorUnit = AxisPainter.AddDateInterval(AxisScale.Days, pCategoryAxis.GetBaseUnit(), (int)pCategoryAxis.GetMajorUnit(), 0, c.GetHost().Is1904Date());
        if (pCategoryAxis.IsBetweenCategories() || pParentChart.IsCategoryShifted())
            dRange = dXMax - dXMin + dMajorUnit;
        else
            dRange = dXMax - dXMin;
        // Pixels per category unit along the height; the half-unit shift for between-category
        // layouts is added before scaling.
        double dScale = rect.Height / dRange;
        IList points = new ArrayList();
        ArrayList sortedPoints = c.GetSeriesCollection().GetSortedByCategory();
        for (int i = pTrendLine.GetPeriod() - 1; i < sortedPoints.Count; i++)
        {
            ChartElement3 point = (ChartElement3)sortedPoints[i];
            double dAverage;
            if (IsMovingAverageEmpty(i, pTrendLine.GetPeriod(), sortedPoints, out dAverage))
                continue;
            double y;
            if (pCategoryAxis.IsBetweenCategories() || pParentChart.IsCategoryShifted())
                y = (point.GetXValue() - dXMin + dMajorUnit / 2) * dScale;
            else
                y = (point.GetXValue() - dXMin) * dScale;
            if (!pCategoryAxis.IsReversed())
                y = rect.Bottom - y;
            else
                y = rect.Top + y;
            double x = fOrigin;
            double dOffset = (dAverage - dOriginValue) / (dYMax - dYMin) * rect.Width;
            if (!pValueAxis.IsReversed())
                x += dOffset;
            else
                x -= dOffset;
            points.Add(new PointF((float)x, (float)y));
        }
        DrawPolyline(g, points, pTrendLine, false);
    }

    /// <summary>
    /// Averages the window of nPeriod points ending at nIndex and leaves null and missing points
    /// out of both the sum and the divisor. It returns true, with 0, only when every point in the
    /// window is missing. Example: period 3 over the values 4, missing, 8 gives 12 / 2 = 6. The
    /// caller must keep nIndex ≥ nPeriod − 1 so the window starts at index 0 or later.
    /// </summary>
    private static bool IsMovingAverageEmpty(int nIndex, int nPeriod, ArrayList points, out double dAverage)
    {
        double dSum = 0;
        int nMissing = 0;
        // Window bounds are inclusive, from nIndex − nPeriod + 1 through nIndex.
        for (int i = nIndex - nPeriod + 1; i <= nIndex; i++)
        {
            ChartElement3 point = (ChartElement3)points[i];
            if (point == null || point.IsMissing())
                nMissing++;
            else
                dSum += point.GetYValue();
        }
        if (nPeriod == nMissing)
        {
            dAverage = 0;
            return true;
        }
        dAverage = dSum / (nPeriod - nMissing);
        return false;
    }

    /// <summary>
    /// Evaluates a fitted trendline at dX from its coefficient array: linear f0·x + f1, logarithmic
    /// f0·ln x + f1, polynomial with f[0] as the highest power, power f1·x^f0 and exponential
    /// f1·e^(f0·x). It returns false when the coefficients are null, too short or NaN where
    /// checked, and for moving averages or other types; dY is then 0. The drawing and range code
    /// then keeps the point on the origin or leaves the range unchanged.
    /// </summary>
    internal static bool TryEvaluateTrend(DrawingContainer pTrendline, double dX, out double dY)
    {
        dY = 0;
        double[] f = pTrendline.GetCoefficients();
        switch (pTrendline.GetTrendType())
        {
            case ItemValue.Linear:
                // Both coefficients must be present and not NaN; f = {2, 1} at x = 3 gives 7.
                if (f == null)
                    return false;
                if (f.Length > 1)
                {
                    if (double.IsNaN(f[0]) || double.IsNaN(f[1]))
                        return false;
                    dY = f[0] * dX + f[1];
                    return true;
                }
                return false;
            case ItemValue.Logarithmic:
                if (f == null)
                    return false;
                if (f.Length > 1)
                {
                    if (double.IsNaN(f[0]) || double.IsNaN(f[1]))
                        return false;
                    // Math.Log of 0 is −∞. That result is rejected while dY still holds it, and
                    // DrawCurveRegressLine relies on this to drop the sample.
                    dY = f[0] * Math.Log(dX) + f[1];
                    if (double.IsNegativeInfinity(dY) || double.IsPositiveInfinity(dY))
                        return false;
                    return true;
                }
                return false;
            case ItemValue.Polynomial:
                if (f == null)
                    return false;
                // For a non-null array the polynomial never fails, and NaN coefficients are
                // skipped as if they were zero. Example: f = {1, 2, 3} at x = 2 gives 1·4 + 2·2 +
                // 3 = 11.
                double dValue = 0;
                for (int j = 0; j < f.Length; j++)
                {
                    if (!double.IsNaN(f[j]))
                        dValue += f[j] * Math.Pow(dX, f.Length - 1 - j);
                }
                dY = dValue;
                return true;
            case ItemValue.Power:
                if (f != null && f.Length > 1 && !double.IsNaN(f[1]))
                {
                    // f = {3, 2} at x = 2 gives 2 · 2³ = 16.
                    dY = f[1] * Math.Pow(dX, f[0]);
                    return true;
                }
                return false;
            case ItemValue.Exponential:
                if (f != null && f.Length > 1 && !double.IsNaN(f[1]))
                {
                    // Math.Pow(Math.E, …) raises e to f0·x; f = {0.5, 3} at x = 2 gives 3e ≈ 8.15.
                    dY = f[1] * Math.Pow(Math.E, f[0] * dX);
                    return true;
                }
                return false;
            default:
                return false;
        }
    }

    /// <summary>
    /// Copies the collected PointF values into an array, passes it through
    /// DrawingUtils.ProcessPoints and strokes the result with the trendline's line format. It needs
    /// at least two points; with one point or none it draws nothing.
    /// </summary>
    internal static void DrawPolyline(RenderContext g, IList points, DrawingContainer pTrendLine, bool bDisplayCurve)
    {
        PointF[] pTmps = new PointF[points.Count];
        points.CopyTo(pTmps, 0);
        DrawingUtils.ProcessPoints(pTmps);
        if (pTmps.Length > 1)
        {
            GraphicsPath pGraphicsPath = new GraphicsPath();
            // AddCurve draws a cardinal spline through every point, for fitted curves; AddLines
            // joins the points with straight segments.
            if (bDisplayCurve)
                pGraphicsPath.AddCurve(pTmps);
            else
                pGraphicsPath.AddLines(pTmps);
            pTrendLine.GetFieldSet().Draw(pGraphicsPath);
        }
    }

    /// <summary>
    /// Builds parallel Y and X arrays from the series' points for fitting. A point is skipped when
    /// it is null, missing or blank, when its Y is invalid or an error, or when its X is invalid, a
    /// string or an error. Y goes through the category axis' cross axis, and X through the category
    /// axis, whenever that axis is logarithmic, so the fits are made in the plotted space.
    /// </summary>
    private static void CalculateXandY(ChartSeriesNode c, ChartAxisScale pCategoryAxis, out double[] yValues, out double[] xValues)
    {
        ChartAxisScale pCrossAxis = (ChartAxisScale)pCategoryAxis.GetCrossAxis();
        DataPointCollection pointList = c.GetSeriesCollection();
        int count = pointList.Count;
        // This counting pass must apply exactly the same filters as the filling pass below; any
        // difference leaves trailing zeros or overruns the arrays.
        for (int k = 0; k < pointList.Count; k++)
        {
            ChartElement3 ptValue = pointList.GetPointAt(k);
            if (ptValue == null || ptValue.IsMissing() || ptValue.IsBlank())
                count--;
            else if (ptValue.IsYInvalid() || ptValue.GetYValueType() == CellValueCode.Error)
                count--;
            else if (ptValue.IsXInvalid() || ptValue.GetXValueType() == CellValueCode.String || ptValue.GetXValueType() == CellValueCode.Error)
                count--;
        }
        yValues = new double[count];
        xValues = new double[count];
        // index advances only for kept points, so the arrays follow the series order with the gaps
        // closed.
        int index = 0;
        for (int j = 0; j < pointList.Count; j++)
        {
            ChartElement3 ptValue = pointList.GetPointAt(j);
            if (ptValue == null || ptValue.IsMissing() || ptValue.IsBlank())
                continue;
            if (ptValue.IsYInvalid() || ptValue.GetYValueType() == CellValueCode.Error)
                continue;
            if (ptValue.IsXInvalid() || ptValue.GetXValueType() == CellValueCode.String || ptValue.GetXValueType() == CellValueCode.Error)
                continue;
            yValues[index] = ptValue.GetYValue();
            if (pCrossAxis.IsLogScale())
                yValues[index] = pCrossAxis.TransformValue(yValues[index]);
            xValues[index] = ptValue.GetXValue();
            if (pCategoryAxis.IsLogScale())
                xValues[index] = pCategoryAxis.TransformValue(xValues[index]);
            index++;
        }
    }

    /// <summary>
    /// Returns the smallest and largest X of the series' points, widened by the trendline's
    /// backward and forward periods. Points that are null, blank, X-invalid or X-error are skipped;
    /// if none remain, both ends start at 0. Example: X values 2..8 with backward 1 and forward 3
    /// give 1 and 11.
    /// </summary>
    private static void GetTrendXRange(ChartSeriesNode c, ChartAxisScale pCategoryAxis, DrawingContainer pTrendLine, out double dStart, out double dEnd)
    {
        // These seeds are replaced by the first usable point through bfirst, and the reset below
        // replaces them when there is none.
        dStart = int.MaxValue;
        dEnd = int.MinValue;
        DataPointCollection pointList = c.GetSeriesCollection();
        bool bfirst = true;
        for (int k = 0; k < pointList.Count; k++)
        {
            ChartElement3 ptValue = pointList.GetPointAt(k);
            if (ptValue == null || ptValue.IsBlank() || ptValue.IsXInvalid() || ptValue.GetXValueType() == CellValueCode.Error)
                continue;
            double dValue = ptValue.GetXValue();
            if (bfirst)
            {
                dStart = dValue;
                dEnd = dValue;
                bfirst = false;
            }
            if (dValue < dStart)
                dStart = dValue;
            if (dValue > dEnd)
                dEnd = dValue;
        }
        if (bfirst)
        {
            dStart = 0;
            dEnd = 0;
        }
        // On a date axis the periods are counted in base units, with a month taken as 30 days and
        // a year as 365. Each day count is added to serial 0 of the workbook's date system and
        // converted back to a serial, and that serial is the offset applied. Example: 2 months
        // backward becomes 60 days.
        if (pCategoryAxis.GetKind() == AxisKind.Date)
        {
            DateTime baseDate = DrawingUtils.FromExcelDate(0, c.GetHost().Is1904Date());
            double dBackward = pTrendLine.GetBackward();
            if (pCategoryAxis.GetBaseUnit() == AxisScale.Months)
                dBackward *= 30;
            else if (pCategoryAxis.GetBaseUnit() == AxisScale.Years)
                dBackward *= 365;
            DateTime date = baseDate.AddDays(dBackward);
            dStart = dStart - DrawingUtils.ToExcelDate(date, c.GetHost().Is1904Date());
            // baseDate is built again from serial 0 for the forward end, so both offsets are
            // measured from the same base.
            baseDate = DrawingUtils.FromExcelDate(0, c.GetHost().Is1904Date());
            double dForward = pTrendLine.GetForward();
            if (pCategoryAxis.GetBaseUnit() == AxisScale.Months)
                dForward *= 30;
            else if (pCategoryAxis.GetBaseUnit() == AxisScale.Years)
                dForward *= 365;
            date = baseDate.AddDays(dForward);
            dEnd = dEnd + DrawingUtils.ToExcelDate(date, c.GetHost().Is1904Date());
            return;
        }
        // Non-date axes apply the periods directly in X units.
        dStart = dStart - pTrendLine.GetBackward();
        dEnd = dEnd + pTrendLine.GetForward();
    }

    /// <summary>
    /// Accepts a non-null coefficient array with no NaN entries; an empty array passes.
    /// </summary>
    private static bool IsValidCoefficients(double[] f)
    {
        if (f == null)
            return false;
        foreach (double d in f)
        {
            if (double.IsNaN(d))
                return false;
        }
        return true;
    }

    /// <summary>
    /// Fits y = f0·x + f1 by passing a one-column design matrix to RegressionSolver. With an
    /// intercept set, Y is shifted down by it and PolynomialReport is used, and the last
    /// coefficient is then replaced by the intercept itself; otherwise RegressionReport is used.
    /// Row 0 of the report holds the coefficients, and row 2, column 0 holds R². pDataYDouble is
    /// changed in place when an intercept is set.
    /// </summary>
    private static double[] LinearLine(double[] pDataYDouble, double[] pDataXDouble, bool bAxesCrossingSet, double dAxesCrossingValue, out double dRSquared)
    {
        double[][] eArrayX = new double[pDataYDouble.Length][];
        for (int i = 0; i < pDataYDouble.Length; i++)
        {
            // Each point becomes a matrix row holding its single X value.
            eArrayX[i] = new double[] { pDataXDouble[i] };
        }

        object[][] yyDouble = null;
        if (bAxesCrossingSet)
        {
            // Y values are shifted by the intercept before fitting, so the fit is made relative to
            // it.
            for (int i = 0; i < pDataYDouble.Length; i++)
                pDataYDouble[i] = pDataYDouble[i] - dAxesCrossingValue;
            yyDouble = RegressionSolver.PolynomialReport(pDataYDouble, eArrayX);
        }
        else
            yyDouble = RegressionSolver.RegressionReport(pDataYDouble, eArrayX);

        double[] eOrder = new double[yyDouble[0].Length];
        for (int i = 0; i < eOrder.Length; i++)
        {
            // Report cells are boxed objects and are cast back to double.
            eOrder[i] = (double)yyDouble[0][i];
            if ((i == eOrder.Length - 1) && bAxesCrossingSet)
                eOrder[i] = dAxesCrossingValue;
        }
        dRSquared = (double)yyDouble[2][0];
        return eOrder;
    }

    /// <summary>
    /// Fits a polynomial of order nOrder with one design-matrix column per power of X, from x¹ up
    /// to x^nOrder. The order is capped at one less than the point count, so three points with
    /// order 4 fit order 2. Intercept handling and result layout match LinearLine: when an
    /// intercept is set, the last coefficient, which TryEvaluateTrend reads as the constant, is
    /// replaced by it.
    /// </summary>
    private static double[] PolynomialLine(double[] pDataYDouble, double[] pDataXDouble, int nOrder, bool bAxesCrossingSet, double dAxesCrossingValue, out double dRSquared)
    {
        double[][] dataDouble = new double[pDataXDouble.Length][];
        if (nOrder > pDataXDouble.Length - 1)
            nOrder = pDataXDouble.Length - 1;
        for (int i = 0; i < pDataXDouble.Length; i++)
        {
            dataDouble[i] = new double[nOrder];
            dataDouble[i][0] = pDataXDouble[i];
            for (int j = 1; j < nOrder; j++)
                dataDouble[i][j] = pDataXDouble[i] * dataDouble[i][j - 1];
        }
        object[][] yyyDouble = null;
        if (bAxesCrossingSet)
        {
            for (int i = 0; i < pDataYDouble.Length; i++)
                pDataYDouble[i] = pDataYDouble[i] - dAxesCrossingValue;
            yyyDouble = RegressionSolver.PolynomialReport(pDataYDouble, dataDouble);
        }
        else
            yyyDouble = RegressionSolver.RegressionReport(pDataYDouble, dataDouble);

        double[] fValue = new double[yyyDouble[0].Length];
        for (int i = 0; i < fValue.Length; i++)
        {
            fValue[i] = (double)yyyDouble[0][i];
            if ((i == fValue.Length - 1) && bAxesCrossingSet)
                fValue[i] = dAxesCrossingValue;
        }
        dRSquared = (double)yyyDouble[2][0];
        return fValue;
    }

    /// <summary>
    /// Fits y = a·x^b as a straight line in log–log space, ln y = b·ln x + ln a. LinearLine returns
    /// {b, ln a}, and the second entry is exponentiated to give the {exponent, multiplier} order
    /// TryEvaluateTrend uses. Example: data from y = 2x³ yields {3, 2}. Both input arrays are
    /// overwritten with their logarithms.
    /// </summary>
    private static double[] PowerLine(double[] pDataYDouble, double[] pDataXDouble, out double dRSquared)
    {
        for (int i = 0; i < pDataYDouble.Length; i++)
        {
            pDataYDouble[i] = Math.Log(pDataYDouble[i]);
            pDataXDouble[i] = Math.Log(pDataXDouble[i]);
        }
        double[] eArray = LinearLine(pDataYDouble, pDataXDouble, false, 0, out dRSquared);
        eArray[1] = Math.Exp(eArray[1]);
        return eArray;
    }

    /// <summary>
    /// Fits y = a·ln x + b by replacing each X with its logarithm in place and fitting a straight
    /// line, which gives {a, b}.
    /// </summary>
    private static double[] LogarithmicLine(double[] pDataYDouble, double[] pDataXDouble, out double dRSquared)
    {
        for (int i = 0; i < pDataYDouble.Length; i++)
        {
            pDataXDouble[i] = Math.Log(pDataXDouble[i]);
        }

        return LinearLine(pDataYDouble, pDataXDouble, false, 0, out dRSquared);
    }

    /// <summary>
    /// Fits y = a·e^(k·x) as ln y = k·x + ln a on log-transformed Y, giving {k, a}. With an
    /// intercept set, the linear fit is anchored at the logarithm of the intercept and the
    /// intercept itself becomes a; otherwise a is e raised to the fitted constant. Example: data
    /// from y = 3e^(0.5x) gives {0.5, 3}. Y values are overwritten in place.
    /// </summary>
    private static double[] ExponentialLine(double[] pDataYDouble, double[] pDataXDouble, bool bAxesCrossingSet, double dAxesCrossingValue, out double dRSquared)
    {
        for (int j = 0; j < pDataYDouble.Length; j++)
        {
            pDataYDouble[j] = Math.Log(pDataYDouble[j]);
        }
        double dLogCrossing = 0;
        if (bAxesCrossingSet)
            dLogCrossing = Math.Log(dAxesCrossingValue);
        double[] eArray = LinearLine(pDataYDouble, pDataXDouble, bAxesCrossingSet, dLogCrossing, out dRSquared);
        if (bAxesCrossingSet)
            eArray[1] = dAxesCrossingValue;
        else
            eArray[1] = Math.Exp(eArray[1]);
        return eArray;
    }

    /// <summary>
    /// Draws the label of each non-hidden trendline with valid coefficients around the
    /// LabelLocation set while drawing. Without stored text it builds the equation from the
    /// coefficients and an R² line from GetRSquared, measures both with superscripts in a 70% font,
    /// wraps them to 87% of the plot width and draws them in a framed box. With stored text it
    /// draws that text, either as rich text or as plain rotated text.
    /// </summary>
    internal static void DrawTrendLabels(RenderContext g, ChartSeriesNode pSeries)
    {
        bool bBelowPoint = false;
        // Bar chart types centre the label 10 px below the anchor instead of placing it to the
        // left.
        if (pSeries.GetChartType() == ChartType2.Bar || pSeries.GetChartType() == ChartType2.BarStacked || pSeries.GetChartType() == ChartType2.Bar100PercentStacked)
            bBelowPoint = true;
        Rectangle rect = pSeries.GetHost().GetSecondaryPlotArea().ActualBounds;
        // The wrapping limit is 87% of the plot width by the full plot height.
        SizeF size = new SizeF(rect.Width * 0.87f, (float)rect.Height);
        for (int i = 0; i < pSeries.GetDataPoints().Count; i++)
        {
            DrawingContainer pTrendline = pSeries.GetDataPoints().GetAt(i);
            if (pTrendline.IsHidden() || !IsValidCoefficients(pTrendline.GetCoefficients()))
                continue;
            string s = null;
            if (pTrendline.GetGroup().GetText() == null)
            {
                // equationParts alternates plain base text and superscript exponents for terms
                // that carry a power, followed by single plain terms; rSquaredParts holds the
                // label text, its superscript and the formatted value.
                ArrayList equationParts = new ArrayList();
                ArrayList rSquaredParts = new ArrayList();
                if (pTrendline.DisplayEquation())
                {
                    double[] f = pTrendline.GetCoefficients();
                    // Coefficients are formatted as magnitudes; the signs come from the separate
                    // minus and plus texts chosen below from f.
                    string[] sCoefficients = FormatCoefficients(pSeries.GetHost(), pTrendline.GetCoefficients(), pTrendline);
                    switch (pTrendline.GetTrendType())
                    {
                        case ItemValue.Linear:
                            s = StringTable.Get(-300959346);
                            // When both coefficients are zero, one fixed text is appended; a
                            // coefficient of exactly ±1 leaves out the number before the variable
                            // text.
                            if (f.Length >= 2 && f[0] == 0 && f[1] == 0)
                                s += StringTable.Get(-301355666);
                            else
                            {
                                if (f[0] < 0)
                                    s += StringTable.Get(-300959237);
                                if (Math.Abs(f[0]) == 1)
                                    s += StringTable.Get(-301208323);
                                else
                                    s = s + sCoefficients[0] + StringTable.Get(-301208323);

                                if (f[1] != 0)
                                {
                                    if (f[1] > 0)
                                        s += StringTable.Get(-300959246);
                                    else if (f[1] < 0)
                                        s += StringTable.Get(-301173494);
                                    s += sCoefficients[1];
                                }
                            }
                            // A zero slope with two coefficients replaces everything with the
                            // leading text and the constant alone, so f = {0, 4} shows only the
                            // formatted 4.
                            if (f.Length == 2 && f[0] == 0)
                                s = StringTable.Get(-300959346) + sCoefficients[1];
                            equationParts.Add(s);
                            break;
                        case ItemValue.Exponential:
                            // Exponential labels give two parts: the base with its multiplier,
                            // then the superscript exponent holding f[0] and the variable, which
                            // the layout code treats as one base/exponent pair.
                            s = StringTable.Get(-300959346);
                            if (f[1] < 0)
                                s += StringTable.Get(-300959237);
                            if (Math.Abs(f[1]) == 1)
                                s += StringTable.Get(-301416139);
                            else
                                s = s + sCoefficients[1] + StringTable.Get(-301416139);
                            equationParts.Add(s);
                            s = string.Empty;
                            if (f[0] < 0)
                                s += StringTable.Get(-300959237);
                            if (Math.Abs(f[0]) == 1)
                                s += StringTable.Get(-301208323);
                            else
                                s = s + sCoefficients[0] + StringTable.Get(-301208323);
                            equationParts.Add(s);
                            break;
                        case ItemValue.Logarithmic:
                            s = StringTable.Get(-300959346);
                            if (f[0] < 0)
                                s += StringTable.Get(-300959237);
                            if (Math.Abs(f[0]) == 1)
                                s += StringTable.Get(-301208323);
                            else
                                s = s + sCoefficients[0] + StringTable.Get(-300959256);

                            if (f[1] != 0)
                            {
                                if (f[1] > 0)
                                    s += StringTable.Get(-300959246);
                                else if (f[1] < 0)
                                    s += StringTable.Get(-301173494);
                                s += sCoefficients[1];
                            }
                            equationParts.Add(s);
                            break;

                        case ItemValue.Polynomial:
                            bool bFirstOrder = true;
                            // Each term of power 2 or more adds a base part and its power as a
                            // superscript part. The first non-zero term gets the leading text and
                            // any minus sign, and later terms get a plus or minus joiner. Example:
                            // f = {1, 0, −2, 5} adds the cubic pair with power 3, skips the zero
                            // quadratic term, then adds the linear term and the constant.
                            for (int j = 0; j < f.Length - 2; j++)
                            {
                                if (f[j] != 0)
                                {
                                    if (bFirstOrder)
                                    {
                                        s = StringTable.Get(-300959346);
                                        if (f[j] < 0)
                                            s += StringTable.Get(-300959237);
                                    }
                                    else if (f[j] < 0)
                                        s += StringTable.Get(-301173494);
                                    else
                                        s += StringTable.Get(-300959246);
                                    if (Math.Abs(f[j]) == 1)
                                        s += StringTable.Get(-301208323);
                                    else
                                        s = s + sCoefficients[j] + StringTable.Get(-301208323);
                                    equationParts.Add(s);
                                    equationParts.Add((f.Length - j - 1).ToString());
                                    s = string.Empty;
                                    bFirstOrder = false;
                                }
                            }

                            s = string.Empty;
                            // The linear term is a single plain part because it carries no
                            // superscript.
                            if (f[f.Length - 2] != 0)
                            {
                                if (bFirstOrder)
                                {
                                    s = StringTable.Get(-300959346);
                                    if (f[f.Length - 2] < 0)
                                        s += StringTable.Get(-300959237);
                                }
                                else if (f[f.Length - 2] < 0)
                                    s += StringTable.Get(-301173494);
                                else
                                    s += StringTable.Get(-300959246);

                                if (Math.Abs(f[f.Length - 2]) == 1)
                                    s += StringTable.Get(-301208323);
                                else
                                    s = s + sCoefficients[f.Length - 2] + StringTable.Get(-301208323);
                                equationParts.Add(s);
                            }

                            s = string.Empty;
                            // A zero constant adds nothing, so the part count can end up odd or
                            // even; the layout code depends on that parity.
                            if (f[f.Length - 1] == 0)
                                break;

                            if (f[f.Length - 1] > 0)
                                s += StringTable.Get(-300959246);
                            else if (f[f.Length - 1] < 0)
                                s += StringTable.Get(-301173494);
                            s += sCoefficients[f.Length - 1];
                            equationParts.Add(s);
                            break;

                        // Power labels also give a base/exponent pair: the multiplier with the
                        // variable, then the exponent f[0].
                        case ItemValue.Power:
                            s = StringTable.Get(-300959346);
                            if (f[1] < 0)
                                s += StringTable.Get(-300959237);
                            if (Math.Abs(f[1]) == 1)
                                s += StringTable.Get(-301208323);
                            else
                                s = s + sCoefficients[1] + StringTable.Get(-301208323);
                            equationParts.Add(s);
                            s = string.Empty;
                            if (f[0] < 0)
                                s += StringTable.Get(-300959237);
                            s += sCoefficients[0];
                            equationParts.Add(s);
                            break;

                        default:
                            break;
                    }
                }

                // The R² line always has three parts: the label, its superscript, then the value
                // text.
                if (pTrendline.DisplayRSquared())
                {
                    s = string.Empty;
                    s += StringTable.Get(-300959260);
                    rSquaredParts.Add(s);
                    rSquaredParts.Add(StringTable.Get(-301377800));
                    // For a zero slope a fixed value text is shown instead of the computed R².
                    if (IsZeroSlope(pTrendline))
                        s = StringTable.Get(-300959429);
                    else
                    {
                        bool bGeneral = true;
                        string sFormat = StringTable.Get(-300959268);
                        // A number format on the label overrides the default. One specific format,
                        // compared case-insensitively, is treated as the default and keeps general
                        // formatting.
                        if (pTrendline.GetGroup().GetNumberFormat() != string.Empty)
                        {
                            sFormat = pTrendline.GetGroup().GetNumberFormat();
                            bGeneral = false;
                            if (sFormat.ToLower().Equals(StringTable.Get(-301253118)))
                            {
                                sFormat = StringTable.Get(-300959268);
                                bGeneral = true;
                            }
                        }
                        s = StringTable.Get(-301137759);
                        string sChildTmp = ValueFormatter.Format(pSeries.GetHost().GetNumberSettings(), pTrendline.GetRSquared(), sFormat);
                        if (bGeneral)
                        {
                            // Under general formatting, a value whose formatted text parses as
                            // zero is rewritten in exponent form: the mantissa's trailing zeros
                            // are trimmed and a fixed text replaces the E before the exponent
                            // digits. Other values only have trailing zeros trimmed.
                            if (DrawingUtils.ParseNumber(sChildTmp, pSeries.GetHost().GetNumberSettings()) == 0)
                            {
                                sChildTmp = NumberFormatter.FormatDoubleUsing(pTrendline.GetRSquared(), StringTable.Get(-301414974));
                                string[] ss = sChildTmp.Split('E');
                                if (ss.Length > 1)
                                {
                                    sChildTmp = FormatString(ss[0]) + StringTable.Get(-301416156);
                                    for (int k = 1; k < ss.Length; k++)
                                        sChildTmp += ss[k];
                                }
                            }
                            else
                                sChildTmp = FormatString(sChildTmp);
                        }
                        s += sChildTmp;
                    }
                    rSquaredParts.Add(s);
                }

                string sEquation = string.Empty;
                for (int j = 0; j < equationParts.Count; j++)
                    sEquation += (string)equationParts[j];
                string sRSquare = string.Empty;
                for (int j = 0; j < rSquaredParts.Count; j++)
                    sRSquare += (string)rSquaredParts[j];

                // Nothing is drawn when neither an equation nor an R² was requested.
                if (sEquation == string.Empty && sRSquare == string.Empty)
                    continue;

                DataLabel3 pLabel = pTrendline.GetGroup();
                // The assembled text, equation and R² joined by a separator, is stored on the
                // label before drawing.
                pLabel.SetText(sEquation + StringTable.Get(-301373166) + sRSquare);
                // Superscripts use the label's font family at 70% of its size.
                Font oSuperscript = new Font(pLabel.GetShape2().GetFont().FontFamily, pLabel.GetShape2().GetFont().Size * 0.7f);
                SolidBrush fontBrush = new SolidBrush(pLabel.GetShape2().GetFontColor());
                SizeF sizeMax = new SizeF(0, 0);
                TextAlignment hAlign = TextAlignment.Left;
                TextAlignment vAlign = TextAlignment.Top;
                // This sizing pass sets sizeMax to the width and height of the wrapped equation
                // block, and the drawing pass below follows the same walk.
                if (equationParts.Count > 0)
                {
                    if (equationParts.Count == 1)
                    {
                        Size pSize = TextLayout.MeasureText(g, sEquation, 0, pLabel.GetShape2().GetFont(), size, hAlign, vAlign, pSeries.GetHost().IsAntiAliased());
                        sizeMax.Width = pSize.Width;
                        sizeMax.Height = pSize.Height;
                    }
                    else
                    {
                        float fMax = 0;
                        float fHeigth = 0;
                        // Pairs are measured up to count − 2; two parts form a single pair, so the
                        // bound is raised to 1 to include it. Example: five parts give the pairs
                        // (0, 1) and (2, 3), then part 4 alone.
                        int nMax = equationParts.Count - 2;
                        if (equationParts.Count == 2)
                            nMax++;
                        for (int j = 0; j < nMax; j += 2)
                        {
                            SizeF sizeTemp1 = SizeF.Empty;
                            string sBase = (string)equationParts[j];
                            SizeF sizeBase = TextLayout.MeasureSingleLine(g, sBase, pLabel.GetShape2().GetFont());
                            sizeTemp1.Width = sizeBase.Width;
                            sizeTemp1.Height = sizeBase.Height;
                            if (sizeBase.Height > fHeigth)
                                fHeigth = sizeBase.Height;
                            string sExp = (string)equationParts[j + 1];
                            SizeF sizeExp = TextLayout.MeasureSingleLine(g, sExp, oSuperscript);
                            sizeTemp1.Width += sizeExp.Width;
                            // A pair that does not fit on the current line closes that line,
                            // adding the line's tallest height and keeping the widest width.
                            if (fMax + sizeTemp1.Width <= size.Width)
                                fMax += sizeTemp1.Width;
                            else
                            {
                                if (fMax > sizeMax.Width)
                                    sizeMax.Width = fMax;
                                sizeMax.Height += fHeigth;
                                fMax = 0;
                                fHeigth = 0;
                            }
                        }
                        if (fMax > sizeMax.Width)
                            sizeMax.Width = fMax;
                        sizeMax.Height += fHeigth;
                        // With more than two parts, an even count leaves a plain term before the
                        // last part. Each of these is placed on the current line if it fits within
                        // the limit; otherwise it counts as an extra line.
                        if (equationParts.Count > 2)
                        {
                            float fMaxTemp = sizeMax.Width;
                            if (equationParts.Count % 2 == 0)
                            {
                                string sTerm = (string)equationParts[equationParts.Count - 2];
                                SizeF sizeTerm = TextLayout.MeasureSingleLine(g, sTerm, pLabel.GetShape2().GetFont());
                                if (fMaxTemp + sizeTerm.Width <= size.Width)
                                {
                                    sizeMax.Width += sizeTerm.Width;
                                    fMaxTemp = sizeMax.Width;
                                }
                                else
                                {
                                    sizeMax.Height += sizeTerm.Height;
                                    fMaxTemp = sizeTerm.Width;
                                }
                            }
                            string sLast = (string)equationParts[equationParts.Count - 1];
                            SizeF sizeLast = TextLayout.MeasureSingleLine(g, sLast, pLabel.GetShape2().GetFont());
                            if (fMaxTemp + sizeLast.Width <= size.Width)
                            {
                                if (fMaxTemp + sizeLast.Width > sizeMax.Width)
                                    sizeMax.Width = fMaxTemp + sizeLast.Width;
                            }
                            else
                                sizeMax.Height += sizeLast.Height;
                        }
                    }
                }
                // The R² width adds up the label, superscript and value; its height is the label's
                // height.
                SizeF sizeRSquared = new SizeF(0, 0);
                if (rSquaredParts.Count > 0)
                {
                    string sR = (string)rSquaredParts[0];
                    SizeF sizeR = TextLayout.MeasureSingleLine(g, sR, pLabel.GetShape2().GetFont());
                    sizeRSquared.Width += sizeR.Width;
                    sizeRSquared.Height += sizeR.Height;
                    string sTwo = (string)rSquaredParts[1];
                    SizeF sizeTwo = TextLayout.MeasureSingleLine(g, sTwo, oSuperscript);
                    sizeRSquared.Width += sizeTwo.Width;
                    string sValue = (string)rSquaredParts[2];
                    SizeF sizeValue = TextLayout.MeasureSingleLine(g, sValue, pLabel.GetShape2().GetFont());
                    sizeRSquared.Width += sizeValue.Width;
                }
                Size pSizeAll = TextLayout.MeasureText(g, sEquation, 0, pLabel.GetShape2().GetFont(), size, hAlign, vAlign, pSeries.GetHost().IsAntiAliased());
                // A tenth of the equation's measured height pads the equation block when it has
                // superscripts and raises the R² superscript above its line; both block heights
                // include that padding.
                float fEquationOffset = pSizeAll.Height / 10f;
                if (equationParts.Count > 1)
                    sizeMax.Height += fEquationOffset;
                float fRSquaredOffset = pSizeAll.Height / 10f;
                if (rSquaredParts.Count > 1)
                    sizeRSquared.Height += fRSquaredOffset;
                // The box is as wide as the wider block and as tall as both blocks stacked.
                float fWidth = sizeMax.Width > sizeRSquared.Width ? sizeMax.Width : sizeRSquared.Width;
                float fHeight = sizeMax.Height + sizeRSquared.Height;
                // By default the box sits 8 px left of the anchor and is vertically centred on it.
                // Example: an anchor at (400, 100) with a 120×40 box gives a rectangle at (272,
                // 80).
                RectangleF pBoundRectangle = new RectangleF(pTrendline.LabelLocation.X - fWidth - 8f, pTrendline.LabelLocation.Y - fHeight / 2f, fWidth, fHeight);
                if (bBelowPoint)
                    pBoundRectangle = new RectangleF(pTrendline.LabelLocation.X - fWidth / 2f, pTrendline.LabelLocation.Y + 10f, fWidth, fHeight);
                double[] pCoefficients = pTrendline.GetCoefficients();
                // When both leading coefficients are zero, the box sits wholly above the anchor.
                if (pCoefficients.Length >= 2 && pCoefficients[0] == 0 && pCoefficients[1] == 0)
                    pBoundRectangle = new RectangleF(pTrendline.LabelLocation.X - fWidth - 8f, pTrendline.LabelLocation.Y - fHeight, fWidth, fHeight);
                // The box top is kept at least 8 px below the plot area's top.
                if (pBoundRectangle.Y < rect.Y + 8)
                    pBoundRectangle.Y = rect.Y + 8;
                pLabel.GetShape2().Bounds = Rectangle.Round(pBoundRectangle);
                pLabel.GetShape2().CalculateBounds();
                RectangleF pBoundRectangleTmp = new RectangleF(pLabel.GetShape2().ActualBounds.X, pLabel.GetShape2().ActualBounds.Y,
                    pLabel.GetShape2().ActualBounds.Width, pLabel.GetShape2().ActualBounds.Height);
                // The frame uses the shape's computed bounds, clipped to the trendline's plot
                // area, before the fill and border are drawn.
                pTrendline.GetFieldSet().GetPlotArea().ClipRectangle(ref pBoundRectangleTmp);
                RectangleF pFrameRect = pBoundRectangleTmp;
                pLabel.GetShape2().GetArea().Fill(pFrameRect);
                pLabel.GetShape2().GetBorder().Draw(pFrameRect);
                PointF ptText = pBoundRectangleTmp.Location;
                float fEquationIndent = 0;
                float fRSquaredIndent = 0;
                // The narrower of the two blocks is indented by half the width difference, so both
                // are centred.
                if (sizeMax.Width > sizeRSquared.Width)
                    fRSquaredIndent = (sizeMax.Width - sizeRSquared.Width) / 2f;
                else
                    fEquationIndent = (sizeRSquared.Width - sizeMax.Width) / 2f;
                if (equationParts.Count > 0)
                {
                    // A single part, as for linear or logarithmic fits, is drawn as one string at
                    // the box corner with no indent or offset.
                    if (equationParts.Count == 1)
                        g.DrawString(sEquation, pLabel.GetShape2().GetFont(), fontBrush, ptText);
                    else
                    {
                        ptText.X += fEquationIndent;
                        ptText.Y += fEquationOffset;
                        float fLineStart = ptText.X;
                        SizeF sizeFirstExp = SizeF.Empty;
                        // Each pair after the first is pushed right by the width of the first
                        // exponent, measured once here when there can be more than one pair.
                        if (equationParts.Count > 2)
                            sizeFirstExp = TextLayout.MeasureSingleLine(g, (string)equationParts[1], oSuperscript);
                        float fLineWidth = 0;
                        float fLineHeight = 0;
                        ArrayList lineElements = new ArrayList();
                        // The drawing pass repeats the sizing walk over pairs and terms and
                        // buffers each line's elements in lineElements. A buffered line is drawn,
                        // shifted by half its spare width to centre it, only when the next element
                        // would overflow sizeMax.Width.
                        int nMax = equationParts.Count - 2;
                        if (equationParts.Count == 2)
                            nMax++;
                        for (int j = 0; j < nMax; j += 2)
                        {
                            if (j != 0)
                                ptText.X += sizeFirstExp.Width;
                            string sBase = (string)equationParts[j];
                            TextElement2 baseElement = new TextElement2(sBase, pLabel.GetShape2().GetFont(), pLabel.GetShape2().GetFontColor(), new SolidPen(), TextFormatKind.Plain, 0);
                            baseElement.Bounds.X = ptText.X;
                            baseElement.Bounds.Y = ptText.Y;
                            SizeF sizeBase = TextLayout.MeasureSingleLine(g, sBase, pLabel.GetShape2().GetFont());
                            if (sizeBase.Height > fLineHeight)
                                fLineHeight = sizeBase.Height;
                            ptText.X += sizeBase.Width;
                            string sExp = (string)equationParts[j + 1];
                            SizeF sizeExp = TextLayout.MeasureSingleLine(g, sExp, oSuperscript);
                            TextElement2 expElement = new TextElement2(sExp, oSuperscript, pLabel.GetShape2().GetFontColor(), new SolidPen(), TextFormatKind.Plain, 0);
                            expElement.Bounds.X = ptText.X;
                            expElement.Bounds.Y = ptText.Y;
                            // The fit test uses the block width sizeMax.Width from the sizing
                            // pass, not the 87% limit.
                            if (fLineWidth + sizeBase.Width + sizeExp.Width <= sizeMax.Width)
                            {
                                lineElements.Add(baseElement);
                                lineElements.Add(expElement);
                                fLineWidth += sizeBase.Width + sizeExp.Width;
                            }
                            else
                            {
                                // The centring shift is half the unused width of the finished
                                // line.
                                float fShift = (sizeMax.Width - fLineWidth) / 2f;
                                for (int k = 0; k < lineElements.Count; k++)
                                {
                                    TextElement2 element = (TextElement2)lineElements[k];
                                    PointF ptElement = element.Bounds.Location;
                                    ptElement.X += fShift;
                                    using (SolidBrush elementBrush = new SolidBrush(element.Tint()))
                                        g.DrawString(element.Title(), element.Typeface(), elementBrush, ptElement);
                                }
                                lineElements.Clear();
                                // The overflowing pair starts the next line at the block's left
                                // edge, one line height lower, and the line width restarts at 0.
                                ptText.X = fLineStart;
                                ptText.Y += fLineHeight;
                                baseElement.Bounds.X = ptText.X;
                                baseElement.Bounds.Y = ptText.Y;
                                lineElements.Add(baseElement);
                                ptText.X += sizeBase.Width;
                                expElement.Bounds.X = ptText.X;
                                expElement.Bounds.Y = ptText.Y;
                                lineElements.Add(expElement);
                                fLineWidth = 0;
                                fLineHeight = 0;
                            }
                        }
                        // Trailing plain terms follow the same fit-or-break rule as the pairs.
                        if (equationParts.Count > 2)
                        {
                            if (equationParts.Count % 2 == 0)
                            {
                                string sTerm = (string)equationParts[equationParts.Count - 2];
                                SizeF sizeTerm = TextLayout.MeasureSingleLine(g, sTerm, pLabel.GetShape2().GetFont());
                                TextElement2 termElement = new TextElement2(sTerm, pLabel.GetShape2().GetFont(), pLabel.GetShape2().GetFontColor(), new SolidPen(), TextFormatKind.Plain, 0);
                                if (fLineWidth + sizeTerm.Width <= sizeMax.Width)
                                {
                                    termElement.Bounds.X = ptText.X;
                                    termElement.Bounds.Y = ptText.Y;
                                    lineElements.Add(termElement);
                                    ptText.X += sizeTerm.Width;
                                    fLineWidth += sizeTerm.Width;
                                }
                                else
                                {
                                    float fShift = (sizeMax.Width - fLineWidth) / 2f;
                                    for (int k = 0; k < lineElements.Count; k++)
                                    {
                                        TextElement2 element = (TextElement2)lineElements[k];
                                        PointF ptElement = element.Bounds.Location;
                                        ptElement.X += fShift;
                                        using (SolidBrush elementBrush = new SolidBrush(element.Tint()))
                                            g.DrawString(element.Title(), element.Typeface(), elementBrush, ptElement);
                                    }
                                    lineElements.Clear();
                                    ptText.Y += sizeTerm.Height;
                                    ptText.X = fLineStart;
                                    termElement.Bounds.X = ptText.X;
                                    termElement.Bounds.Y = ptText.Y;
                                    lineElements.Add(termElement);
                                    ptText.X += sizeTerm.Width;
                                    fLineWidth += sizeTerm.Width;
                                }
                            }
                            string sLast = (string)equationParts[equationParts.Count - 1];
                            SizeF sizeLast = TextLayout.MeasureSingleLine(g, sLast, pLabel.GetShape2().GetFont());
                            TextElement2 lastElement = new TextElement2(sLast, pLabel.GetShape2().GetFont(), pLabel.GetShape2().GetFontColor(), new SolidPen(), TextFormatKind.Plain, 0);
                            if (fLineWidth + sizeLast.Width <= sizeMax.Width)
                            {
                                lastElement.Bounds.X = ptText.X;
                                lastElement.Bounds.Y = ptText.Y;
                                lineElements.Add(lastElement);
                                ptText.X += sizeLast.Width;
                                fLineWidth += sizeLast.Width;
                            }
                            else
                            {
                                float fShift = (sizeMax.Width - fLineWidth) / 2f;
                                for (int k = 0; k < lineElements.Count; k++)
                                {
                                    TextElement2 element = (TextElement2)lineElements[k];
                                    PointF ptElement = element.Bounds.Location;
                                    ptElement.X += fShift;
                                    using (SolidBrush elementBrush = new SolidBrush(element.Tint()))
                                        g.DrawString(element.Title(), element.Typeface(), elementBrush, ptElement);
                                }
                                lineElements.Clear();
                                ptText.Y += sizeLast.Height;
                                ptText.X = fLineStart;
                                lastElement.Bounds.X = ptText.X;
                                lastElement.Bounds.Y = ptText.Y;
                                lineElements.Add(lastElement);
                                ptText.X += sizeLast.Width;
                                fLineWidth = sizeLast.Width;
                            }
                        }
                        // Whatever is still buffered forms the last line and is drawn centred.
                        if (lineElements.Count > 0)
                        {
                            float fShift = (sizeMax.Width - fLineWidth) / 2f;
                            for (int k = 0; k < lineElements.Count; k++)
                            {
                                TextElement2 element = (TextElement2)lineElements[k];
                                PointF ptElement = element.Bounds.Location;
                                ptElement.X += fShift;
                                using (SolidBrush elementBrush = new SolidBrush(element.Tint()))
                                    g.DrawString(element.Title(), element.Typeface(), elementBrush, ptElement);
                            }
                            lineElements.Clear();
                        }
                    }
                }
                // The R² line starts below the equation block at the R² indent. Its label is drawn
                // at the offset, the superscript one offset higher, and the value back on the
                // label's row.
                if (rSquaredParts.Count > 0)
                {
                    ptText.X = pBoundRectangleTmp.X;
                    ptText.Y = pBoundRectangleTmp.Y + sizeMax.Height;
                    ptText.X += fRSquaredIndent;
                    ptText.Y += fRSquaredOffset;
                    string sR = (string)rSquaredParts[0];
                    g.DrawString(sR, pLabel.GetShape2().GetFont(), fontBrush, ptText);
                    SizeF sizeR = TextLayout.MeasureSingleLine(g, sR, pLabel.GetShape2().GetFont());
                    ptText.X += sizeR.Width;
                    ptText.Y -= fRSquaredOffset;
                    string sTwo = (string)rSquaredParts[1];
                    g.DrawString(sTwo, oSuperscript, fontBrush, ptText);
                    if (rSquaredParts.Count > 2)
                    {
                        SizeF sizeTwo = TextLayout.MeasureSingleLine(g, sTwo, oSuperscript);
                        ptText.X += sizeTwo.Width;
                        ptText.Y += fRSquaredOffset;
                        string sValue = (string)rSquaredParts[2];
                        g.DrawString(sValue, pLabel.GetShape2().GetFont(), fontBrush, ptText);
                    }
                }
                // The brush and the superscript font are created for each label and disposed here.
                fontBrush.Dispose();
                oSuperscript.Dispose();
            }
            else
            {
                // Stored label text is drawn instead of a computed equation.
                s = pTrendline.GetGroup().GetText();
                if (pTrendline.GetGroup().HasRichText())
                {
                    DataLabel3 pRichLabel = pTrendline.GetGroup();
                    SizeF sizeText = DrawingUtils.MeasureTextAntiAlias(g, pSeries.GetHost().IsAntiAliased(), s, pRichLabel.GetShape2().GetFont());
                    // The rich-text width adds twice (LabelPadding + 1) to the measured text
                    // width, and the height is the text height.
                    pRichLabel.GetShape2().SetWidth((int)sizeText.Width + (DataLabelRenderer.LabelPadding + 1) * 2);
                    pRichLabel.GetShape2().SetHeight((int)sizeText.Height);
                    Size pSize = new Size(pRichLabel.GetShape2().GetWidth(), pRichLabel.GetShape2().GetHeight());
                    // Placement follows the rule used for computed labels: left of the anchor and
                    // vertically centred, or centred below it for bar charts.
                    Rectangle pRect = new Rectangle((int)pTrendline.LabelLocation.X - pSize.Width - 8, (int)pTrendline.LabelLocation.Y - pSize.Height / 2, pSize.Width, pSize.Height);
                    if (bBelowPoint)
                        pRect = new Rectangle((int)pTrendline.LabelLocation.X - pSize.Width / 2, (int)pTrendline.LabelLocation.Y + 10, pSize.Width, pSize.Height);
                    pRichLabel.GetShape2().Bounds = pRect;
                    pRichLabel.GetShape2().CalculateBounds();
                    RectangleF pTextRect = new RectangleF(pRichLabel.GetShape2().ActualBounds.X, pRichLabel.GetShape2().ActualBounds.Y,
                        pRichLabel.GetShape2().GetWidth(), pRichLabel.GetShape2().ActualBounds.Height);
                    DrawRichLabel(g, pTextRect, pRichLabel);
                }
                else if (s != string.Empty)
                {
                    DataLabel3 pTextLabel = pTrendline.GetGroup();
                    // Plain text is measured with the label's rotation, alignment and indent
                    // inside the size of the plot area.
                    SizeF sizeArea = new SizeF((float)pTrendline.GetFieldSet().GetPlotArea().Width, (float)pTrendline.GetFieldSet().GetPlotArea().Height);
                    Size pSize = TextLayout.MeasureText(g, s, pTextLabel.GetRotation(), pTextLabel.GetShape2().GetFont(), sizeArea,
                        pTextLabel.GetHorizontalAlignment(), pTextLabel.GetVerticalAlignment(), pTextLabel.GetIndentLevel(), pSeries.GetHost().IsAntiAliased());
                    Rectangle pRect = new Rectangle((int)pTrendline.LabelLocation.X - pSize.Width - 8, (int)pTrendline.LabelLocation.Y - pSize.Height / 2, pSize.Width, pSize.Height);
                    if (bBelowPoint)
                        pRect = new Rectangle((int)pTrendline.LabelLocation.X - pSize.Width / 2, (int)pTrendline.LabelLocation.Y + 10, pSize.Width, pSize.Height);
                    pTextLabel.GetShape2().Bounds = pRect;
                    pTextLabel.GetShape2().CalculateBounds();
                    RectangleF pTextRect = new RectangleF(pTextLabel.GetShape2().ActualBounds.X, pTextLabel.GetShape2().ActualBounds.Y,
                        pTextLabel.GetShape2().ActualBounds.Width, pTextLabel.GetShape2().ActualBounds.Height);
                    pTrendline.GetFieldSet().GetPlotArea().ClipRectangle(ref pTextRect);
                    RectangleF pFrameRect = pTextRect;
                    // The frame extends 4 px above and below the clipped text rectangle.
                    pFrameRect.Inflate(0f, 4f);
                    pTextLabel.GetShape2().GetArea().Fill(pFrameRect);
                    pTextLabel.GetShape2().GetBorder().Draw(pFrameRect);
                    // The text is drawn into the clipped rectangle with the label's rotation,
                    // font, colour and alignments.
                    DataLabelRenderer.DrawRotatedText(pSeries.GetHost(), pTextLabel, Rectangle.Round(pTextRect), s, pTextLabel.GetRotation(),
                        pTextLabel.GetShape2().GetFont(), pTextLabel.GetShape2().GetFontColor(), pTextLabel.GetHorizontalAlignment(), pTextLabel.GetVerticalAlignment());
                }
            }
        }
    }

    /// <summary>
    /// True when the first coefficient is zero in a two-coefficient fit, or when the first two
    /// coefficients are zero in a longer array. Example: {0, 3} and {0, 0, 1} count as zero slope,
    /// {1, 0} does not.
    /// </summary>
    private static bool IsZeroSlope(DrawingContainer pTrendline)
    {
        double[] f = pTrendline.GetCoefficients();
        if (f.Length == 2 && f[0] == 0)
            return true;
        if (f.Length >= 2 && f[0] == 0 && f[1] == 0)
            return true;
        return false;
    }

    /// <summary>
    /// Lays out the label's character runs in rect using its horizontal and vertical alignments and
    /// text direction. It copies the label's text options and the chart's warning callback onto the
    /// text object, then draws with the chart's anti-aliasing setting.
    /// </summary>
    private static void DrawRichLabel(RenderContext g, RectangleF rect, DataLabel3 pLabel)
    {
        PenStyle format = new PenStyle();
        format.Alignment(TextLayout.ToStringAlignment(pLabel.GetHorizontalAlignment()));
        format.LineAlignment(TextLayout.ToStringAlignment(pLabel.GetVerticalAlignment()));
        CharacterClass text = new CharacterClass(rect, format, pLabel.GetCharacters(), pLabel.GetShape2().GetFont(), pLabel.GetTextDirection(), true);
        text.textOptions = pLabel.GetTextOptions();
        text.warningCallback = pLabel.GetShape2().GetChart().GetSettings().WarningCallback;
        text.DrawText(g, pLabel.GetShape2().GetChart().IsAntiAliased());
    }

    /// <summary>
    /// Formats the magnitude of each coefficient for the equation label. A label number format,
    /// other than the one treated as default, is used as given. Otherwise a format is picked by
    /// magnitude and the result is tidied: a value that formats to zero switches to one exponent
    /// format, a value of a million or more to another, and the rest have trailing zeros trimmed.
    /// </summary>
    private static string[] FormatCoefficients(ChartTitle pChart, double[] f, DrawingContainer pTrendline)
    {
        bool bGeneral = true;
        string sFormat = StringTable.Get(-300959268);
        if (pTrendline.GetGroup().GetNumberFormat() != string.Empty)
        {
            sFormat = pTrendline.GetGroup().GetNumberFormat();
            bGeneral = false;
            if (sFormat.ToLower().Equals(StringTable.Get(-301253118)))
            {
                sFormat = StringTable.Get(-300959268);
                bGeneral = true;
            }
        }
        string[] sValues = new string[f.Length];
        for (int i = 0; i < f.Length; i++)
        {
            if (bGeneral)
            {
                double dAbs = Math.Abs(f[i]);
                // The magnitude bands are open intervals (10–100, 100–1000, 1000–10000, and above
                // 10000), and each selects its own format.
                if (dAbs > 10 && dAbs < 100)
                    sFormat = StringTable.Get(-300959435);
                else if (dAbs > 100 && dAbs < 1000)
                    sFormat = StringTable.Get(-301415968);
                else if (dAbs > 1000 && dAbs < 10000)
                    sFormat = StringTable.Get(-301415971);
                else if (dAbs > 10000)
                    sFormat = StringTable.Get(-301355666);
            }
            // Absolute values are formatted because the equation builder adds the signs
            // separately.
            sValues[i] = ValueFormatter.Format(pChart.GetNumberSettings(), Math.Abs(f[i]), sFormat);
            if (bGeneral)
            {
                // The formatted text is parsed back to see how it displays; a result of zero means
                // the value was too small for the chosen format.
                double dParsed = DrawingUtils.ParseNumber(sValues[i], pChart.GetNumberSettings());
                if (dParsed == 0)
                {
                    sValues[i] = NumberFormatter.FormatDoubleUsing(Math.Abs(f[i]), StringTable.Get(-301414974));
                    // Splitting on E separates mantissa and exponent; a mantissa of "1.500" trims
                    // to "1.5" before the fixed text and the exponent digits are appended.
                    string[] ss = sValues[i].Split('E');
                    if (ss.Length > 1)
                    {
                        sValues[i] = FormatString(ss[0]) + StringTable.Get(-301416156);
                        for (int j = 1; j < ss.Length; j++)
                            sValues[i] += ss[j];
                    }
                }
                else if (Math.Abs(dParsed) >= 1e+06)
                {
                    sValues[i] = NumberFormatter.FormatDoubleUsing(Math.Abs(f[i]), StringTable.Get(-300959281));
                    string[] ss = sValues[i].Split('E');
                    if (ss.Length > 1)
                    {
                        sValues[i] = FormatString(ss[0]) + StringTable.Get(-301416156);
                        for (int j = 1; j < ss.Length; j++)
                            sValues[i] += ss[j];
                    }
                }
                else
                    sValues[i] = FormatString(sValues[i]);
            }
        }
        return sValues;
    }

    /// <summary>
    /// Trims trailing '0' characters and the current culture's decimal separator from the end of s,
    /// so "2.500" gives "2.5" and "3.000" gives "3". Null or empty input returns an empty string.
    /// </summary>
    private static string FormatString(string s)
    {
        if (s == null || s == "")
            return "";
        // The separator comes from NumberFormatInfo.CurrentInfo, so the trimming follows the
        // thread's current culture.
        char cDot = System.Convert.ToChar(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
        int endIndex = s.Length - 1;
        char c = s[endIndex];
        while ((c == '0') || (c == cDot))
        {
            endIndex--;
            // A string made only of zeros and separators trims to empty, because endIndex drops
            // below 0 and the loop stops.
            if (endIndex < 0)
                break;
            c = s[endIndex];
        }
        return s.Substring(0, endIndex + 1);
    }
}
