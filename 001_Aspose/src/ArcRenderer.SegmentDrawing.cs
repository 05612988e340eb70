/*
 * Turns chart series values into pixel geometry for column, bar and stacked-segment drawing, using
 * the axis minimum, maximum, reversal, logarithmic and date settings along with the plot area or
 * the given bounds. LayoutColumnSeries handles one series at a time. It stacks that series' values
 * as a share of the total for each category, draws drop lines, error bars, the series line,
 * high-low lines, up/down bars and markers, and returns label entries to its caller. Each other
 * Layout entry point hands off to a date-axis variant when the category axis is a date axis;
 * otherwise it computes x from the category position and a height from the value range. The
 * segment layouts build object[5] entries {point, x, start, height, stackedValue} for each
 * category, pass them to DispatchSegment in the order InsertLabelSorted leaves them, and send
 * object[3] label entries {seriesIndex, pointIndex, anchor} to PositionLabelBounds.
 */
using System;
using System.Collections;
using System.Drawing;

internal partial struct ArcRenderer
{
	/// <summary>
	/// Lays out one series among the bar and column series of its axis group inside bounds, and
	/// returns its label entries as object[4] {seriesIndex, point index, position, category axis}.
	/// The other series of the group are visited only when this series has up/down bars or high-low
	/// lines, because those shapes need the per-category positions of every series. dropLineEnd is
	/// the y that every drop line runs to.
	/// </summary>
	private static ArrayList LayoutColumnSeries(RenderContext context, ChartSeries series, Rectangle bounds, float dropLineEnd)
	{
		ChartContext2 chart = series.GetChart();
		AxisGroup axisGroup = series.GetAxisGroup();
		SeriesCollection2 allSeries = chart.GetSeries();
		ChartType2[] types = new ChartType2[2] { ChartType2.Bar, ChartType2.Column };
		int seriesCount = allSeries.Count;
		// The series opacity, as a fraction, narrows the up/down bars later. With opacity 50 this
		// is 0.5, so a 60-pixel major width gives 60 / 1.5 = 40-pixel bars.
		float overlap = (float)series.GetOpacity() / 100f;
		SheetComponentSet categoryAxis;
		SheetComponentSet valueAxis;
		ArrayList categories;
		// The axis group chooses both axes and the category list, so a secondary series is
		// measured against the secondary axes.
		if (axisGroup == AxisGroup.Primary)
		{
			categoryAxis = chart.GetCategoryAxis();
			valueAxis = chart.GetValueAxis();
			categories = ChartAxisLayout.GetCategoryValues((IList)chart.GetSeries().GetCategories(), series.GetChart().Is1904DateSystem());
		}
		else
		{
			categoryAxis = chart.GetSecondaryCategoryAxis();
			valueAxis = chart.GetSecondaryValueAxis();
			categories = ChartAxisLayout.GetCategoryValues((IList)chart.GetSeries().GetSecondaryCategories(), series.GetChart().Is1904DateSystem());
		}
		// zeroY is the pixel row of value zero. With min -10, max 30, bounds.Y 0 and height 200 it
		// is 30 / 40 * 200 = 150. On a reversed value axis it is measured up from the bottom
		// instead, giving bounds.Bottom - 150.
		float zeroY = 0f;
		if (!valueAxis.IsReversed())
		{
			zeroY = bounds.Y + (float)valueAxis.GetMax() / (float)(valueAxis.GetMax() - valueAxis.GetMin()) * bounds.Height;
		}
		else
		{
			zeroY = bounds.Bottom - (float)valueAxis.GetMax() / (float)(valueAxis.GetMax() - valueAxis.GetMin()) * bounds.Height;
		}
		// These raw axis bounds are used only for the IsValueInRange check on labels.
		double minValue = valueAxis.GetMin();
		double maxValue = valueAxis.GetMax();
		bool hasDropLines = series.HasDropLines();
		LineStyle dropLineStyle = series.GetDropLineStyle();
		LineStyle highLowLineStyle = series.GetHighLowLineStyle();
		DiagramElement upBars = series.GetUpBars();
		DiagramElement downBars = series.GetDownBars();
		int pointCount = categories.Count;
		AxisScale baseUnit = categoryAxis.GetBaseUnit();
		int startDate = (int)categoryAxis.GetMin();
		int endDate = (int)categoryAxis.GetMax();
		int unitCount = 0;
		// unitCount is the number of base date units the width is split into. When the axis sits
		// between categories, one extra unit is counted. Otherwise a zero span is raised to 1 so
		// that unitWidth stays finite. Example: an axis from 45000 to 45006 in days, between
		// categories, gives 7 units, so a 700-pixel width gives 100 pixels per unit.
		if (categoryAxis.IsBetweenCategories() || chart.HasAxisBetweenCategories())
		{
			unitCount = AxisRenderer.DateDifference(baseUnit, endDate, startDate, series.GetChart().Is1904DateSystem()) + 1;
		}
		else
		{
			unitCount = AxisRenderer.DateDifference(baseUnit, endDate, startDate, series.GetChart().Is1904DateSystem());
			if (unitCount == 0)
			{
				unitCount = 1;
			}
		}
		double unitWidth = (double)bounds.Width / (double)unitCount;
		float majorWidth = 0f;
		ArrayList labels = new ArrayList();
		ArrayList seriesPoints = new ArrayList();
		ArrayList result = new ArrayList();
		// stackedSeries holds every bar or column series on this axis group. A series' position in
		// it, stackIndex, decides which earlier series stack beneath it.
		IList stackedSeries = allSeries.GetSeriesByType(axisGroup, types);
		for (int s = 0; s < stackedSeries.Count; s++)
		{
			ChartSeries current = (ChartSeries)stackedSeries[s];
			// Every other series is skipped when the chart shows a single series, or when this
			// series has neither up/down bars nor high-low lines.
			if (chart.ShowsSingleSeries() && !current.Equals((object)series))
			{
				continue;
			}
			if (!series.HasUpDownBars() && !series.HasHighLowLines() && !current.Equals((object)series))
			{
				continue;
			}
			int stackIndex = allSeries.IndexOfSeries((DataPoint)current, axisGroup, types);
			int seriesIndex = current.GetIndex();
			ArrayList points = new ArrayList();
			IndexList missingIndexes = new IndexList();
			for (int j = 0; j < pointCount; j++)
			{
				ChartBuilder point = current.GetPoints().ItemAt(j);
				// A missing point still takes a slot. A null placeholder goes at the front when
				// the category axis is reversed and at the end otherwise, and its index is
				// recorded in missingIndexes. For the laid-out series, result also gets null, so
				// it keeps one entry per category.
				if (point == null)
				{
					if (categoryAxis.IsReversed())
					{
						points.Insert(0, null);
						missingIndexes.Insert(0, j);
					}
					else
					{
						points.Add(null);
						missingIndexes.Add(j);
					}
					if (current.Equals((object)series))
					{
						result.Add(null);
					}
					continue;
				}
				// Category values are parsed as integer date serials and snapped to the start of
				// their base unit. The number of units from the axis minimum is then counted, so x
				// is unitWidth times that count.
				int date = int.Parse(categories[j].ToString());
				date = AxisRenderer.StartOfDateUnit(baseUnit, date, series.GetChart().Is1904DateSystem());
				int dateOffset = AxisRenderer.DateDifference(baseUnit, date, startDate, series.GetChart().Is1904DateSystem());
				float offsetX = (float)(unitWidth * (double)dateOffset);
				// majorWidth is the pixel width of one major unit starting at this point's date.
				// The value from the last point placed is the one later used to size up/down bars.
				majorWidth = (float)(unitWidth * (double)AxisRenderer.DateDifference(baseUnit, AxisRenderer.AddDateUnits(categoryAxis.GetBaseUnit(), categoryAxis.GetMajorUnitScale(), (int)categoryAxis.GetMajorUnit(), date, series.GetChart().Is1904DateSystem()), date, series.GetChart().Is1904DateSystem()));
				// When the axis sits between categories, the point moves half a unit right to the
				// middle of its slot. A reversed category axis then measures x from the right
				// edge.
				if (categoryAxis.IsBetweenCategories() || chart.HasAxisBetweenCategories())
				{
					offsetX += (float)(unitWidth / 2.0);
				}
				float pointX = 0f;
				if (categoryAxis.IsReversed())
				{
					pointX = bounds.X + bounds.Width - offsetX;
				}
				else
				{
					pointX = bounds.X + offsetX;
				}
				double value = point.GetMargin();
				double stackedValue = value;
				double total = 0.0;
				// Only earlier series whose value at this index has the same sign add to the
				// stack: positive values build upward, while zero and negative values build
				// downward. Example: earlier values 10 and -5 with a current value of 20 give
				// stackedValue 30.
				if (value >= 0.0)
				{
					for (int k = 0; k < stackIndex; k++)
					{
						ChartBuilder previous = ((ChartSeries)stackedSeries[k]).GetPoints().ItemAt(j);
						if (previous != null)
						{
							double previousValue = previous.GetMargin();
							if (previousValue > 0.0)
							{
								stackedValue += previousValue;
							}
						}
					}
				}
				else
				{
					for (int k = 0; k < stackIndex; k++)
					{
						ChartBuilder previous = ((ChartSeries)stackedSeries[k]).GetPoints().ItemAt(j);
						if (previous != null)
						{
							double previousValue = previous.GetMargin();
							if (previousValue <= 0.0)
							{
								stackedValue += previousValue;
							}
						}
					}
				}
				// total is the sum of the absolute values of all stacked series at this index, the
				// current one included. Bar heights are percentages of it.
				for (int m = 0; m < stackedSeries.Count; m++)
				{
					ChartBuilder other = ((ChartSeries)stackedSeries[m]).GetPoints().ItemAt(j);
					if (other != null)
					{
						double otherValue = other.GetMargin();
						total += Math.Abs(otherValue);
					}
				}
				float barHeight;
				// A zero total means every point here is zero or missing, so the bar gets zero
				// height instead of dividing by zero.
				if (total == 0.0)
				{
					barHeight = 0f;
				}
				else
				{
					// barHeight maps |stackedValue| as a percentage of total through the value
					// range. For example, stackedValue 30, total 60, an axis from 0 to 100 and
					// height 200 give 50 / 100 * 200 = 100 pixels.
					barHeight = (float)Math.Abs(stackedValue) * 100f / (float)total / (float)(valueAxis.GetMax() - valueAxis.GetMin()) * bounds.Height;
				}
				// The object from GetDataLabels carries the error bar settings. Bars are added
				// only for the laid-out series, only when its alignment is not Non, and only when
				// the point is not locked.
				DataLabel4 errorBars = series.GetDataLabels();
				if (errorBars != null && errorBars.GetAlignment() != Alignment.Non && current.Equals((object)series))
				{
					PointF barPoint = new PointF(pointX, zeroY);
					double plusValue = 0.0;
					double minusValue = 0.0;
					float plusHeight = 0f;
					float minusHeight = 0f;
					if (errorBars != null && !point.GetLocked())
					{
						// Custom takes the j-th plus and minus entries when those lists are long
						// enough, and leaves 0 otherwise. Fixed uses the same amount in both
						// directions, and Percentage takes that percent of the point's own value.
						// Any other mode leaves both at 0.
						switch (errorBars.GetValueMode())
						{
						case LabelValueMode.Custom:
							if (errorBars.GetPlusValues().Count > j)
							{
								plusValue = errorBars.ToValue(errorBars.GetPlusValues()[j]);
							}
							if (errorBars.GetMinusValues().Count > j)
							{
								minusValue = errorBars.ToValue(errorBars.GetMinusValues()[j]);
							}
							break;
						case LabelValueMode.Fixed:
							plusValue = (minusValue = errorBars.GetAmount());
							break;
						case LabelValueMode.Percentage:
							plusValue = (minusValue = errorBars.GetAmount() * value / 100.0);
							break;
						}
						// Error amounts are scaled the same way as barHeight, as a percentage of
						// total mapped through the value range, so they match the bar they sit on.
						minusValue = minusValue * 100.0 / total;
						plusValue = plusValue * 100.0 / total;
						plusHeight = (float)plusValue / (float)(valueAxis.GetMax() - valueAxis.GetMin()) * (float)bounds.Height;
						minusHeight = (float)minusValue / (float)(valueAxis.GetMax() - valueAxis.GetMin()) * (float)bounds.Height;
						// barPoint moves from zeroY to the end of the bar, following the same sign
						// rules as endY below.
						if (!valueAxis.IsReversed())
						{
							if (value < 0.0)
							{
								barPoint.Y += barHeight;
							}
							else
							{
								barPoint.Y -= barHeight;
							}
						}
						else if (value < 0.0)
						{
							barPoint.Y -= barHeight;
						}
						else
						{
							barPoint.Y += barHeight;
						}
					}
					if (current.Equals((object)series) && !point.GetLocked())
					{
						errorBars.AddBar(barPoint, plusHeight, minusHeight);
					}
				}
				// On a normal axis, a non-negative bar ends barHeight above zeroY and a negative
				// one ends below it. A reversed axis swaps the two directions.
				float endY;
				if (!valueAxis.IsReversed())
				{
					endY = ((!(value < 0.0)) ? (zeroY - barHeight) : (zeroY + barHeight));
				}
				else if (value < 0.0)
				{
					endY = zeroY - barHeight;
				}
				else
				{
					endY = zeroY + barHeight;
				}
				PointF position = new PointF(pointX, endY);
				// The position is handed to InsertPointOrdered together with the placeholder
				// indexes and the reversal flag, which decide where it goes in points.
				GeometryHelpers.InsertPointOrdered(position, points, missingIndexes, j, categoryAxis.IsReversed());
				// Drop lines, markers and labels belong only to the laid-out series. A locked
				// point still adds null to result to hold its slot. A point gets a label only when
				// it is unlocked and IsValueInRange accepts it for the axis range.
				if (current.Equals((object)series))
				{
					if (hasDropLines)
					{
						LineDrawer.DrawLine(context, pointX, endY, pointX, dropLineEnd, dropLineStyle);
					}
					if (!point.GetLocked())
					{
						result.Add(position);
					}
					else
					{
						result.Add(null);
					}
					if (!point.GetLocked() && IsValueInRange(point, maxValue, minValue))
					{
						labels.Add(new object[4] { seriesIndex, j, position, categoryAxis });
					}
				}
			}
			// The series line is drawn once, after all its points are placed, and the pen is
			// disposed right after use.
			if (current.Equals((object)series))
			{
				LinePen pen = LineDrawer.CreatePen(current.GetLineFormat());
				DrawSeriesLine(context, current, points, missingIndexes, pen, bounds);
				pen.Dispose();
			}
			// seriesPoints gets one list for each series that passed the filters, in stackedSeries
			// order. The loop below pairs entry k with stackedSeries[k].
			seriesPoints.Add(points);
		}
		// For each category, this pass gathers the stored y positions across seriesPoints to find
		// the high-low range and the open and close values.
		for (int j = 0; j < pointCount; j++)
		{
			bool hasHigh = false;
			bool hasLow = false;
			float high = 0f;
			float low = 0f;
			float lineX = 0f;
			bool hasOpen = false;
			bool hasClose = false;
			float openY = 0f;
			float closeY = 0f;
			for (int k = 0; k < seriesPoints.Count; k++)
			{
				ArrayList points = (ArrayList)seriesPoints[k];
				ChartBuilder point = ((ChartSeries)stackedSeries[k]).GetPoints().ItemAt(j);
				// Only entries whose source point is null, or is neither printable nor a tag
				// match, and that have a stored position at j take part.
				if ((point == null || (!point.GetPrintable() && !point.IsTagMatch())) && points.Count > j && points[j] != null)
				{
					PointF pointF = (PointF)points[j];
					lineX = pointF.X;
					// high ends as the largest y and low as the smallest. The first value goes to
					// high, the second is sorted against it, and later values widen the range.
					// Example: y values 120, 80 and 150 give high 150 and low 80.
					if (!hasHigh)
					{
						high = pointF.Y;
						hasHigh = true;
					}
					else if (!hasLow)
					{
						if (high < pointF.Y)
						{
							low = high;
							high = pointF.Y;
							hasLow = true;
						}
						else
						{
							low = pointF.Y;
							hasLow = true;
						}
					}
					else
					{
						if (high < pointF.Y)
						{
							high = pointF.Y;
						}
						if (low > pointF.Y)
						{
							low = pointF.Y;
						}
					}
					// Open comes from the first list and close from the last. With a single list
					// only open is set, so no up/down bar is drawn.
					if (k == 0)
					{
						openY = pointF.Y;
						hasOpen = true;
					}
					else if (k == seriesPoints.Count - 1)
					{
						closeY = pointF.Y;
						hasClose = true;
					}
				}
			}
			// The high-low line is drawn only when two values were gathered and ClipLabelToBounds
			// returns true for them under the value axis clip mode. lineX is passed as both x
			// values.
			if (series.HasHighLowLines() && hasHigh && hasLow && ClipLabelToBounds(valueAxis.GetClipMode(), bounds, ref lineX, ref high, ref lineX, ref low))
			{
				LineDrawer.DrawLine(context, lineX, high, lineX, low, highLowLineStyle);
			}
			// An up/down bar spans from open to close and is centered on lineX. openY <= closeY
			// means open is at or above close on screen, which uses the down-bar format; otherwise
			// the up-bar format is used. Example: openY 50, closeY 80 and width 40 give a
			// rectangle at y 50, height 30, starting at lineX - 20.
			if (series.HasUpDownBars() && hasOpen && hasClose)
			{
				int barWidth = (int)(majorWidth / (1f + overlap));
				RectangleF rect = default(RectangleF);
				if (openY <= closeY)
				{
					rect.Width = barWidth;
					rect.Height = closeY - openY;
					rect.X = lineX - rect.Width / 2f;
					rect.Y = openY;
					FillUpDownBar(context, downBars, rect);
				}
				else
				{
					rect.Width = barWidth;
					rect.Height = openY - closeY;
					rect.X = lineX - rect.Width / 2f;
					rect.Y = closeY;
					FillUpDownBar(context, upBars, rect);
				}
			}
		}
		// Markers are drawn from result, which holds one entry per category for the laid-out
		// series, with null for missing or locked points.
		DrawPointMarkers(context, series, result, bounds);
		return labels;
	}

	/// <summary>
	/// Places side-by-side bars for every series, one slot per series in each category, and
	/// positions all their labels in one call at the end. A date category axis is handed to
	/// LayoutStackedBars instead. On a logarithmic value axis, the bounds and crossValue go through
	/// Log10Safe before any height is computed.
	/// </summary>
	internal static void LayoutBarSeries(RenderContext context, ChartContext2 chart, float baseline, double crossValue, int categoryCount)
	{
		SeriesCollection2 allSeries = chart.GetSeries();
		int seriesCount = allSeries.Count;
		SheetComponentSet valueAxis = chart.GetValueAxis();
		SheetComponentSet categoryAxis = chart.GetCategoryAxis();
		if (categoryAxis.GetKind() == AxisKind.Date)
		{
			LayoutStackedBars(context, chart, baseline, crossValue);
			return;
		}
		ArrayList labels = new ArrayList();
		double maxValue = (valueAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(valueAxis.GetMax()) : valueAxis.GetMax());
		double minValue = (valueAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(valueAxis.GetMin()) : valueAxis.GetMin());
		crossValue = (valueAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(crossValue) : crossValue);
		// Each category gets an equal share of the plot width. gapWidth is the chart gap as a
		// percentage of one bar, and half of it goes before the first bar.
		float categoryWidth = chart.GetPlotArea().GetWidth() / (float)categoryCount;
		float barWidth = chart.GetPlotArea().GetBarWidth(false, categoryCount, seriesCount);
		float depth = chart.GetPlotArea().GetDepth();
		float gapWidth = barWidth * (float)chart.GetGapWidth() / 100f;
		double scale = 1.0;
		// A rotation above 180 runs categories and series in reverse. x comes from category and
		// seriesPosition rather than from the loop counters, so only the drawing order changes,
		// not where the bars land.
		for (int i = 0; i < categoryCount; i++)
		{
			int category = i;
			if (chart.GetRotation() > 180)
			{
				category = categoryCount - 1 - i;
			}
			IList seriesList = allSeries.GetSeriesList();
			for (int j = 0; j < seriesList.Count; j++)
			{
				int seriesPosition = j;
				if (chart.GetRotation() > 180)
				{
					seriesPosition = seriesList.Count - 1 - j;
				}
				ChartSeries current = (ChartSeries)seriesList[seriesPosition];
				int seriesIndex = current.GetIndex();
				float seriesOffset = (float)seriesPosition * barWidth;
				// Example: a plot width of 600 with 3 categories gives categoryWidth 200, and
				// barWidth 40 with gap 150 gives gapWidth 60. Category 1, series 2 then starts 200
				// + 30 + 80 = 310 pixels right of the plot's left edge.
				float x = categoryWidth * (float)category + gapWidth / 2f + seriesOffset;
				x = chart.GetPlotArea().GetLeft() + x;
				EntryCollection9 points = current.GetPoints();
				int pointIndex = category;
				// A reversed category axis reads the data mirrored, with pointIndex =
				// categoryCount - 1 - category, while x stays tied to the slot.
				if (categoryAxis.IsReversed())
				{
					pointIndex = categoryCount - 1 - category;
				}
				ChartBuilder point = points.ItemAt(pointIndex);
				// Missing, locked and tag-matched points leave their slot empty and get no label.
				if (point == null || point.GetLocked() || point.IsTagMatch())
				{
					continue;
				}
				double value = valueAxis.ToAxisValue(point.GetMargin());
				// height is the signed pixel distance from the cross value, positive downward.
				// Cross 0, value 25, range 100 and plot height 400 give -100, a bar rising 100
				// pixels. A reversed axis negates it.
				float height = (float)((crossValue - value) / (maxValue - minValue) * chart.GetPlotArea().GetHeight());
				if (valueAxis.IsReversed())
				{
					height = 0f - height;
				}
				// These bars pass NaN where the stacked layouts pass a stacked total. scale is
				// shared by reference across every call in this layout.
				DispatchSegment(context, point, chart, x, barWidth, depth, baseline, height, double.NaN, ref scale);
				PointF anchor = ComputeLabelAnchor(chart, x, barWidth, baseline, height);
				labels.Add(new object[3] { seriesIndex, pointIndex, anchor });
			}
		}
		PositionLabelBounds(context, chart, labels);
	}

	/// <summary>
	/// Date-axis form of LayoutBarSeries. The plot width is split into base date units from the
	/// axis minimum through the maximum (the span plus one), and each category's x comes from its
	/// date offset rather than its list position. Unlike LayoutBarSeries, scale restarts at 1 for
	/// each category.
	/// </summary>
	private static void LayoutStackedBars(RenderContext context, ChartContext2 chart, float baseline, double crossValue)
	{
		SeriesCollection2 allSeries = chart.GetSeries();
		int seriesCount = allSeries.Count;
		SheetComponentSet valueAxis = chart.GetValueAxis();
		SheetComponentSet categoryAxis = chart.GetCategoryAxis();
		ArrayList labels = new ArrayList();
		int endDate = (int)categoryAxis.GetMax();
		int startDate = (int)categoryAxis.GetMin();
		AxisScale baseUnit = categoryAxis.GetBaseUnit();
		int unitCount = AxisRenderer.DateDifference(baseUnit, endDate, startDate, chart.Is1904DateSystem()) + 1;
		float unitWidth = chart.GetPlotArea().GetWidth() / (float)unitCount;
		double maxValue = (valueAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(valueAxis.GetMax()) : valueAxis.GetMax());
		double minValue = (valueAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(valueAxis.GetMin()) : valueAxis.GetMin());
		crossValue = (valueAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(crossValue) : crossValue);
		float barWidth = chart.GetPlotArea().GetBarWidth(false, unitCount, seriesCount);
		float depth = chart.GetPlotArea().GetDepth();
		float gapWidth = barWidth * (float)chart.GetGapWidth() / 100f;
		ArrayList categories = ChartAxisLayout.GetCategoryValues((IList)chart.GetSeries().GetCategories(), chart.Is1904DateSystem());
		int count = categories.Count;
		for (int i = 0; i < count; i++)
		{
			int category = i;
			if (chart.GetRotation() > 180)
			{
				category = count - 1 - i;
			}
			// Example: with days as the base unit, a category two days after the axis minimum and
			// a unitWidth of 50 starts 100 pixels in, plus the plot's left edge and half the gap.
			int date = int.Parse(categories[category].ToString());
			date = AxisRenderer.StartOfDateUnit(baseUnit, date, chart.Is1904DateSystem());
			int dateOffset = AxisRenderer.DateDifference(baseUnit, date, (int)categoryAxis.GetMin(), chart.Is1904DateSystem());
			float categoryX = (float)(unitWidth * (float)dateOffset);
			categoryX += chart.GetPlotArea().GetLeft() + gapWidth / 2f;
			IList seriesList = allSeries.GetSeriesList();
			double scale = 1.0;
			for (int j = 0; j < seriesList.Count; j++)
			{
				int seriesPosition = j;
				if (chart.GetRotation() > 180)
				{
					seriesPosition = seriesList.Count - 1 - j;
				}
				ChartSeries current = (ChartSeries)seriesList[seriesPosition];
				int seriesIndex = current.GetIndex();
				// Series still sit side by side inside the date slot, each offset by its list
				// position times barWidth.
				float seriesOffset = (float)seriesPosition * barWidth;
				float x = categoryX + seriesOffset;
				EntryCollection9 points = current.GetPoints();
				int pointIndex = category;
				if (categoryAxis.IsReversed())
				{
					pointIndex = count - 1 - category;
				}
				ChartBuilder point = points.ItemAt(pointIndex);
				if (point == null || point.GetLocked() || point.IsTagMatch())
				{
					continue;
				}
				double value = valueAxis.ToAxisValue(point.GetMargin());
				float height = (float)((crossValue - value) / (maxValue - minValue) * chart.GetPlotArea().GetHeight());
				if (valueAxis.IsReversed())
				{
					height = 0f - height;
				}
				DispatchSegment(context, point, chart, x, barWidth, depth, baseline, height, double.NaN, ref scale);
				PointF anchor = ComputeLabelAnchor(chart, x, barWidth, baseline, height);
				labels.Add(new object[3] { seriesIndex, pointIndex, anchor });
			}
		}
		PositionLabelBounds(context, chart, labels);
	}

	/// <summary>
	/// Stacks the points of all series at one x per category, one segment per point, with each
	/// stack position taken from TryAccumulateStack. Segments are drawn and labels placed category
	/// by category. A date category axis goes to LayoutStackedLines, together with the baseline and
	/// sign data computed here.
	/// </summary>
	internal static void LayoutLineSeries(RenderContext context, ChartContext2 chart, double crossValue, int categoryCount)
	{
		SeriesCollection2 allSeries = chart.GetSeries();
		SheetComponentSet valueAxis = chart.GetValueAxis();
		SheetComponentSet categoryAxis = chart.GetCategoryAxis();
		ArrayList seriesList = allSeries.GetSeriesList();
		// signMode 1 takes the axis minimum as offsetValue, the value the stack grows from, and
		// signMode 2 takes the axis maximum. Any other mode keeps 0.
		int signMode = ChartAxisLayout.ClassifySeriesSign(seriesList, valueAxis);
		double offsetValue = 0.0;
		if (signMode == 1)
		{
			offsetValue = valueAxis.GetMin();
		}
		else if (signMode == 2)
		{
			offsetValue = valueAxis.GetMax();
		}
		// baseline is the pixel row of offsetValue. On a normal axis with min 0, max 100, offset
		// 0, bottom 500 and height 400, it is 500. With min -100, max 0 and signMode 2 (offset 0),
		// it is 500 - 400 = 100, the top of the plot.
		float baseline = 0f;
		if (chart.GetValueAxis().IsReversed())
		{
			baseline = chart.GetPlotArea().GetBottom() - (float)Math.Abs((valueAxis.GetMax() - offsetValue) / (float)(valueAxis.GetMax() - valueAxis.GetMin())) * chart.GetPlotArea().GetHeight();
		}
		else
		{
			baseline = chart.GetPlotArea().GetBottom() - (float)Math.Abs((valueAxis.GetMin() - offsetValue) / (float)(valueAxis.GetMax() - valueAxis.GetMin())) * chart.GetPlotArea().GetHeight();
		}
		if (categoryAxis.GetKind() == AxisKind.Date)
		{
			LayoutStackedLines(context, chart, baseline, crossValue, signMode, offsetValue);
			return;
		}
		ArrayList labels = new ArrayList();
		float categoryWidth = chart.GetPlotArea().GetWidth() / (float)categoryCount;
		double maxValue = (valueAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(valueAxis.GetMax()) : valueAxis.GetMax());
		double minValue = (valueAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(valueAxis.GetMin()) : valueAxis.GetMin());
		crossValue = (valueAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(crossValue) : crossValue);
		float barWidth = chart.GetPlotArea().GetBarWidth(false, categoryCount, 1);
		float depth = chart.GetPlotArea().GetDepth();
		float gapWidth = barWidth * (float)chart.GetGapWidth() / 100f;
		for (int i = 0; i < categoryCount; i++)
		{
			int category = i;
			if (chart.GetRotation() > 180)
			{
				category = categoryCount - 1 - i;
			}
			// All series in a category share this x because their segments sit on top of each
			// other, and the bar width is computed for a single series.
			float x = chart.GetPlotArea().GetLeft() + categoryWidth * (float)category + gapWidth / 2f;
			ArrayList segments = new ArrayList();
			for (int j = 0; j < seriesList.Count; j++)
			{
				ChartSeries current = (ChartSeries)seriesList[j];
				int seriesIndex = current.GetIndex();
				EntryCollection9 points = current.GetPoints();
				int pointIndex = category;
				if (categoryAxis.IsReversed())
				{
					pointIndex = categoryCount - 1 - pointIndex;
				}
				ChartBuilder point = points.ItemAt(pointIndex);
				if (point == null || point.GetLocked() || point.IsTagMatch())
				{
					continue;
				}
				double value = point.GetMargin();
				double stackedValue;
				// TryAccumulateStack can change value and returns the running stackedValue. A
				// false result drops the point entirely, leaving no segment and no label.
				if (!GeometryHelpers.TryAccumulateStack(ref value, out stackedValue, (IList)seriesList, j, pointIndex, valueAxis.GetMax(), valueAxis.GetMin()))
				{
					continue;
				}
				// For the first series in modes 1 and 2, the offset is removed from its own value,
				// so top equals height and its segment starts exactly at the baseline row.
				if (signMode == 1 && j == 0)
				{
					value -= offsetValue;
				}
				else if (signMode == 2 && j == 0)
				{
					value -= offsetValue;
				}
				// height is this segment's own size and top is the stack's upper end, both in
				// pixels, so start is baseline minus whatever lies beneath. Example: range 100,
				// plot 400, baseline 500, value 30 and stackedValue 50 give height 120 and top
				// 200. That makes start 420, height -120 and end 300.
				float height = (float)(value / (maxValue - minValue) * chart.GetPlotArea().GetHeight());
				float top = (float)((stackedValue - offsetValue) / (maxValue - minValue) * chart.GetPlotArea().GetHeight());
				float end;
				float start;
				if (valueAxis.IsReversed())
				{
					start = baseline + (top - height);
				}
				else
				{
					start = baseline - (top - height);
					height = 0f - height;
				}
				// start and end are clamped to the plot's vertical extent and height is
				// recomputed, so a stack running past the axis is cut at the edge.
				end = start + height;
				if (start > chart.GetPlotArea().GetBottom())
				{
					start = chart.GetPlotArea().GetBottom();
				}
				if (start < chart.GetPlotArea().GetBottom() - chart.GetPlotArea().GetHeight())
				{
					start = chart.GetPlotArea().GetBottom() - chart.GetPlotArea().GetHeight();
				}
				if (end > chart.GetPlotArea().GetBottom())
				{
					end = chart.GetPlotArea().GetBottom();
				}
				if (end < chart.GetPlotArea().GetBottom() - chart.GetPlotArea().GetHeight())
				{
					end = chart.GetPlotArea().GetBottom() - chart.GetPlotArea().GetHeight();
				}
				height = end - start;
				// InsertLabelSorted puts the segment into segments based on value and the axis.
				// The order it leaves is the order DispatchSegment draws them in below.
				object[] segment = new object[5] { point, x, start, height, stackedValue };
				InsertLabelSorted(value, segment, segments, valueAxis);
				PointF anchor = ComputeLabelOffset(chart, x, barWidth, depth, start, height);
				object[] label = new object[3] { seriesIndex, pointIndex, anchor };
				labels.Add(label);
			}
			// scale restarts at 1 for each category and is shared by reference across that
			// category's segments.
			double scale = 1.0;
			for (int k = 0; k < segments.Count; k++)
			{
				object[] segment = (object[])segments[k];
				ChartBuilder segmentPoint = (ChartBuilder)segment[0];
				DispatchSegment(context, segmentPoint, chart, (float)segment[1], barWidth, depth, (float)segment[2], (float)segment[3], (double)segment[4], ref scale);
			}
			segments.Clear();
			// Labels are positioned and then cleared after each category, so each
			// PositionLabelBounds call sees only one category's labels.
			PositionLabelBounds(context, chart, labels);
			labels.Clear();
		}
	}

	/// <summary>
	/// Date-axis form of LayoutLineSeries, using the baseline, signMode and offsetValue it was
	/// given. x comes from each category's date offset, in base units from the axis minimum, with
	/// the span plus one units across the plot width.
	/// </summary>
	private static void LayoutStackedLines(RenderContext context, ChartContext2 chart, float baseline, double crossValue, int signMode, double offsetValue)
	{
		SeriesCollection2 allSeries = chart.GetSeries();
		SheetComponentSet valueAxis = chart.GetValueAxis();
		SheetComponentSet categoryAxis = chart.GetCategoryAxis();
		ArrayList labels = new ArrayList();
		int endDate = (int)categoryAxis.GetMax();
		int startDate = (int)categoryAxis.GetMin();
		AxisScale baseUnit = categoryAxis.GetBaseUnit();
		int unitCount = AxisRenderer.DateDifference(baseUnit, endDate, startDate, chart.Is1904DateSystem()) + 1;
		float unitWidth = chart.GetPlotArea().GetWidth() / (float)unitCount;
		double maxValue = (valueAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(valueAxis.GetMax()) : valueAxis.GetMax());
		double minValue = (valueAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(valueAxis.GetMin()) : valueAxis.GetMin());
		crossValue = (valueAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(crossValue) : crossValue);
		float barWidth = chart.GetPlotArea().GetBarWidth(false, unitCount, 1);
		float depth = chart.GetPlotArea().GetDepth();
		float gapWidth = barWidth * (float)chart.GetGapWidth() / 100f;
		ArrayList categories = ChartAxisLayout.GetCategoryValues((IList)chart.GetSeries().GetCategories(), chart.Is1904DateSystem());
		int count = categories.Count;
		for (int i = 0; i < count; i++)
		{
			int category = i;
			if (chart.GetRotation() > 180)
			{
				category = count - 1 - i;
			}
			// Categories are parsed as integer date serials and snapped to the start of their base
			// unit before the offset is counted.
			int date = int.Parse(categories[category].ToString());
			date = AxisRenderer.StartOfDateUnit(baseUnit, date, chart.Is1904DateSystem());
			int dateOffset = AxisRenderer.DateDifference(baseUnit, date, (int)categoryAxis.GetMin(), chart.Is1904DateSystem());
			float dateX = (float)(unitWidth * (float)dateOffset);
			float x = chart.GetPlotArea().GetLeft() + gapWidth / 2f + dateX;
			ArrayList segments = new ArrayList();
			IList seriesList = allSeries.GetSeriesList();
			for (int j = 0; j < seriesList.Count; j++)
			{
				ChartSeries current = (ChartSeries)seriesList[j];
				int seriesIndex = current.GetIndex();
				EntryCollection9 points = current.GetPoints();
				int pointIndex = category;
				if (categoryAxis.IsReversed())
				{
					pointIndex = count - 1 - pointIndex;
				}
				ChartBuilder point = points.ItemAt(pointIndex);
				if (point == null || point.GetLocked() || point.IsTagMatch())
				{
					continue;
				}
				double value = point.GetMargin();
				double stackedValue;
				// The same stacking, offset and clamping rules as in LayoutLineSeries follow.
				if (!GeometryHelpers.TryAccumulateStack(ref value, out stackedValue, seriesList, j, pointIndex, valueAxis.GetMax(), valueAxis.GetMin()))
				{
					continue;
				}
				if (signMode == 1 && j == 0)
				{
					value -= offsetValue;
				}
				else if (signMode == 2 && j == 0)
				{
					value -= offsetValue;
				}
				float height = (float)(value / (maxValue - minValue) * chart.GetPlotArea().GetHeight());
				float top = (float)((stackedValue - offsetValue) / (maxValue - minValue) * chart.GetPlotArea().GetHeight());
				float end;
				float start;
				if (valueAxis.IsReversed())
				{
					start = baseline + (top - height);
				}
				else
				{
					start = baseline - (top - height);
					height = 0f - height;
				}
				end = start + height;
				if (start > chart.GetPlotArea().GetBottom())
				{
					start = chart.GetPlotArea().GetBottom();
				}
				if (start < chart.GetPlotArea().GetBottom() - chart.GetPlotArea().GetHeight())
				{
					start = chart.GetPlotArea().GetBottom() - chart.GetPlotArea().GetHeight();
				}
				if (end > chart.GetPlotArea().GetBottom())
				{
					end = chart.GetPlotArea().GetBottom();
				}
				if (end < chart.GetPlotArea().GetBottom() - chart.GetPlotArea().GetHeight())
				{
					end = chart.GetPlotArea().GetBottom() - chart.GetPlotArea().GetHeight();
				}
				height = end - start;
				object[] segment = new object[5] { point, x, start, height, stackedValue };
				InsertLabelSorted(value, segment, segments, valueAxis);
				PointF anchor = ComputeLabelOffset(chart, x, barWidth, depth, start, height);
				object[] label = new object[3] { seriesIndex, pointIndex, anchor };
				labels.Add(label);
			}
			double scale = 1.0;
			for (int k = 0; k < segments.Count; k++)
			{
				object[] segment = (object[])segments[k];
				ChartBuilder segmentPoint = (ChartBuilder)segment[0];
				DispatchSegment(context, segmentPoint, chart, (float)segment[1], barWidth, depth, (float)segment[2], (float)segment[3], (double)segment[4], ref scale);
			}
			segments.Clear();
			PositionLabelBounds(context, chart, labels);
			labels.Clear();
		}
	}

	/// <summary>
	/// Builds stacked segments in which each point's size is its value as a percentage of the sum
	/// of absolute values of all series in its category. A date category axis goes to
	/// PlaceSeriesLabels, together with the baseline computed here.
	/// </summary>
	internal static void LayoutPercentSeries(RenderContext context, ChartContext2 chart, double crossValue, int categoryCount)
	{
		SeriesCollection2 allSeries = chart.GetSeries();
		SheetComponentSet valueAxis = chart.GetValueAxis();
		SheetComponentSet categoryAxis = chart.GetCategoryAxis();
		// baseline is the pixel row of zero. With min -100, max 100, bottom 500 and height 400, a
		// normal axis gives the top, 100, plus 0.5 * 400 = 300, and a reversed axis gives 500 -
		// 200 = 300.
		float baseline = 0f;
		if (chart.GetValueAxis().IsReversed())
		{
			baseline = chart.GetPlotArea().GetBottom() - (float)Math.Abs(valueAxis.GetMax() / (float)(valueAxis.GetMax() - valueAxis.GetMin())) * chart.GetPlotArea().GetHeight();
		}
		else
		{
			baseline = chart.GetPlotArea().GetBottom() - chart.GetPlotArea().GetHeight() + (float)Math.Abs(valueAxis.GetMax() / (float)(valueAxis.GetMax() - valueAxis.GetMin())) * chart.GetPlotArea().GetHeight();
		}
		if (categoryAxis.GetKind() == AxisKind.Date)
		{
			PlaceSeriesLabels(context, chart, baseline, crossValue);
			return;
		}
		ArrayList labels = new ArrayList();
		float categoryWidth = chart.GetPlotArea().GetWidth() / (float)categoryCount;
		double maxValue = (valueAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(valueAxis.GetMax()) : valueAxis.GetMax());
		double minValue = (valueAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(valueAxis.GetMin()) : valueAxis.GetMin());
		crossValue = (valueAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(crossValue) : crossValue);
		float barWidth = chart.GetPlotArea().GetBarWidth(false, categoryCount, 1);
		float depth = chart.GetPlotArea().GetDepth();
		float gapWidth = barWidth * (float)chart.GetGapWidth() / 100f;
		for (int i = 0; i < categoryCount; i++)
		{
			int category = i;
			if (chart.GetRotation() > 180)
			{
				category = categoryCount - 1 - i;
			}
			float x = chart.GetPlotArea().GetLeft() + categoryWidth * (float)category + gapWidth / 2f;
			ArrayList segments = new ArrayList();
			IList seriesList = allSeries.GetSeriesList();
			for (int j = 0; j < seriesList.Count; j++)
			{
				ChartSeries current = (ChartSeries)seriesList[j];
				int seriesIndex = current.GetIndex();
				EntryCollection9 points = current.GetPoints();
				int pointIndex = category;
				if (categoryAxis.IsReversed())
				{
					pointIndex = categoryCount - 1 - category;
				}
				ChartBuilder point = points.ItemAt(pointIndex);
				if (point == null || point.GetLocked() || point.IsTagMatch())
				{
					continue;
				}
				// A zero total skips the point, so the percentage divisions below never divide by
				// zero.
				double total = GeometryHelpers.SumAbsoluteValues(seriesList, pointIndex);
				if (total == 0.0)
				{
					continue;
				}
				double value = point.GetMargin();
				double stackedValue = value;
				// TryDistributeDeltaByRatio can change value and sets stackedValue using the
				// total. A false result drops the point, leaving no segment and no label.
				if (!GeometryHelpers.TryDistributeDeltaByRatio(ref value, out stackedValue, seriesList, j, pointIndex, (AxisLayoutData)valueAxis, total))
				{
					continue;
				}
				// Both values become percentages of total before mapping. For example, value 25
				// out of a total of 100, on a 0 to 100 axis with plot height 400, gives 100
				// pixels.
				float height = (float)(value * 100.0 / total / (maxValue - minValue) * chart.GetPlotArea().GetHeight());
				float top = (float)(stackedValue * 100.0 / total / (maxValue - minValue) * chart.GetPlotArea().GetHeight());
				float end;
				float start;
				if (valueAxis.IsReversed())
				{
					start = baseline + (top - height);
				}
				else
				{
					start = baseline - (top - height);
					height = 0f - height;
				}
				end = start + height;
				// As in the other stacked layouts, start and end are clamped to the plot and
				// height is recomputed from them.
				if (start > chart.GetPlotArea().GetBottom())
				{
					start = chart.GetPlotArea().GetBottom();
				}
				if (start < chart.GetPlotArea().GetBottom() - chart.GetPlotArea().GetHeight())
				{
					start = chart.GetPlotArea().GetBottom() - chart.GetPlotArea().GetHeight();
				}
				if (end > chart.GetPlotArea().GetBottom())
				{
					end = chart.GetPlotArea().GetBottom();
				}
				if (end < chart.GetPlotArea().GetBottom() - chart.GetPlotArea().GetHeight())
				{
					end = chart.GetPlotArea().GetBottom() - chart.GetPlotArea().GetHeight();
				}
				height = end - start;
				object[] segment = new object[5] { point, x, start, height, stackedValue };
				InsertLabelSorted(value, segment, segments, valueAxis);
				PointF anchor = ComputeLabelOffset(chart, x, barWidth, depth, start, height);
				object[] label = new object[3] { seriesIndex, pointIndex, anchor };
				labels.Add(label);
			}
			double scale = 1.0;
			for (int k = 0; k < segments.Count; k++)
			{
				object[] segment = (object[])segments[k];
				ChartBuilder segmentPoint = (ChartBuilder)segment[0];
				DispatchSegment(context, segmentPoint, chart, (float)segment[1], barWidth, depth, (float)segment[2], (float)segment[3], (double)segment[4], ref scale);
			}
			segments.Clear();
			PositionLabelBounds(context, chart, labels);
			labels.Clear();
		}
	}
}
