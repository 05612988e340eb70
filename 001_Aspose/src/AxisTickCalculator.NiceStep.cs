internal partial struct AxisTickCalculator
{
	/// <summary>
	/// Fills series with tick values and returns the step, which is larger than the input whenever
	/// a pass ran past 10000 ticks and StepUpNiceValue was applied. Type 1 walks down from max
	/// toward min. Type 2 walks up from min toward max and then reverses the list. Any other type
	/// builds ticks out from zero on both sides. In each branch series is built from the largest
	/// tick to the smallest. The ref flag can be cleared when a step-5 alignment finds the bound
	/// already on a multiple of 10·i.
	/// </summary>
	private static double BuildTickSequence(ChartAxisScale               chart                            ,
		                      int                          type                             ,
		                      double                       step                             ,
		                      double                       min                              ,
		                      double                       max                              ,
		                      System.Collections.ArrayList series                           ,
		                      double                       minimumValue                     ,
		                      double                       maximumValue                     ,
		                      bool                         reverseOrder                     ,
		                      bool                         isRoundValueDisabled             ,
		                      bool                         ignoreCriticalMinMax             ,
		                      ref bool                      needMovingMaxTickCriticalMin     ,
		                      int                          expectedMaxUnitCount
		                      )
	{
		double result;
		int i, append;
		double tempMinV, tempMaxV, tempMinCritical, tempMaxCritical, tempMin, tempMax;
		bool addStepToLeft, indWhenMinEqMax, addCriticalTick;

		ChartTitle pm = chart.GetBaseObject();
		// The incoming flag is copied before any change, so the later checks still see the
		// caller's value after needMovingMaxTickCriticalMin is cleared at the alignment steps
		// below.
		indWhenMinEqMax = needMovingMaxTickCriticalMin;
		HasFixedLayout(chart.GetBaseObject());

		char decimalSeperatorChar =System.Convert.ToChar(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);

		// append becomes the largest of the GetSignificantDigits results for max, min and step.
		// Every tick is rounded to that precision, so drift from max - step * n never shows up as
		// extra digits in the values.
		int continuousScaleMaxDigitCount = DrawingUtils.GetSignificantDigits(max);
		int continuousScaleMinDigitCount = DrawingUtils.GetSignificantDigits(min);
		append = DrawingUtils.GetSignificantDigits(step);
		if (continuousScaleMaxDigitCount > append)
			append = continuousScaleMaxDigitCount;

		if (continuousScaleMinDigitCount > append)
			append = continuousScaleMinDigitCount;

		addStepToLeft = false;
		// The caller's list is reused as the output buffer, so any previous ticks are dropped
		// here.
		series.Clear();

		if (type == 1)
		{
			tempMinV = max;
			tempMin = DrawingUtils.RoundToPrecision(tempMinV, append);
			// The loop keeps going while the candidate is at or above min, or while it is less
			// than one rounded step below min. This lets one tick land at or just past min. The
			// remaining clauses admit exact hits on min or on the step value.
			while (tempMin >= min || DrawingUtils.SubtractWithPrecision(min, tempMin) < DrawingUtils.RoundToPrecision(step, append)
				|| min == DrawingUtils.RoundToPrecision(step, append) && tempMin > 0
				|| min == tempMin || DrawingUtils.SubtractWithPrecision(tempMin, max) == DrawingUtils.RoundToPrecision(step, append) && series.Count < 3)
			{
				// When chart.bslg() is false, a candidate below chart.bsla() is replaced by bsla()
				// itself, so that bound value takes the candidate's place in the list.
				if (!chart.bslg() && tempMinV < chart.bsla())
				{
					series.Add(chart.bsla());
				}
				else
				{
					series.Add(tempMin);
				}
				// Each value is recomputed from max rather than by repeated subtraction, so errors
				// do not pile up. For example, max 10, step 2 and three ticks already added give
				// 10 - 6 = 4.
				tempMinV = max - step * series.Count;
				// If more than 10000 ticks are produced, the step is enlarged and written back to
				// the chart with bsju unless bslh() is set. bsjy is reset to a fifth of bsku()
				// unless bsli() is set, and the walk restarts from max with an empty list.
				if (series.Count > 10000)
				{
					tempMinV = max;
					StepUpNiceValue(ref step);
					if (!chart.bslh())
					{
						chart.bsju(step);
					}
					if (!chart.bsli())
					{
						chart.bsjy(chart.bsku() / 5);
					}
					series.Clear();
				}
				tempMin = DrawingUtils.RoundToPrecision(tempMinV, append);
			}
			// With rounding disabled, the lowest tick is checked against maximumValue. If the gap
			// is more than a step, the tick is dropped when (maximumValue - max) / (tempMax + step
			// - max) is at or below the threshold. Otherwise one extra tick at tempMax - step is
			// appended when the ratio exceeds the threshold: 0.97 for a negative last tick, the
			// other constant for a positive one.
			if (isRoundValueDisabled)
			{
				// Int32.MaxValue stands in for the last tick when the list is empty.
				tempMax = System.Int32.MaxValue;
				if (series.Count > 0)
					tempMax = (double)series[series.Count - 1];
				if (DrawingUtils.SubtractWithPrecision(maximumValue, tempMax) > step && tempMax != 0)
				{
					tempMax += step;
					if ((maximumValue - max) / (tempMax - max) <= 0.9523809523809523)
					{
						series.RemoveAt(series.Count - 1);
					}
				}
				else
				{
					if (tempMax < 0)
					{
						if ((maximumValue - max) / (tempMax - max) > 0.97)
						{
							tempMinV = DrawingUtils.RoundToPrecision(tempMax - step, append);
							series.Add(tempMinV);
						}
					}
					else if (tempMax > 0 && (maximumValue - max) / (tempMax - max) > 0.9523809523809523)
					{
						tempMinV = DrawingUtils.RoundToPrecision(tempMax - step, append);
						series.Add(tempMinV);
					}
				}
			}
		}
		else if (type == 2)
		{
			// This alignment runs only for steps above 1 when the first series of bugn reports
			// (ChartType2)14.
			if (step > 1 && chart.GetBaseObject().bugn != null
					&& chart.GetBaseObject().bugn.wdh(0).aqgw() == (ChartType2)14)
			{
				// With i = 10^(digiCount - 1), the two values below are the digits of step and min
				// at position i. For example, digiCount 2 gives i = 10, so step 50 yields 5 and
				// min 130 yields 13 % 10 = 3.
				int digiCount = DrawingUtils.GetOrderOfMagnitude(step);
				i = ((int)System.Math.Pow(10, (digiCount - 1)));
				double tmpstepOneDigit = (step / i) % 10;
				double tmpMinTickOnedigit = (min / i) % 10;
				if (isRoundValueDisabled)
				{
					if (tmpstepOneDigit == 0)
					{
						if (tmpMinTickOnedigit % 10 != 0)
						{
							// When the step digit is 0, min drops to the multiple of 10·i at or
							// below it and then moves up one step, backing off one step if that
							// passes maximumValue. For example, min 130, i 10 and step 100 give
							// 100 + 100 = 200, or 100 if maximumValue is 150.
							min = ((double)(min / i - tmpMinTickOnedigit)) * i + step;
							if (min > maximumValue)
							{
								min -= step;
							}
						}
					}
					else if (tmpstepOneDigit == 5)
					{
						// When the step digit is 5 and the incoming flag is set, min is floored to
						// a multiple of 10·i. If it is already aligned, the ref flag is cleared
						// instead so the caller skips its follow-up move.
						if (indWhenMinEqMax)
						{
							if (tmpMinTickOnedigit % 10 != 0)
							{
								min = ((double)(min / i - tmpMinTickOnedigit)) * i;
							}
							else
							{
								needMovingMaxTickCriticalMin = false;
							}

						}
						else if (tmpMinTickOnedigit % 5 != 0)
						{
							// A min digit below 5 floors min to the multiple of 10·i. A digit
							// above 5 floors and then adds one step, stepping back while the
							// result exceeds maximumValue. Digits 0 and 5 are left untouched by
							// the % 5 test.
							if (tmpMinTickOnedigit < 5)
							{
								min = ((double)(min / i - tmpMinTickOnedigit)) * i;
								if (min > maximumValue)
								{
									min -= step;
								}
							}
							else if (tmpMinTickOnedigit > 5)
							{
								min = ((double)(min / i - tmpMinTickOnedigit)) * i + step;
								while (min > maximumValue)
								{
									min -= step;
								}
							}
						}
					}
				}

				// This mirrors the min alignment for max when the order is reversed. addStepToLeft
				// records whether max actually moved, and a move suppresses the top-tick trimming
				// after the walk.
				if (reverseOrder && isRoundValueDisabled)
				{
					double tmpMaxTickOnedigit = (max / i) % 10;
					double oldMax = max;
					double tmpstep = step;
					if (!isRoundValueDisabled)
					{
						tmpstep = tmpMinTickOnedigit * i;
					}
					if (tmpstepOneDigit == 0)
					{
						if (isRoundValueDisabled && tmpMaxTickOnedigit % 10 != 0)
						{
							max = ((double)(max / i - tmpMaxTickOnedigit)) * i;
							if (max < minimumValue)
							{
								max += tmpstep;
							}
							addStepToLeft = max != oldMax;
						}
					}
					else if (tmpstepOneDigit == 5)
					{
						if (indWhenMinEqMax)
						{
							if (tmpMaxTickOnedigit % 10 != 0)
							{
								// Adding 10 before scaling lifts max to the next multiple of 10·i
								// above it. For example, max 130 with i 10 gives (13 - 3 + 10) *
								// 10 = 200.
								max = (((double)(max / i - tmpMaxTickOnedigit + 10)) * i);
							}
							else
							{
								needMovingMaxTickCriticalMin = false;
							}
						}
						else if (isRoundValueDisabled && tmpMaxTickOnedigit % 5 != 0)
						{
							if (tmpMaxTickOnedigit < 5)
							{
								max = ((double)(max / i - tmpMaxTickOnedigit)) * i;
								if (max < minimumValue || (max < oldMax && (oldMax - minimumValue) < tmpstep))
								{
									max += tmpstep;
								}
							}
							else if (tmpMaxTickOnedigit > 5)
							{
								max = ((double)(max / i - tmpMaxTickOnedigit)) * i + tmpstep;
								while (max < minimumValue)
								{
									max += step;
								}
							}
						}
						addStepToLeft = max != oldMax;
					}
				}
				// A 5-digit step is widened by 5·i when the incoming flag is set. For example,
				// step 50 with i 10 becomes 100.
				if (tmpstepOneDigit == 5 & indWhenMinEqMax)
				{
					step += (5 * i);
				}
			}
			tempMinV = min;
			tempMin = DrawingUtils.RoundToPrecision(tempMinV, append);
			// The step > 0 guard stops an endless loop, since a zero or negative step would never
			// move tempMin past max. The final clause allows a tick exactly one step past max only
			// while the count is below expectedMaxUnitCount.
			while (step > 0 && (tempMin <= max || tempMin < max + step
				|| (tempMin == step && max > 0) || tempMin == max || tempMin == max + step && series.Count < expectedMaxUnitCount))
			{
				// When chart.bslf() is false, a candidate above chart.bskw() is replaced by
				// bskw().
				if (!chart.bslf() && tempMin > chart.bskw())
				{
					series.Add(chart.bskw());
				}
				else
				{
					series.Add(tempMin);
				}
				tempMinV = min + step * series.Count;
				if (series.Count > 10000)
				{
					tempMinV = min;
					StepUpNiceValue(ref step);
					if (!chart.bslh())
					{
						chart.bsju(step);
					}
					if (!chart.bsli())
					{
						chart.bsjy(chart.bsku() / 5);
					}
					series.Clear();
				}
				tempMin = DrawingUtils.RoundToPrecision(tempMinV, append);
			}
			// In reverse order the highest tick is checked against minimumValue. If the gap is
			// more than a step, the tick is removed when the ratio test fails, unless max was
			// realigned above. Otherwise one tick above is added when the ratio passes.
			if (reverseOrder)
			{
				tempMaxV = System.Int32.MinValue;
				if (series.Count > 0)
					tempMaxV = (double)series[series.Count - 1];

				if (DrawingUtils.SubtractWithPrecision(tempMaxV, minimumValue) > step && tempMaxV != 0
					&& !addStepToLeft)
				{
					tempMaxV -= step;
					if ((minimumValue - min) / (tempMaxV - min) <= 0.9523809523809523)
					{
						series.RemoveAt(series.Count - 1);
					}
				}
				else if ((minimumValue - min) / (tempMaxV - min) > 0.9523809523809523
						&& tempMaxV != 0)
				{
					// The first (smallest) tick, or Int32.MaxValue if there is none, decides the
					// extra tick. With rounding disabled, a nonzero first tick and room below
					// expectedMaxUnitCount, the extra tick is skipped.
					tempMinCritical = System.Int32.MaxValue;
					if (series.Count > 0)
						tempMinCritical = (double)series[0];
					addCriticalTick = true;
					if (isRoundValueDisabled && tempMinCritical != 0 &&
						series.Count < expectedMaxUnitCount)
					{
						addCriticalTick = false;
					}

					if (addCriticalTick)
					{
						tempMin = DrawingUtils.RoundToPrecision(tempMaxV + step, append);
						series.Add(tempMin);
					}
				}
			}
			// The walk ran upward, so reversing puts the largest tick first, matching the other
			// branches.
			series.Reverse();
		}
		else
		{
			// The outer loop repeats only when the negative side, which has no size guard of its
			// own, leaves more than 10000 entries. The check at the top then enlarges the step and
			// clears the list before rebuilding.
			do
			{
				if (series.Count > 10000)
				{
					StepUpNiceValue(ref step);
					if (!chart.bslh())
					{
						chart.bsju(step);
					}
					if (!chart.bsli())
					{
						chart.bsjy(chart.bsku() / 5);
					}
					series.Clear();
				}

				// Starting at 0 makes zero a tick and keeps positive ticks on exact multiples of
				// the step.
				tempMax = 0;
				while (tempMax <= max || DrawingUtils.SubtractWithPrecision(tempMax, max) < step || tempMax == step && max > 0
					|| tempMax == max || DrawingUtils.SubtractWithPrecision(tempMax, max) == step && series.Count < expectedMaxUnitCount)
				{
					tempMax = DrawingUtils.RoundToPrecision(tempMax, append);
					if (!chart.bslf() && tempMax > chart.bskw())
					{
						series.Add(chart.bskw());
					}
					else
					{
						series.Add(tempMax);
					}
					// If this inner loop blows past 10000 ticks, it restarts from zero with a
					// larger step.
					if (series.Count > 10000)
					{
						StepUpNiceValue(ref step);
						// Setting tempMax to -step means the += step below restarts the walk at
						// exactly 0 with the enlarged step.
						tempMax = 0 - step;
						series.Clear();
					}
					tempMax += step;
				}

				if (reverseOrder)
				{
					tempMinCritical = System.Int32.MinValue;
					if (series.Count > 0)
						tempMinCritical = (double)series[series.Count - 1];

					// This trims or extends the top positive tick with the same ratio test as the
					// other branches, measured between minimumValue and maximumValue.
					if (((double)tempMinCritical - minimumValue) > step)
					{
						tempMinCritical -= step;
						if ((minimumValue - maximumValue) / (tempMinCritical - maximumValue) <= 0.9523809523809523)
						{
							series.RemoveAt(series.Count - 1);
						}
					}
					else if ((minimumValue - maximumValue) / (tempMinCritical - maximumValue) > 0.9523809523809523)
					{
						tempMax = DrawingUtils.RoundToPrecision(tempMinCritical + step, append);
						series.Add(tempMax);
					}
				}
				// The positive ticks were built upward. Reversing them puts the largest first, so
				// the negative ticks appended next continue in descending order.
				series.Reverse();

				// The negative side starts at -step so zero, already added, is not repeated.
				// Values below chart.bsla() are replaced by bsla() when bslg() is false.
				tempMax = 0 - step;
				while (tempMax >= min || DrawingUtils.SubtractWithPrecision(min, tempMax) < step || min == step && tempMax > 0
					   || min == tempMax || DrawingUtils.SubtractWithPrecision(min, tempMax) == step && series.Count < expectedMaxUnitCount)
				{
					tempMax = DrawingUtils.RoundToPrecision(tempMax, append);
					if (!chart.bslg() && tempMax < chart.bsla())
					{
						series.Add(chart.bsla());
					}
					else
					{
						series.Add(tempMax);
					}
					tempMax -= step;
				}

				// With rounding disabled, the lowest negative tick gets the same trim-or-extend
				// test against maximumValue and minimumValue.
				if (isRoundValueDisabled)
				{
					tempMaxCritical = System.Int32.MaxValue;
					if (series.Count > 0)
						tempMaxCritical = (double)series[series.Count - 1];

					if (maximumValue - tempMaxCritical > step)
					{
						tempMaxCritical += step;
						if ((maximumValue - minimumValue) / (tempMaxCritical - minimumValue) <= 0.9523809523809523)
						{
							series.RemoveAt(series.Count - 1);
						}
					}
					else if ((maximumValue - minimumValue) / (tempMaxCritical - minimumValue) > 0.9523809523809523)
					{
						tempMax = DrawingUtils.RoundToPrecision(tempMaxCritical - step, append);
						series.Add(tempMax);
					}
				}
			} while (series.Count > 10000);

		}
		// This final pass needs at least three ticks and either ignoreCriticalMinMax or a fixed
		// layout. It drops the first tick when reverse order is on and that tick is nonzero and at
		// least one step above a positive minimumValue. It drops the last tick when rounding is
		// disabled and that tick is nonzero and at least one step below a negative maximumValue.
		if (series.Count >= 2)
		{
			if ((ignoreCriticalMinMax || HasFixedLayout(pm))
				&& (minimumValue > 0 && (double)series[0] >= minimumValue + step) && (double)series[0] != 0
				&& reverseOrder && series.Count >= 3)
			{
				series.RemoveAt(0);
			}
			if ((ignoreCriticalMinMax || HasFixedLayout(pm))
				&& (maximumValue < 0 && (double)series[series.Count - 1] <= DrawingUtils.SubtractWithPrecision(maximumValue, step)) && (double)series[series.Count - 1] != 0
				&& isRoundValueDisabled && series.Count >= 3)
			{
				series.RemoveAt(series.Count - 1);
			}
		}
		result = step;
		return result;
	}


	/// <summary>
	/// Returns 0 when chart.bslb() is (LabelPosition)3. Otherwise it finds the longest formatted
	/// label among bshk, measures it with the axis font, multiplies the width (horizontal) or
	/// height by the tick count, and adds padding that depends on the chart type.
	/// </summary>
	internal static int MeasureAxisLabelLength(RenderContext g, ChartAxisScale chart, bool horizontal, ChartSeriesNode nc, System.Drawing.Rectangle fontRect)
	{
		int result;
		int i; 
		ShapeTextFormat titleFont;
		ChartType2 nct;

		if (chart.bslb() == (LabelPosition)3)
		{
			return (0);
		}

		nct = nc.aqgw();
		string label;

		ChartTitle pm = chart.GetBaseObject();
		titleFont = chart.GetTextFormat();
		ChartElement3 axisCategory = nc.GetSeriesCollection().opb(0);
		string numberFormat = axisCategory != null ? axisCategory.GetCaption() : null;
		bool sourceLinked = axisCategory != null && axisCategory.GetShowCaption();
		// When bskj() is 0 or 2, the number format and source link come from the category's label
		// properties instead of its caption.
		if (axisCategory != null && (((int)chart.bskj() == 0) || (chart.bskj() == (AxisKind5)2)))
		{
			numberFormat = axisCategory.GetLabel();
			sourceLinked = axisCategory.GetLinkedToSource();
		}

		bool valueIsDate = false;
		// This flag sends values through DataLabelRenderer.FormatValue with the category's format
		// instead of AxisPainter.FormatCellValue.
		if ((titleFont.GetIsEnabled() && axisCategory != null))
		{
			valueIsDate = true;
		}
		label = string.Empty;

		//Get the longest count string for auto determining best tick unit by its width
		for (i = 1; i < chart.bshk.Count - 1; i++)
		{
			string temp = string.Empty;
			if ((chart.bshk[i]) is double)
			{
				double value = (double)(chart.bshk[i]);
				// Percent kinds divide by 100 and switch to a fixed format string. The format
				// change persists for every later entry in the loop.
				if (IsPercentKind(nct))
				{
					value /= 100;
					numberFormat = StringTable.xjd(-301414678);
				}

				// The value is scaled by 10 to the power of the grid format's bwjp() before
				// formatting.
				value = value * System.Math.Pow(10, chart.GetGridFormat().bwjp());
				if (valueIsDate)
				{
					temp = (DataLabelRenderer.FormatValue(pm.GetPrintSettings(), value, numberFormat, sourceLinked, pm.IsEnabledFlag()));
				}
				else
				{
					temp = ((AxisPainter.FormatCellValue(chart, value)));
				}
			}
			else if (chart.bshk[i] is string)
				temp = ((((string)chart.bshk[i]))); //string type
			if (temp.Length > label.Length)
			{
				label = temp;
			}
		}

		//Get the size of the tick label.
		System.Drawing.Size labelSize;
		System.Drawing.Size pixels = new System.Drawing.Size(fontRect.Width, fontRect.Height);

		if (titleFont.GetRotationAngle() == 0)
		{
			// When bskf() is set and the kind is not compact, the overload without the font's
			// layout mode is used.
			if (chart.bskf() && !IsCompactKind(nct))
			{
				labelSize = TextLayout.MeasureText(chart.GetBaseObject().Mode(), label,
					titleFont.GetRotationAngle(), titleFont.GetDrawingFont(), pixels, (TextAlignment)1, (TextAlignment)1, pm.IsEnabled());
			}
			else
			{
				labelSize = TextLayout.MeasureText(chart.GetBaseObject().Mode(), label,
					titleFont.GetRotationAngle(), titleFont.GetDrawingFont(), pixels, (TextAlignment)1, (TextAlignment)1,
					titleFont.GetLayoutMode(), pm.IsEnabled());
			}
		}
		else
		{
			if (chart.bskf() && !IsCompactKind(nct))
			{
				labelSize = TextLayout.MeasureText(chart.GetBaseObject().Mode(), label,
					titleFont.GetRotationAngle(), titleFont.GetDrawingFont(), pixels, (TextAlignment)1, (TextAlignment)1, pm.IsEnabled());
			}
			else
			{
				labelSize = TextLayout.MeasureText(chart.GetBaseObject().Mode(), label,
					titleFont.GetRotationAngle(), titleFont.GetDrawingFont(), pixels, (TextAlignment)1, (TextAlignment)1,
					titleFont.GetLayoutMode(), pm.IsEnabled());
			}
		}


		float labelArea = 0;
		int tickLableCount = chart.bshk.Count - 1; //'tickLableCount == categortCount - 1'

		if (horizontal)
		{
			labelArea += (labelSize.Width * tickLableCount);
		}
		else
		{
			labelArea += (labelSize.Height * tickLableCount);
		}

		// For example, label width 30 with four intervals on kinds 57 to 59 gives 120 + 8.8 =
		// 128.8, doubled to 257.6, which returns 258. For kind 14 the padding per label shrinks as
		// the count grows, so three intervals add 24.
		if (nct == (ChartType2)57 || nct == (ChartType2)58 || nct == (ChartType2)59)
		{
			labelArea += (2.2f * tickLableCount);
			labelArea *= 2f;
		}
		else if (nct == (ChartType2)14)
		{
			if (tickLableCount == 2)
			{
				labelArea += (14) * tickLableCount;
			}
			else if (tickLableCount == 3)
			{
				labelArea += (8) * tickLableCount;
			}
			else if (tickLableCount == 4)
			{
				labelArea += (3f) * tickLableCount;
			}
			else if (tickLableCount == 5)
			{
				labelArea += (2.5f) * tickLableCount;
			}
			else if (tickLableCount == 6)
			{
				labelArea += (1.25f) * tickLableCount;
			}
			else if (tickLableCount == 7)
			{
				labelArea += (1.2f) * tickLableCount;
			}
			else
			{
				labelArea += (1.0f) * tickLableCount;
			}
		}
		else if (nct == (ChartType2)15)
		{
			labelArea += (tickLableCount);
		}
		else if (nct == (ChartType2)16)
		{
			if (tickLableCount < 10)// when tick unit count < 10 ,the label area width is add equal to tick count;
				labelArea += (tickLableCount);
		}
		else if (nct == (ChartType2)7)
		{
			labelArea += (tickLableCount);
		}
		else if (nct == (ChartType2)60 && (tickLableCount > 5 && tickLableCount <= 10))
		{
			labelArea += (tickLableCount);
		}
		// Adding 0.5 before truncating rounds the non-negative area to the nearest pixel.
		result = ((int)(labelArea + 0.5));

		return (result);
	}


	/**
 * Calculate the most beautiful step for axis scale.
 * 
 * @param v
 */
	private static void SplitNiceStep(double v, out double temp, out double ret)
	{
		// Uses the plain rounding mode, where a leading 1 rounds its second digit up to the next
		// even value.
		SplitNiceStepWithMode(v, out temp, out ret, false);
	}

	/// <summary>
	/// Works on the magnitude and restores the sign at the end. Values up to 1, including 1 itself,
	/// are scaled up by 10^GetSignificantDigits, rounded by ComputeNiceBounds, and scaled back
	/// down. A zero input leaves both outputs at 0.
	/// </summary>
	private static void SplitNiceStepWithMode(double v, out double temp, out double ret, bool multi)
	{
		bool positive = true;

		//Get whether the step is a positive number.
		if (v < 0)
		{
			positive = false;
		}
		v = System.Math.Abs(v);

		temp = 0;
		ret = 0;//Beautiful result
		if (v > 1)
			ComputeNiceBounds(v, out temp, out ret, multi);
		else
		{
			if (v == 0)
			{
				return;
			}
			int num;
			num = DrawingUtils.GetSignificantDigits(v);
			ComputeNiceBounds(v * (System.Math.Pow(10, num)), out temp, out ret, multi);
			temp = temp / (System.Math.Pow(10, num));
			ret = ret / (System.Math.Pow(10, num));
		}

		if (!positive)
		{
			temp = -temp; ret = -ret;
		}
	}

	/// <summary>
	/// Reads the first two digits of v's text. ret is rounded up to a value with leading digits 1
	/// and an even digit, 2 to 4 and 0 or 5, or the next ten; temp is the matching increment of 2,
	/// 5 or 10. Both are then scaled by 10^(integer digit count - 2). For example, 230 gives ret
	/// 300 and temp 50, and 130 gives 140 and 20.
	/// </summary>
	private static void ComputeNiceBounds(double v, out double temp, out double ret, bool multi)
	{
		int level2;
		string str;
		int level1, desIndex;
		string numStr;


		char decimalSeperatorChar = System.Convert.ToChar(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
		v = System.Math.Abs(v);
		temp = 1;
		ret = 1;

		str = v.ToString();
		numStr = string.Empty;
		string[] arr;
		// In exponent notation only the mantissa is rounded. The exponent, with a StringTable
		// prefix, is re-appended to both results through a string-to-double round trip.
		if (str.IndexOf('E') > 0)
		{
			arr = str.Split('E');
			str = arr[0];
			numStr = StringTable.xjd(-301416156) + arr[1];
		}
		char ch = str[0];
		level1 = int.Parse(ch.ToString());
		level2 = 0;

		//if the digit is more than 1, then get the second place number.
		if (str.Length > 1)
		{
			// When the second character is the decimal separator, the second digit is taken from
			// the character after it.
			if (str[1] != decimalSeperatorChar)
			{
				ch = str[1];
				level2 = int.Parse(ch.ToString());
			}
			else
			{
				ch = str[2];
				level2 = int.Parse(ch.ToString());
			}
		}

		/******************Start to calculate the Automatic best value**************/
		//when first place number is 1.
		if (level1 == 1)
		{
			// The second digit is rounded up to the next even value, so 13 becomes 14. With multi
			// and a result above 3, the increment becomes 5 and the second digit becomes 5 unless
			// it reached 8 or more, so 14 turns into 15.
			level2 = (level2 / 2 + 1) * 2;
			temp = 2;
			if (multi && level2 > 3)
			{
				temp = 5;
				if (level2 < 8)
				{
					level2 = 5;
				}
			}
		}
		else if (level1 < 5)
		{
			// A second digit not divisible by 5 raises the first digit and clears the second, so
			// 23 becomes 30. A digit of 0 or 5 becomes 5, so both 20 and 25 become 25.
			if ((level2 % 5) > 0)
			{
				level1++;
				level2 = 0;
			}
			else
			{
				level2 = 5;
			}
			temp = 5;
		}
		else
		{
			level1++;
			temp = 10;
			level2 = 0;
		}

		// desIndex counts the integer digits, so the two-digit result is scaled back to the
		// input's magnitude.
		desIndex = str.Length;
		int indexOf = str.IndexOf(decimalSeperatorChar, 0);
		if (indexOf > 0)
		{
			desIndex = indexOf;
		}

		if (numStr == string.Empty)
		{
			temp = temp * System.Math.Pow(10, desIndex - 2);
			ret = (level1 * 10 + level2) * System.Math.Pow(10, desIndex - 2);
		}
		else
		{
			temp = temp * System.Math.Pow(10, desIndex - 2);
			ret = (level1 * 10 + level2) * System.Math.Pow(10, desIndex - 2);
			temp = System.Convert.ToDouble(temp.ToString() + numStr);
			ret = System.Convert.ToDouble(ret.ToString() + numStr);
		}
	}


	/// <summary>
	/// Moves a step up through a 1-2-5 series. A leading digit of 1 or 5 doubles the value; any
	/// other digit multiplies it by 2.5. For example, 1 goes to 2, 2 to 5, 5 to 10 and 20 to 50. An
	/// input of exactly 1 keeps level1 at 1 and becomes 2. Zero stays zero.
	/// </summary>
	private static void StepUpNiceValue(ref double v)
	{
		int i, level1;
		string str;
		bool positive;
		char decimalSeperatorChar =System.Convert.ToChar(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);

		//Get whether the step is a positive number.
		positive = true;
		if (v < 0)
		{
			positive = false;
		}

		v = System.Math.Abs(v);

		level1 = 1;
		if (v > 1)
		{
			level1 = int.Parse(v.ToString()[0].ToString());
		}
		else if (v == 0)
		{
			v = 0;
			return;
		}

		if (v < 1) //relation to the place after '.'
		{
			// For fractions, the first digit that is neither 0 nor the decimal separator is used,
			// so 0.05 gives 5 and doubles to 0.1.
			str = v.ToString();
			for (i = 0; i < str.Length; i++)
			{
				if (str[i] != '0')
				{
					if (str[i] != decimalSeperatorChar)
					{
						level1 = int.Parse(str[i].ToString());
						break;
					}
				}
			}
		}

		if (level1 == 1 || level1 == 5)
		{
			v = 2 * v;
		}
		else
		{
			v = v * 5 / 2;
		}

		//restore the original sign for the step.
		if (!positive)
		{
			v = -v;
		}
	}

	/// <summary>
	/// Inverse of StepUpNiceValue. A leading 1 or 2 halves the value and any other digit multiplies
	/// it by 0.4, so 10 goes to 5, 5 to 2 and 2 to 1.
	/// </summary>
	private static void StepDownNiceValue(ref double v)
	{
		int i, level1;
		string str;
		bool positive;
		char decimalSeperatorChar =System.Convert.ToChar(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);

		//Get whether the step is a positive number.
		positive = true;
		if (v < 0)
		{
			positive = false;
		}

		v = System.Math.Abs(v);

		level1 = 1;
		if (v > 1)
		{
			level1 = int.Parse(v.ToString()[0].ToString());
		}
		else if (v == 0)
		{
			v = 0;
			return;
		}

		if (v < 1) //relation to the place after '.'
		{
			str = v.ToString();
			for (i = 0; i < str.Length; i++)
			{
				if (str[i] != '0')
				{
					if (str[i] != decimalSeperatorChar)
					{
						level1 = int.Parse(str[i].ToString());
						break;
					}
				}
			}
		}

		if (level1 == 1 || level1 == 2)
		{
			v = v / 2;
		}
		else
		{
			v = v * 2 / 5;
		}

		//restore the original sign for the step.
		if (!positive)
		{
			v = -v;
		}
	}

	internal static bool IsIntervalKind(ChartType2 t)
	{
		if (t == (ChartType2)12 || t == (ChartType2)13 || t == (ChartType2)60
			|| t == (ChartType2)61 || t == (ChartType2)62 || t == (ChartType2)63
			|| t == (ChartType2)64)
		{
			return true;
		}

		return false;
	}

	private static bool IsSpecialKindA(ChartType2 tonb)
	{
		switch (tonb)
		{
			case (ChartType2)1:
			case (ChartType2)4:
			case (ChartType2)7:
			case (ChartType2)10:
			case (ChartType2)15:
			case (ChartType2)19:
			case (ChartType2)22:
			case (ChartType2)25:
			case (ChartType2)29:
			case (ChartType2)32:
			case (ChartType2)38:
			case (ChartType2)41:
			case (ChartType2)51:
			case (ChartType2)54:
				return true;
			default:
				return false;
		}
	}

	/// <summary>
	/// These kinds have their values divided by 100 and formatted with the fixed percent format
	/// string before their labels are measured.
	/// </summary>
	private static bool IsPercentKind(ChartType2 t)
	{
		switch (t)
		{
			case (ChartType2)8:
			case (ChartType2)11:
			case (ChartType2)16:
			case (ChartType2)20:
			case (ChartType2)23:
			case (ChartType2)26:
			case (ChartType2)30:
			case (ChartType2)33:
			case (ChartType2)39:
			case (ChartType2)42:
			case (ChartType2)52:
			case (ChartType2)55:
				return true;
			default:
				return false;
		}
	}

	private static bool IsPairKind(ChartType2 t)
	{
		if (t == (ChartType2)13 || t == (ChartType2)12)
		{
			return true;
		}
		return false;
	}
	private static bool IsKindSixty(ChartType2 t)
	{
		if (t == (ChartType2)60)
		{
			return true;
		}
		return false;
	}

	private static bool IsStackedKind(ChartType2 t)
	{
		if (t == (ChartType2)57 || t == (ChartType2)58 || t == (ChartType2)59)
		{
			return true;
		}
		return false;
	}
	private static bool IsKindOneOrFour(ChartType2 t)
	{
		if (t == (ChartType2)1 || t == (ChartType2)4)
		{
			return true;
		}
		return false;
	}

	private static bool IsCompactKind(ChartType2 t)
	{
		switch (t)
		{
			case (ChartType2)6:
			case (ChartType2)7:
			case (ChartType2)8:
			case (ChartType2)9:
			case (ChartType2)10:
			case (ChartType2)11:
			case (ChartType2)24:
			case (ChartType2)25:
			case (ChartType2)26:
			case (ChartType2)31:
			case (ChartType2)32:
			case (ChartType2)33:
			case (ChartType2)53:
			case (ChartType2)54:
			case (ChartType2)55:
				return true;
			default:
				break;
		}
		return false;
	}

	internal static bool IsPeriodKind(ChartType2 t)
	{
		if (t == (ChartType2)44 || t == (ChartType2)45 || t == (ChartType2)48 || t == (ChartType2)49 || t == (ChartType2)47 || t == (ChartType2)46)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Projects the lowest and highest tick for the current step. The count picks the case: 1 moves
	/// only the lower bound, 2 only the upper bound, and any other value builds both from zero. The
	/// step then goes up when the span holds too many steps. Otherwise it goes down, unless the
	/// smaller step would exceed tickLimit ticks, in which case the original step is kept.
	/// </summary>
	internal static void AdjustAxisStep(ChartAxisScale t, double oldMax, double minVal, ref double step, int count, double criticalMax, double criticalMin, bool surrounded, bool meetMin, bool round, ChartSeriesNode nc, System.Drawing.Rectangle fontRect)
	{
		// These starting values remain for whichever bound a branch below does not compute.
		double newMin = oldMax;
		double newMax = minVal;

		double temp;
		int pow = DrawingUtils.GetSignificantDigits(step);
		double maxStep, minStep, newMaxStep, lengthOfChart;
		int neededLengthByStep, tickLimit;
		ChartElement3 axisCategory;
		ChartTitle pm;
		ShapeTextFormat titleFont;
		int v;
		string numberFormat;
		double value;

		string label;
		bool sourceLinked, isValueAsDate;
		System.Drawing.Size labelSize;

		if (count == 1)
		{
			minStep = minVal;
			if (!t.bslg())
			{
				newMin = t.bsla();
			}
			else
			{
				// Walks down from minVal in steps until the value is below oldMax by less than a
				// step. For example, minVal 10, oldMax 3 and step 2 visit 10, 8, 6, 4 and 2,
				// leaving newMin 2.
				while (minStep >= oldMax || oldMax - minStep < step)
				{
					minStep = DrawingUtils.RoundToPrecision(minStep, pow);
					newMin = minStep;
					temp = step;
					minStep = DrawingUtils.SubtractWithPrecision(minStep, temp);
				}

				// One more step down is taken when criticalMin sits within a step of newMin,
				// newMin is nonzero, and the ratio test passes.
				if ((DrawingUtils.SubtractWithPrecision(criticalMin, newMin) <= step) && (newMin != 0)
					&& ((criticalMin - minVal) / (newMin - minVal) > 0.9523809523809523)
					&& (newMin != 0))
				{
					newMin = DrawingUtils.RoundToPrecision(newMin - step, pow);
				}
			}
		}
		else if (count == 2)
		{
			maxStep = oldMax;
			if (!t.bslf())
			{
				newMax = t.bskw();
			}
			else
			{
				v = 0;
				// Counts up from oldMax by multiples of the step until a value reaches minVal +
				// step, keeping the last value before that. For example, oldMax 0, minVal 7 and
				// step 2 end with newMax 8.
				while ((maxStep < minVal || maxStep < minVal + step))
				{
					maxStep = DrawingUtils.RoundToPrecision(maxStep, pow);
					newMax = maxStep;
					temp = step;
					v++;
					maxStep = oldMax + temp * v;
				}
				if ((DrawingUtils.SubtractWithPrecision(newMax, criticalMax) <= step) && (newMax != 0)
					&& ((criticalMax - oldMax) / (newMax - oldMax) > 0.9523809523809523)
					&& (newMax != 0))
				{
					newMax = DrawingUtils.RoundToPrecision(newMax + step, pow);
				}
			}

		}
		else
		{
			newMaxStep = 0;
			if (t.bslg())
			{
				while (newMaxStep >= oldMax || oldMax - newMaxStep < step)
				{
					newMaxStep = DrawingUtils.RoundToPrecision(newMaxStep, pow);
					newMin = newMaxStep;
					temp = step;
					newMaxStep = DrawingUtils.SubtractWithPrecision(newMaxStep, temp);
				}

				if ((DrawingUtils.SubtractWithPrecision(criticalMin, newMin) <= step) || (newMin == 0))
				{
					if ((criticalMin - minVal) / (newMin - minVal) > 0.9523809523809523
					&& (newMin != 0))
					{
						newMin = DrawingUtils.RoundToPrecision(newMin - step, pow);
					}
				}
			}
			else
			{
				newMin = t.bsla();
			}

			newMaxStep = 0;
			if (!t.bslf())
			{
				newMax = t.bskw();
			}
			else
			{
				// Same walk as above but starting at zero, so the upper bound lies on the step
				// grid through zero. The same ratio test can extend newMax by one step.
				while (newMaxStep <= minVal || newMaxStep < minVal + step)
				{
					newMaxStep = DrawingUtils.RoundToPrecision(newMaxStep, pow);
					newMax = newMaxStep;
					temp = step;
					newMaxStep = DrawingUtils.AddWithPrecision(newMaxStep, temp);
				}

				if ((DrawingUtils.SubtractWithPrecision(newMax, criticalMax) <= step) || (newMax == 0))
				{

					if ((criticalMax - oldMax) / (newMax - oldMax) > 0.9523809523809523
					&& (newMax != 0))
					{
						newMax = DrawingUtils.RoundToPrecision(newMax + step, pow);
					}

				}
			}

		}

		lengthOfChart = step;
		// This is the number of steps the projected range spans. The original step is saved just
		// above so it can be restored at the end.
		double tempStep = (newMax - newMin) / step;
		if (IsPairKind(t.GetBaseObject().GetChartKind()))
		{
			neededLengthByStep = 10;
		}
		else
		{
			neededLengthByStep = 11;
		}

		// The allowed step count is 10 for pair kinds and 11 otherwise, and 13 for special types
		// or rounding. A range crossing zero allows one more step, unless the critical span
		// already covers at least 9.091 steps.
		if (t.GetBaseObject().IsSpecialType() || round)
		{
			neededLengthByStep = 13;
		}
		else if (newMax > 0 && newMin < 0)
		{
			neededLengthByStep++;
			if ((criticalMax - criticalMin) / step >= 9.091)
			{
				neededLengthByStep--;
			}
		}

		// Too many steps means a coarser step. The return skips the tickLimit check below.
		if (tempStep >= neededLengthByStep)
		{
			StepUpNiceValue(ref step);
			return;
		}
		else
		{
			// The finer step is tried. For example, span 40 with step 10 (4 < 11) becomes 5 and
			// holds, since 40 is not above 10 × 5. Span 80 becomes 5 and then reverts to 10.
			StepDownNiceValue(ref step);
			tickLimit = 10;
			// With rounding, the limit tightens to 9. It goes back to 10 only when fontRect is
			// wider than twenty times the formatted width of newMax.
			if (round)
			{
				tickLimit = 9;

				isValueAsDate = false;
				pm = t.GetBaseObject();
				var chLen = nc.aqgw();
				titleFont = t.GetTextFormat();
				axisCategory = nc.GetSeriesCollection().opb(0);
				numberFormat = axisCategory != null ? axisCategory.GetCaption() : null;
				sourceLinked = axisCategory != null && axisCategory.GetShowCaption();
				if (axisCategory != null && (((int)t.bskj() == 0) || (t.bskj() == (AxisKind5)2)))
				{
					numberFormat = axisCategory.GetLabel();
					sourceLinked = axisCategory.GetLinkedToSource();
				}

				if ((titleFont.GetIsEnabled() && axisCategory != null))
				{
					isValueAsDate = true;
				}

				value = newMax;
				if (IsPercentKind(chLen))
				{
					value /= 100;
					numberFormat = StringTable.xjd(-301414678);
				}

				label = string.Empty;

				value = value * System.Math.Pow(10, t.GetGridFormat().bwjp());
				if (isValueAsDate)
				{
					label = (DataLabelRenderer.FormatValue(pm.GetPrintSettings(), value, numberFormat, sourceLinked, pm.IsEnabledFlag()));
				}
				else
				{
					label = ((AxisPainter.FormatCellValue(t, value)));
				}

				System.Drawing.Size pixels = new System.Drawing.Size(fontRect.Width, fontRect.Height);
				labelSize = TextLayout.MeasureText(pm.Mode(), label, titleFont.GetRotationAngle(),
				titleFont.GetDrawingFont(), pixels, (TextAlignment)1, (TextAlignment)1, titleFont.GetLayoutMode(), pm.IsEnabled());

				MeasureAxisLabelLength(t.GetBaseObject().Mode(), t, round, nc, fontRect);

				if (fontRect.Width > (labelSize.Width * 10 * 2))
				{
					tickLimit = 10;
				}
			}
		}

		if (((newMax - newMin) > ((tickLimit) * step)))
		{
			step = lengthOfChart;
		}
	}

	/// <summary>
	/// Does nothing when labels are at (LabelPosition)3 or there are at most two ticks. An all-zero
	/// range is replaced by bounds 1 and 0 with both critical flags off. Only when isMaxScale and
	/// needMovingMaxTickCriticalMin are both set does it refine the step, write the first and last
	/// ticks back with bsjv and bsjz, and store the step with bsju.
	/// </summary>
	internal static void ApplyAxisScaling(ChartAxisScale t, double min, double max, ChartType2 toNb, float chartHeight, bool isMaxScale, ChartSeriesNode nc, bool criticalMinScale, bool criticalMaxScale, bool needMovingMaxTickCriticalMin)
	{
		ChartAxisScale chart = t;
		ChartTitle pm = chart.GetBaseObject();
		int tickLabelCount;
		System.Collections.ArrayList series = chart.bshk;
		if (chart.bslb() == (LabelPosition)3)
		{
			return;
		}
		if (series.Count <= 2)
		{
			return;
		}

		double oldMax = min;
		double minVal;
		double criticalMin = max;
		if (min == max && min == 0)
		{
			chart.bsjv(1);
			min = 1;
			oldMax = 1;
			chart.bsjz(0);
			criticalMinScale = false;
			criticalMaxScale = false;
		}

		if (isMaxScale && needMovingMaxTickCriticalMin)
		{
			if (IsLinearKind(toNb))
			{
				if (min == 100 && criticalMinScale)
				{
					chart.bsjv(100);
				}
				if (max == -100 && criticalMaxScale)
				{
					chart.bsjz(-100);
				}
			}

			tickLabelCount = 1;
			// bshk is ordered largest first, so the last entry is the smallest tick and the first
			// is the largest.
			minVal = ((double)chart.bshk[chart.bshk.Count - 1]);
			double criticalMax = ((double)chart.bshk[0]);

			// Both flags give 3, lowered to 2 when the smallest tick is 0 and to 1 when the
			// largest is 0, with the later check winning. Only the max flag gives 1. Every other
			// combination gives 2.
			if (criticalMinScale && criticalMaxScale)
			{
				tickLabelCount = 3;
				if (minVal == 0)
				{
					tickLabelCount = 2;
				}
				if (criticalMax == 0)
				{
					tickLabelCount = 1;
				}
			}
			else if (!criticalMinScale && criticalMaxScale)
			{
				tickLabelCount = 1;
			}
			else
			{
				tickLabelCount = 2;
			}



			double tstep = chart.bsku();

			RefineStep(ref tstep, chart, nc, chartHeight, tickLabelCount, minVal, criticalMax, oldMax, criticalMin,
				criticalMinScale, criticalMaxScale, toNb);

			if (chart.bshk.Count >= 2)
			{
				chart.bsjv((double)chart.bshk[0]);
				chart.bsjz((double)chart.bshk[chart.bshk.Count - 1]);

				chart.bsju(tstep);

				// Keeps the minor unit at a fifth of the new major unit when bsli() is set.
				if (chart.bsli())
				{
					chart.bsjy(chart.bsku() / 5);
				}
			}
		}

	}

	/// <summary>
	/// Compares label spacing, chartHeight / (tick count - 1), with the scaled font size. Spacing
	/// above 9 font sizes steps down and rebuilds the ticks, unless that makes the span exceed 11
	/// steps. Spacing below the ratio steps up and rebuilds. If the count does not change, the old
	/// step and ticks are restored; otherwise it recurses until the spacing fits or the count stops
	/// changing.
	/// </summary>
	private static void RefineStep(ref double step, ChartAxisScale chart, ChartSeriesNode nc,
		float chartHeight, int tickLabelCount, double minVal, double criticalMax,
		double oldMax, double minorVal,
		bool criTicKMinScale, bool criTickMaxScale, ChartType2 type)
	{
		System.Collections.ArrayList series;
		float labelInterval;
		ChartTitle pm = chart.GetBaseObject();
		series = chart.bshk;
		if (chart.bslb() == (LabelPosition)3)
		{
			return;
		}
		if (series.Count <= 2)
		{
			return;
		}
		float fontHeightRatio = 0;

		fontHeightRatio = (chart.GetTextFormat().GetScaledFontSize());
		float ratio;
		// The spacing ratio comes from the drawing font size: 1.9 up to 9, 2.5 up to 10 (2.7 when
		// bskr() is false and the chart is under 150 high), and 3 above that. For example, height
		// 300 with 11 ticks gives spacing 30; at font size 10 that is 3, which triggers neither
		// branch.
		if (chart.GetTextFormat().GetDrawingFont().Size <= 9)
		{
			ratio = 1.9f;
		}
		else if (chart.GetTextFormat().GetDrawingFont().Size <= 10)
		{
			ratio = 2.5f;
			if (!chart.bskr())
			{
				if (chartHeight < 150)
					ratio = 2.7f;
			}
		}
		else
		{
			ratio = 3;
		}

		labelInterval = chartHeight / (chart.bshk.Count - 1);

		if ((labelInterval / fontHeightRatio > 9))
		{
			if (HasFixedLayout(pm)
				|| !criTicKMinScale || !criTickMaxScale)
			{
				StepDownNiceValue(ref step);
				// The first entry minus the last is the full span, because the list is ordered
				// largest first.
				if ((((double)series[0]) - ((double)series[series.Count - 1])) > 11 * step)
				{
					StepUpNiceValue(ref step);
					return;
				}

				double temp = step;
				CalculateTickValues(chart, tickLabelCount, temp, minVal, criticalMax, series, oldMax, minorVal, criTicKMinScale, criTickMaxScale, type);
				return;
			}
		}

		if ((labelInterval / fontHeightRatio < ratio))
		{
			double tempStep = step;

			int tmpCount = series.Count;
			StepUpNiceValue(ref step);
			double maxStep = step;
			CalculateTickValues(chart, tickLabelCount, maxStep, minVal, criticalMax, series, oldMax, minorVal, criTicKMinScale, criTickMaxScale, type);

			// An unchanged tick count means the coarser step gained nothing, so the original step
			// and its ticks are restored.
			if (series.Count == tmpCount)
			{
				step = tempStep;
				CalculateTickValues(chart, tickLabelCount, tempStep, minVal, criticalMax, series, oldMax, minorVal, criTicKMinScale, criTickMaxScale, type);
				return;
			}
			RefineStep(ref step, chart, nc, chartHeight, tickLabelCount, minVal, criticalMax, oldMax, minorVal, criTicKMinScale, criTickMaxScale, type);
		}
	}

	private static bool IsLinearKind(ChartType2 chartType)
	{
		switch (chartType)
		{
			case (ChartType2)8:
			case (ChartType2)16:
			case (ChartType2)20:
			case (ChartType2)11:
				return true;
			default:
				break;
		}
		return false;
	}

	/// <summary>
	/// Formats every entry of bshk, including both ends, and returns the narrowest measured width.
	/// With an empty list it returns the initial 2147483647. Each entry is unboxed as double, so a
	/// string entry would throw InvalidCastException here.
	/// </summary>
	private static float MeasureMinLabelWidth(ChartAxisScale chart, ChartSeriesNode nc, float rectWidth)
	{
		double seriesValue;
		ChartTitle pm;
		int i;
		ShapeTextFormat titleFont;
		ChartElement3 axisCategory;
		float minWidth;
		ChartType2 toNb = nc.aqgw();
		pm = chart.GetBaseObject();
		titleFont = chart.GetTextFormat();
		axisCategory = nc.GetSeriesCollection().opb(0);

		string numberFormatLabel = axisCategory != null ? axisCategory.GetCaption() : null;
		bool criticalLinked = axisCategory != null && axisCategory.GetShowCaption();
		bool isValueAsDate = false;
		if ((titleFont.GetIsEnabled() && axisCategory != null))
		{
			isValueAsDate = true;
		}
		minWidth = 2147483647;
		for (i = 0; i < chart.bshk.Count; i++)
		{
			seriesValue = (double)chart.bshk[i];
			// Only the two named percentage kinds are divided by 100 here, not the full
			// IsPercentKind set used elsewhere.
			if (toNb == ChartType2.Percentage || toNb == ChartType2.StackedPercentage)
			{
				seriesValue /= 100;
				numberFormatLabel = StringTable.xjd(-301414678);
			}
			string textToMeasure = string.Empty;

			seriesValue = seriesValue * System.Math.Pow(10, chart.GetGridFormat().bwjp());
			if (isValueAsDate)
			{
				textToMeasure = (DataLabelRenderer.FormatValue(pm.GetPrintSettings(), seriesValue, numberFormatLabel, criticalLinked, pm.IsEnabledFlag()));
			}
			else
			{
				textToMeasure = ((AxisPainter.FormatCellValue(chart, seriesValue)));
			}

			// Text is measured within the base object's full width and height rather than a font
			// rectangle.
			System.Drawing.Size size , pixels = new System.Drawing.Size(((ChartElement)chart.GetBaseObject()).Width, ((ChartElement)chart.GetBaseObject()).Height);
			size =  TextLayout.MeasureText(pm.Mode(), textToMeasure, titleFont.GetRotationAngle(),
				titleFont.GetDrawingFont(), pixels, (TextAlignment)1, (TextAlignment)1, pm.IsEnabled());


			if (size.Width < minWidth)
			{
				minWidth = size.Width;
			}
		}
		return minWidth;
	}
};
