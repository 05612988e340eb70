/*
 * Works out the bounds, major step and tick values of a chart value axis. CalculateMaxMinValue
 * starts from the data minimum and maximum and pads them for bubble series. It then picks a step
 * and bounds according to the sign of the data and whether the axis minimum, maximum and major
 * unit are automatic. It sets a direction code (1 anchors ticks at the top bound, 2 at the bottom
 * bound, 3 at zero) and may write MinValue or MaxValue back onto the axis. GetYScale takes such a
 * step, bounds and direction and fills a tick list that runs from the top value down, trimming end
 * ticks that overshoot the original data range.
 */
using System;
using System.Collections;
using System.Drawing;

namespace Aspose.Cells.Rendering
{
	internal partial struct Chart2DHelperChart2007
	{

		/// <summary>
		/// Reads and overwrites most of its ref arguments. calculateMinValue and calculateMaxValue
		/// receive the drawn bounds, step the major unit and direction the anchoring code. minValue
		/// and maxValue may be clamped to fixed axis bounds, and the original values may be widened
		/// for bubble data. The branch taken depends first on whether the major unit is automatic
		/// and then on the signs of the data.
		/// </summary>
		private static void CalculateMaxMinValue(ref double calculateMaxValue, ref double calculateMinValue, ref double minValue, ref double maxValue,ref double step,ref int direction,AxisRender2007 axis,bool isDisplayAxisSameAsBar ,ref double originalMaxValue,ref double originalMinValue,bool originalIsAutoMax,bool originalIsAutoMin,SeriesRender2007 firstSeries,Rectangle squarePlotRect,bool enlarge)
		{
			double tmpMin,tmpMax,minStep,maxStep;

			// The three range branches below run only when the rounded maximum and minimum differ.
			// When they round to the same value, the bounds stay as the scale calculation and the
			// direction step set them.
			double Mround = UtilDrawing.MathRound(maxValue,UtilDrawing.GetDecuple(maxValue));
			double mround = UtilDrawing.MathRound(minValue,UtilDrawing.GetDecuple(minValue));

            if (axis.IsAutoMajorUnit)
            {
                GetYScale(minValue, out minStep, out tmpMin);
                // Each call yields a candidate step and a rounded bound for one end of the data.
                // The larger step by magnitude is kept, so the step suits whichever end has the
                // wider scale.
                GetYScale(maxValue, out maxStep, out tmpMax, enlarge);
                if (Math.Abs(maxStep) > Math.Abs(minStep))
                {
                    step = Math.Abs(maxStep);
                }
                else
                {
                    step = Math.Abs(minStep);
                }

                bool hasBubbleType = false;
                // Starts true only when there is more than one series, and any non-bubble series
                // clears it. A single bubble series therefore never counts as bubble-only.
                bool onlyBubbleType = axis.Chart.NSeries.Count > 1;


                for (int i = 0; i < axis.Chart.NSeries.Count; i++)
                {
                    SeriesRender series = axis.Chart.NSeries[i];
                    if (series.Type == ChartTypeChart.Bubble)
                    {
                        hasBubbleType = true;
                        continue;
                    }
                    onlyBubbleType = false;
                }

                if (hasBubbleType)
                {
                    if (axis.IsCombineScatter || axis.Chart.CategoryAxisInternal.IsCombineScatter)
                    {
                        double step1;
                        // Pads both ends for bubbles combined with scatter. The pad is a full step
                        // when the rounded bound is within one step of the data, otherwise half a
                        // step. Example: with step 10, tmpMax 105 and maxValue 100, the gap 5 is
                        // below 10, so all three maximums grow by 10 and tmpMax becomes 115. The
                        // original maximum moves too, so later tick trimming sees the padded
                        // range.
                        if (tmpMax - maxValue < step)
                        {
                            step1 = step;
                        }
                        else
                        {
                            step1 = step / 2;
                        }
                        tmpMax += step1;
                        maxValue = maxValue + step1;
                        originalMaxValue = originalMaxValue + step1;

                        double step2;

                        if (tmpMin - minValue < step)
                        {
                            step2 = step;
                        }
                        else
                        {
                            step2 = step / 2;
                        }
                        tmpMin -= step2;
                        minValue = minValue - step2;
                        originalMinValue = originalMinValue - step2;

                    }
                    else if (onlyBubbleType && tmpMax - maxValue < step * 0.99 && tmpMax - maxValue > step / 2 && minValue < tmpMin && NeedAddStep(minValue, tmpMin))
                    {
                        // Bubble-only charts get one extra step on top when the rounded maximum
                        // sits between half a step and 0.99 of a step above the data. Example:
                        // with step 10, tmpMax 100 and maxValue 93, the gap is 7, so tmpMax
                        // becomes 110.
                        tmpMax += step;
                        maxValue = maxValue + step;
                        originalMaxValue = originalMaxValue + step;
                    }
                }

                //Assign the minimum and maximum values.
                calculateMinValue = minValue < tmpMin ? minValue : tmpMin;
                // The bounds start as the wider of the data and the rounded scale bounds. The sign
                // branches below may replace them.
                calculateMaxValue = maxValue > tmpMax ? maxValue : tmpMax;

                //Find the minimum and maximum to be shown in graph.
                if (Mround != mround && maxValue > 0 && minValue > 0)
                {
                    // All-positive data. When the minimum is at least five times the value
                    // computed here from the two ends, the data sit far from zero. The axis then
                    // starts near the data instead of at zero.
                    double reduceValue = UtilDrawing.Reduce2Double(maxValue, minValue);
                    double tmp1, tmp2;
                    GetYScale(reduceValue, out tmp1, out tmp2, enlarge);
                    if ((minValue / reduceValue) >= 5)
                    {
                        if (!axis.IsAutoMaximum)
                        {
                            // With a fixed maximum, the bottom starts one scale length below the
                            // minimum. For Y or X2 axes of scatter charts it then climbs by scale
                            // steps while it stays below the minimum, so it ends within one step
                            // of the data.
                            calculateMaxValue = maxValue;
                            calculateMinValue = minValue - tmp2;
                            if ((axis.AxisType == AxisTypeChart.Y || axis.AxisType == AxisTypeChart.X2) && firstSeries.ResembleType == ChartTypeChart.Scatter)
                            {
                                while (calculateMinValue + tmp1 < minValue)
                                {
                                    calculateMinValue = calculateMinValue + tmp1;
                                }
                            }
                        }
                        else
                        {
                            // With an automatic maximum, the top becomes one scale length above
                            // the minimum. The bottom is halved from the value computed from the
                            // minimum and that length.
                            calculateMinValue = UtilDrawing.Reduce2Double(minValue, tmp2) / 2;

                            calculateMaxValue = minValue + tmp2;
                        }
                        step = Math.Abs(tmp1);
                        if (axis.AxisType == AxisTypeChart.Y || axis.AxisType == AxisTypeChart.X2)
                        {
                            // Value axes tolerate up to nine steps across the data before AddStep
                            // coarsens the step. Other axes tolerate eight.
                            if (((UtilDrawing.Reduce2Double(maxValue, minValue)) / step) >= 9)
                            {
                                AddStep(ref step);
                            }
                        }
                        else
                        {
                            if ((UtilDrawing.Reduce2Double(maxValue, minValue) / step) >= 8)
                            {
                                AddStep(ref step);
                            }
                        }

                        int decuple = UtilDrawing.GetDecuple(step);

                        double resultVal = 0;
                        // This is the minimum lowered by half the data span, floored to a multiple
                        // of step. Example: with min 100, max 110 and step 2, (300 - 110) / 4 =
                        // 47.5 floors to 47, giving 94.
                        resultVal = UtilDrawing.MathRound(Math.Floor((3 * minValue - maxValue) / (2 * step)) * step, decuple);
                        if (axis.IsAutoMinimum && axis.IsAutoMaximum)
                        {
                            if (axis.AxisType == AxisTypeChart.Y || axis.AxisType == AxisTypeChart.X2)
                            {
                                // Climbs back toward the original minimum so no more than one
                                // empty step is left below the data. It stops at zero.
                                while (UtilDrawing.Reduce2Double(originalMinValue, resultVal) > step && resultVal != 0)
                                {
                                    resultVal += step;
                                }
                            }
                            else if (firstSeries.IsXValueSeries)
                            {
                                // X-value axes try a tighter bottom only when the range already
                                // spans enough steps: 11, or 6 for scatter. The tighter bottom is
                                // accepted only if a trial AdjustStepForGeneralChart call on a
                                // copy of the step leaves the step unchanged.
                                int enoughScale = 11;
                                if (firstSeries.ResembleType == ChartTypeChart.Scatter)
                                    enoughScale = 6;

                                if (UtilDrawing.Reduce2Double(calculateMaxValue, resultVal) / step >= enoughScale)
                                {
                                    double newResultVal = resultVal;
                                    while (UtilDrawing.Reduce2Double(originalMinValue, newResultVal) > step && newResultVal != 0)
                                    {
                                        newResultVal += step;
                                    }

                                    double newStep = step;
                                    AdjustStepForGeneralChart(axis, newResultVal, calculateMaxValue, ref newStep, 2, originalMaxValue, originalMinValue, originalIsAutoMax, originalIsAutoMin, true, firstSeries, squarePlotRect);
                                    if (newStep == step)
                                        resultVal = newResultVal;
                                }
                            }
                            // Only when both bounds are automatic is the new bottom stored on the
                            // axis itself.
                            axis.MinValue = resultVal;

                            calculateMinValue = resultVal;
                        }
                    }
                    else
                    {
                        // Data near zero relative to the span. An automatic minimum drops to zero.
                        if (axis.IsAutoMinimum)
                        {
                            calculateMinValue = 0;
                        }

                        if (axis.IsAutoMinimum && axis.IsAutoMaximum)
                        {
                            axis.MinValue = 0;
                        }
                        else if (!axis.IsAutoMinimum && axis.IsAutoMaximum)
                        {
                            // A fixed minimum with an automatic maximum puts the top at the first
                            // step above maxValue, counted from the bottom. Example: with bottom
                            // 0, step 20 and max 50, the top is 60. Because the test is <=, a max
                            // of exactly 60 gives 80.
                            step = Math.Abs(tmp1);
                            double numTmp;
                            numTmp = calculateMinValue;
                            while (numTmp <= maxValue)
                            {
                                numTmp += step;
                            }
                            calculateMaxValue = numTmp;
                        }
                    }
                }
                else if (Mround != mround && maxValue < 0 && minValue < 0)
                {
                    ChartRender2007 chart = axis.Chart;
                    // When the first two series sit on different axes and both rounded bounds are
                    // the same negative value, the range is reset to run from that value up to
                    // zero.
                    if (chart.NSeries.Count > 1 && !(chart.NSeries[0].PlotOnSecondAxis == (chart.NSeries[1].PlotOnSecondAxis)))
                    {
                        if (tmpMin == tmpMax && tmpMin < 0)
                        {
                            minValue = tmpMax;
                            maxValue = 0;
                        }
                    }
                    // Here both ends are negative, so the span and the minimum are both negative
                    // and their ratio is positive. Example: min -110 and max -100 give -10 and a
                    // ratio of 11, which takes the far-from-zero branch.
                    double reduceValue = minValue - maxValue;
                    double tmp1, tmp2;
                    GetYScale(reduceValue, out tmp1, out tmp2);
                    if ((minValue / reduceValue) >= 5)
                    {
                        calculateMaxValue = maxValue - tmp2 / 2;
                        calculateMinValue = maxValue + tmp2;

                        step = Math.Abs(tmp1);

                        if (((maxValue - minValue) / step) >= 8)
                        {
                            AddStep(ref step);
                        }
                        int decuple = UtilDrawing.GetDecuple(step);
                        int decuple1 = UtilDrawing.GetDecuple(maxValue);
                        if (decuple1 > decuple)
                        {
                            decuple = decuple1;
                        }
                        double resultVal = 0;
                        // The walk normally starts at zero. For a top more than 10000 steps from
                        // zero it starts three steps above the top, which keeps the loop below
                        // short.
                        if (Math.Abs(calculateMaxValue / step) > 10000)
                        {
                            resultVal = (calculateMaxValue / step + 3) * step;
                        }
                        // Steps down until the value is no more than three steps above maxValue.
                        // Example: with max -100 and step 5, the walk stops at -85, because -85 -
                        // 15 is not greater than -100.
                        while (resultVal - 3 * step > maxValue)
                        {
                            resultVal = UtilDrawing.MathRound(resultVal, decuple);
                            resultVal -= step;
                        }
                        if (axis.IsAutoMaximum && axis.IsAutoMinimum)
                        {
                            if (axis.AxisType == AxisTypeChart.Y || axis.AxisType == AxisTypeChart.X2)
                            {
                                // Then keeps stepping down while the value sits more than one step
                                // above the original maximum. It stops at zero.
                                while (UtilDrawing.Reduce2Double(resultVal, originalMaxValue) > step && resultVal != 0)
                                {
                                    resultVal -= step;
                                }
                            }
                            axis.MaxValue = resultVal;
                            calculateMaxValue = resultVal;
                        }
                    }
                    else
                    {
                        // Negative data near zero relative to the span. An automatic maximum rises
                        // to zero.
                        if (axis.IsAutoMaximum)
                        {
                            calculateMaxValue = 0;
                        }
                        if (axis.IsAutoMaximum && axis.IsAutoMinimum)
                        {
                            axis.MaxValue = 0;
                        }
                        else if (!axis.IsAutoMaximum && axis.IsAutoMinimum)
                        {
                            step = Math.Abs(tmp1);
                        }
                    }
                }
                else if (Mround != mround && maxValue > 0 && minValue < 0)
                {
                    // Data crossing zero keep the bounds found so far and only take a step sized
                    // to the full span. The step is coarsened when that span would need more than
                    // 9.5 steps.
                    double reduceValue = maxValue - minValue;
                    double tmp1, tmp2;
                    GetYScale(reduceValue, out tmp1, out tmp2);
                    step = Math.Abs(tmp1);
                    if (((maxValue - minValue) / step) > 9.5)
                    {
                        AddStep(ref step);
                    }
                }

                if (axis.IsAutoMaximum && axis.IsAutoMinimum)
                {
                    direction = 3;
                    // A zero minimum, or equal positive ends, anchors the scale at a zero bottom.
                    // The following test runs after this one, so min = max = 0 ends with direction
                    // 1 and a zero top.
                    if ((minValue == 0) || (maxValue == minValue && maxValue > 0))
                    {
                        axis.MinValue = 0;
                        direction = 2;
                        calculateMinValue = 0;
                    }

                    if ((maxValue == 0) || (maxValue == minValue && maxValue < 0))
                    {
                        axis.MaxValue = 0;
                        direction = 1;
                        calculateMaxValue = 0;
                    }
                }
                else if (!axis.IsAutoMaximum && axis.IsAutoMinimum)
                {
                    direction = 1;

                    if (axis.MaxValue != 0)
                    {
                        // When the data maximum exceeds the fixed maximum more than fivefold, the
                        // step shrinks by the same factor. Example: max 1000, fixed max 100 and
                        // step 200 give a proportion of 10 and a step of 20.
                        double proportion = maxValue / axis.MaxValue;
                        if (proportion > 5)
                        {
                            step = step / proportion;
                        }
                    }
                    calculateMaxValue = axis.MaxValue;
                    maxValue = axis.MaxValue;
                }
                else if (axis.IsAutoMaximum && !axis.IsAutoMinimum)
                {
                    direction = 2;
                    calculateMinValue = axis.MinValue;
                    minValue = axis.MinValue;
                }
                else
                {
                    direction = 2;
                    calculateMinValue = axis.MinValue;
                    calculateMaxValue = axis.MaxValue;
                    minValue = axis.MinValue;
                    maxValue = axis.MaxValue;

                    double allValue = UtilDrawing.Reduce2Double(maxValue, minValue);
                    double curTmp,curLen;
                    GetYScale(allValue, out curTmp, out curLen);
                    // Both bounds fixed. The step is taken from a fresh scale of the fixed span
                    // instead of the data.
                    string tmpStr = curTmp.ToString();

                    // ToString follows the current culture, and a leading 5 counts too.
                    // For curTmp 0.5 with the second test holding, the step becomes 0.2.
                    if (tmpStr.IndexOf('5') >= 0 && UtilDrawing.Reduce2Double(curLen, allValue) == curTmp)
                    {
                        step = curTmp * 0.4;
                    }
                    else
                    {
                        //Modify it to show a more reasonable scale.
                        if (firstSeries.ResembleType == ChartTypeChart.Scatter
                            && axis.AxisType == AxisTypeChart.Y && squarePlotRect.Width < 500
                            && maxValue < 80 && maxValue > 19)
                        {
                        }
                        else
                            step = curTmp;
                    }
                }
                // Keeps the step from before the general adjustment. With enlarge set, a
                // bottom-anchored scale can then go back to it when the adjustment made the step
                // smaller.
                double tmpStep = step;
                //Modify it to show a more reasonable scale.
                if (firstSeries.ResembleType == ChartTypeChart.Scatter
                    && axis.AxisType == AxisTypeChart.Y && squarePlotRect.Width < 500
                    && maxValue < 80 && maxValue > 19)
                {
                }
                else
                    AdjustStepForGeneralChart(axis, calculateMinValue, calculateMaxValue, ref step, direction, originalMaxValue, originalMinValue, originalIsAutoMax, originalIsAutoMin, isDisplayAxisSameAsBar, firstSeries, squarePlotRect);

                if (enlarge)
                {
                    if (direction == 2 && tmpStep > step)
                    {
                        step = tmpStep;
                    }
                }
            }
            else
            {
                // A fixed major unit is used as it is. Only the bounds are derived from the data
                // and the axis.
                step = axis.MajorUnit;
                calculateMinValue = minValue;
                calculateMaxValue = maxValue;
                double tmp1, tmp2;
                if (Mround != mround && maxValue > 0 && minValue > 0)
                {
                    double reduceValue = maxValue - minValue;
                    GetYScale(reduceValue, out tmp1, out tmp2);
                    if ((minValue / reduceValue) >= 5)
                    {
                        // The window spans from half a scale length below the minimum to one scale
                        // length above it. The scatter case then walks both ends inward toward the
                        // data by whole scale steps.
                        calculateMinValue = minValue - tmp2 / 2;
                        calculateMaxValue = minValue + tmp2;
                        double numTmp = Math.Abs(tmp1);
                        int decuple = UtilDrawing.GetDecuple(numTmp);
                        if (axis.IsAutoMinimum && axis.IsAutoMaximum)
                        {
                            decuple = UtilDrawing.GetDecuple(step);
                            if ((axis.AxisType == AxisTypeChart.Y || axis.AxisType == AxisTypeChart.X2) && firstSeries.ResembleType == ChartTypeChart.Scatter)
                            {
                                while (calculateMinValue + tmp1 < minValue)
                                {
                                    calculateMinValue = calculateMinValue + tmp1;
                                }
                                // To display the xvalue as evenly as possible.
                                calculateMaxValue = maxValue + tmp2 / 2;

                                while (calculateMaxValue - tmp1 > maxValue)
                                {
                                    calculateMaxValue = calculateMaxValue - tmp1;
                                }
                            }
                            double resultVal = 0;
                            // Counts up from zero in major units to the first multiple above
                            // calculateMinValue. Example: step 5 and bottom 93 give 95. A Y or X2
                            // axis with data minimum 100 keeps 95, because 95 is not above 100,
                            // while other axes go one step lower, to 90.
                            while (resultVal <= calculateMinValue)
                            {
                                resultVal = UtilDrawing.MathRound(resultVal, decuple);
                                resultVal = resultVal + step;
                            }
                            if (axis.AxisType == AxisTypeChart.Y || axis.AxisType == AxisTypeChart.X2)
                            {
                                if (resultVal > minValue)
                                {
                                    resultVal = resultVal - step;
                                }
                                axis.MinValue = resultVal;
                            }
                            else
                            {
                                axis.MinValue = resultVal - step;
                            }
                            minValue = axis.MinValue;
                            calculateMinValue = axis.MinValue;
                        }
                    }
                    else
                    {
                        if (axis.IsAutoMinimum && axis.IsAutoMaximum)
                        {
                            axis.MinValue = 0;
                            minValue = axis.MinValue;
                        }
                        calculateMinValue = 0;
                    }

                }
                else if (Mround != mround && maxValue < 0 && minValue < 0)
                {
                    double reduceValue = minValue - maxValue;
                    GetYScale(reduceValue, out tmp1, out tmp2);
                    if ((minValue / reduceValue) >= 5)
                    {
                        calculateMaxValue = maxValue - tmp2 / 2;
                        calculateMinValue = maxValue + tmp2;
                        double numTmp = Math.Abs(tmp1);
                        int decuple = UtilDrawing.GetDecuple(numTmp);
                        double resultVal = 0;
                        // Mirrors the positive case downward. First it walks from zero in scale
                        // steps below calculateMaxValue, then in major units to just below that
                        // value. Y and X2 axes take that last value, while other axes take one
                        // unit higher.
                        while (resultVal > calculateMaxValue)
                        {
                            resultVal = UtilDrawing.MathRound(resultVal, decuple);
                            resultVal = resultVal - numTmp;
                        }
                        if (axis.IsAutoMaximum && axis.IsAutoMinimum)
                        {
                            decuple = UtilDrawing.GetDecuple(step);
                            double result1 = 0;
                            while (result1 >= resultVal)
                            {
                                result1 = UtilDrawing.MathRound(result1, decuple);
                                result1 = result1 - step;
                            }
                            if (axis.AxisType == AxisTypeChart.Y || axis.AxisType == AxisTypeChart.X2)
                            {
                                axis.MaxValue = result1;
                            }
                            else
                            {
                                axis.MaxValue = result1 + step;
                            }
                            maxValue = axis.MaxValue;
                            calculateMaxValue = axis.MaxValue;
                        }
                    }
                    else
                    {
                        if (axis.IsAutoMaximum && axis.IsAutoMinimum)
                        {
                            axis.MaxValue = 0;
                            maxValue = axis.MaxValue;
                        }
                        calculateMaxValue = 0;
                    }
                }
                // Same direction rules as the automatic-unit path, but only exact zero bounds
                // switch the anchor here.
                if (axis.IsAutoMaximum && axis.IsAutoMinimum)
                {
                    direction = 3;
                    if (minValue == 0)
                    {
                        axis.MinValue = 0;
                        direction = 2;
                        calculateMinValue = 0;
                    }

                    if (maxValue == 0)
                    {
                        axis.MaxValue = 0;
                        direction = 1;
                        calculateMaxValue = 0;
                    }
                }
                else if (!axis.IsAutoMaximum && axis.IsAutoMinimum)
                {
                    direction = 1;
                    calculateMaxValue = axis.MaxValue;
                    maxValue = axis.MaxValue;
                }
                else if (axis.IsAutoMaximum && !axis.IsAutoMinimum)
                {
                    direction = 2;
                    calculateMinValue = axis.MinValue;
                    minValue = axis.MinValue;
                }
                else
                {
                    direction = 2;
                    calculateMinValue = axis.MinValue;
                    calculateMaxValue = axis.MaxValue;
                    minValue = axis.MinValue;
                    maxValue = axis.MaxValue;
                }
            }
        }

		private static bool IsTopValueChart(ChartRender2007 chart)
		{
			// Returns true for 3D charts and for the radar types (Radar, RadarFilled,
			// RadarWithDataMarkers). Flat charts of any other type give false.
			if( !(!chart.Is3DChart() && chart.Type != ChartTypeChart.Radar && chart.Type != ChartTypeChart.RadarFilled) || chart.Type == ChartTypeChart.RadarWithDataMarkers)
				return true;
		
			return false;
		}

        /// <summary>
        /// Convenience form. It starts with stepToTens false, asks for at least three ticks and
        /// drops the returned step.
        /// </summary>
        private static void GetYScale(AxisRender2007 axis, int direction, double step, double calculateMinValue, double calculateMaxValue, ArrayList scales, double originalMaxValue, double originalMinValue, bool originalIsAutoMax, bool originalIsAutoMin, bool isPercentChart)
        {
            bool stepToTens = false;
            GetYScale(axis, direction, step, calculateMinValue, calculateMaxValue, scales, originalMaxValue, originalMinValue, originalIsAutoMax, originalIsAutoMin, isPercentChart, ref stepToTens, 3);
        }
		/// <summary>
		/// Fills scales with tick values from the top down and returns the step, which grows when
		/// the list would pass 10000 entries. stepToTens is read for the column rounding and may be
		/// cleared by it. minCount is the tick count below which extra end ticks are still added.
		/// </summary>
		private static double GetYScale(AxisRender2007 axis,int direction,double step,double calculateMinValue,double calculateMaxValue ,ArrayList scales,double originalMaxValue,double originalMinValue,bool originalIsAutoMax,bool originalIsAutoMin,bool isPercentChart, ref bool stepToTens, int minCount)
		{
			ChartRender2007 chart = axis.Chart;
			
			bool STEPTOTENSORIGIN = stepToTens;
			
			bool isTopValueChart = IsTopValueChart(axis.Chart);
			
			char tmp = Convert.ToChar(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
			
			// Every tick is rounded to the largest decuple found among the step and both bounds,
			// so ticks share one precision.
			int mixDesimal1 = UtilDrawing.GetDecuple(calculateMaxValue);
			int mixDesimal2 = UtilDrawing.GetDecuple(calculateMinValue);
			
			int mixDesimal = UtilDrawing.GetDecuple(step);
			
			if(mixDesimal1>mixDesimal)
				mixDesimal = mixDesimal1;
			if(mixDesimal2>mixDesimal)
				mixDesimal = mixDesimal2;
			
			bool adjustStepForJava = false;
			
			// The caller's list is reused, so any earlier ticks are discarded.
			scales.Clear();
			// Top-anchored: ticks start at calculateMaxValue and go down by step until past the
			// bottom, with a few extra conditions allowing one more tick.
			if(direction == 1)
			{
				double absoluteValue = calculateMaxValue;
				double roundValue =UtilDrawing.MathRound(absoluteValue,mixDesimal);
				while(roundValue>=calculateMinValue || UtilDrawing.Reduce2Double(calculateMinValue,roundValue)<UtilDrawing.MathRound(step,mixDesimal) || (calculateMinValue==UtilDrawing.MathRound(step,mixDesimal)&&roundValue>0) || calculateMinValue==roundValue || (UtilDrawing.Reduce2Double(roundValue,calculateMaxValue)==UtilDrawing.MathRound(step,mixDesimal)&&scales.Count<3))
				{
					// A fixed minimum replaces any tick that falls below it, so no tick lies under
					// the user's bound.
					if(!axis.IsAutoMinimum && absoluteValue < axis.MinValue)
					{
						scales.Add(axis.MinValue);
					}
					else
					{
						scales.Add(roundValue);
					}
					absoluteValue = calculateMaxValue-step*scales.Count;//accuracy error of float-point calculation
					// Past 10000 ticks, the step is coarsened, written back to a user-set major
					// unit (with the minor unit as a fifth of it), and the walk restarts from the
					// top.
					if(scales.Count > 10000)
					{
						absoluteValue = calculateMaxValue;
						AddStep(ref step);
						if(!axis.IsAutoMajorUnit)
							axis.MajorUnit = step;
						if(!axis.IsAutoMinorUnit)
							axis.MinorUnit = axis.MajorUnit/5;
						scales.Clear();
					}
					roundValue = UtilDrawing.MathRound(absoluteValue,mixDesimal);
				}
				if(originalIsAutoMin)
				{
					double ll = Int32.MaxValue;
					if(scales.Count>0)
						ll = (double)scales[scales.Count-1];
					// With an automatic minimum, the bottom tick is checked against the original
					// data minimum. The empty-list default makes both tests use a huge value.
					// Example: with top 100 and original minimum 20, when the first test passes
					// with last tick 0 and step 10, (20 - 100) / (10 - 100) ≈ 0.889, so the bottom
					// tick is removed.
					if(UtilDrawing.Reduce2Double(originalMinValue,ll) > step && ll != 0)
					{
						ll+=step;
						if((originalMinValue-calculateMaxValue)/(ll-calculateMaxValue)<=0.9523809523809523) 
						{
							scales.RemoveAt(scales.Count-1);
						}
					}
					else if (ll < 0 && (originalMinValue-calculateMaxValue)/(ll-calculateMaxValue) > 0.97 || ll > 0 && (originalMinValue-calculateMaxValue)/(ll-calculateMaxValue) > 0.9523809523809523)
					{
						absoluteValue = UtilDrawing.MathRound(ll-step,mixDesimal);
						scales.Add(absoluteValue);
					}
				}
			}
			else if(direction == 2)
			{
				// Column charts with a step above 1 snap the bottom, and later the top, to the
				// step's leading digit. Example: with powInt 10, step 100 and bottom 37, stepPow
				// is 0 and calMinPow 3.7. The bottom becomes 100, then drops to 0 when the
				// original minimum is below 100.
				if(step>1.0 && axis.Chart.primarySeries!=null && axis.Chart.primarySeries.GetInternalSeries(0).ResembleType == ChartTypeChart.Column)
				{
					int sciencePower = UtilDrawing.GetSciencePower(step);
					int powInt = (int)Math.Pow(10,sciencePower-1);
					double stepPow = (step/powInt)%10;
					double calMinPow = (calculateMinValue/powInt)%10;
					if(originalIsAutoMin)
					{
						if(stepPow == 0)
						{
							if(calMinPow%10!=0)
							{
								calculateMinValue = (double)(calculateMinValue/powInt - calMinPow)*powInt + step;
								if(calculateMinValue > originalMinValue) calculateMinValue -= step;
							}
						}
						else if (stepPow == 5)
						{
							// For a step whose leading digit is 5, a set stepToTens rounds the
							// bottom down to a multiple of ten units. When the bottom is already a
							// multiple, the flag is cleared so the step is not widened below.
							if( STEPTOTENSORIGIN )
							{
								if(calMinPow%10!=0)
								{
									calculateMinValue = (double)(calculateMinValue/powInt - calMinPow)*powInt;
								}
								else
								{
									stepToTens = false;
								}
							}
							else
							{
								if(calMinPow%5!=0)
								{
									if(calMinPow<5)
									{
										calculateMinValue = (double)(calculateMinValue/powInt - calMinPow)*powInt;
										if(calculateMinValue > originalMinValue) calculateMinValue -= step;
									}
									else if(calMinPow>5)
									{
										calculateMinValue = (double)(calculateMinValue/powInt - calMinPow)*powInt + step;
										while(calculateMinValue > originalMinValue) calculateMinValue -= step;
									}
								}
							}

						}

					}
					// The top is snapped only when both original bounds were automatic. The result
					// records whether snapping moved the top, which later suppresses the removal
					// of the top tick.
					if(originalIsAutoMax&&originalIsAutoMin)
					{
						double calMaxPow = (calculateMaxValue/powInt)%10;
						double orgMaxValue = calculateMaxValue;
						double subStep = step;
						if(!originalIsAutoMin) subStep = calMinPow*powInt;
						if(stepPow == 0)
						{
								
							if(originalIsAutoMin && calMaxPow%10!=0)
							{
								calculateMaxValue = (calculateMaxValue/powInt-calMaxPow)*powInt;
								if(calculateMaxValue<originalMaxValue) calculateMaxValue += subStep;
					
								adjustStepForJava = !(calculateMaxValue == orgMaxValue);
							}	
						}
						else if (stepPow == 5)
						{
							if( STEPTOTENSORIGIN )
							{
								if(calMaxPow%10!=0)
								{
									// With stepToTens set, the top is rounded up to the next
									// multiple of ten units, matching the wider step added below.
									calculateMaxValue = (calculateMaxValue/powInt-calMaxPow+10)*powInt;
								}
								else
								{
									stepToTens = false;
								}
							}
							else
							{
								if(originalIsAutoMin && calMaxPow%5!=0)
								{
									if(calMaxPow<5)
									{
										calculateMaxValue = (calculateMaxValue/powInt-calMaxPow)*powInt;
										if(calculateMaxValue<originalMaxValue || (calculateMaxValue < orgMaxValue && orgMaxValue-originalMaxValue<subStep))
										{
											calculateMaxValue += subStep;
										}
									}
									else if(calMaxPow>5)
									{
										calculateMaxValue = (calculateMaxValue/powInt-calMaxPow)*powInt+subStep;
										while(calculateMaxValue<originalMaxValue) calculateMaxValue += step; 
									}
								}
							}
							adjustStepForJava = !(calculateMaxValue == orgMaxValue);

						}
					}
					if(stepPow == 5 && STEPTOTENSORIGIN )
					{
						// A leading-5 step with stepToTens set grows by five units. Example: with
						// powInt 10, a step of 50 becomes 100.
						step+=(5*powInt);
					}
				}
				
				double absoluteValue = calculateMinValue;
				double roundValue = UtilDrawing.MathRound(absoluteValue,mixDesimal);
				// Bottom-anchored: ticks rise from calculateMinValue. The step > 0 test keeps a
				// zero or negative step from looping forever.
				while(step>0 && (roundValue<=calculateMaxValue || roundValue<calculateMaxValue+step || (roundValue==step&&calculateMaxValue>0) || roundValue==calculateMaxValue || (roundValue==calculateMaxValue+step&&scales.Count<minCount)))
				{
					// A fixed maximum replaces any tick above it.
					if(!axis.IsAutoMaximum && roundValue > axis.MaxValue)
					{
						scales.Add(axis.MaxValue);
					}
					else
					{
						scales.Add(roundValue);
					}
					absoluteValue = calculateMinValue + step*scales.Count;//accuracy error of float-point calculation
					if(scales.Count > 10000)
					{
						absoluteValue = calculateMinValue;
						AddStep(ref step);
						if(!axis.IsAutoMajorUnit)
							axis.MajorUnit = step;
						if(!axis.IsAutoMinorUnit)
							axis.MinorUnit = axis.MajorUnit/5;
						scales.Clear();
					}
					roundValue = UtilDrawing.MathRound(absoluteValue,mixDesimal);
				}
				// Before the reverse, the last entry is the top tick. It is dropped when it sits
				// more than a step above the original maximum and the ratio test passes, unless
				// snapping moved the top.
				if(originalIsAutoMax)
				{
					double ll = Int32.MinValue;
					if(scales.Count>0)
					{
						ll = (double)scales[scales.Count-1];
					}

					if(UtilDrawing.Reduce2Double(ll,originalMaxValue) > step && ll != 0 && !adjustStepForJava)
					{
						ll-=step;
						if((originalMaxValue-calculateMinValue)/(ll-calculateMinValue)<=0.9523809523809523) 
						{
							scales.RemoveAt(scales.Count-1);
						}
					}
					else if ((originalMaxValue-calculateMinValue)/(ll-calculateMinValue) > 0.9523809523809523 && ll != 0)
					{
						double temp = Int32.MaxValue;
						if(scales.Count>0)
							temp = (double)scales[0];
						bool needAdd = true;
						// scales[0] is still the bottom tick here. An extra top tick is skipped
						// when the minimum is automatic, the bottom is nonzero and fewer than
						// minCount ticks exist.
						if(originalIsAutoMin && temp !=0 && scales.Count <minCount)
						{
							needAdd = false;
						}

						if(needAdd)
						{
							absoluteValue = UtilDrawing.MathRound(ll+step,mixDesimal);
							scales.Add(absoluteValue);
						}

					}
				}
				// Puts the ascending list into the same top-down order the other directions
				// produce.
				scales.Reverse();
			}
			else 
			{
				// Zero-anchored: ticks go up from zero to the top, the list is reversed, then
				// ticks below zero are appended going down. The outer loop repeats with a coarser
				// step while the list holds more than 10000 entries.
				do
				{
					if( scales.Count > 10000 )
					{
						AddStep(ref step);
						if(!axis.IsAutoMajorUnit)
							axis.MajorUnit = step;
						if(!axis.IsAutoMinorUnit)
							axis.MinorUnit = axis.MajorUnit/5;
						scales.Clear();
					}
					double absoluteValue = 0.0;
					while(absoluteValue<=calculateMaxValue || UtilDrawing.Reduce2Double(absoluteValue,calculateMaxValue)<step || (absoluteValue==step&&calculateMaxValue>0) || absoluteValue==calculateMaxValue || (UtilDrawing.Reduce2Double(absoluteValue,calculateMaxValue) == step&&scales.Count<minCount))
					{
						absoluteValue = UtilDrawing.MathRound(absoluteValue,mixDesimal);
						if(!axis.IsAutoMaximum && absoluteValue > axis.MaxValue)
						{
							scales.Add(axis.MaxValue);
						}
						else
						{
							scales.Add(absoluteValue);
						}
						if(scales.Count > 10000)
						{
							absoluteValue = calculateMinValue;
							AddStep(ref step);
							scales.Clear();
						}
						absoluteValue += step;
					}
					//current max value is less than original max value,
					//I need to add another step at the end. 
					if(originalIsAutoMax)
					{
						double ll = Int32.MinValue;
						if(scales.Count>0)
							ll = (double)scales[scales.Count-1];
						
						// The top tick is kept unless it lies more than one step above the
						// original maximum and the span ratio test fails. Otherwise one more tick
						// can be added above it.
						if(ll-originalMaxValue > step)
						{
							ll-=step;
							if((originalMaxValue-originalMinValue)/(ll-originalMinValue)<=0.9523809523809523) 
							{
								scales.RemoveAt(scales.Count-1);
							}
						}
						else if ((originalMaxValue-originalMinValue)/(ll-originalMinValue) > 0.9523809523809523)
						{
							absoluteValue = UtilDrawing.MathRound(ll+step,mixDesimal);
							scales.Add(absoluteValue);
						}
					}
				
					scales.Reverse();
					// Negative ticks start one step below zero, so zero is not listed twice.
					absoluteValue = 0.0-step;
					while(absoluteValue>=calculateMinValue || UtilDrawing.Reduce2Double(calculateMinValue,absoluteValue)<step || (calculateMinValue==step&&absoluteValue>0) || calculateMinValue==absoluteValue || (UtilDrawing.Reduce2Double(calculateMinValue,absoluteValue)==step&&scales.Count<minCount))
					{
						absoluteValue = UtilDrawing.MathRound(absoluteValue,mixDesimal);
						if(!axis.IsAutoMinimum && absoluteValue < axis.MinValue)
						{
							scales.Add(axis.MinValue);
						}
						else
						{
							scales.Add(absoluteValue);
						}
						absoluteValue = absoluteValue - step;
					}
					//current min value is larger than original min value,
					//I need to add another step at the begin.
					if(originalIsAutoMin)
					{

						double ll = Int32.MaxValue;
						if(scales.Count>0)
							ll = (double)scales[scales.Count-1];
						// Bottom counterpart of the top check. The ratio uses the original span on
						// both sides of zero.
						if(originalMinValue-ll>step)
						{
							ll+=step;
					
							if((originalMinValue-originalMaxValue)/(ll-originalMaxValue)<=0.9523809523809523) 
							{
								scales.RemoveAt(scales.Count-1);
							}
						}
						else if ((originalMinValue-originalMaxValue)/(ll-originalMaxValue) > 0.9523809523809523)
						{
							absoluteValue = UtilDrawing.MathRound(ll-step,mixDesimal);
							scales.Add(absoluteValue);
						}
					}
				}while(scales.Count>10000);

			}


			if(scales.Count>=2)
			{
				// For percent charts and for charts IsTopValueChart accepts, a nonzero top tick at
				// least one step above a positive original maximum is removed. Removal needs at
				// least three ticks, so two always remain.
				if(((isPercentChart||isTopValueChart)&&(originalMaxValue>0&&(double)scales[0]>=originalMaxValue+step)&&(double)scales[0] != 0) && originalIsAutoMax && scales.Count >= 3)
				{
					scales.RemoveAt(0);
				}
	
				// Same rule at the bottom, for a nonzero tick at or below the value computed from
				// a negative original minimum and the step.
				if(((isPercentChart||isTopValueChart)&&(originalMinValue<0&&(double)scales[scales.Count-1]<=UtilDrawing.Reduce2Double(originalMinValue,step))&&(double)scales[scales.Count-1] != 0) && originalIsAutoMin && scales.Count >= 3)
				{
					scales.RemoveAt(scales.Count-1);
				}
			}


			// Callers that need the final spacing must use this value, since the step may have
			// been widened by AddStep or by the tens rounding.
			return step;
		}

		internal const int PlotBlank = 10;
		
	}
}
