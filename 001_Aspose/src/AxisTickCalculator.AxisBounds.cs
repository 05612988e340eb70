/*
 * Works out a chart value axis's bounds, major step and tick values, then coarsens the step until
 * the labels fit along the axis. ComputeAxisLayout first repairs data ranges that are empty, equal
 * or inverted. It then calls ComputeAxisBounds to pick bounds, a step and a scale mode, and
 * ApplyAxisRange (a wrapper over BuildTickSequence) to fill tickValues. Labels are measured with
 * MeasureAxisLabelLength and compared against the axis length, using GetLabelSpacing and
 * NeedsLabelThinning, in a loop that enlarges the step and rebuilds the ticks. Tick lists run from
 * largest to smallest value: the first entry is treated as the maximum and the last as the
 * minimum, both in tickValues and in axis.bshk.
 */
using System;
using System.Collections;
using System.Drawing;

internal partial struct AxisTickCalculator
{
	/// <summary>
	/// tickValues is filled in place. plotRect is a struct, so any height change made below affects
	/// only this call's copy. The first entry of conditions supplies the series whose type and
	/// settings steer the later choices.
	/// </summary>
	internal static void ComputeAxisLayout(RenderContext context, ChartAxisScale axis, double maximumScale, double minimumScale, bool allowHeadroom
		, System.Collections.ArrayList tickValues, ChartType2 chartType, System.Drawing.Rectangle plotRect
		, bool isHorizontal, FormatConditionList conditions)
	{
		double step = 0;
		int axisLength;
		int crossLength;
		int labelLength = 0;

		ChartSeriesNode currentSerie = conditions.GetConditionAt(0);
		double localMaximumScale = 0;
		double localMinimumScale = 0;
		bool extendMaximum = false;
		double cap;
		int scaleMode;

		// The free height is removed only when the rectangle is taller than it, so the height
		// stays positive.
		if (plotRect.Height > axis.GetBaseObject().GetFreeHeight())
		{
			plotRect.Height -= axis.GetBaseObject().GetFreeHeight();
		}

		// When bskp is set, FitLabelRange does the whole layout and none of the scale logic below
		// runs.
		if (axis.bskp())
		{
			FitLabelRange(context, axis, maximumScale, minimumScale, tickValues, chartType, plotRect, isHorizontal, currentSerie);
			return;
		}

		// Copies of the incoming data range. They are passed by ref to ComputeAxisBounds and later
		// feed the label-density ratio and the minimum tick counts.
		double chartMaximumScale = maximumScale;
		double chartMinimumScale = minimumScale;

		ChartTitle currentChartArea = axis.GetBaseObject();

		#region Check and setting of scale (when MinimumScale == MaximumScale)

		bool checkScaleLimitsMatching = axis.bslk();

		// All-zero data: the axis becomes 0..1.2, giving headroom, or 0..1 when headroom is
		// disallowed, the series kind is one or four, or bslk is set. extendMaximum records that
		// the top may later be stretched to a whole number of steps.
		if (maximumScale == minimumScale && maximumScale == 0)
		{
			extendMaximum = true;

			cap = 1.2;

			if (!allowHeadroom || IsKindOneOrFour(currentSerie.GetChartType()))
			{
				cap = 1;
				extendMaximum = false;
			}

			if (checkScaleLimitsMatching)
			{
				cap = 1;
				extendMaximum = false;
			}

			axis.bsjv(cap);
			maximumScale = cap;

			chartMaximumScale = cap;

			axis.bsjz(0);
		}
		else if (maximumScale <= minimumScale)
		{
			// Equal or inverted range with bslf clear and bslg set: a new minimum is placed below
			// the maximum. It is 0 when bskw is positive, -1 when the step is zero, and otherwise
			// ten steps down. Example: maximum 5 with step 2 gives minimum 5 - 20 = -15.
			if (!axis.bslf() && axis.bslg())
			{
				double minimumStep;
				if (axis.bslh())
				{
					double rest;
					SplitNiceStep(maximumScale, out minimumStep, out rest);
				}
				else
				{
					minimumStep = axis.bsku();
				}

				//Check to not to become MinimumScale is upper then Maximum.
				if (axis.bskw() > 0)
				{
					minimumScale = 0.0;
				}
				else if (minimumStep == 0.0)
				{
					minimumScale = -1;
				}
				else
				{
					minimumScale = maximumScale - Math.Abs(minimumStep) * 10.0;
				}
			}
			else if (axis.bslf() && !axis.bslg())
			{
				double maximumStep;
				if (axis.bslh())
				{
					double rest;
					SplitNiceStep(minimumScale, out maximumStep, out rest);
				}
				else
				{
					maximumStep = axis.bsku();
				}

				//Check to not to become MaximumScale is lower then Minimum
				if (axis.bsla() < 0)
				{
					maximumScale = 0.0;
				}
				else if (maximumStep == 0.0)
				{
					maximumScale = 1;
				}
				else
				{
					// Mirror case: the maximum is set ten steps above the minimum. When the two
					// limits were equal, it is capped at one step above the old maximum. Example:
					// min = max = 3, step 1: candidate 13 exceeds 4, so the maximum becomes 4.
					double candidate = minimumScale + Math.Abs(maximumStep) * 10.0;
					if (candidate > maximumScale + maximumStep &&
						maximumScale >= minimumScale)
					{
						candidate = maximumScale + maximumStep;
					}

					maximumScale = candidate;
				}
			}
			else if (!axis.bslf() && !axis.bslg()
				&& axis.bskw() == axis.bsla())
			{
				// Neither flag set and bskw equal to bsla: the maximum is doubled from the minimum
				// and written to the axis. Example: minimum 4 gives maximum 8.
				axis.bsjv(maximumScale = minimumScale * 2);
			}
		}
		#endregion

		// Snapshots of the two flags. They are passed on to ComputeAxisBounds and
		// BuildTickSequence as autoMax and autoMin.
		bool temp1 = axis.bslf();
		bool temp2 = axis.bslg();

		step = 0.0;
		scaleMode = 1;

		// The 1 and -1 produced by the degenerate-range branches are written back to the axis only
		// when bslk is set.
		if (checkScaleLimitsMatching)
		{
			//Check and setting of scale (when SetScaleLimitsMatching == true)
			if (maximumScale == 1 && axis.bslf())
				axis.bsjv(1);
			if (minimumScale == -1 && axis.bslg())
				axis.bsjz(-1);
		}

		// All later label measurement uses this copy. For column and bar types it is first squared
		// by MakeSquareRectangle.
		Rectangle tempRect = new Rectangle(plotRect.X, plotRect.Y, plotRect.Width, plotRect.Height);

		switch (chartType)
		{
			case ChartType2.ChartType_ColumnNormal:
			case ChartType2.ChartType_ColumnStacked:
			case ChartType2.ChartType_Bar:
				DrawingUtils.MakeSquareRectangle(ref tempRect);
				break;
		}

		bool isPositiveData = false;

		// isPositiveData is set only for axis group 1 with several conditions, when the footnote's
		// bskr is set, the max/min ratio exceeds 10 and every display option is type 14 or 37.
		// Example: max 500 and min 20 give a ratio of 25. A zero minimum makes the ratio equal to
		// the maximum.
		if (axis.bslh() && axis.bslg())
		{
			double ratio = minimumScale == 0 ? maximumScale : (maximumScale / minimumScale);

			if (currentSerie.aqgv() == (AxisGroup)1 &&
				conditions.Count > 1 &&
				currentChartArea.GetFootnote().bskr() &&
				ratio > 10)
			{
				isPositiveData = true;

				foreach (DataPoint chartType1 in currentSerie.GetDisplayOptions())
				{
					if (chartType1.GetChartType() != (ChartType2)14 &&
						chartType1.GetChartType() != (ChartType2)37)
					{
						isPositiveData = false;
						break;
					}
				}
			}
		}

		// The ref arguments line up with differently named parameters. The local bounds receive
		// the callee's maxScale/minScale, minimumScale and maximumScale are its minVal/maxVal, and
		// the chart copies are its localMaximumScale/localMinimumScale.
		ComputeAxisBounds(ref localMaximumScale, ref localMinimumScale, ref minimumScale, ref maximumScale, ref step, ref scaleMode, axis, isHorizontal,
			ref chartMaximumScale, ref chartMinimumScale, temp1, temp2, currentSerie, tempRect, isPositiveData);

		// When bsli is clear, a fixed step (bslh clear) below bsky lowers bsky through bsjy.
		// Otherwise the computed step is raised to at least bsky.
		if (!axis.bsli())
		{
			if (!axis.bslh() && axis.bsku() < axis.bsky())
			{
				axis.bsjy(axis.bsku());
			}
			else if (step < axis.bsky())
			{
				step = axis.bsky();
			}
		}

		ApplyAxisRange(axis, scaleMode, step, localMinimumScale, localMaximumScale, tickValues, chartMaximumScale, chartMinimumScale, temp1, temp2, checkScaleLimitsMatching);

		labelLength = MeasureAxisLabelLength(context, axis, isHorizontal, currentSerie, tempRect);

		// Вычисляем длину результирующей оси
		axisLength = 0;
		crossLength = 0;

		if (axis.GetBaseObject().IsSpecialType())
		{
			if (isHorizontal)
			{
				axisLength = (int)axis.GetBaseObject().GetHeaderText().alqv();
				crossLength = (int)axis.GetBaseObject().GetHeaderText().alqx();
			}
			else
			{
				axisLength = (int)axis.GetBaseObject().GetHeaderText().alqx();
				crossLength = (int)axis.GetBaseObject().GetHeaderText().alqv();
			}
		}
		else
		{
			if (isHorizontal)
			{
				axisLength = tempRect.Width;
				crossLength = tempRect.Height;
			}
			else
			{
				axisLength = tempRect.Height;
				crossLength = tempRect.Width;
			}
		}

		// Вычисляем текущее кол-во подписей
		float maxWidthDiff = 1;
		// The scale ratio is max/min, or the maximum alone when the minimum is zero. maxWidthDiff
		// starts at 1 and is changed only for the few cases GetLabelSpacing singles out.
		float labelDensity = GetLabelSpacing(axisLength, chartType, (chartMinimumScale == 0) ? (float)chartMaximumScale : (float)(chartMaximumScale / chartMinimumScale), crossLength, ref maxWidthDiff);

		// Truncated product. Example: 6 ticks at density 0.5 give 3. This value is subtracted from
		// the label length in the overflow test.
		int spacingCount = (int)(tickValues.Count * labelDensity);

		// Если количество подписей превышает допустимое, увеличиваем шаг разметки осей
		if (tickValues.Count > 3 && currentSerie.aqgw() == (ChartType2)14 &&
			localMaximumScale >= chartMaximumScale)
		{
			double vertAxisLength = axisLength;
			Rectangle ph = currentChartArea.GetBounds2();
			// Runs only when the axis is longer than 80% of the height from GetBounds2.
			if (vertAxisLength > ph.Height * 0.8)
			{
				double maxScale, minScale, localMaxVert;
				if (axis.bslh())
					minScale = step;
				else
					minScale = axis.bsku();

				if (axis.bskp())
					minScale = axis.bsjt(minScale);

				maxScale = (double)tickValues[0];

				int sameTotal = 0;

				for (int f = 1; f < tickValues.Count; f++)
				{
					localMaxVert = (double)tickValues[f];

					double h1 = axis.bskp() ? axis.bskc(maxScale) : maxScale;
					double h2 = axis.bskp() ? axis.bskc(localMaxVert) : localMaxVert;

					if (!axis.GetTextFormat().adwu())
					{
						if (currentSerie.GetSeriesCollection().opb(0) != null)
						{
							if (axis.bslb() != (LabelPosition)3)
							{
								int initialScale = DrawingUtils.GetSignificantDigits((double)tickValues[0]);
								int localScale = DrawingUtils.GetSignificantDigits((double)tickValues[tickValues.Count - 1]);

								int valScaleMagnitude = DrawingUtils.GetSignificantDigits(minScale);

								// Rounding digits: the smaller of the step's and first tick's
								// counts, raised to at least the last tick's count. Example: step
								// 2, first 1, last 3 gives max(min(2,1),3) = 3. Rounding is
								// skipped at 15 or more digits.
								valScaleMagnitude = Math.Max(Math.Min(valScaleMagnitude, initialScale), localScale);

								if (valScaleMagnitude < 15)
								{
									h1 = DrawingUtils.RoundToPrecision(h1, valScaleMagnitude);
									h2 = DrawingUtils.RoundToPrecision(h2, valScaleMagnitude);
								}
							}

							string mval = AxisPainter.FormatCellValue(axis, h1);
							string tickString = AxisPainter.FormatCellValue(axis, h2);

							if (mval == tickString)
							{
								sameTotal++;
							}
							// The reference tick moves forward only when the comparison ran, so
							// each counted pair is a tick and its compared predecessor.
							maxScale = localMaxVert;
						}
					}

				}

				// Integer division: with 7 ticks, 3 matching pairs are enough.
				if (sameTotal >= tickValues.Count / 2)
				{
					labelLength = (int)(labelLength * 1.25);
					spacingCount = 0;
				}
			}
		}

		// State from the previous pass. The loop compares against it to detect that widening the
		// step changed nothing.
		double previousStep = step;
		int oldCount = tickValues.Count;
		int PreviousTotal = labelLength;
		// The loop stops once the tick count drops to this floor. It is 2 for type 14 when the
		// step is under twice the data span or bslg is clear, and 3 otherwise.
		int minTickCount = chartType == (ChartType2)14 && (step < 2.0 * (chartMaximumScale - chartMinimumScale) || !temp2) ? 2 : 3;

		// The loop continues while any of three tests holds. The general test is labelLength ×
		// maxWidthDiff − spacingCount exceeding the axis length. For pair kinds with bske, there
		// must be more than 10 ticks and four label lengths must exceed the axis. The third test
		// is NeedsLabelThinning. A zero axis length disables the first two tests.
		while (axis.bslh() && tickValues.Count > minTickCount && (((!IsPairKind(chartType) || !axis.bske()) && (labelLength * maxWidthDiff
			- spacingCount > axisLength - MeasureLabelPadding(labelLength) && axisLength != 0)) || (IsPairKind(chartType) &&
			axis.bske() && tickValues.Count > 10 && labelLength * 4f > axisLength && axisLength != 0) ||
			NeedsLabelThinning(chartType, axis, tickValues, labelLength, axisLength, currentSerie, step)))
		{
			double rest;
			// The first out value of SplitNiceStep times ten is the candidate coarser step.
			SplitNiceStep(step, out step, out rest);
			step *= 10;

			// saveAcc tests whether one digit of the step, chosen through GetOrderOfMagnitude,
			// equals 5, together with tick-count and overflow limits. BuildTickSequence may change
			// it by ref.
			bool saveAcc = step / Math.Pow(10.0, DrawingUtils.GetOrderOfMagnitude(step) - 1) % 10.0 == 5 && tickValues.Count > 3 && tickValues.Count < 9 &&
				chartType == (ChartType2)14 && labelLength - axisLength > axisLength / 3f;

			// Stretches the top so the range is a whole number of steps. Example: range 0..1.2
			// with step 0.5 leaves remainder 0.2, so the maximum grows by 0.3 to 1.5. A remainder
			// exactly equal to the step is left alone.
			if (extendMaximum)
			{
				double remainder = localMaximumScale - localMinimumScale;
				while (remainder > step) remainder -= step;
				if (remainder != 0 && remainder < step)
				{
					localMaximumScale += step - remainder;
					axis.bsjv(localMaximumScale);
				}
			}

			// BuildTickSequence returns the step it actually used, which may differ from the one
			// passed in.
			step = BuildTickSequence(axis, scaleMode, step, localMinimumScale, localMaximumScale, tickValues,
				chartMaximumScale, chartMinimumScale, temp1, temp2, checkScaleLimitsMatching, ref saveAcc, minTickCount);

			minTickCount = chartType == (ChartType2)14 && (!saveAcc && step - 2.0 < 2.0 * (chartMaximumScale - chartMinimumScale)
				|| !temp2) ? 2 : 3;

			labelLength = MeasureAxisLabelLength(context, axis, isHorizontal, currentSerie, tempRect);
			// Bounds are re-read from the ticks stored on the axis: last entry is the minimum,
			// first is the maximum.
			localMinimumScale = (double)axis.bshk[axis.bshk.Count - 1];
			localMaximumScale = (double)axis.bshk[0];
			spacingCount = (int)(tickValues.Count * labelDensity);

			// Stall handling. If the step, tick count or label length did not change, a changed
			// step is reverted and the ticks rebuilt. The loop ends when the ticks are at the
			// floor or neither step nor count moved.
			if (previousStep == step || oldCount == tickValues.Count || PreviousTotal == labelLength)
			{
				if (step != previousStep)
				{
					step = previousStep;
					ApplyAxisRange(axis, scaleMode, step, localMinimumScale, localMaximumScale, tickValues,
						chartMaximumScale, chartMinimumScale, temp1, temp2, checkScaleLimitsMatching);

					minTickCount = chartType == (ChartType2)14 && (!saveAcc && step < 2.0 * (chartMaximumScale - chartMinimumScale) || !temp2)
						? 2 : 3;
				}
				if (tickValues.Count <= minTickCount || (previousStep == step && oldCount == tickValues.Count))
				{
					break;
				}
			}

			previousStep = step;
			oldCount = tickValues.Count;
			PreviousTotal = labelLength;
		}

		if (currentSerie.aqgv() == (AxisGroup)2 && axis.bslh() && tickValues.Count > 3)
		{
			if (!IsPairKind(chartType) || !axis.bske())
			{
				if (labelLength * 1.35 - spacingCount > axisLength && labelLength < axisLength && axisLength != 0 && step < 1)
				{
					axis.GetTextFormat().adwt().EndsWith(StringTable.xjd(-301423968));
				}
			}
		}

		// With at least two ticks, the axis maximum and minimum are set to the first and last
		// tick. The step is stored only when it was computed (bslh). When bsli is set, bsjy gets a
		// fifth of bsku, e.g. 10 gives 2.
		if (tickValues.Count >= 2)
		{
			axis.bsjv((double)tickValues[0]);
			axis.bsjz((double)tickValues[tickValues.Count - 1]);

			if (axis.bslh())
			{
				axis.bsju(step);
			}
			if (axis.bsli())
			{
				axis.bsjy(axis.bsku() / 5);
			}
		}
	}

	/// <summary>
	/// Only chart types 60 and 12 can return true. Each branch needs bske or bskf, several ticks, a
	/// nonzero axis and a step under 20. Example for type 60: 9 ticks give factor 2, and a label
	/// length of 60 on a 100-long axis gives 120 &gt; 100, so the result is true.
	/// </summary>
	private static bool NeedsLabelThinning(ChartType2 chartType, ChartAxisScale axis, ArrayList tickValues, int labelLength, int axisLength, ChartSeriesNode currentSerie, double step)
	{
		bool result = false;
		float factor = 1f;

		ChartElement3 dlbl = currentSerie.GetSeriesCollection().opb(0);

		if (chartType != (ChartType2)12)
		{
			if (chartType == (ChartType2)60)
			{
				if (tickValues.Count > 10)
				{
					factor = 1.9f;
				}
				else if (tickValues.Count > 8)
				{
					factor = 2f;
				}
				else
				{
					factor = 2.1f;
				}

				if (axis.bske())
				{
					// The factor drops by 0.8 when the first label element has border style 1 or
					// the print settings report format flag 3.
					if (dlbl != null && dlbl.GetBorderStyle() == (CellValueCode)1 ||
						axis.GetBaseObject().GetPrintSettings().xoo(axis.GetTextFormat().adwt(), false).ndt() == (FormatFlags)3)
					{
						factor -= 0.8f;
					}

					if (tickValues.Count > 7 && labelLength * factor > axisLength && axisLength != 0
					 && step < 20.0)
					{
						result = true;
					}
				}
			}
		}
		else
		{
			if (axis.bske())
			{
				if (tickValues.Count > 7)
				{
					factor = 1.6f;
				}

				if (tickValues.Count > 7 && labelLength * factor > axisLength &&
					axisLength != 0 && step < 20.0 && axisLength < 245)
				{
					result = true;
				}
			}

			// Checked after the bske test and combined with it. A true result from either branch
			// stands.
			if (axis.bskf())
			{
				if (tickValues.Count > 8)
				{
					factor = 1.2f;
				}

				if (tickValues.Count > 8 && labelLength * factor > axisLength
					&& axisLength != 0 && step < 20.0 && axisLength < 155)
				{
					result = true;
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Returns zero for any input, so the padding term in the loop condition has no effect.
	/// </summary>
	private static float MeasureLabelPadding(int labelLength)
	{
		return 0f;
	}

	/// <summary>
	/// Returns num2 / axisLength clamped to the range -0.8 to 4.5, where num2 comes from a table
	/// keyed by chart type and axis length. A few bands scale num2 by scaleRatio or set
	/// widthFactor; other paths leave widthFactor as the caller set it.
	/// </summary>
	private static float GetLabelSpacing(int axisLength, ChartType2 chartType, float scaleRatio, int crossLength, ref float widthFactor)
	{
		float result = -0.8f;
		float num = 4.5f;
		float num2 = 290f;
		switch (chartType)
		{
			case (ChartType2)3:
			case (ChartType2)5:
			case (ChartType2)18:
			case (ChartType2)19:
			case (ChartType2)20:
				if (axisLength <= 60)
				{
					num2 = 140f;
				}
				else if (axisLength > 60 && axisLength <= 80)
				{
					num2 = 170f;
				}
				else if (axisLength > 80 && axisLength <= 100)
				{
					num2 = 140f;
				}
				else if (axisLength > 100)
				{
					num2 = 220f;
					if ((ChartType2)18 == chartType)
					{
						widthFactor = 1.2f;
					}
				}
				break;

			case (ChartType2)75:
				num2 = 175f;
				widthFactor = 1.027f;
				break;

			case (ChartType2)12:
				num2 = 145f;
				break;

			case (ChartType2)28:
				num2 = 135f;
				break;

			case (ChartType2)60:
				if (axisLength <= 120)
				{
					num2 = 170f;
				}
				else if (axisLength > 120 && axisLength <= 150)
				{
					num2 = 200f;
				}
				else
				{
					num2 = 200f;
				}
				break;

			case (ChartType2)15:
				if (axisLength <= 100)
				{
					num2 = 90f;
				}
				else if (axisLength > 100 && axisLength <= 150)
				{
					num2 = 120f;
					if (axisLength > 118 && axisLength < 122)
					{
						widthFactor = 0.84f;
					}
				}
				else
				{
					num2 = 150f;
				}
				break;

			case (ChartType2)14:
				if (axisLength < 40)
				{
					num2 = 50f;
				}
				else if (axisLength <= 45)
				{
					num2 = 90f;
				}
				else if (axisLength > 45 && axisLength <= 55)
				{
					num2 = 108f;
				}
				else if (axisLength > 55 && axisLength <= 65)
				{
					num2 = 145f;
				}
				else if (axisLength > 65 && axisLength <= 81)
				{
					// num2 grows with the data's max/min ratio here. Example: ratio 2 gives 120.
					num2 = 60f * scaleRatio;
					if (crossLength < 222)
					{
						widthFactor = 1.46f;
					}
				}
				else if (axisLength > 81 && axisLength <= 87)
				{
					num2 = 60f * scaleRatio;
				}
				else if (axisLength > 87 && axisLength <= 90)
				{
					num2 = 135f;
				}
				else if (axisLength > 90 && axisLength <= 104)
				{
					num2 = 115f * scaleRatio;
				}
				else if (axisLength > 104 && axisLength <= 110)
				{
					num2 = 150f;
				}
				else if (axisLength > 110 && axisLength <= 130)
				{
					num2 = 180f;
					if (scaleRatio > 500f)
					{
						num2 = 120f;
					}
				}
				else if (axisLength > 130 && axisLength <= 147)
				{
					num2 = 130f;
				}
				else if (axisLength > 147 && axisLength <= 160)
				{
					num2 = 200f;
				}
				else if (axisLength > 160)
				{
					num2 = 290f;
					if (axisLength > 282)
					{
						num2 = 600f;
					}
				}
				break;

			case (ChartType2)6:
				if (axisLength <= 81)
				{
					num2 = 90f;
				}
				else if (axisLength > 81 && axisLength <= 84)
				{
					num2 = 120f;
				}
				else if (axisLength > 84 && axisLength <= 90)
				{
					num2 = 140f;
				}
				else if (axisLength > 90 && axisLength <= 100)
				{
					num2 = 320f;
				}
				else if (axisLength > 100 && axisLength <= 120)
				{
					num2 = 180f;
				}
				else if (axisLength > 120 && axisLength <= 125)
				{
					num2 = 125f;
				}
				else if (axisLength > 125 && axisLength <= 157)
				{
					num2 = 290f;
				}
				else if (axisLength > 157 && axisLength <= 160)
				{
					num2 = 160f;
				}
				else if (axisLength > 160)
				{
					num2 = 290f;
					if (axisLength > 455)
					{
						widthFactor = 0.85f;
					}
				}
				break;

			default:
				if (axisLength <= 81)
				{
					num2 = 90f;
				}
				else if (axisLength > 81 && axisLength <= 84)
				{
					num2 = 120f;
				}
				else if (axisLength > 84 && axisLength <= 90)
				{
					num2 = 140f;
				}
				else if (axisLength > 90 && axisLength <= 100)
				{
					num2 = 320f;
				}
				else if (axisLength > 100 && axisLength <= 120)
				{
					num2 = 180f;
				}
				else if (axisLength > 120 && axisLength <= 125)
				{
					num2 = 125f;
				}
				else if (axisLength > 125 && axisLength <= 157)
				{
					num2 = 290f;
				}
				else if (axisLength > 157 && axisLength <= 160)
				{
					num2 = 160f;
				}
				else if (axisLength > 160)
				{
					num2 = 290f;
				}
				break;
		}

		// Example: type 14 on a 120-long axis gives 180/120 = 1.5, or 1.0 when the scale ratio
		// exceeds 500. A zero axis length yields infinity, which the upper clamp turns into 4.5.
		float result2 = 1f / (float)axisLength * num2;
		if (result2 < result)
		{
			result2 = result;
		}

		if (result2 > num)
		{
			result2 = num;
		}

		return result2;
	}

	/// <summary>
	/// True when scale exceeds 50 or lies within 8% above mVal. Example: mVal 10 with scale 10.5
	/// gives true, with scale 12 gives false.
	/// </summary>
	private static bool IsCloseRatio(double mVal, double scale)
	{
		bool returnFlag = true;
		if (scale > 50) { return returnFlag; }

		if (scale / mVal > 1.08)
		{
			returnFlag = false;
		}

		return returnFlag;
	}

	private static void ComputeAxisBounds(ref double maxScale,
		ref double minScale, ref double minVal, ref double maxVal,
		ref double step, ref int scaleMode, ChartAxisScale chAxis, bool isHorizontal, ref double localMaximumScale,
		ref double localMinimumScale, bool autoMax, bool autoMin, ChartSeriesNode currentSerie,
		Rectangle plotRect, bool isPositiveData)
	{
		// Rounded copies used only to test that the range is not a single value.
		double localMaximum = DrawingUtils.RoundToPrecision(maxVal, DrawingUtils.GetSignificantDigits(maxVal));
		double localMinimum = DrawingUtils.RoundToPrecision(minVal, DrawingUtils.GetSignificantDigits(minVal));

		if (chAxis.bslh())
		{
			double minStep, minBound, maxStep, maxBound;

			// The step starts as the larger magnitude of the nice steps derived from the minimum
			// and the maximum.
			SplitNiceStep(minVal, out minStep, out minBound);
			SplitNiceStepWithMode(maxVal, out maxStep, out maxBound, isPositiveData);

			if (Math.Abs(maxStep) > Math.Abs(minStep))
				step = Math.Abs(maxStep);
			else
				step = Math.Abs(minStep);

			bool hasMatchingSeries = false;
			// allSeriesMatch holds only when there are several points and every one is type 12.
			// hasMatchingSeries needs just one.
			bool allSeriesMatch = chAxis.GetBaseObject().GetPoints().Count > 1;

			for (int i = 0; i < chAxis.GetBaseObject().GetPoints().Count; i++)
			{
				if (chAxis.GetBaseObject().GetPoints()[i].GetChartType() == (ChartType2)12)
				{
					hasMatchingSeries = true;
				}
				else
				{
					allSeriesMatch = false;
				}
			}

			if (hasMatchingSeries)
			{
				if (chAxis.bshz || chAxis.GetBaseObject().GetPrimaryAxis().bshz)
				{
					// Pads both ends. The shift is a full step when the bound is within a step of
					// the value, else half a step. Example: step 10, maxVal 95 and maxBound 100
					// give a gap of 5 < 10, so the bound becomes 110 and the value 105.
					double shift = maxBound - maxVal < step ? step : step / 2;

					maxBound += shift;
					maxVal = maxVal + shift;
					localMaximumScale = localMaximumScale + shift;

					shift = minBound - minVal < step ? step : step / 2;
					minBound -= shift;
					minVal = minVal - shift;
					localMinimumScale = localMinimumScale - shift;
				}
				else if (allSeriesMatch && (maxBound - maxVal < step * 0.99) &&
					(maxBound - maxVal > step / 2) && minVal < minBound
					&& IsCloseRatio(minVal, minBound))
				{
					maxBound += step;
					maxVal = maxVal + step;
					localMaximumScale = localMaximumScale + step;
				}
			}

			minScale = minVal < minBound ? minVal : minBound;
			maxScale = maxVal > maxBound ? maxVal : maxBound;

			if (localMaximum != localMinimum && maxVal > 0 && minVal > 0)
			{
				double range = DrawingUtils.SubtractWithPrecision(maxVal, minVal);
				double rangeStep, rangeRest;
				SplitNiceStepWithMode(range, out rangeStep, out rangeRest, isPositiveData);

				// All values lie close together compared to their size
				if (minVal / range >= 5)
				{
					if (!chAxis.bslf())
					{
						maxScale = maxVal;
						minScale = minVal - rangeRest;
						if ((chAxis.bskj() == 0 || chAxis.bskj() == (AxisKind5)2) && currentSerie.aqgw() == (ChartType2)60)
						{
							while (minScale + rangeStep < minVal)
							{
								minScale = minScale + rangeStep;
							}
						}
					}
					else
					{
						minScale = DrawingUtils.SubtractWithPrecision(minVal, rangeRest) / 2.0;
						maxScale = minVal + rangeRest;
					}

					step = Math.Abs(rangeStep);

					if ((chAxis.bskj() == 0) || (chAxis.bskj() == (AxisKind5)2))
					{
						// The step is stepped up when the range holds 9 or more steps for kinds 0
						// and 2, and 8 or more for other kinds.
						if (DrawingUtils.SubtractWithPrecision(maxVal, minVal) / step >= 9)
						{
							StepUpNiceValue(ref step);
						}
					}
					else if (DrawingUtils.SubtractWithPrecision(maxVal, minVal) / step >= 8)
					{
						StepUpNiceValue(ref step);
					}

					int precision = DrawingUtils.GetSignificantDigits(step);
					// Example: min 100, max 110 and step 2 give floor((300 − 110)/4) × 2 = 94.
					double rangeStart = DrawingUtils.RoundToPrecision(Math.Floor((3 * minVal - maxVal) / (2 * step)) * step, precision);

					if (chAxis.bslg() && chAxis.bslf())
					{
						if ((chAxis.bskj() == 0) || (chAxis.bskj() == (AxisKind5)2))
						{
							// Walks the start up by steps until it is within one step of the chart
							// minimum. Example: start 94, chart min 100, step 2 gives 96 and then
							// 98. The walk stops if the start reaches zero.
							while (DrawingUtils.SubtractWithPrecision(localMinimumScale, rangeStart) > step && rangeStart != 0)
								rangeStart = rangeStart + step;
						}
						else if (currentSerie.aqhk())
						{
							int limit = 11;

							if (currentSerie.aqgw() == (ChartType2)60)
								limit = 6;

							if (DrawingUtils.SubtractWithPrecision(maxScale, rangeStart) / step >= limit)
							{
								double result = rangeStart;
								while (DrawingUtils.SubtractWithPrecision(localMinimumScale, result) > step && result != 0)
									result = result + step;
								double temporaryStep = step;

								AdjustAxisStep(chAxis, result, maxScale, ref temporaryStep, 2, localMaximumScale,
									localMinimumScale, autoMax, autoMin, true, currentSerie, plotRect);

								// The trial start is kept only if AdjustAxisStep leaves the step
								// unchanged.
								if (temporaryStep == step)
									rangeStart = result;
							}
						}

						chAxis.bsjz(rangeStart);
						minScale = rangeStart;
					}
				}
				else
				{
					if (chAxis.bslg())
					{
						minScale = 0;
					}

					if (chAxis.bslg() && chAxis.bslf())
					{
						chAxis.bsjz(0);
					}
					else if (!chAxis.bslg() && chAxis.bslf())
					{
						step = Math.Abs(rangeStep);

						// The maximum becomes the first multiple of the step beyond maxVal,
						// counting from minScale. Example: from 0 with step 20 and maxVal 70 it is
						// 80; with maxVal exactly 80 it becomes 100.
						double f = minScale;
						while (f <= maxVal)
						{
							f = f + step;
						}

						maxScale = f;
					}
				}
			}
			else if (localMaximum != localMinimum && maxVal < 0 && minVal < 0)
			{
				ChartTitle myChartArea = chAxis.GetBaseObject();

				// With several points whose aqfk differ and equal negative bounds, the range is
				// rebased to run from maxBound up to 0.
				if (myChartArea.GetPoints().Count > 1 &&
					myChartArea.GetPoints()[0].aqfk() != myChartArea.GetPoints()[1].aqfk() &&
					minBound == maxBound && minBound < 0)
				{
					minVal = maxBound;
					maxVal = 0;
				}

				// Both values are negative, so the range is negative and minVal / range comes out
				// positive. Example: −110..−100 gives 11.
				double range = minVal - maxVal;
				double rangeStep, rangeRest;
				SplitNiceStep(range, out rangeStep, out rangeRest);

				if (minVal / range >= 5)
				{
					maxScale = maxVal - rangeRest / 2;
					minScale = maxVal + rangeRest;

					step = Math.Abs(rangeStep);

					if ((maxVal - minVal) / step >= 8)
					{
						StepUpNiceValue(ref step);
					}

					int koef = DrawingUtils.GetSignificantDigits(step);
					int maxKoef = DrawingUtils.GetSignificantDigits(maxVal);
					if (maxKoef > koef)
					{
						koef = maxKoef;
					}

					// rangeEnd starts at 0, or three steps above the scaled maximum when that is
					// over 10000 steps from zero. It is then lowered until it is no more than
					// three steps above maxVal.
					double rangeEnd = 0;
					if (Math.Abs(maxScale / step) > 10000)
					{
						rangeEnd = (maxScale / step + 3) * step;
					}

					while (rangeEnd - 3 * step > maxVal)
					{
						rangeEnd = DrawingUtils.RoundToPrecision(rangeEnd, koef);
						rangeEnd -= step;
					}

					if (chAxis.bslf() && chAxis.bslg())
					{
						if ((chAxis.bskj() == 0) || (chAxis.bskj() == (AxisKind5)2))
						{
							while (DrawingUtils.SubtractWithPrecision(rangeEnd, localMaximumScale) > step && rangeEnd != 0)
							{
								rangeEnd = rangeEnd - step;
							}
						}

						chAxis.bsjv(rangeEnd);
						maxScale = rangeEnd;
					}
				}
				else
				{
					if (chAxis.bslf())
					{
						maxScale = 0;
					}

					if (chAxis.bslf() && chAxis.bslg())
					{
						chAxis.bsjv(0);
					}
					else if (!chAxis.bslf() && chAxis.bslg())
					{
						step = Math.Abs(rangeStep);
					}
				}
			}
			else if (localMaximum != localMinimum && maxVal > 0 && minVal < 0)
			{
				double crossStep, crossRest;
				// Example: −30..70 spans 100. A step of 10 would give 10 > 9.5 intervals, so it is
				// stepped up.
				SplitNiceStep(maxVal - minVal, out crossStep, out crossRest);
				step = Math.Abs(crossStep);

				if ((maxVal - minVal) / step > 9.5)
				{
					StepUpNiceValue(ref step);
				}
			}

			// scaleMode is passed to AdjustAxisStep and BuildTickSequence. It is 3 when both flags
			// are set, 2 when anchored at a zero (or equal positive) minimum, and 1 when anchored
			// at a zero (or equal negative) maximum.
			if (chAxis.bslf() && chAxis.bslg())
			{
				scaleMode = 3;
				if (minVal == 0 || (maxVal == minVal && maxVal > 0))
				{
					chAxis.bsjz(0);
					scaleMode = 2;

					minScale = 0;
				}

				if (maxVal == 0 || (maxVal == minVal && maxVal < 0))
				{
					chAxis.bsjv(0);
					scaleMode = 1;

					maxScale = 0;
				}
			}
			else if (!chAxis.bslf() && chAxis.bslg())
			{
				scaleMode = 1;
				if (chAxis.bskw() != 0)
				{
					// Example: maxVal 1000 against bskw 100 gives ratio 10, so a step of 200
					// becomes 20.
					double ratio = maxVal / chAxis.bskw();
					if (ratio > 5)
					{
						step = step / ratio;
					}
				}

				maxScale = chAxis.bskw();
				maxVal = chAxis.bskw();
			}
			else if (chAxis.bslf() && !chAxis.bslg())
			{
				scaleMode = 2;
				minScale = chAxis.bsla();
				minVal = chAxis.bsla();
			}
			else
			{
				scaleMode = 2;
				minScale = chAxis.bsla();
				maxScale = chAxis.bskw();
				minVal = chAxis.bsla();
				maxVal = chAxis.bskw();

				double fixedRange = DrawingUtils.SubtractWithPrecision(maxVal, minVal);
				double fixedStep, fixedRest;
				SplitNiceStep(fixedRange, out fixedStep, out fixedRest);

				// When the nice step's text contains a 5 and rest − range equals it, 0.4 of that
				// step is used, e.g. 5 becomes 2.
				if (fixedStep.ToString().IndexOf('5') >= 0 && DrawingUtils.SubtractWithPrecision(fixedRest, fixedRange) == fixedStep)
				{
					step = fixedStep * 0.4;
				}
				else if (currentSerie.aqgw() != (ChartType2)60 || (chAxis.bskj() != 0) || plotRect.Width >= 500 || !(maxVal < 80 && maxVal > 19))
				{
					step = fixedStep;
				}
			}

			double previousStep = step;
			// AdjustAxisStep is skipped for type-60 series with kind 0, plot width under 500 and
			// maxVal strictly between 19 and 80.
			if (currentSerie.aqgw() != (ChartType2)60 || (chAxis.bskj() != 0) || plotRect.Width >= 500 || !(maxVal < 80 && maxVal > 19))
			{
				AdjustAxisStep(chAxis, minScale, maxScale, ref step, scaleMode, localMaximumScale, localMinimumScale,
					autoMax, autoMin, isHorizontal, currentSerie, plotRect);
			}

			// For positive data anchored at zero, a step that AdjustAxisStep shrank is restored.
			if (isPositiveData && scaleMode == 2 && previousStep > step)
			{
				step = previousStep;
				return;
			}
		}
		else
		{
			// A fixed step from bsku is used, and the data range is the starting bound.
			step = chAxis.bsku();
			minScale = minVal;
			maxScale = maxVal;

			if (localMaximum != localMinimum && maxVal > 0 && minVal > 0)
			{
				double range = maxVal - minVal;
				double rangeStep, rangeRest;
				SplitNiceStep(range, out rangeStep, out rangeRest);

				if (minVal / range >= 5)
				{
					minScale = minVal - rangeRest / 2.0;
					maxScale = minVal + rangeRest;
					int precision = DrawingUtils.GetSignificantDigits(Math.Abs(rangeStep));

					if (chAxis.bslg() && chAxis.bslf())
					{
						precision = DrawingUtils.GetSignificantDigits(step);

						if (((chAxis.bskj() == 0) || (chAxis.bskj() == (AxisKind5)2))
							&& currentSerie.aqgw() == (ChartType2)60)
						{
							while (minScale + rangeStep < minVal)
							{
								minScale = minScale + rangeStep;
							}

							maxScale = maxVal + rangeRest / 2.0;

							while (maxScale - rangeStep > maxVal)
							{
								maxScale = maxScale - rangeStep;
							}
						}

						double start = 0;

						// The start becomes the first multiple of the step above minScale.
						// Example: minScale 93 with step 5 gives 95. For kinds 0 and 2 it is then
						// stepped back when above minVal, so minVal 94 gives 90. Other kinds
						// always go one step back.
						for (; start <= minScale; start += step)
						{
							start = DrawingUtils.RoundToPrecision(start, precision);
						}

						if ((chAxis.bskj() == 0) || (chAxis.bskj() == (AxisKind5)2))
						{
							if (start > minVal)
							{
								start -= step;
							}

							chAxis.bsjz(start);
						}
						else
						{
							chAxis.bsjz(start - step);
						}

						minVal = chAxis.bsla();
						minScale = chAxis.bsla();
					}
				}
				else
				{
					if (chAxis.bslg() && chAxis.bslf())
					{
						chAxis.bsjz(0);
						minVal = chAxis.bsla();
					}

					minScale = 0;
				}
			}
			else if (localMaximum != localMinimum && maxVal < 0 && minVal < 0)
			{
				double range = minVal - maxVal;
				double rangeStep, rangeRest;
				SplitNiceStep(range, out rangeStep, out rangeRest);

				if (minVal / range >= 5)
				{
					maxScale = maxVal - rangeRest / 2.0;
					minScale = maxVal + rangeRest;
					double area = Math.Abs(rangeStep);
					int precision = DrawingUtils.GetSignificantDigits(area);
					double col = 0.0;

					while (col > maxScale)
					{
						col = DrawingUtils.RoundToPrecision(col, precision);
						col -= area;
					}

					if (chAxis.bslf() && chAxis.bslg())
					{
						precision = DrawingUtils.GetSignificantDigits(step);

						double end = 0.0;
						// The end stops one step below col. Example: col −100 with step 10 gives
						// −110. Kinds 0 and 2 keep that value; others add the step back to give
						// −100.
						for (; end >= col; end -= step)
						{
							end = DrawingUtils.RoundToPrecision(end, precision);
						}

						if ((chAxis.bskj() == 0) || (chAxis.bskj() == (AxisKind5)2))
						{
							chAxis.bsjv(end);
						}
						else
						{
							chAxis.bsjv(end + step);
						}

						maxVal = chAxis.bskw();
						maxScale = chAxis.bskw();
					}
				}
				else
				{
					if (chAxis.bslf() && chAxis.bslg())
					{
						chAxis.bsjv(0);
						maxVal = chAxis.bskw();
					}

					maxScale = 0;
				}
			}

			if (chAxis.bslf() && chAxis.bslg())
			{
				scaleMode = 3;
				if (minVal == 0)
				{
					chAxis.bsjz(0);
					scaleMode = 2;
					minScale = 0;
				}

				if (maxVal == 0)
				{
					chAxis.bsjv(0);
					scaleMode = 1;
					maxScale = 0;
					return;
				}
			}
			else
			{
				if (!chAxis.bslf() && chAxis.bslg())
				{
					scaleMode = 1;
					maxScale = chAxis.bskw();
					maxVal = chAxis.bskw();
					return;
				}

				if (chAxis.bslf() && !chAxis.bslg())
				{
					scaleMode = 2;
					minScale = chAxis.bsla();
					minVal = chAxis.bsla();
					return;
				}

				scaleMode = 2;
				minScale = chAxis.bsla();
				maxScale = chAxis.bskw();
				minVal = chAxis.bsla();
				maxVal = chAxis.bskw();
			}
		}
	}

	/// <summary>
	/// True for special-type areas and for column normal, column stacked and bar kinds, the same
	/// kinds whose rectangle ComputeAxisLayout squares.
	/// </summary>
	private static bool HasFixedLayout(ChartTitle c)
	{
		if (c.IsSpecialType() || c.GetChartKind() == ChartType2.ChartType_ColumnNormal || c.GetChartKind() == ChartType2.ChartType_ColumnStacked || c.GetChartKind() == ChartType2.ChartType_Bar)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Builds ticks with a tick floor of 3 and a throwaway accuracy flag. The step
	/// BuildTickSequence returns is discarded, so callers keep their own step.
	/// </summary>
	private static void ApplyAxisRange(ChartAxisScale axis, int scaleMode, double step, double minimum, double maximum, ArrayList tickValues, double chartMaximum, double chartMinimum, bool autoMax, bool autoMin, bool checkScaleLimits)
	{
		bool saveAccuracy = false;

		BuildTickSequence(axis, scaleMode, step, minimum, maximum, tickValues, chartMaximum, chartMinimum, autoMax, autoMin, checkScaleLimits, ref saveAccuracy, 3);

	}
}
