/*
 * Builds and paints a 3D smooth column (a cylinder or cone style bar) from two sampled ellipses, a
 * bottom ring and a top ring lifted by the bar height. RenderSmoothShape3D samples both rings into
 * angle-keyed tables, with keys 0 to 360 in degrees, stores them on the chart point, and passes
 * them to RenderSmoothShape3DByPoints. That method fills the side surface as shaded strips, then
 * the visible end cap, the borders and, through DrawHalfArc, the visible half rim. GetMaxMinXPoint
 * supplies the leftmost and rightmost ring points that bound the strips and side edges.
 */
using Aspose.Cells.Charts;
using Aspose.Cells.Internal.Rendering;
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	internal partial struct ColumnHelperChart2007
	{
		/// <summary>
		/// Samples each ring once per degree from 0 to 180, and mirrors each sample to key 360 - i,
		/// so the tables hold keys 0 to 360 (361 entries). The half width and depth offset are
		/// scaled by paraBottom or paraTop. The last argument of GetOneColumn3DPoint depends on the
		/// side of WallsInternal.xCenter and on the half of the ring: 0 or 1 for keys 180 to 360, 3
		/// or 2 for keys 0 to 180.
		/// </summary>
		private static void RenderSmoothShape3D(AbstractGraphics g, ChartPointRender2007 chartPoint, ChartRender2007 chart, float valsaVo, float shapeWidth, float wallsDepth, float categoryAxisY, float height, float paraTop, float paraBottom)
		{
			float num = 0f;
			Hashtable hashtable = new Hashtable();
			Hashtable hashtable2 = new Hashtable();
			// Horizontal centre of the column; ring X positions are measured from here.
			float num2 = valsaVo + shapeWidth / 2f;
			for (int i = 0; i <= 180; i++)
			{
				double num3 = (double)i * 3.1415926535897931 / 180.0;
				float num4 = (float)((double)wallsDepth * Math.Sin(num3));
				float num5 = (float)((double)num2 + (double)shapeWidth * (double)paraBottom / 2.0 * Math.Cos(num3));
				if (num5 <= chart.WallsInternal.xCenter)
				{
					// Distance from the wall centre, doubled, is what GetOneColumn3DPoint receives
					// on both sides of the centre.
					num = 2f * (chart.WallsInternal.xCenter - num5);
					if (!hashtable.ContainsKey(360 - i))
					{
						hashtable.Add(360 - i, ColumnHelperChart2007.GetOneColumn3DPoint(chart, categoryAxisY, num, num4 * paraBottom, 0));
					}
					if (!hashtable.ContainsKey(i))
					{
						// At i = 180 both keys are 180, so the ContainsKey guard keeps the first
						// value added (mode 0 or 1) and skips this one.
						hashtable.Add(i, ColumnHelperChart2007.GetOneColumn3DPoint(chart, categoryAxisY, num, num4 * paraBottom, 3));
					}
				}
				else
				{
					num = 2f * (num5 - chart.WallsInternal.xCenter);
					if (!hashtable.ContainsKey(360 - i))
					{
						hashtable.Add(360 - i, ColumnHelperChart2007.GetOneColumn3DPoint(chart, categoryAxisY, num, num4 * paraBottom, 1));
					}
					if (!hashtable.ContainsKey(i))
					{
						hashtable.Add(i, ColumnHelperChart2007.GetOneColumn3DPoint(chart, categoryAxisY, num, num4 * paraBottom, 2));
					}
				}
				// Same sampling for the top ring, using paraTop and shifting each point down by
				// height in Y.
				num5 = (float)((double)num2 + (double)shapeWidth * (double)paraTop / 2.0 * Math.Cos(num3));
				if (num5 <= chart.WallsInternal.xCenter)
				{
					num = 2f * (chart.WallsInternal.xCenter - num5);
					if (!hashtable2.ContainsKey(360 - i))
					{
						PointF oneColumn3DPoint = ColumnHelperChart2007.GetOneColumn3DPoint(chart, categoryAxisY, num, num4 * paraTop, 0);
						oneColumn3DPoint.Y += height;
						hashtable2.Add(360 - i, oneColumn3DPoint);
					}
					if (!hashtable2.ContainsKey(i))
					{
						PointF oneColumn3DPoint2 = ColumnHelperChart2007.GetOneColumn3DPoint(chart, categoryAxisY, num, num4 * paraTop, 3);
						oneColumn3DPoint2.Y += height;
						hashtable2.Add(i, oneColumn3DPoint2);
					}
				}
				else
				{
					num = 2f * (num5 - chart.WallsInternal.xCenter);
					if (!hashtable2.ContainsKey(360 - i))
					{
						PointF oneColumn3DPoint3 = ColumnHelperChart2007.GetOneColumn3DPoint(chart, categoryAxisY, num, num4 * paraTop, 1);
						oneColumn3DPoint3.Y += height;
						hashtable2.Add(360 - i, oneColumn3DPoint3);
					}
					if (!hashtable2.ContainsKey(i))
					{
						PointF oneColumn3DPoint4 = ColumnHelperChart2007.GetOneColumn3DPoint(chart, categoryAxisY, num, num4 * paraTop, 2);
						oneColumn3DPoint4.Y += height;
						hashtable2.Add(i, oneColumn3DPoint4);
					}
				}
			}
			// Only keys 0 to 359 are copied to the chart point; key 360 stays in the tables for
			// cap drawing.
			for (int j = 0; j < 360; j++)
			{
				chartPoint.BottomPoints.Add(hashtable[j]);
				chartPoint.TopPoints.Add(hashtable2[j]);
			}
			ColumnHelperChart2007.RenderSmoothShape3DByPoints(g, chartPoint, hashtable, hashtable2, height, 180, 360, 0);
		}

		/// <summary>
		/// Computes one point of the bottom ring at an angle in degrees, using the same side and
		/// half rules as RenderSmoothShape3D (180 to 360 gives mode 0 or 1). The depth offset comes
		/// from shapeWidth / 2 * sin, replacing the incoming wallsDepth value.
		/// </summary>
		private static PointF GetOneElipsePoint(AbstractGraphics g, ChartPointRender2007 chartPoint, ChartRender2007 chart, float valsaVo, float shapeWidth, float wallsDepth, float categoryAxisY, float height, float paraTop, float paraBottom, double angle)
		{
			float num = 0f;
			float num2 = valsaVo + shapeWidth / 2f;
			double num3 = angle * 3.1415926535897931 / 180.0;
			wallsDepth = (float)((double)shapeWidth / 2.0 * Math.Sin(num3));
			float num4 = (float)((double)num2 + (double)shapeWidth / 2.0 * Math.Cos(num3));
			if (num4 <= chart.WallsInternal.xCenter)
			{
				num = 2f * (chart.WallsInternal.xCenter - num4);
				if (angle >= 180.0 && angle <= 360.0)
				{
					return ColumnHelperChart2007.GetOneColumn3DPoint(chart, categoryAxisY, num, wallsDepth * paraBottom, 0);
				}
				return ColumnHelperChart2007.GetOneColumn3DPoint(chart, categoryAxisY, num, wallsDepth * paraBottom, 3);
			}
			else
			{
				num = 2f * (num4 - chart.WallsInternal.xCenter);
				if (angle >= 180.0 && angle <= 360.0)
				{
					return ColumnHelperChart2007.GetOneColumn3DPoint(chart, categoryAxisY, num, wallsDepth * paraBottom, 1);
				}
				return ColumnHelperChart2007.GetOneColumn3DPoint(chart, categoryAxisY, num, wallsDepth * paraBottom, 2);
			}
		}

		/// <summary>
		/// Does nothing while the chart is only calculating. Otherwise paints under a saved
		/// graphics state, which is restored on both exits.
		/// </summary>
		private static void RenderSmoothShape3DByPoints(AbstractGraphics g, ChartPointRender2007 chartPoint, Hashtable htPointBottom, Hashtable htPointTop, float height, int startAngle, int endAngle, int runIndex)
		{
			ChartRender2007 chart = chartPoint.Chart;
			if (!chart.IsCalculating)
			{
				GraphicsState state = g.Save();
				g.SetSmoothingMode(SmoothingMode.AntiAlias, true);
				SeriesRender2007 aSeries = chartPoint.ChartPoints.ASeries;
				AreaRender2007 areaInternal = chartPoint.AreaInternal;
				// Folds the rotation to shift the strip start angle. For example, 120 becomes 60
				// and 200 becomes -200 % 180 = -20. Values of 90 or below, or above 270, are used
				// unchanged.
				int num = chart.Rotation;
				if (num > 90 && num <= 180)
				{
					num = 180 - num;
				}
				else if (num > 180 && num <= 270)
				{
					num = -num % 180;
				}
				ColumnHelperChart2007.GetMaxMinXPoint(htPointBottom, out PointF max, out PointF min, out int maxAngle, out int minAngle);
				ColumnHelperChart2007.GetMaxMinXPoint(htPointTop, out PointF max2, out PointF min2, out int maxAngle2, out int minAngle2);
				if (height != 0f)
				{
					float x4 = 0.5f;
					// Strip step in degrees: about one degree per pixel of ring width, clamped to
					// 1..10. A 72 px ring gives 5, 20 px gives 18 and is clamped to 10, 720 px
					// gives 0.5 and is raised to 1. Zero width gives infinity, which is clamped to
					// 10.
					float num2 = 360f / (max.X - min.X);
					if (num2 > 10f)
					{
						num2 = 10f;
					}
					else if (num2 < 1f)
					{
						num2 = 1f;
					}
					for (float num3 = (float)(startAngle + num); num3 <= (float)(endAngle + num); num3 += num2)
					{
						int key = (int)(num3 % 360f);
						PointF point = (PointF)htPointBottom[key];
						PointF point2 = (PointF)htPointTop[key];
						// The first strip starts exactly at the leftmost ring points rather than
						// at a sampled key.
						if (num3 == (float)(startAngle + num))
						{
							point = min;
							point2 = min2;
						}
						float num4 = num2;
						if (num3 == (float)(startAngle + num))
						{
							num4 -= (float)(num % num2);
						}
						// A strip that would pass the end angle is cut at (endAngle + num) % 360.
						// A strip that reaches the end is closed on the rightmost points.
						int key2 = (((num3 + num4) > (float)(endAngle + num)) ? ((endAngle + num) % 360) : ((int)((num3 + num4) % 360f)));
						PointF point3 = (PointF)htPointBottom[key2];
						PointF point4 = (PointF)htPointTop[key2];
						if (num3 + num4 >= (float)(endAngle + num))
						{
							point3 = max;
							point4 = max2;
						}
						GraphicsPath graphicsPath = new GraphicsPath();
						graphicsPath.AddLine(point, point3);
						graphicsPath.AddLine(point3, point4);
						graphicsPath.AddLine(point4, point2);
						graphicsPath.AddLine(point2, point);
						// Shade factor across the visible side. With rotation up to 180 it rises
						// from 0.7 to 1.0 over the first 100 degrees, then falls 0.3 per 180
						// degrees. For example, 50 degrees in gives 0.7 + 0.5 * 0.3 = 0.85.
						// Otherwise it rises from 0.4 to 1.0 over 120 degrees.
						if (chart.Rotation <= 180)
						{
							if (num3 - (float)(startAngle + num) < 100f)
							{
								x4 = 0.7f + (num3 - (float)(startAngle + num)) / 100f * 0.3f;
							}
							else
							{
								x4 = 1f - (num3 - (float)(startAngle + num) - 100f) / 180f * 0.3f;
							}
						}
						else if (chart.Rotation >= 180)
						{
							if (num3 - (float)(startAngle + num) < 120f)
							{
								x4 = 0.4f + (num3 - (float)(startAngle + num)) / 120f * 0.6f;
							}
							else
							{
								x4 = 1f - (num3 - (float)(startAngle + num) - 120f) / 180f * 0.6f;
							}
						}
						// An exact 1.0 is nudged to 1 - 1/90 before being passed to GetBrush and
						// Paint.
						if (x4 == 1f)
						{
							x4 -= 1f / 90f;
						}
						Brush brush = areaInternal.GetBrush(graphicsPath, x4);
						GarmenixPen pen = new GarmenixPen(brush);
						// The strip edges are stroked with the same brush as the fill before the
						// strip is painted.
						g.DrawLine(pen, point, point2);
						g.DrawLine(pen, point3, point4);
						g.DrawLine(pen, point4, point2);
						g.DrawLine(pen, point, point3);
						pen.Dispose();
						brush.Dispose();
						areaInternal.Paint(graphicsPath, x4);
						graphicsPath.Dispose();
						num3 += num4 - num2;
					}
				}
				// A nonzero runIndex draws only the side strips and skips caps and borders.
				if (runIndex != 0)
				{
					g.Restore(state);
					return;
				}
				GraphicsPath graphicsPath2 = new GraphicsPath();
				GraphicsPath graphicsPath3 = new GraphicsPath();
				// Both arrays are sized from the bottom table, but the loop reads keys 0 to 360
				// from both tables, so each table needs all 361 keys.
				PointF[] points = new PointF[htPointBottom.Count];
				PointF[] points2 = new PointF[htPointBottom.Count];
				UtilDrawing.InitPointFArray(points);
				UtilDrawing.InitPointFArray(points2);
				for (int i = 0; i <= 360; i++)
				{
					points[i] = (PointF)htPointBottom[i];
					points2[i] = (PointF)htPointTop[i];
				}
				graphicsPath2.AddCurve(points);
				graphicsPath3.AddCurve(points2);
				double width = chartPoint.BorderInternal.LineStyleInternal.Width;
				if (width > 1.0 && width < 2.0)
				{
					chartPoint.BorderInternal.LineStyleInternal.Width = 0.5;
				}
				// The signs of elevation and height decide which ring is filled as a cap, at
				// factor 0.8 for positive elevation or 0.4 for negative, and which ring gets the
				// half rim. With height 0 only the bottom ring path is filled. With elevation 0
				// each ring is drawn as a straight line from its leftmost to its rightmost point.
				if (chart.Elevation > 0)
				{
					if (height < 0f)
					{
						areaInternal.Paint(graphicsPath3, 0.8f);
						chartPoint.BorderInternal.Paint(graphicsPath3);
						ColumnHelperChart2007.DrawHalfArc(g, chartPoint, maxAngle, minAngle, htPointBottom);
					}
					else if (height > 0f)
					{
						areaInternal.Paint(graphicsPath2, 0.8f);
						chartPoint.BorderInternal.Paint(graphicsPath2);
						ColumnHelperChart2007.DrawHalfArc(g, chartPoint, maxAngle, minAngle, htPointTop);
					}
					else
					{
						areaInternal.Paint(graphicsPath2, 0.8f);
						chartPoint.BorderInternal.Paint(graphicsPath2);
					}
				}
				else if (chart.Elevation < 0)
				{
					if (height < 0f)
					{
						areaInternal.Paint(graphicsPath2, 0.4f);
						chartPoint.BorderInternal.Paint(graphicsPath2);
						ColumnHelperChart2007.DrawHalfArc(g, chartPoint, maxAngle, minAngle, htPointTop);
					}
					else if (height > 0f)
					{
						areaInternal.Paint(graphicsPath3, 0.4f);
						chartPoint.BorderInternal.Paint(graphicsPath3);
						ColumnHelperChart2007.DrawHalfArc(g, chartPoint, maxAngle, minAngle, htPointBottom);
					}
					else
					{
						areaInternal.Paint(graphicsPath2, 0.4f);
						chartPoint.BorderInternal.Paint(graphicsPath2);
					}
				}
				else
				{
					GraphicsPath graphicsPath4 = new GraphicsPath();
					graphicsPath4.AddLine(min.X, min.Y, max.X, max.Y);
					graphicsPath4.AddLine(min2.X, min2.Y, max2.X, max2.Y);
					chartPoint.BorderInternal.Paint(graphicsPath4);
					graphicsPath4.Dispose();
				}
				// The left and right silhouette edges join the two rings. These edges are skipped
				// for the two cone shapes and when height is 0.
				if (height != 0f && aSeries.BarShape != Bar3DShapeTypeChart.ConeToMax && aSeries.BarShape != Bar3DShapeTypeChart.ConeToPoint)
				{
					GraphicsPath graphicsPath5 = new GraphicsPath();
					graphicsPath5.AddLine(min.X, min.Y, min2.X, min2.Y);
					chartPoint.BorderInternal.Paint(graphicsPath5);
					graphicsPath5.Dispose();
					GraphicsPath graphicsPath6 = new GraphicsPath();
					graphicsPath6.AddLine(max.X, max.Y, max2.X, max2.Y);
					chartPoint.BorderInternal.Paint(graphicsPath6);
					graphicsPath6.Dispose();
				}
				graphicsPath2.Dispose();
				graphicsPath3.Dispose();
				chartPoint.BorderInternal.LineStyleInternal.Width = width;
				g.Restore(state);
			}
		}

		/// <summary>
		/// Scans every entry for the smallest and largest X and returns them with their angle keys.
		/// Because the comparison is strict, the first entry met wins on equal X, and Hashtable
		/// enumeration order is unspecified. An empty table leaves both points Empty and both
		/// angles 0.
		/// </summary>
		private static void GetMaxMinXPoint(Hashtable htPoint, out PointF max, out PointF min, out int maxAngle, out int minAngle)
		{
			max = PointF.Empty;
			min = PointF.Empty;
			maxAngle = 0;
			minAngle = 0;
			IDictionaryEnumerator enumerator = htPoint.GetEnumerator();
			while (enumerator.MoveNext())
			{
				PointF pointF = (PointF)enumerator.Value;
				if (max == PointF.Empty || pointF.X > max.X)
				{
					max = pointF;
					maxAngle = (int)enumerator.Key;
				}
				if (min == PointF.Empty || pointF.X < min.X)
				{
					min = pointF;
					minAngle = (int)enumerator.Key;
				}
			}
		}

		/// <summary>
		/// Copies a list of PointF into an array, optionally reversed; for example, [a, b, c]
		/// becomes [c, b, a]. An element that is not a PointF throws InvalidCastException at the
		/// cast.
		/// </summary>
		internal static PointF[] ArrayListToArray(ArrayList list, bool isRevered)
		{
			PointF[] array = new PointF[list.Count];
			UtilDrawing.InitPointFArray(array);
			for (int i = 0; i < list.Count; i++)
			{
				if (isRevered)
				{
					array[list.Count - 1 - i] = (PointF)list[i];
				}
				else
				{
					array[i] = (PointF)list[i];
				}
			}
			return array;
		}

		internal static void DrawHalfArc(AbstractGraphics g, ChartPointRender2007 chartPoint, int maxAngle, int minAngle, Hashtable htPoint)
		{
			// Wraps the range when it crosses 0. For example, min 300 and max 60 becomes 300..420,
			// giving 121 points at keys 300..359 and then 0..60. Every key in the range must exist
			// in htPoint.
			if (minAngle > maxAngle)
			{
				maxAngle += 360;
			}
			PointF[] points = new PointF[Math.Abs(maxAngle - minAngle + 1)];
			UtilDrawing.InitPointFArray(points);
			int num = 0;
			for (int i = minAngle; i <= maxAngle; i++)
			{
				points[num] = (PointF)htPoint[i % 360];
				num++;
			}
			GraphicsPath graphicsPath = new GraphicsPath();
			// Strokes only the border along this open curve; nothing is filled.
			graphicsPath.AddCurve(points);
			chartPoint.BorderInternal.Paint(graphicsPath);
			graphicsPath.Dispose();
		}
	}
}
