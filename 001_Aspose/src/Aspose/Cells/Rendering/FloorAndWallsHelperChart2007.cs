/*
 * Sizes and draws the 3D plot box of a chart: the floor, the side wall, the back wall, the
 * gridlines across them, and an axis line. AdjustWalls runs first. It turns category and series
 * counts, depth and gap percentages, rotation and elevation into a depth factor, fits the wall
 * width, height, depth and position inside a rectangle, and stores them on chart.WallsInternal.
 * RenderFloorAndWalls then takes the eight cube corners from UtilChart2007 and paints the faces,
 * gridlines and borders. It draws the category axis line at a height that GetAxisHeight derives
 * from the stored wall size. The isDisplayAxisSameAsBar flag picks which corners form each face
 * and whether wall width or height is measured along the value axis. Both methods do nothing for
 * the Pie3D and Pie3DExploded chart types.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	/// <summary>
	/// Holds no instance state: every member is static, so the struct only groups these routines.
	/// </summary>
	internal struct FloorAndWallsHelperChart2007
	{
		/// <summary>
		/// Writes Width, Height, Depth, X and Y of chart.WallsInternal so the projected box fits
		/// inside rect; with AutoScaling the height follows the rectangle's aspect ratio, otherwise
		/// it follows HeightPercent.
		/// </summary>
		internal static void AdjustWalls(ChartRender2007 chart, Rectangle rect, bool isDisplayAxisSameAsBar)
		{
			if (!IsNotShownWalls(chart))
			{
				// Percentages become ratios, e.g. DepthPercent 100 gives 1.0 and GapDepth 150
				// gives 1.5.
				double depthRatio = (double)chart.DepthPercent / 100.0;
				double gapDepthRatio = (double)chart.GapDepth / 100.0;
				double gapWidthRatio = (double)chart.GapWidth / 100.0;
				int categoryCount = 0;
				int maxPointsCount = chart.NSeriesInternal.GetMaxPointsCount();
				int seriesCount = chart.NSeriesInternal.Count;
				// Stacked types pile every series into one slot along the depth, so the depth
				// counts a single series.
				bool isStacked = FloorAndWallsHelperChart2007.Is3dStatcked(chart.Type);
				if (isStacked)
				{
					seriesCount = 1;
				}
				// On a time-scale category axis the count is the number of base units between the
				// axis minimum and maximum, not the number of points.
				if (chart.CategoryAxisInternal.CategoryType == CategoryTypeChart.TimeScale)
				{
					if (FloorAndWallsHelperChart2007.IsCanAxisBetweenCategories(chart.Type))
					{
						if (chart.CategoryAxisInternal.AxisBetweenCategories || chart.IsDataTableShown)
						{
							// Between-categories layout needs one more slot than the span of
							// units, but never more than the longest series has points.
							categoryCount = AxisHelperChart2007.GetCountOfbaseUnit(chart.CategoryAxisInternal.BaseUnitScale, (int)chart.CategoryAxisInternal.MaxValue, (int)chart.CategoryAxisInternal.MinValue, chart.IsDate1904) + 1;
							if (categoryCount > maxPointsCount)
							{
								categoryCount = maxPointsCount;
							}
						}
						else
						{
							// With the axis on the categories the span itself is used, raised to 1
							// so the depth factor is not zero.
							categoryCount = AxisHelperChart2007.GetCountOfbaseUnit(chart.CategoryAxisInternal.BaseUnitScale, (int)chart.CategoryAxisInternal.MaxValue, (int)chart.CategoryAxisInternal.MinValue, chart.IsDate1904);
							if (categoryCount == 0)
							{
								categoryCount = 1;
							}
						}
					}
					else
					{
						categoryCount = AxisHelperChart2007.GetCountOfbaseUnit(chart.CategoryAxisInternal.BaseUnitScale, (int)chart.CategoryAxisInternal.MaxValue, (int)chart.CategoryAxisInternal.MinValue, chart.IsDate1904) + 1;
					}
				}
				else if (FloorAndWallsHelperChart2007.IsCanAxisBetweenCategories(chart.Type))
				{
					if (chart.CategoryAxisInternal.AxisBetweenCategories || chart.IsDataTableShown)
					{
						categoryCount = maxPointsCount;
					}
					else
					{
						// Gaps between points are counted instead of points, e.g. 5 points give 4;
						// a single point gives 0, which is raised to 1.
						categoryCount = maxPointsCount - 1;
						if (categoryCount == 0)
						{
							categoryCount = 1;
						}
					}
				}
				else
				{
					categoryCount = maxPointsCount;
				}
				// The depth factor is the ratio of the wall's front length to its depth.
				double depthFactor = 0.0;
				if (!FloorAndWallsHelperChart2007.IsHasSeriesAxis(chart))
				{
					// Without a series axis the series sit side by side in each category, e.g. 4
					// categories, 2 series, GapWidth 150, DepthPercent 100 and GapDepth 150 give 4
					// * (2 + 1.5) / (1 + 1.5) = 5.6.
					depthFactor = (double)categoryCount * ((double)seriesCount + gapWidthRatio) / (depthRatio + gapDepthRatio * depthRatio);
				}
				else
				{
					// With a series axis each series takes its own depth row, e.g. 4 categories, 2
					// series and DepthPercent 100 give 4 / (2 * 1.0) = 2.
					depthFactor = (double)categoryCount / ((double)seriesCount * depthRatio);
				}
				// The absolute sine of the elevation in degrees, e.g. 15 degrees gives about
				// 0.2588, so negative elevations project the same as positive ones.
				double elevationSin = Math.Abs(Math.Sin((double)chart.Elevation * 3.1415926535897931 / 180.0));
				int rotationAngle = chart.Rotation % 90;
				if (rotationAngle >= 45)
				{
					rotationAngle = 90 - rotationAngle;
				}
				// The value used below is Rotation modulo 180, e.g. a rotation of 200 gives 20 and
				// sin 20 degrees is about 0.342.
				rotationAngle = chart.Rotation % 180;
				double rotationSin = Math.Sin((double)rotationAngle * 3.1415926535897931 / 180.0);
				// Auto-scaling branch: derives two candidate sizes, one limited by the depth shown
				// through rotation and one by the depth shown through elevation, and keeps the
				// smaller.
				if (chart.AutoScaling)
				{
					float heightScale = 1f;
					// A single-series column, cone, cylinder or pyramid column chart keeps 0.67 of
					// the fitted height.
					if (chart.NSeriesInternal.Count == 1 && (chart.Type == ChartTypeChart.Column3D || chart.Type == ChartTypeChart.ConicalColumn3D || chart.Type == ChartTypeChart.CylindricalColumn3D || chart.Type == ChartTypeChart.PyramidColumn3D))
					{
						heightScale = 0.67f;
					}
					else if (chart.Type == ChartTypeChart.Area3D || chart.Type == ChartTypeChart.Area3D100PercentStacked || chart.Type == ChartTypeChart.Area3DStacked)
					{
						// 3D area charts are cut to 0.65 of the height only when no data table is
						// shown.
						if (!chart.IsDataTableShown)
						{
							heightScale = 0.65f;
						}
					}
					double widthByRotation = 0.0;
					double heightByRotation = 0.0;
					double widthByElevation = 0.0;
					double heightByElevation = 0.0;
					if (!isDisplayAxisSameAsBar)
					{
						// The front width plus the depth projected by rotation must fit the width,
						// e.g. 600 / (1 + 0.342 / 5.6) is about 565.4.
						widthByRotation = (double)rect.Width / (1.0 + rotationSin / depthFactor);
						// The front height plus the depth projected by elevation must fit the
						// height, e.g. 400 * 600 / (600 * 0.2588 / 5.6 + 400) is about 561.1 for a
						// 600 by 400 rectangle.
						widthByElevation = (double)rect.Height * (double)rect.Width / ((double)rect.Width * elevationSin / depthFactor + (double)rect.Height);
					}
					else
					{
						// In this layout the two angles swap roles: the rotation offset is taken
						// against the rectangle height and the elevation offset against its width.
						widthByRotation = (double)rect.Width * (double)rect.Width / ((double)rect.Height * rotationSin / depthFactor + (double)rect.Width);
						widthByElevation = (double)rect.Width / (1.0 + elevationSin / depthFactor);
					}
					// Both candidate heights keep the rectangle's aspect ratio, e.g. 565.4 * 400 /
					// 600 is about 376.9 and 561.1 * 400 / 600 is about 374.1.
					heightByRotation = widthByRotation * (double)rect.Height / (double)rect.Width;
					heightByElevation = widthByElevation * (double)rect.Height / (double)rect.Width;
					// The smaller height satisfies both limits; in the example 376.9 is not below
					// 374.1, so the elevation candidate of 561.1 by 374.1 is stored.
					if (heightByRotation < heightByElevation)
					{
						chart.WallsInternal.Width = (float)widthByRotation;
						chart.WallsInternal.Height = (float)heightByRotation;
					}
					else
					{
						chart.WallsInternal.Width = (float)widthByElevation;
						chart.WallsInternal.Height = (float)heightByElevation;
					}
					// The type scale is applied after the choice, so it shortens only the height
					// and leaves the width unchanged.
					chart.WallsInternal.Height *= heightScale;
					if (!isDisplayAxisSameAsBar)
					{
						// Depth is the front length divided by the depth factor, e.g. 561.1 / 5.6
						// is about 100.2.
						chart.WallsInternal.Depth = (float)((double)chart.WallsInternal.Width / depthFactor);
					}
					else
					{
						chart.WallsInternal.Depth = (float)((double)chart.WallsInternal.Height / depthFactor);
					}
					if (chart.IsDataTableShown)
					{
						// Room for the data table comes out of the wall height after the depth is
						// fixed, so the depth is not reduced.
						chart.WallsInternal.Height -= chart.ChartDataTableInternal.ActualRect.Height;
					}
					// Centres the walls horizontally in rect.
					chart.WallsInternal.X = (float)rect.X + ((float)rect.Width - chart.WallsInternal.Width) / 2f;
					// Y is the bottom edge of the walls: the rectangle bottom raised by half the
					// spare height, e.g. Y 0, height 400 and wall height 374.1 give about 387.05.
					chart.WallsInternal.Y = (float)rect.Y + (float)rect.Height - ((float)rect.Height - chart.WallsInternal.Height) / 2f;
					return;
				}
				// Fixed-height branch: HeightPercent sets the height-to-width ratio, e.g. 100
				// gives 1.0. Unlike the auto-scaling branch, Line3D is also cut to 0.65, and
				// Area3D is cut whether or not a data table is shown.
				double heightRatio = (double)chart.HeightPercent / 100.0;
				if (chart.NSeriesInternal.Count == 1 && (chart.Type == ChartTypeChart.Column3D || chart.Type == ChartTypeChart.ConicalColumn3D || chart.Type == ChartTypeChart.CylindricalColumn3D || chart.Type == ChartTypeChart.PyramidColumn3D))
				{
					float columnScale = 0.67f;
					heightRatio *= (double)columnScale;
				}
				else if (chart.Type == ChartTypeChart.Area3D || chart.Type == ChartTypeChart.Area3D100PercentStacked || chart.Type == ChartTypeChart.Area3DStacked)
				{
					float areaScale = 0.65f;
					heightRatio *= (double)areaScale;
				}
				else if (chart.Type == ChartTypeChart.Line3D)
				{
					float lineScale = 0.65f;
					heightRatio *= (double)lineScale;
				}
				double fixedWidthByRotation = 0.0;
				double fixedHeightByRotation = 0.0;
				double fixedWidthByElevation = 0.0;
				double fixedHeightByElevation = 0.0;
				if (!isDisplayAxisSameAsBar)
				{
					// Same rotation limit as the auto-scaling branch.
					fixedWidthByRotation = (double)rect.Width / (1.0 + rotationSin / depthFactor);
					// Solves width * heightRatio + width * elevationSin / depthFactor =
					// rect.Height for the width.
					fixedWidthByElevation = (double)rect.Height / (heightRatio + elevationSin / depthFactor);
				}
				else
				{
					// Here the height ratio divides the rotation term, because the wall height is
					// the front length along the value axis in this layout.
					fixedWidthByRotation = (double)rect.Width / (1.0 + rotationSin / depthFactor / heightRatio);
					fixedWidthByElevation = (double)rect.Height * heightRatio / (1.0 + elevationSin / depthFactor);
				}
				// Heights follow from the candidate widths through the height ratio; this layout
				// divides instead of multiplying.
				if (!isDisplayAxisSameAsBar)
				{
					fixedHeightByRotation = fixedWidthByRotation * heightRatio;
					fixedHeightByElevation = fixedWidthByElevation * heightRatio;
				}
				else
				{
					fixedHeightByRotation = fixedWidthByRotation / heightRatio;
					fixedHeightByElevation = fixedWidthByElevation / heightRatio;
				}
				// As in the auto-scaling branch, the candidate with the smaller height is kept so
				// both limits hold.
				if (fixedHeightByRotation < fixedHeightByElevation)
				{
					chart.WallsInternal.Width = (float)fixedWidthByRotation;
					chart.WallsInternal.Height = (float)fixedHeightByRotation;
				}
				else
				{
					chart.WallsInternal.Width = (float)fixedWidthByElevation;
					chart.WallsInternal.Height = (float)fixedHeightByElevation;
				}
				if (!isDisplayAxisSameAsBar)
				{
					chart.WallsInternal.Depth = (float)((double)chart.WallsInternal.Width / depthFactor);
				}
				else
				{
					chart.WallsInternal.Depth = (float)((double)chart.WallsInternal.Height / depthFactor);
				}
				chart.WallsInternal.X = (float)rect.X + ((float)rect.Width - chart.WallsInternal.Width) / 2f;
				// Same placement as the auto-scaling branch, using rect.Bottom; this branch makes
				// no room for a data table.
				chart.WallsInternal.Y = (float)rect.Bottom - ((float)rect.Height - chart.WallsInternal.Height) / 2f;
			}
		}

		/// <summary>
		/// True for the stacked and 100% stacked bar, column, cone, cylinder and pyramid 3D types.
		/// </summary>
		private static bool Is3dStatcked(ChartTypeChart type)
		{
			switch (type)
			{
			case ChartTypeChart.Bar3DStacked:
			case ChartTypeChart.Bar3D100PercentStacked:
			case ChartTypeChart.Column3DStacked:
			case ChartTypeChart.Column3D100PercentStacked:
			case ChartTypeChart.ConeStacked:
			case ChartTypeChart.Cone100PercentStacked:
			case ChartTypeChart.ConicalBarStacked:
			case ChartTypeChart.ConicalBar100PercentStacked:
			case ChartTypeChart.CylinderStacked:
			case ChartTypeChart.Cylinder100PercentStacked:
			case ChartTypeChart.CylindricalBarStacked:
			case ChartTypeChart.CylindricalBar100PercentStacked:
			case ChartTypeChart.PyramidStacked:
			case ChartTypeChart.Pyramid100PercentStacked:
			case ChartTypeChart.PyramidBarStacked:
			case ChartTypeChart.PyramidBar100PercentStacked:
				return true;
			default:
				return false;
			}
		}

		/// <summary>
		/// True only for the 3D area and line types, the ones where AdjustWalls checks
		/// AxisBetweenCategories.
		/// </summary>
		private static bool IsCanAxisBetweenCategories(ChartTypeChart type)
		{
			switch (type)
			{
			case ChartTypeChart.Area3D:
			case ChartTypeChart.Area3DStacked:
			case ChartTypeChart.Area3D100PercentStacked:
			case ChartTypeChart.Line3D:
				return true;
			default:
				return false;
			}
		}

		/// <summary>
		/// Paint order is floor, side wall, back wall, then the gridlines of each axis, the floor
		/// border, the wall borders and last the axis line, so later strokes lie on top of the
		/// filled faces. Nothing is drawn for pie types or an empty plot area.
		/// </summary>
		internal static void RenderFloorAndWalls(AbstractGraphics g, ChartRender2007 chart, bool isDisplayAxisSameAsBar)
		{
			if (!FloorAndWallsHelperChart2007.IsNotShownWalls(chart) && !chart.PlotAreaInternal.IsEmptySize())
			{
				// The eight corners of the projected box; the index groups used below pick out
				// each face.
				PointF[] cubePoints = UtilChart2007.Get8PiontsOf3DChart(chart);
				for (int i = 0; i <= 7; i++)
				{
					PointF value = new PointF(cubePoints[i].X, cubePoints[i].Y);
					// Each corner is appended to WallsInternal.CubePoints rather than replacing
					// what the list already holds.
					chart.WallsInternal.CubePoints.Add(value);
				}
				// Six-point buffer reused for each axis: RenderGridLines steps along points 0 to 1
				// and draws each line from base points 0, 2 and 4.
				PointF[] gridPoints = new PointF[6];
				UtilDrawing.InitPointFArray(gridPoints);
				// The floor and side wall areas are painted with 0.7 passed as brightness; the
				// back wall is painted without it.
				float brightness = 0.7f;
				if (isDisplayAxisSameAsBar)
				{
					// In this layout the floor is corners 0, 3, 7, 4 and is painted for any
					// elevation of zero or more.
					if (chart.Elevation >= 0)
					{
						GraphicsPath floorPath = new GraphicsPath();
						PointF[] floorPolygon = new PointF[]
						{
							cubePoints[0],
							cubePoints[3],
							cubePoints[7],
							cubePoints[4]
						};
						floorPath.AddPolygon(floorPolygon);
						chart.FloorInternal.AreaInternal.Paint(floorPath, brightness);
						floorPath.Dispose();
					}
					GraphicsPath sideWallPath = new GraphicsPath();
					PointF[] sideWallPolygon = new PointF[]
					{
						cubePoints[0],
						cubePoints[1],
						cubePoints[2],
						cubePoints[3]
					};
					sideWallPath.AddPolygon(sideWallPolygon);
					chart.SideWallsInternal.AreaInternal.Paint(sideWallPath, brightness);
					GraphicsPath backWallPath = new GraphicsPath();
					PointF[] backWallPolygon = new PointF[]
					{
						cubePoints[2],
						cubePoints[3],
						cubePoints[7],
						cubePoints[6]
					};
					backWallPath.AddPolygon(backWallPolygon);
					chart.BackWallsInternal.AreaInternal.Paint(backWallPath);
					// A reversed axis swaps the first two points of each pair, so the offsets are
					// measured from the other end of the edge.
					if (!chart.ValueAxisInternal.IsPlotOrderReversed)
					{
						gridPoints[0] = cubePoints[0];
						gridPoints[1] = cubePoints[1];
						gridPoints[2] = cubePoints[3];
						gridPoints[3] = cubePoints[2];
						gridPoints[4] = cubePoints[7];
						gridPoints[5] = cubePoints[6];
					}
					else
					{
						gridPoints[0] = cubePoints[1];
						gridPoints[1] = cubePoints[0];
						gridPoints[2] = cubePoints[2];
						gridPoints[3] = cubePoints[3];
						gridPoints[4] = cubePoints[6];
						gridPoints[5] = cubePoints[7];
					}
					// Value gridlines run across the floor and back faces.
					FloorAndWallsHelperChart2007.RenderGridLines(g, chart.ValueAxisInternal, gridPoints);
					if (!chart.CategoryAxisInternal.IsPlotOrderReversed)
					{
						gridPoints[0] = cubePoints[0];
						gridPoints[1] = cubePoints[4];
						gridPoints[2] = cubePoints[3];
						gridPoints[3] = cubePoints[7];
						gridPoints[4] = cubePoints[2];
						gridPoints[5] = cubePoints[6];
					}
					else
					{
						gridPoints[0] = cubePoints[4];
						gridPoints[1] = cubePoints[0];
						gridPoints[2] = cubePoints[7];
						gridPoints[3] = cubePoints[3];
						gridPoints[4] = cubePoints[6];
						gridPoints[5] = cubePoints[2];
					}
					FloorAndWallsHelperChart2007.RenderGridLines(g, chart.CategoryAxisInternal, gridPoints);
					// The floor border and wall borders come after the gridlines so the gridlines
					// do not cover them.
					FloorAndWallsHelperChart2007.DrawsFloorBorder(g, chart, cubePoints, isDisplayAxisSameAsBar);
					chart.BackWallsInternal.BorderInternal.Paint(backWallPath);
					chart.SideWallsInternal.BorderInternal.Paint(sideWallPath);
					backWallPath.Dispose();
					sideWallPath.Dispose();
				}
				else
				{
					GraphicsPath backWallPath = null;
					GraphicsPath sideWallPath = null;
					// In this layout the floor is corners 0, 1, 2, 3 and is painted only when the
					// elevation is above zero.
					if (chart.Elevation > 0)
					{
						GraphicsPath floorPath = new GraphicsPath();
						PointF[] floorPolygon = new PointF[]
						{
							cubePoints[0],
							cubePoints[1],
							cubePoints[2],
							cubePoints[3]
						};
						floorPath.AddPolygon(floorPolygon);
						chart.FloorInternal.AreaInternal.Paint(floorPath, brightness);
						floorPath.Dispose();
					}
					// The rotation picks which side face is visible: corners 0, 3, 7, 4 below 180
					// degrees, and corners 1, 2, 6, 5 from 180 degrees on.
					if (chart.Rotation < 180)
					{
						sideWallPath = new GraphicsPath();
						PointF[] sideWallPolygon = new PointF[]
						{
							cubePoints[0],
							cubePoints[3],
							cubePoints[7],
							cubePoints[4]
						};
						sideWallPath.AddPolygon(sideWallPolygon);
						chart.SideWallsInternal.AreaInternal.Paint(sideWallPath, brightness);
						backWallPath = new GraphicsPath();
						PointF[] backWallPolygon = new PointF[]
						{
							cubePoints[2],
							cubePoints[3],
							cubePoints[7],
							cubePoints[6]
						};
						backWallPath.AddPolygon(backWallPolygon);
						chart.BackWallsInternal.AreaInternal.Paint(backWallPath);
						// Value gridlines run up the side wall and back wall from corners 0 and 4.
						if (!chart.ValueAxisInternal.IsPlotOrderReversed)
						{
							gridPoints[0] = cubePoints[0];
							gridPoints[1] = cubePoints[4];
							gridPoints[2] = cubePoints[3];
							gridPoints[3] = cubePoints[7];
							gridPoints[4] = cubePoints[2];
							gridPoints[5] = cubePoints[6];
						}
						else
						{
							gridPoints[0] = cubePoints[4];
							gridPoints[1] = cubePoints[0];
							gridPoints[2] = cubePoints[7];
							gridPoints[3] = cubePoints[3];
							gridPoints[4] = cubePoints[6];
							gridPoints[5] = cubePoints[2];
						}
						FloorAndWallsHelperChart2007.RenderGridLines(g, chart.ValueAxisInternal, gridPoints);
						if (!chart.CategoryAxisInternal.IsPlotOrderReversed)
						{
							gridPoints[0] = cubePoints[0];
							gridPoints[1] = cubePoints[1];
							gridPoints[2] = cubePoints[3];
							gridPoints[3] = cubePoints[2];
							gridPoints[4] = cubePoints[7];
							gridPoints[5] = cubePoints[6];
						}
						else
						{
							gridPoints[0] = cubePoints[1];
							gridPoints[1] = cubePoints[0];
							gridPoints[2] = cubePoints[2];
							gridPoints[3] = cubePoints[3];
							gridPoints[4] = cubePoints[6];
							gridPoints[5] = cubePoints[7];
						}
						FloorAndWallsHelperChart2007.RenderGridLines(g, chart.CategoryAxisInternal, gridPoints);
						// Series gridlines step from corner 1 to 2 and are drawn from bases 1, 0
						// and 4.
						if (!chart.SeriesAxisInternal.IsPlotOrderReversed)
						{
							gridPoints[0] = cubePoints[1];
							gridPoints[1] = cubePoints[2];
							gridPoints[2] = cubePoints[0];
							gridPoints[3] = cubePoints[3];
							gridPoints[4] = cubePoints[4];
							gridPoints[5] = cubePoints[7];
						}
						else
						{
							gridPoints[0] = cubePoints[2];
							gridPoints[1] = cubePoints[1];
							gridPoints[2] = cubePoints[3];
							gridPoints[3] = cubePoints[0];
							gridPoints[4] = cubePoints[7];
							gridPoints[5] = cubePoints[4];
						}
						FloorAndWallsHelperChart2007.RenderGridLines(g, chart.SeriesAxisInternal, gridPoints);
						FloorAndWallsHelperChart2007.DrawsFloorBorder(g, chart, cubePoints, isDisplayAxisSameAsBar);
						chart.BackWallsInternal.BorderInternal.Paint(backWallPath);
						chart.SideWallsInternal.BorderInternal.Paint(sideWallPath);
						backWallPath.Dispose();
						sideWallPath.Dispose();
					}
					else
					{
						// The far side face is used, so the value gridlines below run from corners
						// 1 and 5 instead of 0 and 4.
						sideWallPath = new GraphicsPath();
						PointF[] sideWallPolygon = new PointF[]
						{
							cubePoints[1],
							cubePoints[2],
							cubePoints[6],
							cubePoints[5]
						};
						sideWallPath.AddPolygon(sideWallPolygon);
						chart.SideWallsInternal.AreaInternal.Paint(sideWallPath, brightness);
						backWallPath = new GraphicsPath();
						PointF[] backWallPolygon = new PointF[]
						{
							cubePoints[2],
							cubePoints[3],
							cubePoints[7],
							cubePoints[6]
						};
						backWallPath.AddPolygon(backWallPolygon);
						chart.BackWallsInternal.AreaInternal.Paint(backWallPath);
						if (!chart.ValueAxisInternal.IsPlotOrderReversed)
						{
							gridPoints[0] = cubePoints[1];
							gridPoints[1] = cubePoints[5];
							gridPoints[2] = cubePoints[2];
							gridPoints[3] = cubePoints[6];
							gridPoints[4] = cubePoints[3];
							gridPoints[5] = cubePoints[7];
						}
						else
						{
							gridPoints[0] = cubePoints[5];
							gridPoints[1] = cubePoints[1];
							gridPoints[2] = cubePoints[6];
							gridPoints[3] = cubePoints[2];
							gridPoints[4] = cubePoints[7];
							gridPoints[5] = cubePoints[3];
						}
						FloorAndWallsHelperChart2007.RenderGridLines(g, chart.ValueAxisInternal, gridPoints);
						if (!chart.CategoryAxisInternal.IsPlotOrderReversed)
						{
							gridPoints[0] = cubePoints[0];
							gridPoints[1] = cubePoints[1];
							gridPoints[2] = cubePoints[3];
							gridPoints[3] = cubePoints[2];
							gridPoints[4] = cubePoints[7];
							gridPoints[5] = cubePoints[6];
						}
						else
						{
							gridPoints[0] = cubePoints[1];
							gridPoints[1] = cubePoints[0];
							gridPoints[2] = cubePoints[2];
							gridPoints[3] = cubePoints[3];
							gridPoints[4] = cubePoints[6];
							gridPoints[5] = cubePoints[7];
						}
						FloorAndWallsHelperChart2007.RenderGridLines(g, chart.CategoryAxisInternal, gridPoints);
						if (!chart.SeriesAxisInternal.IsPlotOrderReversed)
						{
							gridPoints[0] = cubePoints[1];
							gridPoints[1] = cubePoints[2];
							gridPoints[2] = cubePoints[0];
							gridPoints[3] = cubePoints[3];
							gridPoints[4] = cubePoints[4];
							gridPoints[5] = cubePoints[7];
						}
						else
						{
							gridPoints[0] = cubePoints[2];
							gridPoints[1] = cubePoints[1];
							gridPoints[2] = cubePoints[3];
							gridPoints[3] = cubePoints[0];
							gridPoints[4] = cubePoints[7];
							gridPoints[5] = cubePoints[4];
						}
						FloorAndWallsHelperChart2007.RenderGridLines(g, chart.SeriesAxisInternal, gridPoints);
						FloorAndWallsHelperChart2007.DrawsFloorBorder(g, chart, cubePoints, isDisplayAxisSameAsBar);
						chart.BackWallsInternal.BorderInternal.Paint(backWallPath);
						chart.SideWallsInternal.BorderInternal.Paint(sideWallPath);
						backWallPath.Dispose();
						sideWallPath.Dispose();
					}
				}
				// Pixel offset of the value axis crossing along the walls; zero means the crossing
				// is at the start of the axis, and then no extra line is drawn.
				int axisHeight = FloorAndWallsHelperChart2007.GetAxisHeight(chart.ValueAxisInternal, isDisplayAxisSameAsBar);
				if (axisHeight != 0)
				{
					PointF[] apexPointsOfXAxis = Chart3DHelperChart2007.GetApexPointsOfXAxis(chart);
					if (isDisplayAxisSameAsBar)
					{
						// Horizontal-bar layout: a vertical line, shifted right by the offset and
						// as tall as the walls.
						chart.CategoryAxisInternal.AxisLineInternal.Paint((float)axisHeight + apexPointsOfXAxis[2].X, apexPointsOfXAxis[2].Y, (float)axisHeight + apexPointsOfXAxis[2].X, apexPointsOfXAxis[2].Y - chart.WallsInternal.Height);
						return;
					}
					// Otherwise a line between apex points 2 and 3, lifted by the offset.
					chart.CategoryAxisInternal.AxisLineInternal.Paint(apexPointsOfXAxis[2].X, apexPointsOfXAxis[2].Y - (float)axisHeight, apexPointsOfXAxis[3].X, apexPointsOfXAxis[3].Y - (float)axisHeight);
				}
			}
		}

		/// <summary>
		/// Maps the crossing value onto the wall length, in log space for logarithmic axes, e.g.
		/// min 0, max 100, CrossAt 25 and a wall height of 374 give 0.25 * 374 = 93.5, truncated to
		/// 93; with plot order reversed (100 - 25) / 100 * 374 = 280.5 gives 280.
		/// </summary>
		private static int GetAxisHeight(AxisRender2007 axis, bool isDisplayAxisSameAsBar)
		{
			ChartRender2007 chart = axis.Chart;
			double crossValue = axis.IsLogarithmic ? axis.GetLogValue(axis.CrossAt) : axis.CrossAt;
			double maxValue = axis.IsLogarithmic ? axis.GetLogValue(axis.MaxValue) : axis.MaxValue;
			double minValue = axis.IsLogarithmic ? axis.GetLogValue(axis.MinValue) : axis.MinValue;
			if (axis.IsPlotOrderReversed)
			{
				crossValue = maxValue - crossValue;
			}
			else
			{
				crossValue -= minValue;
			}
			// Wall height is the value-axis length, except in the horizontal-bar layout, where the
			// wall width is.
			float wallLength = chart.WallsInternal.Height;
			if (isDisplayAxisSameAsBar)
			{
				wallLength = chart.WallsInternal.Width;
			}
			int result = (int)(crossValue / (maxValue - minValue) * (double)wallLength);
			return result;
		}

		/// <summary>
		/// Traces the floor as a closed four-edge path with the same corner set the floor fill
		/// uses, and only when the elevation is above zero.
		/// </summary>
		private static void DrawsFloorBorder(AbstractGraphics g, ChartRender2007 chart, PointF[] points, bool isDisplayAxisSameAsBar)
		{
			if (chart.Elevation > 0)
			{
				GraphicsPath borderPath = new GraphicsPath();
				if (!isDisplayAxisSameAsBar)
				{
					borderPath.AddLine(points[0], points[1]);
					borderPath.AddLine(points[1], points[2]);
					borderPath.AddLine(points[2], points[3]);
					borderPath.AddLine(points[3], points[0]);
				}
				else
				{
					borderPath.AddLine(points[0], points[3]);
					borderPath.AddLine(points[3], points[7]);
					borderPath.AddLine(points[7], points[4]);
					borderPath.AddLine(points[4], points[0]);
				}
				chart.FloorInternal.Border.Paint(borderPath);
				borderPath.Dispose();
			}
		}

		/// <summary>
		/// Draws major and minor gridlines. Each line is two segments, from base 0 to base 2 and
		/// from base 2 to base 4, shifted along the points 0 to 1 edge in proportion to its value.
		/// </summary>
		private static void RenderGridLines(AbstractGraphics g, AxisRender2007 axis, PointF[] points)
		{
			ChartRender2007 chart = axis.Chart;
			TimeUnitChart baseUnitScale = axis.BaseUnitScale;
			double maxValue = axis.IsLogarithmic ? axis.GetLogValue(axis.MaxValue) : axis.MaxValue;
			double minValue = axis.IsLogarithmic ? axis.GetLogValue(axis.MinValue) : axis.MinValue;
			double majorUnit = axis.IsLogarithmic ? axis.GetLogValue(axis.MajorUnit) : axis.MajorUnit;
			double minorUnit = axis.IsLogarithmic ? axis.GetLogValue(axis.MinorUnit) : axis.MinorUnit;
			// On a time-scale category axis the range is the base-unit count plus one, matching
			// the slot count in AdjustWalls; otherwise it is max minus min.
			double range;
			if (axis.AxisType == AxisTypeChart.Category && axis.CategoryType == CategoryTypeChart.TimeScale)
			{
				range = (double)(AxisHelperChart2007.GetCountOfbaseUnit(baseUnitScale, (int)maxValue, (int)minValue, chart.IsDate1904) + 1);
			}
			else
			{
				range = maxValue - minValue;
			}
			// Pixels per axis unit, e.g. points 0 at (100, 300) and 1 at (500, 300) with a range
			// of 100 give a step of 4 in X and 0 in Y.
			double stepX = (double)(points[1].X - points[0].X) / range;
			double stepY = (double)(points[1].Y - points[0].Y) / range;
			// A positive unit is required, because a zero or negative step would never move the
			// value past the maximum.
			if (axis.MajorGridLinesInternal.IsVisible && majorUnit > 0.0)
			{
				double majorValue;
				if (axis.AxisType == AxisTypeChart.Category && axis.CategoryType == CategoryTypeChart.TimeScale)
				{
					majorValue = AxisHelperChart2007.GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)majorUnit, (int)minValue, chart.IsDate1904);
				}
				else
				{
					// Major lines start at the minimum, e.g. unit 20 over 0 to 100 gives six lines
					// at X 100, 180, ..., 500.
					majorValue = minValue;
				}
				PointF start = UtilDrawing.DeepClone(points[0]);
				PointF middle = UtilDrawing.DeepClone(points[2]);
				PointF end = UtilDrawing.DeepClone(points[4]);
				while (majorValue <= maxValue || (axis.AxisType == AxisTypeChart.Category && axis.CategoryType == CategoryTypeChart.TimeScale && majorValue <= maxValue))
				{
					double offset;
					if (axis.AxisType == AxisTypeChart.Category && axis.CategoryType == CategoryTypeChart.TimeScale)
					{
						// Time-scale offsets are counted in base units from the minimum rather
						// than by subtracting raw values.
						offset = (double)AxisHelperChart2007.GetCountOfbaseUnit(baseUnitScale, (int)majorValue, (int)minValue, chart.IsDate1904);
					}
					else
					{
						offset = majorValue - minValue;
					}
					start.X = points[0].X + (float)(stepX * offset);
					start.Y = points[0].Y + (float)(stepY * offset);
					middle.X = points[2].X + (float)(stepX * offset);
					middle.Y = points[2].Y + (float)(stepY * offset);
					end.X = points[4].X + (float)(stepX * offset);
					end.Y = points[4].Y + (float)(stepY * offset);
					axis.MajorGridLinesInternal.Paint(start, middle);
					axis.MajorGridLinesInternal.Paint(middle, end);
					if (axis.AxisType == AxisTypeChart.Category && axis.CategoryType == CategoryTypeChart.TimeScale)
					{
						majorValue = AxisHelperChart2007.GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)majorUnit, (int)majorValue, chart.IsDate1904);
					}
					else
					{
						majorValue += majorUnit;
					}
				}
			}
			if (axis.MinorGridLinesInternal.IsVisible && minorUnit > 0.0)
			{
				double minorValue;
				if (axis.AxisType == AxisTypeChart.Category && axis.CategoryType == CategoryTypeChart.TimeScale)
				{
					minorValue = AxisHelperChart2007.GetNextScale(axis.BaseUnitScale, axis.MinorUnitScale, (int)minorUnit, (int)minValue, chart.IsDate1904);
				}
				else
				{
					// Minor lines start one unit above the minimum, so none is drawn at the
					// minimum itself.
					minorValue = minValue + minorUnit;
				}
				PointF minorStart = UtilDrawing.DeepClone(points[0]);
				PointF minorMiddle = UtilDrawing.DeepClone(points[2]);
				PointF minorEnd = UtilDrawing.DeepClone(points[4]);
				while (minorValue <= maxValue || (axis.AxisType == AxisTypeChart.Category && axis.CategoryType == CategoryTypeChart.TimeScale && minorValue <= maxValue))
				{
					double offset;
					if (axis.AxisType == AxisTypeChart.Category && axis.CategoryType == CategoryTypeChart.TimeScale)
					{
						offset = (double)AxisHelperChart2007.GetCountOfbaseUnit(baseUnitScale, (int)minorValue, (int)minValue, chart.IsDate1904);
					}
					else
					{
						offset = minorValue - minValue;
					}
					minorStart.X = points[0].X + (float)(stepX * offset);
					minorStart.Y = points[0].Y + (float)(stepY * offset);
					minorMiddle.X = points[2].X + (float)(stepX * offset);
					minorMiddle.Y = points[2].Y + (float)(stepY * offset);
					minorEnd.X = points[4].X + (float)(stepX * offset);
					minorEnd.Y = points[4].Y + (float)(stepY * offset);
					axis.MinorGridLinesInternal.Paint(minorStart, minorMiddle);
					axis.MinorGridLinesInternal.Paint(minorMiddle, minorEnd);
					if (axis.AxisType == AxisTypeChart.Category && axis.CategoryType == CategoryTypeChart.TimeScale)
					{
						minorValue = AxisHelperChart2007.GetNextScale(axis.BaseUnitScale, axis.MinorUnitScale, (int)minorUnit, (int)minorValue, axis.Chart.IsDate1904);
					}
					else
					{
						minorValue += minorUnit;
					}
				}
			}
		}

		/// <summary>
		/// True only for the 3D pie types, which have no floor or walls.
		/// </summary>
		private static bool IsNotShownWalls(ChartRender2007 chart)
		{
			switch (chart.Type)
			{
			case ChartTypeChart.Pie3D:
			case ChartTypeChart.Pie3DExploded:
				return true;
			default:
				return false;
			}
		}

		/// <summary>
		/// True for the non-stacked 3D area, column, cone column, cylinder column, pyramid column
		/// and line types, which AdjustWalls treats as having one depth row per series.
		/// </summary>
		internal static bool IsHasSeriesAxis(ChartRender2007 chart)
		{
			switch (chart.Type)
			{
			case ChartTypeChart.Area3D:
			case ChartTypeChart.Column3D:
			case ChartTypeChart.ConicalColumn3D:
			case ChartTypeChart.CylindricalColumn3D:
			case ChartTypeChart.Line3D:
			case ChartTypeChart.PyramidColumn3D:
				return true;
			default:
				return false;
			}
		}

		/// <summary>
		/// Bounding box of the given points, whatever their count, with each edge truncated to an
		/// int. The minima start at a large value so the first point replaces them, and the maxima
		/// start at zero.
		/// </summary>
		private static Rectangle getRectFrom4Point(PointF[] points)
		{
			float minY = 2.14748365E+09f;
			float maxY = 0f;
			float minX = 2.14748365E+09f;
			float maxX = 0f;
			for (int i = 0; i < points.Length; i++)
			{
				PointF point = points[i];
				if (point.X < minX)
				{
					minX = point.X;
				}
				if (point.X > maxX)
				{
					maxX = point.X;
				}
				if (point.Y < minY)
				{
					minY = point.Y;
				}
				if (point.Y > maxY)
				{
					maxY = point.Y;
				}
			}
			return new Rectangle((int)minX, (int)minY, (int)(maxX - minX), (int)(maxY - minY));
		}
	}
}
