/*
 * Lays out one series' data points inside bounds, records minus/plus bar extents on the series'
 * format objects, and collects label placements. PlotSeriesPoints chooses the primary or secondary
 * axis pair and hands time category axes to ChartGeometry.LayoutStackedSeries. It then works in
 * bsjt-transformed space when bskp() is true and walks the points. With measureOnly it only
 * records extents and returns null. Otherwise it draws the lines through DrawSeriesLines and then
 * runs UpdatePointPositions, which pushes on-screen positions to each point's text format.
 */
using System;
using System.Collections;
using System.Drawing;
using Aspose.Cells.Charts;



internal struct LinePlotter
{
	/// <summary>
	/// Returns null for measureOnly, and otherwise a list of label entries. baseY is the pixel row
	/// of baseValue, because a point whose value equals baseValue gets offset 0.
	/// </summary>
	internal static ArrayList PlotSeriesPoints(RenderContext context, ChartSeriesNode series, Rectangle bounds, float baseY, double baseValue, int pointCount, bool measureOnly)
	{
		ChartTitle host = series.GetHost();
		AxisGroup axisGroup = series.aqgv();
		ChartAxisScale categoryAxis;
		ChartAxisScale valueAxis;
		if (axisGroup == AxisGroup.Primary)
		{
			categoryAxis = host.GetPrimaryAxis();
			valueAxis = host.GetTitleAxis();
		}
		else
		{
			categoryAxis = host.GetSecondaryAxis();
			valueAxis = host.GetValueAxis();
		}
		if (categoryAxis.bskl() == AxisKind.Time)
		{
			return ChartGeometry.LayoutStackedSeries(context, series, bounds, baseY, baseValue, measureOnly);
		}
		// When bskp() is true, both axis bounds and baseValue pass through bsjt, so all later
		// arithmetic runs in transformed units.
		double valueMin = valueAxis.bskp() ? valueAxis.bsjt(valueAxis.bsla()) : valueAxis.bsla();
		double valueMax = valueAxis.bskp() ? valueAxis.bsjt(valueAxis.bskw()) : valueAxis.bskw();
		baseValue = (valueAxis.bskp() ? valueAxis.bsjt(baseValue) : baseValue);
		double categoryMin = categoryAxis.bskp() ? categoryAxis.bsjt(categoryAxis.bsla()) : categoryAxis.bsla();
		double categoryMax = categoryAxis.bskp() ? categoryAxis.bsjt(categoryAxis.bskw()) : categoryAxis.bskw();
		// When cbxj() and bsib both hold, the category range is clamped inside the value range.
		if (host.GetTargetChart().cbxj() && categoryAxis.bsib)
		{
			if (categoryMin < valueMin)
			{
				categoryMin = valueMin;
			}
			if (categoryMax > valueMax)
			{
				categoryMax = valueMax;
			}
		}
		series.aqfw();
		series.aqfz();
		series.aqgb();
		series.GetCategoryAxis();
		series.GetValueAxis();
		ArrayList labels = new ArrayList();
		// Example: categoryMin 1 and categoryMax 5 give 4 slots, bski() raises this to 5, and bidk
		// without bski adds 0.5. A 400 px width over 5 slots gives categoryWidth 80.
		double categoryCount = categoryMax - categoryMin;
		int count = pointCount;
		if (categoryAxis.bshz && !categoryAxis.isSmoothed)
		{
			if (categoryAxis.bski())
			{
				categoryCount = categoryMax - categoryMin + 1.0;
			}
			if (categoryAxis.bsia == AxisKind4.Category)
			{
				categoryCount = categoryAxis.bshk.Count;
			}
			else if (host.GetCanvas().bqay() == AxisKind4.Combined)
			{
				categoryCount = host.GetCanvas().bqao().Count;
				count = series.GetSeriesCollection().Count;
			}
			if (categoryAxis.bidk && !categoryAxis.bski())
			{
				categoryCount += 0.5;
			}
		}
		// The division is in double, so a zero count gives an infinite or NaN width rather than an
		// exception.
		double categoryWidth = bounds.Width / categoryCount;
		ArrayList points = new ArrayList();
		IndexList pointIndexes = new IndexList();
		ArrayList linePoints = new ArrayList();
		IndexList lineIndexes = new IndexList();
		DataPointCollection dataPoints = series.GetSeriesCollection();
		for (int index = 0; index < count; index++)
		{
			ChartElement3 point = dataPoints.opb(index);
			// Only points that pass these three checks are positioned; the rest become null gaps
			// in the else branch.
			if (point != null && !point.GetLocked() && !point.GetVisible())
			{
				double xValue = point.GetAngle();
				DataLabel horizontalBars = series.GetLineFormat();
				if (categoryAxis.bskl() == AxisKind.Time)
				{
					xValue = AxisPainter.TruncateToPeriodStart(categoryAxis.bskk(), (int)xValue, host.IsEnabledFlag());
				}
				// Example: width 80, categoryMin 1 and xValue 3 give x 160. bski() adds half a
				// slot to make 200, then bounds.X is added, or with bskq() x is mirrored from the
				// right edge.
				double x = (float)categoryWidth * (xValue - categoryMin);
				int labelShift = 0;
				// Line-chart points lying in the first 1% of the category span get their label
				// nudged 5 px left.
				if (categoryCount != 0.0 && xValue != 0.0 && series.GetChartType() == ChartType2.Line && xValue / categoryCount * 100.0 < 1.0)
				{
					labelShift = -5;
				}
				if (categoryAxis.bski())
				{
					if (axisGroup == AxisGroup.Secondary && categoryAxis.bsia == AxisKind4.Category && categoryAxis.bsla() == 0.0)
					{
						x = (float)categoryWidth * (int)(xValue - categoryMin);
					}
					else
					{
						x += (float)categoryWidth / 2f;
					}
				}
				if (categoryAxis.bskq())
				{
					x = bounds.X + bounds.Width - x;
				}
				else
				{
					x = bounds.X + x;
				}
				if (horizontalBars.vgc() != Alignment.Minus)
				{
					horizontalBars.vgc();
				}
				double y = baseY;
				double yValue = point.GetMargin();
				// Example: yValue 30, baseValue 0, range 0 to 100 and height 200 give offset 60.
				// The offset is then clamped to ten plot heights either way.
				double offset = (yValue - baseValue) / (valueMax - valueMin) * bounds.Height;
				offset = Math.Max((double)(-bounds.Height * 10), Math.Min(offset, (double)(bounds.Height * 10)));
				PointF errorOrigin = new PointF((float)x, baseY);
				double minusAmount = 0.0;
				double plusAmount = 0.0;
				float minusSize = 0f;
				float plusSize = 0f;
				if (horizontalBars != null)
				{
					switch (horizontalBars.vgf())
					{
					// FixedValue uses one amount on both sides and Percentage takes vgb() percent
					// of the point's x value. Custom reads per-index lists and uses 0 when a list
					// is shorter than index.
					case LabelValueMode.FixedValue:
						minusAmount = horizontalBars.vgb();
						plusAmount = minusAmount;
						break;
					case LabelValueMode.Percentage:
						minusAmount = horizontalBars.vgb() * point.GetAngle() / 100.0;
						plusAmount = minusAmount;
						break;
					case LabelValueMode.Custom:
						minusAmount = ((horizontalBars.vgd().Count > index) ? horizontalBars.vfx(horizontalBars.vgd()[index]) : 0.0);
						plusAmount = ((horizontalBars.vge().Count > index) ? horizontalBars.vfx(horizontalBars.vge()[index]) : 0.0);
						break;
					}
					// Amounts become pixels by span / (categoryMax - categoryMin), and the Plus
					// alignment removes one slot width from the span.
					double span = bounds.Width;
					if (horizontalBars.vgc() == Alignment.Plus)
					{
						span -= categoryWidth;
					}
					minusSize = (float)(minusAmount / (categoryMax - categoryMin) * span);
					plusSize = (float)(plusAmount / (categoryMax - categoryMin) * span);
					// The bar origin follows the point's offset, upward unless the value axis is
					// reversed by bskq().
					if (!valueAxis.bskq())
					{
						errorOrigin.Y -= (float)offset;
					}
					else
					{
						errorOrigin.Y += (float)offset;
					}
				}
				horizontalBars.vfx(errorOrigin, minusSize, plusSize);
				DataLabel verticalBars = series.GetFillFormat();
				minusAmount = 0.0;
				plusAmount = 0.0;
				minusSize = 0f;
				plusSize = 0f;
				// ComputeValueRange fills the minus and plus amounts. The vertical extents stay
				// zero when vgc() is None or GetEnabled() is true.
				if (verticalBars != null && verticalBars.vgc() != Alignment.None && !point.GetEnabled())
				{
					ErrorBarDrawer.ComputeValueRange(valueAxis, verticalBars, yValue, index, series.GetSeriesCollection(), pointCount, ref minusAmount, ref plusAmount);
					if (!valueAxis.bskp())
					{
						minusSize = (float)minusAmount / (float)(valueMax - valueMin) * bounds.Height;
						plusSize = (float)plusAmount / (float)(valueMax - valueMin) * bounds.Height;
					}
					else
					{
						// In transformed space the extents are measured from the point's own
						// scaled value, not from zero.
						float valueSize = (float)yValue / (float)(valueMax - valueMin) * bounds.Height;
						minusSize = valueSize - (float)minusAmount / (float)(valueMax - valueMin) * bounds.Height;
						plusSize = (float)plusAmount / (float)(valueMax - valueMin) * bounds.Height - valueSize;
					}
				}
				verticalBars.vfx(errorOrigin, minusSize, plusSize);
				if (!measureOnly)
				{
					if (!valueAxis.bskq())
					{
						y -= offset;
					}
					else
					{
						y += offset;
					}
					bool include = true;
					// A zero value on a Combined canvas stays in points but is left out of the
					// line list and gets no label.
					if (host.GetCanvas().bqay() == AxisKind4.Combined && point.GetMargin() == 0.0)
					{
						include = false;
					}
					PointF location = new PointF((float)x, (float)y);
					points.Add(location);
					pointIndexes.lxu(index);
					if (include)
					{
						linePoints.Add(location);
						lineIndexes.lxu(index);
					}
					DataLabel3 label = point.GetLabel2();
					int xDigits = 0;
					if (point.GetValue() is double)
					{
						xDigits = (categoryAxis.bskp() ? DrawingUtils.GetSignificantDigits((double)point.GetValue()) : 0);
					}
					int yDigits = 0;
					if (point.GetTag() is double)
					{
						yDigits = (valueAxis.bskp() ? DrawingUtils.GetSignificantDigits((double)point.GetTag()) : 0);
					}
					bool xOutside = true;
					bool yOutside = true;
					// With bshz the inside test widens by half a slot. For example, a range of 1
					// to 5 accepts x values from 0.5 to 5.5.
					if (categoryAxis.bshz)
					{
						if ((categoryAxis.bskp() && DrawingUtils.RoundToPrecision(categoryAxis.bskc(point.GetAngle()), xDigits) <= DrawingUtils.RoundToPrecision(categoryAxis.bskc(categoryMax + 0.5), xDigits) && DrawingUtils.RoundToPrecision(categoryAxis.bskc(point.GetAngle()), xDigits) >= DrawingUtils.RoundToPrecision(categoryAxis.bskc(categoryMin - 0.5), xDigits)) || (!categoryAxis.bskp() && point.GetAngle() <= categoryMax + 0.5 && point.GetAngle() >= categoryMin - 0.5))
						{
							xOutside = false;
						}
					}
					else if ((categoryAxis.bskp() && DrawingUtils.RoundToPrecision(categoryAxis.bskc(point.GetAngle()), xDigits) <= DrawingUtils.RoundToPrecision(categoryAxis.bskc(categoryMax), xDigits) && DrawingUtils.RoundToPrecision(categoryAxis.bskc(point.GetAngle()), xDigits) >= DrawingUtils.RoundToPrecision(categoryAxis.bskc(categoryMin), xDigits)) || (!categoryAxis.bskp() && point.GetAngle() <= categoryMax && point.GetAngle() >= categoryMin))
					{
						xOutside = false;
					}
					if ((valueAxis.bskp() && DrawingUtils.RoundToPrecision(valueAxis.bskc(point.GetMargin()), yDigits) <= DrawingUtils.RoundToPrecision(valueAxis.bskc(valueMax), yDigits) && DrawingUtils.RoundToPrecision(valueAxis.bskc(point.GetMargin()), yDigits) >= DrawingUtils.RoundToPrecision(valueAxis.bskc(valueMin), yDigits)) || (!valueAxis.bskp() && point.GetMargin() <= valueMax && point.GetMargin() >= valueMin))
					{
						yOutside = false;
					}
					// A label entry holds series index, point index, position (shifted by
					// labelShift) and category axis. It is added when bvls() holds, the point is
					// included, and either IsActiveFlag() is set or the point lies within both
					// ranges.
					if (label.bvls() && (host.IsActiveFlag() || (!xOutside && !yOutside)) && include)
					{
						object[] entry = new object[4];
						entry[0] = series.GetIndex();
						entry[1] = index;
						entry[2] = location;
						if (labelShift != 0)
						{
							entry[2] = new PointF(location.X + labelShift, location.Y);
						}
						entry[3] = categoryAxis;
						labels.Add(entry);
					}
				}
			}
			else
			{
				// Every gap keeps its slot in points. In Interpolated mode the gap is left out of
				// the line list, so the neighbouring line points become adjacent.
				points.Add(null);
				pointIndexes.lxu(index);
				if (series.GetHost().GetEmptyCellMode() != PlotEmptyCellsType.Interpolated)
				{
					linePoints.Add(null);
					lineIndexes.lxu(index);
				}
			}
		}
		if (measureOnly)
		{
			return null;
		}
		ChartGeometry.DrawSeriesLines(context, series, linePoints, lineIndexes, bounds);
		LinePlotter.UpdatePointPositions(context, series, points, bounds);
		return labels;
	}

	internal static void UpdatePointPositions(RenderContext context, ChartSeriesNode series, IList points, Rectangle bounds)
	{
		// The rectangle is grown by 1 px on each side, so points lying exactly on the edge still
		// pass the bounds test.
		bounds = new Rectangle(bounds.X, bounds.Y, bounds.Width, bounds.Height);
		bounds.Inflate(1, 1);
		for (int i = 0; i < points.Count; i++)
		{
			object obj = points[i];
			if (obj != null)
			{
				ChartElement3 point = series.GetSeriesCollection().opb(i);
				// Positions are matched to points by list index i, which lines up with the data
				// point index only when points was built one entry per index from 0.
				if (point == null || (!point.GetPrintable() && !point.IsTagMatch() && !point.GetSelected()))
				{
					PointF location = (PointF)obj;
					if (!(location.X < bounds.X) && !(location.Y < bounds.Y) && !(location.X > bounds.Right) && !(location.Y > bounds.Bottom) && point.GetTextFormat().bpio())
					{
						point.GetTextFormat().oma(location.X, location.Y);
					}
				}
			}
		}
	}
}
