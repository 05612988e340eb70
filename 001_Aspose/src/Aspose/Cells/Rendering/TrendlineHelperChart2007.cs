#if !COMPACTFRAMEWORK
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using Aspose.Cells;
using System.Drawing.Drawing2D;
using Aspose.Cells.Charts;

using Aspose.Cells.Effects;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;
using System.Drawing.Text;
namespace Aspose.Cells.Rendering
{
    internal struct TrendlineHelperChart2007
    {

        internal static bool HasForecastTrendline(SeriesCollectionRender2007 seriesList, out double forward, out double backward)
        {
            forward = 0;
            backward = 0;
            for (int i = 0; i < seriesList.Count; i++)
            {
                SeriesRender2007 aSeries = seriesList.GetInternalSeries(i);
                for (int j = 0; j < aSeries.TrendlinesInternal.Count; j++)
                {
                    TrendlineRender2007 trendline=
                       aSeries.TrendlinesInternal.GetInternalTrendline(j);
                    if (!trendline.BorderInternal.IsVisible)
                        continue;
                    if(trendline.Forward>forward)
                        forward=trendline.Forward;
                    if(trendline.Backward>backward)
                        backward=trendline.Backward;
                }
            }
            if (forward > 0 || backward > 0)
                return true;
            else
                return false;

 

        }

        internal static void GetMinMaxValueForTrendline(SeriesCollectionRender2007 seriesList,
            double forward, double backward, ref double minValue, ref double maxValue)
        {
            for (int i = 0; i < seriesList.Count; i++)
            {
                SeriesRender2007 aSeries = seriesList.GetInternalSeries(i);
                for (int j = 0; j < aSeries.TrendlinesInternal.Count; j++)
                {
                    TrendlineRender2007 trendline =
                       aSeries.TrendlinesInternal.GetInternalTrendline(j);

                    if (!trendline.BorderInternal.IsVisible)
                        continue;

                    ChartPointCollectionRender2007 points = aSeries.PointsInternal;
                    double min = 0;
                    double max = 0;
                    bool isFirst = true;
                    for (int k = 0; k < points.Count; k++)
                    {
                        if (points[k] == null|| points[k].XNotPlotted)
                            continue;
                        double v = points[k].XValue;
                        if (isFirst)
                        {
                            min = v;
                            max = v;
                            isFirst = false;
                        }
                        if (v < min)
                            min = v;
                        if (v > max)
                            max = v;
                    }
                    if (forward > 0)
                    {
                        double y = 0;
                        bool isY = true;
                        isY = GetY(trendline, max + forward, out y);
                        if (isY)
                        {
                            if(y>maxValue)
                                maxValue=y;
                            if (y < minValue)
                                minValue = y;
                        }
                    }
                    if (backward > 0)
                    {
                        double y = 0;
                        bool isY = true;
                        isY = GetY(trendline, min - backward, out y);
                        if (isY)
                        {
                            if (y > maxValue)
                                maxValue = y;
                            if (y < minValue)
                                minValue = y;
                        }
                    }
 
                }
            }
        }
        internal static void Init(ChartRender2007 chart, SeriesCollectionRender2007 seriesList)
        {
            for (int i = 0; i < seriesList.Count; i++)
            {
                SeriesRender2007 series = seriesList.GetInternalSeries(i);
                if (series.TrendlinesInternal.Count == 0)
                    continue;
                AxisRender2007 categoryAxis;
                if (series.PlotOnSecondAxis)
                    categoryAxis = chart.Category2AxisInternal;
                else
                    categoryAxis = chart.CategoryAxisInternal;

                for (int j = 0; j < series.TrendlinesInternal.Count; j++)
                {
                    double[] x, y;
                    GetXYValues(series, categoryAxis, out y, out x);
                    double r = 0;
                    TrendlineRender2007 trendline =
                       series.TrendlinesInternal.GetInternalTrendline(j);

                    if (trendline.IsCompletelyUnvisible)
                        continue;

                    if (x.Length <= 1 ||y.Length<=1)
                        continue;

                    switch (trendline.Type)
                    {
                        case TrendlineTypeChart.Linear:
                            trendline.EquationParam = Linear(y, x, trendline.IsInterceptSet, trendline.Intercept, out r);
                            break;
                        case TrendlineTypeChart.Exponential:
                            trendline.EquationParam = Exponetial(y, x, trendline.IsInterceptSet, trendline.Intercept, out r);
                            break;
                        case TrendlineTypeChart.Logarithmic:
                            trendline.EquationParam = Logarithmic(y, x, out r);
                            break;
                        case TrendlineTypeChart.Polynomial:
                            trendline.EquationParam = Linear(y, x, trendline.Order, trendline.IsInterceptSet, trendline.Intercept, out r);
                            break;
                        case TrendlineTypeChart.Power:
                            trendline.EquationParam = Power(y, x, out r);
                            break;
                        case TrendlineTypeChart.MovingAverage:
                            break;
                    }
                    trendline.RSquaredParam = r;
                }
            }
        }

        internal static void Render(AbstractGraphics g, SeriesRender2007 aSeries, Rectangle rect,
            float categoryAxisY, double categoryAxisCrossAt)
        {
            if (UtilDrawing.IsEmptySize(rect)) return;
            GraphicsState state = g.Save();
            g.SetClip(rect);
 
            for (int i = 0; i < aSeries.TrendlinesInternal.Count; i++)
            {

                TrendlineRender2007 trendline = aSeries.TrendlinesInternal.GetInternalTrendline(i);

                if (trendline.IsCompletelyUnvisible)
                    continue;
                switch (trendline.Type)
                {
                    case TrendlineTypeChart.Linear:
                        if (!CheckChartEquationParam(trendline.EquationParam))
                            break;
                        RenderLinear(g, aSeries, rect, categoryAxisY, categoryAxisCrossAt, trendline);
                        break;
                    case TrendlineTypeChart.Exponential:
                    case TrendlineTypeChart.Logarithmic:
                    case TrendlineTypeChart.Polynomial:
                    case TrendlineTypeChart.Power:
                        if (!CheckChartEquationParam(trendline.EquationParam))
                            break;
                        Render4Line(g, aSeries, rect, categoryAxisY, categoryAxisCrossAt, trendline);
                        break;
                    case TrendlineTypeChart.MovingAverage:
                        RenderAverage(g, aSeries, rect, categoryAxisY, categoryAxisCrossAt, trendline);
                        break;
                }
            }
            g.Restore(state);
        }
        private static void RenderLinear(AbstractGraphics g, SeriesRender2007 aSeries, Rectangle rect,
            float categoryAxisY, double categoryAxisCrossAt, TrendlineRender2007 trendline)
        {


            if (trendline.IsCompletelyUnvisible)
                return;

          

            ChartRender2007 chart = aSeries.Chart;
            AxisRender2007 valueAxis;
            AxisRender2007 categoryAxis;
            AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
            if (axisGroup == AxisGroupTypeChart.PrimaryAxis)
            {
                categoryAxis = chart.CategoryAxisInternal;
                valueAxis = chart.ValueAxisInternal;

            }
            else
            {
                categoryAxis = chart.Category2AxisInternal;
                valueAxis = chart.Value2AxisInternal;

            }


            double minDX;
            double maxDX;
            GetMinMaxXValuesForDisplay(aSeries, categoryAxis,trendline, out minDX, out maxDX);
          
            double minValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            double maxValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            categoryAxisCrossAt = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;
            double length = 0;
            double min;
            double max;
            double majorUnit = categoryAxis.IsLogarithmic ? categoryAxis.GetLogValue(categoryAxis.MajorUnit) : categoryAxis.MajorUnit;
            double m = categoryAxis.IsLogarithmic ? categoryAxis.GetLogValue(categoryAxis.MaxValue) : categoryAxis.MaxValue;
            double n = categoryAxis.IsLogarithmic ? categoryAxis.GetLogValue(categoryAxis.MinValue) : categoryAxis.MinValue;
            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
                majorUnit = AxisHelperChart2007.GetNextScale(TimeUnitChart.Days,
                    categoryAxis.MajorUnitScale, (int)categoryAxis.MajorUnit,
                   0, aSeries.Chart.IsDate1904);
            if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
            {
                length = m - n + majorUnit;

                min = minDX-n + majorUnit / 2;
                max = maxDX-n + majorUnit - majorUnit / 2;
            }
            else
            {
                length = m - n;

                min = minDX-n;
                max = maxDX-n ;

            }
            double tmpLen = rect.Width / length;


            double startX = min * tmpLen;
            if (categoryAxis.IsPlotOrderReversed)
                startX = rect.Right - startX;
            else
                startX = rect.Left + startX;

            double startY = categoryAxisY;
            double tmpY = categoryAxisY;
            double tmpValue = 0;
            bool isValue = true;
            isValue = GetY(trendline, categoryAxis.IsLogarithmic ? categoryAxis.GetPowerValue(minDX) : minDX, out tmpValue);
            if (isValue)
            {
                if (valueAxis.IsLogarithmic)
                    tmpValue = valueAxis.GetLogValue(tmpValue);
                double tmpLen2 = (tmpValue - categoryAxisCrossAt) / (maxValue - minValue) * rect.Height;
                if (!valueAxis.IsPlotOrderReversed)
                    tmpY = tmpY - tmpLen2;
                else
                    tmpY = tmpY + tmpLen2;
            }

            double endX = 0;
            endX = max * tmpLen;
            if (categoryAxis.IsPlotOrderReversed)
                endX = rect.Right - endX;
            else
                endX = rect.Left + endX;

            double endY = categoryAxisY;
            double tmpY2 = 0;
            bool isValue2 = true;
            isValue2 = GetY(trendline, categoryAxis.IsLogarithmic ? categoryAxis.GetPowerValue(maxDX) : maxDX, out tmpY2);
            if (isValue2)
            {
                if (valueAxis.IsLogarithmic)
                    tmpY2 = valueAxis.GetLogValue(tmpY2);
                double tmpLen2 = (tmpY2 - categoryAxisCrossAt) / (maxValue - minValue) * rect.Height;
                if (!valueAxis.IsPlotOrderReversed)
                    endY = endY - tmpLen2;
                else
                    endY = endY + tmpLen2;
            }
            {
                trendline.BorderInternal.Paint((float)startX, (float)tmpY, (float)endX, (float)endY);
                trendline.DefautLabelPoint = new PointF((float)endX, (float)endY);
                if (trendline.DefautLabelPoint.Y < chart.PlotAreaInternal.ActualRect.Y + 10)
                    trendline.DefautLabelPoint.Y = chart.PlotAreaInternal.ActualRect.Y + 10;
           
            }
              
        }

        private static void Render4Line(AbstractGraphics g, SeriesRender2007 aSeries,
            Rectangle rect, float categoryAxisY, double categoryAxisCrossAt, TrendlineRender2007 trendline)
        {
            if (!trendline.BorderInternal.IsVisible)
                return;

            ChartRender2007 chart = aSeries.Chart;
            AxisRender2007 valueAxis;
            AxisRender2007 categoryAxis;
            AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
            if (axisGroup == AxisGroupTypeChart.PrimaryAxis)
            {
                categoryAxis = chart.CategoryAxisInternal;
                valueAxis = chart.ValueAxisInternal;

            }
            else
            {
                categoryAxis = chart.Category2AxisInternal;
                valueAxis = chart.Value2AxisInternal;

            }
            double minValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            double maxValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            categoryAxisCrossAt = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;

            double minDX;
            double maxDX;
            GetMinMaxXValuesForDisplay(aSeries, categoryAxis, trendline, out minDX, out maxDX);

           

            double length = 0;
            double majorUnit = categoryAxis.IsLogarithmic ? categoryAxis.GetLogValue(categoryAxis.MajorUnit) : categoryAxis.MajorUnit;
            double m = categoryAxis.IsLogarithmic ? categoryAxis.GetLogValue(categoryAxis.MaxValue) : categoryAxis.MaxValue;
            double n = categoryAxis.IsLogarithmic ? categoryAxis.GetLogValue(categoryAxis.MinValue) : categoryAxis.MinValue;

            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
                majorUnit = AxisHelperChart2007.GetNextScale(TimeUnitChart.Days,
                    categoryAxis.MajorUnitScale, (int)categoryAxis.MajorUnit,
                   0, aSeries.Chart.IsDate1904);
            if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
            {
                length = m - n + majorUnit;
            }
            else
            {
                length = m - n;
            }

            IList xList = new System.Collections.ArrayList();

            double needUnit = length / rect.Width;
            double minX = minDX < n ? n : minDX;
            double maxX = maxDX > m ? m : maxDX;
            for (double xValue = minX; xValue <= maxX; xValue = xValue + needUnit)
            {
                double pxValue;
                if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
                {
                    pxValue = (xValue - n + majorUnit / 2) * rect.Width / length;
                }
                else
                {
                    pxValue = (xValue - n) * rect.Width / length;
                }
                if (categoryAxis.IsPlotOrderReversed)
                    pxValue = rect.Right - pxValue;
                else
                    pxValue = rect.Left + pxValue;

                double pyValue = categoryAxisY;
                double yValue = categoryAxis.IsLogarithmic ? categoryAxis.GetPowerValue(xValue) : xValue;
                double valueX = 0;
                bool isValidate = true;
                isValidate = GetY(trendline, yValue, out valueX);
                if (isValidate)
                {
                    if (valueAxis.IsLogarithmic)
                        valueX = valueAxis.GetLogValue(valueX);

                    double tmpLen = (valueX - categoryAxisCrossAt) / (maxValue - minValue) * rect.Height;
                    if (!valueAxis.IsPlotOrderReversed)
                        pyValue = pyValue - tmpLen;
                    else
                        pyValue = pyValue + tmpLen;
                }
                
                PointF aPf = new PointF((float)pxValue, (float)pyValue);
                xList.Add(aPf);
            }
            RenderLineByPointList(g, xList, trendline, true);
            if(xList.Count>0)
            {
                trendline.DefautLabelPoint = (PointF)xList[xList.Count - 1];
                if(trendline.DefautLabelPoint.Y<chart.PlotAreaInternal.ActualRect.Y + 10)
                 trendline.DefautLabelPoint.Y = chart.PlotAreaInternal.ActualRect.Y + 10;
            }

        }

        private static void RenderAverage(AbstractGraphics g, SeriesRender2007 aSeries, Rectangle rect, float categoryAxisY, double categoryAxisCrossAt, TrendlineRender2007 trendline)
        {
            if (!trendline.BorderInternal.IsVisible)
                return;

            ChartRender2007 chart = aSeries.Chart;
            AxisRender2007 valueAxis;
            AxisRender2007 categoryAxis;
            AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
            if (axisGroup == AxisGroupTypeChart.PrimaryAxis)
            {
                categoryAxis = chart.CategoryAxisInternal;
                valueAxis = chart.ValueAxisInternal;

            }
            else
            {
                categoryAxis = chart.Category2AxisInternal;
                valueAxis = chart.Value2AxisInternal;

            }
            double minValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            double maxValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            categoryAxisCrossAt = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;

            double minDX;
            double maxDX;
            GetMinMaxXValuesForDisplay(aSeries, categoryAxis, trendline, out minDX, out maxDX);
          
            double length = 0;
            double majorUnit = categoryAxis.IsLogarithmic ? categoryAxis.GetLogValue(categoryAxis.MajorUnit) : categoryAxis.MajorUnit;
            double m = categoryAxis.IsLogarithmic ? categoryAxis.GetLogValue(categoryAxis.MaxValue) : categoryAxis.MaxValue;
            double n = categoryAxis.IsLogarithmic ? categoryAxis.GetLogValue(categoryAxis.MinValue) : categoryAxis.MinValue;

            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
                majorUnit = AxisHelperChart2007.GetNextScale(TimeUnitChart.Days,
                    categoryAxis.MajorUnitScale, (int)categoryAxis.MajorUnit,
                   0, aSeries.Chart.IsDate1904);
            if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
            {
                length = m - n + majorUnit;
            }
            else
            {
                length = m - n;
            }

            double tmpLen = rect.Width / length;
            IList xList = new System.Collections.ArrayList();

           
            ChartPointCollectionRender2007 points = aSeries.PointsInternal;
            System.Collections.ArrayList list = points.GetPointsOrderByXValue();

            for (int k = trendline.Period - 1; k < list.Count; k++)
            {
                ChartPointRender2007 point = (ChartPointRender2007)list[k];
                double averageValue;
                bool isSkip = GetPointValue(k, trendline.Period, list, out averageValue);
                if (isSkip)
                {
                    continue;
                }
                double pxValue;
                if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
                {
                    pxValue = (point.XValue - n + majorUnit / 2) * tmpLen;
                }
                else
                {
                    pxValue = (point.XValue - n) * tmpLen;
                }
                if (categoryAxis.IsPlotOrderReversed)
                    pxValue = rect.Right - pxValue;
                else
                    pxValue = rect.Left + pxValue;

                double pyValue = categoryAxisY;

                double tmpLen3 = (averageValue - categoryAxisCrossAt) / (maxValue - minValue) * rect.Height;
                if (!valueAxis.IsPlotOrderReversed)
                    pyValue = pyValue - tmpLen3;
                else
                    pyValue = pyValue + tmpLen3;
                PointF aPf = new PointF((float)pxValue, (float)pyValue);
                xList.Add(aPf);
            }
            RenderLineByPointList(g, xList, trendline, false);

        }

        internal static void RenderForBar(AbstractGraphics g, SeriesRender2007 aSeries, Rectangle rect, float categoryAxisX, double categoryAxisCrossAt)
        {
            if (UtilDrawing.IsEmptySize(rect)) return;
            GraphicsState state = g.Save();
            g.SetClip(rect);
            for (int i = 0; i < aSeries.TrendlinesInternal.Count; i++)
            {
                TrendlineRender2007 trendline = aSeries.TrendlinesInternal.GetInternalTrendline(i);

                if (trendline.IsCompletelyUnvisible)
                    continue;
                if (trendline.Type != TrendlineTypeChart.MovingAverage && !CheckChartEquationParam(trendline.EquationParam))
                    continue;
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
            g.Restore(state);
        }

        private static void RenderLinearForBar(AbstractGraphics g, SeriesRender2007 aSeries, Rectangle rect, float categoryAxisX, double categoryAxisCrossAt, TrendlineRender2007 trendline)
        {

            

            if (trendline.IsCompletelyUnvisible)
                return;

          

            ChartRender2007 chart = aSeries.Chart;
            AxisRender2007 valueAxis;
            AxisRender2007 categoryAxis;
            AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
            if (axisGroup == AxisGroupTypeChart.PrimaryAxis)
            {
                categoryAxis = chart.CategoryAxisInternal;
                valueAxis = chart.ValueAxisInternal;

            }
            else
            {
                categoryAxis = chart.Category2AxisInternal;
                valueAxis = chart.Value2AxisInternal;

            }


            double minDX;
            double maxDX;
            GetMinMaxXValuesForDisplay(aSeries, categoryAxis, trendline, out minDX, out maxDX);
            

            double minValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            double maxValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            categoryAxisCrossAt = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;
            double length = 0;
            double min;
            double max;

             

            double majorUnit = categoryAxis.IsLogarithmic ? categoryAxis.GetLogValue(categoryAxis.MajorUnit) : categoryAxis.MajorUnit;
            double m = categoryAxis.IsLogarithmic ? categoryAxis.GetLogValue(categoryAxis.MaxValue) : categoryAxis.MaxValue;
            double n = categoryAxis.IsLogarithmic ? categoryAxis.GetLogValue(categoryAxis.MinValue) : categoryAxis.MinValue;

            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
                majorUnit = AxisHelperChart2007.GetNextScale(TimeUnitChart.Days,
                    categoryAxis.MajorUnitScale, (int)categoryAxis.MajorUnit,
                   0, aSeries.Chart.IsDate1904);
            if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
            {
                length = m - n + majorUnit;

                min = minDX - n + majorUnit / 2;
                max = maxDX - n + majorUnit - majorUnit / 2;
            }
            else
            {
                length = m - n;

                min = minDX - n;
                max = maxDX - n;

            }
            double tmpLen = rect.Height / length;


            double startY = min * tmpLen;
            if (!categoryAxis.IsPlotOrderReversed)
                startY = rect.Bottom - startY;
            else
                startY = rect.Top + startY;

            double tmpX = categoryAxisX;
            double tmpValue = 0;
            bool isValue = true;
            isValue = GetY(trendline, categoryAxis.IsLogarithmic ? categoryAxis.GetPowerValue(minDX) : minDX, out tmpValue);
            if (isValue)
            {
                if (valueAxis.IsLogarithmic)
                    tmpValue = valueAxis.GetLogValue(tmpValue);
                double tmpLen2 = (tmpValue - categoryAxisCrossAt) / (maxValue - minValue) * rect.Width;
                if (!valueAxis.IsPlotOrderReversed)
                    tmpX = tmpX + tmpLen2;
                else
                    tmpX = tmpX - tmpLen2;
            }

            double endY = 0;
            endY = max * tmpLen;
            if (!categoryAxis.IsPlotOrderReversed)
                endY = rect.Bottom - endY;
            else
                endY = rect.Top + endY;

            double endX = categoryAxisX;
            double tmpX2 = 0;
            bool isValue2 = true;
            isValue2 = GetY(trendline, categoryAxis.IsLogarithmic ? categoryAxis.GetPowerValue(maxDX) : maxDX, out tmpX2);
            if (isValue2)
            {
                if (valueAxis.IsLogarithmic)
                    tmpX2 = valueAxis.GetLogValue(tmpX2);
                double tmpLen2 = (tmpX2 - categoryAxisCrossAt) / (maxValue - minValue) * rect.Width;
                if (!valueAxis.IsPlotOrderReversed)
                    endX = endX + tmpLen2;
                else
                    endX = endX - tmpLen2;
            }
            {
                trendline.BorderInternal.Paint((float)tmpX, (float)startY, (float)endX, (float)endY);
                trendline.DefautLabelPoint = new PointF((float)endX, (float)endY);
                if (trendline.DefautLabelPoint.Y < chart.PlotAreaInternal.ActualRect.Y + 10)
                    trendline.DefautLabelPoint.Y = chart.PlotAreaInternal.ActualRect.Y + 10;

            }

        }

        private static void Render4LineForBar(AbstractGraphics g, SeriesRender2007 aSeries, Rectangle rect, float categoryAxisX, 
            double categoryAxisCrossAt, TrendlineRender2007 trendline)
        {
            if (!trendline.BorderInternal.IsVisible)
                return;

            ChartRender2007 chart = aSeries.Chart;
            AxisRender2007 valueAxis;
            AxisRender2007 categoryAxis;
            AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
            if (axisGroup == AxisGroupTypeChart.PrimaryAxis)
            {
                categoryAxis = chart.CategoryAxisInternal;
                valueAxis = chart.ValueAxisInternal;

            }
            else
            {
                categoryAxis = chart.Category2AxisInternal;
                valueAxis = chart.Value2AxisInternal;

            }


            double minValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            double maxValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            categoryAxisCrossAt = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;
            
            double minDX;
            double maxDX;
            GetMinMaxXValuesForDisplay(aSeries, categoryAxis, trendline, out minDX, out maxDX);
           
            double length = 0;
            double majorUnit = categoryAxis.IsLogarithmic ? categoryAxis.GetLogValue(categoryAxis.MajorUnit) : categoryAxis.MajorUnit;
            double m = categoryAxis.IsLogarithmic ? categoryAxis.GetLogValue(categoryAxis.MaxValue) : categoryAxis.MaxValue;
            double n = categoryAxis.IsLogarithmic ? categoryAxis.GetLogValue(categoryAxis.MinValue) : categoryAxis.MinValue;

            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
                majorUnit = AxisHelperChart2007.GetNextScale(TimeUnitChart.Days,
                    categoryAxis.MajorUnitScale, (int)categoryAxis.MajorUnit,
                   0, aSeries.Chart.IsDate1904);
            if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
            {
                length = m - n + majorUnit;
            }
            else
            {
                length = m - n;
            }

            IList xList = new System.Collections.ArrayList();

            double needUnit = length / rect.Height;

            for (double xValue = minDX; xValue <= maxDX; xValue = xValue + needUnit)
            {
                double pxValue;
                if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
                {
                    pxValue = (xValue - n + majorUnit / 2) * rect.Height / length;
                }
                else
                {
                    pxValue = (xValue - n) * rect.Height / length;
                }
                if (!categoryAxis.IsPlotOrderReversed)
                    pxValue = rect.Bottom - pxValue;
                else
                    pxValue = rect.Top + pxValue;

                double pyValue = categoryAxisX;
                double yValue = categoryAxis.IsLogarithmic ? categoryAxis.GetPowerValue(xValue) : xValue;
                double valueX = 0;
                bool isValidate = true;
                isValidate = GetY(trendline, yValue, out valueX);
                if (isValidate)
                {
                    if (valueAxis.IsLogarithmic)
                        valueX = valueAxis.GetLogValue(valueX);

                    double tmpLen = (valueX - categoryAxisCrossAt) / (maxValue - minValue) * rect.Width;
                    if (!valueAxis.IsPlotOrderReversed)
                        pyValue = pyValue + tmpLen;
                    else
                        pyValue = pyValue - tmpLen;
                }
                
                PointF aPf = new PointF((float)pyValue, (float)pxValue);
                xList.Add(aPf);
            }
            RenderLineByPointList(g, xList, trendline, true);
            if (xList.Count > 0)
            {
                trendline.DefautLabelPoint = (PointF)xList[xList.Count - 1];
                if (trendline.DefautLabelPoint.Y < chart.PlotAreaInternal.ActualRect.Y + 10)
                    trendline.DefautLabelPoint.Y = chart.PlotAreaInternal.ActualRect.Y + 10;
            }

        }

        private static void RenderAverageForBar(AbstractGraphics g, SeriesRender2007 aSeries, Rectangle rect, float categoryAxisX, double categoryAxisCrossAt, TrendlineRender2007 trendline)
        {
           if (!trendline.BorderInternal.IsVisible)
                return;

            ChartRender2007 chart = aSeries.Chart;
            AxisRender2007 valueAxis;
            AxisRender2007 categoryAxis;
            AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
            if (axisGroup == AxisGroupTypeChart.PrimaryAxis)
            {
                categoryAxis = chart.CategoryAxisInternal;
                valueAxis = chart.ValueAxisInternal;

            }
            else
            {
                categoryAxis = chart.Category2AxisInternal;
                valueAxis = chart.Value2AxisInternal;

            }
            double minValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            double maxValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            categoryAxisCrossAt = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;

            double minDX;
            double maxDX;
            GetMinMaxXValuesForDisplay(aSeries, categoryAxis, trendline, out minDX, out maxDX);
           
            double length = 0;
            double majorUnit = categoryAxis.IsLogarithmic ? categoryAxis.GetLogValue(categoryAxis.MajorUnit) : categoryAxis.MajorUnit;
            double m = categoryAxis.IsLogarithmic ? categoryAxis.GetLogValue(categoryAxis.MaxValue) : categoryAxis.MaxValue;
            double n = categoryAxis.IsLogarithmic ? categoryAxis.GetLogValue(categoryAxis.MinValue) : categoryAxis.MinValue;

            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
                majorUnit = AxisHelperChart2007.GetNextScale(TimeUnitChart.Days,
                    categoryAxis.MajorUnitScale, (int)categoryAxis.MajorUnit,
                   0, aSeries.Chart.IsDate1904);
            if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
            {
                length = m - n + majorUnit;
            }
            else
            {
                length = m - n;
            }

            double tmpLen = rect.Height / length;
            IList xList = new System.Collections.ArrayList();


            ChartPointCollectionRender2007 points = aSeries.PointsInternal;
            System.Collections.ArrayList list = points.GetPointsOrderByXValue();

            for (int k = trendline.Period - 1; k < list.Count; k++)
            {
                ChartPointRender2007 point = (ChartPointRender2007)list[k];
                double averageValue;
                bool isSkip = GetPointValue(k, trendline.Period, list, out averageValue);
                if (isSkip)
                {
                    continue;
                }
                double pxValue;
                if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
                {
                    pxValue = (point.XValue - n + majorUnit / 2) * tmpLen;
                }
                else
                {
                    pxValue = (point.XValue - n) * tmpLen;
                }
                if (!categoryAxis.IsPlotOrderReversed)
                    pxValue = rect.Bottom - pxValue;
                else
                    pxValue = rect.Top + pxValue;

                double pyValue = categoryAxisX;

                double tmpLen3 = (averageValue - categoryAxisCrossAt) / (maxValue - minValue) * rect.Width;
                if (!valueAxis.IsPlotOrderReversed)
                    pyValue = pyValue + tmpLen3;
                else
                    pyValue = pyValue - tmpLen3;
                PointF aPf = new PointF((float)pyValue, (float)pxValue);
                xList.Add(aPf);
            }
            RenderLineByPointList(g, xList, trendline, false);


        }
        private static bool GetPointValue(int pointIndex, int period, System.Collections.ArrayList points, out double average)
        {
            double sum = 0;
            int nullCount = 0;
            for (int i = pointIndex - period + 1; i <= pointIndex; i++)
            {
                ChartPointRender2007 lv_point = (ChartPointRender2007)points[i];
                if (lv_point == null || lv_point.NotPlotted)
                {
                    nullCount++;
                    continue;
                }
                
                sum = sum + lv_point.YValue;
            }
            if(period==nullCount)
            {
                average=0;
                return true;
            }
            else
            {
                average = sum / (period - nullCount);
                return false;
            }
        }

        internal static bool GetY(TrendlineRender2007 trendline, double x, out double y)
        {
            y = 0;
            double[] param = trendline.EquationParam;
            switch (trendline.Type)
            {
                case TrendlineTypeChart.Linear:
                    if (param == null)
                        return false;
                    if (param.Length > 1)
                    {
                        if (double.IsNaN(param[0]) || double.IsNaN(param[1]))
                            return false;
                        y = param[0] * x + param[1];
                        return true;
                    }
                    return false;
                case TrendlineTypeChart.Logarithmic:
                    if (param == null)
                        return false;
                    if (param.Length > 1)
                    {
                        if (double.IsNaN(param[0]) || double.IsNaN(param[1]))
                            return false;
                        y = param[0] * System.Math.Log(x) + param[1];
                        return true;
                    }
                    return false;
                case TrendlineTypeChart.Polynomial:
                    if (param == null)
                        return false;
                    double tmpY = 0;
                    for (int i = 0; i < param.Length; i++)
                    {
                        if (double.IsNaN(param[i]))
                            continue;
                        tmpY = tmpY + param[i] * System.Math.Pow(x, param.Length - 1 - i);
                    }
                    y = tmpY;
                    return true;
                case TrendlineTypeChart.Power:
                    if (param != null && param.Length > 1)
                    {
                        if (!double.IsNaN(param[1]))
                        {
                            y = param[1] * System.Math.Pow(x, param[0]);
                            return true;
                        }

                    }
                    return false;
                case TrendlineTypeChart.Exponential:
                    if (param != null && param.Length > 1)
                    {
                        if (!double.IsNaN(param[1]))
                        {
                            y = param[1] * System.Math.Pow(System.Math.E, param[0] * x);
                            return true;
                        }

                    }
                    return false;
                default:
                    return false;
            }
        }
        internal static void RenderLineByPointList(AbstractGraphics g, IList list, TrendlineRender2007 trendline, bool isSmooth)
        { 
            PointF[] points = new PointF[list.Count];
            UtilDrawing.InitPointFArray(points);
            list.CopyTo(points, 0);
            if (points.Length > 1)
            {
                using (System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath())
                {
                    if (isSmooth)
                        path.AddCurve(points);
                    else
                        path.AddLines(points);

                    trendline.BorderInternal.Paint(path);
                }
            }
        }

        private static void GetXYValues(SeriesRender2007 aSeries, AxisRender2007 categoryAxis,  out double[] y, out double[] x)
        {
            AxisRender2007 valueAxis = (AxisRender2007)categoryAxis.GetOtherAxis();

            double minX = int.MaxValue;
            for (int i = 0; i < aSeries.PointsInternal.Count; i++)
            {
                ChartPointRender2007 lv_point = aSeries.PointsInternal.getInternalChartPoint(i);
                if (lv_point == null || lv_point.NotPlotted )
                    continue;
                if (lv_point.XNotPlotted)
                    continue;
                if (lv_point != null && (lv_point.IsXValueError || lv_point.YValueIsErrorNA) )
                    continue;
                if (lv_point.XValue < minX)
                    minX = lv_point.XValue;
            }
            int count = aSeries.PointsInternal.Count;
            for (int i = 0; i < aSeries.PointsInternal.Count; i++)
            {
                ChartPointRender2007 lv_point = aSeries.PointsInternal.getInternalChartPoint(i);
                if (lv_point == null || lv_point.NotPlotted || lv_point.XNotPlotted)
                    count--;
                else if (lv_point != null && ( lv_point.YValueIsErrorNA   || lv_point.YValueType == CellValueTypeChart.IsNull))
                    count--;
                else if (lv_point != null && 
                    (lv_point.IsXValueError || lv_point.XValueType == CellValueTypeChart.IsError || lv_point.XValueType == CellValueTypeChart.IsNull))
                    count--;
                else
                {
                }
            }

            y = new double[count];
            x = new double[count];
            int j = 0;
            for (int i = 0; i < aSeries.PointsInternal.Count; i++)
            {
                ChartPointRender2007 lv_point = aSeries.PointsInternal.getInternalChartPoint(i);
                if (lv_point != null && (lv_point.YValueIsErrorNA || lv_point.YValueType == CellValueTypeChart.IsNull) )
                  continue;
               
                if(lv_point != null && (lv_point.IsXValueError || lv_point.XValueType == CellValueTypeChart.IsError || lv_point.XValueType == CellValueTypeChart.IsNull) )
                    continue;

                if (lv_point != null && (!lv_point.NotPlotted) && (!lv_point.XNotPlotted))
                {
                    y[j] = lv_point.YValue;
                    if (valueAxis.IsLogarithmic)
                        y[j] = valueAxis.GetPowerValue(y[j]);
                    if (lv_point.XNotPlotted)
                        x[j] = minX;
                    else
                        x[j] = lv_point.XValue;
                    if (categoryAxis.IsLogarithmic)
                        x[j] = categoryAxis.GetPowerValue(x[j]);
                    j = j + 1;
                }
            }

        }

        private static void GetMinMaxXValuesForDisplay(SeriesRender2007 series, AxisRender2007 categoryAxis, 
            TrendlineRender2007 trendLine,  out double minValue, out double maxValue)
        {
            minValue = int.MaxValue;
            maxValue = int.MinValue;
            ChartPointCollectionRender2007 points = series.PointsInternal;
            bool isFirst = true;
            for (int i = 0; i < points.Count; i++)
            {
                ChartPointRender2007 lv_point = points.getInternalChartPoint(i);
                if (lv_point == null || lv_point.XNotPlotted)
                    continue;
                if(lv_point.IsXValueError ||lv_point.XValueType==CellValueTypeChart.IsNull)
                    continue;
                double tmp = lv_point.XValue;
                if (isFirst)
                {
                    minValue = tmp;
                    maxValue = tmp;
                    isFirst = false;
                }
                if (tmp < minValue)
                    minValue = tmp;
                if (tmp > maxValue)
                    maxValue = tmp;
            }
            if (isFirst)
            {
                minValue = 0;
                maxValue = 0;
            }
           
            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
            {
                DateTime minTime = UtilDrawing.GetDateTimeFromDouble(0,series.Chart.IsDate1904);
                double back = trendLine.Backward;
                if (categoryAxis.MajorUnitScale == TimeUnitChart.Months)
                    back = back * 30;
                else if (categoryAxis.MajorUnitScale == TimeUnitChart.Years)
                    back = back * 365;
                DateTime tmp = minTime.AddDays(back);
                minValue = minValue - UtilDrawing.GetDoubleFromDateTime(tmp, series.Chart.IsDate1904);

                DateTime maxTime = UtilDrawing.GetDateTimeFromDouble(0, series.Chart.IsDate1904);
                double forward = trendLine.Forward;
                if (categoryAxis.MajorUnitScale == TimeUnitChart.Months)
                    forward = forward * 30;
                else if (categoryAxis.MajorUnitScale == TimeUnitChart.Years)
                    forward = forward * 365;
                tmp = maxTime.AddDays(forward);
                maxValue = maxValue + UtilDrawing.GetDoubleFromDateTime(tmp, series.Chart.IsDate1904);
                
            }
            else
            {
               minValue = minValue - trendLine.Backward;
               maxValue = maxValue + trendLine.Forward;
            }
        }

        private static bool CheckChartEquationParam(double[] equationParam)
        {
            if (equationParam == null)
                return false;
            for (int i = 0; i < equationParam.Length; i++)
            {
                if (double.IsNaN(equationParam[i]))
                    return false;
            }
            return true;
        }

        private static double[] Linear(double[] y, double[] x, bool isSetIntercept, double intercept, out double R)
        {
            double[][] temV = new double[y.Length][];

            for (int i = 0; i < y.Length; i++)
            {
                temV[i] = new double[1] { x[i] };
            }
            object[][] result = null; ;
            if (isSetIntercept)
            {
                for (int i = 0; i < y.Length; i++)
                    y[i] = y[i] - intercept;
                result  = MathMatrixChart.Linest_false(y, temV);
            }
            else
                result = MathMatrixChart.Linest(y, temV);


            double[] linear = new double[result[0].Length];

            for (int i = 0; i < linear.Length; i++)
            {
                linear[i] = (double)result[0][i];
                if (i == linear.Length - 1 && isSetIntercept)
                    linear[i] = intercept;
            }
            R= (double)result[2][0];
            return linear;
        }

        private static double[] Linear(double[] y, double[] x, int order, 
            bool isSetIntercept, double intercept,  out double R)
        {
            double[][] temV = new double[x.Length][];

            if (order > x.Length - 1)
                order = x.Length - 1;

            for (int i = 0; i < x.Length; i++)
            {
                temV[i] = new double[order];

                temV[i][0] = x[i];
                for (int j = 1; j < order; j++)
                    temV[i][j] = x[i] * temV[i][j - 1];

            }
            object[][] result = null; ;
            if (isSetIntercept)
            {
                for (int i = 0; i < y.Length; i++)
                    y[i] = y[i] - intercept;
                result = MathMatrixChart.Linest_false(y, temV);
            }
            else
                result = MathMatrixChart.Linest(y, temV);


            double[] linear = new double[result[0].Length];

            for (int i = 0; i < linear.Length; i++)
            {
                linear[i] = (double)result[0][i];
                if (i == linear.Length - 1 && isSetIntercept)
                    linear[i] = intercept;
            }
            R = (double)result[2][0];
            return linear;
        }

        private static double[] Power(double[] y, double[] x, out double R)
        {
            for (int i = 0; i < y.Length; ++i)
            {
                y[i] = System.Math.Log(y[i]);
                x[i] = System.Math.Log(x[i]);
            }
            double[] power = Linear(y, x, false, 0, out R);
            power[1] = System.Math.Exp(power[1]);
            return power;
        }

        private static double[] Logarithmic(double[] y, double[] x, out double R)
        {
            for (int i = 0; i < y.Length; ++i)
            {
                x[i] = System.Math.Log(x[i]);
            }
            double [] loga=Linear(y, x, false, 0, out R);
            return loga;
        }

        private static double[] Exponetial(double[] y, double[] x, bool isSetIntercept, double intercept,  out double R)
        {
            for (int i = 0; i < y.Length; ++i)
            {
                y[i] = System.Math.Log(y[i]);
            }
            double i_InterceptTmp=0;
           
            if (isSetIntercept)
            {
                i_InterceptTmp=System.Math.Log(intercept);
              
            }
            double[] exponential = Linear(y, x, isSetIntercept, i_InterceptTmp, out R);
            if (isSetIntercept)
                exponential[1] = intercept;
            else
                exponential[1] = System.Math.Exp(exponential[1]);
            return exponential;
        }


        internal static void RenderTrendlineLabel(AbstractGraphics g, SeriesRender2007 aSeries)
        {


            bool isHor = false;
            if (aSeries.ResembleType == ChartTypeChart.Bar ||
                aSeries.ResembleType == ChartTypeChart.BarStacked ||
                aSeries.ResembleType == ChartTypeChart.Bar100PercentStacked)
            {
                isHor = true;
            }


            Rectangle plotArea = aSeries.Chart.PlotAreaInternal.ActualRect;
            SizeF availableSize = new SizeF(plotArea.Width * 0.87f, plotArea.Height);
            for (int i = 0; i < aSeries.TrendlinesInternal.Count; i++)
            {
                
                TrendlineRender2007 trendline = aSeries.TrendlinesInternal.GetInternalTrendline(i);

                if (trendline.IsCompletelyUnvisible)
                    continue;

                if (!CheckChartEquationParam(trendline.EquationParam))
                    continue;


                string labelText=null;
                if (trendline.DataLabelsInternal.Text == null)
                {
                    ArrayList strList = new ArrayList();
                    ArrayList strList2 = new ArrayList();

                    if (trendline.DisplayEquation)
                    {
                        double[] param = trendline.EquationParam;
                        string[] paramStr = GetFormatParam(aSeries.Chart, trendline.EquationParam, trendline);
                        switch (trendline.Type)
                        {
                            case TrendlineTypeChart.Linear:
                                labelText = "y = ";
                               
                                if(param.Length>=2 && param[0]==0 && param[1]==0)
                                    labelText = labelText + "0";
                               
                                else
                                {
                                    if (param[0] < 0)
                                        labelText = labelText + " -";
                                    if (System.Math.Abs(param[0]) == 1)
                                        labelText = labelText + "x";
                                    else
                                        labelText = labelText + paramStr[0] + "x";

                                    if (param[1] != 0)
                                    {
                                        if (param[1] > 0)
                                            labelText = labelText + " + ";
                                        else if (param[1] < 0)
                                            labelText = labelText + " - ";
                                        labelText = labelText + paramStr[1];
                                    }
                                }
                                if (param.Length == 2 && param[0]==0)
                                {
                                    labelText = "y = " + (param[1] < 0 ? "-" : "") + paramStr[1];
                                }
                                strList.Add(labelText);
                                break;
                            case TrendlineTypeChart.Exponential:
                                labelText = "y = ";

                                if (param[1] < 0)
                                    labelText = labelText + " -";
                                if (System.Math.Abs(param[1]) == 1)
                                    labelText = labelText + "e";
                                else
                                    labelText = labelText + paramStr[1] + "e";
                                strList.Add(labelText);
                                 
                                labelText = "";
                                if (param[0] < 0)
                                    labelText = labelText + " -";
                                if (System.Math.Abs(param[0]) == 1)
                                    labelText = labelText + "x";
                                else
                                    labelText = labelText + paramStr[0] + "x";
                                strList.Add(labelText);
                                break;
                            case TrendlineTypeChart.Logarithmic:
                                labelText = "y = ";
                                if (param[0] < 0)
                                    labelText = labelText + " -";
                                if (System.Math.Abs(param[0]) == 1)
                                    labelText = labelText + "Ln(x)";
                                else
                                    labelText = labelText + paramStr[0] + "Ln(x)";
                                if (param[1] != 0)
                                {
                                    if (param[1] > 0)
                                        labelText = labelText + " + ";
                                    else if (param[1] < 0)
                                        labelText = labelText + " - ";
                                    labelText = labelText + paramStr[1];
                                }
                                strList.Add(labelText);
                                break;
                            case TrendlineTypeChart.Polynomial:

                                bool isFirst = true;
                                for (int j = 0; j < param.Length - 2; j++)
                                {
                                    if (param[j] != 0)
                                    {
                                        if (isFirst)
                                        {
                                            labelText = "y = ";
                                            if (param[j] < 0)
                                                labelText = labelText + " -";
                                        }
                                        else
                                        {

                                            if (param[j] < 0)
                                                labelText = labelText + " - ";
                                            else
                                                labelText = labelText + " + ";
                                        }
                                    
                                        if (System.Math.Abs(param[j]) == 1)
                                            labelText = labelText + "x";
                                        else
                                            labelText = labelText + paramStr[j] + "x";

                                        strList.Add(labelText);
                                        strList.Add((param.Length - j - 1).ToString());
                                        labelText = "";
                                        isFirst = false;
                                    }
                                }

                                labelText = "";
                                if (param[param.Length - 2] != 0)
                                {
                                    if (isFirst)
                                    {
                                        labelText = "y = ";
                                        if (param[param.Length - 2] < 0)
                                            labelText = labelText + " -";
                                    }
                                    else
                                    {
                                        if (param[param.Length - 2] < 0)
                                            labelText = labelText + " - ";
                                        else
                                            labelText = labelText + " + ";
                                    }
                                  
                                        if (System.Math.Abs(param[param.Length - 2]) == 1)
                                            labelText = labelText + "x";
                                        else
                                            labelText = labelText + paramStr[param.Length - 2] + "x";

                                        strList.Add(labelText);
                                    
                                }

                                labelText = "";
                                if (param[param.Length - 1] != 0)
                                {
                                    if (param[param.Length - 1] > 0)
                                        labelText = labelText + " + ";
                                    else if (param[param.Length - 1] < 0)
                                        labelText = labelText + " - ";
                                    labelText = labelText + paramStr[param.Length - 1];
                                    strList.Add(labelText);
                                }
                                break;
                            case TrendlineTypeChart.Power:
                                labelText = "y = ";

                                if (param[1] < 0)
                                    labelText = labelText + " -";
                                if (System.Math.Abs(param[1]) == 1)
                                    labelText = labelText + "x";
                                else
                                    labelText = labelText + paramStr[1] + "x";
                                strList.Add(labelText);

                                labelText = "";
                                if (param[0] < 0)
                                    labelText = labelText + " -";
                                    labelText = labelText + paramStr[0];
                                strList.Add(labelText);
                                break;
                        }
                    }
                    if (trendline.DisplayRSquared)
                    {
                        labelText = "";
                        labelText = labelText + "R";
                        strList2.Add(labelText);
                        strList2.Add("2");
                        if (IsNa(trendline))
                        {
                            labelText = " = #N/A";
                        }
                        else
                        {
                            bool isSetFormat = true;
                            string format = "0.0000";
                            if (trendline.DataLabelsInternal.Format != "")
                            {
                                format = trendline.DataLabelsInternal.Format;
                                isSetFormat = false;
                                if (format.ToLower().Equals("general"))
                                {
                                    format = "0.0000";
                                    isSetFormat = true;
                                }
                            }
                            labelText = " = ";
                            string tmp = CellStringConverterChart.GetConvertedString(aSeries.Chart.FormatRelInfo, trendline.RSquaredParam, format);
                            if (isSetFormat)
                            {
                                double tmpValue = UtilDrawing.ParseToDouble(tmp, aSeries.Chart.FormatRelInfo);
                                if (tmpValue == 0)
                                {
                                    tmp = Aspose.Cells.Internal.Porting.PalFormatter.FormatEPlus(trendline.RSquaredParam, "0.00E+00");
                                    string[] tmps = tmp.Split('E');
                                    if (tmps.Length > 1)
                                    {
                                        tmp = RemoveZero(tmps[0]) + "E";
                                        for (int j = 1; j < tmps.Length; j++)
                                        {
                                            tmp = tmp + tmps[j];
                                        }
                                    }
                                }
                                else
                                {
                                    tmp = RemoveZero(tmp);
                                }
                            }
                            labelText = labelText + tmp;
                        }
                        strList2.Add(labelText);
                    }

                    string newText = "";
                    for (int j = 0; j < strList.Count; j++)
                        newText = newText + (string)strList[j];
                    string newText2 = "";
                    for (int j = 0; j < strList2.Count; j++)
                        newText2 = newText2 + (string)strList2[j];

                    ArrayList nameList = new ArrayList();
                    if (newText != "" || newText2 != "")
                    {
DataLabelsRender2007 dls = trendline.DataLabelsInternal;
                        dls.Text = newText +"\n"+ newText2;
                        Font newFont = new Font(dls.ChartFrameInternal.Font.FontFamily, dls.ChartFrameInternal.Font.Size * 0.7f);

                        SizeF aSize = new SizeF(0, 0);

                        TextAlignmentTypeChart newH = TextAlignmentTypeChart.Left;
                        TextAlignmentTypeChart newV = TextAlignmentTypeChart.Top;
                        if (strList.Count > 0)
                        {
                            if (strList.Count == 1)
                            {

                                Size tmp = TextHelperChart2007.GetExactTextBorderSize(g, newText, 0,
                                    dls.ChartFrameInternal.Font, availableSize, newH, newV, aSeries.Chart.IsCallByPdf);
                                aSize.Width = tmp.Width;
                                aSize.Height = tmp.Height;
                                RichCharactersChart richText = new RichCharactersChart(newText, dls.ChartFrameInternal.Font,
                                    dls.ChartFrameInternal.FontColor, 
                                    dls.ChartFrameInternal.FontEffect, RichTextTypeChart.Word, 0);
                                nameList.Add(richText);
                            }
                            else
                            {
                                float curWidth = 0;
                                float maxHeight = 0;
                                int end = strList.Count - 2;
                                if (strList.Count == 2)
                                    end = end + 1;
                                for (int j = 0; j < end; j = j + 2)
                                {
                                    SizeF signSize= SizeF.Empty;
                                    string tmpStr = (string)strList[j];

                                    SizeF tmpSize = TextHelperChart2007.GetExactTextSize(g, tmpStr, dls.ChartFrameInternal.Font);
                                    signSize.Width = tmpSize.Width;
                                    signSize.Height = tmpSize.Height;
                                    if (tmpSize.Height > maxHeight)
                                        maxHeight = tmpSize.Height;
                                    string tmpStr2 = (string)strList[j + 1];

                                    SizeF tmpSize2 = TextHelperChart2007.GetExactTextSize(g, tmpStr2, newFont);
                                    signSize.Width += tmpSize2.Width;
                                    if (curWidth + signSize.Width<= availableSize.Width)
                                    {
                                        curWidth = curWidth + signSize.Width;
                                    }
                                    else
                                    {
                                        if (curWidth > aSize.Width)
                                            aSize.Width = curWidth;
                                        aSize.Height = aSize.Height + maxHeight;
                                        curWidth = 0;
                                        maxHeight = 0;
                                    }
                                }
                                if (curWidth > aSize.Width)
                                    aSize.Width = curWidth;
                                aSize.Height = aSize.Height + maxHeight;

                                if (strList.Count > 2)
                                {
                                    float tmpWidth = aSize.Width;
                                    if (strList.Count % 2 == 0)
                                    {
                                        string tmpStr = (string)strList[strList.Count - 2];
                                        SizeF tmpSize = TextHelperChart2007.GetExactTextSize(g, tmpStr, dls.ChartFrameInternal.Font);
                                        if (tmpWidth + tmpSize.Width <= availableSize.Width)
                                        {
                                            aSize.Width = aSize.Width + tmpSize.Width;
                                            tmpWidth = aSize.Width;
                                        }
                                        else
                                        {
                                            aSize.Height = aSize.Height + tmpSize.Height;
                                            tmpWidth = tmpSize.Width;
                                        }
                                    }
                                    string tmpStr2 = (string)strList[strList.Count - 1];

                                    SizeF tmpSize2 = TextHelperChart2007.GetExactTextSize(g, tmpStr2, dls.ChartFrameInternal.Font);

                                    if (tmpWidth + tmpSize2.Width <= availableSize.Width)
                                    {
                                        if (tmpWidth + tmpSize2.Width > aSize.Width)
                                            aSize.Width = tmpWidth + tmpSize2.Width;
                                    }
                                    else
                                    {
                                        aSize.Height = aSize.Height + tmpSize2.Height;
                                    }

                                }

                            }

                        }

                        SizeF aSize2 = new SizeF(0, 0);
                     
                        if (strList2.Count > 0)
                        {
                            string tmpStr = (string)strList2[0];
                            
                            SizeF tmpSize = TextHelperChart2007.GetExactTextSize(g, tmpStr, dls.ChartFrameInternal.Font);
                            aSize2.Width = aSize2.Width + tmpSize.Width;
                            aSize2.Height = aSize2.Height + tmpSize.Height;
                            string tmpStr2 = (string)strList2[1];
                          
                            SizeF tmpSize2 = TextHelperChart2007.GetExactTextSize(g, tmpStr2, newFont);
                            aSize2.Width = aSize2.Width + tmpSize2.Width;
                            string tmpStr3 = (string)strList2[2];

                            SizeF tmpSize3 = TextHelperChart2007.GetExactTextSize(g, tmpStr3, dls.ChartFrameInternal.Font);
                            aSize2.Width = aSize2.Width + tmpSize3.Width;
                        }

                        Size ts = TextHelperChart2007.GetExactTextBorderSize(g, newText, 0,
                                   dls.ChartFrameInternal.Font, availableSize, newH, newV, aSeries.Chart.IsCallByPdf);
                        float distant = 0;
                        distant =(float) ts.Height / 10;
                        if (strList.Count > 1)
                          
                            aSize.Height = aSize.Height + distant;

                        float distant2 = 0;
                        distant2 = ts.Height / 10f;
                        if (strList2.Count > 0)
                            
                            aSize2.Height = aSize2.Height + distant2;
                        float aWidth = aSize.Width > aSize2.Width ? aSize.Width : aSize2.Width;
                        float aHeight = aSize.Height + aSize2.Height;
                        RectangleF aRectangle = new RectangleF(trendline.DefautLabelPoint.X - aWidth - 8,
                            trendline.DefautLabelPoint.Y - aHeight / 2, aWidth, aHeight);

                        if (isHor)
                            aRectangle = new RectangleF(trendline.DefautLabelPoint.X - aWidth / 2, trendline.DefautLabelPoint.Y + 10, aWidth, aHeight);

                        double[] tmpParams = trendline.EquationParam;
                        if (tmpParams.Length >= 2 && tmpParams[0]==0 && tmpParams[1]==0)
                            aRectangle = new RectangleF(trendline.DefautLabelPoint.X - aWidth - 8,
                                trendline.DefautLabelPoint.Y - aHeight, aWidth, aHeight);


                        if (aRectangle.Y < plotArea.Y+8)
                            aRectangle.Y = plotArea.Y+8;

                        dls.ChartFrameInternal.DefaultRect = Rectangle.Round(aRectangle);
                        dls.ChartFrameInternal.SetActualRect();
                        RectangleF outArea = new RectangleF(dls.ChartFrameInternal.ActualRect.X, dls.ChartFrameInternal.ActualRect.Y,
                            dls.ChartFrameInternal.ActualRect.Width, dls.ChartFrameInternal.ActualRect.Height);
                        trendline.BorderInternal.Chart.FixLayoutArea(ref outArea);

                        RectangleF aFrame = outArea;


                        dls.ChartFrameInternal.AreaInternal.Paint(aFrame);
                        dls.ChartFrameInternal.BorderInternal.Paint(aFrame);

                        PointF aLocation = outArea.Location;

                        float tmpVLeft = 0;
                        float tmpVRight = 0;
                        if (aSize.Width > aSize2.Width)
                            tmpVRight = (aSize.Width - aSize2.Width) / 2;
                        else
                            tmpVLeft = (aSize2.Width - aSize.Width) / 2;

                        SolidBrush fontBrush = new SolidBrush(dls.ChartFrameInternal.FontColor);
                        if (strList.Count > 0)
                        {
                            if (strList.Count == 1)
                            {
                                g.DrawString(newText, dls.ChartFrameInternal.Font, fontBrush,
                                    aLocation);
                            }
                            else
                            {
                                aLocation.X = aLocation.X + tmpVLeft;
                                aLocation.Y = aLocation.Y + distant;
                                float aX = aLocation.X;
                                SizeF aSign = SizeF.Empty;
                                if (strList.Count > 2)
                                {
                                    string tmpStr2 = (string)strList[1];
                                    
                                    aSign = TextHelperChart2007.GetExactTextSize(g, tmpStr2, newFont);
                                }
                                float tmpSum = 0;
                                float maxHeight = 0;
                                ArrayList tmpList = new ArrayList();
                                int end = strList.Count - 2;
                                if (strList.Count == 2)
                                    end = end + 1;
                                for (int j = 0; j < end; j = j + 2)
                                {
                                    if (j != 0)
                                        aLocation.X = aLocation.X + aSign.Width;
                                    SizeF sSize = SizeF.Empty;

                                    string tmpStr = (string)strList[j];
                                    RichCharactersChart tmpRText = new RichCharactersChart(tmpStr, dls.ChartFrameInternal.Font, 
                                        dls.ChartFrameInternal.FontColor, new FontEffectChart(), RichTextTypeChart.Word, 0);
                                    tmpRText.RectOut.X = aLocation.X;
                                    tmpRText.RectOut.Y = aLocation.Y;
                                   
                                    SizeF tmpSize = TextHelperChart2007.GetExactTextSize(g, tmpStr, dls.ChartFrameInternal.Font);
                                    if (tmpSize.Height > maxHeight)
                                        maxHeight = tmpSize.Height;
                                    aLocation.X = aLocation.X + tmpSize.Width;

                                    string tmpStr2 = (string)strList[j + 1];
                             
                                    SizeF tmpSize2 = TextHelperChart2007.GetExactTextSize(g, tmpStr2, newFont);

                                    RichCharactersChart tmpRText2 = new RichCharactersChart(tmpStr2, newFont, 
                                        dls.ChartFrameInternal.FontColor, new FontEffectChart(), RichTextTypeChart.Word, 0);
                                    tmpRText2.RectOut.X = aLocation.X;
                                    tmpRText2.RectOut.Y = aLocation.Y;
                                    if (tmpSum + tmpSize.Width + tmpSize2.Width <= aSize.Width)
                                    {
                                        tmpList.Add(tmpRText);
                                        tmpList.Add((RichCharactersChart)tmpRText2);
                                        tmpSum += tmpSize.Width + tmpSize2.Width;
                                    }
                                    else
                                    {
                                        float nextLength = (aSize.Width - tmpSum) / 2;
                                        for (int k = 0; k < tmpList.Count; k++)
                                        {
                                            RichCharactersChart rt = (RichCharactersChart)tmpList[k];

                                            PointF aLoc = rt.RectOut.Location;
                                            aLoc.X = aLoc.X + nextLength;
                                            using (SolidBrush rtBrush = new SolidBrush(rt.FontColor))
                                                g.DrawString(rt.Text, rt.Font, rtBrush, aLoc);
                                        }
                                        tmpList.Clear();
                                        aLocation.X = aX;
                                        aLocation.Y = aLocation.Y + maxHeight;
                                        tmpRText.RectOut.X = aLocation.X;
                                        tmpRText.RectOut.Y = aLocation.Y;
                                        tmpList.Add(tmpRText);
                                        aLocation.X = aLocation.X + tmpSize.Width;
                                        tmpRText2.RectOut.X = aLocation.X;
                                        tmpRText2.RectOut.Y = aLocation.Y;
                                        tmpList.Add(tmpRText2);
                                        tmpSum = tmpSize.Width + tmpSize2.Width;
                                        maxHeight = 0;

                                    }
                                }
                                if (strList.Count > 2)
                                {
                                    if (strList.Count % 2 == 0)
                                    {
                                        string tmpStr = (string)strList[strList.Count - 2];
                                  
                                        SizeF tmpSize = TextHelperChart2007.GetExactTextSize(g, tmpStr, dls.ChartFrameInternal.Font);

                                        RichCharactersChart tmpRText = new RichCharactersChart(tmpStr, dls.ChartFrameInternal.Font,
                                            dls.ChartFrameInternal.FontColor, new FontEffectChart(), RichTextTypeChart.Word, 0);

                                        if (tmpSum + tmpSize.Width <= aSize.Width)
                                        {
                                            tmpRText.RectOut.X = aLocation.X;
                                            tmpRText.RectOut.Y = aLocation.Y;
                                            tmpList.Add(tmpRText);
                                            aLocation.X = aLocation.X + tmpSize.Width;
                                            tmpSum += tmpSize.Width;
                                        }
                                        else
                                        {
                                            float nextLength = (aSize.Width - tmpSum) / 2;
                                            for (int k = 0; k < tmpList.Count; k++)
                                            {
                                                RichCharactersChart rt = (RichCharactersChart)tmpList[k];

                                                PointF aLoc = rt.RectOut.Location;
                                                aLoc.X = aLoc.X + nextLength;
                                                using (SolidBrush rtBrush = new SolidBrush(rt.FontColor))
                                                    g.DrawString(rt.Text, rt.Font, rtBrush, aLoc);
                                            }
                                            tmpList.Clear();
                                            aLocation.Y = aLocation.Y + tmpSize.Height;
                                            aLocation.X = aX;
                                            tmpRText.RectOut.X = aLocation.X;
                                            tmpRText.RectOut.Y = aLocation.Y;
                                            tmpList.Add(tmpRText);
                                            aLocation.X = aLocation.X + tmpSize.Width;
                                            tmpSum = tmpSize.Width;

                                        }
                                    }
                                    string tmpStr2 = (string)strList[strList.Count - 1];
                            
                                    SizeF tmpSize2 = TextHelperChart2007.GetExactTextSize(g, tmpStr2, dls.ChartFrameInternal.Font);

                                    RichCharactersChart tmpRText2 = new RichCharactersChart(tmpStr2, dls.ChartFrameInternal.Font,
                                        dls.ChartFrameInternal.FontColor, new FontEffectChart(), RichTextTypeChart.Word, 0);
 
                                    if (tmpSum + tmpSize2.Width <= aSize.Width)
                                    {
                                        tmpRText2.RectOut.X = aLocation.X;
                                        tmpRText2.RectOut.Y = aLocation.Y;
                                        tmpList.Add(tmpRText2);
                                        aLocation.X = aLocation.X + tmpSize2.Width;
                                        tmpSum = tmpSum + tmpSize2.Width;
                                    }
                                    else
                                    {
                                        float nextLength = (aSize.Width - tmpSum) / 2;
                                        for (int k = 0; k < tmpList.Count; k++)
                                        {
                                            RichCharactersChart rt = (RichCharactersChart)tmpList[k];

                                            PointF aLoc = rt.RectOut.Location;
                                            aLoc.X = aLoc.X + nextLength;
                                            using (SolidBrush rtBrush = new SolidBrush(rt.FontColor))
                                                g.DrawString(rt.Text, rt.Font, rtBrush, aLoc);
                                        }
                                        tmpList.Clear();
                                        aLocation.Y = aLocation.Y + tmpSize2.Height;
                                        aLocation.X = aX;
                                        tmpRText2.RectOut.X = aLocation.X;
                                        tmpRText2.RectOut.Y = aLocation.Y;
                                        tmpList.Add(tmpRText2);
                                        aLocation.X = aLocation.X + tmpSize2.Width;
                                        tmpSum = tmpSize2.Width;

                                    }

                                }
                                if (tmpList.Count > 0)
                                {
                                    float nextLength = (aSize.Width - tmpSum) / 2;
                                    for (int k = 0; k < tmpList.Count; k++)
                                    {
                                        RichCharactersChart rt = (RichCharactersChart)tmpList[k];

                                        PointF aLoc = rt.RectOut.Location;
                                        aLoc.X = aLoc.X + nextLength;
                                        using (SolidBrush rtBrush = new SolidBrush(rt.FontColor))
                                            g.DrawString(rt.Text, rt.Font, rtBrush, aLoc);
                                    }
                                    tmpList.Clear();
                                }
                            }
                        }
                        if (strList2.Count > 0)
                        {
                            aLocation.X = outArea.X;
                            aLocation.Y = outArea.Y + aSize.Height;
                            aLocation.X = aLocation.X + tmpVLeft;
                            aLocation.Y = aLocation.Y + distant2;

                            string tmpStr = (string)strList2[0];
                            g.DrawString(tmpStr, dls.ChartFrameInternal.Font, fontBrush,
                                aLocation);
                        
                            SizeF tmpSize = TextHelperChart2007.GetExactTextSize(g, tmpStr, dls.ChartFrameInternal.Font);
                            aLocation.X = aLocation.X + tmpSize.Width;
                            aLocation.Y = aLocation.Y - distant2;

                            string tmpStr2 = (string)strList2[1];
                            g.DrawString(tmpStr2, newFont, fontBrush,
                                aLocation);
                            if (strList2.Count > 2)
                            {
                         
                                SizeF tmpSize2 = TextHelperChart2007.GetExactTextSize(g, tmpStr2, newFont);
                                aLocation.X = aLocation.X + tmpSize2.Width;
                                aLocation.Y = aLocation.Y + distant2;
                                string tmpStr3 = (string)strList2[2];
                                g.DrawString(tmpStr3, dls.ChartFrameInternal.Font, fontBrush,
                                    aLocation);

                            }
                        }
                        fontBrush.Dispose();
                        newFont.Dispose();
                    }
                }
                else
                {
                    labelText = trendline.DataLabelsInternal.Text;

                    if (trendline.DataLabelsInternal.IsRichText)
                    {
                        DataLabelsRender2007 dls = trendline.DataLabelsInternal;

                        SizeF chartSize = new SizeF(trendline.BorderInternal.Chart.Width, trendline.BorderInternal.Chart.Height);

                        SizeF size = UtilDrawing.MeasureString(g, aSeries.Chart.IsCallByPdf, labelText, dls.ChartFrameInternal.Font);

                        dls.ChartFrameInternal.Width =(int)size.Width +( DataLabelsHelperChart2007.FrameBlank+1)*2;
                        dls.ChartFrameInternal.Height = (int)size.Height;
                        Size aSize = new Size(dls.ChartFrameInternal.Width, dls.ChartFrameInternal.Height);

                        Rectangle aRectangle = new Rectangle((int)trendline.DefautLabelPoint.X - aSize.Width - 8,
                                (int)trendline.DefautLabelPoint.Y - aSize.Height / 2, aSize.Width, aSize.Height);
                        if (isHor)
                            aRectangle = new Rectangle((int)trendline.DefautLabelPoint.X - aSize.Width / 2,
                                (int)trendline.DefautLabelPoint.Y + 10, aSize.Width, aSize.Height);

                        dls.ChartFrameInternal.DefaultRect = new Rectangle(aRectangle.X, aRectangle.Y, aRectangle.Width, aRectangle.Height);
                        dls.ChartFrameInternal.SetActualRect();
                        
                        RectangleF aRRect = new RectangleF(dls.ChartFrameInternal.ActualRect.X,
                            dls.ChartFrameInternal.ActualRect.Y, dls.ChartFrameInternal.Width, dls.ChartFrameInternal.ActualRect.Height);

                        DrawRichText(g, aRRect, dls);
                       
                    }
                    else if (labelText != "")
                    {
                        DataLabelsRender2007 dls = trendline.DataLabelsInternal;
                        SizeF chartSize = new SizeF(trendline.BorderInternal.Chart.Width, trendline.BorderInternal.Chart.Height);
                        Size aSize = TextHelperChart2007.GetTextBorderSize(g, labelText, dls.Rotation, dls.ChartFrameInternal.Font,
                            chartSize, dls.TextHorizontalAlignment,
                            dls.TextVerticalAlignment, dls.VertType, aSeries.Chart.IsCallByPdf);
                        Rectangle aRectangle = new Rectangle((int)trendline.DefautLabelPoint.X - aSize.Width - 8,
                                (int)trendline.DefautLabelPoint.Y - aSize.Height / 2, aSize.Width, aSize.Height);
                        if (isHor)
                            aRectangle = new Rectangle((int)trendline.DefautLabelPoint.X - aSize.Width / 2,
                               (int)trendline.DefautLabelPoint.Y + 10, aSize.Width, aSize.Height);

                        dls.ChartFrameInternal.DefaultRect = new Rectangle(aRectangle.X, aRectangle.Y, aRectangle.Width, aRectangle.Height);
                        dls.ChartFrameInternal.SetActualRect(); 
                        
                        RectangleF aRRect = new RectangleF(dls.ChartFrameInternal.ActualRect.X,
                        dls.ChartFrameInternal.ActualRect.Y, dls.ChartFrameInternal.ActualRect.Width, dls.ChartFrameInternal.ActualRect.Height);

                        trendline.BorderInternal.Chart.FixLayoutArea(ref aRRect);
                        RectangleF outArea = aRRect;
                        RectangleF aFrame = outArea;
                        aFrame.Inflate(0,4);
                        dls.ChartFrameInternal.AreaInternal.Paint(aFrame);
                        dls.ChartFrameInternal.BorderInternal.Paint(aFrame);
                        DataLabelsHelperChart2007.RenderLabel(aSeries.Chart, dls, Rectangle.Round(aRRect), labelText,
                            dls.Rotation, dls.ChartFrameInternal.Font, dls.ChartFrameInternal.FontColor,
                            dls.TextHorizontalAlignment, dls.TextVerticalAlignment);
                    }
 
                }
            }
 
        }

        private static bool IsNa(TrendlineRender2007 trendline)
        {
            double[] param = trendline.EquationParam;
            if (param.Length == 2 && param[0]==0)
                return true;
            else if (param.Length >= 2 && param[0]==0 && param[1]==0 )
                return true;
            else
                return false;
        }
        private static void DrawRichText(AbstractGraphics g, RectangleF rect, DataLabelsRender2007 dls)
        {

RichAlignmentChart align = new RichAlignmentChart();
            align.TextHorizontalAlignment = TextHelperChart2007.GetStringAlignment(dls.TextHorizontalAlignment);
            align.TextVerticalAlignment = TextHelperChart2007.GetStringAlignment(dls.TextVerticalAlignment);
            RichTextChart richText = new RichTextChart(rect, align, dls.RichCharactersList, dls.ChartFrameInternal.Font, dls.IsRtl, true);

            richText.TextOpt = dls.CellFont;
            richText.warningCallback = dls.ChartFrameInternal.Chart.ImageOptions.WarningCallback;
            richText.Render(g, dls.ChartFrameInternal.Chart.IsCallByPdf);


        }

        private static string[] GetFormatParam(ChartRender2007 chart,double[] param, TrendlineRender2007 trendline)
        {

            bool isSetFormat = true;
            string format = "0.0000";
            if (trendline.DataLabelsInternal.Format != "")
            {
                format = trendline.DataLabelsInternal.Format;
                isSetFormat = false;
                if (format.ToLower().Equals("general"))
                {
                    format = "0.0000";
                    isSetFormat = true;
                }
            }
            string[] tmp1 = new string[param.Length];
            for (int i = 0; i < param.Length; i++)
            {
                if (isSetFormat)
                {
                    format = "0.0000";
                    double tmp2 = System.Math.Abs(param[i]);
                    if (tmp2 > 10 && tmp2 < 100)
                        format = "0.000";
                    else if (tmp2 > 100 && tmp2 < 1000)
                        format = "0.00";
                    else if (tmp2 > 1000 && tmp2 < 10000)
                        format = "0.0";
                    else if (tmp2 > 10000)
                        format = "0";
                }
                tmp1[i] = CellStringConverterChart.GetConvertedString(chart.FormatRelInfo, System.Math.Abs(param[i]), format);
                if (isSetFormat)
                {
                    double tmpValue = UtilDrawing.ParseToDouble(tmp1[i], chart.FormatRelInfo);
                    if (tmpValue == 0)
                    {
                        tmp1[i] = Aspose.Cells.Internal.Porting.PalFormatter.FormatEPlus(System.Math.Abs(param[i]), "0.00E+00");
                        string[] tmps = tmp1[i].Split('E');
                        if (tmps.Length > 1)
                        {
                            tmp1[i] = RemoveZero(tmps[0]) + "E";
                            for (int j = 1; j < tmps.Length; j++)
                            {
                                tmp1[i] = tmp1[i] + tmps[j];
                            }
                        }
                    }
                    else  if (System.Math.Abs(tmpValue) >= 1000000)
                    {
                        tmp1[i] = Aspose.Cells.Internal.Porting.PalFormatter.FormatEPlus(System.Math.Abs(param[i]), "0E+00");
                        string[] tmps = tmp1[i].Split('E');
                        if (tmps.Length > 1)
                        {
                            tmp1[i] = RemoveZero(tmps[0]) + "E";
                            for (int j = 1; j < tmps.Length; j++)
                            {
                                tmp1[i] = tmp1[i] + tmps[j];
                            }
                        }
                    }
                    else
                    {
                        tmp1[i] = RemoveZero(tmp1[i]);
                    }
                }

            }
            return tmp1;
        }
        private static string RemoveZero(string val)
        {
            if (val == null || val == "")
                return "";
            char c_Temp =Convert.ToChar(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            if (val.IndexOf(c_Temp) < 0)
                return val;
            int i_EndIndex = val.Length - 1;
            char c_TmpEndChar = val[i_EndIndex];
            while (c_TmpEndChar == '0' || c_TmpEndChar == c_Temp)
            {
                i_EndIndex--;

                if (c_TmpEndChar == c_Temp || i_EndIndex < 0)
                    break;
                c_TmpEndChar = val[i_EndIndex];
            }
            return val.Substring(0, i_EndIndex + 1);
        }
    }


}
#endif
