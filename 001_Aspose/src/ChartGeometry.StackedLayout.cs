/*
 * Lays out stacked charts in pixel space inside a plot rectangle. LayoutStackedSeries places line
 * points along a date-based category axis, sets data-label anchors and, across related line
 * series, builds high-low lines, drop lines and up-down bars. LayoutStackedBars turns stacked
 * column values into clipped bar rectangles and passes date category axes to LayoutClusteredBars.
 * Each layout method picks its axes by the series' axis group, uses log units for the value range
 * on a logarithmic axis, and divides the plot width into equal category steps. Each returns label
 * entries as object arrays; InsertSortedPoint inserts a point into an X-ordered list that may hold
 * null gaps.
 */
using System;
using System.Collections;
using System.Drawing;

internal partial struct ChartGeometry
{
	/// <summary>
	/// Walks every point index of each series that takes part and converts category and value to a
	/// PointF, with baseline as the Y of baseValue. When measureOnly is true, only data-label
	/// anchors are set and null is returned. Otherwise it also collects line points and high-low,
	/// drop-line and up-down-bar geometry, and returns entries {series index, point index, PointF,
	/// category axis} for labelled points of this series.
	/// </summary>
	internal static ArrayList LayoutStackedSeries(RenderContext context, ChartSeriesNode series, Rectangle plotArea, float baseline, double baseValue, bool measureOnly)
	{
		ChartTitle chart = series.GetHost();
		ChartAxisScale categoryAxis;
		ChartAxisScale valueAxis;
		IndexList labelIndices;
		ChartType2[] lineKinds = new ChartType2[] { ChartType2.Line, ChartType2.LineWithMarkers };
		FormatConditionList canvas = chart.GetCanvas();
		float gapRatio = series.GetOpacity() / 100f;
		AxisGroup axisGroup = series.GetAxisGroup();
		// On the primary group, the canvas isSorted flag decides both the category axis and
		// whether label indices come from the reverse or the ordered item list; the secondary
		// group always uses the secondary axis with reverse items.
		if (axisGroup == AxisGroup.Primary)
		{
			if (chart.GetCanvas().isSorted)
			{
				categoryAxis = chart.GetSecondaryAxis();
				labelIndices = AxisTickCalculator.CollectLabelIndices(chart.GetCanvas().GetReverseItems(), chart.IsEnabledFlag());
			}
			else
			{
				categoryAxis = chart.GetPrimaryAxis();
				labelIndices = AxisTickCalculator.CollectLabelIndices(chart.GetCanvas().GetOrderedItems(), chart.IsEnabledFlag());
			}
			valueAxis = chart.GetTitleAxis();
		}
		else
		{
			categoryAxis = chart.GetSecondaryAxis();
			valueAxis = chart.GetValueAxis();
			labelIndices = AxisTickCalculator.CollectLabelIndices(chart.GetCanvas().GetReverseItems(), chart.IsEnabledFlag());
		}
		// On a logarithmic axis the range and baseValue are all taken into log units, so the
		// subtraction and division below scale linearly in that space.
		double maxValue = (valueAxis.IsLogarithmic() ? valueAxis.ToLogValue(valueAxis.GetMaxValue()) : valueAxis.GetMaxValue());
		double minValue = (valueAxis.IsLogarithmic() ? valueAxis.ToLogValue(valueAxis.GetMinValue()) : valueAxis.GetMinValue());
		baseValue = (valueAxis.IsLogarithmic() ? valueAxis.ToLogValue(baseValue) : baseValue);
		bool hasDropLines = series.HasDropLines();
		LineStyle dropLines = series.GetDropLines();
		LineStyle highLowLines = series.GetHighLowLines();
		ChartLabelElement categoryBars = series.GetCategoryAxis();
		ChartLabelElement valueBars = series.GetValueAxis();
		// The loop bound comes from the label-index count, not from the series' own point count;
		// GetItem is asked for every index up to it.
		int pointCount = labelIndices.GetCount();
		AxisScale baseUnit = categoryAxis.GetBaseUnit();
		int minCategory = (int)categoryAxis.GetMinValue();
		int maxCategory = (int)categoryAxis.GetMaxValue();
		float categoryCount = 0f;
		// Between-category axes get one extra slot so points sit in slot centres. Example: a
		// DateDifference of 9 gives 10 slots here, or 9 in the other branch (9.5 with
		// addHalfCategory); a 900 px plot then gives a step of 90 or 100.
		if (categoryAxis.IsBetweenCategories() || chart.IsLegendVisible())
		{
			categoryCount = AxisPainter.DateDifference(baseUnit, maxCategory, minCategory, chart.IsEnabledFlag()) + 1;
		}
		else
		{
			categoryCount = AxisPainter.DateDifference(baseUnit, maxCategory, minCategory, chart.IsEnabledFlag());
			// A zero span would divide the width by zero at the step computation, so it is raised
			// to one slot.
			if (categoryCount == 0f)
			{
				categoryCount = 1f;
			}
			if (categoryAxis.addHalfCategory)
			{
				categoryCount += 0.5f;
			}
		}
		double step = (double)plotArea.Width / (double)categoryCount;
		double periodWidth = 0.0;
		ArrayList labels = new ArrayList();
		ArrayList linePoints = new ArrayList();
		ArrayList seriesPoints = new ArrayList();
		IList seriesList = new ArrayList();
		// High-low lines and up-down bars join points of several series, so all line and
		// line-with-marker series on the same axis group are laid out together. When IsClipped2 is
		// true, or neither feature is on, only this series is used.
		if (!chart.IsClipped2() && (series.HasHighLowLines() || series.HasUpDownBars()))
		{
			seriesList = canvas.SelectByKinds(axisGroup, lineKinds);
		}
		else
		{
			seriesList.Add(series);
		}
		for (int seriesPosition = 0; seriesPosition < seriesList.Count; seriesPosition++)
		{
			ChartSeriesNode current = (ChartSeriesNode)seriesList[seriesPosition];
			int seriesIndex = current.GetIndex();
			if (!chart.IsClipped2() || current.Equals(series))
			{
				ArrayList seriesPointList = new ArrayList();
				// removedIndices tracks slots of missing points and hiddenIndices slots of locked
				// points; both go to ClearRemovedEntries once the series is done.
				IndexList removedIndices = new IndexList();
				IndexList hiddenIndices = new IndexList();
				for (int i = 0; i < pointCount; i++)
				{
					ChartElement3 point = current.GetSeriesCollection().GetItem(i);
					if (point != null)
					{
						int category = (int)point.GetAngle();
						int originalCategory = category;
						// The category is truncated to the start of its base-unit period and
						// counted in base units from the axis minimum. Example: offset 3 with a
						// step of 90 gives xOffset 270, plus 45 when points are centred between
						// categories.
						category = AxisPainter.TruncateToPeriodStart(baseUnit, category, chart.IsEnabledFlag());
						int categoryOffset = AxisPainter.DateDifference(baseUnit, category, minCategory, chart.IsEnabledFlag());
						double xOffset = step * (double)categoryOffset;
						// periodWidth is the pixel width of one major unit starting at this
						// category. It is overwritten for each non-null point, so the up-down bar
						// width below uses the value from the last one processed.
						periodWidth = step * (double)AxisPainter.DateDifference(baseUnit, AxisPainter.AddDateInterval(categoryAxis.GetBaseUnit(), categoryAxis.GetMajorUnitScale(), (int)categoryAxis.GetMajorUnit(), category, chart.IsEnabledFlag()), category, chart.IsEnabledFlag());
						if (categoryAxis.IsBetweenCategories() || chart.IsLegendVisible())
						{
							xOffset += (float)(step / 2.0);
						}
						// Categories above this bound are placed at the horizontal centre of the
						// plot area instead.
						if ((double)category > 2958466.0)
						{
							xOffset = plotArea.Width / 2;
						}
						double pointX = 0.0;
						pointX = ((!categoryAxis.IsReversed()) ? ((double)plotArea.X + xOffset) : ((double)plotArea.X + (double)plotArea.Width - xOffset));
						double pointY = baseline;
						double value = point.GetMargin();
						// Example: value 30, baseValue 0, range 0 to 100 and a 200 px plot give 60
						// px above the baseline.
						double valueHeight = (value - baseValue) / (maxValue - minValue) * (double)plotArea.Height;
						// Clamps to ten plot heights either way, e.g. ±2000 px for a 200 px plot,
						// so values far outside the axis range do not yield huge coordinates.
						valueHeight = Math.Max((double)(-plotArea.Height * 10), Math.Min(valueHeight, (double)(plotArea.Height * 10)));
						DataLabel dataLabel = series.GetFillFormat();
						// Anchors are set only for this series' own points, when the label display
						// type is not None and GetEnabled and GetLocked are both false. This runs
						// in measureOnly mode as well.
						if (dataLabel != null && current.Equals(series) && dataLabel.GetDisplayType() != Alignment.None && !point.GetEnabled() && !point.GetLocked())
						{
							PointF anchor = new PointF((float)pointX, baseline);
							double lowerValue = 0.0;
							double upperValue = 0.0;
							float lowerExtent = 0f;
							float upperExtent = 0f;
							ErrorBarDrawer.ComputeValueRange(valueAxis, dataLabel, value, i, series.GetSeriesCollection(), pointCount, ref lowerValue, ref upperValue);
							// On a linear axis the lower and upper values scale straight to pixel
							// extents. On a log axis they are treated as positions, and each
							// extent is the pixel distance between them and the scaled value.
							if (!valueAxis.IsLogarithmic())
							{
								lowerExtent = (float)lowerValue / (float)(maxValue - minValue) * plotArea.Height;
								upperExtent = (float)upperValue / (float)(maxValue - minValue) * plotArea.Height;
							}
							else
							{
								float scaledValue = (float)value / (float)(maxValue - minValue) * (float)plotArea.Height;
								lowerExtent = scaledValue - (float)lowerValue / (float)(maxValue - minValue) * (float)plotArea.Height;
								upperExtent = (float)upperValue / (float)(maxValue - minValue) * (float)plotArea.Height - scaledValue;
							}
							// Screen Y grows downward, so a non-reversed axis moves upward by
							// subtracting the height.
							if (!valueAxis.IsReversed())
							{
								anchor.Y -= (float)valueHeight;
							}
							else
							{
								anchor.Y += (float)valueHeight;
							}
							dataLabel.SetAnchor(anchor, lowerExtent, upperExtent);
						}
						if (!measureOnly)
						{
							if (!valueAxis.IsReversed())
							{
								pointY -= valueHeight;
							}
							else
							{
								pointY += valueHeight;
							}
							PointF item = new PointF((float)pointX, (float)pointY);
							// Locked points keep their slot in the ordered list but are recorded
							// as hidden, and they add a null to linePoints so later consumers keep
							// index alignment.
							if (point.GetLocked())
							{
								hiddenIndices.Add(i);
							}
							GeometryHelpers.InsertPointOrdered(item, seriesPointList, removedIndices, i, categoryAxis.IsReversed());
							if (current.Equals(series))
							{
								if (!point.GetLocked())
								{
									linePoints.Add(item);
								}
								else
								{
									linePoints.Add(null);
								}
								object[] labelInfo = new object[4]
								{
									seriesIndex,
									i,
									item,
									categoryAxis
								};
								// A label is kept only for an unlocked point whose value is inside
								// the axis range and whose category lies within the axis bounds.
								// The upper bound is widened slightly by GetSpacingFactor.
								float spacingFactor = GetSpacingFactor(category, maxCategory);
								if (!point.GetLocked() && IsValueInRange(point, maxValue, minValue) && originalCategory >= minCategory && category <= maxCategory * spacingFactor)
								{
									labels.Add(labelInfo);
								}
							}
						}
					}
					else
					{
						// Missing points still take a slot: at the front on a reversed axis, at
						// the end otherwise. This keeps the list in drawing order; the index is
						// recorded so ClearRemovedEntries can handle the gap.
						if (categoryAxis.IsReversed())
						{
							seriesPointList.Insert(0, null);
							removedIndices.Insert(0, i);
						}
						else
						{
							seriesPointList.Add(null);
							removedIndices.Add(i);
						}
						if (current.Equals(series))
						{
							linePoints.Add(null);
						}
					}
				}
				GeometryHelpers.ClearRemovedEntries(seriesPointList, removedIndices, hiddenIndices);
				if (current.Equals(series))
				{
					// Only the series being laid out draws its lines; other collected series just
					// supply positions for the shared features below.
					DrawSeriesLines(context, series, seriesPointList, removedIndices, plotArea);
				}
				seriesPoints.Add(seriesPointList);
			}
		}
		// In measure mode the caller gets null; only the label anchors set above are meaningful.
		if (measureOnly)
		{
			return null;
		}
		if (!chart.IsClipped2())
		{
			LinePlotter.UpdatePointPositions(context, series, (IList)linePoints, plotArea);
		}
		if (!chart.IsClipped2() && (series.HasHighLowLines() || series.HasDropLines() || series.HasUpDownBars()))
		{
			// For each point index, scans the collected series to find the vertical extent and the
			// first and last series' positions at that index.
			for (int j = 0; j < pointCount; j++)
			{
				bool hasHigh = false;
				bool hasLow = false;
				float highY = 0f;
				float lowY = 0f;
				float pointX = 0f;
				bool hasFirst = false;
				bool hasLast = false;
				float firstY = 0f;
				float lastY = 0f;
				for (int k = 0; k < seriesPoints.Count; k++)
				{
					ArrayList pointList = (ArrayList)seriesPoints[k];
					ChartElement3 point = ((ChartSeriesNode)seriesList[k]).GetSeriesCollection().GetItem(j);
					// Points whose GetPrintable or IsTagMatch returns true do not count toward any
					// shared feature.
					if (point != null && (point.GetPrintable() || point.IsTagMatch()))
					{
						continue;
					}
					if (pointList.Count > j && pointList[j] != null)
					{
						PointF location = (PointF)pointList[j];
						pointX = location.X;
						// highY ends as the largest screen Y and lowY as the smallest. Example: Y
						// values 50, 80, 30 give high=low=50, then high 80 and low 50, then low
						// 30. A single point leaves hasLow false, so no high-low line is drawn.
						if (!hasHigh)
						{
							highY = location.Y;
							lowY = location.Y;
							hasHigh = true;
						}
						else if (!hasLow)
						{
							if (highY < location.Y)
							{
								lowY = highY;
								highY = location.Y;
								hasLow = true;
							}
							else
							{
								lowY = location.Y;
								hasLow = true;
							}
						}
						else
						{
							if (highY < location.Y)
							{
								highY = location.Y;
							}
							if (lowY > location.Y)
							{
								lowY = location.Y;
							}
						}
						// The first series sets firstY and the last sets lastY. With only one
						// collected series, hasLast is never set and no up-down bar is built.
						if (k == 0)
						{
							firstY = location.Y;
							hasFirst = true;
						}
						else if (k == seriesPoints.Count - 1)
						{
							lastY = location.Y;
							hasLast = true;
						}
					}
				}
				// The lines are added only while laying out the last series in the group, so each
				// point gets them on one pass rather than on every series' pass.
				if (series.Equals(seriesList[seriesList.Count - 1]))
				{
					if (series.HasHighLowLines() & hasHigh & hasLow)
					{
						highLowLines.AddLine(pointX, highY, pointX, lowY);
					}
					else if (hasDropLines & hasHigh)
					{
						dropLines.AddLine(pointX, lowY, pointX, baseline);
					}
				}
				if (!series.HasUpDownBars() || !(hasFirst & hasLast))
				{
					continue;
				}
				// Example: periodWidth 90 and gapRatio 1.5 give 90 / 2.5 = 36 px.
				int barWidth = (int)(periodWidth / (1f + gapRatio));
				RectangleF rectangleF = default(RectangleF);
				// The rectangle always spans from the smaller Y to the larger. valueBars are used
				// when the first series sits at or above the last on screen, categoryBars
				// otherwise.
				if (firstY <= lastY)
				{
					rectangleF.Width = barWidth;
					rectangleF.Height = lastY - firstY;
					rectangleF.X = pointX - rectangleF.Width / 2f;
					rectangleF.Y = firstY;
					ApplyPlotAreaBounds(context, valueBars, rectangleF);
				}
				else
				{
					rectangleF.Width = barWidth;
					rectangleF.Height = firstY - lastY;
					rectangleF.X = pointX - rectangleF.Width / 2f;
					rectangleF.Y = lastY;
					ApplyPlotAreaBounds(context, categoryBars, rectangleF);
				}
			}
		}
		return labels;
	}

	/// <summary>
	/// Returns 1.0002 only when the category is past maxCategory and above 40000; otherwise it
	/// returns 1. Example: maxCategory 45000 lets categories up to 45009 pass the label check.
	/// </summary>
	private static float GetSpacingFactor(int category, int maxCategory)
	{
		float result = 1f;
		if (maxCategory < category && category > 40000)
		{
			result = 1.0002f;
		}
		return result;
	}

	/// <summary>
	/// Inserts item among the entries from start to end inclusive so the non-null X values stay
	/// ascending, skipping null gaps. An item with X equal to an existing point goes after it.
	/// start and end must be valid indices with start no greater than end.
	/// </summary>
	private static void InsertSortedPoint(PointF item, int start, int end, ArrayList points)
	{
		int span = end - start;
		switch (span)
		{
		// Single slot: an empty slot or an item at or right of the point goes after end (appended
		// when end is last); otherwise it goes before start.
		case 0:
			if (points[start] == null)
			{
				if (end == points.Count - 1)
				{
					points.Add(item);
				}
				else
				{
					points.Insert(end + 1, item);
				}
				return;
			}
			{
				PointF startPoint = (PointF)points[start];
				if (!(item.X >= startPoint.X))
				{
					points.Insert(start, item);
				}
				else if (end == points.Count - 1)
				{
					points.Add(item);
				}
				else
				{
					points.Insert(end + 1, item);
				}
				break;
			}
		// Two slots: a null at either end narrows the range to the other slot. Otherwise the item
		// goes before start, between the two, or after end by comparing X.
		case 1:
			if (points[start] == null)
			{
				InsertSortedPoint(item, start + 1, end, points);
			}
			else if (points[end] == null)
			{
				InsertSortedPoint(item, start, end - 1, points);
			}
			else
			{
				PointF startPoint = (PointF)points[start];
				PointF endPoint = (PointF)points[end];
				if (!(item.X >= endPoint.X))
				{
					if (!(item.X >= startPoint.X))
					{
						points.Insert(start, item);
					}
					else
					{
						points.Insert(end, item);
					}
				}
				else if (end == points.Count - 1)
				{
					points.Add(item);
				}
				else
				{
					points.Insert(end + 1, item);
				}
			}
			break;
		default:
			{
				// Shrinks the range past null ends. Once both bounds meet, the single-slot case
				// decides the position.
				while (points[start] == null)
				{
					start++;
					if (start == end)
					{
						InsertSortedPoint(item, start, end, points);
						return;
					}
				}
				while (points[end] == null)
				{
					end--;
					if (start == end)
					{
						InsertSortedPoint(item, start, end, points);
						return;
					}
				}
				// After trimming, both bound slots hold points, which the scans below rely on.
				PointF startPoint = (PointF)points[start];
				PointF endPoint = (PointF)points[end];
				// An item at or right of the last point goes after end; one left of the first
				// point goes at start.
				if (!(item.X >= endPoint.X))
				{
					if (!(item.X >= startPoint.X))
					{
						points.Insert(start, item);
						break;
					}
					// Probes around the middle. The upward scan stops by end at the latest and the
					// downward scan by start, because both bound slots are non-null.
					int middle = (end + start) / 2;
					int upper = middle;
					while (points[upper] == null)
					{
						upper++;
					}
					if (upper < end)
					{
						PointF upperPoint = (PointF)points[upper];
						// Right of the upper probe: insert just before end when they are adjacent,
						// otherwise recurse into the slots strictly between them.
						if (item.X >= upperPoint.X)
						{
							if (end - upper == 1)
							{
								points.Insert(end, item);
								break;
							}
							InsertSortedPoint(item, upper + 1, end - 1, points);
							break;
						}
					}
					int lower = middle;
					while (points[lower] == null)
					{
						lower--;
					}
					if (lower > start)
					{
						PointF lowerPoint = (PointF)points[lower];
						// Right of the lower probe means the item goes right after it; otherwise
						// it goes at the probe when it is next to start, or the search recurses
						// between start and the probe.
						if (item.X >= lowerPoint.X)
						{
							points.Insert(lower + 1, item);
							break;
						}
						if (middle - start == 1)
						{
							points.Insert(lower, item);
							break;
						}
						InsertSortedPoint(item, start + 1, lower - 1, points);
						break;
					}
					// When both probes landed on the bounds, the item lies between start and end
					// and goes before end.
					if (upper == end && lower == start)
					{
						points.Insert(end, item);
					}
				}
				else if (end == points.Count - 1)
				{
					points.Add(item);
				}
				else
				{
					points.Insert(end + 1, item);
				}
				break;
			}
		}
	}

	/// <summary>
	/// Builds one rectangle per point of a stacked column series on a non-date category axis. Each
	/// rectangle is stacked on same-sign values of the stacked series before it, clipped to the
	/// plot area and drawn. Label entries {series index, point index, rectangle, category axis,
	/// isAbove} are returned. Returns an empty list when the series is not among the stacked
	/// columns of its axis group.
	/// </summary>
	internal static ArrayList LayoutStackedBars(RenderContext context, ChartSeriesNode series, Rectangle plotArea, int categoryCount)
	{
		ArrayList labels = new ArrayList();
		ChartTitle chart = series.GetHost();
		ChartType2 stackedKind = ChartType2.StackedColumn;
		FormatConditionList canvas = chart.GetCanvas();
		int seriesTotal = canvas.Count;
		AxisGroup axisGroup = series.GetAxisGroup();
		ChartAxisScale categoryAxis;
		ChartAxisScale valueAxis;
		int seriesCount;
		if (axisGroup == AxisGroup.Primary)
		{
			categoryAxis = chart.GetPrimaryAxis();
			valueAxis = chart.GetTitleAxis();
			seriesCount = canvas.CountByKind(AxisGroup.Primary, stackedKind);
		}
		else
		{
			categoryAxis = chart.GetSecondaryAxis();
			valueAxis = chart.GetValueAxis();
			seriesCount = canvas.CountByKind(AxisGroup.Secondary, stackedKind);
		}
		// Date category axes need date-based positions, so they use LayoutClusteredBars instead.
		if (categoryAxis.GetAxisKind() == AxisKind.Date)
		{
			return LayoutClusteredBars(context, series, plotArea);
		}
		double maxValue = (valueAxis.IsLogarithmic() ? valueAxis.ToLogValue(valueAxis.GetMaxValue()) : valueAxis.GetMaxValue());
		double minValue = (valueAxis.IsLogarithmic() ? valueAxis.ToLogValue(valueAxis.GetMinValue()) : valueAxis.GetMinValue());
		float zeroLine = 0f;
		// zeroLine is the screen Y of value 0 from the raw axis range, even on a log axis.
		// Example: range -50 to 100, plot Y 10 and height 300 give 10 + 100/150 × 300 = 210.
		zeroLine = (valueAxis.IsReversed() ? ((float)plotArea.Bottom - (float)valueAxis.GetMaxValue() / (float)(valueAxis.GetMaxValue() - valueAxis.GetMinValue()) * (float)plotArea.Height) : ((float)plotArea.Y + (float)valueAxis.GetMaxValue() / (float)(valueAxis.GetMaxValue() - valueAxis.GetMinValue()) * (float)plotArea.Height));
		float overlap = series.GetBarGap() / 100f;
		float gapWidth = series.GetOpacity() / 100f;
		float slotCount = 0f;
		int lastCategory = categoryCount;
		// A fixed axis maximum replaces categoryCount, and for the Grouped setting the ordered
		// item count replaces both.
		if (categoryAxis.hasFixedMaximum)
		{
			lastCategory = (int)categoryAxis.GetMaxValue();
			if (chart.GetCanvas().GetSettings() == AxisKind4.Grouped)
			{
				lastCategory = chart.GetCanvas().GetOrderedItems().Count;
			}
		}
		if (categoryAxis.IsBetweenCategories() || chart.IsLegendVisible())
		{
			slotCount = lastCategory;
		}
		else
		{
			slotCount = lastCategory - 1;
			if (slotCount == 0f)
			{
				slotCount = 1f;
			}
			if (categoryAxis.addHalfCategory)
			{
				slotCount += 0.5f;
			}
		}
		double step = (double)plotArea.Width / (double)slotCount;
		float stackOffset = 0f;
		IList stackSeries = canvas.SelectByKind(axisGroup, stackedKind);
		// stackIndex is this series' position among the stacked columns of its axis group. It sets
		// both the horizontal offset and how many earlier series are added under it.
		int stackIndex = canvas.IndexOfWithKind(series, axisGroup, stackedKind);
		if (stackIndex == -1)
		{
			return labels;
		}
		int seriesIndex = series.GetIndex();
		DataPointCollection points = series.GetSeriesCollection();
		bool isThin = false;
		// isThin marks a single stacked series whose smallest value would scale below one pixel;
		// such bars get extra padding when drawn.
		if (points.GetSmallestValue() / (valueAxis.GetMaxValue() - valueAxis.GetMinValue()) * (double)plotArea.Height < 1.0 && stackSeries.Count == 1)
		{
			isThin = true;
		}
		ArrayList connectorState = new ArrayList();
		for (int i = 0; i < points.Count; i++)
		{
			ChartElement3 point = points.GetItem(i);
			// Example: step 100, two series, overlap 1 and gapWidth 1.5 give 100 / (2 - 1 + 1.5) =
			// 40 px. The offset per series is then 0, so all stacked series share the same X, and
			// barX = 100·i + 30.
			float barWidth = (float)step / (seriesCount - overlap * (seriesCount - 1) + gapWidth);
			float overlapWidth = barWidth * overlap;
			float gapSize = barWidth * gapWidth;
			stackOffset = stackIndex * (barWidth - overlapWidth);
			float barX = (float)step * i + gapSize / 2f + stackOffset;
			if (!categoryAxis.IsBetweenCategories() && !chart.IsLegendVisible())
			{
				barX -= (float)(step / 2.0);
			}
			if (categoryAxis.IsReversed())
			{
				barX = plotArea.X + plotArea.Width - barX - barWidth;
			}
			else
			{
				barX = plotArea.X + barX;
			}
			ArrayList connectorRects = new ArrayList();
			if (point != null)
			{
				// On a log axis the value comes from the point tag instead of GetMargin, here and
				// for the earlier series.
				double value = point.GetMargin();
				if (valueAxis.IsLogarithmic())
				{
					value = Convert.ToDouble(point.GetTag());
				}
				double stackTotal = value;
				double stackBelow = 0.0;
				// Positive values stack only on earlier positive values, and negative ones on
				// earlier non-positive values. Example: earlier 20 and this 30 give stackTotal 50
				// and stackBelow 20.
				if (value >= 0.0)
				{
					for (int j = 0; j < stackIndex; j++)
					{
						ChartElement3 other = ((ChartSeriesNode)stackSeries[j]).GetSeriesCollection().GetItem(i);
						if (other == null)
						{
							continue;
						}
						double otherValue = other.GetMargin();
						if (valueAxis.IsLogarithmic())
						{
							otherValue = Convert.ToDouble(other.GetTag());
						}
						if (otherValue > 0.0)
						{
							stackTotal += otherValue;
							stackBelow += otherValue;
						}
					}
				}
				else
				{
					for (int k = 0; k < stackIndex; k++)
					{
						ChartElement3 other = ((ChartSeriesNode)stackSeries[k]).GetSeriesCollection().GetItem(i);
						if (other == null)
						{
							continue;
						}
						double otherValue = other.GetMargin();
						if (valueAxis.IsLogarithmic())
						{
							otherValue = Convert.ToDouble(other.GetTag());
						}
						if (otherValue <= 0.0)
						{
							stackTotal += otherValue;
							stackBelow += otherValue;
						}
					}
				}
				// Linear heights: with range 0 to 100 and a 200 px plot, the example gives
				// barHeight 60 and stackHeight 100.
				float barHeight = (float)(Math.Abs(value) / (valueAxis.GetMaxValue() - valueAxis.GetMinValue()) * (double)plotArea.Height);
				float stackHeight = (float)(Math.Abs(stackTotal) / (valueAxis.GetMaxValue() - valueAxis.GetMinValue()) * (double)plotArea.Height);
				float belowHeight = 0f;
				if (valueAxis.IsLogarithmic())
				{
					// On a log axis both heights are measured from the axis minimum in log units.
					// For stacked series after the first, the bar is the difference between its
					// stack top and the stack below it.
					barHeight = (float)((valueAxis.ToLogValue(Math.Abs(value)) - minValue) / (maxValue - minValue) * (double)plotArea.Height);
					stackHeight = (float)((valueAxis.ToLogValue(Math.Abs(stackTotal)) - minValue) / (maxValue - minValue) * (double)plotArea.Height);
					if (stackIndex != 0)
					{
						belowHeight = (float)((valueAxis.ToLogValue(Math.Abs(stackBelow)) - minValue) / (maxValue - minValue) * (double)plotArea.Height);
						barHeight = stackHeight - belowHeight;
					}
				}
				bool isEmpty = false;
				if (barHeight == 0f)
				{
					isEmpty = true;
				}
				// The anchor must be computed here, while stackHeight is still a height; below it
				// is turned into a screen Y.
				DataLabel dataLabel = series.GetFillFormat();
				if (dataLabel != null && dataLabel.GetDisplayType() != Alignment.None && !point.GetEnabled())
				{
					PointF anchor = new PointF(barX + barWidth / 2f, zeroLine);
					double lowerValue = 0.0;
					double upperValue = 0.0;
					float lowerExtent = 0f;
					float upperExtent = 0f;
					if (dataLabel != null)
					{
						ErrorBarDrawer.ComputeValueRange(valueAxis, dataLabel, value, i, series.GetSeriesCollection(), series.GetSeriesCollection().Count, ref lowerValue, ref upperValue);
						lowerExtent = (float)lowerValue / (float)(valueAxis.GetMaxValue() - valueAxis.GetMinValue()) * plotArea.Height;
						upperExtent = (float)upperValue / (float)(valueAxis.GetMaxValue() - valueAxis.GetMinValue()) * plotArea.Height;
						if (!valueAxis.IsReversed())
						{
							if (!(value < 0.0))
							{
								anchor.Y -= stackHeight;
							}
							else
							{
								anchor.Y += stackHeight;
							}
						}
						else if (!(value < 0.0))
						{
							anchor.Y += stackHeight;
						}
						else
						{
							anchor.Y -= stackHeight;
						}
					}
					dataLabel.SetAnchor(anchor, lowerExtent, upperExtent);
				}
				bool useShiftedLabel = false;
				float negativeHeight = 0f;
				// Turns stackHeight into the bar's top Y. Example: non-reversed, positive, stack
				// 100 px gives zeroLine - 100 with height 60. Negative with stack 100 px and bar
				// 60 gives a top at zeroLine + 40.
				if (!valueAxis.IsReversed())
				{
					if (value < 0.0)
					{
						negativeHeight = stackHeight;
						stackHeight = zeroLine + stackHeight - barHeight;
						// Short negative bars far down the plot, with the None setting, put their
						// label two bar heights above zeroLine instead.
						if (negativeHeight < 15f && zeroLine > 195f && chart.GetCanvas().GetSettings() == AxisKind4.None)
						{
							useShiftedLabel = true;
						}
					}
					else
					{
						stackHeight = zeroLine - stackHeight;
					}
				}
				else if (value < 0.0)
				{
					stackHeight = zeroLine - stackHeight;
				}
				else
				{
					stackHeight = zeroLine + stackHeight - barHeight;
				}
				RectangleF rectangleF = new RectangleF(barX, stackHeight, barWidth, barHeight);
				// labelRect keeps the unclipped geometry, used for the visibility test and for
				// shifted labels.
				float labelY = rectangleF.Y;
				if (useShiftedLabel)
				{
					labelY = zeroLine - negativeHeight * 2f;
				}
				RectangleF labelRect = new RectangleF(rectangleF.X, labelY, rectangleF.Width, rectangleF.Height);
				if (rectangleF.Y < (float)plotArea.Y)
				{
					// Bars rising above the plot are cut at its top. With the Stacked setting this
					// is skipped when Y is below -50, and the label switches to the unclipped
					// rectangle.
					if (chart.GetCanvas().GetSettings() != AxisKind4.Stacked || !(rectangleF.Y < -50f))
					{
						rectangleF.Height -= (float)plotArea.Y - rectangleF.Y;
						rectangleF.Y = plotArea.Y;
						if (chart.GetCanvas().GetSettings() == AxisKind4.Stacked)
						{
							useShiftedLabel = true;
						}
					}
				}
				// A one-pixel overhang at the bottom is tolerated before trimming.
				if (rectangleF.Bottom > (float)plotArea.Bottom + 1f)
				{
					rectangleF.Height -= rectangleF.Bottom - (float)plotArea.Bottom;
				}
				// Bars entirely left or right of the plot produce no label, drawing or connector.
				if (rectangleF.Right >= (float)plotArea.X && rectangleF.Left <= (float)plotArea.Right)
				{
					if (rectangleF.X < (float)plotArea.X)
					{
						rectangleF.Width -= (float)plotArea.X - rectangleF.X;
						rectangleF.X = plotArea.X;
					}
					else if (rectangleF.Right > (float)plotArea.Right)
					{
						rectangleF.Width -= rectangleF.Right - (float)plotArea.Right;
					}
					// Bars clipped to under about a third of their width are dropped. Example: a
					// barWidth of 40 needs at least 12 px left.
					if (rectangleF.Width + 1f >= (barWidth - 1f) / 3f)
					{
						object[] labelInfo = new object[5];
						bool isAbove;
						// isAbove follows the bar centre relative to zeroLine. A zero value counts
						// as above unless the axis is reversed.
						if (rectangleF.Y + rectangleF.Height / 2f < zeroLine)
						{
							isAbove = true;
						}
						else if (value != 0.0)
						{
							isAbove = false;
						}
						else if (valueAxis.IsReversed())
						{
							isAbove = false;
						}
						else
						{
							isAbove = true;
						}
						if (!isEmpty)
						{
							if (isThin)
							{
								float padding = 0.5f;
								if (isAbove)
								{
									rectangleF.Y -= padding;
									rectangleF.Height += padding;
								}
								else
								{
									rectangleF.Height += padding;
								}
							}
							// The top series of the stack, and bars between 0.15 and 1 px under
							// the Stacked or PercentStacked settings, are drawn at least 1 px
							// tall.
							if (rectangleF.Height < 1f && stackIndex == stackSeries.Count - 1)
							{
								rectangleF.Height = 1f;
							}
							if (rectangleF.Height > 0.15f && rectangleF.Height < 1f && (chart.GetPoints().GetSettings() == AxisKind4.Stacked || chart.GetPoints().GetSettings() == AxisKind4.PercentStacked))
							{
								rectangleF.Height = 1f;
							}
							if (rectangleF.Y < (float)plotArea.Bottom)
							{
								DrawLeaderAndLabel(context, point, rectangleF, zeroLine, valueAxis, plotArea);
							}
						}
						labelInfo[0] = seriesIndex;
						labelInfo[1] = i;
						labelInfo[2] = useShiftedLabel ? labelRect : rectangleF;
						labelInfo[3] = categoryAxis;
						labelInfo[4] = isAbove;
						// Locked points and labels that IsLabelVisible rejects are left out, but
						// their bars are still drawn.
						if (!point.GetLocked() && IsLabelVisible(labelRect, plotArea, point.GetLabel2(), isEmpty))
						{
							labels.Add(labelInfo);
						}
						// Connector data is stored as rectangle and isAbove pairs.
						if (series.HasSeriesLines() && !point.GetLocked())
						{
							connectorRects.Add(rectangleF);
							connectorRects.Add(isAbove);
						}
					}
				}
			}
			// DrawConnector is called for every point, with an empty list when nothing qualified;
			// connectorState carries data across points by reference.
			DrawConnector(context, series, ref connectorState, connectorRects);
		}
		return labels;
	}

	/// <summary>
	/// Lays out stacked columns on a date category axis. Categories come from the label index list
	/// and are positioned by date difference from the axis minimum; values are stacked as in
	/// LayoutStackedBars. It returns the same five-part label entries but has no shifted labels,
	/// thin-bar padding or minimum heights.
	/// </summary>
	private static ArrayList LayoutClusteredBars(RenderContext context, ChartSeriesNode series, Rectangle plotArea)
	{
		ChartTitle chart = series.GetHost();
		AxisGroup axisGroup = series.GetAxisGroup();
		ChartType2 stackedKind = ChartType2.StackedColumn;
		FormatConditionList canvas = chart.GetCanvas();
		float overlap = series.GetBarGap() / 100f;
		float gapWidth = series.GetOpacity() / 100f;
		ChartAxisScale categoryAxis;
		ChartAxisScale valueAxis;
		int seriesCount;
		IndexList labelIndices;
		if (axisGroup == AxisGroup.Primary)
		{
			categoryAxis = chart.GetPrimaryAxis();
			valueAxis = chart.GetTitleAxis();
			seriesCount = canvas.CountByKind(AxisGroup.Primary, stackedKind);
			labelIndices = AxisTickCalculator.CollectLabelIndices(chart.GetCanvas().GetOrderedItems(), chart.IsEnabledFlag());
		}
		else
		{
			categoryAxis = chart.GetSecondaryAxis();
			valueAxis = chart.GetValueAxis();
			seriesCount = canvas.CountByKind(AxisGroup.Secondary, stackedKind);
			labelIndices = AxisTickCalculator.CollectLabelIndices(chart.GetCanvas().GetReverseItems(), chart.IsEnabledFlag());
		}
		float zeroLine = 0f;
		zeroLine = (valueAxis.IsReversed() ? ((float)plotArea.Bottom - (float)valueAxis.GetMaxValue() / (float)(valueAxis.GetMaxValue() - valueAxis.GetMinValue()) * (float)plotArea.Height) : ((float)plotArea.Y + (float)valueAxis.GetMaxValue() / (float)(valueAxis.GetMaxValue() - valueAxis.GetMinValue()) * (float)plotArea.Height));
		double maxValue = (valueAxis.IsLogarithmic() ? valueAxis.ToLogValue(valueAxis.GetMaxValue()) : valueAxis.GetMaxValue());
		double minValue = (valueAxis.IsLogarithmic() ? valueAxis.ToLogValue(valueAxis.GetMinValue()) : valueAxis.GetMinValue());
		ArrayList labels = new ArrayList();
		int pointCount = labelIndices.GetCount();
		AxisScale baseUnit = categoryAxis.GetBaseUnit();
		int minCategory = (int)categoryAxis.GetMinValue();
		int maxCategory = (int)categoryAxis.GetMaxValue();
		float categoryCount = 0f;
		if (categoryAxis.IsBetweenCategories() || chart.IsLegendVisible())
		{
			categoryCount = AxisPainter.DateDifference(baseUnit, maxCategory, minCategory, chart.IsEnabledFlag()) + 1;
		}
		else
		{
			categoryCount = AxisPainter.DateDifference(baseUnit, maxCategory, minCategory, chart.IsEnabledFlag());
			if (categoryCount == 0f)
			{
				categoryCount = 1f;
			}
			if (categoryAxis.addHalfCategory)
			{
				categoryCount += 0.5f;
			}
		}
		double step = (double)plotArea.Width / (double)categoryCount;
		ArrayList connectorState = new ArrayList();
		for (int i = 0; i < pointCount; i++)
		{
			ChartElement3 point = series.GetSeriesCollection().GetItem(i);
			float barWidth = ComputeStep(step, seriesCount, overlap, gapWidth);
			float overlapWidth = barWidth * overlap;
			float gapSize = barWidth * gapWidth;
			// Each category is truncated to the start of its base-unit period; the untruncated
			// value is kept for the range check on labels.
			int category = labelIndices[i];
			int originalCategory = category;
			category = AxisPainter.TruncateToPeriodStart(baseUnit, category, chart.IsEnabledFlag());
			int categoryOffset = AxisPainter.DateDifference(baseUnit, category, minCategory, chart.IsEnabledFlag());
			float xOffset = (float)(step * (double)categoryOffset);
			if (!categoryAxis.IsBetweenCategories() && !chart.IsLegendVisible())
			{
				xOffset -= (float)(step / 2.0);
			}
			float barX = 0f;
			// Bars are inset by one pixel plus half the gap and mirrored on a reversed axis, where
			// the stack offset below is subtracted instead of added.
			barX = ((!categoryAxis.IsReversed()) ? ((float)plotArea.X + xOffset + gapSize / 2f + 1f) : ((float)plotArea.X + (float)plotArea.Width - xOffset - gapSize / 2f - barWidth - 1f));
			IList stackSeries = canvas.SelectByKind(axisGroup, stackedKind);
			int stackIndex = canvas.IndexOfWithKind(series, axisGroup, stackedKind);
			// stackIndex is the same on every pass, so a missing series returns on the first pass
			// with an empty list.
			if (stackIndex == -1)
			{
				return labels;
			}
			int seriesIndex = series.GetIndex();
			barX = ((!categoryAxis.IsReversed()) ? (barX + (float)stackIndex * (barWidth - overlapWidth)) : (barX - (float)stackIndex * (barWidth - overlapWidth)));
			ArrayList connectorRects = new ArrayList();
			if (point != null)
			{
				double value = point.GetMargin();
				if (valueAxis.IsLogarithmic())
				{
					value = Convert.ToDouble(point.GetTag());
				}
				double stackTotal = value;
				double stackBelow = 0.0;
				if (value >= 0.0)
				{
					for (int j = 0; j < stackIndex; j++)
					{
						ChartElement3 other = ((ChartSeriesNode)stackSeries[j]).GetSeriesCollection().GetItem(i);
						if (other == null)
						{
							continue;
						}
						double otherValue;
						if (!valueAxis.IsLogarithmic())
						{
							otherValue = other.GetMargin();
						}
						else
						{
							otherValue = Convert.ToDouble(other.GetTag());
						}
						if (otherValue > 0.0)
						{
							stackTotal += otherValue;
							stackBelow += otherValue;
						}
					}
				}
				else
				{
					for (int k = 0; k < stackIndex; k++)
					{
						ChartElement3 other = ((ChartSeriesNode)stackSeries[k]).GetSeriesCollection().GetItem(i);
						if (other == null)
						{
							continue;
						}
						double otherValue = ((!valueAxis.IsLogarithmic()) ? other.GetMargin() : Convert.ToDouble(other.GetTag()));
						if (otherValue <= 0.0)
						{
							stackTotal += otherValue;
							stackBelow += otherValue;
						}
					}
				}
				float barHeight = (float)(Math.Abs(value) / (valueAxis.GetMaxValue() - valueAxis.GetMinValue()) * (double)plotArea.Height);
				float stackHeight = (float)(Math.Abs(stackTotal) / (valueAxis.GetMaxValue() - valueAxis.GetMinValue()) * (double)plotArea.Height);
				float belowHeight = 0f;
				if (valueAxis.IsLogarithmic())
				{
					barHeight = (float)((valueAxis.ToLogValue(Math.Abs(value)) - minValue) / (maxValue - minValue) * (double)plotArea.Height);
					stackHeight = (float)((valueAxis.ToLogValue(Math.Abs(stackTotal)) - minValue) / (maxValue - minValue) * (double)plotArea.Height);
					if (stackIndex != 0)
					{
						belowHeight = (float)((valueAxis.ToLogValue(Math.Abs(stackBelow)) - minValue) / (maxValue - minValue) * (double)plotArea.Height);
						barHeight = stackHeight - belowHeight;
					}
				}
				bool isEmpty = false;
				if (barHeight == 0f)
				{
					isEmpty = true;
				}
				DataLabel dataLabel = series.GetFillFormat();
				if (dataLabel != null && dataLabel.GetDisplayType() != Alignment.None && !point.GetEnabled())
				{
					PointF anchor = new PointF(barX + barWidth / 2f, zeroLine);
					double lowerValue = 0.0;
					double upperValue = 0.0;
					float lowerExtent = 0f;
					float upperExtent = 0f;
					if (dataLabel != null)
					{
						ErrorBarDrawer.ComputeValueRange(valueAxis, dataLabel, value, i, series.GetSeriesCollection(), pointCount, ref lowerValue, ref upperValue);
						lowerExtent = (float)lowerValue / (float)(valueAxis.GetMaxValue() - valueAxis.GetMinValue()) * plotArea.Height;
						upperExtent = (float)upperValue / (float)(valueAxis.GetMaxValue() - valueAxis.GetMinValue()) * plotArea.Height;
						if (!valueAxis.IsReversed())
						{
							if (!(value < 0.0))
							{
								anchor.Y -= stackHeight;
							}
							else
							{
								anchor.Y += stackHeight;
							}
						}
						else if (!(value < 0.0))
						{
							anchor.Y += stackHeight;
						}
						else
						{
							anchor.Y -= stackHeight;
						}
					}
					dataLabel.SetAnchor(anchor, lowerExtent, upperExtent);
				}
				// Converts the stacked height into the bar's top Y, as in LayoutStackedBars.
				if (!valueAxis.IsReversed())
				{
					if (value < 0.0)
					{
						stackHeight = zeroLine + stackHeight - barHeight;
					}
					else
					{
						stackHeight = zeroLine - stackHeight;
					}
				}
				else if (value < 0.0)
				{
					stackHeight = zeroLine - stackHeight;
				}
				else
				{
					stackHeight = zeroLine + stackHeight - barHeight;
				}
				RectangleF rectangleF = new RectangleF(barX, stackHeight, barWidth, barHeight);
				RectangleF labelRect = new RectangleF(rectangleF.X, rectangleF.Y, rectangleF.Width, rectangleF.Height);
				if (rectangleF.Y < (float)plotArea.Y)
				{
					rectangleF.Height -= (float)plotArea.Y - rectangleF.Y;
					rectangleF.Y = plotArea.Y;
				}
				if (rectangleF.Bottom > (float)plotArea.Bottom + 1f)
				{
					rectangleF.Height -= rectangleF.Bottom - (float)plotArea.Bottom;
				}
				if (rectangleF.Right >= (float)plotArea.X && rectangleF.Left <= (float)plotArea.Right)
				{
					if (rectangleF.X < (float)plotArea.X)
					{
						rectangleF.Width -= (float)plotArea.X - rectangleF.X;
						rectangleF.X = plotArea.X;
					}
					else if (rectangleF.Right > (float)plotArea.Right)
					{
						rectangleF.Width -= rectangleF.Right - (float)plotArea.Right;
					}
					if (rectangleF.Width + 1f >= (barWidth - 1f) / 3f)
					{
						// Drawing happens before isAbove is decided and is skipped for zero-height
						// bars.
						if (!isEmpty)
						{
							DrawLeaderAndLabel(context, point, rectangleF, zeroLine, valueAxis, plotArea);
						}
						object[] labelInfo = new object[5];
						bool isAbove;
						if (rectangleF.Y + rectangleF.Height / 2f < zeroLine)
						{
							isAbove = true;
						}
						else if (value != 0.0)
						{
							isAbove = false;
						}
						else if (valueAxis.IsReversed())
						{
							isAbove = false;
						}
						else
						{
							isAbove = true;
						}
						labelInfo[0] = seriesIndex;
						labelInfo[1] = i;
						labelInfo[2] = rectangleF;
						labelInfo[3] = categoryAxis;
						labelInfo[4] = isAbove;
						// Unlike LayoutStackedBars, labels also require the category to lie within
						// the axis minimum and maximum, with no widening.
						if (!point.GetLocked() && IsLabelVisible(labelRect, plotArea, point.GetLabel2(), isEmpty) && originalCategory >= minCategory && category <= maxCategory)
						{
							labels.Add(labelInfo);
						}
						// Connector pairs are added here for locked points too.
						if (series.HasSeriesLines())
						{
							connectorRects.Add(rectangleF);
							connectorRects.Add(isAbove);
						}
					}
				}
			}
			DrawConnector(context, series, ref connectorState, connectorRects);
		}
		return labels;
	}
}
