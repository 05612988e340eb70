/*
 * Lays out area-style chart series and paints them, in 2D as filled areas and in 3D as ribbons or
 * stacked slabs, using GDI+ paths in pixel space. Each internal Layout* or Build* entry point does
 * four things. It picks the category and value axes for the series' axis group. It hands off to a
 * date-axis twin when the category axis is a date axis. It maps every data point to pixels, then
 * passes the point or edge lists to a private Draw* routine. Those routines record geometry on
 * each data point element, fill and outline the shapes, and add label records to the list that is
 * returned. No state is kept between calls.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Has no instance fields; every member is static, so the struct only groups the painting routines.
/// </summary>
internal struct SeriesPainter
{
	/// <summary>
	/// Places the points of one unstacked area series and paints it through DrawAreaSeries. origin
	/// is the value the area grows from and baseline is that value's pixel Y. Each returned label
	/// is an object[4] of series index, data index, anchor PointF and category axis. With fewer
	/// than two points the list is empty and nothing is drawn.
	/// </summary>
	internal static ArrayList LayoutSeriesPoints(RenderContext context, ChartTitle chart, ChartSeriesNode series, Rectangle plotArea, float baseline, double origin, int pointCount)
	{
		ArrayList labels = new ArrayList();
		if (pointCount < 2)
		{
			return labels;
		}
		ChartAxisScale categoryAxis;
		ChartAxisScale valueAxis;
		// Row-group series pair the primary category axis with the title axis; any other group
		// pairs the secondary axis with the value axis. Every layout method below repeats this
		// pairing.
		if (series.GetAxisGroup() == AxisGroup.Row)
		{
			categoryAxis = chart.GetPrimaryAxis();
			valueAxis = chart.GetTitleAxis();
		}
		else
		{
			categoryAxis = chart.GetSecondaryAxis();
			valueAxis = chart.GetValueAxis();
		}
		// Date axes place points by date distance rather than by position, so the whole layout is
		// delegated; origin is narrowed to float on the way.
		if (categoryAxis.GetAxisKind() == AxisKind.DateAxis)
		{
			return LayoutDateSeriesPoints(context, chart, series, plotArea, baseline, (float)origin);
		}
		// On a log axis the range ends and the origin are converted with ToLogValue, so the pixel
		// scale below works on the converted range.
		double maximum = (valueAxis.IsLogScale() ? valueAxis.ToLogValue(valueAxis.GetMaximum()) : valueAxis.GetMaximum());
		double minimum = (valueAxis.IsLogScale() ? valueAxis.ToLogValue(valueAxis.GetMinimum()) : valueAxis.GetMinimum());
		origin = (valueAxis.IsLogScale() ? valueAxis.ToLogValue(origin) : origin);
		bool hasDropLines = series.HasDropLines();
		LineStyle dropLineStyle = series.GetDropLineStyle();
		float divisions = 0f;
		int categoryCount = pointCount;
		// A fixed category count replaces pointCount with the axis maximum for spacing only; the
		// loop below still visits pointCount points.
		if (categoryAxis.IsCategoryCountFixed)
		{
			categoryCount = (int)categoryAxis.GetMaximum();
		}
		// Divisions set the spacing. Between categories (or with the legend flag set) each point
		// sits mid-slot, so N categories need N slots. On tick marks the first and last points
		// touch the edges, so N-1 gaps suffice. Example: a width of 300 and 4 categories give a
		// step of 75 between categories and 100 on ticks.
		if (categoryAxis.IsBetweenCategories() || chart.IsLegendVisible())
		{
			divisions = categoryCount;
		}
		else
		{
			divisions = categoryCount - 1;
			// A single category would give zero divisions and a division by zero in the step.
			if (divisions == 0f)
			{
				divisions = 1f;
			}
			// The half shift adds half a slot of room: width 300 with 4 on-tick categories gives
			// 3.5 divisions and a step of about 85.7.
			if (categoryAxis.HasHalfCategoryShift)
			{
				divisions += 0.5f;
			}
		}
		double step = (double)plotArea.Width / (double)divisions;
		// points and indices are parallel lists, because DrawAreaSeries reads points[i] with the
		// data index indices[i]. gaps holds the data indices of points parked on the baseline.
		ArrayList points = new ArrayList();
		ArrayList indices = new ArrayList();
		ArrayList gaps = new ArrayList();
		DataPointCollection dataPoints = series.GetSeriesCollection();
		for (int index = 0; index < pointCount; index++)
		{
			ChartElement3 point = dataPoints.GetPoint(index);
			// Offset of this category from the plot's left edge; the step is narrowed to float
			// before multiplying.
			double x = (float)step * index;
			// Between-category layout moves the point to the middle of its slot, e.g. 75 / 2 =
			// 37.5 pixels in for the first point of the example above.
			if (categoryAxis.IsBetweenCategories() || chart.IsLegendVisible())
			{
				x += (float)(step / 2.0);
			}
			// A reversed category axis mirrors the offset from the right edge, so on ticks index 0
			// lands at X + Width.
			if (categoryAxis.IsReversed())
			{
				x = plotArea.X + plotArea.Width - x;
			}
			else
			{
				x = plotArea.X + x;
			}
			// A point failing IsPointVisible is still plotted unless the chart shows empty cells
			// as zero; only in that mode does it become a gap.
			bool visible = IsPointVisible(point);
			if (!visible && chart.GetEmptyCellMode() != EmptyCellMode.Zero)
			{
				visible = true;
			}
			if (visible)
			{
				double y = baseline;
				// A null point that reaches this branch is plotted at value 0.
				double value = ((point != null) ? point.GetMargin() : 0.0);
				// The distance from origin is scaled by plot height over the value range. Example:
				// origin 0, range 0..100, height 200 and value 50 give 100 pixels, so a baseline
				// of 400 puts the point at Y 300, or at 500 on a reversed axis.
				double offset = (value - origin) / (maximum - minimum) * plotArea.Height;
				if (!valueAxis.IsReversed())
				{
					y -= offset;
				}
				else
				{
					y += offset;
				}
				PointF location = new PointF((float)x, (float)y);
				// The point is handed over with its data index; the drawing pass relies on that
				// pairing.
				GeometryHelpers.InsertSortedPoint(location, points, indices, index);
				// Error-bar settings come from GetFillFormat; a range is only computed when the
				// display type is not Pointer and the point's GetEnabled is false.
				DataLabel errorBars = series.GetFillFormat();
				double minusValue = 0.0;
				double plusValue = 0.0;
				float minus = 0f;
				float plus = 0f;
				if (errorBars != null && errorBars.GetDisplayType() != Alignment.Pointer && point != null && !point.GetEnabled())
				{
					// ComputeValueRange fills the minus and plus amounts in value units, which are
					// then scaled like the point itself. Example: range 100, height 200 and a plus
					// amount of 5 give 10 pixels.
					ErrorBarDrawer.ComputeValueRange(valueAxis, errorBars, value, index, dataPoints, pointCount, ref minusValue, ref plusValue);
					if (!valueAxis.IsLogScale())
					{
						minus = (float)minusValue / (float)(maximum - minimum) * plotArea.Height;
						plus = (float)plusValue / (float)(maximum - minimum) * plotArea.Height;
					}
					else
					{
						// On a log axis the returned values are treated as end positions: the
						// point's own scaled height is subtracted, so minus and plus become pixel
						// distances from the point.
						float scaled = (float)value / (float)(maximum - minimum) * plotArea.Height;
						minus = scaled - (float)minusValue / (float)(maximum - minimum) * plotArea.Height;
						plus = (float)plusValue / (float)(maximum - minimum) * plotArea.Height - scaled;
					}
				}
				// Every plotted point is registered with the error-bar object, with zero lengths
				// when no range was computed, so its list follows the plotted points one to one.
				if (errorBars != null)
				{
					errorBars.AddPoint(location, minus, plus);
				}
			}
			else
			{
				// A gap still gets a baseline point so the lists cover every index, and its index
				// is recorded so DrawAreaSeries breaks the filled shape there.
				GeometryHelpers.InsertSortedPoint(new PointF((float)x, baseline), points, indices, index);
				gaps.Add(index);
			}
		}
		// Drawing happens inside this call, so the label list is complete when it is returned.
		DrawAreaSeries(context, series, points, indices, gaps, baseline, hasDropLines, dropLineStyle, labels, categoryAxis, plotArea);
		return labels;
	}

	/// <summary>
	/// A point counts as visible only when it exists and is not locked. A tag-matched point is also
	/// hidden when its owner shows empty cells as zero.
	/// </summary>
	private static bool IsPointVisible(ChartElement3 point)
	{
		if (point == null)
		{
			return false;
		}
		if (point.GetLocked())
		{
			return false;
		}
		if (point.GetOwner().GetEmptyCellMode() == EmptyCellMode.Zero && point.IsTagMatch())
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Date-axis version of LayoutSeriesPoints. x comes from the number of base units between a
	/// category's date and the axis minimum, so missing dates leave holes in the spacing. It loops
	/// over the collected categories rather than pointCount. It keeps value and origin in float.
	/// </summary>
	private static ArrayList LayoutDateSeriesPoints(RenderContext context, ChartTitle chart, ChartSeriesNode series, Rectangle plotArea, float baseline, float origin)
	{
		ArrayList labels = new ArrayList();
		AxisGroup group = series.GetAxisGroup();
		ChartAxisScale categoryAxis;
		ChartAxisScale valueAxis;
		IndexList categories;
		if (group == AxisGroup.Row)
		{
			categoryAxis = chart.GetPrimaryAxis();
			valueAxis = chart.GetTitleAxis();
			// Category dates come from the ordered items for the row group and from the reversed
			// items otherwise, matching the axis choice.
			categories = AxisTickCalculator.CollectLabelIndices(chart.GetCanvas().GetOrderedItems(), chart.IsEnabledFlag());
		}
		else
		{
			categoryAxis = chart.GetSecondaryAxis();
			valueAxis = chart.GetValueAxis();
			categories = AxisTickCalculator.CollectLabelIndices(chart.GetCanvas().GetReverseItems(), chart.IsEnabledFlag());
		}
		// Unlike the category path, the value range and origin are used as given, with no log
		// conversion.
		double minimum = valueAxis.GetMinimum();
		double maximum = valueAxis.GetMaximum();
		bool hasDropLines = series.HasDropLines();
		LineStyle dropLineStyle = series.GetDropLineStyle();
		int categoryCount = categories.GetCount();
		AxisScale baseUnit = categoryAxis.GetBaseUnit();
		int axisMinimum = (int)categoryAxis.GetMinimum();
		int axisMaximum = (int)categoryAxis.GetMaximum();
		float divisions = 0f;
		// Spacing counts base units across the axis, with one extra slot between categories so the
		// last date gets a whole slot. Example: axis ends 10 units apart give 11 divisions between
		// categories and 10 on ticks.
		if (categoryAxis.IsBetweenCategories() || chart.IsLegendVisible())
		{
			divisions = AxisPainter.DateDifference(baseUnit, axisMaximum, axisMinimum, chart.IsEnabledFlag()) + 1;
		}
		else
		{
			divisions = AxisPainter.DateDifference(baseUnit, axisMaximum, axisMinimum, chart.IsEnabledFlag());
			if (divisions == 0f)
			{
				divisions = 1f;
			}
			if (categoryAxis.HasHalfCategoryShift)
			{
				divisions += 0.5f;
			}
		}
		double step = (double)plotArea.Width / (double)divisions;
		ArrayList points = new ArrayList();
		ArrayList indices = new ArrayList();
		ArrayList gaps = new ArrayList();
		// Each collected category reads the data point with the same index.
		for (int index = 0; index < categoryCount; index++)
		{
			ChartElement3 point = series.GetSeriesCollection().GetPoint(index);
			int date = categories[index];
			date = AxisPainter.TruncateToPeriodStart(baseUnit, date, chart.IsEnabledFlag());
			// offsetUnits counts base units from the axis minimum; with a step of 30 pixels a date
			// 3 units in lands 90 pixels from the edge, 105 between categories.
			int offsetUnits = AxisPainter.DateDifference(baseUnit, date, axisMinimum, chart.IsEnabledFlag());
			float x = (float)(step * offsetUnits);
			if (categoryAxis.IsBetweenCategories() || chart.IsLegendVisible())
			{
				x += (float)(step / 2.0);
			}
			float position;
			if (categoryAxis.IsReversed())
			{
				position = plotArea.X + plotArea.Width - x;
			}
			else
			{
				position = plotArea.X + x;
			}
			// Any point failing the visibility test becomes a gap here, whatever the empty-cell
			// mode. So does a category whose date is -1000.
			if (IsPointVisible(point) && date != -1000)
			{
				float y = baseline;
				float value = (float)point.GetMargin();
				float offset = (float)((value - origin) / (maximum - minimum) * plotArea.Height);
				if (!valueAxis.IsReversed())
				{
					y -= offset;
				}
				else
				{
					y += offset;
				}
				PointF location = new PointF(position, y);
				GeometryHelpers.InsertSortedPoint(location, points, indices, index);
				DataLabel errorBars = series.GetFillFormat();
				double minusValue = 0.0;
				double plusValue = 0.0;
				float minus = 0f;
				float plus = 0f;
				if (errorBars != null && errorBars.GetDisplayType() != Alignment.Pointer && !point.GetEnabled())
				{
					// Error-bar ranges here are computed against categoryCount points.
					ErrorBarDrawer.ComputeValueRange(valueAxis, errorBars, (double)value, index, series.GetSeriesCollection(), categoryCount, ref minusValue, ref plusValue);
					if (!valueAxis.IsLogScale())
					{
						minus = (float)minusValue / (float)(maximum - minimum) * plotArea.Height;
						plus = (float)plusValue / (float)(maximum - minimum) * plotArea.Height;
					}
					else
					{
						float scaled = value / (float)(maximum - minimum) * plotArea.Height;
						minus = scaled - (float)minusValue / (float)(maximum - minimum) * plotArea.Height;
						plus = (float)plusValue / (float)(maximum - minimum) * plotArea.Height - scaled;
					}
				}
				if (errorBars != null)
				{
					errorBars.AddPoint(location, minus, plus);
				}
			}
			else
			{
				GeometryHelpers.InsertSortedPoint(new PointF(position, baseline), points, indices, index);
				gaps.Add(index);
			}
		}
		DrawAreaSeries(context, series, points, indices, gaps, baseline, hasDropLines, dropLineStyle, labels, categoryAxis, plotArea);
		return labels;
	}

	/// <summary>
	/// Lays out a stacked area series, one of the Primary kind in its group, on top of the series
	/// directly below it. Only that lower neighbour and this series are laid out and drawn, but the
	/// stack height still sums every series below. Label records match LayoutSeriesPoints; fewer
	/// than two points give an empty list.
	/// </summary>
	internal static ArrayList LayoutClusteredSeriesPoints(RenderContext context, ChartTitle chart, ChartSeriesNode series, Rectangle plotArea, float baseline, int pointCount)
	{
		ArrayList labels = new ArrayList();
		if (pointCount < 2)
		{
			return labels;
		}
		AxisGroup group = series.GetAxisGroup();
		ChartType2 kind = ChartType2.Primary;
		ChartAxisScale categoryAxis;
		ChartAxisScale valueAxis;
		if (group == AxisGroup.Row)
		{
			categoryAxis = chart.GetPrimaryAxis();
			valueAxis = chart.GetTitleAxis();
		}
		else
		{
			categoryAxis = chart.GetSecondaryAxis();
			valueAxis = chart.GetValueAxis();
		}
		if (categoryAxis.GetAxisKind() == AxisKind.DateAxis)
		{
			return LayoutStackedDateSeriesPoints(context, chart, series, plotArea, baseline, group);
		}
		// zeroLine is the pixel Y of value 0: the plot top plus max / (max - min) of its height.
		// Example: range -50..100, height 300 and Y 10 give 10 + 200 = 210. A reversed axis
		// measures the same distance up from the bottom.
		float zeroLine;
		if (!valueAxis.IsReversed())
		{
			zeroLine = plotArea.Y + (float)valueAxis.GetMaximum() / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plotArea.Height;
		}
		else
		{
			zeroLine = plotArea.Bottom - (float)valueAxis.GetMaximum() / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plotArea.Height;
		}
		FormatConditionList seriesList = chart.GetCanvas();
		double minimum = valueAxis.GetMinimum();
		double maximum = valueAxis.GetMaximum();
		bool hasDropLines = series.HasDropLines();
		LineStyle dropLineStyle = series.GetDropLineStyle();
		float divisions = 0f;
		int categoryCount = pointCount;
		if (categoryAxis.IsCategoryCountFixed)
		{
			categoryCount = (int)categoryAxis.GetMaximum();
		}
		if (categoryAxis.IsBetweenCategories() || chart.IsLegendVisible())
		{
			divisions = categoryCount;
		}
		else
		{
			divisions = categoryCount - 1;
			if (divisions == 0f)
			{
				divisions = 1f;
			}
			if (categoryAxis.HasHalfCategoryShift)
			{
				divisions += 0.5f;
			}
		}
		double step = (double)plotArea.Width / (double)divisions;
		ArrayList pointLists = new ArrayList();
		ArrayList indexLists = new ArrayList();
		// stackedSeries lists every series of this kind and group in stack order; a series'
		// position in it is the number of series below it.
		IList stackedSeries = seriesList.SelectByKind(group, kind);
		ArrayList drawnSeries = new ArrayList();
		// drawnSeries holds the series directly beneath (if any) followed by this series.
		// pointLists[0] therefore becomes the lower edge of the filled band and the last list its
		// top.
		int position = seriesList.IndexOfWithKind(series, group, kind);
		DataPoint previous = null;
		if (position > 0)
		{
			previous = seriesList.GetItemAtByKind(position - 1, group, kind);
		}
		if (previous != null)
		{
			drawnSeries.Add(previous);
		}
		drawnSeries.Add(series);
		// Series are laid out bottom to top, so the neighbour's list is already in pointLists when
		// this series needs it.
		for (int seriesIndex = 0; seriesIndex < drawnSeries.Count; seriesIndex++)
		{
			ChartSeriesNode current = (ChartSeriesNode)drawnSeries[seriesIndex];
			int stackPosition = seriesList.IndexOfWithKind(current, group, kind);
			int currentIndex = current.GetIndex();
			ArrayList currentPoints = new ArrayList();
			ArrayList currentIndices = new ArrayList();
			// Points are read through the chart's list at the series' own index.
			DataPointCollection dataPoints = seriesList.GetConditionAt(currentIndex).GetSeriesCollection();
			for (int index = 0; index < pointCount; index++)
			{
				ChartElement3 point = dataPoints.GetPoint(index);
				double x = (float)step * index;
				if (categoryAxis.IsBetweenCategories() || chart.IsLegendVisible())
				{
					x += (float)(step / 2.0);
				}
				if (categoryAxis.IsReversed())
				{
					x = plotArea.X + plotArea.Width - x;
				}
				else
				{
					x = plotArea.X + x;
				}
				if (point != null)
				{
					double value = point.GetMargin();
					// total is the stack height at this category: this value plus the values of
					// every series below, with missing lower points counting as zero. Example:
					// lower values 30 and 20 under a value of 10 give 60.
					double total = value;
					for (int below = 0; below < stackPosition; below++)
					{
						ChartElement3 lower = ((ChartSeriesNode)stackedSeries[below]).GetSeriesCollection().GetPoint(index);
						if (lower != null)
						{
							double lowerValue = lower.GetMargin();
							total += lowerValue;
						}
					}
					// Height uses the absolute total, and its sign picks the side of zeroLine.
					// With range 0..100 and height 200, a total of 60 is 120 pixels above and -60
					// is 120 below; a reversed axis swaps the sides.
					float y = (float)(Math.Abs(total) / (maximum - minimum) * plotArea.Height);
					if (!valueAxis.IsReversed())
					{
						if (total <= 0.0)
						{
							y = zeroLine + y;
						}
						else
						{
							y = zeroLine - y;
						}
					}
					else if (total <= 0.0)
					{
						y = zeroLine - y;
					}
					else
					{
						y = zeroLine + y;
					}
					PointF location = new PointF((float)x, y);
					GeometryHelpers.InsertSortedPoint(location, currentPoints, currentIndices, index);
					// Error bars belong only to the series being laid out; the lower neighbour
					// supplies geometry only.
					if (current.Equals(series))
					{
						DataLabel errorBars = series.GetFillFormat();
						double minusValue = 0.0;
						double plusValue = 0.0;
						float minus = 0f;
						float plus = 0f;
						if (errorBars != null && errorBars.GetDisplayType() != Alignment.Pointer && !point.GetEnabled())
						{
							ErrorBarDrawer.ComputeValueRange(valueAxis, errorBars, value, index, dataPoints, pointCount, ref minusValue, ref plusValue);
							if (!valueAxis.IsLogScale())
							{
								minus = (float)minusValue / (float)(maximum - minimum) * plotArea.Height;
								plus = (float)plusValue / (float)(maximum - minimum) * plotArea.Height;
							}
							else
							{
								float scaled = (float)value / (float)(maximum - minimum) * plotArea.Height;
								minus = scaled - (float)minusValue / (float)(maximum - minimum) * plotArea.Height;
								plus = (float)plusValue / (float)(maximum - minimum) * plotArea.Height - scaled;
							}
						}
						if (errorBars != null)
						{
							errorBars.AddPoint(location, minus, plus);
						}
					}
				}
				else if (!current.Equals(series))
				{
					PointF fallback = new PointF((float)x, baseline);
					for (int previousIndex = seriesIndex; previousIndex > 0; previousIndex--)
					{
						if (((ArrayList)pointLists[previousIndex - 1])[index] != null)
						{
							fallback = (PointF)((ArrayList)pointLists[previousIndex - 1])[index];
							break;
						}
					}
					if (seriesIndex == 0)
					{
						fallback = new PointF((float)x, baseline);
					}
					GeometryHelpers.InsertSortedPoint(fallback, currentPoints, currentIndices, index);
				}
			}
			pointLists.Add(currentPoints);
			indexLists.Add(currentIndices);
		}
		// DrawStackedAreaSeries fills the band between the two lists.
		DrawStackedAreaSeries(context, drawnSeries, pointLists, indexLists, baseline, hasDropLines, dropLineStyle, labels, categoryAxis, plotArea);
		return labels;
	}

	/// <summary>
	/// Date-axis version of the stacked layout. It returns an empty list when no series of this
	/// kind and group exists, and it takes drop-line settings from the first such series. Points
	/// are placed by date distance over the collected categories.
	/// </summary>
	private static ArrayList LayoutStackedDateSeriesPoints(RenderContext context, ChartTitle chart, ChartSeriesNode series, Rectangle plotArea, float baseline, AxisGroup group)
	{
		ArrayList labels = new ArrayList();
		ChartType2 kind = ChartType2.Primary;
		FormatConditionList seriesList = chart.GetCanvas();
		// firstSeries serves only for the empty check and the drop-line settings.
		DataPoint firstSeries = chart.GetCanvas().FindFirstOfKindAndGroup(group, kind);
		if (firstSeries == null)
		{
			return labels;
		}
		ChartAxisScale categoryAxis;
		ChartAxisScale valueAxis;
		IndexList categories;
		if (group == AxisGroup.Row)
		{
			categoryAxis = chart.GetPrimaryAxis();
			valueAxis = chart.GetTitleAxis();
			categories = AxisTickCalculator.CollectLabelIndices(chart.GetCanvas().GetOrderedItems(), chart.IsEnabledFlag());
		}
		else
		{
			categoryAxis = chart.GetSecondaryAxis();
			valueAxis = chart.GetValueAxis();
			categories = AxisTickCalculator.CollectLabelIndices(chart.GetCanvas().GetReverseItems(), chart.IsEnabledFlag());
		}
		float zeroLine;
		if (!valueAxis.IsReversed())
		{
			zeroLine = plotArea.Y + (float)valueAxis.GetMaximum() / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plotArea.Height;
		}
		else
		{
			zeroLine = plotArea.Bottom - (float)valueAxis.GetMaximum() / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plotArea.Height;
		}
		double minimum = valueAxis.GetMinimum();
		double maximum = valueAxis.GetMaximum();
		bool hasDropLines = firstSeries.HasDropLines();
		LineStyle dropLineStyle = firstSeries.GetDropLineStyle();
		int categoryCount = categories.GetCount();
		AxisScale baseUnit = categoryAxis.GetBaseUnit();
		int axisMinimum = (int)categoryAxis.GetMinimum();
		int axisMaximum = (int)categoryAxis.GetMaximum();
		float divisions = 0f;
		if (categoryAxis.IsBetweenCategories() || chart.IsLegendVisible())
		{
			// Spacing is counted in base units across the axis, as in LayoutDateSeriesPoints.
			divisions = AxisPainter.DateDifference(baseUnit, axisMaximum, axisMinimum, chart.IsEnabledFlag()) + 1;
		}
		else
		{
			divisions = AxisPainter.DateDifference(baseUnit, axisMaximum, axisMinimum, chart.IsEnabledFlag());
			if (divisions == 0f)
			{
				divisions = 1f;
			}
			if (categoryAxis.HasHalfCategoryShift)
			{
				divisions += 0.5f;
			}
		}
		double step = (double)plotArea.Width / (double)divisions;
		ArrayList pointLists = new ArrayList();
		ArrayList indexLists = new ArrayList();
		IList stackedSeries = seriesList.SelectByKind(group, kind);
		ArrayList drawnSeries = new ArrayList();
		int position = seriesList.IndexOfWithKind(series, group, kind);
		DataPoint previous = null;
		if (position > 0)
		{
			previous = seriesList.GetItemAtByKind(position - 1, group, kind);
		}
		if (previous != null)
		{
			drawnSeries.Add(previous);
		}
		drawnSeries.Add(series);
		for (int seriesIndex = 0; seriesIndex < drawnSeries.Count; seriesIndex++)
		{
			ChartSeriesNode current = (ChartSeriesNode)drawnSeries[seriesIndex];
			int stackPosition = seriesList.IndexOfWithKind(current, group, kind);
			int currentIndex = current.GetIndex();
			ArrayList currentPoints = new ArrayList();
			ArrayList currentIndices = new ArrayList();
			for (int index = 0; index < categoryCount; index++)
			{
				// The point is read through the chart's list at the series' own index, once per
				// category.
				ChartElement3 point = seriesList.GetConditionAt(currentIndex).GetSeriesCollection().GetPoint(index);
				int date = categories[index];
				date = AxisPainter.TruncateToPeriodStart(baseUnit, date, chart.IsEnabledFlag());
				// Example: a date 2 units past the axis minimum with a step of 40 lands 80 pixels
				// in, 100 between categories.
				int offsetUnits = AxisPainter.DateDifference(baseUnit, date, axisMinimum, chart.IsEnabledFlag());
				float x = (float)(step * offsetUnits);
				if (categoryAxis.IsBetweenCategories() || chart.IsLegendVisible())
				{
					x += (float)(step / 2.0);
				}
				float xPosition;
				if (categoryAxis.IsReversed())
				{
					xPosition = plotArea.X + plotArea.Width - x;
				}
				else
				{
					xPosition = plotArea.X + x;
				}
				if (point != null)
				{
					double value = point.GetMargin();
					double total = value;
					for (int below = 0; below < stackPosition; below++)
					{
						ChartElement3 lower = ((ChartSeriesNode)stackedSeries[below]).GetSeriesCollection().GetPoint(index);
						if (lower != null)
						{
							double lowerValue = lower.GetMargin();
							total += lowerValue;
						}
					}
					// Same stacking rule as the category path: absolute height from zeroLine, with
					// the side chosen by the sign of total.
					float y = (float)(Math.Abs(total) / (maximum - minimum) * plotArea.Height);
					if (!valueAxis.IsReversed())
					{
						if (total <= 0.0)
						{
							y = zeroLine + y;
						}
						else
						{
							y = zeroLine - y;
						}
					}
					else if (total <= 0.0)
					{
						y = zeroLine - y;
					}
					else
					{
						y = zeroLine + y;
					}
					PointF location = new PointF(xPosition, y);
					GeometryHelpers.InsertSortedPoint(location, currentPoints, currentIndices, index);
					if (current.Equals(series))
					{
						DataLabel errorBars = series.GetFillFormat();
						double minusValue = 0.0;
						double plusValue = 0.0;
						float minus = 0f;
						float plus = 0f;
						if (errorBars != null && errorBars.GetDisplayType() != Alignment.Pointer && !point.GetEnabled())
						{
							ErrorBarDrawer.ComputeValueRange(valueAxis, errorBars, value, index, series.GetSeriesCollection(), categoryCount, ref minusValue, ref plusValue);
							if (!valueAxis.IsLogScale())
							{
								minus = (float)minusValue / (float)(maximum - minimum) * plotArea.Height;
								plus = (float)plusValue / (float)(maximum - minimum) * plotArea.Height;
							}
							else
							{
								float scaled = (float)value / (float)(maximum - minimum) * plotArea.Height;
								minus = scaled - (float)minusValue / (float)(maximum - minimum) * plotArea.Height;
								plus = (float)plusValue / (float)(maximum - minimum) * plotArea.Height - scaled;
							}
						}
						if (errorBars != null)
						{
							errorBars.AddPoint(location, minus, plus);
						}
					}
				}
				else
				{
					// A missing point of either series becomes a baseline point here, so both
					// lists keep one entry per category.
					PointF fallback = new PointF(xPosition, baseline);
					for (int previousIndex = seriesIndex; previousIndex > 0; previousIndex--)
					{
						if (((ArrayList)pointLists[previousIndex - 1])[index] != null)
						{
							fallback = (PointF)((ArrayList)pointLists[previousIndex - 1])[index];
							break;
						}
					}
					if (seriesIndex == 0)
					{
						fallback = new PointF(xPosition, baseline);
					}
					GeometryHelpers.InsertSortedPoint(fallback, currentPoints, currentIndices, index);
				}
			}
			pointLists.Add(currentPoints);
			indexLists.Add(currentIndices);
		}
		DrawStackedAreaSeries(context, drawnSeries, pointLists, indexLists, baseline, hasDropLines, dropLineStyle, labels, categoryAxis, plotArea);
		return labels;
	}

	/// <summary>
	/// Lays out a 100% stacked area series (Secondary kind). It works like the stacked layout, but
	/// each stack height is divided by the sum of absolute values of all series at that category.
	/// Only the lower neighbour and this series are laid out and drawn; fewer than two points give
	/// an empty list.
	/// </summary>
	internal static ArrayList LayoutPercentSeriesPoints(RenderContext context, ChartTitle chart, ChartSeriesNode series, Rectangle plotArea, float baseline, int pointCount)
	{
		ArrayList labels = new ArrayList();
		if (pointCount < 2)
		{
			return labels;
		}
		AxisGroup group = series.GetAxisGroup();
		ChartType2 kind = ChartType2.Secondary;
		ChartAxisScale categoryAxis;
		ChartAxisScale valueAxis;
		if (group == AxisGroup.Row)
		{
			categoryAxis = chart.GetPrimaryAxis();
			valueAxis = chart.GetTitleAxis();
		}
		else
		{
			categoryAxis = chart.GetSecondaryAxis();
			valueAxis = chart.GetValueAxis();
		}
		if (categoryAxis.GetAxisKind() == AxisKind.DateAxis)
		{
			return LayoutPercentDateSeriesPoints(context, chart, series, plotArea, baseline, group);
		}
		float zeroLine;
		if (!valueAxis.IsReversed())
		{
			// Same zero line as the stacked layout.
			zeroLine = plotArea.Y + (float)valueAxis.GetMaximum() / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plotArea.Height;
		}
		else
		{
			zeroLine = plotArea.Bottom - (float)valueAxis.GetMaximum() / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plotArea.Height;
		}
		FormatConditionList seriesList = chart.GetCanvas();
		bool hasDropLines = series.HasDropLines();
		LineStyle dropLineStyle = series.GetDropLineStyle();
		float divisions = 0f;
		int categoryCount = pointCount;
		if (categoryAxis.IsCategoryCountFixed)
		{
			categoryCount = (int)categoryAxis.GetMaximum();
		}
		if (categoryAxis.IsBetweenCategories() || chart.IsLegendVisible())
		{
			divisions = categoryCount;
		}
		else
		{
			divisions = categoryCount - 1;
			if (divisions == 0f)
			{
				divisions = 1f;
			}
			if (categoryAxis.HasHalfCategoryShift)
			{
				divisions += 0.5f;
			}
		}
		double step = (double)plotArea.Width / (double)divisions;
		ArrayList pointLists = new ArrayList();
		ArrayList indexLists = new ArrayList();
		IList stackedSeries = seriesList.SelectByKind(group, kind);
		ArrayList drawnSeries = new ArrayList();
		int position = seriesList.IndexOfWithKind(series, group, kind);
		DataPoint previous = null;
		if (position > 0)
		{
			previous = seriesList.GetItemAtByKind(position - 1, group, kind);
		}
		if (previous != null)
		{
			drawnSeries.Add(previous);
		}
		drawnSeries.Add(series);
		for (int seriesIndex = 0; seriesIndex < drawnSeries.Count; seriesIndex++)
		{
			ChartSeriesNode current = (ChartSeriesNode)drawnSeries[seriesIndex];
			int stackPosition = seriesList.IndexOfWithKind(current, group, kind);
			int currentIndex = current.GetIndex();
			ArrayList currentPoints = new ArrayList();
			ArrayList currentIndices = new ArrayList();
			DataPointCollection dataPoints = seriesList.GetConditionAt(currentIndex).GetSeriesCollection();
			for (int index = 0; index < pointCount; index++)
			{
				ChartElement3 point = dataPoints.GetPoint(index);
				double x = (float)step * index;
				if (categoryAxis.IsBetweenCategories() || chart.IsLegendVisible())
				{
					x += (float)(step / 2.0);
				}
				if (categoryAxis.IsReversed())
				{
					x = plotArea.X + plotArea.Width - x;
				}
				else
				{
					x = plotArea.X + x;
				}
				if (point != null)
				{
					double value = point.GetMargin();
					double total = value;
					// absoluteSum adds the magnitude of every series' value at this category,
					// including series above this one, so the top of the stack reaches the full
					// sum. Example: values 30, 20 and 50 with this series second give a total of
					// 50 over a sum of 100, a share of 0.5.
					double absoluteSum = 0.0;
					for (int below = 0; below < stackPosition; below++)
					{
						ChartElement3 lower = ((ChartSeriesNode)stackedSeries[below]).GetSeriesCollection().GetPoint(index);
						if (lower != null)
						{
							double lowerValue = lower.GetMargin();
							total += lowerValue;
						}
					}
					for (int other = 0; other < stackedSeries.Count; other++)
					{
						ChartElement3 otherPoint = ((ChartSeriesNode)stackedSeries[other]).GetSeriesCollection().GetPoint(index);
						if (otherPoint != null)
						{
							double otherValue = otherPoint.GetMargin();
							absoluteSum += Math.Abs(otherValue);
						}
					}
					float y = 0f;
					// When every value at a category is zero the share stays 0 and the point sits
					// on zeroLine, with no division by zero.
					if (absoluteSum != 0.0)
					{
						// The share is then scaled by the axis range: a share of 0.5 with a range
						// of 1 and a height of 200 is 100 pixels from zeroLine.
						y = (float)Math.Abs(total) / (float)absoluteSum / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plotArea.Height;
					}
					if (!valueAxis.IsReversed())
					{
						if (total <= 0.0)
						{
							y = zeroLine + y;
						}
						else
						{
							y = zeroLine - y;
						}
					}
					else if (total <= 0.0)
					{
						y = zeroLine - y;
					}
					else
					{
						y = zeroLine + y;
					}
					PointF location = new PointF((float)x, y);
					GeometryHelpers.InsertSortedPoint(location, currentPoints, currentIndices, index);
					if (current.Equals(series))
					{
						DataLabel errorBars = series.GetFillFormat();
						double minusValue = 0.0;
						double plusValue = 0.0;
						float minus = 0f;
						float plus = 0f;
						if (errorBars != null && errorBars.GetDisplayType() != Alignment.Pointer && !point.GetEnabled())
						{
							ErrorBarDrawer.ComputeValueRange(valueAxis, errorBars, value, index, series.GetSeriesCollection(), pointCount, ref minusValue, ref plusValue);
							// Error-bar amounts are turned into percent of the category sum before
							// scaling by the axis range: a plus amount of 5 over a sum of 50
							// becomes 10.
							plusValue = plusValue * 100.0 / absoluteSum;
							minusValue = minusValue * 100.0 / absoluteSum;
							minus = (float)minusValue / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plotArea.Height;
							plus = (float)plusValue / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plotArea.Height;
						}
						if (errorBars != null)
						{
							errorBars.AddPoint(location, minus, plus);
						}
					}
				}
				else
				{
					// A missing point of either series becomes a baseline point at this x.
					PointF fallback = new PointF((float)x, baseline);
					for (int previousIndex = seriesIndex; previousIndex > 0; previousIndex--)
					{
						if (((ArrayList)pointLists[previousIndex - 1])[index] != null)
						{
							fallback = (PointF)((ArrayList)pointLists[previousIndex - 1])[index];
							break;
						}
					}
					if (seriesIndex == 0)
					{
						fallback = new PointF((float)x, baseline);
					}
					GeometryHelpers.InsertSortedPoint(fallback, currentPoints, currentIndices, index);
				}
			}
			pointLists.Add(currentPoints);
			indexLists.Add(currentIndices);
		}
		DrawStackedAreaSeries(context, drawnSeries, pointLists, indexLists, baseline, hasDropLines, dropLineStyle, labels, categoryAxis, plotArea);
		return labels;
	}

	/// <summary>
	/// Date-axis version of the 100% stacked layout. It returns nothing when no series of this kind
	/// and group exists, and it takes drop-line settings from the first such series.
	/// </summary>
	private static ArrayList LayoutPercentDateSeriesPoints(RenderContext context, ChartTitle chart, ChartSeriesNode series, Rectangle plotArea, float baseline, AxisGroup group)
	{
		ArrayList labels = new ArrayList();
		ChartType2 kind = ChartType2.Secondary;
		FormatConditionList seriesList = chart.GetCanvas();
		DataPoint firstSeries = chart.GetCanvas().FindFirstOfKindAndGroup(group, kind);
		if (firstSeries == null)
		{
			return labels;
		}
		ChartAxisScale categoryAxis;
		ChartAxisScale valueAxis;
		IndexList categories;
		if (group == AxisGroup.Row)
		{
			categoryAxis = chart.GetPrimaryAxis();
			valueAxis = chart.GetTitleAxis();
			categories = AxisTickCalculator.CollectLabelIndices(chart.GetCanvas().GetOrderedItems(), chart.IsEnabledFlag());
		}
		else
		{
			categoryAxis = chart.GetSecondaryAxis();
			valueAxis = chart.GetValueAxis();
			categories = AxisTickCalculator.CollectLabelIndices(chart.GetCanvas().GetReverseItems(), chart.IsEnabledFlag());
		}
		float zeroLine;
		if (!valueAxis.IsReversed())
		{
			zeroLine = plotArea.Y + (float)valueAxis.GetMaximum() / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plotArea.Height;
		}
		else
		{
			zeroLine = plotArea.Bottom - (float)valueAxis.GetMaximum() / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plotArea.Height;
		}
		bool hasDropLines = firstSeries.HasDropLines();
		LineStyle dropLineStyle = firstSeries.GetDropLineStyle();
		int categoryCount = categories.GetCount();
		AxisScale baseUnit = categoryAxis.GetBaseUnit();
		int axisMinimum = (int)categoryAxis.GetMinimum();
		int axisMaximum = (int)categoryAxis.GetMaximum();
		float divisions = 0f;
		if (categoryAxis.IsBetweenCategories() || chart.IsLegendVisible())
		{
			// Spacing in base units, with one extra slot between categories, as in the other date
			// layouts.
			divisions = AxisPainter.DateDifference(baseUnit, axisMaximum, axisMinimum, chart.IsEnabledFlag()) + 1;
		}
		else
		{
			divisions = AxisPainter.DateDifference(baseUnit, axisMaximum, axisMinimum, chart.IsEnabledFlag());
			if (divisions == 0f)
			{
				divisions = 1f;
			}
			if (categoryAxis.HasHalfCategoryShift)
			{
				divisions += 0.5f;
			}
		}
		double step = (double)plotArea.Width / (double)divisions;
		ArrayList pointLists = new ArrayList();
		ArrayList indexLists = new ArrayList();
		IList stackedSeries = seriesList.SelectByKind(group, kind);
		ArrayList drawnSeries = new ArrayList();
		int position = seriesList.IndexOfWithKind(series, group, kind);
		DataPoint previous = null;
		if (position > 0)
		{
			previous = seriesList.GetItemAtByKind(position - 1, group, kind);
		}
		if (previous != null)
		{
			drawnSeries.Add(previous);
		}
		drawnSeries.Add(series);
		for (int seriesIndex = 0; seriesIndex < drawnSeries.Count; seriesIndex++)
		{
			ChartSeriesNode current = (ChartSeriesNode)drawnSeries[seriesIndex];
			int stackPosition = seriesList.IndexOfWithKind(current, group, kind);
			int currentIndex = current.GetIndex();
			ArrayList currentPoints = new ArrayList();
			ArrayList currentIndices = new ArrayList();
			for (int index = 0; index < categoryCount; index++)
			{
				ChartElement3 point = seriesList.GetConditionAt(currentIndex).GetSeriesCollection().GetPoint(index);
				int date = categories[index];
				date = AxisPainter.TruncateToPeriodStart(baseUnit, date, chart.IsEnabledFlag());
				int offsetUnits = AxisPainter.DateDifference(baseUnit, date, axisMinimum, chart.IsEnabledFlag());
				float x = (float)(step * offsetUnits);
				if (categoryAxis.IsBetweenCategories() || chart.IsLegendVisible())
				{
					x += (float)(step / 2.0);
				}
				float xPosition;
				if (categoryAxis.IsReversed())
				{
					xPosition = plotArea.X + plotArea.Width - x;
				}
				else
				{
					xPosition = plotArea.X + x;
				}
				if (point != null)
				{
					double value = point.GetMargin();
					double total = value;
					// absoluteSum is rebuilt for every category from all series of this kind and
					// group.
					double absoluteSum = 0.0;
					for (int below = 0; below < stackPosition; below++)
					{
						ChartElement3 lower = ((ChartSeriesNode)stackedSeries[below]).GetSeriesCollection().GetPoint(index);
						if (lower != null)
						{
							double lowerValue = lower.GetMargin();
							total += lowerValue;
						}
					}
					for (int other = 0; other < stackedSeries.Count; other++)
					{
						ChartElement3 otherPoint = ((ChartSeriesNode)stackedSeries[other]).GetSeriesCollection().GetPoint(index);
						if (otherPoint != null)
						{
							double otherValue = otherPoint.GetMargin();
							absoluteSum += Math.Abs(otherValue);
						}
					}
					float y = 0f;
					if (absoluteSum != 0.0)
					{
						y = (float)Math.Abs(total) / (float)absoluteSum / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plotArea.Height;
					}
					if (!valueAxis.IsReversed())
					{
						if (total <= 0.0)
						{
							y = zeroLine + y;
						}
						else
						{
							y = zeroLine - y;
						}
					}
					else if (total <= 0.0)
					{
						y = zeroLine - y;
					}
					else
					{
						y = zeroLine + y;
					}
					PointF location = new PointF(xPosition, y);
					GeometryHelpers.InsertSortedPoint(location, currentPoints, currentIndices, index);
					if (current.Equals(series))
					{
						DataLabel errorBars = series.GetFillFormat();
						double minusValue = 0.0;
						double plusValue = 0.0;
						float minus = 0f;
						float plus = 0f;
						if (errorBars != null && errorBars.GetDisplayType() != Alignment.Pointer && !point.GetEnabled())
						{
							ErrorBarDrawer.ComputeValueRange(valueAxis, errorBars, value, index, series.GetSeriesCollection(), categoryCount, ref minusValue, ref plusValue);
							// Percent conversion of error-bar amounts, as in the category path.
							plusValue = plusValue * 100.0 / absoluteSum;
							minusValue = minusValue * 100.0 / absoluteSum;
							minus = (float)minusValue / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plotArea.Height;
							plus = (float)plusValue / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * plotArea.Height;
						}
						if (errorBars != null)
						{
							errorBars.AddPoint(location, minus, plus);
						}
					}
				}
				else
				{
					PointF fallback = new PointF(xPosition, baseline);
					for (int previousIndex = seriesIndex; previousIndex > 0; previousIndex--)
					{
						if (((ArrayList)pointLists[previousIndex - 1])[index] != null)
						{
							fallback = (PointF)((ArrayList)pointLists[previousIndex - 1])[index];
							break;
						}
					}
					if (seriesIndex == 0)
					{
						fallback = new PointF(xPosition, baseline);
					}
					GeometryHelpers.InsertSortedPoint(fallback, currentPoints, currentIndices, index);
				}
			}
			pointLists.Add(currentPoints);
			indexLists.Add(currentIndices);
		}
		DrawStackedAreaSeries(context, drawnSeries, pointLists, indexLists, baseline, hasDropLines, dropLineStyle, labels, categoryAxis, plotArea);
		return labels;
	}

	/// <summary>
	/// Returns the integer-aligned box around the points. Left and top are truncated toward zero;
	/// width and height are rounded up, each at least 1. Example: (2.7, 3.2) and (10.1, 8.9) give x
	/// 2, y 3, width ceil(8.1) = 9 and height ceil(5.9) = 6. An empty array gives (0, 0, 1, 1).
	/// </summary>
	internal static RectangleF GetPointsBounds(PointF[] points)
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
		for (int i = 1; i < points.Length; i++)
		{
			PointF point = points[i];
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
		// The int cast truncates toward zero, so a negative left such as -2.5 becomes -2.
		float x = (int)left;
		float y = (int)top;
		float width = (int)Math.Ceiling(right - x);
		// A single point or points on one vertical line would give zero size; 1 keeps the box
		// non-empty.
		if (width == 0f)
		{
			width = 1f;
		}
		float height = (int)Math.Ceiling(bottom - y);
		if (height == 0f)
		{
			height = 1f;
		}
		return new RectangleF(x, y, width, height);
	}

	/// <summary>
	/// Fills the area under one series, broken at gaps, draws its left edges and drop lines, and
	/// adds labels. points and indices are parallel; gaps holds data indices. Geometry is stored on
	/// each data point even when fewer than two points remain and nothing is drawn.
	/// </summary>
	private static void DrawAreaSeries(RenderContext context, ChartSeriesNode series, IList points, IList indices, ArrayList gaps, float baseline, bool hasDropLines, LineStyle dropLineStyle, ArrayList labels, ChartAxisScale categoryAxis, Rectangle plotArea)
	{
		// Each data point gets zero-size bounds at its position, its top point and the matching
		// baseline point. These lists are appended to, so every call adds entries.
		for (int i = 0; i < points.Count; i++)
		{
			PointF location = (PointF)points[i];
			ChartElement3 element = series.GetSeriesCollection().GetPoint((int)indices[i]);
			if (element != null)
			{
				element.SetBounds(new RectangleF(location.X, location.Y, 0f, 0f));
				element.GetPoints().Add(new PointF(location.X, location.Y));
				element.GetOverlays().Add(new PointF(location.X, baseline));
			}
		}
		if (points.Count < 2)
		{
			return;
		}
		// The clip starts one pixel below the plot top and reaches one pixel past the bottom.
		Rectangle clip = new Rectangle(plotArea.X, plotArea.Y + 1, plotArea.Width, plotArea.Height + 1);
		// The graphics state is saved before clipping and restored at the end, so the clip does
		// not carry over to later drawing.
		GraphicsState state = context.Save();
		context.Bounds();
		context.SetClip(clip);
		// When not all points are loaded, each non-gap point that is not tag-matched gets its own
		// label halfway between it and the baseline. Its second label is placed LabelOffset above
		// the point.
		if (!series.AllPointsLoaded())
		{
			for (int i = 0; i < points.Count; i++)
			{
				PointF location = (PointF)points[i];
				if (ContainsIndex(i, gaps))
				{
					continue;
				}
				ChartElement3 element = series.GetSeriesCollection().GetPoint((int)indices[i]);
				if (element != null && !element.IsTagMatch())
				{
					labels.Add(new object[4]
					{
						series.GetIndex(),
						(int)indices[i],
						new PointF(location.X, (location.Y + baseline) / 2f),
						categoryAxis
					});
					element.GetLabel2().Position = new PointF(location.X, location.Y - DataLabelRenderer.LabelOffset);
				}
			}
		}
		else
		{
			// Otherwise one label for the whole series goes at the middle of the area, keyed to
			// data index 0. Example: four points average the midpoints of points 1 and 2; five
			// points use the midpoint of point 2.
			PointF center = PointF.Empty;
			if (points.Count % 2 == 0)
			{
				PointF upper = (PointF)points[points.Count / 2];
				PointF lower = (PointF)points[points.Count / 2 - 1];
				center.X = (upper.X + lower.X) / 2f;
				center.Y = ((upper.Y + baseline) / 2f + (lower.Y + baseline) / 2f) / 2f;
			}
			else
			{
				PointF middle = (PointF)points[points.Count / 2];
				center = new PointF(middle.X, (middle.Y + baseline) / 2f);
			}
			ChartElement3 firstElement = series.GetSeriesCollection().GetPoint(0);
			if (firstElement != null && !firstElement.IsTagMatch())
			{
				labels.Add(new object[4]
				{
					series.GetIndex(),
					0,
					center,
					categoryAxis
				});
			}
		}
		// Points are split into runs between gaps. A run ends at a gap or at the last point, which
		// joins the run when it is not a gap; runs of one point are dropped.
		ArrayList segment = new ArrayList();
		for (int i = 0; i < points.Count; i++)
		{
			PointF location = (PointF)points[i];
			int pointIndex = (int)indices[i];
			if (ContainsIndex(pointIndex, gaps) || i == points.Count - 1)
			{
				if (!ContainsIndex(pointIndex, gaps) && i == points.Count - 1)
				{
					segment.Add(location);
				}
				if (segment.Count > 1)
				{
					// The polygon walks the run forward along the top and back along the baseline.
					// Example: p0, p1, p2 give p0, p1, p2, (x2, b), (x1, b), (x0, b).
					PointF[] polygon = new PointF[2 * segment.Count];
					DrawingUtils.ProcessPoints(polygon);
					for (int j = 0; j < segment.Count; j++)
					{
						PointF segmentPoint = (PointF)segment[j];
						polygon[j] = segmentPoint;
						polygon[polygon.Length - 1 - j] = new PointF(segmentPoint.X, baseline);
					}
					GraphicsPath path = new GraphicsPath();
					path.AddPolygon(polygon);
					// The fill comes from GetDataLabels and the outline from GetBorder. The extra
					// line closes the run's left side from its first point down to the baseline.
					series.GetDataLabels().Fill(path);
					series.GetBorder().Draw(path);
					PointF first = polygon[0];
					series.GetBorder().Draw(first.X, first.Y, first.X, baseline);
				}
				segment = new ArrayList();
			}
			else
			{
				segment.Add(location);
			}
		}
		// Drop lines skip the first and last positions and run from each remaining point straight
		// down to the baseline.
		if (hasDropLines)
		{
			for (int i = 1; i < points.Count - 1; i++)
			{
				PointF location = (PointF)points[i];
				if (!ContainsIndex(i, gaps))
				{
					dropLineStyle.Draw(location.X, location.Y, location.X, baseline);
				}
			}
		}
		context.RestoreState(state);
	}

	/// <summary>
	/// Linear search for a boxed int; its cost grows with the list and it runs once per point in
	/// the drawing loops.
	/// </summary>
	private static bool ContainsIndex(int index, ArrayList indices)
	{
		for (int i = 0; i < indices.Count; i++)
		{
			if ((int)indices[i] == index)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Fills the band of the last series in seriesList, with the list before it as the bottom edge,
	/// and adds its labels and drop lines. seriesList, pointLists and indexLists are parallel and
	/// ordered bottom to top.
	/// </summary>
	private static void DrawStackedAreaSeries(RenderContext context, IList seriesList, IList pointLists, IList indexLists, float baseline, bool hasDropLines, LineStyle dropLineStyle, ArrayList labels, ChartAxisScale categoryAxis, Rectangle plotArea)
	{
		// The loop starts at the last layer, so only the top series records geometry on its
		// points.
		for (int layer = pointLists.Count - 1; layer < pointLists.Count; layer++)
		{
			ArrayList points = (ArrayList)pointLists[layer];
			ArrayList indices = (ArrayList)indexLists[layer];
			ChartSeriesNode series = (ChartSeriesNode)seriesList[layer];
			for (int i = 0; i < points.Count; i++)
			{
				PointF location = (PointF)points[i];
				ChartElement3 element = series.GetSeriesCollection().GetPoint((int)indices[i]);
				if (element != null)
				{
					element.SetBounds(new RectangleF(location.X, location.Y, 0f, 0f));
					element.GetPoints().Add(new PointF(location.X, location.Y));
					element.GetOverlays().Add(new PointF(location.X, baseline));
				}
			}
		}
		// The clip begins half a pixel below the plot top and reaches one pixel past the bottom.
		RectangleF clip = new RectangleF(plotArea.X, (float)plotArea.Y + 0.5f, plotArea.Width, plotArea.Height + 1);
		GraphicsState state = context.Save();
		context.SetClip(clip);
		// Again only the last layer is filled and labelled; lower lists act only as its bottom
		// edge.
		for (int layer = pointLists.Count - 1; layer < pointLists.Count; layer++)
		{
			ArrayList points = (ArrayList)pointLists[layer];
			ArrayList indices = (ArrayList)indexLists[layer];
			ChartSeriesNode series = (ChartSeriesNode)seriesList[layer];
			ArrayList lowerPoints = null;
			if (layer > 0)
			{
				lowerPoints = (ArrayList)pointLists[layer - 1];
			}
			if (points.Count < 2)
			{
				continue;
			}
			// The left edge line from the first point to the baseline is drawn before the fill.
			PointF first = (PointF)points[0];
			series.GetBorder().Draw(first.X, first.Y, first.X, baseline);
			// The top edge runs forward. The bottom edge runs back along the layer below at the
			// same positions, or along the baseline for the lowest layer, so the layer below needs
			// at least as many points.
			PointF[] polygon = new PointF[2 * points.Count];
			DrawingUtils.ProcessPoints(polygon);
			for (int i = 0; i < points.Count; i++)
			{
				PointF location = (PointF)points[i];
				polygon[i] = location;
				if (lowerPoints == null)
				{
					polygon[polygon.Length - 1 - i] = new PointF(location.X, baseline);
				}
				else
				{
					polygon[polygon.Length - 1 - i] = (PointF)lowerPoints[i];
				}
			}
			// When not all points are loaded, a label is added for each point whose GetPointLabels
			// entry is non-null. It sits halfway between the point and the polygon point beneath
			// it.
			if (!series.AllPointsLoaded())
			{
				for (int i = 0; i < points.Count; i++)
				{
					if (series.GetPointLabels()[i] != null)
					{
						PointF location = (PointF)points[i];
						labels.Add(new object[4]
						{
							series.GetIndex(),
							(int)indices[i],
							new PointF(location.X, (location.Y + polygon[polygon.Length - 1 - i].Y) / 2f),
							categoryAxis
						});
					}
				}
			}
			else
			{
				// With all points loaded, one series label goes at the middle of the band. It is
				// measured against the layer below when there is one, with odd and even counts
				// handled as in DrawAreaSeries.
				PointF center = PointF.Empty;
				if (points.Count % 2 == 0)
				{
					PointF upper = (PointF)points[points.Count / 2];
					PointF lower = (PointF)points[points.Count / 2 - 1];
					if (lowerPoints == null)
					{
						center.X = (upper.X + lower.X) / 2f;
						center.Y = ((upper.Y + baseline) / 2f + (lower.Y + baseline) / 2f) / 2f;
					}
					else
					{
						PointF upperBase = (PointF)lowerPoints[points.Count / 2];
						PointF lowerBase = (PointF)lowerPoints[points.Count / 2 - 1];
						center.X = (upper.X + lower.X) / 2f;
						center.Y = ((upper.Y + upperBase.Y) / 2f + (lower.Y + lowerBase.Y) / 2f) / 2f;
					}
				}
				else
				{
					PointF middle = (PointF)points[points.Count / 2];
					if (lowerPoints == null)
					{
						center = new PointF(middle.X, (middle.Y + baseline) / 2f);
					}
					else
					{
						PointF middleBase = (PointF)lowerPoints[points.Count / 2];
						center = new PointF(middle.X, (middle.Y + middleBase.Y) / 2f);
					}
				}
				if (series.GetPointLabels()[0] != null)
				{
					labels.Add(new object[4]
					{
						series.GetIndex(),
						0,
						center,
						categoryAxis
					});
				}
			}
			GraphicsPath path = new GraphicsPath();
			path.AddPolygon(polygon);
			series.GetDataLabels().Fill(path);
			series.GetBorder().Draw(path);
		}
		// Drop lines run for the interior points of every layer, not only the top one, down to the
		// baseline.
		if (hasDropLines)
		{
			for (int layer = 0; layer < pointLists.Count; layer++)
			{
				ArrayList points = (ArrayList)pointLists[layer];
				for (int i = 1; i < points.Count - 1; i++)
				{
					PointF location = (PointF)points[i];
					dropLineStyle.Draw(location.X, location.Y, location.X, baseline);
				}
			}
		}
		context.RestoreState(state);
	}

	/// <summary>
	/// Builds 3D ribbons. Each series in the sorted copy becomes a band at its own depth slot, with
	/// a bottom and a top edge per category, and DrawSeriesRibbon paints it. Rotation decides the
	/// order in which series and categories are visited, and so which ribbons are painted over
	/// others. Here each label is series index, data index and two end points of the label line.
	/// </summary>
	internal static ArrayList BuildTrendLines(RenderContext context, ChartTitle chart, float depth, double origin, int pointCount)
	{
		ArrayList labels = new ArrayList();
		if (pointCount < 2)
		{
			return labels;
		}
		FormatConditionList seriesList = chart.GetCanvas();
		ChartAxisScale valueAxis = chart.GetTitleAxis();
		ChartAxisScale categoryAxis = chart.GetPrimaryAxis();
		if (categoryAxis.GetAxisKind() == AxisKind.DateAxis)
		{
			return BuildDateTrendLines(context, chart, depth, origin);
		}
		// Both settings are percentages: bandWidth = categoryWidth * widthRatio / (1 + gapRatio).
		// Example: a width of 400 over 4 divisions gives 100 per category, and 60 and 200 percent
		// give 100 * 0.6 / 3 = 20.
		float widthRatio = chart.GetMinWidth() / 100f;
		float gapRatio = chart.GetMargin() / 100f;
		int divisions;
		bool between = categoryAxis.IsBetweenCategories() || chart.IsLegendVisible();
		if (between)
		{
			divisions = pointCount;
		}
		else
		{
			divisions = pointCount - 1;
			if (divisions == 0)
			{
				divisions = 1;
			}
		}
		float categoryWidth = chart.GetHeaderText().GetWidth() / divisions;
		float bandWidth = categoryWidth * widthRatio / (1f + gapRatio);
		ArrayList edges = new ArrayList();
		IList sortedSeries = seriesList.GetSortedCopy();
		// Rotations in [0, 90) and [180, 270) visit series from the last sorted one to the first;
		// [180, 270) flips that order and also reverses the categories. A reversed category axis
		// flips the series order once more. A rotation outside 0..359 matches neither branch and
		// draws nothing.
		if ((chart.GetRotation() >= 0 && chart.GetRotation() < 90) || (chart.GetRotation() >= 180 && chart.GetRotation() < 270))
		{
			for (int order = 0; order < sortedSeries.Count; order++)
			{
				int seriesIndex = sortedSeries.Count - 1 - order;
				if (chart.GetRotation() >= 180 && chart.GetRotation() < 270)
				{
					seriesIndex = sortedSeries.Count - 1 - seriesIndex;
				}
				if (chart.GetCategoryAxis().IsReversed())
				{
					seriesIndex = sortedSeries.Count - 1 - seriesIndex;
				}
				ChartSeriesNode current = (ChartSeriesNode)sortedSeries[seriesIndex];
				int currentIndex = current.GetIndex();
				DataPointCollection dataPoints = current.GetSeriesCollection();
				ChartElement3 lastPoint = null;
				ArrayList elements = new ArrayList();
				for (int column = 0; column < pointCount; column++)
				{
					int category = column;
					if (chart.GetRotation() >= 180 && chart.GetRotation() < 270)
					{
						category = pointCount - 1 - category;
					}
					float x = categoryWidth * category;
					x = chart.GetHeaderText().GetLeft() + x;
					if (between)
					{
						x += categoryWidth / 2f;
					}
					int pointIndex = category;
					// A reversed category axis reads data from the far end while x keeps the
					// visual slot.
					if (categoryAxis.IsReversed())
					{
						pointIndex = pointCount - 1 - category;
					}
					ChartElement3 point = dataPoints.GetPoint(pointIndex);
					elements.Add(point);
					double value = 0.0;
					if (point != null && !point.GetLocked())
					{
						value = point.GetMargin();
						// lastPoint ends as the last present, unlocked point visited; its formats
						// paint the whole ribbon.
						lastPoint = point;
					}
					// height is negative for values above origin because screen Y grows downward.
					// Example: origin 0, range 100, area height 200 and value 25 give -50. A
					// reversed value axis flips the sign.
					float height = (float)((origin - value) / (valueAxis.GetMaximum() - valueAxis.GetMinimum()) * chart.GetHeaderText().GetHeight());
					if (valueAxis.IsReversed())
					{
						height = 0f - height;
					}
					// Edges are added in pairs, bottom then top, so edges[2k] and edges[2k + 1]
					// belong to category k; DrawSeriesRibbon depends on this. Slot currentIndex +
					// 1 out of the series count sets the band's depth.
					PointF[] bottomEdge = ChartGeometry.ComputeBandEdgePoints(context, chart, depth, 0f, x, bandWidth, currentIndex + 1, sortedSeries.Count);
					edges.Add(bottomEdge);
					PointF[] topEdge = ChartGeometry.ComputeBandEdgePoints(context, chart, depth, height, x, bandWidth, currentIndex + 1, sortedSeries.Count);
					edges.Add(topEdge);
					// Every present, unlocked point gets a label unless all points are loaded;
					// then only data index 0 does. The label line is anchored halfway up the band
					// across its width.
					if (point != null && !point.GetLocked() && (!current.AllPointsLoaded() || pointIndex == 0))
					{
						PointF labelStart = ChartGeometry.RadialPoint(chart, x, 0f, depth + height / 2f);
						PointF labelEnd = ChartGeometry.RadialPoint(chart, x, bandWidth, depth + height / 2f);
						labels.Add(new object[4] { currentIndex, pointIndex, labelStart, labelEnd });
					}
				}
				DrawSeriesRibbon(context, chart, current, lastPoint, edges, elements);
				// edges is shared by all series and must be emptied before the next one.
				elements.Clear();
				edges.Clear();
			}
		}
		else if ((chart.GetRotation() >= 90 && chart.GetRotation() < 180) || (chart.GetRotation() >= 270 && chart.GetRotation() < 360))
		{
			// Rotations in [90, 180) and [270, 360) visit series first to last. [270, 360) flips
			// the series order and reverses the categories, and a reversed category axis flips the
			// series order again.
			for (int order = 0; order < sortedSeries.Count; order++)
			{
				int seriesIndex = order;
				if (chart.GetRotation() >= 270 && chart.GetRotation() < 360)
				{
					seriesIndex = sortedSeries.Count - 1 - seriesIndex;
				}
				if (chart.GetCategoryAxis().IsReversed())
				{
					seriesIndex = sortedSeries.Count - 1 - seriesIndex;
				}
				ChartSeriesNode current = (ChartSeriesNode)sortedSeries[seriesIndex];
				int currentIndex = current.GetIndex();
				DataPointCollection dataPoints = current.GetSeriesCollection();
				ChartElement3 lastPoint = null;
				ArrayList elements = new ArrayList();
				for (int column = 0; column < pointCount; column++)
				{
					int category = column;
					if (chart.GetRotation() >= 270 && chart.GetRotation() < 360)
					{
						category = pointCount - 1 - category;
					}
					float x = categoryWidth * category;
					x = chart.GetHeaderText().GetLeft() + x;
					if (between)
					{
						x += categoryWidth / 2f;
					}
					int pointIndex = category;
					if (categoryAxis.IsReversed())
					{
						pointIndex = pointCount - 1 - category;
					}
					ChartElement3 point = dataPoints.GetPoint(pointIndex);
					elements.Add(point);
					double value = 0.0;
					if (point != null && !point.GetLocked())
					{
						value = point.GetMargin();
						lastPoint = point;
					}
					float height = (float)((origin - value) / (valueAxis.GetMaximum() - valueAxis.GetMinimum()) * chart.GetHeaderText().GetHeight());
					if (valueAxis.IsReversed())
					{
						height = 0f - height;
					}
					PointF[] bottomEdge = ChartGeometry.ComputeBandEdgePoints(context, chart, depth, 0f, x, bandWidth, currentIndex + 1, sortedSeries.Count);
					edges.Add(bottomEdge);
					PointF[] topEdge = ChartGeometry.ComputeBandEdgePoints(context, chart, depth, height, x, bandWidth, currentIndex + 1, sortedSeries.Count);
					edges.Add(topEdge);
					if (point != null && !point.GetLocked() && (!current.AllPointsLoaded() || pointIndex == 0))
					{
						PointF labelStart = ChartGeometry.RadialPoint(chart, x, 0f, depth + height / 2f);
						PointF labelEnd = ChartGeometry.RadialPoint(chart, x, bandWidth, depth + height / 2f);
						labels.Add(new object[4] { currentIndex, pointIndex, labelStart, labelEnd });
					}
				}
				DrawSeriesRibbon(context, chart, current, lastPoint, edges, elements);
				elements.Clear();
				edges.Clear();
			}
		}
		return labels;
	}

	/// <summary>
	/// Date-axis version of BuildTrendLines. Divisions count base units across the axis, and each
	/// category's x comes from its date's distance from the axis minimum. Series order, rotation
	/// handling and labels follow the category version.
	/// </summary>
	private static ArrayList BuildDateTrendLines(RenderContext context, ChartTitle chart, float depth, double origin)
	{
		ArrayList labels = new ArrayList();
		FormatConditionList seriesList = chart.GetCanvas();
		ChartAxisScale valueAxis = chart.GetTitleAxis();
		ChartAxisScale categoryAxis = chart.GetPrimaryAxis();
		float widthRatio = chart.GetMinWidth() / 100f;
		float gapRatio = chart.GetMargin() / 100f;
		AxisScale baseUnit = categoryAxis.GetBaseUnit();
		int axisMinimum = (int)categoryAxis.GetMinimum();
		int axisMaximum = (int)categoryAxis.GetMaximum();
		int divisions;
		bool between = categoryAxis.IsBetweenCategories() || chart.IsLegendVisible();
		if (between)
		{
			divisions = AxisPainter.DateDifference(baseUnit, axisMaximum, axisMinimum, chart.IsEnabledFlag()) + 1;
		}
		else
		{
			divisions = AxisPainter.DateDifference(baseUnit, axisMaximum, axisMinimum, chart.IsEnabledFlag());
			if (divisions == 0)
			{
				divisions = 1;
			}
		}
		float categoryWidth = chart.GetHeaderText().GetWidth() / divisions;
		float bandWidth = categoryWidth * widthRatio / (1f + gapRatio);
		ArrayList edges = new ArrayList();
		IList sortedSeries = seriesList.GetSortedCopy();
		// Category dates come only from the ordered items, whichever group the series belongs to.
		IndexList categories = AxisTickCalculator.CollectLabelIndices(chart.GetCanvas().GetOrderedItems(), chart.IsEnabledFlag());
		int categoryCount = categories.GetCount();
		if ((chart.GetRotation() >= 0 && chart.GetRotation() < 90) || (chart.GetRotation() >= 180 && chart.GetRotation() < 270))
		{
			for (int order = 0; order < sortedSeries.Count; order++)
			{
				int seriesIndex = sortedSeries.Count - 1 - order;
				if (chart.GetRotation() >= 180 && chart.GetRotation() < 270)
				{
					seriesIndex = sortedSeries.Count - 1 - seriesIndex;
				}
				if (chart.GetCategoryAxis().IsReversed())
				{
					seriesIndex = sortedSeries.Count - 1 - seriesIndex;
				}
				ChartSeriesNode current = (ChartSeriesNode)sortedSeries[seriesIndex];
				int currentIndex = current.GetIndex();
				DataPointCollection dataPoints = current.GetSeriesCollection();
				ChartElement3 lastPoint = null;
				ArrayList elements = new ArrayList();
				for (int column = 0; column < categoryCount; column++)
				{
					int category = column;
					if (chart.GetRotation() >= 180 && chart.GetRotation() < 270)
					{
						category = categoryCount - 1 - category;
					}
					int date = categories[category];
					date = AxisPainter.TruncateToPeriodStart(baseUnit, date, chart.IsEnabledFlag());
					// x is the date's base-unit distance from the axis minimum times the category
					// width, from the left of the header area: 3 units at width 50 is 150, or 175
					// between categories.
					int offsetUnits = AxisPainter.DateDifference(baseUnit, date, (int)categoryAxis.GetMinimum(), chart.IsEnabledFlag());
					float offset = categoryWidth * offsetUnits;
					float x = chart.GetHeaderText().GetLeft() + offset;
					if (between)
					{
						x += categoryWidth / 2f;
					}
					int pointIndex = category;
					if (categoryAxis.IsReversed())
					{
						pointIndex = categoryCount - 1 - category;
					}
					ChartElement3 point = dataPoints.GetPoint(pointIndex);
					elements.Add(point);
					double value = 0.0;
					if (point != null && !point.GetLocked())
					{
						value = point.GetMargin();
						lastPoint = point;
					}
					float height = (float)((origin - value) / (valueAxis.GetMaximum() - valueAxis.GetMinimum()) * chart.GetHeaderText().GetHeight());
					if (valueAxis.IsReversed())
					{
						height = 0f - height;
					}
					PointF[] bottomEdge = ChartGeometry.ComputeBandEdgePoints(context, chart, depth, 0f, x, bandWidth, currentIndex + 1, sortedSeries.Count);
					edges.Add(bottomEdge);
					PointF[] topEdge = ChartGeometry.ComputeBandEdgePoints(context, chart, depth, height, x, bandWidth, currentIndex + 1, sortedSeries.Count);
					edges.Add(topEdge);
					if (point != null && !point.GetLocked() && (!current.AllPointsLoaded() || pointIndex == 0))
					{
						PointF labelStart = ChartGeometry.RadialPoint(chart, x, 0f, depth + height / 2f);
						PointF labelEnd = ChartGeometry.RadialPoint(chart, x, bandWidth, depth + height / 2f);
						labels.Add(new object[4] { currentIndex, pointIndex, labelStart, labelEnd });
					}
				}
				DrawSeriesRibbon(context, chart, current, lastPoint, edges, elements);
				elements.Clear();
				edges.Clear();
			}
		}
		else if ((chart.GetRotation() >= 90 && chart.GetRotation() < 180) || (chart.GetRotation() >= 270 && chart.GetRotation() < 360))
		{
			for (int order = 0; order < sortedSeries.Count; order++)
			{
				int seriesIndex = order;
				if (chart.GetRotation() >= 270 && chart.GetRotation() < 360)
				{
					seriesIndex = sortedSeries.Count - 1 - seriesIndex;
				}
				if (chart.GetCategoryAxis().IsReversed())
				{
					seriesIndex = sortedSeries.Count - 1 - seriesIndex;
				}
				ChartSeriesNode current = (ChartSeriesNode)sortedSeries[seriesIndex];
				int currentIndex = current.GetIndex();
				DataPointCollection dataPoints = current.GetSeriesCollection();
				ChartElement3 lastPoint = null;
				ArrayList elements = new ArrayList();
				for (int column = 0; column < categoryCount; column++)
				{
					int category = column;
					if (chart.GetRotation() >= 270 && chart.GetRotation() < 360)
					{
						category = categoryCount - 1 - category;
					}
					int date = categories[category];
					date = AxisPainter.TruncateToPeriodStart(baseUnit, date, chart.IsEnabledFlag());
					int offsetUnits = AxisPainter.DateDifference(baseUnit, date, (int)categoryAxis.GetMinimum(), chart.IsEnabledFlag());
					float offset = categoryWidth * offsetUnits;
					float x = chart.GetHeaderText().GetLeft() + offset;
					if (between)
					{
						x += categoryWidth / 2f;
					}
					int pointIndex = category;
					if (categoryAxis.IsReversed())
					{
						pointIndex = categoryCount - 1 - category;
					}
					ChartElement3 point = dataPoints.GetPoint(pointIndex);
					elements.Add(point);
					double value = 0.0;
					if (point != null && !point.GetLocked())
					{
						value = point.GetMargin();
						lastPoint = point;
					}
					float height = (float)((origin - value) / (valueAxis.GetMaximum() - valueAxis.GetMinimum()) * chart.GetHeaderText().GetHeight());
					if (valueAxis.IsReversed())
					{
						height = 0f - height;
					}
					PointF[] bottomEdge = ChartGeometry.ComputeBandEdgePoints(context, chart, depth, 0f, x, bandWidth, currentIndex + 1, sortedSeries.Count);
					edges.Add(bottomEdge);
					PointF[] topEdge = ChartGeometry.ComputeBandEdgePoints(context, chart, depth, height, x, bandWidth, currentIndex + 1, sortedSeries.Count);
					edges.Add(topEdge);
					if (point != null && !point.GetLocked() && (!current.AllPointsLoaded() || pointIndex == 0))
					{
						PointF labelStart = ChartGeometry.RadialPoint(chart, x, 0f, depth + height / 2f);
						PointF labelEnd = ChartGeometry.RadialPoint(chart, x, bandWidth, depth + height / 2f);
						labels.Add(new object[4] { currentIndex, pointIndex, labelStart, labelEnd });
					}
				}
				DrawSeriesRibbon(context, chart, current, lastPoint, edges, elements);
				elements.Clear();
				edges.Clear();
			}
		}
		return labels;
	}

	/// <summary>
	/// Builds 3D stacked slabs, or 100% stacked slabs when percent is set. Layer 0 is a row of
	/// edges at the zero line, followed by one row per sorted series at its stack height, and
	/// DrawStackedRibbons paints them. Labels hold series index, data index and two end points at
	/// the middle of each series' own segment. Fewer than two points give an empty list.
	/// </summary>
	internal static ArrayList BuildColumnSegments(RenderContext context, ChartTitle chart, float depth, double origin, int pointCount, bool percent)
	{
		ArrayList labels = new ArrayList();
		if (pointCount < 2)
		{
			return labels;
		}
		FormatConditionList seriesList = chart.GetCanvas();
		ChartAxisScale valueAxis = chart.GetTitleAxis();
		ChartAxisScale categoryAxis = chart.GetPrimaryAxis();
		if (categoryAxis.GetAxisKind() == AxisKind.DateAxis)
		{
			return BuildBarSegments(context, chart, depth, origin, percent);
		}
		float widthRatio = chart.GetMinWidth() / 100f;
		float gapRatio = chart.GetMargin() / 100f;
		float zeroLine;
		// zeroLine is value 0 inside the area from GetHeaderText: its top plus max / (max - min)
		// of its height. Example: bottom 300, height 200 and range -100..100 give 100 + 100 = 200.
		if (!valueAxis.IsReversed())
		{
			zeroLine = (float)(chart.GetHeaderText().GetBottom() - chart.GetHeaderText().GetHeight()) + (float)valueAxis.GetMaximum() / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * chart.GetHeaderText().GetHeight();
		}
		else
		{
			zeroLine = (float)chart.GetHeaderText().GetBottom() - (float)valueAxis.GetMaximum() / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * chart.GetHeaderText().GetHeight();
		}
		int divisions;
		bool between = categoryAxis.IsBetweenCategories() || chart.IsLegendVisible();
		if (between)
		{
			divisions = pointCount;
		}
		else
		{
			divisions = pointCount - 1;
			if (divisions == 0)
			{
				divisions = 1;
			}
		}
		float categoryWidth = chart.GetHeaderText().GetWidth() / divisions;
		float bandWidth = categoryWidth * widthRatio / (1f + gapRatio);
		ArrayList layers = new ArrayList();
		ArrayList baseEdges = new ArrayList();
		for (int category = 0; category < pointCount; category++)
		{
			float x = chart.GetHeaderText().GetLeft() + categoryWidth * category;
			if (between)
			{
				x += categoryWidth / 2f;
			}
			// GetEdgePoints turns a category centre and a level into two rotated points, used as
			// front and back of that edge.
			PointF[] edge = GetEdgePoints(chart, x, bandWidth, zeroLine, context);
			baseEdges.Add(edge);
		}
		layers.Add(baseEdges);
		IList sortedSeries = seriesList.GetSortedCopy();
		ChartElement3[] lastPoints = new ChartElement3[sortedSeries.Count];
		ArrayList[] elementLists = new ArrayList[sortedSeries.Count];
		// previousEdges tracks the row below, so a 100% stack with an all-zero category can reuse
		// it.
		ArrayList previousEdges = null;
		for (int seriesIndex = 0; seriesIndex < sortedSeries.Count; seriesIndex++)
		{
			ChartSeriesNode current = (ChartSeriesNode)sortedSeries[seriesIndex];
			int currentIndex = current.GetIndex();
			DataPointCollection dataPoints = current.GetSeriesCollection();
			ArrayList edges = new ArrayList();
			if (seriesIndex == 0)
			{
				previousEdges = baseEdges;
			}
			ArrayList elements = new ArrayList();
			for (int category = 0; category < pointCount; category++)
			{
				float x = categoryWidth * category;
				x = chart.GetHeaderText().GetLeft() + x;
				if (between)
				{
					x += categoryWidth / 2f;
				}
				int pointIndex = category;
				if (categoryAxis.IsReversed())
				{
					pointIndex = pointCount - 1 - category;
				}
				ChartElement3 point = dataPoints.GetPoint(pointIndex);
				elements.Add(point);
				// A missing point leaves total 0, so its edge lies on the zero line. Otherwise
				// total stacks this value on all earlier sorted series at the same data index.
				double total = 0.0;
				double absoluteSum = 0.0;
				if (point != null)
				{
					lastPoints[seriesIndex] = point;
					total = point.GetMargin();
					for (int below = 0; below < seriesIndex; below++)
					{
						ChartElement3 lower = ((ChartSeriesNode)sortedSeries[below]).GetSeriesCollection().GetPoint(pointIndex);
						if (lower != null)
						{
							double lowerValue = lower.GetMargin();
							total += lowerValue;
						}
					}
				}
				for (int other = 0; other < sortedSeries.Count; other++)
				{
					ChartElement3 otherPoint = ((ChartSeriesNode)sortedSeries[other]).GetSeriesCollection().GetPoint(pointIndex);
					if (otherPoint != null)
					{
						double otherValue = otherPoint.GetMargin();
						absoluteSum += Math.Abs(otherValue);
					}
				}
				// middle is the centre of this series' own segment: a lower total of 30 plus a
				// value of 20 gives total 50 and middle 40.
				double middle = total - ((point != null) ? point.GetMargin() : 0.0) / 2.0;
				float height;
				float labelHeight;
				if (!percent)
				{
					height = (float)Math.Abs(total) / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * chart.GetHeaderText().GetHeight();
					labelHeight = (float)Math.Abs(middle) / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * chart.GetHeaderText().GetHeight();
				}
				else
				{
					// When every value at a category is zero, the previous row's edge is reused
					// and no label is made. Each row keeps one edge per category without dividing
					// by zero.
					if (absoluteSum == 0.0)
					{
						edges.Add(previousEdges[category]);
						continue;
					}
					height = (float)Math.Abs(total) / (float)absoluteSum / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * chart.GetHeaderText().GetHeight();
					labelHeight = (float)Math.Abs(middle) / (float)absoluteSum / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * chart.GetHeaderText().GetHeight();
				}
				// top and labelY fall on the side of zeroLine given by the sign of total, swapped
				// on a reversed axis.
				float top;
				float labelY;
				if (!valueAxis.IsReversed())
				{
					if (total <= 0.0)
					{
						top = zeroLine + height;
						labelY = zeroLine + labelHeight;
					}
					else
					{
						top = zeroLine - height;
						labelY = zeroLine - labelHeight;
					}
				}
				else if (total <= 0.0)
				{
					top = zeroLine - height;
					labelY = zeroLine - labelHeight;
				}
				else
				{
					top = zeroLine + height;
					labelY = zeroLine + labelHeight;
				}
				PointF[] edge = GetEdgePoints(chart, x, bandWidth, top, context);
				edges.Add(edge);
				// When all points are loaded, only the last category gets a label.
				if (point != null && !point.GetLocked() && (!current.AllPointsLoaded() || category == pointCount - 1))
				{
					PointF labelStart = ChartGeometry.RadialPoint(chart, x, 0f, labelY);
					PointF labelEnd = ChartGeometry.RadialPoint(chart, x, bandWidth, labelY);
					labels.Add(new object[4] { currentIndex, pointIndex, labelStart, labelEnd });
				}
			}
			layers.Add(edges);
			elementLists[seriesIndex] = elements;
			previousEdges = edges;
		}
		DrawStackedRibbons(context, chart, sortedSeries, lastPoints, layers, elementLists);
		return labels;
	}

	/// <summary>
	/// Date-axis version of BuildColumnSegments. Locked points count as missing for the stack
	/// height. When the current point is locked no value enters absoluteSum, so in a 100% stack
	/// that category reuses the previous row's edge.
	/// </summary>
	internal static ArrayList BuildBarSegments(RenderContext context, ChartTitle chart, float depth, double origin, bool percent)
	{
		ArrayList labels = new ArrayList();
		FormatConditionList seriesList = chart.GetCanvas();
		ChartAxisScale valueAxis = chart.GetTitleAxis();
		ChartAxisScale categoryAxis = chart.GetPrimaryAxis();
		float widthRatio = chart.GetMinWidth() / 100f;
		float gapRatio = chart.GetMargin() / 100f;
		float zeroLine;
		if (!valueAxis.IsReversed())
		{
			zeroLine = (float)(chart.GetHeaderText().GetBottom() - chart.GetHeaderText().GetHeight()) + (float)valueAxis.GetMaximum() / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * chart.GetHeaderText().GetHeight();
		}
		else
		{
			zeroLine = (float)chart.GetHeaderText().GetBottom() - (float)valueAxis.GetMaximum() / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * chart.GetHeaderText().GetHeight();
		}
		AxisScale baseUnit = categoryAxis.GetBaseUnit();
		int axisMinimum = (int)categoryAxis.GetMinimum();
		int axisMaximum = (int)categoryAxis.GetMaximum();
		int divisions;
		bool between = categoryAxis.IsBetweenCategories() || chart.IsLegendVisible();
		if (between)
		{
			divisions = AxisPainter.DateDifference(baseUnit, axisMaximum, axisMinimum, chart.IsEnabledFlag()) + 1;
		}
		else
		{
			divisions = AxisPainter.DateDifference(baseUnit, axisMaximum, axisMinimum, chart.IsEnabledFlag());
			if (divisions == 0)
			{
				divisions = 1;
			}
		}
		float categoryWidth = chart.GetHeaderText().GetWidth() / divisions;
		float bandWidth = categoryWidth * widthRatio / (1f + gapRatio);
		IndexList categories = AxisTickCalculator.CollectLabelIndices(chart.GetCanvas().GetOrderedItems(), chart.IsEnabledFlag());
		int categoryCount = categories.GetCount();
		ArrayList layers = new ArrayList();
		ArrayList baseEdges = new ArrayList();
		// Base edges are placed by date distance: a date 3 units past the axis minimum with a
		// category width of 50 sits 150 pixels in, 175 between categories.
		for (int category = 0; category < categoryCount; category++)
		{
			int date = categories[category];
			date = AxisPainter.TruncateToPeriodStart(baseUnit, date, chart.IsEnabledFlag());
			int offsetUnits = AxisPainter.DateDifference(baseUnit, date, (int)categoryAxis.GetMinimum(), chart.IsEnabledFlag());
			float offset = categoryWidth * offsetUnits;
			float x = chart.GetHeaderText().GetLeft() + offset;
			if (between)
			{
				x += categoryWidth / 2f;
			}
			PointF[] edge = GetEdgePoints(chart, x, bandWidth, zeroLine, context);
			baseEdges.Add(edge);
		}
		layers.Add(baseEdges);
		IList sortedSeries = seriesList.GetSortedCopy();
		ChartElement3[] lastPoints = new ChartElement3[sortedSeries.Count];
		ArrayList[] elementLists = new ArrayList[sortedSeries.Count];
		ArrayList previousEdges = null;
		for (int seriesIndex = 0; seriesIndex < sortedSeries.Count; seriesIndex++)
		{
			ChartSeriesNode current = (ChartSeriesNode)sortedSeries[seriesIndex];
			int currentIndex = current.GetIndex();
			DataPointCollection dataPoints = current.GetSeriesCollection();
			ArrayList edges = new ArrayList();
			if (seriesIndex == 0)
			{
				previousEdges = baseEdges;
			}
			ArrayList elements = new ArrayList();
			for (int category = 0; category < categoryCount; category++)
			{
				int date = categories[category];
				date = AxisPainter.TruncateToPeriodStart(baseUnit, date, chart.IsEnabledFlag());
				int offsetUnits = AxisPainter.DateDifference(baseUnit, date, (int)categoryAxis.GetMinimum(), chart.IsEnabledFlag());
				float offset = categoryWidth * offsetUnits;
				float x = chart.GetHeaderText().GetLeft() + offset;
				if (between)
				{
					x += categoryWidth / 2f;
				}
				int pointIndex = category;
				if (categoryAxis.IsReversed())
				{
					pointIndex = categoryCount - 1 - category;
				}
				ChartElement3 point = dataPoints.GetPoint(pointIndex);
				elements.Add(point);
				double total = 0.0;
				double absoluteSum = 0.0;
				// Only a present, unlocked point sets lastPoints for this series and starts the
				// stack total.
				if (point != null && !point.GetLocked())
				{
					lastPoints[seriesIndex] = point;
					total = point.GetMargin();
					for (int below = 0; below < seriesIndex; below++)
					{
						ChartElement3 lower = ((ChartSeriesNode)sortedSeries[below]).GetSeriesCollection().GetPoint(pointIndex);
						if (lower != null)
						{
							double lowerValue = lower.GetMargin();
							total += lowerValue;
						}
					}
				}
				for (int other = 0; other < sortedSeries.Count; other++)
				{
					ChartElement3 otherPoint = ((ChartSeriesNode)sortedSeries[other]).GetSeriesCollection().GetPoint(pointIndex);
					// The magnitudes of all series are summed only when the current point is
					// missing or unlocked.
					if (otherPoint != null && (point == null || !point.GetLocked()))
					{
						double otherValue = otherPoint.GetMargin();
						absoluteSum += Math.Abs(otherValue);
					}
				}
				double middle = total - ((point != null) ? point.GetMargin() : 0.0) / 2.0;
				float height;
				float labelHeight;
				if (!percent)
				{
					height = (float)(Math.Abs(total) / (valueAxis.GetMaximum() - valueAxis.GetMinimum()) * chart.GetHeaderText().GetHeight());
					labelHeight = (float)Math.Abs(middle) / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * chart.GetHeaderText().GetHeight();
				}
				else
				{
					if (absoluteSum == 0.0)
					{
						edges.Add(previousEdges[category]);
						continue;
					}
					height = (float)(Math.Abs(total) / absoluteSum / (valueAxis.GetMaximum() - valueAxis.GetMinimum()) * chart.GetHeaderText().GetHeight());
					labelHeight = (float)(Math.Abs(middle) / absoluteSum / (valueAxis.GetMaximum() - valueAxis.GetMinimum()) * chart.GetHeaderText().GetHeight());
				}
				float top;
				float labelY;
				if (!valueAxis.IsReversed())
				{
					if (total <= 0.0)
					{
						top = zeroLine + height;
						labelY = zeroLine + labelHeight;
					}
					else
					{
						top = zeroLine - height;
						labelY = zeroLine - labelHeight;
					}
				}
				else if (total <= 0.0)
				{
					top = zeroLine - height;
					labelY = zeroLine - labelHeight;
				}
				else
				{
					top = zeroLine + height;
					labelY = zeroLine + labelHeight;
				}
				PointF[] edge = GetEdgePoints(chart, x, bandWidth, top, context);
				edges.Add(edge);
				if (point != null && !point.GetLocked() && (!current.AllPointsLoaded() || category == categoryCount - 1))
				{
					PointF labelStart = ChartGeometry.RadialPoint(chart, x, 0f, labelY);
					PointF labelEnd = ChartGeometry.RadialPoint(chart, x, bandWidth, labelY);
					labels.Add(new object[4] { currentIndex, pointIndex, labelStart, labelEnd });
				}
			}
			previousEdges = edges;
			layers.Add(edges);
			elementLists[seriesIndex] = elements;
		}
		DrawStackedRibbons(context, chart, sortedSeries, lastPoints, layers, elementLists);
		return labels;
	}

	/// <summary>
	/// Paints one series' ribbon from edge pairs. Each data point first gets its top edge points,
	/// with the matching bottom ones as overlays. With fewer than two categories, or when no
	/// unlocked point exists, painting stops there. Between categories the ribbon is a box drawn by
	/// DrawRibbonSegment, split where the top line crosses the bottom line, and the long side
	/// follows.
	/// </summary>
	private static void DrawSeriesRibbon(RenderContext context, ChartTitle chart, ChartSeriesNode series, ChartElement3 lastPoint, IList edges, ArrayList elements)
	{
		for (int i = 0; i < elements.Count; i++)
		{
			ChartElement3 element = (ChartElement3)elements[i];
			if (element != null)
			{
				// Edges alternate bottom and top, so category i's bottom is edges[2i] and its top
				// is edges[2i + 1].
				PointF[] topEdge = (PointF[])edges[i * 2 + 1];
				PointF[] bottomEdge = (PointF[])edges[i * 2];
				for (int j = 0; j < topEdge.Length; j++)
				{
					element.GetPoints().Add(topEdge[j]);
					element.GetOverlays().Add(bottomEdge[j]);
				}
			}
		}
		if (edges.Count < 4 || lastPoint == null)
		{
			return;
		}
		// Four polylines are split out, one point per category each: element 0 of an edge is the
		// front point and element 1 the back, for bottom and top.
		int count = edges.Count / 2;
		PointF[] bottomFront = new PointF[count];
		PointF[] bottomBack = new PointF[count];
		PointF[] topFront = new PointF[count];
		PointF[] topBack = new PointF[count];
		DrawingUtils.ProcessPoints(bottomFront);
		DrawingUtils.ProcessPoints(bottomBack);
		DrawingUtils.ProcessPoints(topFront);
		DrawingUtils.ProcessPoints(topBack);
		for (int k = 0; k < edges.Count; k += 2)
		{
			PointF[] bottomEdge = (PointF[])edges[k];
			PointF[] topEdge = (PointF[])edges[k + 1];
			bottomFront[k / 2] = bottomEdge[0];
			bottomBack[k / 2] = bottomEdge[1];
			topFront[k / 2] = topEdge[0];
			topBack[k / 2] = topEdge[1];
		}
		for (int i = 1; i < count; i++)
		{
			PointF[] corners = new PointF[8];
			DrawingUtils.ProcessPoints(corners);
			// When both the front and back top lines cross their bottom lines inside the span, as
			// happens when values pass the origin, the span becomes two boxes meeting at the
			// crossings. Each part's faces are then ordered by its own heights.
			if (TryGetIntersection(bottomFront[i - 1], bottomFront[i], topFront[i - 1], topFront[i], out PointF frontCross))
			{
				if (TryGetIntersection(bottomBack[i - 1], bottomBack[i], topBack[i - 1], topBack[i], out PointF backCross))
				{
					corners[0] = bottomFront[i - 1];
					corners[1] = frontCross;
					corners[2] = backCross;
					corners[3] = bottomBack[i - 1];
					corners[4] = topFront[i - 1];
					corners[5] = frontCross;
					corners[6] = backCross;
					corners[7] = topBack[i - 1];
					DrawRibbonSegment(context, chart, lastPoint, corners);
					corners[0] = frontCross;
					corners[1] = bottomFront[i];
					corners[2] = bottomBack[i];
					corners[3] = backCross;
					corners[4] = frontCross;
					corners[5] = topFront[i];
					corners[6] = topBack[i];
					corners[7] = backCross;
					DrawRibbonSegment(context, chart, lastPoint, corners);
				}
			}
			else
			{
				// Corners 0-3 are the bottom face (front previous, front next, back next, back
				// previous) and corners 4-7 are the top face in the same order.
				corners[0] = bottomFront[i - 1];
				corners[1] = bottomFront[i];
				corners[2] = bottomBack[i];
				corners[3] = bottomBack[i - 1];
				corners[4] = topFront[i - 1];
				corners[5] = topFront[i];
				corners[6] = topBack[i];
				corners[7] = topBack[i - 1];
				DrawRibbonSegment(context, chart, lastPoint, corners);
			}
		}
		// The long side face goes on last, over the segment boxes.
		DrawRibbonSides(context, chart, lastPoint, bottomFront, bottomBack, topFront, topBack);
	}

	/// <summary>
	/// Intersects the lines through two segments by slope and intercept. It reports true only when
	/// the crossing lies strictly inside both segments' X ranges, with both running the same X
	/// direction. Vertical or parallel segments give false. Example: (0,0)-(10,10) and
	/// (0,10)-(10,0) have slopes 1 and -1 and intercepts 0 and 10, so x = 10 / 2 = 5, y = 5, true.
	/// </summary>
	private static bool TryGetIntersection(PointF firstStart, PointF firstEnd, PointF secondStart, PointF secondEnd, out PointF intersection)
	{
		intersection = new PointF(0f, 0f);
		if (firstStart.X != firstEnd.X && secondStart.X != secondEnd.X)
		{
			float firstSlope = (firstStart.Y - firstEnd.Y) / (firstStart.X - firstEnd.X);
			float firstOffset = firstStart.Y - firstSlope * firstStart.X;
			float secondSlope = (secondStart.Y - secondEnd.Y) / (secondStart.X - secondEnd.X);
			float secondOffset = secondStart.Y - secondSlope * secondStart.X;
			if (firstSlope == secondSlope)
			{
				return false;
			}
			// On a false result past this point, intersection still holds the crossing of the
			// lines outside the segments.
			intersection.X = (secondOffset - firstOffset) / (firstSlope - secondSlope);
			intersection.Y = firstSlope * intersection.X + firstOffset;
			// Both alternatives require both segments to run the same way, so a pair running in
			// opposite X directions never counts.
			if ((firstStart.X < intersection.X && firstEnd.X > intersection.X && secondStart.X < intersection.X && secondEnd.X > intersection.X) || (firstStart.X > intersection.X && firstEnd.X < intersection.X && secondStart.X > intersection.X && secondEnd.X < intersection.X))
			{
				return true;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// Paints one box of a ribbon with the given point's formats. Bottom and top faces are filled
	/// with a factor of two thirds and outlined, then the side at the later category with 0.5.
	/// bottomIsLower compares the summed Y of the faces; screen Y grows downward, so true means the
	/// bottom face is lower on screen.
	/// </summary>
	private static void DrawRibbonSegment(RenderContext context, ChartTitle chart, ChartElement3 element, PointF[] corners)
	{
		BrushFactory3 fill = element.GetLineFormat();
		bool bottomIsLower = corners[0].Y + corners[1].Y + corners[2].Y + corners[3].Y > corners[4].Y + corners[5].Y + corners[6].Y + corners[7].Y;
		// With a positive gap the lower face is painted first, otherwise last; the face painted
		// second covers the first where they overlap.
		if (chart.GetGap() > 0)
		{
			if (bottomIsLower)
			{
				GraphicsPath bottomFace = new GraphicsPath();
				bottomFace.AddPolygon(new PointF[4] { corners[0], corners[1], corners[2], corners[3] });
				fill.Fill(bottomFace, 2f / 3f);
				element.GetFillFormat().Draw(bottomFace);
				GraphicsPath topFace = new GraphicsPath();
				topFace.AddPolygon(new PointF[4] { corners[4], corners[5], corners[6], corners[7] });
				fill.Fill(topFace, 2f / 3f);
				element.GetFillFormat().Draw(topFace);
			}
			else
			{
				GraphicsPath topFace = new GraphicsPath();
				topFace.AddPolygon(new PointF[4] { corners[4], corners[5], corners[6], corners[7] });
				fill.Fill(topFace, 2f / 3f);
				element.GetFillFormat().Draw(topFace);
				GraphicsPath bottomFace = new GraphicsPath();
				bottomFace.AddPolygon(new PointF[4] { corners[0], corners[1], corners[2], corners[3] });
				fill.Fill(bottomFace, 2f / 3f);
				element.GetFillFormat().Draw(bottomFace);
			}
		}
		else if (!bottomIsLower)
		{
			GraphicsPath bottomFace = new GraphicsPath();
			bottomFace.AddPolygon(new PointF[4] { corners[0], corners[1], corners[2], corners[3] });
			fill.Fill(bottomFace, 2f / 3f);
			element.GetFillFormat().Draw(bottomFace);
			GraphicsPath topFace = new GraphicsPath();
			topFace.AddPolygon(new PointF[4] { corners[4], corners[5], corners[6], corners[7] });
			fill.Fill(topFace, 2f / 3f);
			element.GetFillFormat().Draw(topFace);
		}
		else
		{
			GraphicsPath topFace = new GraphicsPath();
			topFace.AddPolygon(new PointF[4] { corners[4], corners[5], corners[6], corners[7] });
			fill.Fill(topFace, 2f / 3f);
			element.GetFillFormat().Draw(topFace);
			GraphicsPath bottomFace = new GraphicsPath();
			bottomFace.AddPolygon(new PointF[4] { corners[0], corners[1], corners[2], corners[3] });
			fill.Fill(bottomFace, 2f / 3f);
			element.GetFillFormat().Draw(bottomFace);
		}
		// The rotation ranges tested here together cover every rotation up to 360.
		if (chart.GetRotation() <= 90 || chart.GetRotation() == 360 || (chart.GetRotation() > 90 && chart.GetRotation() <= 180) || (chart.GetRotation() > 180 && chart.GetRotation() <= 270) || (chart.GetRotation() > 270 && chart.GetRotation() < 360))
		{
			GraphicsPath sideFace = new GraphicsPath();
			sideFace.AddPolygon(new PointF[4] { corners[1], corners[2], corners[6], corners[5] });
			fill.Fill(sideFace, 0.5f);
			element.GetFillFormat().Draw(sideFace);
		}
	}

	/// <summary>
	/// Draws the long side face of a ribbon with the point's full fill. Rotations up to 90, 360 and
	/// (270, 360) use the front polylines; (90, 270] uses the back ones. The polygon runs along the
	/// bottom and back along the top; any other rotation draws nothing.
	/// </summary>
	private static void DrawRibbonSides(RenderContext context, ChartTitle chart, ChartElement3 element, PointF[] bottomFront, PointF[] bottomBack, PointF[] topFront, PointF[] topBack)
	{
		BrushFactory3 fill = element.GetLineFormat();
		if (chart.GetRotation() <= 90 || chart.GetRotation() == 360 || (chart.GetRotation() > 270 && chart.GetRotation() < 360))
		{
			PointF[] frontSide = new PointF[bottomFront.Length * 2];
			DrawingUtils.ProcessPoints(frontSide);
			for (int i = 0; i < bottomFront.Length; i++)
			{
				frontSide[i] = bottomFront[i];
				frontSide[frontSide.Length - 1 - i] = topFront[i];
			}
			GraphicsPath frontPath = new GraphicsPath();
			frontPath.AddPolygon(frontSide);
			fill.Fill(frontPath);
			element.GetFillFormat().Draw(frontPath);
			return;
		}
		if ((chart.GetRotation() > 90 && chart.GetRotation() <= 180) || (chart.GetRotation() > 180 && chart.GetRotation() <= 270))
		{
			PointF[] backSide = new PointF[bottomBack.Length * 2];
			DrawingUtils.ProcessPoints(backSide);
			for (int i = 0; i < bottomBack.Length; i++)
			{
				backSide[i] = bottomBack[i];
				backSide[backSide.Length - 1 - i] = topBack[i];
			}
			GraphicsPath backPath = new GraphicsPath();
			backPath.AddPolygon(backSide);
			fill.Fill(backPath);
			element.GetFillFormat().Draw(backPath);
		}
	}

	private static PointF[] GetEdgePoints(ChartTitle chart, float center, float width, float level, RenderContext context)
	{
		PointF[] points = new PointF[2];
		DrawingUtils.ProcessPoints(points);
		float middle = chart.GetHeaderText().GetCenterX();
		float span;
		if (center <= middle)
		{
			span = 2f * (middle - center);
			points[0] = ChartGeometry.RotatedCornerPoint(chart, level, span, width, 0);
			points[1] = ChartGeometry.RotatedCornerPoint(chart, level, span, width, 3);
		}
		else
		{
			span = 2f * (center - middle);
			points[0] = ChartGeometry.RotatedCornerPoint(chart, level, span, width, 1);
			points[1] = ChartGeometry.RotatedCornerPoint(chart, level, span, width, 2);
		}
		return points;
	}

	/// <summary>
	/// Paints the slabs built by BuildColumnSegments and BuildBarSegments. layers[0] is the base
	/// row and layers[k] is the top of sorted series k - 1; elementLists[k] holds series k's points
	/// by category. It records geometry on each point, draws the top face of the topmost series,
	/// then the end faces and long sides of every layer.
	/// </summary>
	private static void DrawStackedRibbons(RenderContext context, ChartTitle chart, IList seriesList, ChartElement3[] lastPoints, IList layers, ArrayList[] elementLists)
	{
		for (int seriesIndex = 0; seriesIndex < elementLists.Length; seriesIndex++)
		{
			ArrayList elements = elementLists[seriesIndex];
			// Every point's overlay comes from the base row, not from the row beneath it.
			IList topEdges = (IList)layers[seriesIndex + 1];
			IList baseEdges = (IList)layers[0];
			for (int i = 0; i < elements.Count; i++)
			{
				ChartElement3 element = (ChartElement3)elements[i];
				if (element == null)
				{
					continue;
				}
				PointF[] topEdge = (PointF[])topEdges[i];
				PointF[] baseEdge = (PointF[])baseEdges[i];
				for (int j = 0; j < topEdge.Length; j++)
				{
					element.GetPoints().Add(topEdge[j]);
					element.GetOverlays().Add(baseEdge[j]);
				}
			}
		}
		// With only the base row there is no slab to draw.
		if (layers.Count < 2)
		{
			return;
		}
		IList baseLayer = (IList)layers[0];
		// Only the topmost series gets top faces, filled with its GetDataLabels brush.
		ChartSeriesNode series = (ChartSeriesNode)seriesList[seriesList.Count - 1];
		BrushFactory3 fill = series.GetDataLabels();
		IList topLayer = (IList)layers[layers.Count - 1];
		for (int i = 1; i < baseLayer.Count; i++)
		{
			// A negative gap skips every top face.
			if (chart.GetGap() < 0)
			{
				continue;
			}
			int lastLayer = layers.Count - 1;
			bool crosses = TryGetEdgeIntersections(topLayer, baseLayer, i, out PointF[] crossing);
			// On a normal value axis, the top face between categories i-1 and i is drawn only when
			// the top row is at or above the base at both ends.
			if (!chart.GetTitleAxis().IsReversed())
			{
				if (IsFirstEdgeAbove(topLayer, baseLayer, i))
				{
					IList edges = (IList)layers[lastLayer];
					PointF[] face = new PointF[4];
					DrawingUtils.ProcessPoints(face);
					PointF[] edge = (PointF[])edges[i - 1];
					face[0] = edge[0];
					face[1] = edge[1];
					edge = (PointF[])edges[i];
					face[2] = edge[1];
					face[3] = edge[0];
					GraphicsPath topFace = new GraphicsPath();
					topFace.AddPolygon(face);
					fill.Fill(topFace, 2f / 3f);
					series.GetBorder().Draw(topFace);
				}
			}
			else if (crosses)
			{
				IList edges = (IList)layers[lastLayer];
				PointF[] face = new PointF[4];
				DrawingUtils.ProcessPoints(face);
				PointF[] edge = (PointF[])edges[i - 1];
				if (crossing[0].Y >= edge[0].Y)
				{
					PointF[] baseEdge = (PointF[])baseLayer[i - 1];
					face[0] = baseEdge[0];
					face[1] = baseEdge[1];
					face[2] = crossing[1];
					face[3] = crossing[0];
					GraphicsPath leftFace = new GraphicsPath();
					leftFace.AddPolygon(face);
					fill.Fill(leftFace, 2f / 3f);
					series.GetBorder().Draw(leftFace);
				}
				else
				{
					face[0] = edge[0];
					face[1] = edge[1];
					face[2] = crossing[1];
					face[3] = crossing[0];
					GraphicsPath leftFace = new GraphicsPath();
					leftFace.AddPolygon(face);
					fill.Fill(leftFace, 2f / 3f);
					series.GetBorder().Draw(leftFace);
				}
				edge = (PointF[])edges[i];
				if (crossing[0].Y >= edge[0].Y)
				{
					PointF[] baseEdge = (PointF[])baseLayer[i];
					face[0] = baseEdge[0];
					face[1] = baseEdge[1];
					face[2] = crossing[1];
					face[3] = crossing[0];
					GraphicsPath rightFace = new GraphicsPath();
					rightFace.AddPolygon(face);
					fill.Fill(rightFace, 2f / 3f);
					series.GetBorder().Draw(rightFace);
				}
				else
				{
					face[0] = edge[0];
					face[1] = edge[1];
					face[2] = crossing[1];
					face[3] = crossing[0];
					GraphicsPath rightFace = new GraphicsPath();
					rightFace.AddPolygon(face);
					fill.Fill(rightFace, 2f / 3f);
					series.GetBorder().Draw(rightFace);
				}
			}
		}
		for (int layer = 1; layer < layers.Count; layer++)
		{
			series = (ChartSeriesNode)seriesList[layer - 1];
			fill = series.GetDataLabels();
			IList lowerEdges = (IList)layers[layer - 1];
			IList upperEdges = (IList)layers[layer];
			PointF[] lowerEdge;
			PointF[] upperEdge;
			// End faces close each layer at the last category for rotations up to 180 and at the
			// first beyond that. They span from the row below up to this row with a factor of 0.5.
			if (chart.GetRotation() <= 180)
			{
				lowerEdge = (PointF[])lowerEdges[lowerEdges.Count - 1];
				upperEdge = (PointF[])upperEdges[upperEdges.Count - 1];
			}
			else
			{
				lowerEdge = (PointF[])lowerEdges[0];
				upperEdge = (PointF[])upperEdges[0];
			}
			GraphicsPath endFace = new GraphicsPath();
			endFace.AddPolygon(new PointF[4]
			{
				lowerEdge[0],
				lowerEdge[1],
				upperEdge[1],
				upperEdge[0]
			});
			fill.Fill(endFace, 0.5f);
			series.GetBorder().Draw(endFace);
		}
		for (int layer = 1; layer < layers.Count; layer++)
		{
			series = (ChartSeriesNode)seriesList[layer - 1];
			fill = series.GetDataLabels();
			IList lowerEdges = (IList)layers[layer - 1];
			IList upperEdges = (IList)layers[layer];
			// side holds the lower row forward from the start and the upper row from the end, so
			// the polygon closes back along the top. Front points are used for rotations up to 90,
			// 360 and (270, 360), back points otherwise.
			int length = upperEdges.Count * 2;
			PointF[] side = new PointF[length];
			DrawingUtils.ProcessPoints(side);
			for (int i = 0; i < lowerEdges.Count; i++)
			{
				PointF[] lowerEdge = (PointF[])lowerEdges[i];
				PointF[] upperEdge = (PointF[])upperEdges[i];
				if (chart.GetRotation() <= 90 || chart.GetRotation() == 360 || (chart.GetRotation() > 270 && chart.GetRotation() < 360))
				{
					side[i] = lowerEdge[0];
					side[length - i - 1] = upperEdge[0];
				}
				else
				{
					side[i] = lowerEdge[1];
					side[length - i - 1] = upperEdge[1];
				}
			}
			GraphicsPath sidePath = new GraphicsPath();
			sidePath.AddPolygon(side);
			fill.Fill(sidePath);
			series.GetBorder().Draw(sidePath);
		}
	}

	/// <summary>
	/// Compares the front points of two rows at positions index-1 and index. It returns true when
	/// the first row's Y is less than or equal at both, meaning on or above on screen.
	/// </summary>
	private static bool IsFirstEdgeAbove(IList first, IList second, int index)
	{
		PointF firstStart = ((PointF[])first[index - 1])[0];
		PointF firstEnd = ((PointF[])first[index])[0];
		PointF secondStart = ((PointF[])second[index - 1])[0];
		PointF secondEnd = ((PointF[])second[index])[0];
		if (firstStart.Y <= secondStart.Y && firstEnd.Y <= secondEnd.Y)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Intersects the front lines and the back lines of two rows over the span from index-1 to
	/// index. Only the front result is returned; intersections[1] holds whatever TryGetIntersection
	/// left for the back pair.
	/// </summary>
	private static bool TryGetEdgeIntersections(IList first, IList second, int index, out PointF[] intersections)
	{
		PointF frontStart = ((PointF[])first[index - 1])[0];
		PointF frontEnd = ((PointF[])first[index])[0];
		PointF otherStart = ((PointF[])second[index - 1])[0];
		PointF otherEnd = ((PointF[])second[index])[0];
		bool result = TryGetIntersection(frontStart, frontEnd, otherStart, otherEnd, out PointF frontCross);
		PointF backStart = ((PointF[])first[index - 1])[1];
		frontEnd = ((PointF[])first[index])[1];
		otherStart = ((PointF[])second[index - 1])[1];
		otherEnd = ((PointF[])second[index])[1];
		TryGetIntersection(backStart, frontEnd, otherStart, otherEnd, out PointF backCross);
		intersections = new PointF[2];
		DrawingUtils.ProcessPoints(intersections);
		intersections[0] = frontCross;
		intersections[1] = backCross;
		return result;
	}
}
