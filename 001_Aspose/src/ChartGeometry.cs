/*
 * Lays out and draws column bars and connected line series inside a plot rectangle.
 * ComputeStackedColumns turns each point value into a clipped rectangle and draws it through
 * DrawLeaderAndLabel. When the category axis is a date axis it hands the work to
 * CollectGroupedShapes instead. Both return object[] records of series index, point index,
 * unclipped rectangle, category axis and a direction flag, which DrawSeriesLabels later unpacks to
 * attach and place data labels through PositionLabel. DrawSeriesLines stores point bounds for a
 * line series and splits its positions into runs at gaps and format changes, drawing each run
 * inside a saved and restored graphics state.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

internal partial struct ChartGeometry
{
	/// <summary>
	/// Parameter g is the plot rectangle, i the baseline pixel Y, o the value at that baseline, and
	/// v the default category count. The method returns one record per drawn column whose label
	/// should be shown.
	/// </summary>
	internal static ArrayList ComputeStackedColumns(RenderContext c, ChartSeriesNode e, Rectangle g, float i, double o, int v)
	{
		float yValue;
		ChartAxisScale axis;
		ChartAxisScale axis2;
		ChartTitle chart = e.GetHost();
		FormatConditionList canvas = chart.GetCanvas();
		AxisGroup group = e.GetAxisGroup();
		int num;
		// Each axis group has its own category axis (axis) and value axis (axis2). num counts the
		// visible series in that group, and ComputeStep uses it to split a category slot among
		// them.
		if (group == AxisGroup.Primary)
		{
			axis = chart.GetPrimaryAxis();
			axis2 = chart.GetTitleAxis();
			num = canvas.CountVisible(AxisGroup.Primary);
		}
		else
		{
			axis = chart.GetSecondaryAxis();
			axis2 = chart.GetValueAxis();
			num = canvas.CountVisible(AxisGroup.Secondary);
		}
		if (axis.GetAxisKind() == AxisKind.Date)
		{
			return CollectGroupedShapes(c, e, g, i, o);
		}
		// On a log axis the range and the baseline value are taken into log space, so pixel
		// heights below are linear in the log value.
		double num2 = ((!axis2.IsLogScale()) ? axis2.GetMaximum() : axis2.ToLogScale(axis2.GetMaximum()));
		double num3 = ((!axis2.IsLogScale()) ? axis2.GetMinimum() : axis2.ToLogScale(axis2.GetMinimum()));
		o = ((!axis2.IsLogScale()) ? o : axis2.ToLogScale(o));
		// With no first point of the group's kind, num4 is 0 and num5 is 1.5. Otherwise they are
		// GetBarGap and GetOpacity divided by 100, and they feed ComputeStep as its g and i
		// arguments.
		float num4 = 0f;
		float num5 = 1.5f;
		DataPoint firstPoint = chart.GetCanvas().FindFirstOfKind(group);
		if (firstPoint != null)
		{
			num4 = (float)firstPoint.GetBarGap() / 100f;
			num5 = (float)firstPoint.GetOpacity() / 100f;
		}
		ArrayList arrayList = new ArrayList();
		float num6 = 0f;
		// num7 is the category count; a limited axis or a fixed minimum and maximum on a
		// category-based axis replaces v with another count.
		int num7 = v;
		if (axis.IsCategoryLimited)
		{
			num7 = (int)axis.GetMaximum();
			if (axis.CategoryMode == AxisKind4.Stacked)
			{
				num7 = chart.GetCanvas().GetOrderedItems().Count;
			}
		}
		if (!axis.IsAutoMaximum() && !axis.IsAutoMinimum() && axis.IsCategoryBased)
		{
			num7 = chart.GetCanvas().GetOrderedItems().Count;
		}
		// num6 is the number of slots across the width. Between categories, or with the legend
		// visible, each category gets a full slot. Otherwise the categories sit on ticks, so 5
		// categories give 4 slots; a single category still gives 1 slot, and a half offset adds
		// half a slot.
		if (axis.IsBetweenCategories() || chart.IsLegendVisible())
		{
			num6 = num7;
		}
		else
		{
			num6 = num7 - 1;
			if (num6 == 0f)
			{
				num6 = 1f;
			}
			if (axis.IsHalfOffset)
			{
				num6 += 0.5f;
			}
		}
		// num8 is the pixel width of one category slot.
		double num8 = (double)g.Width / (double)num6;
		int num9 = 1;
		float num10 = ComputeStep(num8, num, num4, num5);
		// num11 is one device pixel at the current horizontal zoom. If a bar would be narrower
		// than that, num5 is dropped to 0 and the width recomputed. If it is still too narrow,
		// num9 becomes a stride, e.g. width 0.25 at zoom 1 gives num9 = 4, so only every 4th point
		// is drawn in a slot 4 times as wide.
		float num11 = 1f / chart.GetZoomX();
		if (num10 < num11)
		{
			num5 = 0f;
			num10 = ComputeStep(num8, num, num4, num5);
			if (num10 < num11)
			{
				num9 = (int)(num11 / num10);
			}
			num8 *= (double)num9;
			num10 *= (float)num9;
		}
		// num12 is this series' position among the column series of its group. A series not found
		// there produces an empty list.
		int num12 = canvas.IndexOfWithKind(e, group, ChartType2.Column);
		if (num12 == -1)
		{
			return arrayList;
		}
		int num13 = e.GetIndex();
		DataPointCollection points = e.GetSeriesCollection();
		int num14 = 0;
		int num15 = 0;
		// With a fixed minimum on a category-based axis, drawing starts at point minimum - 1. A
		// minimum of 0 instead shifts every point one slot right through num15.
		if (!axis.IsAutoMaximum() && !axis.IsAutoMinimum() && axis.IsCategoryBased)
		{
			int num16 = (int)axis.GetMinimum();
			if (num16 > 0)
			{
				num14 = num16 - 1;
			}
			if (num16 == 0)
			{
				num15 = 1;
			}
		}
		for (int i2 = num14; i2 < points.Count; i2 += num9)
		{
			ChartElement3 point = points.GetPoint(i2);
			float num17 = num10;
			// num18 is the part of a bar that overlaps its neighbour, and num19 is the gap around
			// the cluster. num20 steps this series across the cluster by index × (width −
			// overlap).
			float num18 = num17 * num4;
			float num19 = num17 * num5;
			float num20 = (float)num12 * (num17 - num18);
			// Example with slot 100, 2 series, num4 = 0 and num5 = 1.5: the width is 28.57 and the
			// gap 42.86. Series 1 at point 2 then starts at 200 + 21.43 + 28.57 = 250 pixels from
			// the left edge.
			float num21 = (float)num8 * ((float)(i2 - num14 + num15) / (float)num9) + num19 / 2f + num20;
			// On-tick placement centres a category on its tick, so the cluster moves left by half
			// a slot.
			if (!axis.IsBetweenCategories() && !chart.IsLegendVisible())
			{
				num21 -= (float)(num8 / 2.0);
			}
			float num22;
			if (axis.IsReversed())
			{
				// A reversed category axis measures the same offset from the right edge and
				// subtracts the bar width, so the bar's right side lands on the mirrored position.
				num22 = (float)g.X + (float)g.Width - num21 - num17;
			}
			else
			{
				num22 = (float)g.X + num21;
			}
			// The position is computed before this test, but null or locked points add nothing.
			if (point == null || point.GetLocked())
			{
				continue;
			}
			double num23 = point.GetMargin();
			// yValue is the signed pixel distance from the baseline to the value. For baseline
			// value 0, value 50, range 0..100 and height 200, it is −100, which means 100 pixels
			// upward since screen Y grows downward.
			yValue = (float)((o - num23) / (num2 - num3) * (double)g.Height);
			// Values under one pixel from the baseline are pushed to ±1 so tiny nonzero values
			// stay visible. Only an exact 0 sets flag, which later skips drawing but still allows
			// a record.
			if (yValue < 0f && yValue > -1f)
			{
				yValue = -1f;
			}
			if (yValue > 0f && yValue < 1f)
			{
				yValue = 1f;
			}
			bool flag = false;
			if (yValue == 0f)
			{
				flag = true;
			}
			DataLabel errorBars = e.GetFillFormat();
			// The error-bar anchor sits at the column's horizontal centre and at the baseline
			// shifted by the signed yValue, which is the value end of the bar. On a log axis the
			// lower and upper heights are measured relative to the value's own pixel height rather
			// than from zero.
			if (errorBars != null && errorBars.GetAlignment() != Alignment.None && !point.GetEnabled())
			{
				PointF bootPoint = new PointF(num22 + num17 / 2f, i);
				double lowerLimit = 0.0;
				double upperLimit = 0.0;
				float height = 0f;
				float height2 = 0f;
				if (errorBars != null)
				{
					ErrorBarDrawer.ComputeValueRange(axis2, errorBars, num23, i2, points, v, ref lowerLimit, ref upperLimit);
					if (!axis2.IsLogScale())
					{
						height = (float)lowerLimit / (float)(num2 - num3) * (float)g.Height;
						height2 = (float)upperLimit / (float)(num2 - num3) * (float)g.Height;
					}
					else
					{
						float num24 = (float)num23 / (float)(num2 - num3) * (float)g.Height;
						height = num24 - (float)lowerLimit / (float)(num2 - num3) * (float)g.Height;
						height2 = (float)upperLimit / (float)(num2 - num3) * (float)g.Height - num24;
					}
					if (!axis2.IsReversed())
					{
						bootPoint.Y += yValue;
					}
					else
					{
						bootPoint.Y -= yValue;
					}
				}
				errorBars.SetAnchor(bootPoint, height, height2);
			}
			// num25 becomes the top edge. On a normal value axis a bar above the baseline
			// (negative yValue) starts yValue pixels higher, while a bar below starts at the
			// baseline. A reversed axis flips the two cases.
			float num25 = i;
			if (!axis2.IsReversed())
			{
				if (yValue < 0f)
				{
					yValue = 0f - yValue;
					num25 -= yValue;
				}
			}
			else if (yValue < 0f)
			{
				yValue = 0f - yValue;
			}
			else
			{
				num25 -= yValue;
			}
			RectangleF oldRect = new RectangleF(num22, num25, num17, yValue);
			// toOldRect keeps the unclipped rectangle for the returned record and for the label
			// visibility test.
			RectangleF toOldRect = new RectangleF(oldRect.X, oldRect.Y, oldRect.Width, oldRect.Height);
			// The bar is clipped to the plot's top, and to its bottom with one pixel of tolerance.
			if (oldRect.Y < (float)g.Y)
			{
				oldRect.Height -= (float)g.Y - oldRect.Y;
				oldRect.Y = g.Y;
			}
			if (oldRect.Bottom > (float)(g.Bottom + 1))
			{
				oldRect.Height -= oldRect.Bottom - (float)g.Bottom;
			}
			// Only bars that overlap the plot horizontally are trimmed to its left or right edge.
			if (oldRect.Right >= (float)g.X && oldRect.Left <= (float)g.Right)
			{
				if (oldRect.X < (float)g.X)
				{
					oldRect.Width -= (float)g.X - oldRect.X;
					oldRect.X = g.X;
				}
				else if (oldRect.Right > (float)g.Right)
				{
					oldRect.Width -= oldRect.Right - (float)g.Right;
				}
				// A bar trimmed to less than about a third of its width is dropped. For width 31
				// the limit is 10, so a clipped width of 8 gives 9 < 10 and nothing is drawn or
				// recorded.
				if (!(oldRect.Width + 1f < (num17 - 1f) / 3f))
				{
					if (!flag)
					{
						DrawLeaderAndLabel(c, point, oldRect, i, axis2, g);
					}
					// DrawSeriesLabels reads the record in exactly this order. The last slot is
					// true when the unclipped bar's centre lies above the baseline, i.e. it grows
					// upward. Otherwise it is true only for a zero value at most one pixel high on
					// a non-reversed value axis, and it tells PositionLabel which side counts as
					// the bar's end.
					object[] value = new object[5] { num13, i2, toOldRect, axis, false };
					if (toOldRect.Y + (toOldRect.Height - 1f) / 2f < i)
					{
						value[4] = true;
					}
					else
					{
						value[4] = num23 == 0.0 && toOldRect.Height <= 1f && !axis2.IsReversed();
					}
					if (IsLabelVisible(toOldRect, g, point.GetLabel2(), flag))
					{
						arrayList.Add(value);
					}
				}
			}
		}
		return arrayList;
	}

	/// <summary>
	/// A label counts as visible when the chart's active flag is set or the label sits inside the
	/// end. Otherwise the bar's top must be above the plot bottom. A top exactly on the plot bottom
	/// passes only for a zero-height bar (i), and one below it never passes.
	/// </summary>
	private static bool IsLabelVisible(RectangleF c, Rectangle e, DataLabel3 g, bool i)
	{
		if (g.GetLabelElement().GetChart().IsActiveFlag())
		{
			return true;
		}
		if (g.GetPosition() == LabelPosition2.InsideEnd)
		{
			return true;
		}
		if (!((double)c.Y < (double)(e.Y + e.Height)))
		{
			if ((double)c.Y != (double)(e.Y + e.Height))
			{
				return false;
			}
			if (!i)
			{
				return false;
			}
			return true;
		}
		return true;
	}

	/// <summary>
	/// RectangleF is a value type, so the width and height changes here affect only the second Draw
	/// call and not the caller's rectangle. The width loses half the layout width only when it is
	/// larger than that half, and the height is kept at least 1.
	/// </summary>
	private static void ApplyPlotAreaBounds(RenderContext c, ChartLabelElement e, RectangleF g)
	{
		e.GetRenderer().Draw(g);
		if (e.GetLayout().IsVisible())
		{
			if ((double)g.Width > (double)e.GetLayout().GetWidth() / 2.0)
			{
				g.Width -= (float)e.GetLayout().GetWidth() / 2f;
			}
			if (g.Height < 1f)
			{
				g.Height = 1f;
			}
			e.GetLayout().Draw(g);
		}
	}

	/// <summary>
	/// Date-axis version of the column layout. Point positions come from the category values
	/// returned by CollectLabelIndices, ordered items for the primary group and reverse items for
	/// the secondary, so bars sit by date offset and not by point order.
	/// </summary>
	private static ArrayList CollectGroupedShapes(RenderContext c, ChartSeriesNode e, Rectangle g, float i, double o)
	{
		float num = 0f;
		float num2 = 1.5f;
		FormatConditionList canvas = e.GetHost().GetCanvas();
		AxisGroup group = e.GetAxisGroup();
		DataPoint firstPoint = e.GetHost().GetCanvas().FindFirstOfKind(group);
		if (firstPoint != null)
		{
			num = (float)firstPoint.GetBarGap() / 100f;
			num2 = (float)firstPoint.GetOpacity() / 100f;
		}
		ChartAxisScale categoryAxis;
		ChartAxisScale axis;
		int num3;
		IndexList indices;
		if (group == AxisGroup.Primary)
		{
			categoryAxis = e.GetHost().GetPrimaryAxis();
			axis = e.GetHost().GetTitleAxis();
			num3 = canvas.CountVisible(AxisGroup.Primary);
			indices = AxisTickCalculator.CollectLabelIndices(e.GetHost().GetCanvas().GetOrderedItems(), e.GetHost().IsEnabledFlag());
		}
		else
		{
			categoryAxis = e.GetHost().GetSecondaryAxis();
			axis = e.GetHost().GetValueAxis();
			num3 = canvas.CountVisible(AxisGroup.Secondary);
			indices = AxisTickCalculator.CollectLabelIndices(e.GetHost().GetCanvas().GetReverseItems(), e.GetHost().IsEnabledFlag());
		}
		double num4 = ((!axis.IsLogScale()) ? axis.GetMaximum() : axis.ToLogScale(axis.GetMaximum()));
		double num5 = ((!axis.IsLogScale()) ? axis.GetMinimum() : axis.ToLogScale(axis.GetMinimum()));
		o = ((!axis.IsLogScale()) ? o : axis.ToLogScale(o));
		ArrayList arrayList = new ArrayList();
		int num6 = indices.GetCount();
		AxisScale baseUnit = categoryAxis.GetBaseUnit();
		int num7 = (int)categoryAxis.GetMinimum();
		int num8 = (int)categoryAxis.GetMaximum();
		float num9 = 0f;
		// Slot count is the number of base-unit periods from minimum to maximum. Between
		// categories it is the absolute difference plus one, so minimum and maximum 10 days apart
		// give 11 slots. On ticks it is the raw difference, at least 1, plus 0.5 with a half
		// offset.
		if (categoryAxis.IsBetweenCategories() || e.GetHost().IsLegendVisible())
		{
			num9 = Math.Abs(AxisPainter.DateDifference(baseUnit, num8, num7, e.GetHost().IsEnabledFlag())) + 1;
		}
		else
		{
			num9 = AxisPainter.DateDifference(baseUnit, num8, num7, e.GetHost().IsEnabledFlag());
			if (num9 == 0f)
			{
				num9 = 1f;
			}
			if (categoryAxis.IsHalfOffset)
			{
				num9 += 0.5f;
			}
		}
		double num10 = (double)g.Width / (double)num9;
		int num11 = 1;
		float num12 = ComputeStep(num10, num3, num, num2);
		float num13 = 1f / e.GetHost().GetZoomX();
		// Unlike ComputeStackedColumns, the gap is dropped only below 85% of a pixel, while the
		// stride test still uses the full pixel.
		if (num12 < num13 * 0.85f)
		{
			num2 = 0f;
			num12 = ComputeStep(num10, num3, num, num2);
			if (num12 < num13)
			{
				num11 = (int)(num13 / num12);
			}
			num10 *= (double)num11;
			num12 *= (float)num11;
		}
		for (int num14 = 0; num14 < num6; num14 += num11)
		{
			ChartElement3 point = e.GetSeriesCollection().GetPoint(num14);
			float num15 = num12;
			float num16 = num15 * num;
			float num17 = num15 * num2;
			// num19 keeps the raw category value for the range test before recording, while num18
			// is truncated to its period start. num20 is the number of base units between that
			// start and the axis minimum, and it picks the slot.
			int num18 = indices[num14];
			int num19 = num18;
			num18 = AxisPainter.TruncateToPeriodStart(baseUnit, num18, e.GetHost().IsEnabledFlag());
			int num20 = AxisPainter.DateDifference(baseUnit, num18, num7, e.GetHost().IsEnabledFlag());
			float num21 = (float)(num10 * ((double)num20 / (double)num11));
			if (!categoryAxis.IsBetweenCategories() && !e.GetHost().IsLegendVisible())
			{
				num21 -= (float)(num10 / 2.0);
			}
			// Here the half gap and a one-pixel shift are part of the base X, and a reversed axis
			// also subtracts the bar width.
			float num23;
			if (categoryAxis.IsReversed())
			{
				float num22 = num17 / 2f;
				num23 = (float)g.X + (float)g.Width - num21 - num22 - num15 - 1f;
			}
			else
			{
				float num22 = num17 / 2f;
				num23 = (float)g.X + num21 + num22 + 1f;
			}
			// The series position is looked up inside the loop. A -1 returns what has been
			// collected so far, which is empty on the first pass.
			int num24 = canvas.IndexOfWithKind(e, group, ChartType2.Column);
			if (num24 == -1)
			{
				return arrayList;
			}
			int num25 = e.GetIndex();
			// The series offset within the cluster follows the axis direction, so a reversed axis
			// moves later series left.
			if (categoryAxis.IsReversed())
			{
				num23 -= (float)num24 * (num15 - num16);
			}
			else
			{
				num23 += (float)num24 * (num15 - num16);
			}
			if (point != null && !point.GetLocked())
			{
				double num26 = point.GetMargin();
				float num27 = (float)((o - num26) / (num4 - num5) * (double)g.Height);
				if (num27 < 0f && num27 > -1f)
				{
					num27 = -1f;
				}
				if (num27 > 0f && num27 < 1f)
				{
					num27 = 1f;
				}
				bool flag = false;
				if (num27 == 0f)
				{
					flag = true;
				}
				DataLabel errorBars = e.GetFillFormat();
				if (errorBars != null && errorBars.GetAlignment() != Alignment.None && !point.GetEnabled())
				{
					PointF bootPoint = new PointF(num23 + num15 / 2f, i);
					double lowerLimit = 0.0;
					double upperLimit = 0.0;
					float height = 0f;
					float height2 = 0f;
					if (errorBars != null)
					{
						ErrorBarDrawer.ComputeValueRange(axis, errorBars, num26, num14, e.GetSeriesCollection(), num6, ref lowerLimit, ref upperLimit);
						if (!axis.IsLogScale())
						{
							height = (float)lowerLimit / (float)(num4 - num5) * (float)g.Height;
							height2 = (float)upperLimit / (float)(num4 - num5) * (float)g.Height;
						}
						else
						{
							float num28 = (float)num26 / (float)(num4 - num5) * (float)g.Height;
							height = num28 - (float)lowerLimit / (float)(num4 - num5) * (float)g.Height;
							height2 = (float)upperLimit / (float)(num4 - num5) * (float)g.Height - num28;
						}
						if (!axis.IsReversed())
						{
							bootPoint.Y += num27;
						}
						else
						{
							bootPoint.Y -= num27;
						}
					}
					errorBars.SetAnchor(bootPoint, height, height2);
				}
				float num29 = i;
				if (!axis.IsReversed())
				{
					if (num27 < 0f)
					{
						num27 = 0f - num27;
						num29 -= num27;
					}
				}
				else if (num27 < 0f)
				{
					num27 = 0f - num27;
				}
				else
				{
					num29 -= num27;
				}
				RectangleF cell = new RectangleF(num23, num29, num15, num27);
				RectangleF toOldRect = new RectangleF(cell.X, cell.Y, cell.Width, cell.Height);
				if (cell.Y < (float)g.Y)
				{
					cell.Height -= (float)g.Y - cell.Y;
					cell.Y = g.Y;
				}
				if (cell.Bottom > (float)(g.Bottom + 1))
				{
					cell.Height -= cell.Bottom - (float)g.Bottom;
				}
				bool flag2 = false;
				// flag2 keeps the last point when its left edge is less than one pixel past the
				// plot's right edge. Such a bar is kept and is not trimmed on the right.
				if (num14 == num6 - 1 && cell.Left > (float)g.Right && cell.Left - (float)g.Right < 1f)
				{
					flag2 = true;
				}
				if (cell.Right >= (float)g.X && (cell.Left <= (float)g.Right || flag2))
				{
					if (cell.X < (float)g.X)
					{
						cell.Width -= (float)g.X - cell.X;
						cell.X = g.X;
					}
					else if (cell.Right > (float)g.Right && !flag2)
					{
						cell.Width -= cell.Right - (float)g.Right;
					}
					if (!(cell.Width + 1f < (num15 - 1f) / 3f))
					{
						if (!flag)
						{
							DrawLeaderAndLabel(c, point, cell, i, axis, g);
						}
						// This record's flag starts true. It stays true when the clipped top is
						// above the baseline, and otherwise holds only for a zero value on a
						// non-reversed value axis.
						object[] value = new object[5] { num25, num14, toOldRect, categoryAxis, true };
						if (cell.Y < i)
						{
							value[4] = true;
						}
						else
						{
							value[4] = num26 == 0.0 && !axis.IsReversed();
						}
						// The record is also dropped when the raw date is before the axis minimum
						// or its period start is after the maximum.
						if (IsLabelVisible(toOldRect, g, point.GetLabel2(), flag) && num19 >= num7 && num18 <= num8)
						{
							arrayList.Add(value);
						}
					}
				}
			}
		}
		return arrayList;
	}

	/// <summary>
	/// Bar width is slot width divided by (e − g·(e − 1) + i), where e is the series count. For
	/// slot 100, 2 series, g 0 and i 1.5 this is 100 / 3.5 = 28.57; with g 0.5 it becomes 100 / 3 =
	/// 33.33.
	/// </summary>
	private static float ComputeStep(double c, int e, float g, float i)
	{
		return (float)(c / (double)((float)e - g * ((float)e - 1f) + i));
	}

	private static void DrawLeaderAndLabel(RenderContext c, ChartElement3 e, RectangleF g, float i, ChartAxisScale o, Rectangle v)
	{
		// Bars lower than 0.0001 pixels, or points where IsTagMatch is true, draw nothing and get
		// no bounds.
		if ((double)g.Height >= 0.0001 && !e.IsTagMatch())
		{
			// The clip is the plot rectangle grown by one pixel on every side, and the graphics
			// state saved here is restored after the fill is drawn.
			Rectangle rectangle = new Rectangle(v.X, v.Y, v.Width, v.Height);
			rectangle.Inflate(1, 1);
			GraphicsState nState = c.Save();
			c.SetClip(rectangle);
			if (e.GetLineFormat().GetLineKind() != LineKind.None || e.GetFillFormat().IsVisible())
			{
				// Bounds are stored only when there is a line kind or a visible fill.
				e.SetBounds(new RectangleF(g.X, g.Y, g.Width, g.Height));
			}
			ApplyDefaultBorder(e);
			if (e.GetLineFormat().GetLineKind() != LineKind.None)
			{
				// Unless the fill is clipped, the height is cut back to the plot bottom before the
				// line-format draw.
				if ((double)g.Bottom > (double)v.Bottom && !e.GetFillFormat().IsClipped())
				{
					g.Height -= g.Bottom - v.Bottom;
				}
				if (e.GetLineFormat().HasGradient() && e.GetLineFormat().GetGradient().GetGradientKind() == ChartLayoutOption.Gradient)
				{
					// A gradient of kind Gradient gets its stops set from the point's value before
					// drawing.
					e.GetLineFormat().GetGradient().GetStops().SetValue(e.GetMargin());
				}
				// The line-format draw is skipped for bars of 0.1 pixel height or less, while the
				// fill draw below always runs.
				if ((double)g.Height > 0.1)
				{
					e.GetLineFormat().Draw(g);
				}
			}
			e.GetFillFormat().Draw(g);
			c.RestoreState(nState);
		}
	}

	/// <summary>
	/// Only an automatic line format without gradient and with a line kind is changed. With 16
	/// series or fewer, an empty colour takes the series border colour and a fill with any kind
	/// becomes black. With more than 16 series, the line colour is reset to its default.
	/// </summary>
	internal static void ApplyDefaultBorder(ChartElement3 c)
	{
		BrushFactory3 lineFormat = c.GetLineFormat();
		FillFormat3 fillFormat = c.GetFillFormat();
		if (lineFormat.IsAutomatic() && !lineFormat.HasGradient() && lineFormat.GetLineKind() != LineKind.None)
		{
			if (c.GetOwner().GetSeriesCount() <= 16)
			{
				if (lineFormat.GetColor().IsEmpty)
				{
					lineFormat.SetColor(c.GetSource().GetSeries().GetBorder().GetColor());
				}
				if (fillFormat.GetFillKind() != ChartLayoutOption.None)
				{
					fillFormat.SetColor(Color.Black);
				}
			}
			else
			{
				lineFormat.SetColor(lineFormat.GetDefaultColor());
			}
		}
	}

	/// <summary>
	/// Each record comes from ComputeStackedColumns or CollectGroupedShapes. num3, a fifth of the
	/// chart width, is passed on as x to MeasureLabel, and j is the record's position in the list.
	/// </summary>
	internal static void DrawSeriesLabels(RenderContext c, ChartTitle e, ArrayList g, bool i)
	{
		for (int j = 0; j < g.Count; j++)
		{
			object[] array = (object[])g[j];
			int num = (int)array[0];
			int num2 = (int)array[1];
			RectangleF fBar = (RectangleF)array[2];
			ChartAxisScale dataPoint = (ChartAxisScale)array[3];
			bool point = (bool)array[4];
			int num3 = (int)(((ChartElement)e).Width * 0.2f);
			DataLabelRenderer.AttachDataLabels(e, num, num2, i);
			PositionLabel(c, dataPoint, num, num2, fBar, point, num3, j);
		}
	}

	private static void PositionLabel(RenderContext c, ChartAxisScale e, int g, int i, RectangleF o, bool v, int x, int y)
	{
		FormatConditionList conditions = e.GetBaseObject().GetCanvas();
		ChartSeriesNode series = conditions.GetConditionAt(g);
		ChartElement3 point = conditions.GetConditionAt(g).GetSeriesCollection().GetPoint(i);
		DataLabel3 label = point.GetLabel2();
		// Labels with the Line shape type are not placed here.
		if (label.GetShapeType() == Aspose.Cells.Drawing.DataLabelShapeType.Line)
		{
			return;
		}
		SizeF sizeF = DataLabelRenderer.MeasureLabel(c, e, conditions, g, i, x, y);
		// num starts as the X that centres the measured label on the bar. A fixed-size label moves
		// left by half its extra width. For default or centre anchoring it also moves up by half
		// its extra height.
		float num = o.X + o.Width / 2f - sizeF.Width / 2f;
		float num2 = 0f;
		bool flag = label.GetTextAnchor() == LabelPosition2.Default;
		bool flag2 = label.GetLabelElement().IsAutoSize();
		SizeF sizeF2 = new SizeF(sizeF.Width, sizeF.Height);
		if (!flag2)
		{
			sizeF2.Width = label.GetLabelElement().GetCustomWidth();
			sizeF2.Height = label.GetLabelElement().GetCustomHeight();
			num -= (sizeF2.Width - sizeF.Width) / 2f;
			if (flag || label.GetTextAnchor() == LabelPosition2.Center)
			{
				num2 -= (sizeF2.Height - sizeF.Height) / 2f;
			}
		}
		int num3 = 0;
		LabelPosition2 position = label.GetPosition();
		// BestFit is replaced by the position group of the series' chart type before the switch.
		if (position == LabelPosition2.BestFit)
		{
			position = DataLabelRenderer.GetPositionGroup(series.GetChartType());
		}
		// num3 is a small pixel nudge added after the switch. For an upward bar (v), inside base
		// puts the label at the bar bottom nudged up 1, or 3 for percent-stacked when Y passes
		// 250. Inside end puts it at the top nudged down 5. Any other position puts it above the
		// top nudged up 5. For a downward bar these sides swap.
		switch (position)
		{
		case LabelPosition2.Center:
			num2 += o.Y + o.Height / 2f - sizeF.Height / 2f;
			break;
		case LabelPosition2.InsideBase:
			if (v)
			{
				num2 += o.Y + o.Height - sizeF.Height;
				num3 = -1;
				if (conditions.GetSettings() == AxisKind4.PercentStacked && 250f < num2)
				{
					num3 = -3;
				}
				if (!flag2 && !flag)
				{
					num2 -= sizeF2.Height - sizeF.Height;
				}
			}
			else
			{
				num2 += o.Y;
				num3 = 5;
				if (!flag2 && !flag)
				{
					num2 += sizeF2.Height - sizeF.Height;
				}
			}
			break;
		case LabelPosition2.InsideEnd:
			if (v)
			{
				num2 += o.Y;
				num3 = 5;
				if (!flag2 && !flag)
				{
					num2 += sizeF2.Height - sizeF.Height;
				}
			}
			else
			{
				num2 += o.Y + o.Height - sizeF.Height;
				num3 = -1;
				if (!flag2 && !flag)
				{
					num2 -= sizeF2.Height - sizeF.Height;
				}
			}
			break;
		default:
			if (v)
			{
				num2 += o.Y - sizeF.Height;
				num3 = -5;
				if (!flag2 && !flag)
				{
					num2 -= sizeF2.Height - sizeF.Height;
				}
			}
			else
			{
				num2 += o.Y + o.Height;
				num3 = 5;
				if (!flag2 && !flag)
				{
					num2 += sizeF2.Height - sizeF.Height;
				}
			}
			break;
		}
		// Waterfall charts get no nudge.
		if (e.GetBaseObject().GetChartKind() == ChartType2.Waterfall)
		{
			num3 = 0;
		}
		num2 += (float)num3;
		// A negative BestFit value in a percent-stacked chart, on a bar under 5 pixels high with a
		// non-reversed caption, moves its label down by half the bar height plus one label height.
		if (point.GetMargin() < 0.0 && label.GetPosition() == LabelPosition2.BestFit && o.Height < 5f && conditions.GetSettings() == AxisKind4.PercentStacked && !e.GetBaseObject().GetCaption().IsReversed())
		{
			num2 += o.Height / 2f + sizeF.Height;
		}
		// For column series the label is held inside the bar's far side. An upward bar's label
		// bottom plus LabelMargin may not pass the bar bottom, and a downward bar's label may not
		// start above the bar top.
		if (conditions.GetConditionAt(g).IsOfType(ChartType2.Column))
		{
			if (v)
			{
				if (num2 + DataLabelRenderer.LabelMargin + sizeF.Height > o.Bottom)
				{
					num2 -= num2 + DataLabelRenderer.LabelMargin + sizeF.Height - o.Bottom;
				}
			}
			else if (num2 < o.Y)
			{
				num2 += o.Y - num2;
			}
		}
		ChartTitle chart = e.GetBaseObject();
		// Position is rounded and size rounded up. The element's own PositionLabel may still move
		// the label, so the final rectangle is read back from Bounds.
		label.GetLabelElement().RequestedBounds = new Rectangle(DrawingUtils.RoundToInt(num), DrawingUtils.RoundToInt(num2), DrawingUtils.CeilingToInt(sizeF.Width), DrawingUtils.CeilingToInt(sizeF.Height));
		label.GetLabelElement().PositionLabel();
		RectangleF rectangleF = new RectangleF(label.GetLabelElement().Bounds.X, label.GetLabelElement().Bounds.Y, label.GetLabelElement().Bounds.Width, label.GetLabelElement().Bounds.Height);
		// The anchor point is one label height inside the bar from its value end. A wedge callout
		// placed right of centre on an upward bar instead anchors at the bar's right edge, halfway
		// down.
		float x2 = o.X + o.Width / 2f;
		float num4;
		if (v)
		{
			num4 = o.Y + sizeF.Height;
			if (label.GetShapeType() == Aspose.Cells.Drawing.DataLabelShapeType.WedgeRectCallout && label.GetLabelElement().Bounds.X > o.X + o.Width / 2f)
			{
				num4 = o.Y + o.Height / 2f;
				x2 = o.X + o.Width;
			}
		}
		else
		{
			num4 = o.Bottom - sizeF.Height;
		}
		label.AnchorPoint = new PointF(x2, num4);
		if (!chart.IsOutsideBounds(rectangleF))
		{
			bool flag3 = true;
			// An outside-end label, except on waterfall and histogram series, is drawn only when
			// the value does not exceed the value axis maximum. That maximum is compared ×100 on a
			// percent scale and as its logarithm in the axis base on a log scale.
			if (series.GetChartType() != ChartType2.Waterfall && series.GetChartType() != ChartType2.Histogram && label.GetPosition() == LabelPosition2.OutsideEnd)
			{
				ChartAxisScale valueAxis = ((series.GetAxisGroup() == AxisGroup.Primary) ? chart.GetTitleAxis() : chart.GetValueAxis());
				if (valueAxis.IsPercentScale())
				{
					flag3 = point.GetMargin() <= valueAxis.GetMaximum() * 100.0;
				}
				else if (valueAxis.IsLogScale())
				{
					flag3 = point.GetMargin() <= Math.Log(valueAxis.GetMaximum(), valueAxis.LogBase());
				}
				else
				{
					flag3 = point.GetMargin() <= valueAxis.GetMaximum();
				}
			}
			if (flag3)
			{
				chart.ClampBounds(ref rectangleF);
				DataLabelRenderer.DrawLabel(c, e, conditions, g, i, rectangleF);
				// flag4 means both custom X and custom Y are set. flag5 means the label already
				// touches the bar: either vertically centred within 2 pixels with its right edge
				// (or X + 10 when under 5 wide) inside the bar, or its bottom within 2 pixels and
				// centre within 3 pixels of endP.
				bool flag4 = label.GetLabelElement().HasCustomX() && label.GetLabelElement().HasCustomY();
				PointF endP = PointF.Empty;
				endP.X = o.X + o.Width / 2f;
				if (v)
				{
					endP.Y = o.Y;
				}
				else
				{
					endP.Y = o.Bottom;
				}
				bool flag5 = false;
				float num5 = label.GetLabelElement().Bounds.Y + label.GetLabelElement().Bounds.Height / 2;
				if (num5 > o.Y && num5 < o.Bottom && Math.Abs(num5 - o.Y - (o.Bottom - num5)) < 2f)
				{
					float num6 = label.GetLabelElement().Bounds.X + label.GetLabelElement().Bounds.Width;
					if (label.GetLabelElement().Bounds.Width < 5)
					{
						num6 = label.GetLabelElement().Bounds.X + 10;
					}
					if (num6 > o.X && num6 < o.Right)
					{
						flag5 = true;
					}
				}
				float num7 = Math.Abs(label.GetLabelElement().Bounds.Y + label.GetLabelElement().Bounds.Height - endP.Y);
				float num8 = Math.Abs(label.GetLabelElement().Bounds.X + label.GetLabelElement().Bounds.Width / 2 - endP.X);
				if (num7 < 2f && num8 < 3f)
				{
					flag5 = true;
				}
				// A leader line is drawn only when the series has leader lines, the label has no
				// custom position, does not already touch the bar, and is not a wedge callout.
				if (series.HasLeaderLines() && !flag4 && !flag5 && label.GetShapeType() != Aspose.Cells.Drawing.DataLabelShapeType.WedgeRectCallout)
				{
					DataLabelRenderer.DrawConnector(c, series.GetLeaderLines(), label.GetLabelElement().Bounds, endP, 4f, o, 0);
				}
			}
		}
	}

	/// <summary>
	/// g holds boxed PointF positions or null gaps, and i maps each list position to its point
	/// index. The first pass stores a zero-size bound on every existing point. It then nulls, in g
	/// itself, positions whose coordinates scaled by 1/10 fail IsOutsideClip against the context
	/// bounds.
	/// </summary>
	internal static void DrawSeriesLines(RenderContext c, ChartSeriesNode e, ArrayList g, IndexList i, Rectangle o)
	{
		RectangleF rectangleF = c.Bounds();
		ChartElement3 firstPoint = null;
		for (int j = 0; j < g.Count; j++)
		{
			if (g[j] == null)
			{
				continue;
			}
			PointF pointF = (PointF)g[j];
			ChartElement3 point = e.GetSeriesCollection().GetPoint(i[j]);
			if (point != null)
			{
				point.SetBounds(new RectangleF(pointF.X, pointF.Y, 0f, 0f));
				if (firstPoint == null)
				{
					firstPoint = point;
				}
			}
			if (IsOutsideClip(new PointF(pointF.X / 10f, pointF.Y / 10f), rectangleF))
			{
				g[j] = null;
			}
		}
		// The count includes null entries, so a list of two gaps still reaches the drawing code
		// and simply draws nothing.
		if (g.Count <= 1)
		{
			return;
		}
		GraphicsState nState = c.Save();
		c.SetClip(o);
		c.ApplySmoothing(SmoothingMode.AntiAlias, true);
		// A smooth series uses the first branch unless the first point has a solid dash and the
		// list holds 100 or more entries. For example, 150 solid points go to the second branch.
		bool flag = firstPoint != null && firstPoint.GetFillFormat().GetLineStyle().GetDashCode() == DashStyleCode.Solid;
		if (e.IsSmooth() && (!flag || (flag && g.Count < 100)))
		{
			if (g.Count > 1)
			{
				ArrayList arrayList = new ArrayList();
				ArrayList arrayList2 = new ArrayList();
				object obj = null;
				ChartElement3 current = null;
				int num = 0;
				// The run starts at the first entry whose point is not skipped by GetPrintable,
				// IsTagMatch or GetSelected. If every entry is skipped, num stays 0 and the next
				// loop walks the whole list.
				for (int k = 0; k < g.Count; k++)
				{
					ChartElement3 candidate = e.GetSeriesCollection().GetPoint(i[k]);
					if (candidate != null && (candidate.GetPrintable() || candidate.IsTagMatch() || candidate.GetSelected()))
					{
						continue;
					}
					obj = g[k];
					current = candidate;
					if (obj != null)
					{
						arrayList.Add(obj);
						arrayList2.Add(obj);
					}
					num = k + 1;
					break;
				}
				for (; num < g.Count; num++)
				{
					// Scatter-with-lines in standard layout bridges null gaps. All other types end
					// the run there.
					if (g[num] == null && e.GetChartType() == ChartType2.ScatterLines && e.GetDisplayOptions().GetSettings() == AxisKind4.Standard)
					{
						continue;
					}
					object obj2 = g[num];
					ChartElement3 next = e.GetSeriesCollection().GetPoint(i[num]);
					// Radar series compare the last entry against point 0.
					if (num == g.Count - 1 && (e.GetChartType() == ChartType2.RadarLines || e.GetChartType() == ChartType2.RadarMarkers))
					{
						next = e.GetSeriesCollection().GetPoint(0);
					}
					// A gap draws the run only if it has at least two positions, then empties both
					// lists.
					if (next == null || obj2 == null)
					{
						if (arrayList.Count > 1)
						{
							DrawLineSegments(c, current, arrayList, arrayList2, o);
						}
						arrayList.Clear();
						arrayList2.Clear();
					}
					else if (!next.GetPrintable() && !next.IsTagMatch() && !next.GetSelected())
					{
						// When the format changes, the run so far is drawn and a new one starts
						// from its last position, so the line stays continuous. arrayList2 is not
						// cleared in this case.
						if (current != null && !current.GetFillFormat().Matches(next.GetFillFormat()) && arrayList.Count > 1)
						{
							DrawLineSegments(c, current, arrayList, arrayList2, o);
							current = next;
							PointF item = (PointF)arrayList[arrayList.Count - 1];
							arrayList.Clear();
							if (obj2 != null)
							{
								arrayList.Add(item);
								arrayList.Add(obj2);
								arrayList2.Add(obj2);
								continue;
							}
						}
						if (obj2 != null)
						{
							PointF pointF2 = (PointF)g[num];
							if (arrayList.Count > 1)
							{
								// A position within half a pixel of the run's last one draws the
								// run and empties both lists before the position is added.
								PointF pointF3 = (PointF)arrayList[arrayList.Count - 1];
								if ((double)Math.Abs(pointF3.X - pointF2.X) < 0.5 && (double)Math.Abs(pointF3.Y - pointF2.Y) < 0.5)
								{
									DrawLineSegments(c, current, arrayList, arrayList2, o);
									arrayList.Clear();
									arrayList2.Clear();
								}
							}
							arrayList.Add(obj2);
							arrayList2.Add(obj2);
						}
						current = next;
					}
				}
				if (arrayList.Count > 1)
				{
					DrawLineSegments(c, current, arrayList, arrayList2, o);
				}
			}
		}
		else if (g.Count > 1)
		{
			ArrayList arrayList3 = new ArrayList();
			object obj3 = null;
			ChartElement3 current2 = null;
			int num2 = 0;
			// Same start search as the smooth branch, except that positions with X below −32768
			// are also passed over.
			for (int l = 0; l < g.Count; l++)
			{
				ChartElement3 candidate2 = e.GetSeriesCollection().GetPoint(i[l]);
				if (candidate2 != null && (candidate2.GetPrintable() || candidate2.IsTagMatch() || candidate2.GetSelected()))
				{
					continue;
				}
				obj3 = g[l];
				if (obj3 != null && ((PointF)obj3).X < -32768f)
				{
					continue;
				}
				current2 = candidate2;
				if (obj3 != null)
				{
					arrayList3.Add(obj3);
				}
				num2 = l + 1;
				break;
			}
			for (; num2 < g.Count; num2++)
			{
				object obj4 = g[num2];
				ChartElement3 next2 = e.GetSeriesCollection().GetPoint(i[num2]);
				if (num2 == g.Count - 1 && (e.GetChartType() == ChartType2.RadarLines || e.GetChartType() == ChartType2.RadarMarkers))
				{
					next2 = e.GetSeriesCollection().GetPoint(0);
				}
				if (next2 != null && (next2.GetPrintable() || next2.IsTagMatch() || next2.GetSelected()))
				{
					continue;
				}
				// A gap draws the current run if it has at least two positions. current2 then
				// takes the new point, which may be null.
				if (next2 == null || obj4 == null)
				{
					if (arrayList3.Count > 1)
					{
						PointF[] array = ToPointArray(arrayList3);
						DrawSmoothedLine(c, array, current2, o);
					}
					arrayList3.Clear();
					current2 = next2;
					continue;
				}
				// A style change draws the run and restarts from its last position plus the new
				// one.
				if (current2 != null && !current2.GetFillFormat().IsSameStyle(next2.GetFillFormat()) && arrayList3.Count > 1)
				{
					PointF[] array2 = ToPointArray(arrayList3);
					DrawSmoothedLine(c, array2, current2, o);
					current2 = next2;
					PointF item2 = (PointF)arrayList3[arrayList3.Count - 1];
					arrayList3.Clear();
					if (obj4 != null)
					{
						arrayList3.Add(item2);
						arrayList3.Add(obj4);
						continue;
					}
				}
				if (obj4 != null)
				{
					arrayList3.Add(obj4);
				}
				current2 = next2;
			}
			if (arrayList3.Count > 1)
			{
				PointF[] array3 = ToPointArray(arrayList3);
				DrawSmoothedLine(c, array3, current2, o);
			}
		}
		c.RestoreState(nState);
	}

	/// <summary>
	/// Returns the angle at lorrivan using the law of cosines. If two points coincide the divisor
	/// is zero and the result is NaN, which fails every comparison.
	/// </summary>
	private static double AngleBetween(PointF c, PointF e, PointF g)
	{
		double val = Math.Sqrt(Math.Pow(e.Y - c.Y, 2.0) + Math.Pow(e.X - c.X, 2.0));
		double num = Math.Sqrt(Math.Pow(g.Y - e.Y, 2.0) + Math.Pow(g.X - e.X, 2.0));
		double val2 = Math.Sqrt(Math.Pow(g.Y - c.Y, 2.0) + Math.Pow(g.X - c.X, 2.0));
		// The result is in radians from 0 to π. For c = (0,0), e = (1,0), g = (2,0) the sides are
		// 1, 1 and 2, so the cosine is (1 + 1 − 4) / 2 = −1, giving π, a straight continuation.
		return Math.Acos((Math.Pow(val, 2.0) + Math.Pow(num, 2.0) - Math.Pow(val2, 2.0)) / (2.0 * val * num));
	}

	/// <summary>
	/// Callers pass at least two points. With exactly two, only the part of the segment that
	/// ClipLine returns is drawn, and nothing is drawn when it returns null.
	/// </summary>
	private static void DrawSmoothedLine(RenderContext c, PointF[] e, ChartElement3 g, Rectangle i)
	{
		if (e.Length < 3)
		{
			PointF[] array = ClipLine(i, e[0], e[1]);
			if (array != null)
			{
				g.GetFillFormat().Draw(array[0], array[1]);
			}
			return;
		}
		e = NormalizePoints(e);
		ArrayList arrayList = new ArrayList();
		PointF pointF = e[0];
		PointF pointF2 = e[1];
		arrayList.Add(pointF);
		arrayList.Add(pointF2);
		for (int j = 2; j < e.Length; j++)
		{
			PointF pointF3 = e[j];
			double num = AngleBetween(pointF, pointF2, pointF3);
			num = num * 180.0 / Math.PI;
			// A solid effect fill with alpha below 255 never splits, so the whole run becomes one
			// polyline.
			if (g.GetEffects().GetFillKind() == ChartLayoutOption.Solid && g.GetEffects().GetForeColor().A != byte.MaxValue)
			{
				arrayList.Add(pointF3);
				pointF = pointF2;
				pointF2 = pointF3;
				continue;
			}
			// A turn sharper than 30° ends the polyline. The segment into the new point is drawn
			// on its own, and a new polyline starts from that segment. For (0,0), (10,0), (0,1)
			// the angle at (10,0) is about 5.7°, so the run splits.
			if (num < 30.0)
			{
				DrawPolyline(c, arrayList, g);
				g.GetFillFormat().Draw(pointF2, pointF3);
				pointF = pointF2;
				pointF2 = pointF3;
				arrayList.Clear();
				arrayList.Add(pointF);
				arrayList.Add(pointF2);
			}
			else
			{
				arrayList.Add(pointF3);
				pointF = pointF2;
				pointF2 = pointF3;
			}
		}
		// The remaining polyline is drawn when it still has at least two points.
		if (arrayList.Count > 1)
		{
			DrawPolyline(c, arrayList, g);
		}
	}
}
