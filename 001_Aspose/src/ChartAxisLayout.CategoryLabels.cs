/*
 * Builds the tick values and category labels for chart axes, and decides when a category axis is
 * laid out as a date axis. BuildAxisLabels is the entry point. Radial charts go to LayoutAxis.
 * Other charts first run ApplyCategoryAxisMode, which may switch an automatic axis to Date, and
 * then either LayoutAxisLabels, which turns categories into date serials and steps ticks by date
 * units, or plain 1-based index labels. FillTickValues2 fills a descending numeric tick list and
 * adjusts the end ticks against the data extent. Results go into caller-owned ArrayLists and the
 * axis's shared TickValues, and ValidateAxis throws CellsException for inconsistent manual scale
 * settings.
 */
using System;
using System.Collections;
using System.Drawing;
using Aspose.Cells;

internal sealed partial class ChartAxisLayout
{
	/// <summary>
	/// Returns the narrowest measured width among the axis's current TickValues, so ticks must be
	/// filled first. Each tick is scaled and formatted, then measured inside the chart's size with
	/// the font's rotation and font. With no ticks the result stays int.MaxValue.
	/// </summary>
	private static float MeasureMinLabelWidth(SheetComponentSet axis, ChartSeries series, float width)
	{
		series.GetChartType();
		ChartContext2 chart = axis.GetContainer();
		StyleFontColor font = axis.GetSortState();
		ChartBuilder point = series.GetPoints().GetPoint(0);
		// The first point's caption serves as the format code for CellRenderer.FormatValue; it is
		// null when the series has no first point.
		string culture = point != null ? point.GetCaption() : null;
		bool percent = point != null && point.GetShowCaption();
		bool useFormat = font.GetIsEnabled() && point != null;
		float minWidth = int.MaxValue;
		for (int i = 0; i < axis.TickValues.Count; i++)
		{
			double value = (double)axis.TickValues[i];
			// On a percent scale, ticks hold whole percentages, so 25 becomes 0.25 and the format
			// is forced to "0%".
			if (axis.IsPercentScale())
			{
				value /= 100.0;
				culture = "0%";
			}
			string text = string.Empty;
			// Applies the axis exponent, so with exponent 3 a tick of 1.5 is formatted as 1500.
			value *= Math.Pow(10.0, (double)axis.GetPivots().GetExponent());
			if (useFormat)
			{
				text = CellRenderer.FormatValue(chart.GetPrintSettings(), value, culture, percent, chart.IsEnabledFlag());
			}
			else
			{
				text = AxisRenderer.FormatAxisValue(axis, value);
			}
			Size size = new Size(((ChartElement)chart).Width, ((ChartElement)chart).Height);
			Size fontStringValueSize = TextMeasurer2.MeasureTextLayoutFromSize(axis.GetContainer().Mode(), text, font.GetRotationAngle(), font.GetDrawingFont(), size, TextAlignment.Center, TextAlignment.Center, chart.IsEnabled());
			if (fontStringValueSize.Width < minWidth)
			{
				minWidth = (float)fontStringValueSize.Width;
			}
		}
		return minWidth;
	}

	/// <summary>
	/// Clears ticks and refills them in descending order, so index 0 is the largest. Mode 1 walks
	/// down from maximum. Mode 2 walks up from minimum and then reverses. Any other mode walks
	/// outward from zero in both directions, so zero is always a tick. When the matching end is
	/// automatic, the last tick is dropped or one more is added, depending on how much of the span
	/// the data covers compared with the constant 0.95238095238095233.
	/// </summary>
	private static void FillTickValues2(SheetComponentSet axis, int mode, double step, double minimum, double maximum, ArrayList ticks, double dataMax, double dataMin, bool autoMax, bool autoMin, bool trimEdges)
	{
		ChartContext2 chart = axis.GetContainer();
		IsTimeScale(axis.GetContainer());
		Convert.ToChar(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
		ticks.Clear();
		if (mode == 1)
		{
			double tick = maximum;
			int digits = DrawingUtils.GetSignificantDigits(step);
			// Runs while the tick is at or above minimum or less than a step below it, so one tick
			// at or past the minimum is kept. With maximum 10, minimum 1 and step 4 this yields
			// 10, 6, 2, -2.
			while (tick >= minimum || minimum - tick < step)
			{
				// Rounds each tick to the step's significant digits so that repeated subtraction
				// does not carry float drift into the labels.
				tick = DrawingUtils.RoundToPrecision(tick, digits);
				// With a fixed minimum, a tick below it is replaced by the minimum itself, so the
				// list ends exactly at the manual minimum.
				if (!autoMin && tick < axis.GetMinValue())
				{
					ticks.Add(axis.GetMinValue());
				}
				else
				{
					ticks.Add(tick);
				}
				tick -= step;
			}
			if (autoMin && ticks.Count > 0)
			{
				double lastTick = (double)ticks[ticks.Count - 1];
				// If the data sits more than a step above the lowest tick, that tick is removed
				// when the data covers no more than the constant's share of the span to the
				// next-higher tick. Continuing the example with dataMin 3: 3-(-2)=5>4, so
				// (3-10)/(2-10)=0.875 and -2 is removed.
				if (dataMin - lastTick > step && lastTick != 0.0)
				{
					lastTick += step;
					if ((dataMin - maximum) / (lastTick - maximum) <= 0.95238095238095233)
					{
						ticks.RemoveAt(ticks.Count - 1);
					}
				}
				else if ((dataMin - maximum) / (lastTick - maximum) > 0.95238095238095233 && lastTick != 0.0)
				{
					// The data already reaches past the constant's share of the span down to the
					// last tick, so one extra tick a step lower is appended.
					tick = DrawingUtils.RoundToPrecision(lastTick - step, digits);
					ticks.Add(tick);
				}
			}
			return;
		}
		if (mode == 2)
		{
			double tick = minimum;
			int digits = DrawingUtils.GetSignificantDigits(step);
			// Mirror of the mode 1 walk: it goes upward and keeps one tick at or beyond maximum; a
			// fixed maximum replaces any tick above it.
			while (tick <= maximum || tick < maximum + step)
			{
				tick = DrawingUtils.RoundToPrecision(tick, digits);
				if (!autoMax && tick > axis.GetMaxValue())
				{
					ticks.Add(axis.GetMaxValue());
				}
				else
				{
					ticks.Add(tick);
				}
				tick += step;
			}
			if (autoMax)
			{
				// Sentinel used when no tick was produced, so the comparisons below still have a
				// value.
				double lastTick = -2147483648.0;
				if (ticks.Count > 0)
				{
					lastTick = (double)ticks[ticks.Count - 1];
				}
				if (lastTick - dataMax > step && lastTick != 0.0)
				{
					lastTick -= step;
					if ((dataMax - minimum) / (lastTick - minimum) <= 0.95238095238095233)
					{
						ticks.RemoveAt(ticks.Count - 1);
					}
				}
				else if ((dataMax - minimum) / (lastTick - minimum) > 0.95238095238095233 && lastTick != 0.0)
				{
					tick = DrawingUtils.RoundToPrecision(lastTick + step, digits);
					ticks.Add(tick);
				}
			}
			// Turns the ascending walk into the descending order that every mode returns.
			ticks.Reverse();
			return;
		}
		double current = 0.0;
		int precision = DrawingUtils.GetSignificantDigits(step);
		// Zero-anchored walk upward. With minimum -3, maximum 5 and step 2 it gives 0, 2, 4, 6,
		// which reversed is 6, 4, 2, 0; the negative walk below then appends -2 and -4.
		while (current <= maximum || current - maximum < step)
		{
			current = DrawingUtils.RoundToPrecision(current, precision);
			ticks.Add(current);
			current += step;
		}
		if (autoMax)
		{
			double upper = -2147483648.0;
			if (ticks.Count > 0)
			{
				upper = (double)ticks[ticks.Count - 1];
			}
			if (upper - dataMax > step)
			{
				upper -= step;
				// Unlike modes 1 and 2, this ratio measures against the data range (dataMax -
				// dataMin), not against the axis minimum.
				if ((dataMax - dataMin) / (upper - dataMin) <= 0.95238095238095233)
				{
					ticks.RemoveAt(ticks.Count - 1);
				}
			}
			else if ((dataMax - dataMin) / (upper - dataMin) > 0.95238095238095233)
			{
				current = DrawingUtils.RoundToPrecision(upper + step, precision);
				ticks.Add(current);
			}
		}
		// Reverses before the negative walk, so the positive part is descending and the negatives
		// extend it downward from -step.
		ticks.Reverse();
		current = 0.0 - step;
		while (current >= minimum || minimum - current < step)
		{
			current = DrawingUtils.RoundToPrecision(current, precision);
			ticks.Add(current);
			current -= step;
		}
		if (autoMin && ticks.Count > 0)
		{
			double lower = (double)ticks[ticks.Count - 1];
			if (dataMin - lower > step)
			{
				lower += step;
				if ((dataMin - dataMax) / (lower - dataMax) <= 0.95238095238095233)
				{
					ticks.RemoveAt(ticks.Count - 1);
				}
			}
			else if ((dataMin - dataMax) / (lower - dataMax) > 0.95238095238095233)
			{
				current = DrawingUtils.RoundToPrecision(lower - step, precision);
				ticks.Add(current);
			}
		}
		// With fewer than two ticks no edge trimming is tried.
		if (ticks.Count < 2)
		{
			return;
		}
		// For trimmed or time-scale axes, an automatic top tick that is nonzero and a full step or
		// more above dataMax is dropped, but only while more than three ticks remain.
		if ((trimEdges || IsTimeScale(chart)) && (double)ticks[0] >= dataMax + step && (double)ticks[0] != 0.0 && autoMax && ticks.Count > 3)
		{
			ticks.RemoveAt(0);
		}
		// Same rule at the bottom end: a nonzero automatic lowest tick a step or more below
		// dataMin is dropped.
		if ((trimEdges || IsTimeScale(chart)) && (double)ticks[ticks.Count - 1] <= dataMin - step && (double)ticks[ticks.Count - 1] != 0.0 && autoMin && ticks.Count > 3)
		{
			ticks.RemoveAt(ticks.Count - 1);
		}
	}

	/// <summary>
	/// Clears labels and refills them. Radial charts without mixed series delegate to LayoutAxis.
	/// Date axes delegate to LayoutAxisLabels and return before any scale settings are written
	/// here. All other axes get category values or 1-based indexes, with minimum 1, maximum equal
	/// to the point count (or the secondary maximum), major unit 1 and minor unit 0.5.
	/// </summary>
	internal static void BuildAxisLabels(RenderContext context, SheetComponentSet axis, ArrayList labels, Rectangle bounds, ChartType2 chartType, SeriesCollection2 seriesList, bool layoutOption)
	{
		labels.Clear();
		ChartContext2 chart = axis.GetContainer();
		int pointCount = CountMaxPoints(seriesList.GetItems());
		if (IsRadialChartType(chartType) && !axis.HasMixedSeries)
		{
			axis.IsMaxAuto();
			axis.IsMinAuto();
			bool stacked = GetClusterRange(seriesList.GetItems(), out var minimum, out var maximum, axis);
			LayoutAxis(context, axis, maximum, minimum, stacked, labels, chartType, bounds, true, seriesList.GetSeries(0));
		}
		else
		{
			SeriesCollection2 secondarySeries = new SeriesCollection2(chart);
			SeriesCollection2 primarySeries = new SeriesCollection2(chart);
			new ArrayList();
			double secondaryMax = 0.0;
			if (axis.HasMixedSeries)
			{
				// With mixed series, series of type AxisScale_YValue are split off so their range
				// can stretch the category count.
				foreach (ChartSeries item in seriesList)
				{
					if (item.GetChartType() == ChartType2.AxisScale_YValue)
					{
						secondarySeries.AddSeries(item);
					}
					else
					{
						primarySeries.AddSeries(item);
					}
				}
				axis.IsMaxAuto();
				axis.IsMinAuto();
				GetClusterRange(secondarySeries.GetItems(), out var _, out secondaryMax, axis);
				// Rounded up so that a secondary maximum of 7.2 yields index labels up to 8.
				secondaryMax = Math.Ceiling(secondaryMax);
			}
			else
			{
				primarySeries = seriesList;
			}
			// Must run before the Date test, because it may switch an automatic axis to Date.
			ApplyCategoryAxisMode(axis);
			if (axis.GetCategoryType() == AxisKind.Date)
			{
				LayoutAxisLabels(context, axis, bounds, chartType, primarySeries, layoutOption);
				return;
			}
			else
			{
				ArrayList categories = new ArrayList();
				categories = ((axis.GetAxisGroup() != 0) ? chart.GetCategoryData().GetSecondaryCategories() : chart.GetCategoryData().GetCategories());
				if (categories.Count > 0)
				{
					// Only the first pointCount categories become labels; extra categories are
					// ignored.
					for (int j = 0; j < categories.Count && j < pointCount; j++)
					{
						CategoryItem category = (CategoryItem)categories[j];
						labels.Add(category.GetValue());
					}
					for (int k = 0; k < primarySeries.Count; k++)
					{
						ChartSeries series = primarySeries.GetSeries(k);
						// Each point is placed at its 1-based index, matching the axis minimum of
						// 1.
						for (int l = 0; l < series.GetPoints().Count; l++)
						{
							series.GetPoints().GetPoint(l).SetAngle((double)(l + 1));
						}
					}
				}
				else if (chartType == ChartType2.AxisType_Value)
				{
					// With no categories on an AxisType_Value chart, the label count comes from
					// the first primary series' values. Generated items are appended to the list
					// returned by the chart's category data.
					for (int m = 1; m <= primarySeries[0].GetValues().Count; m++)
					{
						labels.Add(m);
						CategoryItem item2 = new CategoryItem(null, m);
						categories.Add(item2);
					}
				}
				else
				{
					for (int n = 1; n <= pointCount; n++)
					{
						labels.Add(n);
						CategoryItem item3 = new CategoryItem(null, n);
						categories.Add(item3);
					}
					if (axis.HasMixedSeries)
					{
						// Extends index labels past the point count up to the secondary maximum,
						// e.g. 5 points and secondaryMax 8 give labels 1 to 8.
						for (int index = pointCount + 1; (double)index <= secondaryMax; index++)
						{
							labels.Add(index);
							CategoryItem item4 = new CategoryItem(null, index);
							categories.Add(item4);
						}
					}
					for (int seriesIndex = 0; seriesIndex < primarySeries.Count; seriesIndex++)
					{
						ChartSeries series2 = primarySeries.GetSeries(seriesIndex);
						for (int pointIndex = 0; pointIndex < series2.GetPoints().Count; pointIndex++)
						{
							series2.GetPoints().GetPoint(pointIndex).SetAngle((double)(pointIndex + 1));
						}
					}
				}
			}
			if (axis.HasMixedSeries)
			{
				axis.SetMinValue(1.0);
				// Uses whichever is larger, the point count or the secondary maximum.
				axis.SetMaxValue((double)pointCount < secondaryMax ? secondaryMax : ((double)pointCount));
			}
			else
			{
				axis.SetMinValue(1.0);
				axis.SetMaxValue((double)pointCount);
			}
			axis.SetMajorUnit(1.0);
			axis.SetMinorUnit(axis.GetMajorUnit() / 2.0);
		}
	}

	/// <summary>
	/// Acts only when the axis category type is the zero value. It switches to Date when there are
	/// no category levels, the first category has a date number format, and every later non-empty
	/// category holds a Boolean, Int32, Double or DateTime. A null or empty-string value, or any
	/// other type, stops the switch. Only the first category's format is checked, not its value
	/// type.
	/// </summary>
	private static void ApplyCategoryAxisMode(SheetComponentSet axis)
	{
		if (axis.GetCategoryType() != 0)
		{
			return;
		}
		ArrayList categories = new ArrayList();
		ChartContext2 chart = axis.GetContainer();
		categories = new ArrayList();
		ArrayList[] levels;
		if (axis.GetAxisGroup() == 0)
		{
			categories = chart.GetCategoryData().GetCategories();
			levels = chart.GetCategoryData().GetCategoryLevels();
		}
		else
		{
			categories = chart.GetCategoryData().GetSecondaryCategories();
			levels = chart.GetCategoryData().GetSecondaryCategoryLevels();
		}
		if (levels != null || categories.Count <= 0)
		{
			return;
		}
		CategoryItem first = (CategoryItem)categories[0];
		if (!first.HasNumberFormat() || !IsDateFormatted(chart.GetPrintSettings(), first.GetNumberFormat(), first.GetValue()))
		{
			return;
		}
		bool allDates = true;
		for (int i = 1; i < categories.Count; i++)
		{
			CategoryItem item = (CategoryItem)categories[i];
			if (item.IsEmpty())
			{
				continue;
			}
			bool isBlank = false;
			if (item.GetValue() == null)
			{
				isBlank = true;
			}
			if (item.GetValue() != null && item.GetValue().Equals(string.Empty))
			{
				isBlank = true;
			}
			if (!isBlank)
			{
				bool isSupported = false;
				switch (Type.GetTypeCode(item.GetValue().GetType()))
				{
				case TypeCode.Boolean:
				case TypeCode.Int32:
				case TypeCode.Double:
				case TypeCode.DateTime:
					isSupported = true;
					break;
				}
				if (!isSupported)
				{
					allDates = false;
					break;
				}
				continue;
			}
			allDates = false;
			break;
		}
		if (allDates)
		{
			axis.SetCategoryType(AxisKind.Date);
		}
	}

	/// <summary>
	/// Runs the same test as ApplyCategoryAxisMode without changing the axis; an explicit category
	/// type gives true only for Date. It also returns false when every category after the first is
	/// empty, so a single category gives false.
	/// </summary>
	internal static bool ShouldUseCategoryAxis(SheetComponentSet axis)
	{
		if (axis.GetCategoryType() != 0)
		{
			return axis.GetCategoryType() == AxisKind.Date;
		}
		ArrayList categories = new ArrayList();
		ChartContext2 chart = axis.GetContainer();
		categories = new ArrayList();
		ArrayList[] levels;
		if (axis.GetAxisGroup() == 0)
		{
			categories = chart.GetCategoryData().GetCategories();
			levels = chart.GetCategoryData().GetCategoryLevels();
		}
		else
		{
			categories = chart.GetCategoryData().GetSecondaryCategories();
			levels = chart.GetCategoryData().GetSecondaryCategoryLevels();
		}
		if (levels != null || categories.Count <= 0)
		{
			return false;
		}
		CategoryItem first = (CategoryItem)categories[0];
		if (!first.HasNumberFormat() || !IsDateFormatted(chart.GetPrintSettings(), first.GetNumberFormat(), first.GetValue()))
		{
			return false;
		}
		bool allDates = true;
		bool allSkipped = true;
		for (int i = 1; i < categories.Count; i++)
		{
			CategoryItem item = (CategoryItem)categories[i];
			if (item.IsEmpty())
			{
				continue;
			}
			bool isBlank = false;
			if (item.GetValue() == null)
			{
				isBlank = true;
			}
			if (item.GetValue() != null && item.GetValue().Equals(string.Empty))
			{
				isBlank = true;
			}
			// Any non-empty item clears allSkipped, including a blank one that then fails the
			// test.
			allSkipped = false;
			if (!isBlank)
			{
				bool isSupported = false;
				switch (Type.GetTypeCode(item.GetValue().GetType()))
				{
				case TypeCode.Boolean:
				case TypeCode.Int32:
				case TypeCode.Double:
				case TypeCode.DateTime:
					isSupported = true;
					break;
				}
				if (!isSupported)
				{
					allDates = false;
					break;
				}
				continue;
			}
			allDates = false;
			break;
		}
		if (allDates && !allSkipped)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// A null format code is never a date; otherwise the code is parsed and the value's number
	/// category under it decides.
	/// </summary>
	private static bool IsDateFormatted(ChartFormat format, string numberFormat, object value)
	{
		if (numberFormat == null)
		{
			return false;
		}
		FormatEntry cellTmp = format.ParseFormat(numberFormat, false);
		return format.GetNumberCategory(cellTmp, value) == NumberCategoryType.Date;
	}

	/// <summary>
	/// Number axes and multi-level categories give false. Automatic axes rely on AreValuesNumeric.
	/// Any other type gives true unless categories exist and fail that check, so an empty list
	/// gives true.
	/// </summary>
	private static bool HasDateCategories(SheetComponentSet axis)
	{
		if (axis.GetCategoryType() == AxisKind.Number)
		{
			return false;
		}
		ChartContext2 chart = axis.GetContainer();
		ArrayList categories;
		ArrayList[] levels;
		if (axis.GetAxisGroup() == 0)
		{
			categories = chart.GetCategoryData().GetCategories();
			levels = chart.GetCategoryData().GetCategoryLevels();
		}
		else
		{
			categories = chart.GetCategoryData().GetSecondaryCategories();
			levels = chart.GetCategoryData().GetSecondaryCategoryLevels();
		}
		if (levels != null)
		{
			return false;
		}
		bool numeric = AreValuesNumeric(chart, categories, axis.GetCategoryType());
		if (axis.GetCategoryType() == AxisKind.Automatic)
		{
			if (numeric)
			{
				return true;
			}
			return false;
		}
		if (!numeric && categories.Count > 0)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Unlike ApplyCategoryAxisMode, this checks every category including the first, and it also
	/// runs when kind is Date even without a date format. Items whose text equals "Dec-09" are
	/// skipped like empty items. An empty list gives false.
	/// </summary>
	private static bool AreValuesNumeric(ChartContext2 chart, ArrayList categories, AxisKind kind)
	{
		if (categories.Count > 0)
		{
			CategoryItem first = (CategoryItem)categories[0];
			if (first.HasNumberFormat() && IsDateFormatted(chart.GetPrintSettings(), first.GetNumberFormat(), first.GetValue()) || kind == AxisKind.Date)
			{
				bool result = true;
				for (int i = 0; i < categories.Count; i++)
				{
					CategoryItem item = (CategoryItem)categories[i];
					if (item.IsEmpty())
					{
						continue;
					}
					bool isBlank = false;
					if (item.GetValue() == null || !item.GetValue().ToString().Equals("Dec-09"))
					{
						if (item.GetValue() == null)
						{
							isBlank = true;
						}
						if (item.GetValue() != null && item.GetValue().Equals(string.Empty))
						{
							isBlank = true;
						}
						if (!isBlank)
						{
							bool isSupported = false;
							switch (Type.GetTypeCode(item.GetValue().GetType()))
							{
							case TypeCode.Boolean:
							case TypeCode.Int32:
							case TypeCode.Double:
							case TypeCode.DateTime:
								isSupported = true;
								break;
							}
							if (!isSupported)
							{
								result = false;
								break;
							}
							continue;
						}
						result = false;
						break;
					}
					continue;
				}
				if (result)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// True only for the fifteen listed members.
	/// </summary>
	private static bool IsDateChartType(ChartType2 chartType)
	{
		switch (chartType)
		{
		case ChartType2.AxisDisplayUnit_Hundreds:
		case ChartType2.AxisDisplayUnit_Thousands:
		case ChartType2.AxisDisplayUnit_TenThousands:
		case ChartType2.AxisDisplayUnit_HundredThousands:
		case ChartType2.AxisDisplayUnit_Millions:
		case ChartType2.AxisDisplayUnit_TenMillions:
		case ChartType2.AxisOrigin_YValue:
		case ChartType2.AxisOrigin_CategoryNumber:
		case ChartType2.AxisOrigin_Date:
		case ChartType2.AxisLayoutMode_AutoDetected:
		case ChartType2.AxisLayoutMode_CategoryCenter:
		case ChartType2.AxisLayoutMode_CategoryMargin:
		case ChartType2.AxisCategoryType_YValue:
		case ChartType2.AxisCategoryType_CategoryNumber:
		case ChartType2.AxisCategoryType_Date:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Converts categories to date serials and places each point at its category's serial.
	/// Automatic min and max are set from the sorted serials, snapped to the start of the base
	/// unit, and the base unit is detected. After ScaleDateAxis, TickValues is rebuilt by stepping
	/// the major unit from min to max. It falls back to indexes 1..pointCount when there are no
	/// categories or a non-empty category cannot be converted.
	/// </summary>
	private static void LayoutAxisLabels(RenderContext context, SheetComponentSet axis, Rectangle bounds, ChartType2 chartType, SeriesCollection2 seriesList, bool layoutOption)
	{
		ChartContext2 chart = axis.GetContainer();
		ArrayList ticks = axis.TickValues;
		ArrayList categories = new ArrayList();
		categories = ((axis.GetAxisGroup() != 0) ? chart.GetCategoryData().GetSecondaryCategories() : chart.GetCategoryData().GetCategories());
		int pointCount = CountMaxPoints(seriesList.GetItems());
		bool useIndexes = false;
		if (categories.Count == 0)
		{
			useIndexes = true;
		}
		ArrayList serials = new ArrayList();
		if (categories.Count > 0)
		{
			if (pointCount < categories.Count)
			{
				// Trims the list returned by the chart's category data itself, not a copy.
				categories.RemoveRange(pointCount, categories.Count - pointCount);
			}
			ArrayList items = new ArrayList();
			// ArrayList.Clone is shallow, so SetValue below writes into the same CategoryItem
			// objects that categories holds.
			items = (ArrayList)categories.Clone();
			bool allEmpty = true;
			for (int j = 0; j < items.Count; j++)
			{
				if (!((CategoryItem)items[j]).IsEmpty())
				{
					allEmpty = false;
					break;
				}
			}
			if (allEmpty)
			{
				// When every category is empty, synthetic serials start at 1 and advance by the
				// major unit through AddDateUnits.
				int serial = 1;
				for (int k = 0; k < items.Count; k++)
				{
					((CategoryItem)items[k]).SetValue(serial);
					serial = AxisRenderer.AddDateUnits(axis.GetBaseUnit(), axis.GetMajorUnitScale(), (int)axis.GetMajorUnit(), serial, chart.IsEnabledFlag());
				}
			}
			for (int l = 0; l < items.Count; l++)
			{
				CategoryItem item = (CategoryItem)items[l];
				// The first non-empty item that fails conversion discards all serials and
				// categories and switches to index mode; empty items that fail are only skipped.
				if (TryConvertToIndex(item.GetValue(), axis.GetContainer().IsEnabledFlag(), out var fromDate))
				{
					serials.Add(fromDate);
				}
				else if (!item.IsEmpty())
				{
					useIndexes = true;
					serials.Clear();
					categories.Clear();
					break;
				}
			}
		}
		if (useIndexes)
		{
			string format;
			// Picks the label format for generated index categories: Days use "yyyy/M/d", Months
			// use "MMM-yy", anything else uses "yyyy".
			switch (axis.GetBaseUnit())
			{
			case AxisScale.Days:
				format = "yyyy/M/d";
				break;
			case AxisScale.Months:
				format = "MMM-yy";
				break;
			default:
				format = "yyyy";
				break;
			}
			for (int m = 1; m <= pointCount; m++)
			{
				CategoryItem newItem = new CategoryItem(null, m);
				newItem.SetEmpty(false);
				newItem.SetNumberFormat(format);
				categories.Add(newItem);
				serials.Add(m);
			}
		}
		for (int n = 0; n < seriesList.Count; n++)
		{
			ChartSeries series = seriesList.GetSeries(n);
			// Iterates by category count, so series with fewer points get null points, which are
			// skipped.
			for (int pointIndex = 0; pointIndex < categories.Count; pointIndex++)
			{
				ChartBuilder point = series.GetPoints().GetPoint(pointIndex);
				if (point != null)
				{
					TryConvertToIndex(((CategoryItem)categories[pointIndex]).GetValue(), axis.GetContainer().IsEnabledFlag(), out var fromDate2);
					point.SetAngle((double)fromDate2);
				}
			}
		}
		ArrayList sorted = new ArrayList();
		sorted.AddRange(serials);
		// Sorting lets index 0 and the last index serve as the smallest and largest serial.
		sorted.Sort();
		if (axis.IsMaxAuto() && sorted.Count > 0)
		{
			axis.SetMaxValue((double)AxisRenderer.StartOfDateUnit(axis.GetBaseUnit(), (int)sorted[sorted.Count - 1], chart.IsEnabledFlag()));
		}
		if (axis.IsMinAuto() && sorted.Count > 0)
		{
			axis.SetMinValue((double)AxisRenderer.StartOfDateUnit(axis.GetBaseUnit(), (int)sorted[0], chart.IsEnabledFlag()));
		}
		if (axis.IsBaseUnitAuto() && sorted.Count > 0)
		{
			AxisScale unit = DetectDateUnit(sorted, chart.IsEnabledFlag());
			axis.SetBaseUnit(unit);
		}
		// ScaleDateAxis runs before min and max are read back, so the tick walk uses the values it
		// leaves on the axis.
		ScaleDateAxis(context, axis, bounds, chartType, layoutOption, useIndexes);
		int first = (int)axis.GetMinValue();
		int last = (int)axis.GetMaxValue();
		// For month or year units, both ends are truncated to the start of their period, so ticks
		// fall on period starts.
		if (axis.GetBaseUnit() != AxisScale.Days)
		{
			first = AxisPainter.TruncateToPeriodStart(axis.GetBaseUnit(), first, chart.IsEnabledFlag());
			last = AxisPainter.TruncateToPeriodStart(axis.GetBaseUnit(), last, chart.IsEnabledFlag());
		}
		int current = first;
		ticks.Clear();
		ticks.Add(first);
		current = AxisRenderer.AddDateUnits(axis.GetBaseUnit(), axis.GetMajorUnitScale(), (int)axis.GetMajorUnit(), current, chart.IsEnabledFlag());
		// If first plus the major unit is exactly 60 and stepping lands on 61, the step is pulled
		// back to 60; e.g. first 59, major 1.
		if (first + axis.GetMajorUnit() == 60.0 && current == 61)
		{
			current = 60;
		}
		// Keeps stepping while the next tick is not past last, so last itself is included when it
		// is reached exactly.
		while (last - current >= 0)
		{
			ticks.Add(current);
			double previous = current;
			current = AxisRenderer.AddDateUnits(axis.GetBaseUnit(), axis.GetMajorUnitScale(), (int)axis.GetMajorUnit(), current, chart.IsEnabledFlag());
			if (previous + axis.GetMajorUnit() == 60.0 && current == 61)
			{
				current = 60;
			}
		}
	}

	/// <summary>
	/// A single serial gives Days, and an empty list gives Years. Starting from Years, any
	/// consecutive gap under 28 days forces Days, which then sticks. A gap under a year lowers
	/// Years to Months, e.g. Jan 1 and Feb 1 of one year give Months.
	/// </summary>
	private static AxisScale DetectDateUnit(IList serials, bool date1904)
	{
		if (serials.Count == 1)
		{
			return AxisScale.Days;
		}
		AxisScale result = AxisScale.Years;
		int days = 28;
		for (int i = 0; i < serials.Count - 1; i++)
		{
			DateTime dateTime = AxisRenderer.ToDateTime((int)serials[i], date1904);
			DateTime next = AxisRenderer.ToDateTime((int)serials[i + 1], date1904);
			if (dateTime.AddDays(days) > next)
			{
				result = AxisScale.Days;
			}
			else if (dateTime.AddYears(1) > next && result == AxisScale.Years)
			{
				result = AxisScale.Months;
			}
		}
		return result;
	}

	/// <summary>
	/// Serial starts at -10000 and null returns false. Boolean, Int32 and Double go through
	/// Convert.ToInt32, which rounds doubles to the nearest integer. A DateTime becomes a date
	/// serial and succeeds only if positive. Strings and all other types go to
	/// DrawingUtils.TryParseInteger.
	/// </summary>
	[BoolFlag(true)]
	internal static bool TryConvertToIndex(object value, bool date1904, out int serial)
	{
		serial = -10000;
		if (value == null)
		{
			return false;
		}
		switch (Type.GetTypeCode(value.GetType()))
		{
		case TypeCode.String:
			return DrawingUtils.TryParseInteger(value, ref serial);
		default:
			return DrawingUtils.TryParseInteger(value, ref serial);
		case TypeCode.Boolean:
		case TypeCode.Int32:
		case TypeCode.Double:
			serial = Convert.ToInt32(value);
			return true;
		case TypeCode.DateTime:
		{
			DateTime dateTime = (DateTime)value;
			serial = AxisRenderer.ToDateSerial(dateTime, date1904);
			return serial > 0;
		}
		}
	}

	/// <summary>
	/// Throws CellsException when a manual min or max is below 0, a manual min exceeds a manual
	/// max, or a manual major or minor unit is 0 or less. It also throws when a unit scale is finer
	/// than the base unit, and when the manual major step is shorter than the manual minor step.
	/// </summary>
	private static void ValidateAxis(SheetComponentSet axis)
	{
		if (!axis.IsMinAuto())
		{
			if (axis.GetMinValue() < 0.0)
			{
				throw new CellsException(ExceptionType.Chart, "The minimun of the value axis scale is less than 0");
			}
			if (!axis.IsMaxAuto() && axis.GetMinValue() > axis.GetMaxValue())
			{
				throw new CellsException(ExceptionType.Chart, "The minimun of the value axis scale is greater than its maximal");
			}
		}
		if (!axis.IsMaxAuto() && axis.GetMaxValue() < 0.0)
		{
			throw new CellsException(ExceptionType.Chart, "The maximal of the value axis scale is less than 0");
		}
		// Compares AxisScale values by their enum order; a positive major unit at or above the
		// base unit marks the major scale as not automatic.
		if (axis.GetMajorUnit() > 0.0 && axis.GetMajorUnitScale() >= axis.GetBaseUnit())
		{
			axis.SetMajorScaleAuto(false);
		}
		if (axis.GetMinorUnit() > 0.0 && axis.GetMinorUnitScale() >= axis.GetBaseUnit())
		{
			axis.SetMinorScaleAuto(false);
		}
		if (!axis.IsMajorUnitAuto())
		{
			if (axis.GetMajorUnit() <= 0.0)
			{
				throw new CellsException(ExceptionType.Chart, "MajorUnit of the value axis scale is less than 0");
			}
			if (axis.GetBaseUnit() == AxisScale.Months && axis.GetMajorUnitScale() == AxisScale.Days)
			{
				throw new CellsException(ExceptionType.Chart, "MajorUnitScale of the value axis scale is less than type of the base time unit");
			}
			if (axis.GetBaseUnit() == AxisScale.Years && (axis.GetMajorUnitScale() == AxisScale.Days || axis.GetMajorUnitScale() == AxisScale.Months))
			{
				throw new CellsException(ExceptionType.Chart, "MajorUnitScale of the value axis scale is less than type of the base time unit");
			}
		}
		if (!axis.IsMinorUnitAuto())
		{
			if (axis.GetMinorUnit() <= 0.0)
			{
				throw new CellsException(ExceptionType.Chart, "MinorUnit of the value axis scale is less than 0");
			}
			if (axis.GetBaseUnit() == AxisScale.Months && axis.GetMinorUnitScale() == AxisScale.Days)
			{
				throw new CellsException(ExceptionType.Chart, "MinorUnitScale of the value axis scale is less than type of the base time unit");
			}
			if (axis.GetBaseUnit() == AxisScale.Years && (axis.GetMinorUnitScale() == AxisScale.Days || axis.GetMinorUnitScale() == AxisScale.Months))
			{
				throw new CellsException(ExceptionType.Chart, "MinorUnitScale of the value axis scale is less than type of the base time unit");
			}
		}
		// Measures both steps from serial 1 through AddDateUnits, so a major step of 7 days
		// against a minor step of 10 days compares 8 with 11 and throws.
		if (!axis.IsMajorUnitAuto() && !axis.IsMinorUnitAuto() && AxisRenderer.AddDateUnits(axis.GetBaseUnit(), axis.GetMajorUnitScale(), (int)axis.GetMajorUnit(), 1, axis.GetContainer().IsEnabledFlag()) < AxisRenderer.AddDateUnits(axis.GetBaseUnit(), axis.GetMinorUnitScale(), (int)axis.GetMinorUnit(), 1, axis.GetContainer().IsEnabledFlag()))
		{
			throw new CellsException(ExceptionType.Chart, "MinorUnit of the time axis scale must be  more than MajorUnit of time axis scale");
		}
	}
}
