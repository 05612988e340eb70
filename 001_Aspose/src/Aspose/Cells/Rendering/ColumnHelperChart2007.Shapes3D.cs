/*
 * Builds and paints the 3D shape for each column data point (box, cylinder, pyramid or cone) and
 * the 3D ribbon for line series. The column builders turn an x position, a series slot in depth
 * and a height into screen points through GetOneColumn3DPoint, with depths and wall distances
 * doubled. They append those points to the data point's TopPoints and BottomPoints and then hand
 * them to a painter. The painters return early while chart.IsCalculating is set, so the point
 * lists are filled on a calculation pass as well as on a paint pass. Helpers place data labels,
 * scale depth against the axis cross value, total stacked values and nudge nearly coincident
 * points apart.
 */
using System;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Internal.Rendering;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Collections;

namespace Aspose.Cells.Rendering
{
	/// <summary>
	/// Help for Column.
	/// </summary>
	internal partial struct ColumnHelperChart2007
	{
		/// <summary>
		/// Distance under which two points sharing an X (or a Y) count as too close in
		/// FixTooClosePoints, and also the exact gap they are pushed to.
		/// </summary>
		private const float CLOSE_POINT = 0.001f;
		
		#region 3D Column

		/// <summary>
		/// Picks a builder from the series bar shape and the top scale it passes on. Box and
		/// Cylinder pass 1, so the raised end is as wide as the base. PyramidToPoint and
		/// ConeToPoint pass 0, so it narrows to a point. Any other shape value matches no case, so
		/// nothing is drawn and no points are recorded.
		/// </summary>
		private static void RenderColumn3D(AbstractGraphics g,
			ChartPointRender2007 chartPoint,
			ChartRender2007 chart,
			float categoryAxisY,
			float height,
			float valsaVo,
			float shapeWidth,
			float shapeDepth,
			int seriesIndex,
			int seriesCount)
		{
			SeriesRender2007 series = chartPoint.ChartPoints.ASeries;
			switch (series.BarShape)
			{
				case Bar3DShapeTypeChart.Box:
					RenderPlaneColumn3D(g, chartPoint,
						chart,
						categoryAxisY,
						height,
						valsaVo,
						shapeWidth,
						shapeDepth,
						seriesIndex,
						seriesCount, 1f);
					break;
				case Bar3DShapeTypeChart.Cylinder:
					RenderSmoothColumn3D(g, chartPoint,
						chart,
						categoryAxisY,
						height,
						valsaVo,
						shapeWidth,
						shapeDepth,
						seriesIndex,
						seriesCount, 1f);
					break;
				case Bar3DShapeTypeChart.PyramidToPoint:
					RenderPlaneColumn3D(g, chartPoint,
						chart,
						categoryAxisY,
						height,
						valsaVo,
						shapeWidth,
						shapeDepth,
						seriesIndex,
						seriesCount, 0f);
					break;
				case Bar3DShapeTypeChart.ConeToPoint:
					RenderSmoothColumn3D(g, chartPoint,
						chart,
						categoryAxisY,
						height,
						valsaVo,
						shapeWidth,
						shapeDepth,
						seriesIndex,
						seriesCount, 0f);
					break;
			}
		}

		/// <summary>
		/// Builds the eight corners of a box or pyramid. Points 0–3 lie at categoryAxisY and points
		/// 4–7 are the same corners lifted by height. Each of the two loop passes fills one x edge:
		/// pass 0 fills corners 0, 3, 4 and 7 at the left edge, and pass 1 fills corners 1, 2, 5
		/// and 6 one shapeWidth further right. Walking 0-1-2-3 therefore goes round the base.
		/// </summary>
		private static void RenderPlaneColumn3D(
			AbstractGraphics g,
			ChartPointRender2007 chartPoint,
			ChartRender2007 chart,
			float categoryAxisY,
			float height,
			float valsaVo,
			float shapeWidth,
			float shapeDepth,
			int seriesIndex,
			int seriesCount, float paraTop)
		{
			// GapDepth is a percentage of the shape depth. For example, GapDepth 150 and
			// shapeDepth 20 give a gap of 30.
			float gapDepth = shapeDepth * chart.GapDepth / 100;
			PointF[] points = new PointF[8];
			UtilDrawing.InitPointFArray(points);
			float wallsDepth, dataLabelPointWallsDepth;
			float wallsTopX = chart.WallsInternal.xCenter;
			AxisRender2007 seriesAxis = chart.SeriesAxisInternal;
			float xBottom = valsaVo;
			// With paraTop 1 the raised face starts at valsaVo; with 0 it starts at the centre.
			// Example: valsaVo 20 and width 100 give 70.
			float xTop = valsaVo + shapeWidth * (1 - paraTop) / 2;
			// Splits the wall depth into one equal slot per series and takes seriesCount / 2 as
			// the middle of those slots.
			float wallsUnitDepth = chart.WallsInternal.Depth / seriesCount;
			float seriesCenter = seriesCount / 2f;
			if (seriesAxis.IsPlotOrderReversed)
			{
				// Mirrors the slot when the series axis is reversed. With 4 series, index 1
				// becomes 4 and index 4 becomes 1.
				seriesIndex = seriesCount + 1 - seriesIndex;
			}
			bool isLowSeriesIndex = false;
			// Only an unreversed series in the front half (index at most seriesCount / 2) is
			// treated as low. A reversed axis always takes the other branch.
			if (seriesIndex <= seriesCenter && !seriesAxis.IsPlotOrderReversed)
			{
				isLowSeriesIndex = true;
			}
			// This is the front depth of the shape in the series slot, doubled. For example, 4
			// series on a wall depth of 200 give a slot of 50 and a centre of 2. With gap 10 and
			// shapeDepth 30, index 3 gives ((1*50) - 5 - 30) * 2 = 30.
			wallsDepth = ((seriesIndex - seriesCenter) * wallsUnitDepth - gapDepth / 2
				- shapeDepth) * 2;
			int low, high;
			// Low series mirror the depth sign and use corner indices 0 and 1. The others keep the
			// sign and use 3 and 2. In both cases the second index is used when the x lies right
			// of the wall centre.
			if (isLowSeriesIndex)
			{
				wallsDepth = -wallsDepth;
				low = 0;
				high = 1;
			}
			else
			{
				low = 3;
				high = 2;
			}

			// In the first pass the partner corner lands three slots on (0→3, 4→7). In the second
			// pass it lands one slot on (1→2, 5→6), which keeps the corners in ring order.
			int newIndex = 3;
			PointF tempPoint = PointF.Empty;
			// render one surface then render another which is symmetrical with one of it
			for (int i = 0; i < 2; i++)
			{
				// The distance from the wall centre is passed doubled and always non-negative. Its
				// side is carried only by the corner index, low or high.
				if (xBottom <= wallsTopX)
				{
					dataLabelPointWallsDepth = 2 * (wallsTopX - xBottom);
					points[i] = GetOneColumn3DPoint(chart, categoryAxisY,
						dataLabelPointWallsDepth, wallsDepth, low);
					// Steps from the front face to the back face. The doubled depth span is 2 *
					// shapeDepth, moved away from the middle for low series and toward larger
					// values for the others. In the earlier example, 30 becomes 90.
					if (isLowSeriesIndex)
					{
						wallsDepth -= shapeDepth * 2;
					}
					else
					{
						wallsDepth += shapeDepth * 2;
					}
					points[i + newIndex] = GetOneColumn3DPoint(chart, categoryAxisY,
						dataLabelPointWallsDepth, wallsDepth, low);
				}
				else
				{
					dataLabelPointWallsDepth = 2 * (xBottom - wallsTopX);
					points[i] = GetOneColumn3DPoint(chart, categoryAxisY,
						dataLabelPointWallsDepth, wallsDepth, high);
					if (isLowSeriesIndex)
					{
						wallsDepth -= shapeDepth * 2;
					}
					else
					{
						wallsDepth += shapeDepth * 2;
					}
					points[i + newIndex] = GetOneColumn3DPoint(chart, categoryAxisY,
						dataLabelPointWallsDepth, wallsDepth, high);
				}

				// Restores the front depth, which the step above changed, so the raised corners
				// start from the same face as the base.
				wallsDepth = ((seriesIndex - seriesCenter) * wallsUnitDepth - gapDepth / 2
					- shapeDepth) * 2;
				if (isLowSeriesIndex)
				{
					wallsDepth = -wallsDepth;
				}

				// Raised corners use xTop and a depth from GetTopWallsDepth. With paraTop 0, xTop
				// sits at the centre and never advances, and the depth is not stepped. All four
				// raised points then coincide, giving a pyramid apex over the middle of the base.
				if (xTop <= wallsTopX)
				{
					dataLabelPointWallsDepth = 2 * (wallsTopX - xTop);
					tempPoint = GetOneColumn3DPoint(chart, categoryAxisY,
						dataLabelPointWallsDepth, GetTopWallsDepth(wallsDepth, isLowSeriesIndex,
						shapeDepth, paraTop), low);
					points[i + 4].X = tempPoint.X;
					points[i + 4].Y = tempPoint.Y + height;

					//surface of another direction
					if (paraTop == 1)
					{
						if (isLowSeriesIndex)
						{
							wallsDepth -= shapeDepth * 2;
						}
						else
						{
							wallsDepth += shapeDepth * 2;
						}
					}
					tempPoint = GetOneColumn3DPoint(chart, categoryAxisY,
						dataLabelPointWallsDepth, GetTopWallsDepth(wallsDepth, isLowSeriesIndex,
						shapeDepth, paraTop), low);
					points[i + newIndex + 4].X = tempPoint.X;
					points[i + newIndex + 4].Y = tempPoint.Y + height;

				}
				else
				{
					dataLabelPointWallsDepth = 2 * (xTop - wallsTopX);
					tempPoint = GetOneColumn3DPoint(chart, categoryAxisY,
						dataLabelPointWallsDepth, GetTopWallsDepth(wallsDepth, isLowSeriesIndex,
						shapeDepth, paraTop), high);
					points[i + 4].X = tempPoint.X;
					points[i + 4].Y = tempPoint.Y + height;

					//surface of another direction
					if (paraTop == 1)
					{
						if (isLowSeriesIndex)
						{
							wallsDepth -= shapeDepth * 2;
						}
						else
						{
							wallsDepth += shapeDepth * 2;
						}
					}
					tempPoint = GetOneColumn3DPoint(chart, categoryAxisY,
						dataLabelPointWallsDepth, GetTopWallsDepth(wallsDepth, isLowSeriesIndex,
						shapeDepth, paraTop), high);
					points[i + newIndex + 4].X = tempPoint.X;
					points[i + newIndex + 4].Y = tempPoint.Y + height;
				}

				// Moves to the right edge. The raised edge advances by shapeWidth * paraTop, so it
				// stays put for a pyramid.
				newIndex = 1;
				xBottom += shapeWidth;
				xTop += shapeWidth * paraTop;
				wallsDepth = ((seriesIndex - seriesCenter) * wallsUnitDepth - gapDepth / 2
					- shapeDepth) * 2;
				if (isLowSeriesIndex)
				{
					wallsDepth = -wallsDepth;
				}
			}
			// Copies are stored, so later nudging of the array does not change the recorded lists.
			// The corners at categoryAxisY go to TopPoints and the lifted ones go to BottomPoints.
			chartPoint.TopPoints.Add(new PointF(points[0].X, points[0].Y));
			chartPoint.TopPoints.Add(new PointF(points[1].X, points[1].Y));
			chartPoint.TopPoints.Add(new PointF(points[2].X, points[2].Y));
			chartPoint.TopPoints.Add(new PointF(points[3].X, points[3].Y));
			chartPoint.BottomPoints.Add(new PointF(points[4].X, points[4].Y));
			chartPoint.BottomPoints.Add(new PointF(points[5].X, points[5].Y));
			chartPoint.BottomPoints.Add(new PointF(points[6].X, points[6].Y));
			chartPoint.BottomPoints.Add(new PointF(points[7].X, points[7].Y));
			RenderlaneShape3DByPoints(g, chart, chartPoint, points, height);
		}

		#region Smooth Column

		/// <summary>
		/// Builds a cylinder or cone from one sample per degree. Each angle in 0..180 also fills
		/// its mirror key 360 - angle on the other side in depth. This gives a full ring of base
		/// points at categoryAxisY and a ring lifted by height whose radius is scaled by paraTop,
		/// so a cone's ring collapses to the centre.
		/// </summary>
		private static void RenderSmoothColumn3D(AbstractGraphics g,
			ChartPointRender2007 chartPoint,
			ChartRender2007 chart,
			float categoryAxisY,
			float height,
			float valsaVo,
			float shapeWidth,
			float shapeDepth,
			int seriesIndex,
			int seriesCount, float paraTop)
		{
			float wallsLocationX;
			float wallsTopX = chart.WallsInternal.xCenter;
			Hashtable bottomPoints = new Hashtable();
			Hashtable topPoints = new Hashtable();
			// Ring centre in x. The ring spans valsaVo to valsaVo + shapeWidth.
			float shapeCenter = valsaVo + shapeWidth / 2;
			float gapDepth = shapeDepth * chart.GapDepth / 100;
			float wallsDepth;
			AxisRender2007 seriesAxis = chart.SeriesAxisInternal;
			float wallsUnitDepth = chart.WallsInternal.Depth / seriesCount;
			float seriesCenter = seriesCount / 2f;
			if (seriesAxis.IsPlotOrderReversed)
			{
				seriesIndex = seriesCount + 1 - seriesIndex;
			}
			bool isLowSeriesIndex = false;
			if (seriesIndex <= seriesCenter && !seriesAxis.IsPlotOrderReversed)
			{
				isLowSeriesIndex = true;
			}
			// Unlike the box, this subtracts only half of shapeDepth, so it lands in the middle of
			// the same doubled span. The sin offset of plus or minus shapeDepth then reaches both
			// the front and back faces.
			wallsDepth = ((seriesIndex - seriesCenter) * wallsUnitDepth - gapDepth / 2 -
				shapeDepth / 2) * 2;
			int low, high;
			if (isLowSeriesIndex)
			{
				wallsDepth = -wallsDepth;
				low = 0;
				high = 1;
			}
			else
			{
				low = 3;
				high = 2;
			}
			for (int angle = 0; angle <= 180; angle++)
			{
				double angelDouble = angle * Math.PI / 180;

				// For example, at angle 90 the x equals shapeCenter and the depth offset is the
				// full shapeDepth. At angle 0 the x is the right edge and the offset is 0.
				float newDepth = (float)(shapeDepth * Math.Sin(angelDouble));
				float xValue = (float)(shapeCenter + shapeWidth / 2 * Math.Cos(angelDouble));
				if (xValue <= wallsTopX)
				{
					wallsLocationX = 2 * (wallsTopX - xValue);
					// At angle 180 both keys are 180, and at angle 0 keys 0 and 360 are both
					// added. The check keeps Hashtable.Add from throwing on a repeated key.
					if (!bottomPoints.ContainsKey(360 - angle))
					{
						bottomPoints.Add(360 - angle,
						GetOneColumn3DPoint(chart, categoryAxisY, wallsLocationX,
							GetNewDepthForCylinder(360 - angle, isLowSeriesIndex, wallsDepth, newDepth), low));
					}
					if (!bottomPoints.ContainsKey(angle))
					{
						bottomPoints.Add(angle,
						GetOneColumn3DPoint(chart, categoryAxisY, wallsLocationX,
							GetNewDepthForCylinder(angle, isLowSeriesIndex, wallsDepth, newDepth), low));
					}
				}
				else
				{
					wallsLocationX = 2 * (xValue - wallsTopX);
					if (!bottomPoints.ContainsKey(360 - angle))
					{
						bottomPoints.Add(360 - angle,
						GetOneColumn3DPoint(chart, categoryAxisY, wallsLocationX,
							GetNewDepthForCylinder(360 - angle, isLowSeriesIndex, wallsDepth, newDepth), high));
					}
					if (!bottomPoints.ContainsKey(angle))
					{
						bottomPoints.Add(angle,
						GetOneColumn3DPoint(chart, categoryAxisY, wallsLocationX,
							GetNewDepthForCylinder(angle, isLowSeriesIndex, wallsDepth, newDepth), high));
					}
				}

				// Same sample for the raised ring, with radius and depth scaled by paraTop. With
				// 0, every raised point falls on the centre.
				xValue = (float)(shapeCenter + shapeWidth / 2 * paraTop * Math.Cos(angelDouble));
				newDepth = (float)(shapeDepth * paraTop * Math.Sin(angelDouble));
				if (xValue <= wallsTopX)
				{
					wallsLocationX = 2 * (wallsTopX - xValue);
					if (!topPoints.ContainsKey(360 - angle))
					{
						PointF tempPoint = GetOneColumn3DPoint(chart, categoryAxisY, wallsLocationX,
							GetNewDepthForCylinder(360 - angle, isLowSeriesIndex, wallsDepth, newDepth), low);
						// PointF is a struct, so the lift by height changes only this local copy
						// before it is stored.
						tempPoint.Y += height;
						topPoints.Add(360 - angle, tempPoint);
					}
					if (!topPoints.ContainsKey(angle))
					{
						PointF tempPoint = GetOneColumn3DPoint(chart, categoryAxisY, wallsLocationX,
							GetNewDepthForCylinder(angle, isLowSeriesIndex, wallsDepth, newDepth), low);
						tempPoint.Y += height;
						topPoints.Add(angle,
						tempPoint);
					}
				}
				else
				{
					wallsLocationX = 2 * (xValue - wallsTopX);
					if (!topPoints.ContainsKey(360 - angle))
					{
						PointF tempPoint = GetOneColumn3DPoint(chart, categoryAxisY, wallsLocationX,
							GetNewDepthForCylinder(360 - angle, isLowSeriesIndex, wallsDepth, newDepth), high);
						tempPoint.Y += height;
						topPoints.Add(360 - angle, tempPoint);
					}
					if (!topPoints.ContainsKey(angle))
					{
						PointF tempPoint = GetOneColumn3DPoint(chart, categoryAxisY, wallsLocationX,
							GetNewDepthForCylinder(angle, isLowSeriesIndex, wallsDepth, newDepth), high);
						tempPoint.Y += height;
						topPoints.Add(angle, tempPoint);
					}
				}
			}
			// Copies keys 0–359 into the point lists in angle order. Key 360 stays only in the
			// hashtables passed on below.
			for (int angle = 0; angle < 360; angle++)
			{
				chartPoint.BottomPoints.Add(bottomPoints[angle]);
				chartPoint.TopPoints.Add(topPoints[angle]);
			}
			RenderSmoothShape3DByPoints(g, chartPoint, bottomPoints, topPoints, height, 180, 360, 0);
		}

		/// <summary>
		/// Adds the sin offset on one half of the ring and subtracts it on the other. Low series
		/// swap the halves because their base depth was negated. For example, with depth 40 and
		/// offset 10, angle 90 gives 50 for a non-low series and 30 for a low one.
		/// </summary>
		private static float GetNewDepthForCylinder(int angle, bool isLowSeriesIndex, float wallsDepth, float newWallsDepth)
		{
			if (isLowSeriesIndex)
			{
				if (angle <= 180)
				{
					return wallsDepth - newWallsDepth;
				}
				else
				{
					return wallsDepth + newWallsDepth;
				}
			}
			else
			{
				if (angle <= 180)
				{
					return wallsDepth + newWallsDepth;
				}
				else
				{
					return wallsDepth - newWallsDepth;
				}
			}
		}

		#endregion Smooth Column

		/// <summary>
		/// Get the real wallsDepth.
		/// </summary>
		private static float GetTopWallsDepth(float wallsDepth, bool isLowSeriesIndex,
			float shapeDepth, float paraTop)
		{
			// Pushes a raised corner toward the back by shapeDepth * (1 - paraTop). With paraTop 1
			// there is no change. With paraTop 0 it moves a full shapeDepth, which is the middle
			// of the doubled span, so a pyramid apex sits centred in depth.
			if (isLowSeriesIndex)
			{
				wallsDepth -= shapeDepth * (1 - paraTop);
			}
			else
			{
				wallsDepth += shapeDepth * (1 - paraTop);
			}
			return wallsDepth;
		}

		#endregion

		#region 3D Line
		/// <summary>
		/// Draw 3D line.
		/// </summary>
		private static void RenderLine3D(AbstractGraphics g, ChartRender2007 chart,
			System.Collections.IList listLinePoints)
		{
			// Each non-null entry is an object[] pairing a chart point with its PointF array. The
			// pairs are recorded first so that a calculation pass still gets them before the early
			// return.
			for (int i = 0; i < listLinePoints.Count; i++)
			{
				if (listLinePoints[i] != null)
				{
					object[] destPoints = (object[])listLinePoints[i];
					ChartPointRender2007 oldPoint = (ChartPointRender2007)destPoints[0];
					if (oldPoint != null)
					{
						PointF[] points = (PointF[])destPoints[1];
						for (int j = 0; j < points.Length; j++)
						{
							oldPoint.TopPoints.Add(points[j]);
						}
					}
				}
			}
			if (chart.IsCalculating)
			{
				return;
			}
			GraphicsState state = g.Save();
			g.SetSmoothingMode(SmoothingMode.AntiAlias, true);
			// A ribbon needs at least two entries. With one, nothing is drawn.
			if (listLinePoints.Count > 1)
			{
				PointF[] previousPoints = null;
				int index = 0;
				for (; index < listLinePoints.Count; index++)
				{
					if (listLinePoints[index] != null)
					{
						object[] firstPoints = (object[])listLinePoints[index];
						previousPoints = (PointF[])firstPoints[1];
						// The first non-null entry only seeds previousPoints. The increment makes
						// drawing start at the entry after it, and if every entry is null the
						// second loop does not run.
						index++;
						break;
					}
				}
				for (int i = index; i < listLinePoints.Count; i++)
				{
					if (listLinePoints[i] != null)
					{
						object[] destPoints = (object[])listLinePoints[i];
						ChartPointRender2007 oldPoint = (ChartPointRender2007)destPoints[0];
						PointF[] points = (PointF[])destPoints[1];
						RenderLine3DRect(g, chart, oldPoint, previousPoints, points);
						previousPoints = points;
					}
					else
					{
						// A null entry breaks the ribbon. The next entry then meets a null
						// previous array, and RenderLine3DRect returns without drawing.
						previousPoints = null;
					}
				}
			}
			g.Restore(state);
		}

		private static void RenderLine3DRect(AbstractGraphics g, ChartRender2007 chart, ChartPointRender2007 chartPoint,
			PointF[] previousPoints, PointF[] points)
		{
			// Each quad joins previous[0], points[0], points[1] and previous[1]. Any null input
			// skips the segment.
			if (previousPoints == null || points == null || chartPoint == null)
			{
				return;
			}
			AreaRender2007 area = chartPoint.AreaInternal;
			GraphicsPath path = new GraphicsPath();
			path.AddPolygon(new PointF[]{previousPoints[0], points[0], points[1],
											previousPoints[1]});
			path.CloseAllFigures();
			Brush brush = null;
			GarmenixPen pen;
			// Shading depends on a side test only when the edge previous[1]→points[1] is neither
			// vertical nor horizontal. Otherwise the plain brush is used.
			if (previousPoints[1].X != points[1].X &&
				previousPoints[1].Y != points[1].Y)
			{
				float wallsBottomY = (float)0;
				// Slope and intercept of that edge with Y flipped (y' = -Y). For example,
				// previous[1] (0,10) and points[1] (10,0) give k = 1 and b = -10. Then points[0]
				// at (10,-5) gives value2 5 > value 0, so the 0.6 brush is used.
				float k = (wallsBottomY - previousPoints[1].Y -
					(wallsBottomY - points[1].Y)) / (previousPoints[1].X - points[1].X);
				float b = wallsBottomY - points[1].Y - k * points[1].X;

				float value2 = wallsBottomY - points[0].Y;
				float value = k * points[0].X + b;
				// When points[0] is on the other side, the factor is 0.95 for rotations strictly
				// between 0 and 180 and 0.75 otherwise.
				if (chart.Rotation > 0 && chart.Rotation < 180)
				{
					if (value2 > value)
					{
						brush = area.GetBrush(path, 0.6f);
					}
					else
					{
						brush = area.GetBrush(path, 0.95f);
					}
				}
				else
				{
					if (value2 > value)
					{
						brush = area.GetBrush(path, 0.6f);
					}
					else
					{
						brush = area.GetBrush(path, 0.75f);
					}
				}

			}
			else
			{
				brush = area.GetBrush(path);
			}
			g.FillPath(brush, path);
			pen = chartPoint.BorderInternal.GetPen(path);
			// The four outline edges are drawn separately with the point's border pen. The brush,
			// pen and path are then disposed here.
			g.DrawLine(pen, previousPoints[0], points[0]);
			g.DrawLine(pen, points[0], points[1]);
			g.DrawLine(pen, points[1], previousPoints[1]);
			g.DrawLine(pen, previousPoints[1], previousPoints[0]);
			brush.Dispose();
			pen.Dispose();
			path.Dispose();
		}
		#endregion

		#region Grivate/Region/Common
		/// <summary>
		/// Returns the screen point on the raised end of a column at which a data label is
		/// anchored. The face used follows the rotation in steps of 45. For example, rotation 100
		/// gives 2, so the point sits at the right edge and half depth. A quotient outside 0–8
		/// leaves both offsets at zero.
		/// </summary>
		private static PointF GetDataLabelRectCenter(ChartRender2007 chart,
			float categoryAxisY,
			float height,
			float valsaVo,
			float shapeWidth,
			float shapeDepth,
			int seriesIndex,
			int seriesCount, bool isUp)
		{
			int rotation = chart.Rotation / 45;
			float x = 0, z = 0;
			switch (rotation)
			{
				case 0:
				case 8:
					x = shapeWidth / 2;
					break;
				case 1:
					x = shapeWidth;
					z = shapeDepth / 2;
					break;
				case 2:
					x = shapeWidth;
					z = shapeDepth / 2;
					break;
				case 3:
					x = shapeWidth / 2;
					z = shapeDepth;
					break;
				case 4:
					x = shapeWidth / 2;
					z = shapeDepth;
					break;
				case 5:
					x = 0;
					z = shapeDepth / 2;
					break;
				case 6:
					x = 0;
					z = shapeDepth / 2;
					break;
				case 7:
					x = shapeWidth / 2;
					break;
			}

			float wallsTopX = chart.WallsInternal.xCenter;
			// x moves the point across the width. z moves it toward the back, entering the doubled
			// depth as a 2 * z shift.
			valsaVo += x;
			PointF point;
			float wallsUnitDepth, wallsMinusDepth;
			AxisRender2007 seriesAxis = chart.SeriesAxisInternal;
			float gapDepth = shapeDepth * chart.GapDepth / 100;
			wallsUnitDepth = chart.WallsInternal.Depth / seriesCount;
			float seriesCenter = (float)seriesCount / 2;
			if (seriesAxis.IsPlotOrderReversed)
			{
				seriesIndex = seriesCount + 1 - seriesIndex;
			}
			if (seriesIndex <= seriesCenter &&
				!seriesAxis.IsPlotOrderReversed)
			{
				// This equals the negated front depth used by the column builders, minus 2 * z.
				// With z 0 it matches the front corner of a low series.
				wallsMinusDepth = ((seriesCenter - seriesIndex) * wallsUnitDepth
					+ gapDepth / 2 + shapeDepth - z) * 2;
				if (valsaVo <= wallsTopX)
				{
					float dataLabelPointWallsDepth = 2 * (wallsTopX - valsaVo);
					// categoryAxisY + height lifts the point to the raised end, just as the
					// builders add height to corners 4–7.
					point = GetOneColumn3DPoint(chart, categoryAxisY + height,
						dataLabelPointWallsDepth, wallsMinusDepth, 0);
				}
				else
				{
					float dataLabelPointWallsDepth = 2 * (valsaVo - wallsTopX);
					point = GetOneColumn3DPoint(chart, categoryAxisY + height,
						dataLabelPointWallsDepth, wallsMinusDepth, 1);
				}
			}
			else
			{
				wallsMinusDepth = ((seriesIndex - seriesCenter) * wallsUnitDepth
					- gapDepth / 2 - shapeDepth + z) * 2;
				if (valsaVo <= wallsTopX)
				{
					float dataLabelPointWallsDepth = 2 * (wallsTopX - valsaVo);
					point = GetOneColumn3DPoint(chart, categoryAxisY + height,
						dataLabelPointWallsDepth, wallsMinusDepth, 3);
				}
				else
				{
					float dataLabelPointWallsDepth = 2 * (valsaVo - wallsTopX);
					point = GetOneColumn3DPoint(chart, categoryAxisY + height,
						dataLabelPointWallsDepth, wallsMinusDepth, 2);
				}
			}

			return point;
		}
		#endregion

		#region Region
		/// <summary>
		/// Returns how much of the largest extent on the point's side of LogCrossAt remains after
		/// the axis limit value is taken off. Every point of every series is scanned for the
		/// largest distance above and below the cross value. For example, cross 0, largest positive
		/// 100 and limit 40 give 0.6. When that side has no values, the result is 1.
		/// </summary>
		internal static double GetToMaxDepthRate(ChartPointRender2007 chartPoint)
		{
			double plusYValue = 0;
			double minusYValue = 0;
			AxisRender2007 xAxis = chartPoint.Chart.ValueAxisInternal;
			double logCrossValue = xAxis.LogCrossAt;
			SeriesCollectionRender2007 seriesCollection = chartPoint.Chart.NSeriesInternal;
			int maxPointsCount = seriesCollection.GetMaxPointsCount();
			for (int i = 0; i < maxPointsCount; i++)
			{
				for (int j = 0; j < seriesCollection.Count; j++)
				{
					ChartPointRender2007 dataPointTmp = seriesCollection.GetInternalSeries(j).PointsInternal.getInternalChartPoint(i);
					if (dataPointTmp != null)
					{
						double yValueTmp = dataPointTmp.YValue;
						if (yValueTmp > logCrossValue && plusYValue < yValueTmp - logCrossValue)
							plusYValue = yValueTmp - logCrossValue;
						if (yValueTmp < logCrossValue && minusYValue < logCrossValue - yValueTmp)
							minusYValue = logCrossValue - yValueTmp;
					}
				}
			}
			double limitYValue = xAxis.GetLimitYValue(chartPoint.YValue);
			if (chartPoint.YValue >= logCrossValue)
				return plusYValue == 0 ? 1 : (plusYValue - (limitYValue - logCrossValue)) / plusYValue;
			else
				return minusYValue == 0 ? 1 : (minusYValue - (logCrossValue - limitYValue)) / minusYValue;
		}

		/// <summary>
		/// Sums positive and negative values separately at one category. Zeros add to neither. For
		/// example, 5, -3 and 2 give 7 and -3.
		/// </summary>
		internal static void GetMaxYValueStackedByIndex(SeriesCollectionRender2007 nSeries, int pointIndex,
			out double totalPositiveYValue, out double totalMinusYValue)
		{
			totalPositiveYValue = 0;
			totalMinusYValue = 0;
			for (int i = 0; i < nSeries.Count; i++)
			{
				SeriesRender2007 aSeries = nSeries.GetInternalSeries(i);
				double yValue = aSeries.PointsInternal[pointIndex].YValue;
				if (yValue > 0)
				{
					totalPositiveYValue += yValue;
				}
				if (yValue < 0)
				{
					totalMinusYValue += yValue;
				}
			}
		}

		/// <summary>
		/// Takes the largest positive total and the most negative total across all categories. Both
		/// start at 0, so the results are never below and never above zero respectively.
		/// </summary>
		internal static void GetMaxYValueStacked(SeriesCollectionRender2007 nSeries, int pointIndex,
			out double totalPositiveYValue, out double totalMinusYValue)
		{
			totalPositiveYValue = 0;
			totalMinusYValue = 0;
			int maxSeriesCount = nSeries.GetMaxPointsCount();
			for (int i = 0; i < maxSeriesCount; i++)
			{
				double totalPositiveYValuePerKind, totalMinusYValuePerKind;
				GetMaxYValueStackedByIndex(nSeries, i,
					out totalPositiveYValuePerKind,
					out totalMinusYValuePerKind);
				if (totalPositiveYValuePerKind > totalPositiveYValue)
					totalPositiveYValue = totalPositiveYValuePerKind;
				if (totalMinusYValuePerKind < totalMinusYValue)
					totalMinusYValue = totalMinusYValuePerKind;
			}
		}
		#endregion

		#region Common

		/// <summary>
		/// Generic frustum builder. Corners 0–3 at categoryAxisY use x steps and depth scaled by
		/// paraBottom. Corners 4–7, lifted by height, use paraTop. Front and back corners at one x
		/// share a depth and differ only in corner index, 0/3 or 1/2.
		/// </summary>
		private static void RenderPlaneShape3D(AbstractGraphics g,
			ChartPointRender2007 chartPoint,
			ChartRender2007 chart,
			float valsaVo,
			float shapeWidth,
			float wallsDepth,
			float categoryAxisY,
			float height,
			float paraTop,
			float paraBottom)
		{
			float xCorner = valsaVo;
			PointF[] points = new PointF[8];
			UtilDrawing.InitPointFArray(points);
			float newWallDepth;
			float wallsTopX = chart.WallsInternal.xCenter;
			SeriesRender2007 series = chartPoint.ChartPoints.ASeries;
			int newIndex = 3;
			PointF tempPoint = PointF.Empty;

			// For example, valsaVo 10, width 40, paraBottom 1 and paraTop 0.5 put the base edges
			// at 10 and 50 and the lifted edges at 20 and 40.
			float xBottom = valsaVo + shapeWidth * (1 - paraTop) / 2;
			float xTop = valsaVo + shapeWidth * (1 - paraBottom) / 2;

			// render one surface then render another which is symmetrical with one of it
			for (int i = 0; i < 2; i++)
			{
				if (xTop <= wallsTopX)
				{
					newWallDepth = 2 * (wallsTopX - xTop);
					points[i] = GetOneColumn3DPoint(chart, categoryAxisY,
						newWallDepth, wallsDepth * paraBottom, 0);
					points[i + newIndex] = GetOneColumn3DPoint(chart, categoryAxisY,
						newWallDepth, wallsDepth * paraBottom, 3);

				}
				else
				{
					newWallDepth = 2 * (xTop - wallsTopX);
					points[i] = GetOneColumn3DPoint(chart, categoryAxisY,
						newWallDepth, wallsDepth * paraBottom, 1);
					points[i + newIndex] = GetOneColumn3DPoint(chart, categoryAxisY,
						newWallDepth, wallsDepth * paraBottom, 2);

				}

				if (xBottom <= wallsTopX)
				{
					newWallDepth = 2 * (wallsTopX - xBottom);
					tempPoint = GetOneColumn3DPoint(chart, categoryAxisY,
						newWallDepth, wallsDepth * paraTop, 0);
					points[i + 4].X = tempPoint.X;
					points[i + 4].Y = tempPoint.Y + height;
					tempPoint = GetOneColumn3DPoint(chart, categoryAxisY,
						newWallDepth, wallsDepth * paraTop, 3);
					points[i + newIndex + 4].X = tempPoint.X;
					points[i + newIndex + 4].Y = tempPoint.Y + height;
				}
				else
				{
					newWallDepth = 2 * (xBottom - wallsTopX);
					tempPoint = GetOneColumn3DPoint(chart, categoryAxisY,
						newWallDepth, wallsDepth * paraTop, 1);
					points[i + 4].X = tempPoint.X;
					points[i + 4].Y = tempPoint.Y + height;
					tempPoint = GetOneColumn3DPoint(chart, categoryAxisY,
						newWallDepth, wallsDepth * paraTop, 2);
					points[i + newIndex + 4].X = tempPoint.X;
					points[i + newIndex + 4].Y = tempPoint.Y + height;
				}

				newIndex = 1;
				xTop += shapeWidth * paraBottom;
				xBottom += shapeWidth * paraTop;
			}
			// Same recording order as RenderPlaneColumn3D. Corners 0–3 go to TopPoints and 4–7 go
			// to BottomPoints.
			chartPoint.TopPoints.Add(new PointF(points[0].X, points[0].Y));
			chartPoint.TopPoints.Add(new PointF(points[1].X, points[1].Y));
			chartPoint.TopPoints.Add(new PointF(points[2].X, points[2].Y));
			chartPoint.TopPoints.Add(new PointF(points[3].X, points[3].Y));
			chartPoint.BottomPoints.Add(new PointF(points[4].X, points[4].Y));
			chartPoint.BottomPoints.Add(new PointF(points[5].X, points[5].Y));
			chartPoint.BottomPoints.Add(new PointF(points[6].X, points[6].Y));
			chartPoint.BottomPoints.Add(new PointF(points[7].X, points[7].Y));
			RenderlaneShape3DByPoints(g, chart, chartPoint, points, height);
		}

		/// <summary>
		/// Works in place in two passes, first Y among points with equal X, then X among points
		/// with equal Y. Each point fixes at most the first near neighbour found. That neighbour is
		/// moved to exactly CLOSE_POINT away on its own side, so a later pass can see the array
		/// already changed.
		/// </summary>
		private static void FixTooClosePoints(PointF[] _points)
		{
			int num = _points.Length;
			for (int i = 0; i < num; i++)
			{
				int index = SearchTooCloseYPoint(_points[i], _points);
				if (index >= 0)
				{
					if (_points[index].Y > _points[i].Y)
						_points[index].Y = _points[i].Y + CLOSE_POINT;
					else
						_points[index].Y = _points[i].Y - CLOSE_POINT;
				}
			}
			for (int i = 0; i < num; i++)
			{
				int index = SearchTooCloseXPoint(_points[i], _points);
				if (index >= 0)
				{
					if (_points[index].X > _points[i].X)
						_points[index].X = _points[i].X + CLOSE_POINT;
					else
						_points[index].X = _points[i].X - CLOSE_POINT;
				}
			}
		}

		/// <summary>
		/// Returns the index of the first point with exactly the same X and a Y gap above zero but
		/// under CLOSE_POINT, or -1. Identical points are not treated as too close.
		/// </summary>
		private static int SearchTooCloseYPoint(PointF _point, PointF[] _points)
		{
			int tooCloseIndex = -1;
			float x = _point.X;
			for (int i = 0; i < _points.Length; i++)
			{
				if (_points[i].X == _point.X)
				{
					float distance = Math.Abs(_points[i].Y - _point.Y);
					if (distance != 0f && distance < CLOSE_POINT)
					{
						return i;
					}
				}
			}
			return tooCloseIndex;
		}

		/// <summary>
		/// Mirror of SearchTooCloseYPoint, matching on exact Y and measuring the X gap.
		/// </summary>
		private static int SearchTooCloseXPoint(PointF _point, PointF[] _points)
		{
			int tooCloseIndex = -1;
			float y = _point.Y;
			for (int i = 0; i < _points.Length; i++)
			{
				if (_points[i].Y == _point.Y)
				{
					float distance = Math.Abs(_points[i].X - _point.X);
					if (distance != 0f && distance < CLOSE_POINT)
					{
						return i;
					}
				}
			}
			return tooCloseIndex;
		}

		/// <summary>
		/// Paints the eight corners as a prism. It fills two side faces chosen by rotation, then an
		/// end face chosen by elevation and the sign of height, and strokes edges. Points 0–3 and
		/// 4–7 must each go round in ring order, as the builders produce them.
		/// </summary>
		private static void RenderlaneShape3DByPoints(AbstractGraphics g, ChartRender2007 chart, ChartPointRender2007 chartPoint,
			PointF[] points, float height)
		{
			// The caller has already recorded the points, so a calculation pass stops here without
			// drawing.
			if (chart.IsCalculating)
			{
				return;
			}
			GraphicsState state = g.Save();
			g.SetSmoothingMode(SmoothingMode.AntiAlias, true);
			GraphicsPath path = new GraphicsPath();
			path.AddPolygon(points);
			GarmenixPen penBorder = chartPoint.BorderInternal.GetPen(path);
			// The full edge frame is drawn only when the border is visible and its pen is not
			// fully transparent. With zero height, only the base ring is drawn.
			if (chartPoint.BorderInternal.IsVisible &&
				penBorder.Color.A != 0)
			{
				g.DrawLine(penBorder, points[0], points[1]);
				g.DrawLine(penBorder, points[1], points[2]);
				g.DrawLine(penBorder, points[2], points[3]);
				g.DrawLine(penBorder, points[0], points[3]);
				if (height != 0f)
				{
					g.DrawLine(penBorder, points[4], points[5]);
					g.DrawLine(penBorder, points[5], points[6]);
					g.DrawLine(penBorder, points[6], points[7]);
					g.DrawLine(penBorder, points[4], points[7]);
					g.DrawLine(penBorder, points[0], points[4]);
					g.DrawLine(penBorder, points[1], points[5]);
					g.DrawLine(penBorder, points[2], points[6]);
					g.DrawLine(penBorder, points[3], points[7]);
				}
			}

			AreaRender2007 area = chartPoint.AreaInternal;
			float topAngl = 0.76f;
			float botAngl = 0.39f;

			if (height != 0)
			{
				// Up to 180 degrees, face 0-1-5-4 gets the plain brush and face 1-2-6-5 gets
				// factor 0.64. Between 180 and 360, face 0-1-5-4 is paired with face 0-4-7-3 at
				// 0.5. Above 360, no side face is filled.
				if (chart.Rotation <= 180)
				{
					GraphicsPath path2 = new GraphicsPath();
					path2.AddPolygon(new PointF[]{points[0],points[1],
													points[5], points[4]});
					Brush brush = area.GetBrush(path2);

					GraphicsPath path3 = new GraphicsPath();
					path3.AddPolygon(new PointF[]{points[1],points[2],
													 points[6], points[5]});
					Brush brush2 = area.GetBrush(path3, 0.64f);
					g.FillPath(brush, path2);
					g.FillPath(brush2, path3);
					if (penBorder.Color.A != 0)
					{
						g.DrawPath(penBorder, path2);
						g.DrawPath(penBorder, path3);
					}
					else
					{
						// With a transparent border, each face is stroked with a pen built from
						// its own brush, so its outline takes the fill.
						using (GarmenixPen patternPen1 = new GarmenixPen(brush2))
						{
							g.DrawPath(patternPen1, path3);
						}
						using (GarmenixPen patternPen1 = new GarmenixPen(brush))
						{
							g.DrawPath(patternPen1, path2);
						}
					}
					brush.Dispose();
					brush2.Dispose();
					path2.Dispose();
					path3.Dispose();
				}
				else
				{
					if (chart.Rotation <= 360)
					{
						GraphicsPath path2 = new GraphicsPath();
						path2.AddPolygon(new PointF[]{points[0],points[1],
														 points[5], points[4]});
						Brush brush = area.GetBrush(path2);

						GraphicsPath path3 = new GraphicsPath();
						path3.AddPolygon(new PointF[]{points[0],points[4],
														points[7], points[3]});
						Brush brush2 = area.GetBrush(path3, 0.5f);
						g.FillPath(brush, path2);
						g.FillPath(brush2, path3);
						if (penBorder.Color.A != 0)
						{
							g.DrawPath(penBorder, path2);
							g.DrawPath(penBorder, path3);
						}
						else
						{
							using (GarmenixPen patternPen1 = new GarmenixPen(brush2))
							{
								g.DrawPath(patternPen1, path3);
							}
							using (GarmenixPen patternPen1 = new GarmenixPen(brush))
							{
								g.DrawPath(patternPen1, path2);
							}
						}
						brush.Dispose();
						brush2.Dispose();
						path2.Dispose();
						path3.Dispose();
					}
				}
				// With positive elevation, one end is painted with 0.76: ring 4–7 when height is
				// negative and ring 0–3 when it is positive. With negative elevation the rings
				// swap and 0.39 is used. Zero elevation paints no end.
				if (chart.Elevation > 0)
				{
					if (height <= 0)
					{
						GraphicsPath path0 = new GraphicsPath();
						path0.AddPolygon(new PointF[]{points[4],points[5],
														 points[6],points[7]});
						area.Paint(path0, topAngl);
						chartPoint.BorderInternal.Paint(path0);
						if (penBorder.Color.A == 0)
						{
							using (GarmenixPen patternPen1 = new GarmenixPen(area.GetBrush(path0, topAngl)))
							{
								g.DrawPath(patternPen1, path0);
							}
						}
						path0.Dispose();
					}
					else
					{
						GraphicsPath path1 = new GraphicsPath();
						path1.AddPolygon(new PointF[]{points[0],points[1],
														 points[2],points[3]});
						area.Paint(path1, topAngl);
						chartPoint.BorderInternal.Paint(path1);
						if (penBorder.Color.A == 0)
						{
							using (GarmenixPen patternPen1 = new GarmenixPen(area.GetBrush(path1, topAngl)))
							{
								g.DrawPath(patternPen1, path1);
							}
						}
						path1.Dispose();
					}
				}
				else if (chart.Elevation < 0)
				{
					if (height <= 0)
					{
						GraphicsPath path1 = new GraphicsPath();
						path1.AddPolygon(new PointF[]{points[0],points[1],
														 points[2],points[3]});
						area.Paint(path1, botAngl);
						chartPoint.BorderInternal.Paint(path1);
						if (penBorder.Color.A == 0)
						{
							using (GarmenixPen patternPen1 = new GarmenixPen(area.GetBrush(path1, botAngl)))
							{
								g.DrawPath(patternPen1, path1);
							}
						}
						path1.Dispose();
					}
					else
					{
						GraphicsPath path1 = new GraphicsPath();
						path1.AddPolygon(new PointF[]{points[4],points[5],
														 points[6],points[7]});
						area.Paint(path1, botAngl);
						chartPoint.BorderInternal.Paint(path1);
						if (penBorder.Color.A == 0)
						{
							using (GarmenixPen patternPen1 = new GarmenixPen(area.GetBrush(path1, botAngl)))
							{
								g.DrawPath(patternPen1, path1);
							}
						}
						path1.Dispose();
					}
				}
			}
			else
			{
				// A flat column paints only ring 0–3, using 0.76 for positive elevation and 0.39
				// otherwise, including zero.
				GraphicsPath path0 = new GraphicsPath();
				path0.AddPolygon(new PointF[]{points[0],points[1],
												 points[2],points[3]});
				if (chart.Elevation > 0)
				{
					area.Paint(path0, topAngl);
				}
				else
				{
					area.Paint(path0, botAngl);
				}
				chartPoint.BorderInternal.Paint(path0);
				path0.Dispose();
			}
			// The border pen and the polygon path it came from are disposed before the saved
			// graphics state is restored.
			if (penBorder != null)
			{
				penBorder.Dispose();
			}
			path.Dispose();
			g.Restore(state);
		}

		#endregion
		
	}
}
