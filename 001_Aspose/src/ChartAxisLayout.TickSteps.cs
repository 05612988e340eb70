/*
 * Chooses the value range, tick interval and tick labels for a chart value axis and writes them
 * back to the axis. LayoutAxis first handles all-zero and inverted data. It then asks
 * ComputeAxisBounds for bounds, an interval and an alignment code, fills labels with
 * FillTickValues, and coarsens the interval while the measured label text is longer than the axis
 * can hold. ApplyAutoScale is a later pass over the already-filled axis.bshk list, in which
 * ApplyScaleAdjust widens or narrows the step by comparing label spacing with font size.
 * SplitMagnitude, SplitMantissa, IncreaseTickStep and DecreaseTickStep supply the rounded steps
 * and bounds the other methods share, and tick lists are built largest first.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using Aspose.Cells;

internal sealed partial class ChartAxisLayout
{
	/// <summary>
	/// Fills labelValues with descending tick values and stores the chosen top, bottom and interval
	/// on the axis. maximum and minimum are the data extremes. originalMax and originalMin keep
	/// them before any widening, so the end-tick rules can judge how close the data sits to the
	/// outer ticks.
	/// </summary>
	internal static void LayoutAxis(RenderContext chartView, SheetComponentSet axis, double maximum, double minimum, bool isAutoMax, ArrayList labelValues, ChartType2 chartType, Rectangle axisArea, bool isXOrX1, ChartSeries chartContext)
	{
		// When bskp is set, the work goes to the other LayoutAxis overload, which has no isAutoMax
		// parameter, and nothing below runs.
		if (axis.bskp())
		{
			LayoutAxis(chartView, axis, maximum, minimum, labelValues, chartType, axisArea, isXOrX1, chartContext);
			return;
		}
		double originalMax = maximum;
		double originalMin = minimum;
		ChartContext2 chart = axis.GetContainer();
		bool isPercent = axis.bslk();
		// For all-zero data the axis becomes 0 to 1.2. It becomes 0 to 1 instead for types
		// accepted by IsMultiLevelType or IsBarChartType, percent axes, ztx charts, or when
		// isAutoMax is false, so there is always a non-empty range to tick.
		if (maximum == minimum && maximum == 0.0)
		{
			double num = 1.2;
			if (IsMultiLevelType(chartType) || isPercent || axis.GetContainer().ztx() || IsBarChartType(chartType) || !isAutoMax)
			{
				num = 1.0;
			}
			axis.bsjv(num);
			maximum = num;
			originalMax = num;
			axis.bsjz(0.0);
			// A percent axis whose bsjy display text is empty gets a string-table text and is
			// switched off through SetIsEnabled(false).
			if (isPercent && axis.bsjy().GetDisplayText() == string.Empty)
			{
				axis.bsjy().SetDisplayText(StringTable.xjd(-301414687));
				axis.bsjy().SetIsEnabled(false);
			}
		}
		else if (maximum <= minimum)
		{
			// When maximum is not above minimum, the range is widened by ten steps on the free
			// side. The step is the SplitMagnitude step of the fixed end when bslh is set,
			// otherwise bsku. Example with bslh set, bskw() not above zero and maximum = minimum =
			// -5: the step is -1, so minimum becomes -5 - 10 = -15.
			if (!axis.bslf() && axis.bslg())
			{
				double num2;
				if (axis.bslh())
				{
					double num3;
					SplitMagnitude(maximum, out num2, out num3);
				}
				else
				{
					num2 = axis.bsku();
				}
				// A positive bskw() pulls the bottom to zero. A zero step would give no spread, so
				// -1 is used in that case.
				if (axis.bskw() > 0.0)
				{
					minimum = 0.0;
				}
				else if (num2 == 0.0)
				{
					minimum = -1.0;
				}
				else
				{
					minimum = maximum - Math.Abs(num2) * 10.0;
				}
			}
			else if (axis.bslf() && !axis.bslg())
			{
				double num4;
				if (axis.bslh())
				{
					double num5;
					SplitMagnitude(minimum, out num4, out num5);
				}
				else
				{
					num4 = axis.bsku();
				}
				// Mirror of the case above: a negative bsla() puts the top at zero, a zero step
				// gives a top of 1, and otherwise the top sits ten steps above minimum.
				if (axis.bsla() < 0.0)
				{
					maximum = 0.0;
				}
				else if (num4 == 0.0)
				{
					maximum = 1.0;
				}
				else
				{
					maximum = minimum + Math.Abs(num4) * 10.0;
				}
			}
			else if (!axis.bslf() && !axis.bslg() && axis.bskw() == axis.bsla() && axis.bskw() != 0.0)
			{
				// With both flags clear and equal nonzero bskw and bsla, maximum becomes twice
				// minimum and is stored through bsjv.
				axis.bsjv(maximum = minimum * 2.0);
			}
		}
		// These snapshots of bslf and bslg are taken before ComputeAxisBounds can rewrite the
		// axis. FillTickValues uses them for end-tick trimming but still reads the axis flags
		// directly for clamping.
		bool isMaxAuto = axis.bslf();
		bool isMinAuto = axis.bslg();
		double interval = 0.0;
		// Alignment 1 grows ticks down from upper, 2 grows them up from lower, and 3 grows them
		// both ways from zero. ComputeAxisBounds overwrites this value.
		int alignment = 1;
		// Percent data that reaches exactly 100 or -100 pins that end, when its flag is set,
		// before the bounds are computed.
		if (isPercent)
		{
			if (maximum == 100.0 && axis.bslf())
			{
				axis.bsjv(100.0);
			}
			if (minimum == -100.0 && axis.bslg())
			{
				axis.bsjz(-100.0);
			}
		}
		double upper = 0.0;
		double lower = 0.0;
		ComputeAxisBounds(ref upper, ref lower, ref minimum, ref maximum, ref interval, ref alignment, axis, isXOrX1, originalMax, originalMin, isMaxAuto, isMinAuto, isPercent);
		// When bsli is clear, bsky acts as a floor for the interval. A fixed bsku below it (with
		// bslh clear) raises a CellsException rather than being raised to the floor.
		if (!axis.bsli())
		{
			if (!axis.bslh() && axis.bsku() < axis.bsky())
			{
				throw new CellsException(ExceptionType.Chart, StringTable.xjd(-301182552));
			}
			if (interval < axis.bsky())
			{
				interval = axis.bsky();
			}
		}
		FillTickValues(axis, alignment, interval, lower, upper, labelValues, originalMax, originalMin, isMaxAuto, isMinAuto, isPercent);
		// This is the total pixel length the labels need along the axis, compared below with the
		// length available.
		int labelLength = MeasureLabelLength(chartView, axis, isXOrX1, chartContext, axisArea);
		int axisLength = 0;
		// For ztx charts the available length comes from bldp (alqv along X, alqx otherwise)
		// rather than from axisArea.
		if (axis.GetContainer().ztx())
		{
			if (isXOrX1)
			{
				axisLength = (int)axis.GetContainer().bldp().alqv();
			}
			else
			{
				axisLength = (int)axis.GetContainer().bldp().alqx();
			}
		}
		else if (isXOrX1)
		{
			axisLength = axisArea.Width;
		}
		else
		{
			axisLength = axisArea.Height;
		}
		// A short area (15 pixels or less, or no taller than the font) lets the coarsening loop go
		// down to two labels instead of three.
		bool flag = false;
		if (axisArea.Height <= 15 || axisArea.Height <= chart.bldl().bsjy().GetDrawingFont().Height)
		{
			flag = true;
		}
		int minLabels = 3;
		if (flag)
		{
			minLabels = 2;
		}
		double lastInterval = interval;
		int count = labelValues.Count;
		int lastLength = labelLength;
		// Primary axes whose labels need 91 to 149 pixels may overflow by 30% (50% with xdy)
		// before the interval is coarsened.
		float scale = GetLabelScaleFactor(labelLength, axisLength, axis.GetContainer().zuq().cbvz(), chart.xdy());
		// The coarsening loop runs only when bslh is set. Each pass replaces the interval with its
		// SplitMagnitude step times ten (10 → 20 → 50 → 100), then refills and remeasures the
		// labels. MeasureLabelLength reads axis.bshk, not the labelValues argument.
		while (axis.bslh() && labelValues.Count > minLabels && labelLength > axisLength * scale && axisLength != 0)
		{
			double bound;
			SplitMagnitude(interval, out interval, out bound);
			interval *= 10.0;
			FillTickValues(axis, alignment, interval, lower, upper, labelValues, originalMax, originalMin, isMaxAuto, isMinAuto, isPercent);
			labelLength = MeasureLabelLength(chartView, axis, isXOrX1, chartContext, axisArea);
			// A pass that changes nothing in interval, label count or length ends the loop. If the
			// interval itself moved but count or length stalled, the previous interval and its
			// labels are restored.
			if (lastInterval == interval || count == labelValues.Count || lastLength == labelLength)
			{
				if (interval == lastInterval)
				{
					break;
				}
				interval = lastInterval;
				FillTickValues(axis, alignment, interval, lower, upper, labelValues, originalMax, originalMin, isMaxAuto, isMinAuto, isPercent);
				break;
			}
			lastInterval = interval;
			count = labelValues.Count;
			lastLength = labelLength;
		}
		// Labels are descending, so the first becomes the top (bsjv) and the last the bottom
		// (bsjz). bsju gets the interval only when bslh is set, and bsjy gets a fifth of bsku when
		// bsli is set.
		if (labelValues.Count >= 2)
		{
			axis.bsjv((double)labelValues[0]);
			axis.bsjz((double)labelValues[labelValues.Count - 1]);
			if (axis.bslh())
			{
				axis.bsju(interval);
			}
			if (axis.bsli())
			{
				axis.bsjy(axis.bsku() / 5.0);
			}
		}
	}

	/// <summary>
	/// Returns the tolerance multiplier for label length: 1 by default, and 1.3 for a primary
	/// (cbvz) axis whose label length is strictly between 90 and 150, plus 0.2 in landscape mode.
	/// </summary>
	private static float GetLabelScaleFactor(int num, int num2, bool isPrimary, bool isLandScapeMode)
	{
		float result = 1f;
		if (isPrimary && num > 90 && num < 150)
		{
			result = 1.3f;
			if (isLandScapeMode)
			{
				result += 0.2f;
			}
		}
		return result;
	}

	/// <summary>
	/// Sets upper, lower, interval and alignment, and may rewrite minimum, maximum and the ends
	/// stored on the axis. With bslh set, the interval comes from SplitMagnitude of the data and
	/// ApplyTickStep may refine it. Otherwise the interval is bsku and only the ends move. Data
	/// that sits far from zero (minimum at least five times the range) gets a tight window instead
	/// of one starting at zero.
	/// </summary>
	private static void ComputeAxisBounds(ref double upper, ref double lower, ref double minimum, ref double maximum, ref double interval, ref int alignment, SheetComponentSet axis, bool isXOrX1, double originalMax, double originalMin, bool isMaxAuto, bool isMinAuto, bool isPercent)
	{
		// The rounded copies only decide whether the range is degenerate; the unrounded values
		// drive the arithmetic.
		double roundedMax = DrawingUtils.RoundToPrecision(maximum, DrawingUtils.GetSignificantDigits(maximum));
		double roundedMin = DrawingUtils.RoundToPrecision(minimum, DrawingUtils.GetSignificantDigits(minimum));
		if (axis.bslh())
		{
			double minStep;
			double minBound;
			double maxStep;
			double maxBound;
			SplitMagnitude(minimum, out minStep, out minBound);
			SplitMagnitude(maximum, out maxStep, out maxBound);
			// lower and upper start as the SplitMagnitude bounds of each end, unless the data
			// already lies beyond them. The larger step magnitude becomes the interval. Example:
			// maximum 347 gives step 50 and upper 400.
			lower = minimum < minBound ? minimum : minBound;
			upper = maximum > maxBound ? maximum : maxBound;
			if (Math.Abs(maxStep) > Math.Abs(minStep))
			{
				interval = Math.Abs(maxStep);
				// For the two connected-scatter types with bske set, a step above 1 is replaced by
				// the floored mean of both steps.
				if (IsPercentStackedType(axis.GetContainer().ztj()) && axis.bske() && interval > 1.0)
				{
					interval = Math.Floor((maxStep + minStep) / 2.0);
				}
			}
			else
			{
				interval = Math.Abs(minStep);
			}
			if (roundedMax != roundedMin && maximum > 0.0 && minimum > 0.0)
			{
				double range = DrawingUtils.SubtractWithPrecision(maximum, minimum);
				double rangeStep;
				double rangeBound;
				SplitMagnitude(range, out rangeStep, out rangeBound);
				// Worked case: minimum 100 and maximum 110 give range 10, step 2 and bound 12.
				// Since 100/10 ≥ 5, lower = 94, upper = 112 and interval = 2. Five steps do not
				// trigger an increase, and start = floor((300 - 110) / 4) * 2 = 94 becomes the
				// bottom when both flags are set.
				if (minimum / range >= 5.0)
				{
					lower = DrawingUtils.SubtractWithPrecision(minimum, rangeBound / 2.0);
					upper = minimum + rangeBound;
					interval = Math.Abs(rangeStep);
					float maxSteps = 8f;
					// If the data spans this many intervals or more, IncreaseTickStep moves the
					// interval up the 1-2-5 ladder once. The limit is 9 for Automatic or Custom
					// bskj, 8.2 for connected scatter, and 8 otherwise.
					if (axis.bskj() == AxisKind5.Automatic || axis.bskj() == AxisKind5.Custom)
					{
						maxSteps = 9f;
					}
					else if (IsPercentStackedType(axis.GetContainer().ztj()))
					{
						maxSteps = 8.2f;
					}
					if (DrawingUtils.SubtractWithPrecision(maximum, minimum) / interval >= maxSteps)
					{
						IncreaseTickStep(ref interval);
					}
					int digits = DrawingUtils.GetSignificantDigits(interval);
					double start = DrawingUtils.RoundToPrecision(Math.Floor((3.0 * minimum - maximum) / (2.0 * interval)) * interval, digits);
					if (IsPercentStackedType(axis.GetContainer().ztj()))
					{
						// Connected-scatter types take the start from RoundTickStep instead.
						start = RoundTickStep(minimum, interval);
					}
					if (axis.bslg() && axis.bslf())
					{
						axis.bsjz(start);
						lower = start;
					}
				}
				else
				{
					// For positive data close to zero, the bottom snaps to zero when bslg is set.
					// With only bslf set, upper becomes the first value lower + k·interval above
					// maximum.
					if (axis.bslg())
					{
						lower = 0.0;
					}
					if (axis.bslg() && axis.bslf())
					{
						axis.bsjz(0.0);
					}
					else if (!axis.bslg() && axis.bslf())
					{
						interval = Math.Abs(rangeStep);
						double value = lower;
						while (value <= maximum)
						{
							value += interval;
						}
						upper = value;
					}
				}
			}
			else if (roundedMax != roundedMin && maximum < 0.0 && minimum < 0.0)
			{
				// In this negative mirror the range is negative, so minimum / range is positive
				// and the far-from-zero test matches the positive case. start walks down from zero
				// until it is no more than three intervals above maximum.
				double range = minimum - maximum;
				double rangeStep;
				double rangeBound;
				SplitMagnitude(range, out rangeStep, out rangeBound);
				if (minimum / range >= 5.0)
				{
					upper = maximum - rangeBound / 2.0;
					lower = maximum + rangeBound;
					interval = Math.Abs(rangeStep);
					if ((maximum - minimum) / interval >= 8.0)
					{
						IncreaseTickStep(ref interval);
					}
					int digits = DrawingUtils.GetSignificantDigits(interval);
					double start = 0.0;
					while (start - 3.0 * interval > maximum)
					{
						start = DrawingUtils.RoundToPrecision(start, digits);
						start -= interval;
					}
					if (axis.bslf() && axis.bslg())
					{
						axis.bsjv(start);
						upper = start;
					}
				}
				else
				{
					if (axis.bslf())
					{
						upper = 0.0;
					}
					if (axis.bslf() && axis.bslg())
					{
						axis.bsjv(0.0);
					}
					else if (!axis.bslf() && axis.bslg())
					{
						interval = Math.Abs(rangeStep);
					}
				}
			}
			else if (roundedMax != roundedMin && maximum > 0.0 && minimum < 0.0)
			{
				// For data crossing zero, the interval is the step of the full span, increased
				// once if more than 9.5 steps fit.
				double rangeStep;
				double rangeBound;
				SplitMagnitude(maximum - minimum, out rangeStep, out rangeBound);
				interval = Math.Abs(rangeStep);
				if ((maximum - minimum) / interval > 9.5)
				{
					IncreaseTickStep(ref interval);
				}
			}
			// With both flags set, alignment is 3, or 2 or 1 when the data touches zero from above
			// or below. With only bslg, it is 1 with bskw as upper. With only bslf, it is 2 with
			// bsla as lower. With neither, both ends are fixed and the interval is recomputed from
			// their span.
			if (axis.bslf() && axis.bslg())
			{
				alignment = 3;
				if (minimum == 0.0 || (maximum == minimum && maximum > 0.0))
				{
					axis.bsjz(0.0);
					alignment = 2;
					lower = 0.0;
				}
				if (maximum == 0.0 || (maximum == minimum && maximum < 0.0))
				{
					axis.bsjv(0.0);
					alignment = 1;
					upper = 0.0;
				}
			}
			else if (!axis.bslf() && axis.bslg())
			{
				alignment = 1;
				upper = axis.bskw();
				maximum = axis.bskw();
			}
			else if (axis.bslf() && !axis.bslg())
			{
				alignment = 2;
				lower = axis.bsla();
				minimum = axis.bsla();
			}
			else
			{
				alignment = 2;
				lower = axis.bsla();
				upper = axis.bskw();
				minimum = axis.bsla();
				maximum = axis.bskw();
				double step;
				double bound;
				SplitMagnitude(DrawingUtils.SubtractWithPrecision(maximum, minimum), out step, out bound);
				interval = step;
			}
			// ApplyTickStep refines the interval for non-X axes and for the bubble types.
			// ScatterConnectedByLinesWithDataMarker is refined only when the interval is already 5
			// or more.
			if (!isXOrX1 || IsScatterChartType(axis.GetContainer().ztj()))
			{
				if (axis.GetContainer().ztj() == ChartType2.ScatterConnectedByLinesWithDataMarker)
				{
					if (interval >= 5.0)
					{
						ApplyTickStep(axis, lower, upper, ref interval, alignment, originalMax, originalMin, isMaxAuto, isMinAuto, isPercent);
					}
				}
				else
				{
					ApplyTickStep(axis, lower, upper, ref interval, alignment, originalMax, originalMin, isMaxAuto, isMinAuto, isPercent);
				}
			}
			return;
		}
		// On this path bslh is clear, so the interval stays at bsku and only the ends and
		// alignment are decided.
		interval = axis.bsku();
		lower = minimum;
		upper = maximum;
		if (roundedMax != roundedMin && maximum > 0.0 && minimum > 0.0)
		{
			double range = maximum - minimum;
			double rangeStep;
			double rangeBound;
			SplitMagnitude(range, out rangeStep, out rangeBound);
			if (minimum / range >= 5.0)
			{
				lower = minimum - rangeBound / 2.0;
				upper = minimum + rangeBound;
				int digits = DrawingUtils.GetSignificantDigits(Math.Abs(rangeStep));
				// With both flags set, value climbs from zero in interval steps to the first one
				// above lower. For Automatic or Custom bskj it steps back only if that lands above
				// minimum; other kinds always step back one. The new bottom is then read through
				// bsla into minimum and lower.
				if (axis.bslg() && axis.bslf())
				{
					digits = DrawingUtils.GetSignificantDigits(interval);
					double value = 0.0;
					while (value <= lower)
					{
						value = DrawingUtils.RoundToPrecision(value, digits);
						value += interval;
					}
					if (axis.bskj() == AxisKind5.Automatic || axis.bskj() == AxisKind5.Custom)
					{
						if (value > minimum)
						{
							value -= interval;
						}
						axis.bsjz(value);
					}
					else
					{
						axis.bsjz(value - interval);
					}
					minimum = axis.bsla();
					lower = axis.bsla();
				}
			}
			else
			{
				if (axis.bslg() && axis.bslf())
				{
					axis.bsjz(0.0);
					minimum = axis.bsla();
				}
				// Otherwise lower is zero even with one flag clear. The stored bottom is reset to
				// zero only when both flags are set.
				lower = 0.0;
			}
		}
		else if (roundedMax != roundedMin && maximum < 0.0 && minimum < 0.0)
		{
			double range = minimum - maximum;
			double rangeStep;
			double rangeBound;
			SplitMagnitude(range, out rangeStep, out rangeBound);
			if (minimum / range >= 5.0)
			{
				upper = maximum - rangeBound / 2.0;
				lower = maximum + rangeBound;
				double step = Math.Abs(rangeStep);
				int digits = DrawingUtils.GetSignificantDigits(step);
				// limit is the first multiple of the range step at or below upper, walking down
				// from zero. The top is the first interval multiple below limit, one interval
				// higher for kinds other than Automatic or Custom, and is read back through bskw.
				double limit = 0.0;
				while (limit > upper)
				{
					limit = DrawingUtils.RoundToPrecision(limit, digits);
					limit -= step;
				}
				if (axis.bslf() && axis.bslg())
				{
					digits = DrawingUtils.GetSignificantDigits(interval);
					double value = 0.0;
					while (value >= limit)
					{
						value = DrawingUtils.RoundToPrecision(value, digits);
						value -= interval;
					}
					if (axis.bskj() == AxisKind5.Automatic || axis.bskj() == AxisKind5.Custom)
					{
						axis.bsjv(value);
					}
					else
					{
						axis.bsjv(value + interval);
					}
					maximum = axis.bskw();
					upper = axis.bskw();
				}
			}
			else
			{
				if (axis.bslf() && axis.bslg())
				{
					axis.bsjv(0.0);
					maximum = axis.bskw();
				}
				upper = 0.0;
			}
		}
		// The same alignment rules as the bslh path apply, except that the interval is never
		// recomputed here.
		if (axis.bslf() && axis.bslg())
		{
			alignment = 3;
			if (minimum == 0.0)
			{
				axis.bsjz(0.0);
				alignment = 2;
				lower = 0.0;
			}
			if (maximum == 0.0)
			{
				axis.bsjv(0.0);
				alignment = 1;
				upper = 0.0;
			}
		}
		else if (!axis.bslf() && axis.bslg())
		{
			alignment = 1;
			upper = axis.bskw();
			maximum = axis.bskw();
		}
		else if (axis.bslf() && !axis.bslg())
		{
			alignment = 2;
			lower = axis.bsla();
			minimum = axis.bsla();
		}
		else
		{
			alignment = 2;
			lower = axis.bsla();
			upper = axis.bskw();
			minimum = axis.bsla();
			maximum = axis.bskw();
		}
	}

	/// <summary>
	/// Returns a start one interval below the rounded input. Values above 1 round to whole numbers
	/// and others to three decimals. With an interval above 1, a result above 10 is truncated to a
	/// multiple of 10. The result is then truncated to an integer, or rounded to two decimals if it
	/// is 1 or less. Example: 123.4 with interval 5 → 123 − 5 = 118 → 110.
	/// </summary>
	private static double RoundTickStep(double value, double intervalValue)
	{
		if (value > 1.0)
		{
			value = Math.Round(value);
		}
		else
		{
			value = Math.Round(value, 3);
		}
		double num = value - intervalValue;
		if (intervalValue > 1.0 && num > 10.0)
		{
			num = (double)((int)(num / 10.0) * 10);
		}
		if (num > 1.0)
		{
			num = (double)((int)num);
		}
		else
		{
			num = Math.Round(num, 2);
		}
		return num;
	}

	/// <summary>
	/// Returns true for ztx charts and the three radar types. Area3DStacked and
	/// Area3D100PercentStacked return false even when ztx is set.
	/// </summary>
	private static bool IsTimeScale(ChartContext2 chart)
	{
		if (chart.ztj() == ChartType2.Area3D100PercentStacked || chart.ztj() == ChartType2.Area3DStacked)
		{
			return false;
		}
		if (chart.ztx() || chart.ztj() == ChartType2.Radar || chart.ztj() == ChartType2.RadarFilled || chart.ztj() == ChartType2.RadarWithDataMarkers)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Rebuilds labelValues in descending order from lower, upper, interval and alignment. It then
	/// adds or drops one outer tick on an auto end, depending on how much of the last gap the
	/// original data fills. Each tick is rounded to the interval's significant digits so that
	/// repeated additions do not drift.
	/// </summary>
	private static void FillTickValues(SheetComponentSet axis, int alignment, double interval, double lower, double upper, ArrayList labelValues, double originalMax, double originalMin, bool isMaxAuto, bool isMinAuto, bool isPercent)
	{
		bool isScatter = IsScatterChartType(axis.GetContainer().ztj()) && axis.bske();
		bool isTimeScale = IsTimeScale(axis.GetContainer());
		labelValues.Clear();
		// Alignment 1 walks down from upper until a tick is a full interval or more below lower.
		// One extra tick at exactly one interval below is allowed while fewer than three labels
		// exist. With bslg clear, ticks under bsla are replaced by bsla.
		if (alignment == 1)
		{
			double num = upper;
			int digits = DrawingUtils.GetSignificantDigits(interval);
			while (num >= lower || DrawingUtils.SubtractWithPrecision(lower, num) < interval || (lower == interval && num > 0.0) || lower == num || (DrawingUtils.SubtractWithPrecision(lower, num) == interval && labelValues.Count < 3))
			{
				num = DrawingUtils.RoundToPrecision(num, digits);
				if (!axis.bslg() && num < axis.bsla())
				{
					labelValues.Add(axis.bsla());
				}
				else
				{
					labelValues.Add(num);
				}
				num -= interval;
			}
			// Bottom trim uses the ratio (originalMin - upper) / (last - upper). Example: upper
			// 100, last tick 20, interval 20, originalMin 22. The gap of 2 is within one interval,
			// and 78/80 = 0.975 exceeds the threshold, so 0 is appended. When the gap exceeds one
			// interval, the last tick is dropped if the next-higher tick gives a ratio at or under
			// the threshold.
			if (isMinAuto && labelValues.Count > 0)
			{
				double last = (double)labelValues[labelValues.Count - 1];
				if (DrawingUtils.SubtractWithPrecision(originalMin, last) > interval && (last != 0.0 || isScatter))
				{
					last += interval;
					if ((originalMin - upper) / (last - upper) <= 0.9523809523809523)
					{
						labelValues.RemoveAt(labelValues.Count - 1);
					}
				}
				else if ((originalMin - upper) / (last - upper) > 0.9523809523809523 && (last != 0.0 || isScatter))
				{
					num = DrawingUtils.RoundToPrecision(last - interval, digits);
					labelValues.Add(num);
				}
			}
		}
		else if (alignment == 2)
		{
			// Alignment 2 is the mirror walk up from lower, clamping to bskw when bslf is clear
			// and trimming the top against originalMax. The list is then reversed so it is
			// descending like the other branches.
			double num2 = lower;
			int digits = DrawingUtils.GetSignificantDigits(interval);
			while (num2 <= upper || num2 < upper + interval || (num2 == interval && upper > 0.0) || num2 == upper || (num2 == upper + interval && labelValues.Count < 3))
			{
				num2 = DrawingUtils.RoundToPrecision(num2, digits);
				if (!axis.bslf() && num2 > axis.bskw())
				{
					labelValues.Add(axis.bskw());
				}
				else
				{
					labelValues.Add(num2);
				}
				num2 += interval;
			}
			if (isMaxAuto)
			{
				double last = -2147483648.0;
				if (labelValues.Count > 0)
				{
					last = (double)labelValues[labelValues.Count - 1];
				}
				if (DrawingUtils.SubtractWithPrecision(last, originalMax) > interval && (last != 0.0 || isScatter))
				{
					last -= interval;
					if ((originalMax - lower) / (last - lower) <= 0.9523809523809523)
					{
						labelValues.RemoveAt(labelValues.Count - 1);
					}
				}
				else if ((originalMax - lower) / (last - lower) > 0.9523809523809523 && (last != 0.0 || isScatter))
				{
					num2 = DrawingUtils.RoundToPrecision(last + interval, digits);
					labelValues.Add(num2);
				}
			}
			labelValues.Reverse();
		}
		else
		{
			// Alignment 3 climbs from zero to past upper, reverses, then appends negative ticks
			// from -interval downward. Its trims measure against the original data span
			// (originalMax - originalMin) and do not exempt zero ticks.
			double num3 = 0.0;
			int digits = DrawingUtils.GetSignificantDigits(interval);
			while (num3 <= upper || DrawingUtils.SubtractWithPrecision(num3, upper) < interval || (num3 == interval && upper > 0.0) || num3 == upper || (DrawingUtils.SubtractWithPrecision(num3, upper) == interval && labelValues.Count < 3))
			{
				num3 = DrawingUtils.RoundToPrecision(num3, digits);
				if (!axis.bslf() && num3 > axis.bskw())
				{
					labelValues.Add(axis.bskw());
				}
				else
				{
					labelValues.Add(num3);
				}
				num3 += interval;
			}
			if (isMaxAuto)
			{
				double last = -2147483648.0;
				if (labelValues.Count > 0)
				{
					last = (double)labelValues[labelValues.Count - 1];
				}
				if (last - originalMax > interval)
				{
					last -= interval;
					if ((originalMax - originalMin) / (last - originalMin) <= 0.9523809523809523)
					{
						labelValues.RemoveAt(labelValues.Count - 1);
					}
				}
				else if ((originalMax - originalMin) / (last - originalMin) > 0.9523809523809523)
				{
					num3 = DrawingUtils.RoundToPrecision(last + interval, digits);
					labelValues.Add(num3);
				}
			}
			labelValues.Reverse();
			num3 = 0.0 - interval;
			while (num3 >= lower || DrawingUtils.SubtractWithPrecision(lower, num3) < interval || (lower == interval && num3 > 0.0) || lower == num3 || (DrawingUtils.SubtractWithPrecision(lower, num3) == interval && labelValues.Count < 3))
			{
				num3 = DrawingUtils.RoundToPrecision(num3, digits);
				if (!axis.bslg() && num3 < axis.bsla())
				{
					labelValues.Add(axis.bsla());
				}
				else
				{
					labelValues.Add(num3);
				}
				num3 -= interval;
			}
			if (isMinAuto && labelValues.Count > 0)
			{
				double last = (double)labelValues[labelValues.Count - 1];
				if (originalMin - last > interval)
				{
					last += interval;
					if ((originalMin - originalMax) / (last - originalMax) <= 0.9523809523809523)
					{
						labelValues.RemoveAt(labelValues.Count - 1);
					}
				}
				else if ((originalMin - originalMax) / (last - originalMax) > 0.9523809523809523)
				{
					num3 = DrawingUtils.RoundToPrecision(last - interval, digits);
					labelValues.Add(num3);
				}
			}
		}
		// For percent or time-scale axes with at least three labels and auto ends, an outer
		// nonzero tick lying a full interval beyond the data is removed from each end.
		if (labelValues.Count >= 2)
		{
			if ((isPercent || isTimeScale) && originalMax > 0.0 && (double)labelValues[0] >= originalMax + interval && (double)labelValues[0] != 0.0 && isMaxAuto && labelValues.Count >= 3)
			{
				labelValues.RemoveAt(0);
			}
			if ((isPercent || isTimeScale) && originalMin < 0.0 && (double)labelValues[labelValues.Count - 1] <= DrawingUtils.SubtractWithPrecision(originalMin, interval) && (double)labelValues[labelValues.Count - 1] != 0.0 && isMinAuto && labelValues.Count >= 3)
			{
				labelValues.RemoveAt(labelValues.Count - 1);
			}
		}
	}

	/// <summary>
	/// Estimates the pixels the tick labels need. Each value in ax.bshk is formatted: bslk axes
	/// divide it by 100 and use a fixed table format, and all values are scaled by ten to the power
	/// bwjp. The longest string by character count is measured with the axis font and rotation. Its
	/// width (landscape) or height is multiplied by the number of gaps between labels. Radar types
	/// double the result. It returns 0 when bslb is None.
	/// </summary>
	internal static int MeasureLabelLength(RenderContext chartView, SheetComponentSet ax, bool isLandScapeMode, ChartSeries chartContext, Rectangle axisArea)
	{
		if (ax.bslb() == LabelPosition.None)
		{
			return 0;
		}
		ChartContext2 chart = ax.GetContainer();
		ChartType2 chartType = chartContext.aqgw();
		StyleFontColor font = ax.GetSortState();
		ChartBuilder builder = chartContext.azbe().bynd(0);
		string numberFormat = builder.GetCaption();
		bool shouldCalulcateNumberFormatCoarsely = builder.GetShowCaption();
		bool flag = false;
		if (font.GetIsEnabled() && builder != null)
		{
			flag = true;
		}
		string text = string.Empty;
		for (int i = 0; i < ax.bshk.Count; i++)
		{
			double num = Convert.ToDouble(ax.bshk[i]);
			if (ax.bslk())
			{
				num /= 100.0;
				numberFormat = StringTable.xjd(-301414678);
			}
			string text2 = string.Empty;
			num *= Math.Pow(10.0, ax.GetPivots().bwjp());
			if (flag)
			{
				// CellRenderer.FormatValue is used when the font is enabled; otherwise
				// AxisRenderer.FormatAxisValue formats the value.
				text2 = CellRenderer.FormatValue(ax.GetContainer().zuf(), num, numberFormat, shouldCalulcateNumberFormatCoarsely, chart.ztr());
			}
			else
			{
				text2 = AxisRenderer.FormatAxisValue(ax, num);
			}
			if (text2.Length > text.Length)
			{
				text = text2;
			}
		}
		Size size = new Size(axisArea.Width, axisArea.Height);
		// The text is measured inside a box the size of axisArea, centred both ways. With 5 labels
		// and a 40-pixel-wide string in landscape, the result is 160.
		Size size2 = TextMeasurer2.MeasureTextFromSize(chart.xdv(), text, font.GetRotationAngle(), font.GetDrawingFont(), size, TextAlignment.Center, TextAlignment.Center, chart.xdy());
		float num2 = 0f;
		int num3 = ax.bshk.Count - 1;
		if (isLandScapeMode)
		{
			num2 = size2.Width * num3;
		}
		else
		{
			num2 = size2.Height * num3;
		}
		if (chartType == ChartType2.Radar || chartType == ChartType2.RadarWithDataMarkers || chartType == ChartType2.RadarFilled)
		{
			num2 *= 2f;
		}
		return (int)(num2 + 0.5);
	}

	/// <summary>
	/// Splits a value into a step (num) and a bound (num2) that keep the input's sign. Values above
	/// 1 go straight to SplitMantissa. Values in (0, 1] are scaled up by ten to the power
	/// GetSignificantDigits, split, then scaled back. Zero yields 0 for both.
	/// </summary>
	private static void SplitMagnitude(double value, out double num, out double num2)
	{
		bool flag = true;
		if (value < 0.0)
		{
			flag = false;
		}
		value = Math.Abs(value);
		num = 0.0;
		num2 = 0.0;
		if (value > 1.0)
		{
			SplitMantissa(value, out num, out num2);
		}
		else
		{
			if (value == 0.0)
			{
				return;
			}
			int num3 = DrawingUtils.GetSignificantDigits(value);
			SplitMantissa(value * Math.Pow(10.0, (double)num3), out num, out num2);
			num /= Math.Pow(10.0, (double)num3);
			num2 /= Math.Pow(10.0, (double)num3);
		}
		if (!flag)
		{
			num = -num;
			num2 = -num2;
		}
	}

	/// <summary>
	/// Reads the first two digits of the number's text and picks a step and a bound. A leading 1
	/// gives step 2 and raises the second digit to the next even value. A leading 2 to 4 gives step
	/// 5 and raises the second digit to 5, or bumps the leading digit. A leading 5 or more gives
	/// step 10 and the next leading digit. Examples: 347 → 50 and 400; 150 → 20 and 160; 1.2 → 0.2
	/// and 1.4.
	/// </summary>
	private static void SplitMantissa(double num, out double num2, out double num3)
	{
		// The current culture's decimal separator is used to skip to the second digit and to count
		// integer digits.
		char c = Convert.ToChar(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
		num = Math.Abs(num);
		num2 = 1.0;
		num3 = 1.0;
		string text = num.ToString();
		string text2 = string.Empty;
		// In exponent notation only the mantissa text is split. The table string plus the exponent
		// digits are appended to the formatted step and bound before they are parsed back.
		if (text.IndexOf('E') > 0)
		{
			string[] array = text.Split('E');
			text = array[0];
			text2 = StringTable.xjd(-301416156) + array[1];
		}
		char c2 = text[0];
		int num4 = int.Parse(c2.ToString());
		int num6 = 0;
		if (text.Length > 1)
		{
			if (text[1] != c)
			{
				c2 = text[1];
				num6 = int.Parse(c2.ToString());
			}
			else
			{
				c2 = text[2];
				num6 = int.Parse(c2.ToString());
			}
		}
		if (num4 == 1)
		{
			num6 = (num6 / 2 + 1) * 2;
			num2 = 2.0;
		}
		else if (num4 < 5)
		{
			if (num6 % 5 > 0)
			{
				num4++;
				num6 = 0;
			}
			else
			{
				num6 = 5;
			}
			num2 = 5.0;
		}
		else
		{
			num4++;
			num2 = 10.0;
			num6 = 0;
		}
		// num7 is the number of characters before the separator, which scales both results by ten
		// to the power (num7 − 2).
		int num7 = text.Length;
		int num8 = text.IndexOf(c, 0);
		if (num8 > 0)
		{
			num7 = num8;
		}
		if (text2 == string.Empty)
		{
			num2 *= Math.Pow(10.0, (double)(num7 - 2));
			num3 = (double)(num4 * 10 + num6) * Math.Pow(10.0, (double)(num7 - 2));
			return;
		}
		num2 *= Math.Pow(10.0, (double)(num7 - 2));
		num3 = (double)(num4 * 10 + num6) * Math.Pow(10.0, (double)(num7 - 2));
		num2 = Convert.ToDouble(num2.ToString() + text2);
		num3 = Convert.ToDouble(num3.ToString() + text2);
	}

	/// <summary>
	/// Moves the step one place up the 1-2-5 ladder, keeping its sign. A leading significant digit
	/// of 1 or 5 doubles it and any other digit multiplies it by 2.5, e.g. 2 → 5 → 10 → 20. Zero
	/// stays zero, and exactly 1 counts as leading digit 1.
	/// </summary>
	private static void IncreaseTickStep(ref double num)
	{
		char c = Convert.ToChar(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
		bool flag = true;
		if (num < 0.0)
		{
			flag = false;
		}
		num = Math.Abs(num);
		int result = 1;
		if (num > 1.0)
		{
			// Above 1 the first character of the text is the leading digit. Below 1 the scan skips
			// zeros and the separator.
			result = int.Parse(num.ToString()[0].ToString());
		}
		else if (num == 0.0)
		{
			num = 0.0;
			return;
		}
		if (num < 1.0)
		{
			string text = num.ToString();
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] != '0' && text[i] != c)
				{
					result = int.Parse(text[i].ToString());
					break;
				}
			}
		}
		if (result == 1 || result == 5)
		{
			num = 2.0 * num;
		}
		else
		{
			num = num * 5.0 / 2.0;
		}
		if (!flag)
		{
			num = -num;
		}
	}

	/// <summary>
	/// Moves one place down the same ladder: a leading digit of 1 or 2 halves the step, and any
	/// other digit multiplies it by 0.4, e.g. 10 → 5 → 2 → 1.
	/// </summary>
	private static void DecreaseTickStep(ref double num)
	{
		char c = Convert.ToChar(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
		bool flag = true;
		if (num < 0.0)
		{
			flag = false;
		}
		num = Math.Abs(num);
		int result = 1;
		if (num > 1.0)
		{
			result = int.Parse(num.ToString()[0].ToString());
		}
		else if (num == 0.0)
		{
			num = 0.0;
			return;
		}
		if (num < 1.0)
		{
			string text = num.ToString();
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] != '0' && text[i] != c)
				{
					result = int.Parse(text[i].ToString());
					break;
				}
			}
		}
		if (result == 1 || result == 2)
		{
			num = num / 2.0;
		}
		else
		{
			num = num * 2.0 / 5.0;
		}
		if (!flag)
		{
			num = -num;
		}
	}

	/// <summary>
	/// Returns true for the two bubble types and every ChartType2 value from Scatter through
	/// ScatterConnectedByLinesWithoutDataMarker, so it depends on the enum's declaration order.
	/// </summary>
	internal static bool IsRadialChartType(ChartType2 chartType)
	{
		return chartType == ChartType2.Bubble || chartType == ChartType2.Bubble3D || (chartType >= ChartType2.Scatter && chartType <= ChartType2.ScatterConnectedByLinesWithoutDataMarker);
	}

	/// <summary>
	/// Returns true only for the stacked (not 100%) variants listed. LayoutAxis uses it to choose a
	/// top of 1.0 rather than 1.2 for all-zero data.
	/// </summary>
	private static bool IsMultiLevelType(ChartType2 chartType)
	{
		switch (chartType)
		{
		case ChartType2.AreaStacked:
		case ChartType2.Area3DStacked:
		case ChartType2.BarStacked:
		case ChartType2.Bar3DStacked:
		case ChartType2.ColumnStacked:
		case ChartType2.Column3DStacked:
		case ChartType2.ConeStacked:
		case ChartType2.ConicalBarStacked:
		case ChartType2.CylinderStacked:
		case ChartType2.CylindricalBarStacked:
		case ChartType2.LineStacked:
		case ChartType2.LineStackedWithDataMarkers:
		case ChartType2.PyramidStacked:
		case ChartType2.PyramidBarStacked:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Returns true only for the two connected-scatter types.
	/// </summary>
	private static bool IsPercentStackedType(ChartType2 chartType)
	{
		if (chartType == ChartType2.ScatterConnectedByLinesWithDataMarker || chartType == ChartType2.ScatterConnectedByLinesWithoutDataMarker)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns true only for Bubble and Bubble3D.
	/// </summary>
	private static bool IsScatterChartType(ChartType2 chartType)
	{
		if (chartType == ChartType2.Bubble3D || chartType == ChartType2.Bubble)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns true only for the three radar types.
	/// </summary>
	private static bool IsBarChartType(ChartType2 chartType)
	{
		if (chartType == ChartType2.Radar || chartType == ChartType2.RadarWithDataMarkers || chartType == ChartType2.RadarFilled)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Finds where the outermost ticks would land for the current interval and alignment, with num
	/// as the bottom and num2 as the top. It applies end-tick rules like those of FillTickValues,
	/// then tunes the interval by the resulting step count.
	/// </summary>
	internal static void ApplyTickStep(SheetComponentSet axis, double lower, double upper, ref double interval, int alignment, double originalMax, double originalMin, bool isMaxAuto, bool isMinAuto, bool isPercent)
	{
		double num = lower;
		double num2 = upper;
		bool isScatter = IsScatterChartType(axis.GetContainer().ztj()) && axis.bske();
		int digits = DrawingUtils.GetSignificantDigits(interval);
		if (alignment == 1)
		{
			double num3 = upper;
			// With bslg clear, the bottom is bsla itself. Otherwise it is the lowest tick stepping
			// down from upper that stays less than one interval below lower.
			if (!axis.bslg())
			{
				num = axis.bsla();
			}
			else
			{
				while (num3 >= lower || lower - num3 < interval)
				{
					num3 = DrawingUtils.RoundToPrecision(num3, digits);
					num = num3;
					num3 = DrawingUtils.SubtractWithPrecision(num3, interval);
				}
				if ((isPercent || IsTimeScale(axis.GetContainer())) && num <= DrawingUtils.SubtractWithPrecision(originalMin, interval) && num != 0.0 && isMinAuto)
				{
					num = DrawingUtils.AddWithPrecision(num, interval);
				}
				if ((!(DrawingUtils.SubtractWithPrecision(originalMin, num) > interval) || !(num != 0.0 || isScatter)) && (originalMin - upper) / (num - upper) > 0.9523809523809523 && (num != 0.0 || isScatter))
				{
					num = DrawingUtils.RoundToPrecision(num - interval, digits);
				}
			}
		}
		else if (alignment == 2)
		{
			double num4 = lower;
			if (!axis.bslf())
			{
				num2 = axis.bskw();
			}
			else
			{
				while (num4 <= upper || num4 < upper + interval)
				{
					num4 = DrawingUtils.RoundToPrecision(num4, digits);
					num2 = num4;
					num4 = DrawingUtils.AddWithPrecision(num4, interval);
				}
				if ((isPercent || IsTimeScale(axis.GetContainer())) && num2 >= originalMax + interval && num2 != 0.0 && isMaxAuto)
				{
					num2 = DrawingUtils.SubtractWithPrecision(num2, interval);
				}
				if ((!(DrawingUtils.SubtractWithPrecision(num2, originalMax) > interval) || !(num2 != 0.0 || isScatter)) && (originalMax - lower) / (num2 - lower) > 0.9523809523809523 && (num2 != 0.0 || isScatter))
				{
					num2 = DrawingUtils.RoundToPrecision(num2 + interval, digits);
				}
			}
		}
		else
		{
			double num5 = 0.0;
			if (!axis.bslg())
			{
				num = axis.bsla();
			}
			else
			{
				while (num5 >= lower || lower - num5 < interval)
				{
					num5 = DrawingUtils.RoundToPrecision(num5, digits);
					num = num5;
					num5 = DrawingUtils.SubtractWithPrecision(num5, interval);
				}
				if ((isPercent || IsTimeScale(axis.GetContainer())) && num <= DrawingUtils.SubtractWithPrecision(originalMin, interval) && num != 0.0 && isMinAuto)
				{
					num = DrawingUtils.AddWithPrecision(num, interval);
				}
				if (!(DrawingUtils.SubtractWithPrecision(originalMin, num) > interval) || num == 0.0)
				{
					if ((originalMin - upper) / (num - upper) > 0.9523809523809523 && num != 0.0)
					{
						num = DrawingUtils.RoundToPrecision(num - interval, digits);
					}
				}
			}
			num5 = 0.0;
			if (!axis.bslf())
			{
				num2 = axis.bsla();
			}
			else
			{
				while (num5 <= upper || num5 < upper + interval)
				{
					num5 = DrawingUtils.RoundToPrecision(num5, digits);
					num2 = num5;
					num5 = DrawingUtils.AddWithPrecision(num5, interval);
				}
				if ((isPercent || IsTimeScale(axis.GetContainer())) && num2 >= originalMax + interval && num2 != 0.0 && isMaxAuto)
				{
					num2 = DrawingUtils.SubtractWithPrecision(num2, interval);
				}
				if (!(DrawingUtils.SubtractWithPrecision(num2, originalMax) > interval) || num2 == 0.0)
				{
					if ((originalMax - lower) / (num2 - lower) > 0.9523809523809523 && num2 != 0.0)
					{
						num2 = DrawingUtils.RoundToPrecision(num2 + interval, digits);
					}
				}
			}
		}
		// num6 keeps the incoming interval so that a decrease can be undone.
		double num6 = interval;
		double num7 = (num2 - num) / interval;
		// At or above the step limit the interval moves up the ladder. The limit is 11, or 10 for
		// bubble types, 12 when the span crosses zero, and 13 for ztx charts. Example: ticks 0 to
		// 100 with interval 20 give five steps, so the interval drops to 10; 100 is not more than
		// 10 × 10, so 10 is kept.
		int num8 = IsScatterChartType(axis.GetContainer().ztj()) ? 10 : 11;
		if (axis.GetContainer().ztx())
		{
			num8 = 13;
		}
		else if (num2 > 0.0 && num < 0.0)
		{
			num8 = 12;
		}
		if (num7 >= num8)
		{
			IncreaseTickStep(ref interval);
			return;
		}
		DecreaseTickStep(ref interval);
		if (num2 - num > 10.0 * interval)
		{
			interval = num6;
		}
	}

	/// <summary>
	/// Runs a second pass over an axis whose labels are already in axis.bshk. It is skipped when
	/// labels are hidden or there are two or fewer. For a value axis with isAutoScale,
	/// ApplyScaleAdjust may change the interval and refill the list. The outer labels and interval
	/// are then written back, passing through DrawingUtils.PowerOfTen when bskp is set.
	/// </summary>
	internal static void ApplyAutoScale(SheetComponentSet axis, double maximum, double minimum, ChartType2 chartType, float axisLength, bool isValueAxis, ChartSeries chartContext, bool isMaxAuto, bool isMinAuto, bool isAutoScale)
	{
		ArrayList labelValues = axis.bshk;
		if (axis.bslb() == LabelPosition.None)
		{
			return;
		}
		if (labelValues.Count <= 2)
		{
			return;
		}
		double originalMax = maximum;
		double originalMin = minimum;
		// All-zero data becomes a fixed 0 to 1 range, and both auto flags are turned off for the
		// rest of this call.
		if (maximum == minimum && maximum == 0.0)
		{
			axis.bsjv(1.0);
			maximum = 1.0;
			originalMax = 1.0;
			axis.bsjz(0.0);
			isMaxAuto = false;
			isMinAuto = false;
		}
		if (isValueAxis && isAutoScale)
		{
			bool isPercent = axis.bslk();
			if (isPercent)
			{
				if (maximum == 100.0 && isMaxAuto)
				{
					axis.bsjv(100.0);
				}
				if (minimum == -100.0 && isMinAuto)
				{
					axis.bsjz(-100.0);
				}
			}
			int alignment = 1;
			// The list is descending, so the last entry is the bottom and the first is the top.
			// With both ends auto, a zero top or bottom switches to one-sided growth from zero.
			double lower = (double)axis.bshk[axis.bshk.Count - 1];
			double upper = (double)axis.bshk[0];
			if (isMaxAuto && isMinAuto)
			{
				alignment = 3;
				if (lower == 0.0)
				{
					alignment = 2;
				}
				if (upper == 0.0)
				{
					alignment = 1;
				}
			}
			else if (!isMaxAuto && isMinAuto)
			{
				alignment = 1;
			}
			else
			{
				// This branch is reached both with only the maximum auto and with neither end
				// auto.
				alignment = 2;
			}
			double interval = axis.bsku();
			ApplyScaleAdjust(ref interval, axis, chartContext, axisLength, alignment, lower, upper, originalMax, originalMin, isMaxAuto, isMinAuto, isPercent);
			if (labelValues.Count >= 2)
			{
				if (axis.bskp())
				{
					axis.bsjv(DrawingUtils.PowerOfTen((double)labelValues[0]));
					axis.bsjz(DrawingUtils.PowerOfTen((double)labelValues[labelValues.Count - 1]));
					if (axis.bslh())
					{
						axis.bsju(DrawingUtils.PowerOfTen(interval));
					}
					if (axis.bsli())
					{
						axis.bsjy(axis.bsku());
					}
				}
				else
				{
					// bsju is set here whenever labels exist, whereas LayoutAxis sets it only
					// under bslh.
					axis.bsjv((double)labelValues[0]);
					axis.bsjz((double)labelValues[labelValues.Count - 1]);
					axis.bsju(interval);
					if (axis.bsli())
					{
						axis.bsjy(axis.bsku() / 5.0);
					}
				}
			}
		}
	}

	/// <summary>
	/// Compares the pixel gap between labels with the scaled font size. Above 9 font sizes, a
	/// time-scale axis or one with a fixed end gets a smaller step and a refill. If the current
	/// label span would exceed 11 of those smaller steps, the step is raised again and the list is
	/// left alone. Below 3 font sizes, the step grows, the list is refilled and the method
	/// recurses. Example: 300 pixels, 11 labels and font size 12 give 30/12 = 2.5, so the step
	/// grows.
	/// </summary>
	private static void ApplyScaleAdjust(ref double interval, SheetComponentSet axis, ChartSeries chartContext, float axisLength, int alignment, double lower, double upper, double originalMax, double originalMin, bool isMaxAuto, bool isMinAuto, bool isPercent)
	{
		ChartContext2 chart = axis.GetContainer();
		ArrayList labelValues = axis.bshk;
		if (axis.bslb() == LabelPosition.None)
		{
			return;
		}
		if (labelValues.Count <= 2)
		{
			return;
		}
		float fontSize = axis.GetSortState().GetScaledFontSize();
		// The guard above ensures at least three labels, so this divisor is at least 2.
		float spacing = axisLength / (axis.bshk.Count - 1);
		if (spacing / fontSize > 9f)
		{
			if (IsTimeScale(chart) || !isMaxAuto || !isMinAuto)
			{
				DecreaseTickStep(ref interval);
				if ((double)labelValues[0] - (double)labelValues[labelValues.Count - 1] > 11.0 * interval)
				{
					IncreaseTickStep(ref interval);
					return;
				}
				FillTickValues2(axis, alignment, interval, lower, upper, labelValues, originalMax, originalMin, isMaxAuto, isMinAuto, isPercent);
				return;
			}
		}
		if (spacing / fontSize < 3f)
		{
			IncreaseTickStep(ref interval);
			FillTickValues2(axis, alignment, interval, lower, upper, labelValues, originalMax, originalMin, isMaxAuto, isMinAuto, isPercent);
			ApplyScaleAdjust(ref interval, axis, chartContext, axisLength, alignment, lower, upper, originalMax, originalMin, isMaxAuto, isMinAuto, isPercent);
		}
	}
}
