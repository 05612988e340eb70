/*
 * Fits trendlines to chart series and draws them, along with their equation and R-squared labels,
 * onto an AbstractGraphics surface. Init has to run first. For each visible trendline it gathers
 * the plotted X/Y pairs, fits a linear, exponential, logarithmic, polynomial or power curve, and
 * stores the coefficients in EquationParam and the fit statistic in RSquaredParam. Render, for a
 * horizontal category axis, and RenderForBar, for a vertical one, map those coefficients to pixels
 * through the series' axis group and draw the line. The linear and curved renderers also record
 * the line's end in DefautLabelPoint. RenderTrendlineLabel reads that point, so it must run after
 * rendering.
 */
using System;
using System.Collections;

using Aspose.Cells.Rendering;

using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Internal.Porting;
using System.Linq;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Has only static members and no fields, so it keeps no state of its own. All data moves
    /// through the chart, series and trendline objects passed in.
    /// </summary>
    internal struct TrendlineHelperChart2003
    {
        #region Init
        /// <summary>
        /// Writes EquationParam and RSquaredParam, which Render, RenderForBar and
        /// RenderTrendlineLabel read later. Series without trendlines are skipped. A trendline that
        /// is completely invisible, or that has fewer than two usable points, keeps whatever values
        /// it held before.
        /// </summary>
        internal static void Init(ChartRender2003 chart)
        {
            SeriesCollectionRender2003 seriesRenderCollection = chart.NSeriesInternal;
            for (int i = 0; i < seriesRenderCollection.Count; i++)
            {
                SeriesRender2003 aSeries = seriesRenderCollection[i];

                //Is here is a trendline exist on the current series?
                if (aSeries.TrendlinesInternal.Count == 0)
                    continue;

                // Series plotted on the second axis group take the secondary category axis.
                // Otherwise the primary one is used.
                AxisRender2003 categoryAxis;
                if (aSeries.PlotOnSecondAxis)
                {//category axis
                    categoryAxis = chart.Category2AxisInternal;
                }
                else
                {
                    categoryAxis = chart.CategoryAxisInternal;
                }

                //Five types and five parameters structs
                for (int j = 0; j < aSeries.TrendlinesInternal.Count; j++)
                {
                    // The arrays are rebuilt for every trendline because the fit methods overwrite
                    // them in place, either shifting by an intercept or taking logarithms. A
                    // second trendline on the same series would otherwise be fitted to
                    // already-transformed data. The names cross twice. GetXYValues declares its
                    // outputs as (y, x), so the local x receives the point Y values and the local
                    // y receives the X values. The fit methods also take (y, x), which returns
                    // each array to its proper role.
                    double[] x, y;
                    GetXYValues(aSeries, categoryAxis, out x, out y);
                    // Starts at 0 so that a moving average, which fits nothing, stores 0 as its
                    // RSquaredParam.
                    double R = 0;
                    TrendlineRender2003 trendline = aSeries.TrendlinesInternal.getInternalTrendline(j);
                    //if is unvisible then not need compute
                    if (trendline.IsCompletelyUnvisible)
                        continue;

                    //valid check    
                    if (y.Length < 2 || x.Length < 2)
                    {
                        // Fewer than two points cannot be fitted. Skipping here also bypasses the
                        // RSquaredParam assignment below, so the old value stays.
                        continue;
                    }
                    // Each case writes a coefficient array in the layout that GetY expects for
                    // that type.
                    switch (trendline.Type)
                    {
                        case TrendlineTypeChart.Linear:
                            // Passes the intercept settings through, so a fixed intercept replaces
                            // the fitted constant term.
                            trendline.EquationParam = Linear(x, y, trendline.IsInterceptSet, trendline.Intercept, out R);
                            break;

                        case TrendlineTypeChart.Exponential:
                            // The fit takes logarithms of the Y values. Non-positive values
                            // therefore produce NaN or infinite logs, and NaN coefficients later
                            // make every renderer skip the line.
                            trendline.EquationParam = Exponetial(x, y, trendline.IsInterceptSet, trendline.Intercept, out R);
                            break;

                        case TrendlineTypeChart.Logarithmic:
                            // Logarithmic and power fits ignore IsInterceptSet and Intercept and
                            // always fit their own constant.
                            trendline.EquationParam = Logarithmic(x, y, out R);
                            break;

                        case TrendlineTypeChart.Polynomial:
                            // The polynomial fit reuses the linear overload that takes an order,
                            // which builds powers of x as extra columns.
                            trendline.EquationParam = Linear(x, y, trendline.Order, trendline.IsInterceptSet, trendline.Intercept, out R);
                            break;

                        case TrendlineTypeChart.Power:
                            trendline.EquationParam = Power(x, y, out R);
                            break;

                        case TrendlineTypeChart.MovingAverage:
                            //Moving Average not calculate equation param!
                            break;
                    }
                    // Written for every trendline that reaches the switch, including moving
                    // averages, which store the initial 0.
                    trendline.RSquaredParam = R;
                }
            }
        }
        #endregion

        #region Render


        /// <summary>
        /// Renders trendlines.
        /// </summary>
        internal static void Render(AbstractGraphics g, SeriesRender2003 aSeries, Rectangle rect, float categoryAxisY, double categoryAxisCrossAt)
        {
            //No chart area then exit
            if (UtilDrawing.IsEmptySize(rect)) return;

            // Clipping to the plot rectangle cuts curves that leave the axis range at its edge.
            // The saved state is restored after the loop, so the clip does not affect later
            // drawing.
            GraphicsState gsSave = g.Save();
            g.SetClip(rect);

            //Five types and five parameters structs
            for (int j = 0; j < aSeries.TrendlinesInternal.Count; j++)
            {
                //Specify a trendline instance
                TrendlineRender2003 trendline =
                    aSeries.TrendlinesInternal.getInternalTrendline(j);
                //if is unvisible then not need to render
                if (trendline.IsCompletelyUnvisible)
                    continue;

                // Linear and curved types are drawn only when Init produced coefficients with no
                // NaN. A moving average needs no coefficients and is drawn straight from the point
                // values.
                switch (trendline.Type)
                {
                    case TrendlineTypeChart.Linear:
                        if (!CheckChartEquationParam(trendline.EquationParam))
                        {
                            break;
                        }
                        RenderLinear(g, aSeries, rect, categoryAxisY, categoryAxisCrossAt, trendline);
                        break;

                    case TrendlineTypeChart.Exponential:
                    case TrendlineTypeChart.Logarithmic:
                    case TrendlineTypeChart.Polynomial:
                    case TrendlineTypeChart.Power:
                        if (!CheckChartEquationParam(trendline.EquationParam))
                        {
                            break;
                        }
                        Render4Line(g, aSeries, rect, categoryAxisY, categoryAxisCrossAt, trendline);
                        break;

                    case TrendlineTypeChart.MovingAverage:
                        RenderAverage(g, aSeries, rect, categoryAxisY, categoryAxisCrossAt, trendline);
                        break;
                }
            }
            //Reset to original clip area...
            g.Restore(gsSave);
        }

        //linear
        private static void RenderLinear(AbstractGraphics g, SeriesRender2003 aSeries, Rectangle rect, float categoryAxisY, double categoryAxisCrossAt, TrendlineRender2003 trendline)
        {
            // A straight line is fully defined by its two ends, so GetY is evaluated only at the
            // display bounds and a single segment is drawn. The display bounds are the data X
            // range, widened by Backward and Forward.
            if (trendline.IsCompletelyUnvisible)
                return;

            ChartRender2003 chart = aSeries.Chart;

            // The primary group uses the primary category and value axes. Any other group uses
            // both secondary axes, so the line is scaled like its series.
            AxisRender2003 valueAxis, categoryAxis;
            AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
            if (axisGroup == AxisGroupTypeChart.PrimaryAxis)//value axis
            {
                categoryAxis = chart.CategoryAxisInternal;
                valueAxis = chart.ValueAxisInternal;
            }
            else
            {
                categoryAxis = chart.Category2AxisInternal;
                valueAxis = chart.Value2AxisInternal;
            }

            //the min and max values of the category axis			
            double minValue, maxValue;
            // minValue and maxValue are category-axis values, not pixels. They are converted to
            // pixel offsets below.
            GetMinMaxXValuesForDisplay(aSeries, trendline, out minValue, out maxValue);

            //process log axis
            double cMin = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            // For a logarithmic value axis, the bounds and the crossing point are moved into log
            // space with UtilDrawing.GetLogValue, so the pixel scale computed below is linear in
            // that space.
            double cMax = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            categoryAxisCrossAt = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;

            double zoomValue = 0;
            // The category axis bounds and major unit get the same log conversion when that axis
            // is logarithmic.
            double valuemajorUnit = categoryAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxis.MajorUnit) : categoryAxis.MajorUnit;
            double max = categoryAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxis.MaxValue) : categoryAxis.MaxValue;
            double min = categoryAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxis.MinValue) : categoryAxis.MinValue;
            // On a date axis, the major unit is counted in MajorUnitScale steps. The step width is
            // taken from AxisHelperChart2003.GetNextScale, starting at 0, rather than from the raw
            // unit.
            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
            {               
                valuemajorUnit = AxisHelperChart2003.GetNextScale(TimeUnitChart.Days,
                    categoryAxis.MajorUnitScale,
                    (int)categoryAxis.MajorUnit, 0, aSeries.Chart.IsDate1904);
            }

            double startOffset, endOffset;
            // When categories sit between tick marks, or a data table is shown, the axis span
            // grows by one major unit and each value moves half a unit right. Example: min 1, max
            // 5, unit 1 gives a zoom of 5. minValue 1 maps to offset 0.5 and maxValue 5 maps to
            // offset 4.5, the centres of the first and last of five slots.
            if (categoryAxis.AxisBetweenCategories ||
                chart.IsDataTableShown)
            {
                zoomValue = max - min + valuemajorUnit;
                startOffset = minValue - min + valuemajorUnit / 2;
                endOffset = maxValue - min + valuemajorUnit - valuemajorUnit / 2;
            }
            else
            {
                zoomValue = max - min;
                startOffset = minValue - min;
                endOffset = maxValue - min;
            }

            // Pixels per category unit. With a 500-pixel-wide rectangle and a zoom of 5, each unit
            // is 100 pixels, so the offsets 0.5 and 4.5 become 50 and 450.
            double scaleX = rect.Width / zoomValue;
            double x1 = startOffset * scaleX;

            // A reversed category axis measures from the right edge instead of the left.
            if (categoryAxis.IsPlotOrderReversed)
            {
                x1 = rect.Right - x1;
            }
            else
            {
                x1 = rect.Left + x1;
            }

            // categoryAxisY is the pixel row of the category axis. The value's distance from the
            // crossing point is scaled by height over value range. Example: range 0 to 100, height
            // 400, cross at 0, value 25 gives 100 pixels. That is subtracted because screen Y
            // grows downward, unless the value axis is reversed.
            double y1 = categoryAxisY;
            double val = GetY(trendline, minValue);
            double scaleY = (val - categoryAxisCrossAt) / (cMax - cMin) * rect.Height;
            if (!valueAxis.IsPlotOrderReversed)
            {
                y1 -= scaleY;
            }
            else
            {
                y1 += scaleY;
            }

            double x2 = endOffset * scaleX;
            if (categoryAxis.IsPlotOrderReversed)
            {
                x2 = rect.Right - x2;
            }
            else
            {
                x2 = rect.Left + x2;
            }

            double y2 = categoryAxisY;
            val = GetY(trendline, maxValue);
            scaleY = (val - categoryAxisCrossAt) / (cMax - cMin) * rect.Height;
            if (!valueAxis.IsPlotOrderReversed)
            {
                y2 -= scaleY;
            }
            else
            {
                y2 += scaleY;
            }

            // Draws with the trendline's own border, so its colour, width and dash style come from
            // the trendline.
            LineHelperChart2003.RenderLine(g, (float)x1, (float)y1, (float)x2, (float)y2, trendline.BorderInternal);
            // The right end of the segment becomes the anchor for the equation label drawn later
            // by RenderTrendlineLabel.
            trendline.DefautLabelPoint = new PointF((float)x2, (float)y2);
            return;
        }

        //logarithmic/exponential/polynomial/power
        private static void Render4Line(AbstractGraphics g, SeriesRender2003 aSeries,
            Rectangle rect, float categoryAxisY, double categoryAxisCrossAt, TrendlineRender2003 trendline)
        {
            // Unlike RenderLinear, this checks only whether the border is visible. A curve has no
            // closed form in pixels, so it is sampled at many X values and drawn as a smooth
            // curve.
            if (!trendline.BorderInternal.IsVisible)
                return;

            ChartRender2003 chart = aSeries.Chart;

            // Picks the category and value axes of the series' axis group, exactly as RenderLinear
            // does.
            AxisRender2003 valueAxis, categoryAxis;
            AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
            if (axisGroup == AxisGroupTypeChart.PrimaryAxis)//value axis
            {
                categoryAxis = chart.CategoryAxisInternal;
                valueAxis = chart.ValueAxisInternal;
            }
            else
            {
                categoryAxis = chart.Category2AxisInternal;
                valueAxis = chart.Value2AxisInternal;
            }

            //process log axis
            double cMin = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            double cMax = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            categoryAxisCrossAt = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;

            //the max and min value of the category axis
            double minValue, maxValue;
            GetMinMaxXValuesForDisplay(aSeries, trendline, out minValue, out maxValue);
            // The zoom is the category-axis span in axis units. It includes one extra major unit
            // when categories sit between ticks or a data table is shown.
            double zoomValue = 0;
            //process log axis
            double majorUnit = categoryAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxis.MajorUnit) : categoryAxis.MajorUnit;
            double max = categoryAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxis.MaxValue) : categoryAxis.MaxValue;
            double min = categoryAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxis.MinValue) : categoryAxis.MinValue;
            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
            {
                majorUnit = AxisHelperChart2003.GetNextScale(TimeUnitChart.Days,
                    categoryAxis.MajorUnitScale,
                    (int)categoryAxis.MajorUnit, 0, aSeries.Chart.IsDate1904);
            }
            if (categoryAxis.AxisBetweenCategories ||
                chart.IsDataTableShown)
            {
                zoomValue = max - min + majorUnit;
            }
            else
            {
                zoomValue = max - min;
            }

            // Collects the sampled PointF values, which RenderLineByPointList later copies into an
            // array.
            IList points = new ArrayList();//PointF bundles

            //double postion I need to know exactly the actual location of xvalue
            //so, I can start processing from min
            //xValues can be big values.
            double interval = zoomValue / rect.Width;
            // The sampling step is zoomValue / rect.Width, so one sample falls on each pixel
            // column. Example: zoom 5 over 500 pixels gives a step of 0.01 category units, about
            // 100 samples per unit whatever the size of the X values.
            double start, end;
            // The sampled range is clamped to the axis bounds. Backward and Forward extensions
            // beyond the axis are not sampled.
            start = minValue < min ? min : minValue;
            end = maxValue > max ? max : maxValue;
            for (double value = start; value <= end; value += interval)
            {

                double x;

                // Uses the same half-unit shift as the straight-line renderer, so the curve lines
                // up with the category centres.
                if (categoryAxis.AxisBetweenCategories ||
                    chart.IsDataTableShown)
                {
                    x = (value - min + majorUnit / 2) * rect.Width / zoomValue;
                }
                else
                {
                    x = (value - min) * rect.Width / zoomValue;
                }
                if (categoryAxis.IsPlotOrderReversed)
                {
                    x = rect.Right - x;
                }
                else
                {
                    x = rect.Left + x;
                }

                // Converts each evaluated value to a pixel row measured from the category axis
                // row, using the same scale as the linear renderer.
                double y = categoryAxisY;
                double val = GetY(trendline, value);
                double scaleY = (val - categoryAxisCrossAt) / (cMax - cMin) * rect.Height;
                if (!valueAxis.IsPlotOrderReversed)
                {
                    y -= scaleY;
                }
                else
                {
                    y += scaleY;
                }

                PointF pt = new PointF((float)x, (float)y);
                
                points.Add(pt);
            }//for bundles
            // Passes true so the samples are joined with DrawCurve instead of straight segments.
            RenderLineByPointList(g, points, trendline, true);
            if (points.Count > 0)
            {
                // The last sample, at the right end of the clamped range, anchors the label. If no
                // samples were produced, the old anchor stays.
                trendline.DefautLabelPoint = (PointF)points[points.Count - 1];
            }
            return;
        }

        /// <summary>
        /// Renders Moving Average.
        /// </summary>	
        private static void RenderAverage(AbstractGraphics g, SeriesRender2003 aSeries,
            Rectangle rect, float categoryAxisY, double categoryAxisCrossAt, TrendlineRender2003 trendline)
        {
            //if unvisible not need to render
            if (!trendline.BorderInternal.IsVisible)
                return;
            // Draws the moving average from raw point values, not fitted coefficients, joining one
            // averaged point per window with straight segments.
            ChartRender2003 chart = aSeries.Chart;

            AxisRender2003 valueAxis, categoryAxis;
            AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
            if (axisGroup == AxisGroupTypeChart.PrimaryAxis)//value axis
            {
                categoryAxis = chart.CategoryAxisInternal;
                valueAxis = chart.ValueAxisInternal;
            }
            else
            {
                categoryAxis = chart.Category2AxisInternal;
                valueAxis = chart.Value2AxisInternal;
            }

            //process log axis
            double cMin = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            double cMax = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            categoryAxisCrossAt = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;
            //the max and min value of the category axis
            double minValue, maxValue;
            GetMinMaxXValuesForDisplay(aSeries, trendline, out minValue, out maxValue);
            double zoomValue = 0;
            //process log axis
            double majorUnit = categoryAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxis.MajorUnit) : categoryAxis.MajorUnit;
            double max = categoryAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxis.MaxValue) : categoryAxis.MaxValue;
            double min = categoryAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxis.MinValue) : categoryAxis.MinValue;
            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
            {
                majorUnit = AxisHelperChart2003.GetNextScale(TimeUnitChart.Days,
                    categoryAxis.MajorUnitScale,
                    (int)categoryAxis.MajorUnit, 0, aSeries.Chart.IsDate1904);
            }
            if (categoryAxis.AxisBetweenCategories ||
                chart.IsDataTableShown)
            {
                zoomValue = max - min + majorUnit;
            }
            else
            {
                zoomValue = max - min;
            }

            // Pixels per category unit. The loop below places each averaged point with this scale.
            double scaleX = rect.Width / zoomValue;

            //get all points order by xValue using the sort
            ChartPointCollectionRender2003 pointsCollection = aSeries.PointsInternal;
            // Sorting by X value makes each window hold consecutive X positions, whatever the
            // original point order.
            System.Collections.ArrayList pointsInOrder = pointsCollection.GetPointsOrderByXValue();

            //number of points used to calculate the moving average
            int period = trendline.Period;

            IList points = new ArrayList();//PointF bundles
            // Starts at period - 1 so every window holds a full period of points. If the period
            // exceeds the point count, no points are produced and nothing is drawn.
            for (int i = period - 1; i < pointsInOrder.Count; i++)
            {
                ChartPointRender2003 point = (ChartPointRender2003)pointsInOrder[i];

                double yValue;
                // The window's average is plotted at the X of its last point. Windows in which
                // every point is missing are skipped rather than drawn at 0.
                bool isAllNotPlotted = GetPointValue(i, period, pointsInOrder, out yValue);
                if (isAllNotPlotted)
                    continue;

                double x;
                if (categoryAxis.AxisBetweenCategories ||
                    chart.IsDataTableShown)
                {
                    x = (point.XValue - min + majorUnit / 2) * scaleX;
                }
                else
                {
                    x = (point.XValue - min) * scaleX;
                }
                if (categoryAxis.IsPlotOrderReversed)
                {
                    x = rect.Right - x;
                }
                else
                {
                    x = rect.Left + x;
                }


                double y = categoryAxisY;
                // The average is mapped to pixels the same way as the fitted curves, relative to
                // the crossing point and categoryAxisY.
                double val = (yValue - categoryAxisCrossAt) / (cMax - cMin) * rect.Height;
                if (!valueAxis.IsPlotOrderReversed)
                {
                    y -= val;
                }
                else
                {
                    y += val;
                }

                PointF p = new PointF((float)x, (float)y);

                points.Add(p);
            }

            // Passes false, so the averages are joined by straight segments. DefautLabelPoint is
            // not updated here.
            RenderLineByPointList(g, points, trendline, false);
        }
        #endregion

        #region RenderForBar

        internal static void RenderForBar(AbstractGraphics g, SeriesRender2003 aSeries,
            Rectangle rect, float categoryAxisX, double categoryAxisCrossAt)
        {
            // An empty plot rectangle has nothing to draw on and nothing to clip to.
            if (UtilDrawing.IsEmptySize(rect))
                return;

            // The state is saved before clipping so the restore after the loop removes the clip
            // again.
            GraphicsState gsSave = g.Save();
            g.SetClip(rect);

            //5 types and 5 parameters structs
            for (int j = 0; j < aSeries.TrendlinesInternal.Count; j++)
            {
                TrendlineRender2003 trendline = aSeries.TrendlinesInternal.getInternalTrendline(j);
                //if is unvisible then not need to render
                if (trendline.IsCompletelyUnvisible)
                    continue;

                // Here the parameter check runs before the switch for every type, moving average
                // included.
                if (!CheckChartEquationParam(trendline.EquationParam))
                {
                    continue;//hide
                }
                // Dispatches to bar-chart versions of the three renderers. They swap the roles of
                // width and height because the category axis is vertical.
                switch (trendline.Type)
                {
                    case TrendlineTypeChart.Linear:
                        RenderLinearForBar(g, aSeries, rect, categoryAxisX, categoryAxisCrossAt, trendline);
                        break;

                    case TrendlineTypeChart.Exponential:
                    case TrendlineTypeChart.Logarithmic:
                    case TrendlineTypeChart.Polynomial:
                    case TrendlineTypeChart.Power:
                        Render4LineForBar(g, aSeries, rect, categoryAxisX, categoryAxisCrossAt, trendline);
                        break;

                    case TrendlineTypeChart.MovingAverage:
                        RenderAverageForBar(g, aSeries, rect, categoryAxisX, categoryAxisCrossAt, trendline);
                        break;
                }
            }
            //restore to original clip area...
            g.Restore(gsSave);
        }

        private static void RenderLinearForBar(AbstractGraphics g, SeriesRender2003 aSeries, Rectangle rect, float categoryAxisX, double categoryAxisCrossAt, TrendlineRender2003 trendline)
        {
            // Bar-chart counterpart of RenderLinear. The category axis runs up the plot rectangle
            // and values extend horizontally from categoryAxisX. The local names keep the
            // column-chart meaning: x1 and x2 hold vertical pixel positions, and y1 and y2 hold
            // horizontal ones.
            if (trendline.IsCompletelyUnvisible)
                return;

            ChartRender2003 chart = aSeries.Chart;

            // Picks the category and value axes of the series' axis group, exactly as the
            // column-chart renderers do.
            AxisRender2003 valueAxis, categoryAxis;
            AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
            if (axisGroup == AxisGroupTypeChart.PrimaryAxis)//value axis
            {
                categoryAxis = chart.CategoryAxisInternal;
                valueAxis = chart.ValueAxisInternal;
            }
            else
            {
                categoryAxis = chart.Category2AxisInternal;
                valueAxis = chart.Value2AxisInternal;
            }

            //the max and min value of the category axis			
            double minValue, maxValue;
            GetMinMaxXValuesForDisplay(aSeries, trendline, out minValue, out maxValue);
            //process log axis
            double cMin = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            double cMax = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            categoryAxisCrossAt = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;

            double zoomValue = 0;
            double startOffset, endOffset;
            //process log axis
            double majorUnit = categoryAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxis.MajorUnit) : categoryAxis.MajorUnit;
            double max = categoryAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxis.MaxValue) : categoryAxis.MaxValue;
            double min = categoryAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxis.MinValue) : categoryAxis.MinValue;
            // On a date axis, the step width comes from GetNextScale, as in the column-chart
            // version.
            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
            {
                majorUnit = AxisHelperChart2003.GetNextScale(
                   TimeUnitChart.Days,
                   categoryAxis.MajorUnitScale,
                   (int)categoryAxis.MajorUnit, 0, aSeries.Chart.IsDate1904);
            }

            // Same half-unit shift as RenderLinear, now measured along the height of the
            // rectangle.
            if (categoryAxis.AxisBetweenCategories ||
                chart.IsDataTableShown)
            {
                zoomValue = max - min + majorUnit;
                startOffset = minValue - min + majorUnit / 2;
                endOffset = maxValue - min + majorUnit - majorUnit / 2;
            }
            else
            {
                zoomValue = max - min;
                startOffset = minValue - min;
                endOffset = maxValue - min;
            }

            // Pixels per category unit along the vertical axis.
            double scaleX = rect.Height / zoomValue;
            double x1 = startOffset * scaleX;
            // A category axis that is not reversed grows upward from the bottom edge, so offsets
            // are subtracted from rect.Bottom.
            if (!categoryAxis.IsPlotOrderReversed)
            {
                x1 = rect.Bottom - x1;
            }
            else
            {
                x1 = rect.Top + x1;
            }

            // Values grow to the right from the category axis column, so the scaled distance is
            // added unless the value axis is reversed.
            double y1 = categoryAxisX;
            double val = GetY(trendline, minValue);
            double scaleY = (val - categoryAxisCrossAt) / (cMax - cMin) * rect.Width;
            if (!valueAxis.IsPlotOrderReversed)
            {
                y1 += scaleY;
            }
            else
            {
                y1 -= scaleY;
            }

            double x2 = endOffset * scaleX;
            if (!categoryAxis.IsPlotOrderReversed)
            {
                x2 = rect.Bottom - x2;
            }
            else
            {
                x2 = rect.Top + x2;
            }

            double y2 = categoryAxisX;
            val = GetY(trendline, maxValue);
            scaleY = (val - categoryAxisCrossAt) / (cMax - cMin) * rect.Width;
            if (!valueAxis.IsPlotOrderReversed)
            {
                y2 += scaleY;
            }
            else
            {
                y2 -= scaleY;
            }

            // The arguments are passed as (y, x) because of the swapped local names, giving screen
            // coordinates (horizontal, vertical).
            LineHelperChart2003.RenderLine(g, (float)y1, (float)x1, (float)y2, (float)x2, trendline.BorderInternal);
            // The label anchor uses the same swapped order: horizontal from y2, vertical from x2.
            trendline.DefautLabelPoint = new System.Drawing.PointF((float)y2, (float)x2);
            return;
        }

        private static void Render4LineForBar(AbstractGraphics g, SeriesRender2003 aSeries,
			Rectangle rect, float categoryAxisX, double categoryAxisCrossAt, TrendlineRender2003 trendline)
        {
            // Bar-chart counterpart of Render4Line. It samples one value per pixel row of the
            // rectangle's height.
            if (!trendline.BorderInternal.IsVisible)
                return;

            ChartRender2003 chart = aSeries.Chart;

            AxisRender2003 valueAxis, categoryAxis;
            AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
            if (axisGroup == AxisGroupTypeChart.PrimaryAxis)//value axis
            {
                categoryAxis = chart.CategoryAxisInternal;
                valueAxis = chart.ValueAxisInternal;
            }
            else
            {
                categoryAxis = chart.Category2AxisInternal;
                valueAxis = chart.Value2AxisInternal;
            }

            //process log axis
            double cMin = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            double cMax = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            categoryAxisCrossAt = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;

            //the max and min value of the category axis
            double minValue, maxValue;
            GetMinMaxXValuesForDisplay(aSeries, trendline, out minValue, out maxValue);
            double zoomValue = 0;
            //process log axis
            double majorUnit = categoryAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxis.MajorUnit) : categoryAxis.MajorUnit;
            double max = categoryAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxis.MaxValue) : categoryAxis.MaxValue;
            double min = categoryAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxis.MinValue) : categoryAxis.MinValue;
            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
            {
                majorUnit = AxisHelperChart2003.GetNextScale(TimeUnitChart.Days,
                    categoryAxis.MajorUnitScale,
                    (int)categoryAxis.MajorUnit, 0, aSeries.Chart.IsDate1904);
            }
            
            if (categoryAxis.AxisBetweenCategories ||
                chart.IsDataTableShown)
            {
                zoomValue = max - min + majorUnit;
            }
            else
            {
                zoomValue = max - min;
            }

            IList points = new ArrayList();//PointF bundles

            //double postion I need to know exactly the actual location of xvalue
            //so, I can start processing from min
            //xValues can be big values.
            double interval = zoomValue / rect.Height;
            // The whole display range is sampled without clamping to the axis bounds. Any part
            // outside the plot is cut off by the clip set in RenderForBar.
            for (double value = minValue; value <= maxValue; value += interval)
            {              
                double y;

                if (categoryAxis.AxisBetweenCategories ||
                    chart.IsDataTableShown)
                {
                    y = (value - min + majorUnit / 2) * rect.Height / zoomValue;
                }
                else
                {
                    y = (value - min) * rect.Height / zoomValue;
                }
                // Vertical placement follows the same rule as the linear bar renderer: upward from
                // the bottom unless the category axis is reversed.
                if (!categoryAxis.IsPlotOrderReversed)
                {
                    y = rect.Bottom - y;
                }
                else
                {
                    y = rect.Top + y;
                }

                // Each evaluated value is placed horizontally from categoryAxisX. Unlike the
                // linear bar renderer, these PointF values are built as (x, y) directly.
                double x = categoryAxisX;
                double val = GetY(trendline, value);
                double scaleY = (val - categoryAxisCrossAt) / (cMax - cMin) * rect.Width;
                if (!valueAxis.IsPlotOrderReversed)
                {
                    x += scaleY;
                }
                else
                {
                    x -= scaleY;
                }

                PointF p = new PointF((float)x, (float)y);
                points.Add(p);
            }//for bundles
            // Smooth curve through the samples. The last sample, at maxValue, anchors the label.
            RenderLineByPointList(g, points, trendline, true);

            if (points.Count > 0)
            {
                trendline.DefautLabelPoint = (PointF)points[points.Count - 1];
            }
            return;
        }

        /// <summary>
        /// Renders Moving Average.
        /// </summary>
        private static void RenderAverageForBar(AbstractGraphics g, SeriesRender2003 aSeries,
            Rectangle rect, float categoryAxisX, double categoryAxisCrossAt, TrendlineRender2003 trendline)
        {
            //if unvisible not need to render
            if (!trendline.BorderInternal.IsVisible)
                return;
            // Bar-chart counterpart of RenderAverage. Windows and averaging are the same, but
            // positions are vertical for categories and horizontal for values.
            ChartRender2003 chart = aSeries.Chart;

            AxisRender2003 valueAxis, categoryAxis;
            AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
            if (axisGroup == AxisGroupTypeChart.PrimaryAxis)//value axis
            {
                categoryAxis = chart.CategoryAxisInternal;
                valueAxis = chart.ValueAxisInternal;
            }
            else
            {
                categoryAxis = chart.Category2AxisInternal;
                valueAxis = chart.Value2AxisInternal;
            }

            //process log axis
            double cMin = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            double cMax = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            categoryAxisCrossAt = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;

            //the max and min value of the category axis
            double minValue, maxValue;
            GetMinMaxXValuesForDisplay(aSeries, trendline, out minValue, out maxValue);
            double zoomValue = 0;
            //process log axis
            double majorUnit = categoryAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxis.MajorUnit) : categoryAxis.MajorUnit;
            double max = categoryAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxis.MaxValue) : categoryAxis.MaxValue;
            double min = categoryAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxis.MinValue) : categoryAxis.MinValue;
            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
            {
                majorUnit = AxisHelperChart2003.GetNextScale(TimeUnitChart.Days,
                    categoryAxis.MajorUnitScale,
                    (int)categoryAxis.MajorUnit, 0, aSeries.Chart.IsDate1904);
            }
            if (categoryAxis.AxisBetweenCategories ||
                chart.IsDataTableShown)
            {
                zoomValue = max - min + majorUnit;
            }
            else
            {
                zoomValue = max - min;
            }

            // Pixels per category unit along the height.
            double scaleX = rect.Height / zoomValue;

            //get all points order by xValue using the sort
            ChartPointCollectionRender2003 pointsCollection = aSeries.PointsInternal;
            System.Collections.ArrayList pointsInOrder = pointsCollection.GetPointsOrderByXValue();

            //number of points used to calculate the moving average
            int period = trendline.Period;

            IList points = new ArrayList();//PointF bundles
            // The first window ends at index period - 1, matching the column-chart version.
            for (int i = period - 1; i < pointsInOrder.Count; i++)
            {
                ChartPointRender2003 point = (ChartPointRender2003)pointsInOrder[i];

                double yValue;
                bool isAllNotPlotted = GetPointValue(i, period, pointsInOrder, out yValue);
                if (isAllNotPlotted)
                    continue;

                double y;
                if (categoryAxis.AxisBetweenCategories ||
                    chart.IsDataTableShown)
                {
                    y = (point.XValue - min + majorUnit / 2) * scaleX;
                }
                else
                {
                    y = (point.XValue - min) * scaleX;
                }
                // Not reversed means category positions grow upward from the bottom edge.
                if (!categoryAxis.IsPlotOrderReversed)
                {
                    y = rect.Bottom - y;
                }
                else
                {
                    y = rect.Top + y;
                }

                // The average extends horizontally from the category axis column.
                double x = categoryAxisX;
                double val = (yValue - categoryAxisCrossAt) / (cMax - cMin) * rect.Width;
                if (!valueAxis.IsPlotOrderReversed)
                {
                    x += val;
                }
                else
                {
                    x -= val;
                }

                PointF p = new PointF((float)x, (float)y);
                points.Add(p);
            }

            // Straight segments, no smoothing, and no label anchor update.
            RenderLineByPointList(g, points, trendline, false);
        }

        #endregion

        #region Util methods

        /// <summary>
        /// Averages the window of period points ending at pointIndex. Null and not-plotted points
        /// are left out of both the sum and the divisor. Example: period 3 with values 2, missing
        /// and 8 gives 10 / 2 = 5. Returns true, with an average of 0, only when every point in the
        /// window is missing. The caller must ensure pointIndex is at least period - 1.
        /// </summary>
        private static bool GetPointValue(int pointIndex, int period, System.Collections.ArrayList points, out double average)
        {
            //Get point value
            double sum = 0;
            int notPlottedCount = 0;//all not plotted!
            // The window covers indexes pointIndex - period + 1 through pointIndex inclusive,
            // which is exactly period entries.
            for (int j = pointIndex - period + 1; j <= pointIndex; j++)
            {
                ChartPointRender2003 point = (ChartPointRender2003)points[j];
                if (point == null || point.NotPlotted)
                {
                    notPlottedCount++;
                }
                else
                {
                    sum += point.YValue;
                }
            }
            //all not plotted!
            if (period == notPlottedCount)
            {
                // The average is 0 only as a placeholder. Callers skip the point when true is
                // returned.
                average = 0;
                return true;
            }
            // Divides by the count of plotted points only, so gaps do not pull the average toward
            // zero.
            average = (double)sum / (double)(period - notPlottedCount);
            return false;
        }

        /// <summary>
        /// Evaluates the fitted curve at x using the coefficient layout that each fit method
        /// writes. Moving averages and any other type return 0.
        /// </summary>
        private static double GetY(TrendlineRender2003 trendline, double x)
        {
            double[] param = trendline.EquationParam;//x*param[0] + param[1]
            switch (trendline.Type)
            {
                case TrendlineTypeChart.Linear:
                    // Linear: slope first, then the constant term.
                    return param[0] * x + param[1];

                case TrendlineTypeChart.Logarithmic:
                    // Logarithmic: coefficient of ln(x), then the constant. Math.Log returns NaN
                    // for negative x and negative infinity for 0.
                    return param[0] * Math.Log(x)
                        + param[1];

                case TrendlineTypeChart.Polynomial:
                    // Polynomial coefficients run from the highest power down to the constant.
                    // Example: {1, -2, 3} at x = 2 gives 1·4 − 2·2 + 3 = 3.
                    double index = 0;
                    for (int i = 0; i < param.Length; i++)
                    {
                        index += param[i] * Math.Pow(x, param.Length - 1 - i);
                    }
                    return (double)index;

                case TrendlineTypeChart.Power:
                    // Power: param[0] is the exponent and param[1] the multiplier, so {2, 3} gives
                    // 3x².
                    return param[1] * Math.Pow(x, param[0]);

                case TrendlineTypeChart.Exponential:
                    // Exponential: param[1]·e^(param[0]·x), with e written as a literal. {0.5, 2}
                    // at x = 2 gives 2e.
                    return param[1] * Math.Pow(2.718281828459045, param[0] * x);
            }
            return 0;
        }

        /// <summary>
        /// Render trendline's line.
        /// </summary>
        internal static void RenderLineByPointList(AbstractGraphics g, IList list, TrendlineRender2003 trendline, bool isSmooth)
        {
            // The IList holds PointF values. They are copied into a typed array because the
            // drawing calls need PointF[].
            PointF[] points = new PointF[list.Count];
            UtilDrawing.InitPointFArray(points);
            list.CopyTo(points, 0);

            // Fewer than two points cannot form a line or curve, so empty and single-point lists
            // draw nothing.
            if (points.Length > 1)
            {
                // The pen is built from the trendline's border settings and released in the
                // finally block, even if drawing throws.
                GarmenixPen pen = LineHelperChart2003.GetLinePen(trendline.BorderInternal);
				try
				{
					// Smooth mode uses DrawCurve through the points. Otherwise DrawLines joins
					// them with straight segments.
					if (isSmooth)
						g.DrawCurve(pen,
							points);
					else
						g.DrawLines(pen,
							points);
				}
				finally
				{
					if (pen != null) pen.Dispose();
				}
            }
        }
        #endregion

        #region fit methods
        /// <summary>
        /// Collects the points that have both X and Y plotted into two parallel arrays of equal
        /// length. Null, NotPlotted and XNotPlotted points are left out. It walks the points
        /// several times: once to count the points it keeps, so the arrays can be allocated at
        /// their exact size, and once to fill them in point order.
        /// </summary>
        private static void GetXYValues(SeriesRender2003 aSeries, AxisRender2003 categoryAxis, out double[] y, out double[] x)
        {
            double minX = Int32.MaxValue; 
            //get each point in the series
            int count;
            for (int i = 0; i < aSeries.PointsInternal.Count; i++)
            {
                ChartPointRender2003 point = aSeries.PointsInternal.getInternalChartPoint(i);
                if (point == null || point.NotPlotted || point.XNotPlotted)
                {
                    continue;
                }

                if (point.XValue < minX)
                    minX = point.XValue;
            }

            // The count starts at the full point count and drops by one for each excluded point.
            // Example: 10 points with 2 missing gives arrays of length 8.
            count = aSeries.PointsInternal.Count;
            //get real count without null point
            for (int index = 0; index < aSeries.PointsInternal.Count; index++)
            {
                ChartPointRender2003 point = aSeries.PointsInternal.getInternalChartPoint(index);
                if (point == null || point.NotPlotted || point.XNotPlotted)
                {
                    count--;
                    continue;
                }
            }

            // Both arrays are allocated at the same length, so index mIndex pairs each Y with its
            // X.
            y = new double[count];
            x = new double[count];
            int mIndex = 0;
            //get each point in the series
            for (int i = 0; i < aSeries.PointsInternal.Count; i++)
            {
                ChartPointRender2003 point = aSeries.PointsInternal.getInternalChartPoint(i);
                if (point == null || point.NotPlotted || point.XNotPlotted)
                {
                    continue;
                }

                // The fill loop skips exactly the points the counting loop excluded, so mIndex
                // ends equal to count.
                y[mIndex] = (double)point.YValue; //valueaxis
                if (point.XNotPlotted)
                {
                    x[mIndex] = minX;
                }
                else
                {
                    x[mIndex] = (double)point.XValue;
                }

                mIndex++;
            }//end for each point in the series
        }

        /// <summary>
        /// Gets the maximun and minimun values for a specified series.
        /// Gets the maximun and minimun value of the category axis to display trendline.
        /// </summary>
        private static void GetMinMaxXValuesForDisplay(SeriesRender2003 series, TrendlineRender2003 trendLine, out double minValue, out double maxValue)
        {
            //get each point in the series
            minValue = Int32.MaxValue;
            // These sentinels are replaced by the first usable point through isFirst, so their
            // values never reach the result unless no point qualifies.
            maxValue = Int32.MinValue;
            ChartPointCollectionRender2003 points = series.PointsInternal;
            // Only null points and points with XNotPlotted are skipped. Points whose Y is not
            // plotted still widen the range.
            bool isFirst = true;
            for (int j = 0; j < points.Count; j++)
            {
                if (points[j] == null  || points[j].XNotPlotted)
                {
                    continue;
                }
                double xValue = points[j].XValue;
                if (isFirst)
                {
                    minValue = xValue;
                    maxValue = xValue;
                    isFirst = false;
                }
                if (xValue < minValue)
                {
                    minValue = xValue;
                }
                if (xValue > maxValue)
                {
                    maxValue = xValue;
                }
            }

            //if point is null and XNotPlotted then xvalue is also zero
            if (isFirst)
            {
                // With no usable X values the range collapses to 0 to 0 before the extensions are
                // applied.
                minValue = 0;
                maxValue = 0;
            }


            // Widens the range by the trendline's backward and forward extensions, in category
            // units. Example: X values 1 to 5 with Backward 0.5 and Forward 2 give 0.5 to 7.
            minValue = minValue - trendLine.Backward;
            maxValue = maxValue + trendLine.Forward;
        }

        /// <summary>
        /// Returns false for a missing coefficient array or any NaN coefficient. Renderers and the
        /// label code use this to hide trendlines whose fit failed. An empty array passes.
        /// </summary>
        private static bool CheckChartEquationParam(double[] equationParam)
        {
            if (equationParam == null)
                return false;
            foreach (double param in equationParam)
            {
                if (double.IsNaN(param))
                    return false;
            }
            return true;
        }
        #endregion

        #region fit algorithm

        //linear
        private static double[] Linear(double[] y, double[] x, bool isSetIntercept, double intercept, out double R)
        {
            // Each point becomes a one-column row of the design matrix that MathMatrixChart
            // expects.
            double[][] m_x = new double[y.Length][];

            for (int i = 0; i < y.Length; i++)
            {
                m_x[i] = new double[] { x[i] };
            }

            object[][] array = null;
            // With a fixed intercept, the Y values are shifted down by it in place and fitted with
            // Linest_false. The last coefficient, the constant term, is then overwritten with the
            // intercept so the drawn line meets it at x = 0. Example: intercept 5 with Y values
            // {7, 9} fits the shifted values {2, 4}.
            if (isSetIntercept)
            {
                for (int i = 0; i < y.Length; i++)
                {
                    y[i] = y[i] - intercept;
                }
                array = MathMatrixChart.Linest_false(y, m_x);
            }
            else
            {
                array = MathMatrixChart.Linest(y, m_x);
            }

            // Coefficients come from the first row of the Linest result and are unboxed from
            // object.
            double[] result = new double[array[0].Length];

            for (int i = 0; i < result.Length; i++)
            {
                result[i] = (double)array[0][i];
                if ((i == (result.Length - 1)) && isSetIntercept)
                {
                    result[i] = intercept;
                }
            }

            // The value stored as RSquaredParam is taken from the first entry of the third row of
            // the Linest result.
            R = (double)array[2][0];

            return result;
        }

        //polynomial
        private static double[] Linear(double[] y, double[] x, int order, bool isSetIntercept, double intercept, out double R)
        {
            // Polynomial fit. Each point becomes a row [x, x², …, x^order], so a linear
            // least-squares fit yields the polynomial coefficients, highest power first and
            // constant last.
            double[][] m_x = new double[x.Length][];

            // The order is capped at one less than the number of points. Example: three points
            // with order 6 fit at order 2, and two points fit at order 1, a straight line.
            if (order > x.Length - 1)
            {
                order = x.Length - 1;
            }

            for (int i = 0; i < x.Length; i++)
            {
                m_x[i] = new double[order];
                // Each power is built from the previous column. Example: x = 3 at order 3 gives
                // [3, 9, 27].
                m_x[i][0] = x[i];
                for (int j = 1; j < order; j++)
                {
                    m_x[i][j] = (x[i] * m_x[i][j - 1]);
                }
            }

            object[][] array = null;

            // Fixed intercepts are handled as in the linear overload: Y values are shifted in
            // place and the constant term is replaced afterwards.
            if (isSetIntercept)
            {
                for (int i = 0; i < y.Length; i++)
                {
                    y[i] = y[i] - intercept;
                }
                array = MathMatrixChart.Linest_false(y, m_x);
            }
            else
            {
                array = MathMatrixChart.Linest(y, m_x);
            }

            double[] result = new double[array[0].Length];

            for (int i = 0; i < result.Length; i++)
            {
                result[i] = (double)array[0][i];
                if ((i == (result.Length - 1)) && isSetIntercept)
                {
                    result[i] = intercept;
                }
            }

            R = (double)array[2][0];

            return result;
        }

        //exponential
        private static double[] Exponetial(double[] y, double[] x, bool isSetIntercept, double intercept, out double R)
        {
            // Fits ln(y) = ln(a) + b·x as a straight line. Example: y = 2e^(0.5x) gives slope 0.5
            // and constant ln 2.
            for (int i = 0; i < y.Length; i++)
            {
                y[i] = Math.Log(y[i]);
            }
            double b = 0;
            if (isSetIntercept)
            {
                // A fixed intercept is moved into log space so the shifted linear fit is
                // consistent with it.
                b = Math.Log(intercept);
            }
            double[] result = Linear(y, x, isSetIntercept, b, out R);

            if (isSetIntercept)
            {
                result[1] = intercept;
            }
            else
            {
                // Converts the fitted constant back from log space, so result[1] is the multiplier
                // a that GetY expects. With a fixed intercept, the original intercept value is
                // stored instead.
                result[1] = Math.Exp(result[1]);
            }

            return result;
        }

        //power
        private static double[] Power(double[] y, double[] x, out double R)
        {
            // Fits ln(y) = ln(a) + b·ln(x) by taking logs of both arrays in place. Example: y =
            // 3x² gives slope 2 and constant ln 3.
            for (int i = 0; i < y.Length; i++)
            {
                y[i] = Math.Log(y[i]);
                x[i] = Math.Log(x[i]);
            }

            double[] result = Linear(y, x, false, 0, out R);

            // Converts the constant back to the multiplier, so {2, 3} feeds GetY's
            // param[1]·x^param[0].
            result[1] = Math.Exp(result[1]);

            return result;
        }

        //logarithmic
        private static double[] Logarithmic(double[] y, double[] x, out double R)
        {
            // Replaces each X with its natural log and fits a straight line, giving the
            // coefficient of ln(x) and the constant.
            for (int i = 0; i < y.Length; i++)
            {
                x[i] = Math.Log(x[i]);
            }

            double[] result = Linear(y, x, false, 0, out R);

            return result;
        }
        #endregion


        #region trendline label
        /// <summary>
        /// Draws the label of every visible trendline with valid coefficients, anchored at the
        /// DefautLabelPoint left by the renderers. Without custom text, it composes the equation
        /// and R² lines itself, with superscripts. Custom text is drawn as rich text or as a plain
        /// label.
        /// </summary>
        internal static void RenderTrendlineLabel(AbstractGraphics g, SeriesRender2003 aSeries)
        {          
            // Bar types place the label centred below the anchor point. Other types place it to
            // the left of the anchor, centred vertically.
            bool isBarTrend = false;

            if (aSeries.ResembleType == ChartTypeChart.Bar
                || aSeries.ResembleType == ChartTypeChart.BarStacked
                || aSeries.ResembleType == ChartTypeChart.Bar100PercentStacked)
            {
                isBarTrend = true;
            }

            for (int j = 0; j < aSeries.TrendlinesInternal.Count; j++)
            {
                TrendlineRender2003 trendline = aSeries.TrendlinesInternal.getInternalTrendline(j);

                if (trendline.IsCompletelyUnvisible)
                    continue;

                // Moving averages and failed fits have no usable coefficients, so they get no
                // label.
                if (!CheckChartEquationParam(trendline.EquationParam))
                {
                    continue;//hide
                }

                string labelText = null;
                // A null Text means no custom label, so the text is generated from the equation
                // and R² flags.
                if (trendline.DataLabels.Text == null)
                {
                    // list holds the equation line and superList the R² line. Each is laid out as
                    // a normal piece, an optional superscript piece and an optional trailing
                    // normal piece, matching the drawing code below.
                    ArrayList list = new ArrayList();
                    ArrayList superList = new ArrayList();
                    if (trendline.DisplayEquation)
                    {
                        //used to get real equationparam,because it will be formatted.
                        double[] eparam = trendline.EquationParam;

                        // Formatted strings are absolute values. The signs are added from eparam
                        // here, so a negative coefficient never shows a double minus.
                        string[] param = GetFormatParam(aSeries.Chart, trendline.EquationParam, trendline);
                        switch (trendline.Type)
                        {
                            // Example: {2, -3} gives "y = 2x - 3". A slope of exactly ±1 drops the
                            // coefficient, giving "y = x - 3", and a zero constant is left out.
                            case TrendlineTypeChart.Linear:
                                labelText = "y = ";
                                if (eparam[0] < 0)
                                {
                                    labelText += " -";
                                }
                                if (Math.Abs(eparam[0]) == 1)
                                {
                                    labelText += "x";
                                }
                                else
                                {
                                    labelText += param[0] + "x";
                                }
                                if (eparam[1] != 0)
                                {
                                    if (eparam[1] > 0)
                                    {
                                        labelText += " + ";
                                    }
                                    else if (eparam[1] < 0)
                                    {
                                        labelText += " - ";
                                    }
                                    labelText += param[1];
                                }
                                list.Add(labelText);
                                break;
                            // Two pieces: "y = 2e" and the exponent "0.5x", which is drawn as a
                            // superscript.
                            case TrendlineTypeChart.Exponential:
                                labelText = "y = ";
                                if (eparam[1] < 0)
                                {
                                    labelText += " -";
                                }
                                if (Math.Abs(eparam[1]) == 1)
                                {
                                    labelText += "e";
                                }
                                else
                                {
                                    labelText += param[1] + "e";
                                }
                                list.Add(labelText);
                                labelText = "";
                                if (eparam[0] < 0)
                                {
                                    labelText += " -";
                                }
                                if (Math.Abs(eparam[0]) == 1)
                                {
                                    labelText += "x";
                                }
                                else
                                {
                                    labelText += param[0] + "x";
                                }
                                list.Add(labelText);
                                break;
                            // Same layout as the linear label with x written as Ln(x). Example:
                            // {1.5, 2} gives "y = 1.5Ln(x) + 2".
                            case TrendlineTypeChart.Logarithmic:
                                labelText = "y = ";
                                if (eparam[0] < 0)
                                {
                                    labelText += " -";
                                }
                                if (Math.Abs(eparam[0]) == 1)
                                {
                                    labelText += "Ln(x)";
                                }
                                else
                                {
                                    labelText += param[0] + "Ln(x)";
                                }
                                if (eparam[1] != 0)
                                {
                                    if (eparam[1] > 0)
                                    {
                                        labelText += " + ";
                                    }
                                    else if (eparam[1] < 0)
                                    {
                                        labelText += " - ";
                                    }
                                    labelText += param[1];
                                }
                                list.Add(labelText);
                                break;
                            // Reads the first three coefficients as the x², x and constant terms.
                            case TrendlineTypeChart.Polynomial:
                                // Two points reduce the order to 1, leaving {slope, constant}.
                                if (eparam.Length < 3)
                                {
                                    goto case TrendlineTypeChart.Linear;
                                }
                                labelText = "y = ";
                                // The "y = " prefix and the superscript "2" are added only
                                // together with a non-zero x² term. When that term is zero, the
                                // remaining terms form a single piece.
                                if (eparam[0] != 0)
                                {
                                    if (eparam[0] < 0)
                                    {
                                        labelText += " -";
                                    }
                                    if (Math.Abs(eparam[0]) == 1)
                                    {
                                        labelText += "x";
                                    }
                                    else
                                    {
                                        labelText += param[0] + "x";
                                    }

                                    list.Add(labelText);
                                    list.Add("2");
                                }
                                labelText = "";
                                // The middle term always carries an explicit sign, because it
                                // follows the x² term.
                                if (eparam[1] != 0)
                                {
                                    if (eparam[1] < 0)
                                    {
                                        labelText += " - ";
                                    }
                                    else
                                    {
                                        labelText += " + ";
                                    }
                                    if (Math.Abs(eparam[1]) == 1)
                                    {
                                        labelText += "x";
                                    }
                                    else
                                    {
                                        labelText += param[1] + "x";
                                    }
                                }
                                if (eparam[2] != 0)
                                {
                                    if (eparam[2] > 0)
                                    {
                                        labelText += " + ";
                                    }
                                    else if (eparam[2] < 0)
                                    {
                                        labelText += " - ";
                                    }
                                    labelText += param[2];
                                }
                                list.Add(labelText);
                                break;
                            // Multiplier with x as the first piece, and the exponent as the
                            // superscript piece. Example: {2, 3} gives "y = 3x" followed by a
                            // raised "2".
                            case TrendlineTypeChart.Power:
                                labelText = "y = ";
                                if (eparam[1] < 0)
                                {
                                    labelText += " -";
                                }
                                if (Math.Abs(eparam[1]) == 1)
                                {
                                    labelText += "x";
                                }
                                else
                                {
                                    labelText += param[1] + "x";
                                }

                                list.Add(labelText);
                                labelText = "";
                                if (eparam[0] < 0)
                                {
                                    labelText += " -";
                                }
                                labelText += param[0];
                                list.Add(labelText);
                                break;
                        }
                    }

                    // The R² line always has three pieces: "R", a superscript "2", and " = "
                    // followed by the value.
                    if (trendline.DisplayRSquared)
                    {
                        labelText = "";
                        labelText += "R";
                        superList.Add(labelText);
                        superList.Add("2");
                        bool nFormat = true;
                        // The default "0.0000" format is also used when the label's format is
                        // "General". Only then are the trailing-zero and scientific-notation rules
                        // applied.
                        string nF = "0.0000";
                        if (trendline.DataLabels.Format != "")
                        {
                            nF = trendline.DataLabels.Format;
                            nFormat = false;
                            if (nF.ToLower().Equals("general"))
                            {
                                nF = "0.0000";
                                nFormat = true;
                            }
                        }
                        labelText = " = ";
                        string formatString = CellStringConverterChart.GetConvertedString(aSeries.Chart.FormatRelInfo, trendline.RSquaredParam, nF);
                        if (nFormat)
                        {
                            double f = UtilDrawing.ParseToDouble(formatString, aSeries.Chart.FormatRelInfo);
                            // If the value rounds to zero at four decimals, it is shown in
                            // scientific form with mantissa zeros trimmed, instead of as "0".
                            if (f == 0)
                            {
                                formatString = PalFormatter.FormatEPlus(trendline.RSquaredParam, "0.00E+00");
                                string[] str = formatString.Split('E');
                                if (str.Length > 1)
                                {
                                    formatString = RemoveZero(str[0]) + "E";
                                    for (int j2 = 1; j2 < str.Length; j2++)
                                    {
                                        formatString += str[j2];
                                    }
                                }
                            }
                            else
                            {
                                // Otherwise trailing zeros are trimmed. Example: 0.9800 becomes
                                // "0.98" and 1.0000 becomes "1".
                                formatString = RemoveZero(formatString);
                            }
                        }

                        labelText += formatString;
                        superList.Add(labelText);
                    }

                    string content = "";
                    for (int i = 0; i < list.Count; i++)
                    {
                        content += (string)list[i];
                    }
                    string superContent = "";
                    for (int i = 0; i < superList.Count; i++)
                    {
                        superContent += (string)superList[i];
                    }
                    // Nothing is drawn when neither the equation nor R² is requested.
                    if (content != "" || superContent != "")
                    {


                        DataLabelsRender2003 dataLabels = trendline.DataLabelsInternal;
                        // The assembled text is stored on the data labels as well as being drawn.
                        dataLabels.Text = content + "\n" + superContent;

                        // Superscripts use 70% of the label font size. The font is disposed at the
                        // end of this block.
                        System.Drawing.Font superFont = new System.Drawing.Font(dataLabels.ChartFrame.Font.FontFamily, dataLabels.ChartFrame.Font.Size * 0.7f);
                        SizeF size = new SizeF(0.0f, 0.0f);
                        // A single piece is measured as a whole. Multi-piece lines add the widths
                        // of their normal and superscript parts, and the height comes from the
                        // first normal piece.
                        if (list.Count > 0)
                        {
                            if (list.Count == 1)
                            {
                                size = TextHelperChart2003.GetExactTextSize(g, content, dataLabels.ChartFrame.Font);
                            }
                            else
                            {
                                string ptxt = (string)list[0];
                                SizeF psize = TextHelperChart2003.GetExactTextSize(g, ptxt, dataLabels.ChartFrame.Font);
                                size.Width += psize.Width;
                                size.Height += psize.Height;

                                string psuperTxt = (string)list[1];
                                SizeF psuperSize = TextHelperChart2003.GetExactTextSize(g, psuperTxt, superFont);
                                size.Width += psuperSize.Width;
                                if (list.Count > 2)
                                {
                                    string plptxt = (string)list[2];
                                    SizeF plpsize = TextHelperChart2003.GetExactTextSize(g, plptxt, dataLabels.ChartFrame.Font);
                                    size.Width += plpsize.Width;
                                }

                            }
                        }

                        // The R² line is measured the same way. superList always has three entries
                        // here, so indexes 1 and 2 are present.
                        SizeF superSize = new SizeF(0.0f, 0.0f);
                        if (superList.Count > 0)
                        {

                            string stxt = (string)superList[0];
                            SizeF ssize = TextHelperChart2003.GetExactTextSize(g, stxt, dataLabels.ChartFrame.Font);
                            superSize.Width += ssize.Width;
                            superSize.Height += ssize.Height;

                            string ssuperTxt = (string)superList[1];
                            SizeF ssuperSize = TextHelperChart2003.GetExactTextSize(g, ssuperTxt, superFont);
                            superSize.Width += ssuperSize.Width;
                            if (superList.Count > 2)
                            {
                                string lstxt = (string)superList[2];
                                SizeF lssize = TextHelperChart2003.GetExactTextSize(g, lstxt, dataLabels.ChartFrame.Font);
                                superSize.Width += lssize.Width;
                            }
                        }
                        //Height
                        float mySuperHeight = size.Height / 4;
                        // Lines with a superscript gain a quarter of their height, which is the
                        // amount the normal text is lowered beneath the raised superscript.
                        if (list.Count > 1)
                        {
                            size.Height += mySuperHeight;
                        }
                        float yourSuperHeight = superSize.Height / 4;
                        if (superList.Count > 1)
                        {
                            superSize.Height += yourSuperHeight;
                        }

                        // The label is as wide as its wider line and as tall as both lines
                        // stacked.
                        float w = size.Width > superSize.Width ? size.Width : superSize.Width;
                        float h = size.Height + superSize.Height;

                        // The default position ends 8 pixels left of the anchor, centred
                        // vertically on it. The bar form is centred horizontally, 10 pixels below
                        // the anchor.
                        RectangleF rect = new RectangleF(trendline.DefautLabelPoint.X - w - 8,
                            trendline.DefautLabelPoint.Y - h / 2,
                            w, h);
                        if (isBarTrend)
                        {
                            rect = new RectangleF(trendline.DefautLabelPoint.X - w / 2,
                                trendline.DefautLabelPoint.Y + 10,
                                w, h);
                        }
                        // SetActualRect derives the frame's final rectangle from this default, so
                        // it has to follow the assignment.
                        dataLabels.ChartFrameInternal.DefaultRect = System.Drawing.Rectangle.Round(rect);
                        dataLabels.ChartFrameInternal.SetActualRect();

                        // Works on a copy of the actual rectangle, which FormatDataLabelRect then
                        // adjusts in place.
                        RectangleF actualRect = dataLabels.ChartFrameInternal.ActualRect.DeepClone().ToRectangleF();

                        DataLabelsHelperChart2003.FormatDataLabelRect(ref actualRect, trendline.Chart);

                        RectangleF areaRect = actualRect.DeepClone();

                        // The background and border are painted slightly larger than the text
                        // rectangle, so the text does not touch the frame.
                        areaRect.Inflate(2, 4);

                        dataLabels.ChartFrameInternal.AreaInternal.Paint(
                            areaRect);
                        dataLabels.ChartFrameInternal.BorderInternal.Paint(
                            areaRect);

                        PointF fp = actualRect.Location;
                        SolidBrush fontBrush = new SolidBrush(dataLabels.ChartFrameInternal.FontColor);
                        float myDivWidth = 0;
                        float yourDivWidth = 0;
                        // Half the width difference centres the narrower line under or over the
                        // wider one.
                        if (size.Width > superSize.Width)
                        {
                            yourDivWidth = (size.Width - superSize.Width) / 2;
                        }
                        else
                        {
                            myDivWidth = (superSize.Width - size.Width) / 2;
                        }

                        if (list.Count > 0)
                        {

                            if (list.Count == 1)
                            {
                                g.DrawString(content, dataLabels.ChartFrameInternal.Font, fontBrush, fp);
                            }
                            else
                            {                                
                                // The first normal piece is lowered by the superscript height, the
                                // superscript is drawn at the top, and the trailing piece is
                                // lowered again after it.
                                fp.X += myDivWidth;
                                fp.Y += mySuperHeight;
                                string ptxt = (string)list[0];
                                g.DrawString(ptxt, dataLabels.ChartFrameInternal.Font, fontBrush, fp);

                                SizeF psize = TextHelperChart2003.GetExactTextSize(g, ptxt, dataLabels.ChartFrameInternal.Font);
                                fp.X += psize.Width;
                                fp.Y -= mySuperHeight;
                                string psuperTxt = (string)list[1];
                                g.DrawString(psuperTxt, superFont, fontBrush, fp);
                                if (list.Count > 2)
                                {
                                    SizeF psssize = TextHelperChart2003.GetExactTextSize(g, psuperTxt, superFont);
                                    fp.X += psssize.Width;
                                    fp.Y += mySuperHeight;
                                    string plptxt = (string)list[2];
                                    g.DrawString(plptxt, dataLabels.ChartFrameInternal.Font, fontBrush, fp);
                                }

                            }
                        }

                        if (superList.Count > 0)
                        {                                       
                            // The R² line starts below the full equation height, lowered by its
                            // own superscript offset.
                            fp.X = actualRect.X + yourDivWidth;
                            fp.Y = actualRect.Y + size.Height + yourSuperHeight;                
                            string stxt = (string)superList[0];
                            g.DrawString(stxt, dataLabels.ChartFrameInternal.Font, fontBrush, fp);

                            SizeF ssize = TextHelperChart2003.GetExactTextSize(g, stxt, dataLabels.ChartFrameInternal.Font);
                            fp.X += ssize.Width;
                            fp.Y -= yourSuperHeight;
                            string ssuperTxt = (string)superList[1];
                            g.DrawString(ssuperTxt, superFont, fontBrush, fp);

                            if (superList.Count > 2)
                            {
                                SizeF pssize = TextHelperChart2003.GetExactTextSize(g, ssuperTxt, superFont);
                                fp.X += pssize.Width;
                                fp.Y += yourSuperHeight;
                                string plstxt = (string)superList[2];
                                g.DrawString(plstxt, dataLabels.ChartFrameInternal.Font, fontBrush, fp);
                            }
                        }
                        // The brush and the reduced font were created in this block, so they are
                        // released here.
                        fontBrush.Dispose();
                        superFont.Dispose();
                    }
                }
                else
                {					
                    // Custom label text replaces the generated equation.
                    labelText = trendline.DataLabels.Text;
                    if (trendline.DataLabelsInternal.IsRichText)
                    {
                        DataLabelsRender2003 dataLabel = trendline.DataLabelsInternal;
                        // Rich text keeps the frame's stored width and height and is placed with
                        // the same anchor rules as generated labels.
                        Size size = new Size(dataLabel.ChartFrameInternal.Width, dataLabel.ChartFrameInternal.Height);
                        Rectangle rect = new Rectangle((int)trendline.DefautLabelPoint.X - size.Width - 8,
                            (int)trendline.DefautLabelPoint.Y - size.Height / 2, size.Width, size.Height);
                        if (isBarTrend)
                        {
                            rect = new Rectangle((int)trendline.DefautLabelPoint.X - size.Width / 2,
                                (int)trendline.DefautLabelPoint.Y + 10, size.Width, size.Height);
                        }
                        dataLabel.ChartFrameInternal.DefaultRect = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
                        dataLabel.ChartFrameInternal.SetActualRect();

                        // The width comes from the frame rather than from ActualRect. X, Y and
                        // height are taken from the actual rectangle after placement.
                        RectangleF rectF = new RectangleF(
                            dataLabel.ChartFrameInternal.ActualRect.X,
                            dataLabel.ChartFrameInternal.ActualRect.Y,
                            dataLabel.ChartFrameInternal.Width,
                            dataLabel.ChartFrameInternal.ActualRect.Height);

                        DrawRichText(g, rectF, dataLabel);

                    }
                    else if (labelText != "")
                    {
                        DataLabelsRender2003 dataLabels = trendline.DataLabelsInternal;
                        // The whole chart size bounds the text measurement.
                        SizeF labelSize = new SizeF(trendline.Chart.Width, trendline.Chart.Height);
                        Size size = TextHelperChart2003.GetTextBorderSize(g, labelText, dataLabels.Rotation,
                            dataLabels.ChartFrameInternal.Font,
                            labelSize, dataLabels.TextHorizontalAlignment,
                            dataLabels.TextVerticalAlignment, dataLabels.ChartFrameInternal.Chart.IsCallByPdf);
                        Rectangle rect = new Rectangle((int)trendline.DefautLabelPoint.X - size.Width - 8,
                            (int)trendline.DefautLabelPoint.Y - size.Height / 2, size.Width, size.Height);
                        if (isBarTrend)
                        {
                            rect = new Rectangle((int)trendline.DefautLabelPoint.X - size.Width / 2,
                                (int)trendline.DefautLabelPoint.Y + 10, size.Width, size.Height);
                        }
                        dataLabels.ChartFrameInternal.DefaultRect = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
                        dataLabels.ChartFrameInternal.SetActualRect();
                        RectangleF actualRect = new RectangleF(dataLabels.ChartFrameInternal.ActualRect.X,
                            dataLabels.ChartFrameInternal.ActualRect.Y,
                            dataLabels.ChartFrameInternal.ActualRect.Width,
                            dataLabels.ChartFrameInternal.ActualRect.Height);

                        DataLabelsHelperChart2003.FormatDataLabelRect(ref actualRect, trendline.Chart);
                        

                        RectangleF areaRect = actualRect.DeepClone();
                        // Padding is added only vertically here, unlike the generated label, which
                        // pads by 2 and 4.
                        areaRect.Inflate(0, 4);
                        dataLabels.ChartFrameInternal.AreaInternal.Paint(
                            areaRect);
                        dataLabels.ChartFrameInternal.BorderInternal.Paint(
                            areaRect);

                        // Draws the plain text inside the placed rectangle with the label's
                        // rotation, font, colour and alignment.
                        DataLabelsHelperChart2003.RenderLabel(g, dataLabels, Rectangle.Round(actualRect), labelText, dataLabels.Rotation,
                            dataLabels.ChartFrameInternal.Font,
                            dataLabels.ChartFrameInternal.FontColor, dataLabels.TextHorizontalAlignment, dataLabels.TextVerticalAlignment);

                    }
                }
            }
        }

        /// <summary>
        /// Renders the label's rich character runs in the rectangle, with the label's horizontal
        /// and vertical alignment and right-to-left setting.
        /// </summary>
        private static void DrawRichText(AbstractGraphics g, System.Drawing.RectangleF rect, DataLabelsRender2003 dls)
        {
            RichAlignmentChart align = new RichAlignmentChart();
            align.TextHorizontalAlignment = TextHelperChart2003.GetStringAlignment(dls.TextHorizontalAlignment);
            align.TextVerticalAlignment = TextHelperChart2003.GetStringAlignment(dls.TextVerticalAlignment);

            RichTextChart rtfCell = new RichTextChart(rect, align, dls.RichCharactersList, dls.ChartFrameInternal.Font,dls.IsRtl, true);
            // The cast with "as" yields null when the frame's cell font is not a TextOptions.
            rtfCell.TextOpt = dls.ChartFrame.CellFont as Cells.Drawing.Texts.TextOptions;

			// Passes on the chart's warning callback, so problems found while rendering reach the
			// caller's handler.
			rtfCell.warningCallback = dls.ChartFrameInternal.Chart.ImageOptions.WarningCallback;

			rtfCell.Render(g, dls.ChartFrameInternal.Chart.IsCallByPdf);
        }

        /// <summary>
        /// Turns each coefficient into display text, using its absolute value. Signs are added by
        /// the caller. A custom format is applied as is. The default four-decimal format has its
        /// trailing zeros trimmed and switches to scientific notation for very small or very large
        /// values.
        /// </summary>
        private static string[] GetFormatParam(ChartRender2003 chart, double[] param, TrendlineRender2003 trendline)
        {
            bool nFormat = true;
            string nF = "0.0000";
            if (trendline.DataLabels.Format != "")
            {
                nF = trendline.DataLabels.Format;
                nFormat = false;
                if (nF.ToLower().Equals("general"))
                {
                    nF = "0.0000";
                    nFormat = true;
                }
            }
            string[] strParams = new string[param.Length];
            for (int i = 0; i < param.Length; i++)
            {
                // Example with the default format: 2.5 becomes "2.5000", then "2.5" after
                // RemoveZero.
                strParams[i] = CellStringConverterChart.GetConvertedString(chart.FormatRelInfo, Math.Abs(param[i]), nF);
                if (nFormat)
                {
                    double formatDouble = UtilDrawing.ParseToDouble(strParams[i], chart.FormatRelInfo);
                    // A value that shows as zero at four decimals is written as "0.00E+00"
                    // instead, with mantissa zeros trimmed and the exponent part appended
                    // unchanged.
                    if (formatDouble == 0)
                    {
                        strParams[i] = PalFormatter.FormatEPlus(Math.Abs(param[i]), "0.00E+00");
                        string[] str = strParams[i].Split('E');
                        if (str.Length > 1)
                        {
                            strParams[i] = RemoveZero(str[0]) + "E";
                            for (int j = 1; j < str.Length; j++)
                            {
                                strParams[i] += str[j];
                            }
                        }
                    }
                    else if (Math.Abs(formatDouble) >= 1000000)
                    {
                        // Values of a million or more use a single-digit mantissa, "0E+00", to
                        // keep the label short.
                        strParams[i] = PalFormatter.FormatEPlus(Math.Abs(param[i]), "0E+00");
                        string[] str = strParams[i].Split('E');
                        if (str.Length > 1)
                        {
                            strParams[i] = RemoveZero(str[0]) + "E";
                            for (int j = 1; j < str.Length; j++)
                            {
                                strParams[i] += str[j];
                            }
                        }
                    }
                    else
                    {
                        // Mid-range values just lose their trailing zeros.
                        strParams[i] = RemoveZero(strParams[i]);
                    }
                }
            }
            return strParams;
        }

        /// <summary>
        /// Strips trailing zeros, and then a trailing decimal separator, from a number string.
        /// Example: "1.20" becomes "1.2" and "3.00" becomes "3". Null and empty input give "".
        /// </summary>
        private static string RemoveZero(string val)
        {
            if (val == null || val == "")
                return "";
            // The separator comes from the current culture, so zeros are trimmed only from strings
            // written with that separator.
            char sp = Convert.ToChar(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            // Strings without a separator are returned unchanged, so integers such as "100" keep
            // their zeros.
            if (val.IndexOf(sp) < 0)
                return val;
            int len = val.Length - 1;
            char c = val[len];

            // Walks back over zeros. When it reaches the separator, it steps past it once and
            // stops. Trace "3.00": two zeros, then the separator, leaving len at 0.
            while (c == '0' || c == sp)
            {
                len--;
                if (len < 0 || c == sp)
                {
                    break;
                }
                c = val[len];
            }
            // len is the index of the last kept character, hence the + 1 in the substring length.
            return val.Substring(0, len + 1);
        }
        #endregion
    }
}
