/*
 * Turns chart data points into projected 3D outlines for box, pyramid, cylinder and cone shapes
 * and hands the resulting points to drawing helpers. GetCornerPoint does the projection for every
 * builder here. Each builder turns a value-axis position into a span around the plot centre and a
 * signed depth offset, then asks GetCornerPoint for one corner of the skewed rectangle that the
 * chart's rotation and elevation produce. DispatchSegment picks top and bottom scale factors per
 * series kind, from the stacking totals of SumSeriesValues or FindExtremeTotals or from the
 * chart-wide ratio of ComputeScaleFactor, and carries the last top scale between calls through its
 * ref argument. The point builders add the bottom and top outlines to the point's Entries and
 * Series lists before drawing, and RenderPolygonChain fills quadrilaterals between consecutive
 * faces.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

#region Sub Class

internal partial struct ArcRenderer
{


	/// <summary>
	/// Picks the top and bottom scale factors for one segment from the series kind and stacking
	/// mode. Box and pyramid kinds are then drawn as a box outline and cylinder and cone kinds
	/// through DrawRingSegments; other kinds draw nothing. Both scales start at 1, so Box and
	/// Cylinder stay unscaled. previousScale is read and written by reference, so a zero-margin
	/// point reuses the scale left by the previous call that shared the same variable.
	/// </summary>
	private static void DispatchSegment(RenderContext context, ChartBuilder point, ChartContext2 chart, float start, float width, float depth, float centerY, float height, double value, ref double previousScale)
	{
		double topScale,bottomScale;
		ChartSeries series = point.GetChart().GetSeries();
		topScale = 1;
		bottomScale = 1;
		switch (series.GetKind())
		{
			default:
				return;

			case SeriesKind2.Box:
				AppendRingPoints(context, point, chart, start, width, depth, centerY, height, (float)topScale, 
					(float)bottomScale);
				return;

			case SeriesKind2.PyramidToPoint:
				// Stacked shapes narrow with the category total: the positive or negative sum of
				// this category across all series is the denominator, and each scale is the share
				// of that total still left above value (top) or above value minus margin (bottom).
				if (series.IsStacked() || series.IsPercentStacked())
				{
					double positive, negative;
					SumSeriesValues(series.GetSeriesCollection(), point.GetIndex(), out positive, out negative);
					if (point.GetMargin() == 0)
					{
						topScale = previousScale;
						bottomScale = previousScale;
					}
					else if (point.GetMargin() > 0)
					{
						// For example, positive total 10, value 6 and margin 4 give top (10-6)/10
						// = 0.4 and bottom (10-2)/10 = 0.8, so the segment tapers from 0.8 to 0.4;
						// a zero total yields 1 instead of dividing by zero.
						topScale = positive == 0 ? 1 : (positive - value)/positive;
						bottomScale = positive == 0 ? 1 : (positive - (value - point.GetMargin()))/positive;
					}
					else
					{
						// Negative margins use the negative total the same way: total -10, value
						// -6 and margin -4 give top (-10+6)/-10 = 0.4 and bottom (-10+2)/-10 =
						// 0.8.
						topScale = negative == 0 ? 1 : (negative - value)/negative;
						bottomScale = negative == 0 ? 1 : (negative - (value - point.GetMargin()))/negative;
					}
				}
				else
				{
					// An unstacked pyramid keeps bottom scale 1 and top scale 0, so it runs from
					// full size down to a single point.
					topScale = 0;
				}
				// Stored so that the next zero-margin point that shares this variable keeps the
				// same taper.
				previousScale = topScale;
				AppendRingPoints(context, point, chart, start, width, depth, centerY, height, (float)topScale, (float)bottomScale);
				return;

			case SeriesKind2.PyramidToMax:
				// Stacked "to max" shapes divide by the largest positive or most negative category
				// total over all categories, so every category tapers toward the same extreme.
				// With maximum 20, value 6 and margin 4, top is 0.7 and bottom 0.9.
				if (series.IsStacked())
				{
					double maxPositive, minNegative;
					FindExtremeTotals(series.GetSeriesCollection(), point.GetIndex(), out maxPositive, out minNegative);
					if (point.GetMargin() == 0)
					{
						topScale = previousScale;
						bottomScale = previousScale;
					}
					else if (point.GetMargin() > 0)
					{
						topScale = maxPositive == 0 ? 1 : (maxPositive - value)/maxPositive;
						bottomScale = maxPositive == 0 ? 1 : (maxPositive - (value - point.GetMargin()))/maxPositive;
					}
					else
					{
						topScale = minNegative == 0 ? 1 : (minNegative - value)/minNegative;
						bottomScale = minNegative == 0 ? 1 : (minNegative - (value - point.GetMargin()))/minNegative;
					}
				}
				else if (series.IsPercentStacked())
				{
					double positive, negative;
					SumSeriesValues(series.GetSeriesCollection(), point.GetIndex(), out positive, out negative);
					if (point.GetMargin() == 0)
					{
						topScale = previousScale;
						bottomScale = previousScale;
					}
					else if (point.GetMargin() > 0)
					{
						topScale = positive == 0 ? 1 : (positive - value)/positive;
						bottomScale = positive == 0 ? 1 : (positive - (value - point.GetMargin()))/positive;
					}
					else
					{
						topScale = negative == 0 ? 1 : (negative - value)/negative;
						bottomScale = negative == 0 ? 1 : (negative - (value - point.GetMargin()))/negative;
					}
				}
				else
				{
					// Unstacked, the top scale comes from the point's distance to the axis
					// crossing relative to the widest distance on that side, and the bottom stays
					// at full size.
					topScale = (float)ComputeScaleFactor(point);
					bottomScale = 1;
				}
				previousScale = topScale;
				AppendRingPoints(context, point, chart, start, width, depth, centerY, height, (float)topScale, (float)bottomScale);
				return;

			case SeriesKind2.Cylinder:
				// Cylinders keep both scales at 1, and that 1 is what the next zero-margin point
				// inherits.
				previousScale = topScale;
				DrawRingSegments(context, point, chart, start, width, depth, centerY, height, (float)topScale, 
					(float)bottomScale);
				return;

			case SeriesKind2.ConeToPoint:
				// The cone kinds repeat the pyramid scale rules case for case but draw through
				// DrawRingSegments instead of the box builder.
				if (series.IsStacked() || series.IsPercentStacked())
				{
					double positive, negative;
					SumSeriesValues(series.GetSeriesCollection(), point.GetIndex(), out positive, out negative);
					if (point.GetMargin() == 0)
					{
						topScale = previousScale;
						bottomScale = previousScale;
					}
					else if (point.GetMargin() > 0)
					{
						topScale = positive == 0 ? 1 : (positive - value)/positive;
						bottomScale = positive == 0 ? 1 : (positive - (value - point.GetMargin()))/positive;
					}
					else
					{
						topScale = negative == 0 ? 1 : (negative - value)/negative;
						bottomScale = negative == 0 ? 1 : (negative - (value - point.GetMargin()))/negative;
					}
				}
				else
				{
					topScale = 0;
				}
				previousScale = topScale;
				DrawRingSegments(context, point, chart, start, width, depth, centerY, height, (float)topScale, (float)bottomScale);
				return;

			case SeriesKind2.ConeToMax:
				// Same three-way choice as PyramidToMax: extreme totals when stacked, per-category
				// sums when percent-stacked, ComputeScaleFactor otherwise.
				if (series.IsStacked())
				{
					double maxPositive, minNegative;
					FindExtremeTotals(series.GetSeriesCollection(), point.GetIndex(), out maxPositive, out minNegative);
					if (point.GetMargin() == 0)
					{
						topScale = previousScale;
						bottomScale = previousScale;
					}
					else if (point.GetMargin() > 0)
					{
						topScale = maxPositive == 0 ? 1 : (maxPositive - value)/maxPositive;
						bottomScale = maxPositive == 0 ? 1 : (maxPositive - (value - point.GetMargin()))/maxPositive;
					}
					else
					{
						topScale = minNegative == 0 ? 1 : (minNegative - value)/minNegative;
						bottomScale = minNegative == 0 ? 1 : (minNegative - (value - point.GetMargin()))/minNegative;
					}
				}
				else if (series.IsPercentStacked())
				{
					double positive, negative;
					SumSeriesValues(series.GetSeriesCollection(), point.GetIndex(), out positive, out negative);
					if (point.GetMargin() == 0)
					{
						topScale = previousScale;
						bottomScale = previousScale;
					}
					else if (point.GetMargin() > 0)
					{
						topScale = positive == 0 ? 1 : (positive - value)/positive;
						bottomScale = positive == 0 ? 1 : (positive - (value - point.GetMargin()))/positive;
					}
					else
					{
						topScale = negative == 0 ? 1 : (negative - value)/negative;
						bottomScale = negative == 0 ? 1 : (negative - (value - point.GetMargin()))/negative;
					}
				}
				else
				{
					topScale = (float)ComputeScaleFactor(point);
					bottomScale = 1;
				}
				previousScale = topScale;
				DrawRingSegments(context, point, chart, start, width, depth, centerY, height, (float)topScale, (float)bottomScale);
				return;
		}
	}


	/// <summary>
	/// Calculate point position based on a grid and rotation angle
	/// </summary>
	internal static PointF GetCornerPoint(ChartContext2 chart, float centerY, float width, float depth, int corner)
	{
		// Returns one corner of a parallelogram centred horizontally on the plot area and
		// vertically on centerY. Rotation decides how width and depth are laid out, and elevation
		// tilts the depth edges. corner must be 0 to 3, or the final array access throws
		// IndexOutOfRangeException.
		PointF[] corners;
		float across,skew,lift;
		int angle;
		float along;
		int octant;

		PointF center = new PointF(chart.GetPlotArea().GetLeft() + chart.GetPlotArea().GetWidth()/2f, centerY);

		// Folds the rotation into a 0 to 45 degree skew angle: 30 stays 30, 60 becomes 30 and 45
		// becomes 90-45 = 45, so the skew is symmetric about each 45-degree boundary.
		angle = chart.GetRotation() % 90;
		if (angle >= 45)
		{
			angle = 90 - angle;
		}

		// Rotation 360 gives octant 8, which every switch below handles like octant 0.
		octant = chart.GetRotation()/ 45;

		
		// In octants 0, 3, 4, 7 and 8 the width runs across the screen and the depth recedes; in
		// octants 1, 2, 5 and 6 the two swap roles.
		switch (octant)
		{
			case 0:
			case 3:
			case 4:
			case 7:
			case 8:
				across = width; along = depth;
				break;
			default:
				across = depth; along = width;
				break;
		}
	
		// skew is the horizontal shift and lift the vertical rise of the receding edge. With along
		// 40 and angle 30, skew is 20; with elevation 15, lift is about 10.35.
		skew = along * (float)Math.Sin(angle * Math.PI / 180);
		lift = along * (float)Math.Sin(chart.GetElevation() * Math.PI / 180);
		


		corners = new PointF[4];
		DrawingUtils.ProcessPoints(corners);

		switch (octant)
		{
			// Example with across 100, skew 20 and lift 10.35 around centre (cx, cy): the X values
			// are cx-60, cx+40, cx+60 and cx-40. The first two corners sit at cy+5.18, and the
			// last two at cy-5.18, shifted right by the skew.
			case 0:
			case 8:
				corners[0].X = center.X - (across + skew) / 2;
				corners[1].X = corners[0].X + across;
				corners[2].X = corners[1].X + skew;
				corners[3].X = corners[0].X + skew;

				corners[0].Y = center.Y + lift / 2;
				corners[1].Y = corners[0].Y;
				corners[2].Y = corners[1].Y - lift;
				corners[3].Y = corners[2].Y;
				break;
			// Octants 1 to 7 rearrange the same offsets. In 1 to 3 the leftmost X goes to corner 0
			// or 1, in 4 to 7 the rightmost X does, and the sign of the lift and the corners that
			// receive it change from octant to octant.
			case 1:
				corners[0].X = center.X - (across + skew) / 2;
				corners[1].X = corners[0].X + skew;
				corners[2].X = corners[1].X + across;
				corners[3].X = corners[0].X + across;

				corners[0].Y = center.Y - lift / 2;
				corners[1].Y = corners[0].Y + lift;
				corners[2].Y = corners[1].Y;
				corners[3].Y = corners[0].Y;
				break;
			case 2:
				corners[1].X = center.X - (across + skew) / 2;
				corners[0].X = corners[1].X + skew;
				corners[2].X = corners[1].X + across;
				corners[3].X = corners[0].X + across;

				corners[0].Y = center.Y - lift / 2;
				corners[1].Y = corners[0].Y + lift;
				corners[2].Y = corners[1].Y;
				corners[3].Y = corners[0].Y;
				
				break;
			case 3:
				corners[1].X = center.X - (across + skew) / 2;
				corners[0].X = corners[1].X + across;
				corners[2].X = corners[1].X + skew;
				corners[3].X = corners[2].X + across;

				corners[0].Y = center.Y - lift / 2;
				corners[1].Y = corners[0].Y;
				corners[2].Y = corners[1].Y + lift;
				corners[3].Y = corners[2].Y;
				
				break;
			case 4:
				corners[0].X = center.X + (across + skew) / 2;
				corners[1].X = corners[0].X - across;
				corners[2].X = corners[1].X - skew;
				corners[3].X = corners[2].X + across;

				corners[0].Y = center.Y - lift / 2;
				corners[1].Y = corners[0].Y;
				corners[2].Y = corners[1].Y + lift;
				corners[3].Y = corners[2].Y;
				
				break;
			case 5:
				corners[0].X = center.X + (across + skew) / 2;
				corners[1].X = corners[0].X - skew;
				corners[2].X = corners[1].X - across;
				corners[3].X = corners[0].X - across;

				corners[0].Y = center.Y + lift / 2;
				corners[1].Y = corners[0].Y - lift;
				corners[2].Y = corners[1].Y;
				corners[3].Y = corners[0].Y;
				
				break;
			case 6:
				corners[1].X = center.X + (across + skew) / 2;
				corners[0].X = corners[1].X - skew;
				corners[2].X = corners[1].X - across;
				corners[3].X = corners[0].X - across;

				corners[0].Y = center.Y + lift / 2;
				corners[1].Y = corners[0].Y - lift;
				corners[2].Y = corners[1].Y;
				corners[3].Y = corners[0].Y;
				
				break;
			case 7:
				corners[1].X = center.X + (across + skew) / 2;
				corners[0].X = corners[1].X - across;
				corners[2].X = corners[1].X - skew;
				corners[3].X = corners[2].X - across;

				corners[0].Y = center.Y + lift / 2;
				corners[1].Y = corners[0].Y;
				corners[2].Y = corners[1].Y - lift;
				corners[3].Y = corners[2].Y;
				
				break;
		}
		return corners[corner];
	}


	/// <summary>
	/// Calculate Cylinder, Cone and Pyramid Points
	/// </summary>
	internal static PointF[] BuildEndpointPair(RenderContext context, ChartContext2 chart, float baseY, float offsetY, float position, float size, int index, int count)
	{
		// Returns two projected points along the depth axis for one series slot, the second 2*size
		// beyond the first. Slots in the front half use corner 0 or 1 and slots in the back half
		// use 3 or 2, depending on whether position is below or above the baseline.
		float distance, span;
		PointF[] points;
		float baseline,middle;

		// The gap is a percentage of size, e.g. size 5 with gap width 100 gives 5.
		float gap = size * chart.GetGapWidth() / 100;
		
		points = new PointF[2];
		DrawingUtils.ProcessPoints(points);

		baseline = chart.GetPlotArea().GetBaseline();
		
		SheetComponentSet axis = chart.GetSeriesAxis();

		// Each series gets an equal slice of the plot depth, and middle splits the slots into a
		// front half and a back half.
		float cylinderHeight = chart.GetPlotArea().GetDepth() / count;
		middle = count / 2f;

		// A reversed series axis mirrors the slot number, e.g. index 1 of 4 becomes 4. Because the
		// front test below also needs a non-reversed axis, a reversed axis always takes the
		// back-half branch.
		if (axis.IsReversed())
		{
			index = count + 1 - index;
		}

		if (index <= middle && !axis.IsReversed())
		{
			// Distances are doubled because GetCornerPoint centres its extents, so half of the
			// passed value becomes the offset. With count 4, index 1, slot depth 10, size 5 and
			// gap 5: (1*10 + 2.5 + 5)*2 = 35, and the second point uses 35 - 10 = 25.
			distance = ((middle - index) * cylinderHeight + gap/2 + size )*2;
			
			// span is twice the distance from the baseline, for the same reason GetCornerPoint
			// halves it.
			if (position <= baseline)
			{
				span = 2*(baseline - position);
				points[0] = GetCornerPoint(chart, baseY + offsetY, span, distance, 0);
	
				distance -= size * 2;
				points[1] = GetCornerPoint(chart, baseY + offsetY, span, distance, 0);
			}
			else
			{
				span = 2*(position - baseline);
				points[0] = GetCornerPoint(chart, baseY + offsetY, span, distance, 1);		
			
				distance -= size * 2;
				points[1] = GetCornerPoint(chart, baseY + offsetY, span, distance, 1);
			}
		}
		else
		{
			// Back-half slots measure from the middle outward, so the second point moves further
			// out by adding 2*size.
			distance = ((index - middle) * cylinderHeight - gap/2 - size)*2;

			if (position <= baseline)
			{
				span = 2*(baseline - position);
				points[0] = GetCornerPoint(chart, baseY + offsetY, span, distance, 3);

				distance += size * 2;
				points[1] = GetCornerPoint(chart, baseY + offsetY, span, distance, 3);
			}
			else
			{
				span = 2*(position - baseline);
				points[0] = GetCornerPoint(chart, baseY + offsetY, span, distance, 2);

				distance += size * 2;
				points[1] = GetCornerPoint(chart, baseY + offsetY, span, distance, 2);
			}
		}

		return points;
	}


	/// <summary>
	/// Routes a column point to the flat-sided builder (Box, PyramidToPoint) or the elliptical one
	/// (Cylinder, ConeToPoint). It passes top scale 1 for full-size tops and 0 for shapes that end
	/// in a point. PyramidToMax and every other kind, ConeToMax included, return without building
	/// anything.
	/// </summary>
	private static void DispatchBySeriesKind(RenderContext context, ChartBuilder point, ChartContext2 chart, float centerY, float height, float start, float width, float depth, int index, int count)
	{
		switch (point.GetChart().GetSeries().GetKind())
		{
			default:
				return;

			case SeriesKind2.Box:
				AppendBarPoints(context, point, chart, centerY, height, start, width, depth, index, count, 1);
				return;

			case SeriesKind2.Cylinder:
				AppendCircularPoints(context, point, chart, centerY, height, start, width, depth, index, count, 1);
				return;

			case SeriesKind2.PyramidToPoint:
				AppendBarPoints(context, point, chart, centerY, height, start, width, depth, index, count, 0);
				return;

			case SeriesKind2.ConeToPoint:
				AppendCircularPoints(context, point, chart, centerY, height, start, width, depth, index, count, 0);
				return;

			case SeriesKind2.PyramidToMax:
				return;
		}
	}

	/// <summary>
	/// Calculate column points
	/// </summary>
	private static void AppendBarPoints(RenderContext context, ChartBuilder point, ChartContext2 chart, float centerY, float height, float start, float width, float depth, int index, int count, float topScale)
	{
		// Builds the eight corners of one column slot: indexes 0 to 3 are the base at centerY, and
		// 4 to 7 are the top, raised by height and inset by topScale. The base goes to
		// point.Entries and the top to point.Series, and all eight corners then go to
		// DrawBoxFaces.
		float offset;
		PointF[] corners;
		int step;
		bool front;
		float span;
		int pairOffset;
		
		float baseline,bottomPosition, topPosition;
		int lowCorner, highCorner;
		float middle;
		PointF corner;
	
		// The gap between slots is a percentage of depth.
		float gap = depth * chart.GetGapWidth() / 100;
		corners = new PointF[8];
		DrawingUtils.ProcessPoints(corners);

		baseline = chart.GetPlotArea().GetBaseline();
		float slotDepth;

		SheetComponentSet axis = chart.GetSeriesAxis();		

		bottomPosition = start;
		// The top starts inset by half the width it loses: width 40 with topScale 0 puts it at
		// start + 20, and topScale 1 puts it at start.
		topPosition = start + width * (1 - topScale)/2f;
		slotDepth = chart.GetPlotArea().GetDepth()/ count;
		middle = count /2f;
		
		if (axis.IsReversed())
		{
			index = count + 1 - index;
		}
		// Only a non-reversed axis can put a slot in the front half, meaning index at or below
		// count/2.
		front = false;
		if (index <= middle && !axis.IsReversed())
		{
			front = true;	
		}
		
		// Signed depth offset of the slot's first face. The front half negates it, giving ((middle
		// - index)*slotDepth + gap/2 + depth)*2, the same distance BuildEndpointPair uses. With
		// count 4, index 1, slotDepth 10, depth 5 and gap 5: (-10 - 2.5 - 5)*2 = -35, negated to
		// 35.
		offset = ((index - middle) * slotDepth - gap / 2 - depth) * 2;
		if (front)
		{
			offset = -offset;
			lowCorner = 0;
			highCorner = 1;
		}
		else
		{
			lowCorner = 3;
			highCorner = 2;
		}

		// Step 0 fills corners 0 and 3 at start (pairOffset 3), and step 1 fills corners 1 and 2
		// at start + width (pairOffset 1), so corners 0 to 3 run around the base.
		pairOffset = 3;
		corner = PointF.Empty;
		for (step = 0;step<2;step++)
		{
			if (bottomPosition <= baseline)
			{
				span = 2 * (baseline - bottomPosition);
				corners[step] = GetCornerPoint(chart, centerY, span, offset, lowCorner);
				
				// The base's second face lies 2*depth further along the depth axis: front slots
				// move toward smaller offsets and back slots toward larger ones.
				if (front)
				{
					offset -= depth * 2;
				}
				else
				{
					offset += depth * 2;
				}

				corners[step + pairOffset] = GetCornerPoint(chart, centerY, span, offset, lowCorner);
			}
			else
			{
				span = 2 * (bottomPosition - baseline);
				corners[step] = GetCornerPoint(chart, centerY, span, offset, highCorner);

				if (front)
				{
					offset -= depth * 2;
				}
				else
				{
					offset += depth * 2;
				}

				corners[step + pairOffset] = GetCornerPoint(chart, centerY, span, offset, highCorner);
			}
			
			// The base branch changed offset, so it is rebuilt before the top is computed.
			offset = ((index - middle) * slotDepth - gap / 2 - depth) * 2;
			if (front)
			{
				offset = -offset;
			}

			if (topPosition <= baseline)
			{
				span = 2 * (baseline - topPosition);					
				// ApplyInsetOffset pulls the top toward the slot centre. With topScale 0, both top
				// corners use offset minus depth (front) or plus depth (back), the midpoint of the
				// base's two faces, so all four top corners meet at one apex.
				corner = GetCornerPoint(chart, centerY, span, ApplyInsetOffset(offset, front, depth, topScale), lowCorner);
				corners[step + 4].X = corner.X;
				corners[step + 4].Y = corner.Y + height;
				// Only a full-size top steps to the second face; a pointed top keeps both depth
				// positions equal.
				if (topScale == 1)
				{
					if (front)
					{
						offset -= depth*2;
					}
					else
					{
						offset += depth * 2;
					}
				}
				corner = GetCornerPoint(chart, centerY, span, ApplyInsetOffset(offset, front, depth, topScale), lowCorner);
				corners[step + pairOffset + 4].X = corner.X;
				corners[step + pairOffset + 4].Y = corner.Y + height;


			}
			else
			{
				span = 2 * (topPosition - baseline);

				corner = GetCornerPoint(chart, centerY, span, ApplyInsetOffset(offset, front, depth, topScale), highCorner);
				corners[step + 4].X = corner.X;
				corners[step + 4].Y = corner.Y + height;

				if (topScale == 1)
				{
					if (front)
					{
						offset -= depth*2;
					}
					else
					{
						offset += depth * 2;
					}
				}

				corner = GetCornerPoint(chart, centerY, span, ApplyInsetOffset(offset, front, depth, topScale), highCorner);
				corners[step + pairOffset + 4].X = corner.X;
				corners[step + pairOffset + 4].Y = corner.Y + height;
			}

			// On the second pass the base advances the full width but the top only width*topScale,
			// so with topScale 0 the top stays at start + width/2.
			pairOffset = 1;
			bottomPosition += width;
			topPosition += width * topScale;

			// Rebuilt again because the top branch may have moved offset.
			offset = ((index - middle) * slotDepth - gap / 2 - depth) * 2;
			if (front)
			{
				offset = -offset;
			}

		}

		point.Entries.Add(new PointF(corners[0].X,corners[0].Y));
		point.Entries.Add(new PointF(corners[1].X,corners[1].Y));
		point.Entries.Add(new PointF(corners[2].X,corners[2].Y));
		point.Entries.Add(new PointF(corners[3].X,corners[3].Y));

		point.Series.Add(new PointF(corners[4].X,corners[4].Y));
		point.Series.Add(new PointF(corners[5].X,corners[5].Y));
		point.Series.Add(new PointF(corners[6].X,corners[6].Y));
		point.Series.Add(new PointF(corners[7].X,corners[7].Y));


		DrawBoxFaces(context, chart, point, corners, height);

	}

	/// <summary>
	/// Group 3D column chart points.
	/// </summary>
	private static void AppendCircularPoints(RenderContext context, ChartBuilder point, ChartContext2 chart, float centerY, float height, float start, float width, float depth, int index, int count, float topScale)
	{		
		// Approximates the base and top of a cylinder or cone with one point per degree, mapping
		// the elliptical cross-section onto value-axis spans and depth offsets for GetCornerPoint.
		// The base goes to point.Series and the top, raised by height, to point.Entries.
		// DrawRingSurface then works from both tables.
		int angle;
		float span;
		Hashtable basePoints;
		Hashtable raisedPoints;
		bool front;
		float offset;
		float radiusY, position;
	
		float baseline = chart.GetPlotArea().GetBaseline();
		basePoints = new Hashtable();
		raisedPoints = new Hashtable();
		
		int lowCorner, highCorner, k;
		double radians;

		// center is the middle of the column along the value axis.
		float center = start + width/2.0f;
		SheetComponentSet axis;
		float middle;
		float gap = depth * chart.GetGapWidth() / 100;

		axis = chart.GetSeriesAxis();
		float slotDepth = chart.GetPlotArea().GetDepth() / count;
		middle = count /2.0f;
		
		if (axis.IsReversed())
		{
			index = count + 1 - index;
		}
		front = false;
		if (index <= middle && !axis.IsReversed())
		{
			front = true;	
		}
		
		// Unlike the box builder, this offset uses depth / 2, so it marks the middle of the slot,
		// and the ellipse radius is added to or subtracted from it.
		offset = ((index - middle) * slotDepth - gap / 2 - depth / 2) * 2;
		if (front)
		{
			offset = -offset;
			lowCorner = 0;
			highCorner = 1;
		}
		else
		{
			lowCorner = 3;
			highCorner = 2;
		}

		// Only half the circle is computed, since each angle also fills its mirror 360 - angle,
		// which has the same cosine and so the same span. At angle 180 both keys are 180, and the
		// ContainsKey checks stop Hashtable.Add from throwing on the repeat; the keys end up as 0
		// to 360.
		for (angle = 0; angle <= 180; angle++)
		{
			radians = angle * Math.PI / 180;	
			// For example, angle 60 gives a value-axis position of center + width/4 and a depth
			// radius of about 0.866*depth.
			radiusY = (float) (depth  * Math.Sin(radians));
			position = (float) (center + width / 2f * Math.Cos(radians));
	
			if (position <= baseline)
			{
				span = 2 * (baseline - position);
				if (!basePoints.ContainsKey(360 - angle))
					basePoints.Add((360 - angle), GetCornerPoint(chart, centerY, span, OffsetByQuadrant(360 - angle, front, offset, radiusY), lowCorner));
				if (!basePoints.ContainsKey(angle))
					basePoints.Add(angle,GetCornerPoint(chart, centerY, span, OffsetByQuadrant(angle, front, offset, radiusY), lowCorner));
			}
			else
			{
				span = 2 * (position - baseline); 
				if (!basePoints.ContainsKey(360 - angle))
					basePoints.Add((360 - angle), GetCornerPoint(chart, centerY, span, OffsetByQuadrant(360 - angle, front, offset, radiusY), highCorner));
				if (!basePoints.ContainsKey(angle))
					basePoints.Add(angle,GetCornerPoint(chart, centerY, span, OffsetByQuadrant(angle, front, offset, radiusY), highCorner));
			}
		
			// The top uses the same ellipse scaled by topScale; with topScale 0 every angle
			// collapses to center and offset, giving the cone's apex.
			position = (float) (center + width / 2f * topScale * Math.Cos(radians));
			radiusY = (float)(depth * topScale * Math.Sin(radians));

			if (position <= baseline)
			{
				span = 2 * (baseline - position);

				if (!raisedPoints.ContainsKey(360 - angle))
				{
					PointF corner = GetCornerPoint(chart, centerY, span, OffsetByQuadrant(360 - angle, front, offset, radiusY), lowCorner);
					corner.Y += height;
					raisedPoints.Add(360 - angle, corner);
				}
				if (!raisedPoints.ContainsKey(angle))
				{
					PointF corner = GetCornerPoint(chart, centerY, span, OffsetByQuadrant(angle, front, offset, radiusY), lowCorner);
					corner.Y += height;
					raisedPoints.Add(angle,corner);
				}
			}
			else
			{ 
				span = 2 * (position - baseline); 

				if (!raisedPoints.ContainsKey(360 - angle))
				{
					PointF corner = GetCornerPoint(chart, centerY, span, OffsetByQuadrant(360 - angle, front, offset, radiusY), highCorner);

					corner.Y += height;
					
					raisedPoints.Add((360- angle), corner);
				}
				
				if (!raisedPoints.ContainsKey(angle))
				{
					PointF corner = GetCornerPoint(chart, centerY,  span, OffsetByQuadrant(angle, front, offset, radiusY), highCorner);
					corner.Y += height;
					raisedPoints.Add(angle,corner );
				}
			}
		}

		// Points are added in key order 0 to 359, base and top in step, so index k in both lists
		// refers to the same angle.
		for (k = 0; k < 360; k ++)
		{
			point.Series.Add(basePoints[k]);
			point.Entries.Add(raisedPoints[k]);
		}
		DrawRingSurface(context, point, basePoints, raisedPoints, height, 180, 360);

	}

	/// <summary>
	/// Calculate point X based on angle and direction
	/// </summary>
	private static float OffsetByQuadrant(int angle ,bool direction, float p, float pOffset)
	{
		// Angles up to 180 and angles above it fall on opposite sides of the centre offset p. The
		// direction flag swaps the sides for front-half slots, whose offset was negated. With p 30
		// and pOffset 5, a front slot gets 25 at 90 degrees and 35 at 270.
		if (direction)
		{
			if (angle <= 180)
				return p - pOffset;
			else
				return p + pOffset;
		}
		else
		{
			if (angle <= 180)
				return p + pOffset;
			else
				return p - pOffset;
		}
	}

	/// <summary>
	/// Shift a depth offset inward by the part that the scale leaves out
	/// </summary>
	private static float ApplyInsetOffset(float offset ,bool direction, float depth, float scale)
	{
		// Moves the offset by the part of depth that the scale removes. Scale 1 leaves it
		// unchanged. Scale 0 moves it a full depth, the midpoint of two faces spaced 2*depth
		// apart.
		if (direction)
		{
			offset -= depth * (1 - scale);
		}
		else
		{
			offset += depth * (1 - scale);
		}
		return offset;
	}

	/// <summary>
	/// Fill the polygons between consecutive faces
	/// </summary>
	private static void RenderPolygonChain(RenderContext context, ChartContext2 chart, IList faces)
	{
		// faces holds either null or object[] {ChartBuilder, PointF[]}. Each non-null face is
		// joined to the one before it by FillSegmentPolygon, and a null entry breaks the chain.
		// With fewer than two entries nothing is drawn.
		if (faces.Count > 1)
		{
			int i;
			int q;

			PointF[] back = null;
			// The first non-null face becomes the starting back face, and i++ makes the next loop
			// begin after it. If every entry is null, i ends at Count and the second loop does not
			// run.
			for (i = 0; i < faces.Count; ++ i)
			{
				if (faces[i] != null)
				{
					back = (PointF[])((object[])faces[i])[1];
					i++;
					break;
				}
			}

			for (q = i;q < faces.Count; ++ q)
			{
				if (faces[q] != null)
				{
					object[] face = (object[])faces[q];
					ChartBuilder point;
					PointF[] value;

					point = (ChartBuilder)face[0];
					value = (PointF[])face[1];

					FillSegmentPolygon(context, chart, point, back, value);

					back = value;
				}
				else
				{
					// After a gap, the next face gets a null back, which FillSegmentPolygon
					// ignores, and it then becomes the back for the face after it. For [A, B,
					// null, C, D], only A–B and C–D are filled.
					back  = null;
				}
			}
		}
	}

	/// <summary>
	/// Calculate 3D column cube polygons
	/// </summary>
	private static void FillSegmentPolygon(RenderContext context, ChartContext2 chart, ChartBuilder point, PointF[] back, PointF[] front)
	{
		// Fills and outlines the quadrilateral back[0], front[0], front[1], back[1] with the
		// point's format; only the first two points of each array are used. A null argument draws
		// nothing.
		if (back == null || front == null || point == null) return;

		AreaDefaults format = point.GetFormat();

		GraphicsPath path = new GraphicsPath();
		path.AddPolygon(new[] {back[0],front[0],front[1],back[1]});
		path.CloseAllFigures();

		Brush brush = null;
		// The pen is disposed by the using block; the brush and path are disposed explicitly after
		// drawing.
		using (LinePen pen = LineDrawer.CreatePen((LineStyle)point.GetLayout()))
		{
			// Rotation picks between the two-argument CreateBrush and the overload with the extra
			// 0.6666667f argument. At 0, 360 and 180 the choice depends on whether front[1] is
			// lower on screen than front[0], with 180 taking the opposite choice.
			if (chart.GetRotation() == 0 || chart.GetRotation() == 360|| chart.GetRotation() == 180)
			{
				if (front[1].Y > front[0].Y)
				{
					if (chart.GetRotation() == 0 || chart.GetRotation() == 360)
					{
						brush = BrushFactory.CreateBrush(format,RectangleHelper.GetBounds(path),  0.6666667f);
					}
					else
					{
						brush = BrushFactory.CreateBrush(format, RectangleHelper.GetBounds(path));
					}
				}
				else
				{
					if (chart.GetRotation() == 0 || chart.GetRotation() == 360)
					{
						brush = BrushFactory.CreateBrush(format, RectangleHelper.GetBounds(path));
					}
					else
					{
						brush = BrushFactory.CreateBrush(format,RectangleHelper.GetBounds(path), 0.6666667f);
					}
				}
			}
			else
			{
				// At 90 and 270 the choice depends on whether front[0] is lower on screen than
				// back[0].
				if (chart.GetRotation() == 90 || chart.GetRotation() == 270)
				{
					if (front[0].Y > back[0].Y)
					{
						brush = BrushFactory.CreateBrush(format,  RectangleHelper.GetBounds(path));
					}
					else
					{
						brush = BrushFactory.CreateBrush(format, RectangleHelper.GetBounds(path), 0.6666667f);
					}
				}
				else
				{
					// For other rotations the code forms the line through back[1] and front[1]
					// with Y negated, since minX is 0 and each minX - Y is -Y. toTop is front[0]'s
					// negated Y and toBottom is the line's negated Y at front[0].X, so toTop >
					// toBottom means front[0] is above the line on screen.
					if (back[1].X != front[1].X && back[1].Y != front[1].Y)
					{
						float minX = 0;	

						float k = ((minX - back[1].Y) - (minX - front[1].Y)) / (back[1].X - front[1].X);
						float b = minX  - front[1].Y - k * front[1].X;
						float toTop = minX - front[0].Y;
						float toBottom = k * front[0].X + b;
						// Between 0 and 90 or between 270 and 360, a front[0] above the line takes
						// the 0.6666667f overload; between 90 and 270 the test is reversed.
						if ((chart.GetRotation() > 0 && chart.GetRotation() < 90) || (chart.GetRotation() > 270 && chart.GetRotation() < 360))
						{
							if (toTop > toBottom)
							{
								brush = BrushFactory.CreateBrush(format, RectangleHelper.GetBounds(path), 0.6666667f);
							}
							else
							{
								brush = BrushFactory.CreateBrush(format, RectangleHelper.GetBounds(path));
							}
						}
						else if (chart.GetRotation() > 90 && chart.GetRotation() < 270)
						{
							if (toTop < toBottom)
							{
								brush = BrushFactory.CreateBrush(format, RectangleHelper.GetBounds(path), 0.6666667f);
							}
							else
							{
								brush = BrushFactory.CreateBrush(format, RectangleHelper.GetBounds(path));
							}
						}
					}
				}
			}

			// A vertical or horizontal back[1]–front[1] edge, or a rotation that matches none of
			// the ranges, leaves brush null and falls back to the two-argument overload.
			if (brush == null)
			{
				brush = BrushFactory.CreateBrush(format, RectangleHelper.GetBounds(path));
			}

			// The fill is drawn first so that the four outline edges are painted over it.
			context.FillPath(brush, path);
			context.DrawLine(pen, back[0],front[0]);
			context.DrawLine(pen, front[0],front[1]);
			context.DrawLine(pen,front[1],back[1]);
			context.DrawLine(pen, back[1],back[0]);

			brush?.Dispose();
			path.Dispose();
		}
	}


	/// <summary>
	/// Calculate pyramid points
	/// </summary>
	private static PointF GetLabelAnchor(ChartContext2 chart, float centerY, float width, float position, float height, float depth, int index, int count)
	{
		// Returns one projected point for a slot, moved by octant-dependent amounts. shiftY is
		// added to position, shiftDepth pulls the depth distance, and half of width is added to
		// centerY before the projection.
		float shiftY, shiftDepth,span,baseline,distance;
		PointF result;
	
		float middle;
		SheetComponentSet axis;
		float gap, slotDepth;

		// Octants 0, 7 and 8 shift position by height/2 only; 1 and 2 by height and depth/2; 3 and
		// 4 by height/2 and depth; 5 and 6 by depth/2 only.
		int octant = chart.GetRotation() / 45;

		shiftY = 0; shiftDepth = 0;
		switch (octant)
		{
			case 0:
			case 8:
			{
				shiftY = height / 2; 
				break;
			}
			case 1:
			{
				shiftY = height; 
				shiftDepth = depth /2;
				break;
			}
			case 2:
			{
				shiftY = height; 
				shiftDepth = depth /2;
				break;
			}
			case 3:
			{
				shiftY = height/2; 
				shiftDepth = depth;
				break;
			}
			case 4:
			{
				shiftY = height/2; 
				shiftDepth = depth;
				break;
			}
			case 5:
			{
				shiftY = 0; 
				shiftDepth = depth /2;
				break;
			}
			case 6:
			{
				shiftY = 0; 
				shiftDepth = depth /2;
				break;
			}
			case 7:
			{
				shiftY = height /2; 
				break;
			}
		}


		baseline = chart.GetPlotArea().GetBaseline();

		position += shiftY;
		width /= 2f;

		axis = chart.GetSeriesAxis();	
		gap = depth * chart.GetGapWidth() /100;
		slotDepth = chart.GetPlotArea().GetDepth()/ count;
		middle = count /2f;

		if (axis.IsReversed())
		{
			index = count + 1 - index;
		}

		// Same front/back split and corner choice as BuildEndpointPair, with shiftDepth subtracted
		// from the front distance and added to the back one. With count 4, index 3, slotDepth 10,
		// depth 6, gap 3 and octant 3: (1*10 - 1.5 - 6 + 6)*2 = 17.
		if (index <= middle  && !axis.IsReversed())
		{
			distance = ((middle - index)*slotDepth +gap/2 + depth - shiftDepth)*2;
			if (position <= baseline)
			{
				span = 2*(baseline - position);
				result = GetCornerPoint(chart, centerY + width, span , distance, 0);
			}
			else
			{
				span = 2*(position-baseline);
				result = GetCornerPoint(chart, centerY + width, span, distance, 1);
			}
		}
		else
		{
			distance = ((index - middle)*slotDepth - gap/2 - depth +shiftDepth)*2;

			if (position <= baseline)
			{
				span = 2*(baseline - position);
				result = GetCornerPoint(chart, centerY + width, span, distance, 3);
			}
			else
			{
				span = 2*(position-baseline);
				result = GetCornerPoint(chart, centerY + width, span, distance, 2);
			}
		}

		return result;
	}

	/// <summary>
	/// Gives the top scale for an unstacked "to max" shape: 1 minus the point's distance from the
	/// crossing value divided by the largest distance on the same side among all points of all
	/// series. It scans every series up to the longest point count and skips null points.
	/// </summary>
	internal static double ComputeScaleFactor(ChartBuilder point)
	{
		double crossAt,value;

		double maxAbove = 0;
		double maxBelow = 0;
		SheetComponentSet axis = point.GetOwner().GetValueAxis();
		// The value from Right() on the value axis is the reference that splits points into above
		// and below; a margin equal to it counts as above.
		crossAt = axis.Right();

		int pointIndex, seriesIndex;
		SeriesCollection2 seriesList = point.GetOwner().GetSeriesCollection();
		int maxPointCount = seriesList.GetMaxPointCount();
		ChartBuilder other;
		for (pointIndex =0 ;pointIndex < maxPointCount;pointIndex++)
		{
			for (seriesIndex = 0; seriesIndex<seriesList.Count;seriesIndex++)
			{
				other = seriesList.GetSeries(seriesIndex).GetPoints().GetPoint(pointIndex);
				if (other != null)
				{
					value = other.GetMargin();
					if (value > crossAt && maxAbove < value - crossAt)
					{
						maxAbove = value - crossAt;
					}
					if (value < crossAt && maxBelow < crossAt - value)
					{
						maxBelow = crossAt - value;
					}
				}
			}
		}

		// The extremes use raw margins, while the point's own distance uses axis.ToScaleValue. If
		// ToScaleValue returns the margin unchanged, crossAt 0, largest distance above 20 and
		// margin 5 give (20 - 5)/20 = 0.75. A side with no points away from crossAt returns 1.
		double scaled = axis.ToScaleValue(point.GetMargin());
		if (point.GetMargin() >= crossAt)
		{
			if (maxAbove != 0)
			{
				return (maxAbove - (scaled - crossAt))/maxAbove;
			}
			else
			{
				return 1;
			}
		}
		else
		{
			if (maxBelow != 0)
			{
				return (maxBelow - (crossAt - scaled))/maxBelow;
			}
			else
			{
				return 1;
			}
		}
	}

	/// <summary>
	/// Adds up one category across every series, keeping positive and negative values apart. Series
	/// with too few points are skipped and zeros add nothing: 3, -2, 5 and 0 give positive 8 and
	/// negative -2.
	/// </summary>
	internal static void SumSeriesValues(SeriesCollection2 seriesList, int index, out double positive, out double negative)
	{
		positive = 0; negative = 0;			
		for (int s = 0; s < seriesList.Count; s++)
		{
			ChartSeries series = seriesList.GetSeries(s);
			if (series.GetPoints().Count > index)
			{
				double value = series.GetPoints()[index].GetMargin();
				if (value > 0)
				{
					positive += value;
				}
				if (value < 0)
				{
					negative += value;
				}
			}
		}

	}

	/// <summary>
	/// Runs SumSeriesValues for every category up to the longest series and keeps the largest
	/// positive sum and the most negative one. Both start at 0, so a chart with no positive values
	/// reports maxPositive 0, which DispatchSegment turns into scale 1. Category sums (8, -2) and
	/// (5, -7) give 8 and -7.
	/// </summary>
	internal static void FindExtremeTotals(SeriesCollection2 seriesList, int index, out double maxPositive, out double minNegative)
	{
		maxPositive = 0;
		minNegative = 0;
		for (int count = seriesList.GetMaxPointCount(), p = 0; p < count; p++)
		{
			double positive, negative;
			SumSeriesValues(seriesList, p, out positive, out negative);
			if (positive > maxPositive)
			{
				maxPositive = positive;
			}
			if (negative < minNegative)
			{
				minNegative = negative;
			}
		}
	}



	/// <summary>
	/// Calculate box points scaled at the top and bottom
	/// </summary>
	private static void AppendRingPoints(RenderContext context, ChartBuilder point, ChartContext2 chart, float start, float width, float depth, float centerY, float height, float topScale, float bottomScale)
	{
		// Builds the eight corners of a box whose base and top both shrink about the column's
		// middle. bottomScale and topScale scale both the value-axis width and the depth passed to
		// GetCornerPoint, and corner numbers 0/3 or 1/2 pick the two depth faces. Corner order,
		// the Entries and Series lists and the DrawBoxFaces call match AppendBarPoints.
		PointF[] corners = new PointF[8];
		DrawingUtils.ProcessPoints(corners);

		int step;
		float span;
		int pairOffset;

		float baseline = chart.GetPlotArea().GetBaseline();
		pairOffset = 3;
		float topPosition, bottomPosition;

		PointF corner = PointF.Empty;

		// Each end is inset by half the width it loses: width 40 with topScale 0.4 puts the top
		// between start + 12 and start + 28, and bottomScale 0.8 puts the base between start + 4
		// and start + 36.
		topPosition = start + width * (1 - topScale)/2;
		bottomPosition = start + width  * (1 - bottomScale)/2;


		for (step = 0; step < 2; step++)
		{
			if (bottomPosition <= baseline)
			{
				span = 2 * (baseline - bottomPosition);
				// GetCornerPoint centres the depth extent, so depth * bottomScale pulls both faces
				// in toward the middle instead of moving only one.
				corners[step] = GetCornerPoint(chart, centerY, span, depth * bottomScale, 0);
				corners[step + pairOffset] = GetCornerPoint(chart, centerY, span, depth * bottomScale, 3);
			}
			else
			{
				span = 2 * (bottomPosition - baseline);
				corners[step] = GetCornerPoint(chart, centerY, span, depth * bottomScale, 1);
				corners[step + pairOffset] = GetCornerPoint(chart, centerY, span, depth * bottomScale, 2);
			}

			if (topPosition <= baseline)
			{
				span = 2 * (baseline - topPosition);
				corner = GetCornerPoint(chart, centerY, span, depth * topScale, 0);
				corners[step + 4].X = corner.X;
				corners[step + 4].Y = corner.Y + height;

				corner = GetCornerPoint(chart, centerY, span, depth * topScale, 3);
				corners[step + pairOffset + 4].X = corner.X;
				corners[step + pairOffset + 4].Y = corner.Y + height;
			}
			else
			{
				span = 2 * (topPosition - baseline);
				corner = GetCornerPoint(chart, centerY, span, depth * topScale, 1);
				corners[step + 4].X = corner.X;
				corners[step + 4].Y = corner.Y + height;

				corner = GetCornerPoint(chart, centerY, span, depth * topScale, 2);
				corners[step + pairOffset + 4].X = corner.X;
				corners[step + pairOffset + 4].Y = corner.Y + height;
			}
			// The second pass fills corners 1 and 2 at the far end of each scaled width.
			pairOffset = 1;

			bottomPosition += width * bottomScale;
			topPosition += width * topScale;
		}

		point.Entries.Add(new PointF(corners[0].X,corners[0].Y));
		point.Entries.Add(new PointF(corners[1].X,corners[1].Y));
		point.Entries.Add(new PointF(corners[2].X,corners[2].Y));
		point.Entries.Add(new PointF(corners[3].X,corners[3].Y));

		point.Series.Add(new PointF(corners[4].X,corners[4].Y));
		point.Series.Add(new PointF(corners[5].X,corners[5].Y));
		point.Series.Add(new PointF(corners[6].X,corners[6].Y));
		point.Series.Add(new PointF(corners[7].X,corners[7].Y));

		DrawBoxFaces(context, chart, point, corners, height);
	}


}
#endregion
