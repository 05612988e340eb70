/*
 * Draws box-and-whisker plots for chart series and prepares data labels for them.
 * ComputeBoxPlotPoints draws one box per series. ComputeGroupedBoxPlotPoints splits a series'
 * points by category text and draws one box per category, using CollectValueCounts and
 * CollectVisibleValueCounts to learn how many category slots exist and which of them have visible
 * points. Both compute quartiles, 1.5-IQR fences and whiskers, append four statistic points to the
 * series collection, and return a list of object[] {series, point, bounds, axis} entries sized
 * through MeasureDataLabel. DrawDataLabels later replays that list through DrawDataLabel, which
 * centres each label on the size MeasureDataLabel stored in label.bvld, so measuring must happen
 * before drawing.
 */
using System;
using System.Data;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using Aspose.Cells.Charts;

namespace Aspose.Cells
{
	/// <summary>
	/// A struct with only static members, used purely as a container for the box-plot routines.
	/// </summary>
	internal struct BoxPlotHelper
	{
		/// <summary>
		/// Builds two parallel lists from the primary axis category list bshk: each distinct
		/// category in first-seen order, and how often it occurs. For categories A, B, A the result
		/// is values [A, B] and counts [2, 1]. IndexOf compares with Equals, so boxed numbers match
		/// by value, and the lookup is a linear scan per category.
		/// </summary>
		internal static void CollectValueCounts(ChartSeriesNode series, out ArrayList values, out ArrayList counts)
		{
			// The loop works on a shallow copy of the axis list, so the axis list itself is never
			// changed here.
			ArrayList categories = (ArrayList)series.GetHost().GetPrimaryAxis().bshk.Clone();
			values = new ArrayList();
			counts = new ArrayList();
			series.GetSeriesCollection().bpfx();
			foreach (object category in categories)
			{
				int index;
				if ((index = values.IndexOf(category)) >= 0)
				{
					// Counts are stored boxed in the ArrayList, so each increment unboxes, adds
					// one and stores a new boxed int.
					counts[index] = (int)counts[index] + 1;
				}
				else
				{
					values.Add(category);
					counts.Add(1);
				}
			}
		}

		/// <summary>
		/// Same counting as CollectValueCounts, but a category occurrence counts only when the
		/// point at the same position has a fill mode other than CellValueCode.flbu. Points and
		/// categories are matched by position, so the point list needs at least as many entries as
		/// there are categories. For A (visible), B (flbu), A (visible) the result is [A] and [2],
		/// so this list can be shorter than the one from CollectValueCounts.
		/// </summary>
		internal static void CollectVisibleValueCounts(ChartSeriesNode series, out ArrayList values, out ArrayList counts)
		{
			ArrayList categories = (ArrayList)series.GetHost().GetPrimaryAxis().bshk.Clone();
			values = new ArrayList();
			counts = new ArrayList();
			IList points = series.GetSeriesCollection().bpfx();
			int pointIndex = 0;
			foreach (object category in categories)
			{
				int index;
				// A category whose first occurrence is hidden is not added at that point; a later
				// visible occurrence adds it with a count of 1.
				if ((index = values.IndexOf(category)) >= 0)
				{
					if (((ChartElement3)points[pointIndex]).GetFillMode() != CellValueCode.flbu)
					{
						counts[index] = (int)counts[index] + 1;
					}
				}
				else if (((ChartElement3)points[pointIndex]).GetFillMode() != CellValueCode.flbu)
				{
					values.Add(category);
					counts.Add(1);
				}
				// The point index advances for every category, hidden or not, so it stays aligned
				// with the category position.
				pointIndex++;
			}
		}

		/// <summary>
		/// Draws a single box for the whole series and returns the label entries for its dots,
		/// whisker ends and statistics. The list comes back empty when the series has no aqfl
		/// entries, when every point has the flbu fill mode, or when the series is not found among
		/// same-type series on its axis group. seriesList is only used to count earlier series
		/// whose first aqfl entry has a label.
		/// </summary>
		internal static ArrayList ComputeBoxPlotPoints(RenderContext context, IList seriesList, ChartSeriesNode series, Rectangle plotArea, float baseY, double value, int layoutFlags)
		{
			AxisGroup axisGroup = series.aqgv();
			ChartType2 chartType = series.GetChartType();
			ChartTitle chart = series.GetHost();
			FormatConditionList canvas = chart.GetCanvas();
			ArrayList labels = new ArrayList();
			if (series.aqfl().Count == 0)
			{
				return labels;
			}
			ChartAxisScale categoryAxis;
			ChartAxisScale valueAxis;
			int groupCount;
			// Axis group flrz uses the primary and title axes; any other group uses the secondary
			// and value axes. groupCount is the number of series of this chart type on that group,
			// and it divides the plot width into box slots.
			if (axisGroup == AxisGroup.flrz)
			{
				categoryAxis = chart.GetPrimaryAxis();
				valueAxis = chart.GetTitleAxis();
				groupCount = canvas.CountByKind(AxisGroup.flrz, chartType);
			}
			else
			{
				categoryAxis = chart.GetSecondaryAxis();
				valueAxis = chart.GetValueAxis();
				groupCount = canvas.CountByKind(AxisGroup.flsa, chartType);
			}
			double sum = 0.0;
			IList points = series.GetSeriesCollection().bpfx();
			ArrayList values = new ArrayList(points.Count);
			// Only points whose fill mode is not flbu take part; their margins supply both the
			// values and the running sum used for the mean.
			for (int i = 0; i < points.Count; i++)
			{
				if (((ChartElement3)points[i]).GetFillMode() != CellValueCode.flbu)
				{
					double pointValue = ((ChartElement3)points[i]).GetMargin();
					values.Add(pointValue);
					sum += pointValue;
				}
			}
			if (values.Count == 0)
			{
				return labels;
			}
			// The ArrayList holds boxed doubles, so it is sorted first and then copied into a
			// double[] for the quartile helper.
			values.Sort();
			double[] sorted = new double[values.Count];
			for (int i = 0; i < values.Count; i++)
			{
				sorted[i] = Convert.ToDouble(values[i]);
			}
			// The mean covers all visible values, outliers included. For 1, 2, 3, 4, 10 the sum is
			// 20 and the mean is 4.
			double mean = sum / (double)sorted.Length;
			double firstQuartile;
			double median;
			double thirdQuartile;
			double lowerWhisker;
			double upperWhisker;
			// Exclusive quartiles use the zero-based position (n+1)p − 1, and the other mode uses
			// (n−1)p; each position is passed to DistributionFunctions.blzi. For n = 5 the
			// exclusive positions are 0.5, 2 and 3.5, and the inclusive positions are 1, 2 and 3.
			if (series.aqfi().QuartileCalculation == QuartileCalculationType.Exclusive)
			{
				// With fewer than three values the exclusive positions would fall below zero (n =
				// 2 gives −0.25 for the first quartile). In that case the box spans the minimum to
				// the maximum and the median is their midpoint: values 3 and 7 give Q1 3, Q3 7 and
				// median 5.
				if (sorted.Length > 0 && sorted.Length < 3)
				{
					lowerWhisker = sorted[0];
					upperWhisker = sorted[sorted.Length - 1];
					firstQuartile = lowerWhisker;
					thirdQuartile = upperWhisker;
					median = (firstQuartile + thirdQuartile) / 2.0;
				}
				else
				{
					firstQuartile = DistributionFunctions.blzi(sorted, (double)(sorted.Length + 1) * 0.25 - 1.0);
					median = DistributionFunctions.blzi(sorted, (double)(sorted.Length + 1) * 0.5 - 1.0);
					thirdQuartile = DistributionFunctions.blzi(sorted, (double)(sorted.Length + 1) * 0.75 - 1.0);
				}
			}
			else
			{
				firstQuartile = DistributionFunctions.blzi(sorted, (double)(sorted.Length - 1) * 0.25);
				median = DistributionFunctions.blzi(sorted, (double)(sorted.Length - 1) * 0.5);
				thirdQuartile = DistributionFunctions.blzi(sorted, (double)(sorted.Length - 1) * 0.75);
			}
			// The fences sit 1.5 interquartile ranges outside the box. For Q1 = 2 and Q3 = 4 the
			// IQR is 2 and the fences are −1 and 7, so a value of 10 is an outlier.
			double interquartileRange = thirdQuartile - firstQuartile;
			double upperFence = thirdQuartile + 1.5 * interquartileRange;
			double lowerFence = firstQuartile - 1.5 * interquartileRange;
			// The comparisons are strict, so a value lying exactly on a fence is treated as
			// outside it.
			int inlierCount = 0;
			for (int i = 0; i < sorted.Length; i++)
			{
				if (sorted[i] > lowerFence && sorted[i] < upperFence)
				{
					inlierCount++;
				}
			}
			double[] inliers = new double[inlierCount];
			// The sorted values between the fences form one contiguous run, so copying inlierCount
			// values from the first inlier fills the array in order.
			for (int i = 0; i < sorted.Length; i++)
			{
				if (sorted[i] > lowerFence && sorted[i] < upperFence)
				{
					int source = i;
					for (int k = 0; k < inlierCount; k++)
					{
						inliers[k] = sorted[source];
						source++;
					}
					break;
				}
			}
			// No inliers remain when the interquartile range is zero, because both fences then
			// equal the quartile and no value can be strictly between them. In that case the
			// whiskers fall back to the smallest and largest values.
			if (inliers.Length == 0)
			{
				lowerWhisker = sorted[0];
				upperWhisker = sorted[sorted.Length - 1];
			}
			else
			{
				lowerWhisker = inliers[0];
				upperWhisker = inliers[inliers.Length - 1];
			}
			if (!valueAxis.bskp())
			{
				valueAxis.bsku();
			}
			else
			{
				DrawingUtils.Log10Safe(valueAxis.bsku());
			}
			value = (valueAxis.bskp() ? valueAxis.bsjt(value) : value);
			// The position of this series among series of the same chart type on its axis group
			// picks its horizontal slot. A result of −1 ends the method with the still-empty list.
			int seriesIndex = canvas.IndexOfWithKinds(series, axisGroup, new ChartType2[]
			{
				chartType
			});
			if (seriesIndex == -1)
			{
				return labels;
			}
			// Both settings are whole percentages turned into fractions, so 150 becomes 1.5.
			float gapWidth = (float)series.GetBarGap() / 100f;
			float overlap = (float)series.GetOpacity() / 100f;
			int seriesNumber = series.GetIndex();
			double valueRange = valueAxis.bskw() - valueAxis.bsla();
			float lowerWhiskerY = 0f;
			float firstQuartileY = 0f;
			float medianY = 0f;
			float thirdQuartileY = 0f;
			float upperWhiskerY = 0f;
			float meanY = 0f;
			// When bskw() is negative or bsla() is positive, values are placed relative to bskw: y
			// = baseY + (bskw − v) / range × height. For bsla 10, bskw 20 and height 200, the
			// value 15 lands at baseY + 100. Otherwise, values are placed relative to zero at
			// baseY: with range 0..10 and height 200, the value 4 lands at baseY − 80. In both
			// formulas a larger value gives a smaller y.
			if (valueAxis.bskw() < 0.0 || valueAxis.bsla() > 0.0)
			{
				lowerWhiskerY = baseY + (float)((valueAxis.bskw() - lowerWhisker) / valueRange * (double)plotArea.Height);
				firstQuartileY = baseY + (float)((valueAxis.bskw() - firstQuartile) / valueRange * (double)plotArea.Height);
				medianY = baseY + (float)((valueAxis.bskw() - median) / valueRange * (double)plotArea.Height);
				thirdQuartileY = baseY + (float)((valueAxis.bskw() - thirdQuartile) / valueRange * (double)plotArea.Height);
				upperWhiskerY = baseY + (float)((valueAxis.bskw() - upperWhisker) / valueRange * (double)plotArea.Height);
				meanY = baseY + (float)((valueAxis.bskw() - mean) / valueRange * (double)plotArea.Height);
			}
			else
			{
				lowerWhiskerY = baseY - (float)(lowerWhisker / valueRange * (double)plotArea.Height);
				firstQuartileY = baseY - (float)(firstQuartile / valueRange * (double)plotArea.Height);
				medianY = baseY - (float)(median / valueRange * (double)plotArea.Height);
				thirdQuartileY = baseY - (float)(thirdQuartile / valueRange * (double)plotArea.Height);
				upperWhiskerY = baseY - (float)(upperWhisker / valueRange * (double)plotArea.Height);
				meanY = baseY - (float)(mean / valueRange * (double)plotArea.Height);
			}
			// The slot width is the plot width / (g − gap × (g − 1)) / (1 + overlap). For width
			// 600, g = 2, gap 0.5 and overlap 0, this gives 600 / 1.5 = 400; the 10% spacing of 40
			// then leaves a box 360 wide.
			float boxWidth = (float)plotArea.Width / ((float)groupCount - gapWidth * ((float)groupCount - 1f)) / (1f + overlap);
			float spacing = 0f;
			if (groupCount > 1)
			{
				spacing = boxWidth * 0.1f;
			}
			boxWidth -= spacing;
			int labelledCount = 0;
			// Earlier series whose first aqfl entry has a non-null label are subtracted from the
			// slot index below.
			for (int i = 0; i < seriesIndex; i++)
			{
				if (((ChartSeriesNode)seriesList[i]).aqfl()[0].GetLabel() != null)
				{
					labelledCount++;
				}
			}
			// The group of boxes is centred in the plot, and this series is shifted by whole
			// slots. Continuing the 600-wide example, the group start is (600 − 720 + 40) / 2 =
			// −40; slot 0 starts at −40 and slot 1 at 360, before plotArea.X is added.
			float boxLeft = ((float)plotArea.Width - boxWidth * (float)groupCount + spacing) / 2f + (boxWidth + spacing) * (float)(seriesIndex - labelledCount);
			boxLeft += (float)plotArea.X;
			ChartElement3 firstPoint = series.GetSeriesCollection().opb(0);
			float centerX = boxLeft + boxWidth / 2f;
			// Whisker caps are 30% of the box width and are centred on the box.
			float capWidth = boxWidth * 0.3f;
			SeriesLayoutProperties layout = series.aqfi();
			// One pen, built from the first point's fill format, outlines the box, whiskers,
			// median, mean marker and dots.
			LinePen pen = new LinePen(new GlowEffect2().aguq(firstPoint.GetFillFormat().bgxp()));
			// The box runs from the third-quartile y down to the first-quartile y. Its height is
			// positive because larger values map to smaller y.
			RectangleF box = new RectangleF(boxLeft, thirdQuartileY, boxWidth, firstQuartileY - thirdQuartileY);
			// The box rectangle goes to the line format's bxdv before the outline is drawn over
			// it.
			firstPoint.GetLineFormat().bxdv(box);
			context.DrawRectangle(pen, box.X, box.Y, box.Width, box.Height);
			context.DrawLine(pen, centerX - capWidth / 2f, lowerWhiskerY, centerX + capWidth / 2f, lowerWhiskerY);
			context.DrawLine(pen, centerX - capWidth / 2f, upperWhiskerY, centerX + capWidth / 2f, upperWhiskerY);
			// The whisker stems join each box edge to its cap.
			context.DrawLine(pen, centerX, firstQuartileY, centerX, lowerWhiskerY);
			context.DrawLine(pen, centerX, thirdQuartileY, centerX, upperWhiskerY);
			context.DrawLine(pen, box.X, medianY, box.Right, medianY);
			// The mean marker is an X spanning 8 by 8 units, centred on the box at the mean's y.
			if (layout.ShowMeanMarker)
			{
				context.DrawLine(pen, centerX - 4f, meanY - 4f, centerX + 4f, meanY + 4f);
				context.DrawLine(pen, centerX - 4f, meanY + 4f, centerX + 4f, meanY - 4f);
			}
			int remaining = points.Count;
			int pointIndex = 0;
			SizeF labelSize = SizeF.Empty;
			RectangleF labelBounds = RectangleF.Empty;
			ChartElement3 point = null;
			// Outliers get a dot only when ShowOutlierPoints is on. Values inside the fences are
			// skipped when ShowInnerPoints is off or when they equal a whisker, whose cap already
			// marks that value.
			if (layout.ShowInnerPoints || layout.ShowOutlierPoints)
			{
				for (int i = 0; i < sorted.Length; i++)
				{
					double pointValue = sorted[i];
					if (pointValue > upperFence || pointValue < lowerFence)
					{
						if (!series.aqfi().ShowOutlierPoints)
						{
							continue;
						}
					}
					else if ((!series.aqfi().ShowInnerPoints && (i != 0 || i != sorted.Length - 1)) || pointValue == lowerWhisker || pointValue == upperWhisker)
					{
						continue;
					}
					// Dots are placed with the same mapping that was used above for the box.
					float dotY = (valueAxis.bskw() < 0.0 || valueAxis.bsla() > 0.0) ? baseY + (float)((valueAxis.bskw() - pointValue) / valueRange * (double)plotArea.Height) : baseY - (float)(pointValue / valueRange * (double)plotArea.Height);
					RectangleF dot = new RectangleF(centerX - 2f, dotY - 2f, 4f, 4f);
					context.DrawEllipse(pen, dot);
					// Dots outside the box, below Q1 or above Q3, are also passed to bxdv.
					if (pointValue < firstQuartile || pointValue > thirdQuartile)
					{
						firstPoint.GetLineFormat().bxdv(dot);
					}
					// Finds the first point whose margin equals the dot value, so duplicate values
					// all resolve to the same point. Exact double equality is usable because the
					// values were read from GetMargin.
					remaining = points.Count;
					pointIndex = 0;
					while (remaining > 0)
					{
						point = (ChartElement3)points[pointIndex];
						if (point.GetMargin() == pointValue)
						{
							break;
						}
						remaining--;
						pointIndex++;
					}
					point = (ChartElement3)points[pointIndex];
					labelSize = MeasureDataLabel(context, categoryAxis, series, point);
					// The label sits just right of the dot and is centred on it vertically.
					labelBounds = new RectangleF(dot.Right, dot.Top - labelSize.Height / 2f, labelSize.Width, labelSize.Height);
					// Only points whose label reports bvls() true get an entry. MeasureDataLabel
					// returns an empty size for the others anyway.
					if (point.GetLabel2().bvls())
					{
						labels.Add(new object[]
						{
							series,
							point,
							labelBounds,
							categoryAxis
						});
					}
				}
			}
			// The lower whisker label is attached to the first point whose margin equals the
			// whisker value; that point may also be a hidden point with the same value.
			remaining = points.Count;
			pointIndex = 0;
			while (remaining > 0)
			{
				point = (ChartElement3)points[pointIndex];
				if (point.GetMargin() == lowerWhisker)
				{
					break;
				}
				remaining--;
				pointIndex++;
			}
			labelSize = MeasureDataLabel(context, categoryAxis, series, point);
			// Whisker labels start at the right end of the cap and are centred on the cap's y.
			labelBounds = new RectangleF(centerX + capWidth / 2f, lowerWhiskerY - labelSize.Height / 2f, labelSize.Width, labelSize.Height);
			if (point.GetLabel2().bvls())
			{
				labels.Add(new object[]
				{
					series,
					point,
					labelBounds,
					categoryAxis
				});
			}
			remaining = points.Count;
			pointIndex = 0;
			while (remaining > 0)
			{
				point = (ChartElement3)points[pointIndex];
				if (point.GetMargin() == upperWhisker)
				{
					break;
				}
				remaining--;
				pointIndex++;
			}
			labelSize = MeasureDataLabel(context, categoryAxis, series, point);
			labelBounds = new RectangleF(centerX + capWidth / 2f, upperWhiskerY - labelSize.Height / 2f, labelSize.Width, labelSize.Height);
			if (point.GetLabel2().bvls())
			{
				labels.Add(new object[]
				{
					series,
					point,
					labelBounds,
					categoryAxis
				});
			}
			// The layout engine and the matching Series in the target chart's NSeries are used to
			// lay out the statistic points appended below.
			LayoutEngineContext layoutEngine = new LayoutEngineContext(chart.zui());
			layoutEngine.aijx(chart.GetTargetChart());
			Series chartSeries = chart.GetTargetChart().NSeries[seriesNumber];
			ChartPointCollection chartPoints = chartSeries.ccmo();
			int pointCount = series.aqfl().Count;
			// existingCount falls back to pointCount when the chart series has no point collection
			// or an empty one.
			int existingCount = (chartPoints == null || chartPoints.Count == 0) ? pointCount : chartPoints.Count;
			// The four statistics are added in a fixed order: Q1, median, Q3, mean. That order
			// must match statisticYs and the check below that treats the last entry as the mean.
			DataPointCollection statistics = new DataPointCollection(chart, series);
			statistics.opd(firstQuartile);
			statistics.opd(median);
			statistics.opd(thirdQuartile);
			statistics.opd(mean);
			// Only statistics not already present are appended, based on existingCount. With an
			// empty point collection, existingCount equals pointCount and all four are appended.
			// With pointCount + 4 existing points none are appended, and with pointCount + 2 only
			// Q1 and the median are.
			for (int i = 0; i < pointCount + statistics.Count - existingCount; i++)
			{
				// Each statistic is tagged with its own margin, which MeasureDataLabel and
				// DrawDataLabel show in place of the formatted value when IsTagMatch holds.
				statistics[i].SetTag(statistics[i].GetMargin());
				series.GetSeriesCollection().opb((ChartElement3)statistics[i]);
			}
			float[] statisticYs = new float[]
			{
				firstQuartileY,
				medianY,
				thirdQuartileY,
				meanY
			};
			for (int i = 0; i < statistics.Count; i++)
			{
				point = (ChartElement3)statistics[i];
				// Statistic points are laid out at indexes after the series' own points, starting
				// at pointCount.
				layoutEngine.aijy(chartSeries, point, pointCount + i);
				labelSize = MeasureDataLabel(context, categoryAxis, series, point);
				// Statistic labels sit to the right of the box, centred on each statistic's y.
				labelBounds = new RectangleF(box.Right, statisticYs[i] - labelSize.Height / 2f, labelSize.Width, labelSize.Height);
				if (point.GetLabel2().bvls())
				{
					// The last statistic, the mean, is labelled only when the mean marker is
					// shown, and its label starts at the box centre instead of the box edge.
					if (i == statistics.Count - 1)
					{
						if (!layout.ShowMeanMarker)
						{
							continue;
						}
						labelBounds.X = centerX;
					}
					labels.Add(new object[]
					{
						series,
						point,
						labelBounds,
						categoryAxis
					});
				}
			}
			return labels;
		}

		/// <summary>
		/// Draws one box per category that has visible points, placing every box in a slot sized by
		/// the full category count, so hidden categories still reserve space. Each category's
		/// quartiles, whiskers, mean and labels are computed the same way as in
		/// ComputeBoxPlotPoints, and four statistic points are appended for every category drawn.
		/// When the series is not found among same-type series, the method returns from inside the
		/// first category that reaches the index lookup.
		/// </summary>
		internal static ArrayList ComputeGroupedBoxPlotPoints(RenderContext context, ChartSeriesNode series, Rectangle plotArea, float baseY, double value, int layoutFlags)
		{
			AxisGroup axisGroup = series.aqgv();
			ChartType2 chartType = series.GetChartType();
			ChartTitle chart = series.GetHost();
			FormatConditionList canvas = chart.GetCanvas();
			ArrayList labels = new ArrayList();
			if (series.aqfl().Count == 0)
			{
				return labels;
			}
			ChartAxisScale categoryAxis;
			ChartAxisScale valueAxis;
			int groupCount;
			if (axisGroup == AxisGroup.flrz)
			{
				categoryAxis = chart.GetPrimaryAxis();
				valueAxis = chart.GetTitleAxis();
				groupCount = canvas.CountByKind(AxisGroup.flrz, chartType);
			}
			else
			{
				categoryAxis = chart.GetSecondaryAxis();
				valueAxis = chart.GetValueAxis();
				groupCount = canvas.CountByKind(AxisGroup.flsa, chartType);
			}
			double mean = 0.0;
			IList points = series.GetSeriesCollection().bpfx();
			// The copied category list is read by position next to the point list, so entry j
			// describes point j.
			ArrayList categories = (ArrayList)series.GetHost().GetPrimaryAxis().bshk.Clone();
			CollectValueCounts(series, out ArrayList allCategories, out ArrayList allCounts);
			CollectVisibleValueCounts(series, out ArrayList visibleCategories, out ArrayList visibleCounts);
			for (int categoryIndex = 0; categoryIndex < visibleCategories.Count; categoryIndex++)
			{
				double sum = 0.0;
				ArrayList values = new ArrayList((int)visibleCounts[categoryIndex]);
				string category = visibleCategories[categoryIndex].ToString();
				// Category matching here compares ToString text, while the counting helpers
				// compare with Equals.
				for (int j = 0; j < categories.Count; j++)
				{
					if (categories[j].ToString() == category && ((ChartElement3)points[j]).GetFillMode() != CellValueCode.flbu)
					{
						double pointValue = ((ChartElement3)points[j]).GetMargin();
						values.Add(pointValue);
						sum += pointValue;
					}
				}
				values.Sort();
				// Skipping an empty category avoids division by zero and indexing into an empty
				// array.
				if (values.Count > 0)
				{
					// The divisor is the number of values summed above.
					mean = sum / (double)values.Count;
					double[] sorted = new double[values.Count];
					for (int i = 0; i < values.Count; i++)
					{
						sorted[i] = Convert.ToDouble(values[i]);
					}
					double firstQuartile;
					double median;
					double thirdQuartile;
					double lowerWhisker;
					double upperWhisker;
					if (series.aqfi().QuartileCalculation == QuartileCalculationType.Exclusive)
					{
						if (values.Count > 0 && values.Count < 3)
						{
							lowerWhisker = sorted[0];
							upperWhisker = sorted[values.Count - 1];
							firstQuartile = lowerWhisker;
							thirdQuartile = upperWhisker;
							median = (firstQuartile + thirdQuartile) / 2.0;
						}
						else
						{
							firstQuartile = DistributionFunctions.blzi(sorted, (double)(values.Count + 1) * 0.25 - 1.0);
							median = DistributionFunctions.blzi(sorted, (double)(values.Count + 1) * 0.5 - 1.0);
							thirdQuartile = DistributionFunctions.blzi(sorted, (double)(values.Count + 1) * 0.75 - 1.0);
						}
					}
					else
					{
						firstQuartile = DistributionFunctions.blzi(sorted, (double)(values.Count - 1) * 0.25);
						median = DistributionFunctions.blzi(sorted, (double)(values.Count - 1) * 0.5);
						thirdQuartile = DistributionFunctions.blzi(sorted, (double)(values.Count - 1) * 0.75);
					}
					double interquartileRange = thirdQuartile - firstQuartile;
					double upperFence = thirdQuartile + 1.5 * interquartileRange;
					double lowerFence = firstQuartile - 1.5 * interquartileRange;
					int inlierCount = 0;
					for (int i = 0; i < sorted.Length; i++)
					{
						if (sorted[i] > lowerFence && sorted[i] < upperFence)
						{
							inlierCount++;
						}
					}
					double[] inliers = new double[inlierCount];
					for (int i = 0; i < sorted.Length; i++)
					{
						if (sorted[i] > lowerFence && sorted[i] < upperFence)
						{
							int source = i;
							for (int k = 0; k < inlierCount; k++)
							{
								inliers[k] = sorted[source];
								source++;
							}
							break;
						}
					}
					if (inliers.Length == 0)
					{
						lowerWhisker = sorted[0];
						upperWhisker = sorted[sorted.Length - 1];
					}
					else
					{
						lowerWhisker = inliers[0];
						upperWhisker = inliers[inliers.Length - 1];
					}
					if (!valueAxis.bskp())
					{
						valueAxis.bsku();
					}
					else
					{
						DrawingUtils.Log10Safe(valueAxis.bsku());
					}
					value = (valueAxis.bskp() ? valueAxis.bsjt(value) : value);
					int seriesIndex = canvas.IndexOfWithKinds(series, axisGroup, new ChartType2[]
					{
						chartType
					});
					if (seriesIndex == -1)
					{
						return labels;
					}
					float gapWidth = (float)series.GetBarGap() / 100f;
					float overlap = (float)series.GetOpacity() / 100f;
					int seriesNumber = series.GetIndex();
					double valueRange = valueAxis.bskw() - valueAxis.bsla();
					float lowerWhiskerY = 0f;
					float firstQuartileY = 0f;
					float medianY = 0f;
					float thirdQuartileY = 0f;
					float upperWhiskerY = 0f;
					float meanY = 0f;
					if (valueAxis.bskw() < 0.0 || valueAxis.bsla() > 0.0)
					{
						lowerWhiskerY = baseY + (float)((valueAxis.bskw() - lowerWhisker) / valueRange * (double)plotArea.Height);
						firstQuartileY = baseY + (float)((valueAxis.bskw() - firstQuartile) / valueRange * (double)plotArea.Height);
						medianY = baseY + (float)((valueAxis.bskw() - median) / valueRange * (double)plotArea.Height);
						thirdQuartileY = baseY + (float)((valueAxis.bskw() - thirdQuartile) / valueRange * (double)plotArea.Height);
						upperWhiskerY = baseY + (float)((valueAxis.bskw() - upperWhisker) / valueRange * (double)plotArea.Height);
						meanY = baseY + (float)((valueAxis.bskw() - mean) / valueRange * (double)plotArea.Height);
					}
					else
					{
						lowerWhiskerY = baseY - (float)(lowerWhisker / valueRange * (double)plotArea.Height);
						firstQuartileY = baseY - (float)(firstQuartile / valueRange * (double)plotArea.Height);
						medianY = baseY - (float)(median / valueRange * (double)plotArea.Height);
						thirdQuartileY = baseY - (float)(thirdQuartile / valueRange * (double)plotArea.Height);
						upperWhiskerY = baseY - (float)(upperWhisker / valueRange * (double)plotArea.Height);
						meanY = baseY - (float)(mean / valueRange * (double)plotArea.Height);
					}
					float boxWidth;
					// With a single group, the divisor uses overlap + 2 instead of overlap + 1,
					// and the result is then split across all categories. For width 600, g = 1,
					// overlap 0 and 3 categories, the width is 600 / 1 / 2 / 3 = 100, leaving 90
					// after the 10 of spacing. With g = 2, gap 0.5 and overlap 0, it is 600 / 1.5
					// / 1 / 3 ≈ 133.3, leaving 120 after 13.3 of spacing.
					if (groupCount != 1)
					{
						boxWidth = (float)plotArea.Width / ((float)groupCount - gapWidth * ((float)groupCount - 1f)) / (overlap + 1f) / (float)allCategories.Count;
					}
					else
					{
						boxWidth = (float)plotArea.Width / ((float)groupCount - gapWidth * ((float)groupCount - 1f)) / (overlap + 2f) / (float)allCategories.Count;
					}
					float spacing = 0f;
					// Spacing is reserved only when there is more than one category.
					if (allCategories.Count > 1)
					{
						spacing = boxWidth * 0.1f;
					}
					boxWidth -= spacing;
					// The category slot start uses integer division of the plot width by the
					// category count, so width 600 with 7 categories gives slots 85 apart. The
					// slot index comes from the full category list, so a hidden category leaves a
					// gap.
					float boxLeft = plotArea.Width / allCategories.Count * allCategories.IndexOf(visibleCategories[categoryIndex]) + (boxWidth + spacing) * overlap;
					// Each same-type series before this one shifts the box by one box-plus-spacing
					// width inside the category slot.
					if (seriesIndex > 0)
					{
						boxLeft += (float)seriesIndex * (boxWidth + spacing);
					}
					boxLeft += (float)plotArea.X;
					ChartElement3 firstPoint = series.GetSeriesCollection().opb(0);
					float centerX = boxLeft + boxWidth / 2f;
					float capWidth = boxWidth * 0.3f;
					SeriesLayoutProperties layout = series.aqfi();
					LinePen pen = new LinePen(new GlowEffect2().aguq(firstPoint.GetFillFormat().bgxp()));
					RectangleF box = new RectangleF(boxLeft, thirdQuartileY, boxWidth, firstQuartileY - thirdQuartileY);
					firstPoint.GetLineFormat().bxdv(box);
					context.DrawRectangle(pen, box.X, box.Y, box.Width, box.Height);
					context.DrawLine(pen, centerX - capWidth / 2f, lowerWhiskerY, centerX + capWidth / 2f, lowerWhiskerY);
					context.DrawLine(pen, centerX - capWidth / 2f, upperWhiskerY, centerX + capWidth / 2f, upperWhiskerY);
					context.DrawLine(pen, centerX, firstQuartileY, centerX, lowerWhiskerY);
					context.DrawLine(pen, centerX, thirdQuartileY, centerX, upperWhiskerY);
					context.DrawLine(pen, box.X, medianY, box.Right, medianY);
					if (layout.ShowMeanMarker)
					{
						context.DrawLine(pen, centerX - 4f, meanY - 4f, centerX + 4f, meanY + 4f);
						context.DrawLine(pen, centerX - 4f, meanY + 4f, centerX + 4f, meanY - 4f);
					}
					int remaining = points.Count;
					int pointIndex = 0;
					SizeF labelSize = SizeF.Empty;
					RectangleF labelBounds = RectangleF.Empty;
					ChartElement3 point = null;
					if (layout.ShowInnerPoints || layout.ShowOutlierPoints)
					{
						// The list is already sorted, so dots are visited in ascending order, as
						// in the single-box version.
						for (int i = 0; i < values.Count; i++)
						{
							double pointValue = (double)values[i];
							if (pointValue > upperFence || pointValue < lowerFence)
							{
								if (!series.aqfi().ShowOutlierPoints)
								{
									continue;
								}
							}
							else if ((!series.aqfi().ShowInnerPoints && (i != 0 || i != values.Count - 1)) || pointValue == lowerWhisker || pointValue == upperWhisker)
							{
								continue;
							}
							float dotY = (valueAxis.bskw() < 0.0 || valueAxis.bsla() > 0.0) ? baseY + (float)((valueAxis.bskw() - pointValue) / valueRange * (double)plotArea.Height) : baseY - (float)(pointValue / valueRange * (double)plotArea.Height);
							RectangleF dot = new RectangleF(centerX - 2f, dotY - 2f, 4f, 4f);
							context.DrawEllipse(pen, dot);
							if (pointValue < firstQuartile || pointValue > thirdQuartile)
							{
								firstPoint.GetLineFormat().bxdv(dot);
							}
							remaining = points.Count;
							pointIndex = 0;
							while (remaining > 0)
							{
								point = (ChartElement3)points[pointIndex];
								if (point.GetMargin() == pointValue)
								{
									break;
								}
								remaining--;
								pointIndex++;
							}
							point = (ChartElement3)points[pointIndex];
							labelSize = MeasureDataLabel(context, categoryAxis, series, point);
							labelBounds = new RectangleF(dot.Right, dot.Top - labelSize.Height / 2f, labelSize.Width, labelSize.Height);
							if (point.GetLabel2().bvls())
							{
								labels.Add(new object[]
								{
									series,
									point,
									labelBounds,
									categoryAxis
								});
							}
						}
					}
					remaining = points.Count;
					pointIndex = 0;
					while (remaining > 0)
					{
						point = (ChartElement3)points[pointIndex];
						if (point.GetMargin() == lowerWhisker)
						{
							break;
						}
						remaining--;
						pointIndex++;
					}
					labelSize = MeasureDataLabel(context, categoryAxis, series, point);
					labelBounds = new RectangleF(centerX + capWidth / 2f, lowerWhiskerY - labelSize.Height / 2f, labelSize.Width, labelSize.Height);
					if (point.GetLabel2().bvls())
					{
						labels.Add(new object[]
						{
							series,
							point,
							labelBounds,
							categoryAxis
						});
					}
					remaining = points.Count;
					pointIndex = 0;
					while (remaining > 0)
					{
						point = (ChartElement3)points[pointIndex];
						if (point.GetMargin() == upperWhisker)
						{
							break;
						}
						remaining--;
						pointIndex++;
					}
					labelSize = MeasureDataLabel(context, categoryAxis, series, point);
					labelBounds = new RectangleF(centerX + capWidth / 2f, upperWhiskerY - labelSize.Height / 2f, labelSize.Width, labelSize.Height);
					if (point.GetLabel2().bvls())
					{
						labels.Add(new object[]
						{
							series,
							point,
							labelBounds,
							categoryAxis
						});
					}
					LayoutEngineContext layoutEngine = new LayoutEngineContext(chart.zui());
					layoutEngine.aijx(chart.GetTargetChart());
					Series chartSeries = chart.GetTargetChart().NSeries[seriesNumber];
					chartSeries.ccmo();
					DataPointCollection statistics = new DataPointCollection(chart, series);
					statistics.opd(firstQuartile);
					statistics.opd(median);
					statistics.opd(thirdQuartile);
					statistics.opd(mean);
					// All four statistics are appended for every category drawn, so the series
					// collection grows by four points per category.
					for (int i = 0; i < statistics.Count; i++)
					{
						statistics[i].SetTag(statistics[i].GetMargin());
						series.GetSeriesCollection().opb((ChartElement3)statistics[i]);
					}
					float[] statisticYs = new float[]
					{
						firstQuartileY,
						medianY,
						thirdQuartileY,
						meanY
					};
					for (int i = 0; i < statistics.Count; i++)
					{
						point = (ChartElement3)statistics[i];
						// Unlike the single-box version, the layout index here is just 0 to 3 and
						// does not start after the series' own points.
						layoutEngine.aijy(chartSeries, point, i);
						labelSize = MeasureDataLabel(context, categoryAxis, series, point);
						labelBounds = new RectangleF(box.Right, statisticYs[i] - labelSize.Height / 2f, labelSize.Width, labelSize.Height);
						if (point.GetLabel2().bvls())
						{
							if (i == statistics.Count - 1)
							{
								if (!layout.ShowMeanMarker)
								{
									continue;
								}
								labelBounds.X = centerX;
							}
							labels.Add(new object[]
							{
								series,
								point,
								labelBounds,
								categoryAxis
							});
						}
					}
				}
			}
			return labels;
		}

		/// <summary>
		/// Works out the on-screen size of a point's data label. It builds the label text the same
		/// way DrawDataLabel does, measures it, adds the padding bmix on every side, and stores the
		/// unrotated padded size in label.bvld. It then returns the bounding box of that rectangle
		/// rotated by bvnb() degrees. An inactive label returns SizeF.Empty, and an empty custom
		/// text returns 0 by 0 without updating bvld.
		/// </summary>
		internal static SizeF MeasureDataLabel(RenderContext context, ChartAxisScale axis, ChartSeriesNode series, ChartElement3 point)
		{
			ChartTitle chart = series.GetHost();
			DataLabel3 label = point.GetLabel2();
			if (!label.bvls())
			{
				return SizeF.Empty;
			}
			bool pending = false;
			// pending comes from the canvas isDirty or isLocked flag, depending on the axis; in
			// the second branch it also decides whether GetPendingItems runs.
			if (axis.bskj() == 0)
			{
				pending = chart.GetCanvas().isDirty;
				chart.GetCanvas().GetOrderedItems();
			}
			else
			{
				pending = chart.GetCanvas().isLocked;
				chart.GetCanvas().GetReverseItems();
				if (!chart.GetSecondaryAxis().bskr() & pending)
				{
					chart.GetCanvas().GetPendingItems();
				}
			}
			string numberFormat = label.bvmj();
			bool linkedToSource = label.bvml();
			bool useSourceFormat = label.bvmk();
			string seriesName = series.GetSeriesName();
			string categoryText = string.Empty;
			bool categoryNegative = false;
			object rawValue = point.GetValue();
			// Category text is formatted with the label's number format. When useSourceFormat is
			// set, the point's own format replaces it, and only then is the category checked for
			// being negative.
			categoryText = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), rawValue, numberFormat, linkedToSource, chart.IsEnabledFlag());
			if (useSourceFormat)
			{
				categoryText = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), rawValue, point.GetLabel(), point.GetLinkedToSource(), chart.IsEnabledFlag());
				categoryNegative = DataLabelRenderer.IsNegativeValue(rawValue, point.GetLabel());
			}
			ChartAxisScale scaleAxis = AxisPainter.SelectAxisForType(axis);
			// The value text comes from the margin. If scaleAxis.bskp() holds, the margin goes
			// through bskc; otherwise it is scaled by 10^bwjp(), so a margin of 1500 with bwjp() =
			// −3 becomes 1.5.
			double number = point.GetMargin();
			number = (scaleAxis.bskp() ? scaleAxis.bskc(number) : number);
			number = (scaleAxis.bskp() ? number : number * Math.Pow(10.0, (double)scaleAxis.GetGridFormat().bwjp()));
			bool valueNegative = false;
			bool valueZero = false;
			string valueText;
			if (useSourceFormat)
			{
				valueText = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), number, point.GetCaption(), point.GetShowCaption(), chart.IsEnabledFlag());
				valueNegative = DataLabelRenderer.IsNegativeValue(number, point.GetCaption());
				valueZero = DataLabelRenderer.IsZeroValue(number, point.GetCaption());
			}
			else
			{
				valueText = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), number, numberFormat, linkedToSource, chart.IsEnabledFlag());
				valueNegative = DataLabelRenderer.IsNegativeValue(number, numberFormat);
				valueZero = DataLabelRenderer.IsZeroValue(number, numberFormat);
			}
			// A matching tag replaces the formatted value with the tag's ToString. The statistic
			// points created by the box-plot methods carry their margin as that tag.
			if (point.IsTagMatch())
			{
				valueText = point.GetTag().ToString();
			}
			string skewText = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), point.GetSkew(), numberFormat, linkedToSource, chart.IsEnabledFlag());
			if (useSourceFormat)
			{
				skewText = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), point.GetSkew(), point.GetDescription(), point.IsGrouped2(), chart.IsEnabledFlag());
			}
			string separator = label.bvmn();
			System.Drawing.Font font = label.bepg().aebt();
			Color color = label.bepg().aebw();
			TextAlignment alignment = label.bvnc();
			TextAlignment lineAlignment = label.bvnd();
			// The text layout box is limited to 20% of the chart width and 50% of its height
			// before rotation is taken into account.
			double maxWidth = ((ChartElement)chart).Width * 0.2f;
			double maxHeight = ((ChartElement)chart).Height * 0.5f;
			// The angle is reduced modulo 90. Near a right angle (remainder above 86) or exactly
			// on one (remainder 0, which includes 90 and 180), the width and height limits swap.
			// Above 55 the width limit is scaled by |sin|, and otherwise by |cos|. At 45° the
			// limit becomes 0.2 × width × 0.707, and at 60° it becomes 0.2 × width × 0.866.
			double angleRemainder = (double)(label.bvnb() % 90);
			if (label.bvnb() != 0)
			{
				double angle = (double)label.bvnb() * Math.PI / 180.0;
				if (Math.Abs(angleRemainder) > 86.0 || angleRemainder == 0.0)
				{
					double swap = maxWidth;
					maxWidth = maxHeight;
					maxHeight = swap;
				}
				else if (Math.Abs(angleRemainder) > 55.0)
				{
					maxWidth = ((ChartElement)chart).Width * 0.2f * Math.Abs(Math.Sin(angle));
				}
				else
				{
					maxWidth = ((ChartElement)chart).Width * 0.2f * Math.Abs(Math.Cos(angle));
				}
			}
			// When bvmr() is false, the width limit is raised to 10000, which effectively removes
			// it.
			if (!label.bvmr())
			{
				maxWidth = 10000.0;
			}
			SizeF layoutSize = new SizeF((float)maxWidth, (float)maxHeight);
			string text = string.Empty;
			if (label.bvmy() == null || !label.bvmy().ccfe)
			{
				label.bvls(null);
			}
			Size measured = Size.Empty;
			// With no custom text, the label text is built in a fixed order from the parts the
			// label enables: series name, category, value, then the skew text, joined by the
			// separator. Each part is also added as a run to bvmo. The colour is red if a shown
			// value or shown category is negative, white if a shown value is zero, and the font
			// colour otherwise.
			if (label.bvlx() == null)
			{
				label.bvmo().Clear();
				if ((valueNegative && label.bvmd()) || (categoryNegative && label.bvlz()))
				{
					color = Color.Red;
				}
				else if (valueZero && label.bvmd())
				{
					color = Color.White;
				}
				else
				{
					color = label.bepg().aebw();
				}
				if (label.bvme())
				{
					text += seriesName;
					label.bvmo().AddTheme(seriesName, label.bepg().aebt(), color, label.bepg().aoff(), TextFormatKind.Plain, 0.0);
				}
				if (label.bvlz())
				{
					if (text != string.Empty)
					{
						text = text + separator + categoryText;
						label.bvmo().AddTheme(separator + categoryText, label.bepg().aebt(), color, label.bepg().aoff(), TextFormatKind.Plain, 0.0);
					}
					else
					{
						text += categoryText;
						label.bvmo().AddTheme(categoryText, label.bepg().aebt(), color, label.bepg().aoff(), TextFormatKind.Plain, 0.0);
					}
				}
				if (label.bvmd())
				{
					if (text != string.Empty)
					{
						text = text + separator + valueText;
						label.bvmo().AddTheme(separator + valueText, label.bepg().aebt(), color, label.bepg().aoff(), TextFormatKind.Plain, 0.0);
					}
					else
					{
						text += valueText;
						label.bvmo().AddTheme(valueText, label.bepg().aebt(), color, label.bepg().aoff(), TextFormatKind.Plain, 0.0);
					}
				}
				if (label.bvmf())
				{
					if (text != string.Empty)
					{
						text = text + separator + skewText;
						label.bvmo().AddTheme(separator + skewText, label.bepg().aebt(), color, label.bepg().aoff(), TextFormatKind.Plain, 0.0);
					}
					else
					{
						text += skewText;
						label.bvmo().AddTheme(skewText, label.bepg().aebt(), color, label.bepg().aoff(), TextFormatKind.Plain, 0.0);
					}
				}
				// The built text is handed back through bvls(text).
				label.bvls(text);
				DrawingUtils.ContainsRightToLeft(text);
				// When bvne() or bvnf() holds, the text is measured as one string through
				// TextLayout. Otherwise bvmo is rebuilt as a single run in the font colour and
				// measured by CharacterClass, rounding half up.
				if (label.bvne() || label.bvnf())
				{
					measured = TextLayout.MeasureText(label.bepg().aebq().Mode(), text, 255, label.bepg().aebt(), layoutSize, label.bvnc(), label.bvnd(), label.bvng(), chart.IsEnabled());
				}
				else
				{
					label.bvmo().Clear();
					label.bvmo().AddTheme(text, label.bepg().aebt(), label.bepg().aebw(), label.bepg().aoff(), TextFormatKind.Plain, 0.0);
					PenStyle format = new PenStyle();
					format.xkp(TextLayout.ToStringAlignment(alignment));
					format.xkq(TextLayout.ToStringAlignment(lineAlignment));
					RectangleF bounds = new CharacterClass(new RectangleF(0f, 0f, layoutSize.Width, layoutSize.Height), format, label.bvmo(), label.bepg().aebt(), DrawingUtils.ContainsRightToLeft(text), true)
					{
						bhph = label.bvnj(),
						bhpl = chart.zui().WarningCallback
					}.bhpn(label.bepg().aebq().Mode(), chart.IsEnabled());
					measured = new Size((int)((double)bounds.Width + 0.5), (int)((double)bounds.Height + 0.5));
				}
			}
			else if (label.bvmq())
			{
				string combined = string.Empty;
				for (int i = 0; i < label.bvmo().Count; i++)
				{
					ITextStyle run = label.bvmo()[i];
					if (run.Title().IndexOf(StringTable.xjd(-301373656)) >= 0)
					{
						run.Title(run.Title().Replace(StringTable.xjd(-301373656), seriesName));
					}
					else if (run.Title().IndexOf(StringTable.xjd(-301373668)) >= 0)
					{
						run.Title(run.Title().Replace(StringTable.xjd(-301373668), categoryText));
					}
					else if (run.Title().IndexOf(StringTable.xjd(-301373690)) >= 0)
					{
						run.Title(run.Title().Replace(StringTable.xjd(-301373690), valueText));
					}
					else if (run.Title().IndexOf(StringTable.xjd(-301128728)) >= 0)
					{
						run.Title(run.Title().Replace(StringTable.xjd(-301128728), categoryText));
					}
					else if (run.Title().IndexOf(StringTable.xjd(-301128743)) >= 0)
					{
						run.Title(run.Title().Replace(StringTable.xjd(-301128743), valueText));
					}
					combined += run.Title();
				}
				PenStyle centeredFormat = new PenStyle();
				centeredFormat.xkp(StringAlignment.Center);
				centeredFormat.xkq(StringAlignment.Center);
				RectangleF richBounds = new CharacterClass(new RectangleF(0f, 0f, layoutSize.Width, layoutSize.Height), centeredFormat, label.bvmo(), label.bepg().aebt(), DrawingUtils.ContainsRightToLeft(combined), true)
				{
					bhph = label.bvnj(),
					bhpl = chart.zui().WarningCallback
				}.bhpn(label.bepg().aebq().Mode(), chart.IsEnabled());
				measured = new Size((int)((double)richBounds.Width + 0.5), (int)((double)richBounds.Height + 0.5));
			}
			else
			{
				// Custom text: as with runs, only the first placeholder kind found is replaced, so
				// a text that contains two different placeholders keeps the second one as written.
				text = label.bvlx();
				if (text == string.Empty)
				{
					return new SizeF(0f, 0f);
				}
				if (text.IndexOf(StringTable.xjd(-301373656)) >= 0)
				{
					text = text.Replace(StringTable.xjd(-301373656), seriesName);
				}
				else if (text.IndexOf(StringTable.xjd(-301373668)) >= 0)
				{
					text = text.Replace(StringTable.xjd(-301373668), categoryText);
				}
				else if (text.IndexOf(StringTable.xjd(-301373690)) >= 0)
				{
					text = text.Replace(StringTable.xjd(-301373690), valueText);
				}
				else if (text.IndexOf(StringTable.xjd(-301128728)) >= 0)
				{
					text = text.Replace(StringTable.xjd(-301128728), categoryText);
				}
				else if (text.IndexOf(StringTable.xjd(-301128743)) >= 0)
				{
					text = text.Replace(StringTable.xjd(-301128743), valueText);
				}
				if (label.bvne() || label.bvnf())
				{
					measured = TextLayout.MeasureText(label.bepg().aebq().Mode(), text, 255, label.bepg().aebt(), layoutSize, label.bvnc(), label.bvnd(), label.bvng(), chart.IsEnabled());
				}
				else
				{
					measured = TextLayout.MeasureText(context, text, 0, font, layoutSize, alignment, lineAlignment, chart.IsEnabled());
				}
			}
			// With padding p, a measured 40 by 12 becomes (40 + 2p) by (12 + 2p); that rounded
			// size is what DrawDataLabel later centres.
			SizeF result = new SizeF((float)measured.Width, (float)measured.Height);
			result.Width += (float)(2 * DataLabelRenderer.bmix);
			result.Height += (float)(2 * DataLabelRenderer.bmix);
			label.bvld = new Size((int)((double)result.Width + 0.5), (int)((double)result.Height + 0.5));
			// Returns the bounding box of the rotated label. A 44 by 16 label becomes 16 by 44 at
			// 90°. At 30° it becomes 46 by 36: width = 44 × 0.866 + 16 × 0.5 + 0.5, truncated to
			// 46, and height = 44 × 0.5 + 16 × 0.866 + 0.5, truncated to 36.
			double rotation = (double)label.bvnb() * Math.PI / 180.0;
			int width = (int)((double)result.Width * Math.Abs(Math.Cos(rotation)) + (double)result.Height * Math.Abs(Math.Sin(rotation)) + 0.5);
			int height = (int)((double)result.Width * Math.Abs(Math.Sin(rotation)) + (double)result.Height * Math.Abs(Math.Cos(rotation)) + 0.5);
			return new SizeF((float)width, (float)height);
		}

		/// <summary>
		/// Replays the entries collected by the Compute methods in the order they were added; every
		/// entry must be an object[] of series, point, RectangleF and axis, in that order.
		/// </summary>
		internal static void DrawDataLabels(RenderContext context, ChartTitle chart, ArrayList labels)
		{
			for (int i = 0; i < labels.Count; i++)
			{
				object[] entry = (object[])labels[i];
				ChartSeriesNode series = (ChartSeriesNode)entry[0];
				ChartElement3 point = (ChartElement3)entry[1];
				RectangleF bounds = (RectangleF)entry[2];
				ChartAxisScale axis = (ChartAxisScale)entry[3];
				DrawDataLabel(context, axis, series, point, bounds);
			}
		}

		/// <summary>
		/// Renders one label inside bounds, centring a rectangle of the size MeasureDataLabel
		/// stored in label.bvld. The text is rebuilt with the same rules used for measuring, so
		/// both methods must stay in step. The graphics state is saved first and restored at the
		/// end, which undoes any rotation and hinting change made here.
		/// </summary>
		internal static void DrawDataLabel(RenderContext context, ChartAxisScale axis, ChartSeriesNode series, ChartElement3 point, RectangleF bounds)
		{
			ChartTitle chart = series.GetHost();
			DataLabel3 label = point.GetLabel2();
			if (!label.bvls())
			{
				return;
			}
			// The bounds are clamped by the chart before the label rectangle is centred inside
			// them.
			chart.ClampBounds(ref bounds);
			RectangleF area = new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height);
			GraphicsState state = context.Save();
			// When NeedsLeaderLine reports true, text hinting is switched to anti-aliasing unless
			// it is already set to that.
			if (DataLabelRenderer.NeedsLeaderLine(series, point, label, area) && context.TextHint() != TextRenderingHint.AntiAlias)
			{
				context.ApplyTextHinting(TextRenderingHint.AntiAlias, false);
			}
			float centerX = area.X + area.Width / 2f;
			float centerY = area.Y + area.Height / 2f;
			RectangleF labelRect = new RectangleF(centerX - label.bvld.Width / 2f, centerY - label.bvld.Height / 2f, (float)label.bvld.Width, (float)label.bvld.Height);
			bool rotated = false;
			// For a rotated label, the origin moves to the label centre and the drawing turns by
			// the negative angle. Rectangles built afterwards are shifted by the truncated centre
			// so they sit around that new origin.
			if (label.bvnb() != 0)
			{
				rotated = true;
				context.TranslateTransform(centerX, centerY);
				context.RotateTransform((float)(-label.bvnb()));
			}
			bool pending = false;
			if (axis.bskj() == 0)
			{
				pending = chart.GetCanvas().isDirty;
				chart.GetCanvas().GetOrderedItems();
			}
			else
			{
				pending = chart.GetCanvas().isLocked;
				chart.GetCanvas().GetReverseItems();
				if (!chart.GetSecondaryAxis().bskr() & pending)
				{
					chart.GetCanvas().GetPendingItems();
				}
			}
			string numberFormat = label.bvmj();
			bool linkedToSource = label.bvml();
			bool useSourceFormat = label.bvmk();
			string seriesName = series.GetSeriesName();
			string categoryText = string.Empty;
			bool categoryNegative = false;
			object rawValue = point.GetValue();
			categoryText = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), rawValue, numberFormat, linkedToSource, chart.IsEnabledFlag());
			if (useSourceFormat)
			{
				categoryText = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), rawValue, point.GetLabel(), point.GetLinkedToSource(), chart.IsEnabledFlag());
				categoryNegative = DataLabelRenderer.IsNegativeValue(rawValue, point.GetLabel());
			}
			ChartAxisScale scaleAxis = AxisPainter.SelectAxisForType(axis);
			double number = point.GetMargin();
			number = (scaleAxis.bskp() ? scaleAxis.bskc(number) : number);
			number = (scaleAxis.bskp() ? number : number * Math.Pow(10.0, (double)scaleAxis.GetGridFormat().bwjp()));
			bool valueNegative = false;
			bool valueZero = false;
			string valueText;
			if (useSourceFormat)
			{
				valueText = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), number, point.GetCaption(), point.GetShowCaption(), chart.IsEnabledFlag());
				valueNegative = DataLabelRenderer.IsNegativeValue(number, point.GetCaption());
				valueZero = DataLabelRenderer.IsZeroValue(number, point.GetCaption());
			}
			else
			{
				valueText = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), number, numberFormat, linkedToSource, chart.IsEnabledFlag());
				valueNegative = DataLabelRenderer.IsNegativeValue(number, numberFormat);
				valueZero = DataLabelRenderer.IsZeroValue(number, numberFormat);
			}
			if (point.IsTagMatch())
			{
				valueText = point.GetTag().ToString();
			}
			string skewText = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), point.GetSkew(), numberFormat, linkedToSource, chart.IsEnabledFlag());
			if (useSourceFormat)
			{
				skewText = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), point.GetSkew(), point.GetDescription(), point.IsGrouped2(), chart.IsEnabledFlag());
			}
			string separator = label.bvmn();
			System.Drawing.Font font = label.bepg().aebt();
			Color color = label.bepg().aebw();
			TextAlignment alignment = label.bvnc();
			TextAlignment lineAlignment = label.bvnd();
			SizeF keySize = new SizeF((float)label.bvlu(), (float)label.bvlw());
			// A background is drawn only when aoec has a positive width and height. When bvma()
			// holds, the background starts after the key width plus twice the padding and narrows
			// by the same amount.
			if (label.bepg().aoec.Width > 0 && label.bepg().aoec.Height > 0)
			{
				RectangleF background = new RectangleF(labelRect.X, labelRect.Y, labelRect.Width, labelRect.Height);
				if (label.bvma())
				{
					background.X += (float)((int)(keySize.Width + 2 * DataLabelRenderer.bmix));
					background.Width -= (float)((int)(keySize.Width + 2 * DataLabelRenderer.bmix));
				}
				if (rotated)
				{
					background.X -= (float)((int)centerX);
					background.Y -= (float)((int)centerY);
				}
				// When bvms() is 0, the background rectangle goes to the label's bxdv and aohy
				// calls; any other value renders it through DataLabelRenderer.RenderLabel.
				if (label.bvms() == 0)
				{
					label.bepg().aebr().bxdv(background);
					label.bepg().aebs().aohy(background);
				}
				else
				{
					DataLabelRenderer.RenderLabel(context, label, background);
				}
			}
			if (rotated)
			{
				labelRect.X -= (float)((int)centerX);
				labelRect.Y -= (float)((int)centerY);
			}
			// The text area is the label rectangle inset by the padding on every side, matching
			// the padding MeasureDataLabel added.
			int x = (int)labelRect.X + DataLabelRenderer.bmix;
			int y = (int)labelRect.Y + DataLabelRenderer.bmix;
			int width = (int)labelRect.Width - 2 * DataLabelRenderer.bmix;
			int height = (int)labelRect.Height - 2 * DataLabelRenderer.bmix;
			Rectangle textRect = new Rectangle(x, y, width, height);
			string text = string.Empty;
			if (label.bvmy() == null || !label.bvmy().ccfe)
			{
				label.bvls(null);
			}
			// Auto text is rebuilt with the same part order and colour rules as in
			// MeasureDataLabel. When drawn through CharacterClass, the runs are cleared
			// afterwards.
			if (label.bvlx() == null)
			{
				label.bvmo().Clear();
				if ((valueNegative && label.bvmd()) || (categoryNegative && label.bvlz()))
				{
					color = Color.Red;
				}
				else if (valueZero && label.bvmd())
				{
					color = Color.White;
				}
				else
				{
					color = label.bepg().aebw();
				}
				if (label.bvme())
				{
					text += seriesName;
					label.bvmo().AddTheme(seriesName, label.bepg().aebt(), color, label.bepg().aoff(), TextFormatKind.Plain, 0.0);
				}
				if (label.bvlz())
				{
					if (text != string.Empty)
					{
						text = text + separator + categoryText;
						label.bvmo().AddTheme(separator + categoryText, label.bepg().aebt(), color, label.bepg().aoff(), TextFormatKind.Plain, 0.0);
					}
					else
					{
						text += categoryText;
						label.bvmo().AddTheme(categoryText, label.bepg().aebt(), color, label.bepg().aoff(), TextFormatKind.Plain, 0.0);
					}
				}
				if (label.bvmd())
				{
					if (text != string.Empty)
					{
						text = text + separator + valueText;
						label.bvmo().AddTheme(separator + valueText, label.bepg().aebt(), color, label.bepg().aoff(), TextFormatKind.Plain, 0.0);
					}
					else
					{
						text += valueText;
						label.bvmo().AddTheme(valueText, label.bepg().aebt(), color, label.bepg().aoff(), TextFormatKind.Plain, 0.0);
					}
				}
				if (label.bvmf())
				{
					if (text != string.Empty)
					{
						text = text + separator + skewText;
						label.bvmo().AddTheme(separator + skewText, label.bepg().aebt(), color, label.bepg().aoff(), TextFormatKind.Plain, 0.0);
					}
					else
					{
						text += skewText;
						label.bvmo().AddTheme(skewText, label.bepg().aebt(), color, label.bepg().aoff(), TextFormatKind.Plain, 0.0);
					}
				}
				label.bvls(text);
				bool rightToLeft = DrawingUtils.ContainsRightToLeft(text);
				if (label.bvne() || label.bvnf())
				{
					TextLayout.DrawText(context, textRect, text, 255, label.bepg().aebt(), label.bepg().aebw(), label.bvnc(), label.bvnd(), label.bvng(), label.bvnh());
				}
				else
				{
					PenStyle format = new PenStyle();
					format.xkp(TextLayout.ToStringAlignment(label.bvnc()));
					format.xkq(TextLayout.ToStringAlignment(label.bvnd()));
					new CharacterClass(textRect, format, label.bvmo(), label.bepg().aebt(), rightToLeft, true)
					{
						bhph = label.bvnj(),
						bhpl = chart.zui().WarningCallback
					}.bhpo(context, chart.IsEnabled());
					label.bvmo().Clear();
				}
			}
			else if (label.bvmq())
			{
				PenStyle richFormat = new PenStyle();
				richFormat.xkp(TextLayout.ToStringAlignment(label.bvnc()));
				richFormat.xkq(TextLayout.ToStringAlignment(label.bvnd()));
				new CharacterClass(textRect, richFormat, label.bvmo(), label.bepg().aebt(), label.bvmp(), true)
				{
					bhph = label.bvnj(),
					bhpl = chart.zui().WarningCallback
				}.bhpo(context, chart.IsEnabled());
			}
			else
			{
				// An empty custom text draws nothing, though any background has already been
				// painted.
				text = label.bvlx();
				if (text != string.Empty)
				{
					if (text.IndexOf(StringTable.xjd(-301373656)) >= 0)
					{
						text = text.Replace(StringTable.xjd(-301373656), seriesName);
					}
					else if (text.IndexOf(StringTable.xjd(-301373668)) >= 0)
					{
						text = text.Replace(StringTable.xjd(-301373668), categoryText);
					}
					else if (text.IndexOf(StringTable.xjd(-301373690)) >= 0)
					{
						text = text.Replace(StringTable.xjd(-301373690), valueText);
					}
					else if (text.IndexOf(StringTable.xjd(-301128728)) >= 0)
					{
						text = text.Replace(StringTable.xjd(-301128728), categoryText);
					}
					else if (text.IndexOf(StringTable.xjd(-301128743)) >= 0)
					{
						text = text.Replace(StringTable.xjd(-301128743), valueText);
					}
					// Custom text turns red when either the category or the value was found to be
					// negative.
					if (categoryNegative | valueNegative)
					{
						color = Color.Red;
					}
					if (label.bvne() || label.bvnf())
					{
						TextLayout.DrawText(context, textRect, text, 255, label.bepg().aebt(), label.bepg().aebw(), label.bvnc(), label.bvnd(), label.bvng(), label.bvnh());
					}
					else
					{
						StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic);
						stringFormat.Alignment = TextLayout.ToStringAlignment(alignment);
						stringFormat.LineAlignment = TextLayout.ToStringAlignment(lineAlignment);
						SolidBrush solidBrush = new SolidBrush(color);
						// At ±90° the text area gets one extra unit of height.
						if (Math.Abs(label.bvnb()) == 90)
						{
							textRect.Height++;
						}
						bool rightToLeft = DrawingUtils.ContainsRightToLeft(text);
						// When SplitTextRuns yields runs, they are drawn through CharacterClass in
						// a nested saved state. Otherwise the whole string is drawn with
						// DrawString, the solid brush and the typographic format.
						ArrayList runs = DrawingUtils.SplitTextRuns(text, label.bvnh(), (Font)label.bvnj(), false);
						if (runs.Count > 0)
						{
							GraphicsState innerState = context.Save();
							RectangleF runRect = new RectangleF((float)textRect.X, (float)textRect.Y, (float)textRect.Width, (float)textRect.Height);
							if (label.bvnb() != 0 && !rotated)
							{
								centerX = runRect.X + runRect.Width / 2f;
								centerY = runRect.Y + runRect.Height / 2f;
								runRect = new RectangleF(-runRect.Height / 2f, -runRect.Width / 2f, runRect.Height, runRect.Width);
								context.TranslateTransform(centerX, centerY);
								context.RotateTransform((float)(-label.bvnb()));
							}
							TextRenderer renderer = new TextRenderer();
							DrawingUtils.DrawTextRuns(runs, renderer, font, color, new SolidPen());
							PenStyle runFormat = new PenStyle();
							runFormat.xkp(TextLayout.ToStringAlignment(alignment));
							runFormat.xkq(TextLayout.ToStringAlignment(lineAlignment));
							new CharacterClass(runRect, runFormat, renderer, font, rightToLeft, true)
							{
								bhph = label.bvnj(),
								bhpl = chart.zui().WarningCallback
							}.bhpo(context, chart.IsEnabled());
							context.RestoreState(innerState);
						}
						else
						{
							context.DrawString(text, font, solidBrush, textRect, stringFormat);
						}
						// The brush and string format created in this branch are disposed here
						// once drawing is done.
						solidBrush.Dispose();
						stringFormat.Dispose();
					}
				}
			}
			// Restoring the state saved at the start removes the translation, rotation and
			// text-hinting change for the next label.
			context.RestoreState(state);
		}
	}
}
