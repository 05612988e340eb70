/*
 * Works out the size and position of the floor-and-walls box for a 3-D chart, then draws it.
 * AdjustWalls fits the box inside a rectangle from the category slot count, series count, depth
 * and gap percentages, rotation and elevation, and stores Width, Height, Depth, X and Y in
 * chart.WallsInternal, with Y as the box's bottom edge. RenderFloorAndWalls reads those stored
 * sizes back, so AdjustWalls must run first. It projects the eight corners using the same rotation
 * octant rule, appends them to WallsInternal.CubePoints, fills the floor and the visible walls,
 * lays gridlines for each axis across them through RenderGridLines, and outlines the edges. Both
 * methods do nothing for the 3-D pie types.
 */
namespace Aspose.Cells.Rendering
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// Has only static members and no fields, so it is never used for instance state; callers reach
    /// everything through the type name.
    /// </summary>
    internal struct FloorAndWallsHelperChart2003
    {
        /// <summary>
        /// Sizes and places the wall box inside rect. Width and Depth are tied by a width-to-depth
        /// ratio (num8). The box's projected outline (front extent plus depth shifted by rotation
        /// and elevation) must fit rect both across and down. Two candidate sizes are computed, one
        /// fitted to each direction, and the one with the smaller height is kept, so both
        /// directions fit. isDisplayAxisSameAsBar switches Depth to follow Height instead of Width.
        /// </summary>
        internal static void AdjustWalls(ChartRender2003 chart, Rectangle rect, bool isDisplayAxisSameAsBar)
        {
            // A 3-D pie has no walls, and an empty rect would put zero sizes into the fits below,
            // so WallsInternal is left as it was in both cases.
            if (IsNotShownWalls(chart) || UtilDrawing.IsEmptySize(rect))
            {
                return;
            }
            // Percentages become fractions, e.g. DepthPercent 100 gives 1.0 and GapDepth 150 gives
            // 1.5.
            double num = chart.DepthPercent / 100.0;
            double num2 = chart.GapDepth / 100.0;
            double num3 = chart.GapWidth / 100.0;
            // Number of category slots laid out along the floor's width; it is the numerator of
            // the width-to-depth ratio computed below.
            int num4 = 0;
            int maxPointsCount = chart.NSeriesInternal.GetMaxPointsCount();
            int count = chart.NSeriesInternal.Count;
            // Stacked 3-D types put all series in one slot, so they count as a single series in
            // the ratio.
            bool flag = Is3dStatcked(chart.Type);
            if (flag)
            {
                count = 1;
            }
            // A time-scale category axis counts slots as base units (as counted by
            // GetCountOfbaseUnit) between the axis minimum and maximum, rather than as data
            // points.
            if (chart.CategoryAxisInternal.CategoryType == CategoryTypeChart.TimeScale)
            {
                if (IsCanAxisBetweenCategories(chart.Type))
                {
                    if (chart.CategoryAxisInternal.AxisBetweenCategories || chart.IsDataTableShown)
                    {
                        num4 = AxisHelperChart2003.GetCountOfbaseUnit(chart.CategoryAxisInternal.BaseUnitScale, (int) chart.CategoryAxisInternal.MaxValue, (int) chart.CategoryAxisInternal.MinValue, chart.IsDate1904) + 1;
                    }
                    else
                    {
                        num4 = AxisHelperChart2003.GetCountOfbaseUnit(chart.CategoryAxisInternal.BaseUnitScale, (int) chart.CategoryAxisInternal.MaxValue, (int) chart.CategoryAxisInternal.MinValue, chart.IsDate1904);
                        // A zero count is raised to 1 so the width-to-depth ratio below never
                        // becomes zero; every fit divides by that ratio.
                        if (num4 == 0)
                        {
                            num4 = 1;
                        }
                    }
                }
                else
                {
                    num4 = AxisHelperChart2003.GetCountOfbaseUnit(chart.CategoryAxisInternal.BaseUnitScale, (int) chart.CategoryAxisInternal.MaxValue, (int) chart.CategoryAxisInternal.MinValue, chart.IsDate1904) + 1;
                }
            }
            else if (IsCanAxisBetweenCategories(chart.Type))
            {
                // Same rule as the time-scale case, with data points instead of base units: 5
                // points give 5 slots between categories, otherwise 4. A single point gives 0
                // there, which is raised to 1.
                if (chart.CategoryAxisInternal.AxisBetweenCategories || chart.IsDataTableShown)
                {
                    num4 = maxPointsCount;
                }
                else
                {
                    num4 = maxPointsCount - 1;
                    if (num4 == 0)
                    {
                        num4 = 1;
                    }
                }
            }
            else
            {
                num4 = maxPointsCount;
            }
            // Width-to-depth ratio of the box. Stacked: slots / depth. Without a series axis,
            // series sit side by side in each slot with the gap width between groups, divided by
            // depth plus gap depth. For example, 5 points, 3 series, GapWidth 150, GapDepth 150
            // and DepthPercent 100 give 5·4.5/2.5 = 9. With a series axis, each series gets its
            // own row in depth: 5 / (3·1.0) ≈ 1.67.
            double num8 = 0.0;
            if (flag)
            {
                num8 = num4 / num;
            }
            else if (!IsHasSeriesAxis(chart))
            {
                num8 = (num4 * (count + num3)) / (num + (num2 * num));
            }
            else
            {
                num8 = num4 / (count * num);
            }
            // Vertical share of the depth edge: how much of the box depth shows up as height at
            // this elevation. Taking the absolute value keeps it positive for negative elevations.
            double num9 = Math.Abs(Math.Sin((chart.Elevation * 3.1415926535897931) / 180.0));
            // Folds rotation into 0–45 degrees, since the depth edge's horizontal share is
            // symmetric within each quarter turn. Rotation 20 stays 20, 70 becomes 20, and 110
            // gives 20 after the modulo.
            int num10 = chart.Rotation % 90;
            if (num10 >= 0x2d)
            {
                num10 = 90 - num10;
            }
            double num11 = Math.Sin((num10 * 3.1415926535897931) / 180.0);
            // Octant index of the rotation: 0–44 gives 0, 45–89 gives 1, … 315–359 gives 7, and
            // 360 gives 8. Octant 8 is grouped with 0 everywhere in this type.
            int num12 = chart.Rotation / 0x2d;
            // AutoScaling keeps the wall height at the rect's aspect ratio (height =
            // width·rect.Height/rect.Width). Otherwise HeightPercent sets height relative to
            // width.
            if (chart.AutoScaling)
            {
                float num13 = 1f;
                // Single-series plain column types get their wall height shrunk to 67% after the
                // fit.
                if ((chart.NSeriesInternal.Count == 1) && (((chart.Type == ChartTypeChart.Column3D) || (chart.Type == ChartTypeChart.ConicalColumn3D)) || ((chart.Type == ChartTypeChart.CylindricalColumn3D) || (chart.Type == ChartTypeChart.PyramidColumn3D))))
                {
                    num13 = 0.67f;
                }
                double num14 = 0.0;
                double num15 = 0.0;
                double num16 = 0.0;
                double num17 = 0.0;
                // In octants 0, 3, 4, 7 and 8 the Width side faces the viewer and Depth is shifted
                // sideways. In 1, 2, 5 and 6 the two swap, matching the a/b choice made in
                // RenderFloorAndWalls.
                switch (num12)
                {
                    case 0:
                    case 3:
                    case 4:
                    case 7:
                    case 8:
                        if (!isDisplayAxisSameAsBar)
                        {
                            // num14 fits across: Width + Depth·sin(rot) = Width·(1 + sin/ratio)
                            // must equal rect.Width. With ratio 9 and rotation 20, 400/(1 +
                            // 0.342/9) ≈ 385. num16 fits down: Height + Depth·sin(elev) =
                            // rect.Height with Height = Width·rect.Height/rect.Width, which solves
                            // to the expression given.
                            num14 = rect.Width / (1.0 + (num11 / num8));
                            num16 = (rect.Height * rect.Width) / ((rect.Width * (num9 / num8)) + rect.Height);
                        }
                        else
                        {
                            // The same two fits when Depth follows Height (Depth = Height/ratio).
                            // Across: Width + Height·sin/ratio = rect.Width. Down: Height·(1 +
                            // sin(elev)/ratio) = rect.Height, converted back to a width through
                            // the aspect ratio.
                            num14 = (rect.Width * rect.Width) / ((rect.Height * (num11 / num8)) + rect.Width);
                            num16 = rect.Width / (1.0 + (num9 / num8));
                        }
                        break;

                    case 1:
                    case 2:
                    case 5:
                    case 6:
                        // Here the Depth side faces the viewer and Width is shifted. Across: Depth
                        // + Width·sin(rot) = Width·(1/ratio + sin) = rect.Width. Down: Height +
                        // Width·sin(elev) = rect.Height.
                        num14 = rect.Width / ((1.0 / num8) + num11);
                        num16 = (rect.Height * rect.Width) / ((rect.Width * num9) + rect.Height);
                        break;
                }
                // Heights of the two candidates, from the rect's aspect ratio. A width of 385 in a
                // 400×300 rect gives a height of about 289.
                num15 = (num14 * rect.Height) / ((double) rect.Width);
                num17 = (num16 * rect.Height) / ((double) rect.Width);
                // The candidate with the smaller height is the one that fits in both directions,
                // because the other candidate overflows the direction it was not fitted to.
                if (num15 < num17)
                {
                    chart.WallsInternal.Width = (float) num14;
                    chart.WallsInternal.Height = (float) num15;
                }
                else
                {
                    chart.WallsInternal.Width = (float) num16;
                    chart.WallsInternal.Height = (float) num17;
                }
                // The 67% reduction is applied after fitting, so Depth below is based on the
                // reduced height when it follows Height.
                chart.WallsInternal.Height *= num13;
                // Depth is the chosen side divided by the ratio: Width in the default layout,
                // Height when isDisplayAxisSameAsBar.
                chart.WallsInternal.Depth = !isDisplayAxisSameAsBar ? ((float) (chart.WallsInternal.Width / num8)) : ((float) (chart.WallsInternal.Height / num8));
                // Centers the box horizontally: rect (10, 20, 400, 300) with Width 380 gives X =
                // 10 + 10 = 20.
                chart.WallsInternal.X = rect.X + ((rect.Width - chart.WallsInternal.Width) / ((float) 2));
                // Y is the bottom edge of a vertically centered box. With the same rect and Height
                // 280, Y = 20 + 300 − 10 = 310. RenderFloorAndWalls draws the walls upward from
                // it.
                chart.WallsInternal.Y = rect.Y + rect.Height - ((rect.Height - chart.WallsInternal.Height) / ((float) 2));
            }
            else
            {
                // Height as a fraction of width. For single-series plain column types it is
                // multiplied by 0.67 before fitting rather than after.
                double num18 = chart.HeightPercent / 100.0;
                if ((chart.NSeriesInternal.Count == 1) && (((chart.Type == ChartTypeChart.Column3D) || (chart.Type == ChartTypeChart.ConicalColumn3D)) || ((chart.Type == ChartTypeChart.CylindricalColumn3D) || (chart.Type == ChartTypeChart.PyramidColumn3D))))
                {
                    float num19 = 0.67f;
                    num18 *= num19;
                }
                double num20 = 0.0;
                double num21 = 0.0;
                double num22 = 0.0;
                double num23 = 0.0;
                switch (num12)
                {
                    case 0:
                    case 3:
                    case 4:
                    case 7:
                    case 8:
                        if (!isDisplayAxisSameAsBar)
                        {
                            // Same horizontal fit as the autoscaled branch. The vertical fit
                            // becomes Width·(h + sin(elev)/ratio) = rect.Height, because Height =
                            // Width·h, where h is the height fraction.
                            num20 = rect.Width / (1.0 + (num11 / num8));
                            num22 = rect.Height / (num18 + (num9 / num8));
                        }
                        else
                        {
                            // Here Height = Width/h and Depth = Height/ratio. Across: Width·(1 +
                            // sin/(ratio·h)) = rect.Width. Down: Height·(1 + sin(elev)/ratio) =
                            // rect.Height, where num22 is the width that results.
                            num20 = rect.Width / (1.0 + ((num11 / num8) / num18));
                            num22 = (rect.Height * num18) / (1.0 + (num9 / num8));
                        }
                        break;

                    case 1:
                    case 2:
                    case 5:
                    case 6:
                        // Octants with Depth in front: Width·(1/ratio + sin(rot)) = rect.Width
                        // across, and Width·(sin(elev) + h) = rect.Height down.
                        num20 = rect.Width / ((1.0 / num8) + num11);
                        num22 = rect.Height / (num9 + num18);
                        break;
                }
                // Turns each candidate width into its height: multiply by the height fraction, or
                // divide by it when Height drives Depth.
                if (!isDisplayAxisSameAsBar)
                {
                    num21 = num20 * num18;
                    num23 = num22 * num18;
                }
                else
                {
                    num21 = num20 / num18;
                    num23 = num22 / num18;
                }
                // As in the autoscaled branch, the smaller height wins. num22 is a width value
                // even though it was fitted from rect.Height.
                if (num21 < num23)
                {
                    chart.WallsInternal.Width = (float) num20;
                    chart.WallsInternal.Height = (float) num21;
                }
                else
                {
                    chart.WallsInternal.Width = (float) num22;
                    chart.WallsInternal.Height = (float) num23;
                }
                // Position and depth follow the same rules as the autoscaled branch: centered X, Y
                // at the bottom edge.
                chart.WallsInternal.Depth = !isDisplayAxisSameAsBar ? ((float) (chart.WallsInternal.Width / num8)) : ((float) (chart.WallsInternal.Height / num8));
                chart.WallsInternal.X = rect.X + ((rect.Width - chart.WallsInternal.Width) / ((float) 2));
                chart.WallsInternal.Y = rect.Y + rect.Height - ((rect.Height - chart.WallsInternal.Height) / ((float) 2));
            }
        }

        /// <summary>
        /// True for the stacked and 100%-stacked 3-D bar, column, cone, cylinder and pyramid types.
        /// AdjustWalls then treats all series as one slot.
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
            }
            return false;
        }
        /// <summary>
        /// True only for Area3D (plain, stacked, 100% stacked) and Line3D. Only these types take
        /// the between-categories rule when counting slots in AdjustWalls.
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
            }
            return false;
        }

        /// <summary>
        /// Draws floor, walls, gridlines and borders from the sizes AdjustWalls stored. Fills come
        /// before gridlines, and gridlines before border lines, so each later layer paints over the
        /// earlier one. Each call adds eight more corners to WallsInternal.CubePoints.
        /// </summary>
        internal static void RenderFloorAndWalls(AbstractGraphics g, ChartRender2003 chart, bool isDisplayAxisSameAsBar)
        {
            // Skips 3-D pies, and skips when the plot area has no size.
            if (IsNotShownWalls(chart) || chart.PlotAreaInternal.IsEmptySize())
            {
                return;
            }
            // The floor's projection is centered horizontally on the walls' center and vertically
            // on the walls' stored bottom edge Y.
            float xCenter = chart.WallsInternal.xCenter;
            float y = chart.WallsInternal.Y;
            PointF ef = new PointF(xCenter, y);
            // Same fold of rotation into 0–45 degrees as in AdjustWalls.
            int num3 = chart.Rotation % 90;
            if (num3 >= 0x2d)
            {
                num3 = 90 - num3;
            }
            float a = 0.0f;
            float b = 0.0f;
            int num5 = chart.Rotation / 0x2d;
            // a is the side that faces the viewer and b the side that recedes: Width/Depth in
            // octants 0, 3, 4, 7 and 8, and Depth/Width in the rest. AdjustWalls sized the box on
            // the same split.
            switch (num5)
            {
                case 0:
                case 3:
                case 4:
                case 7:
                case 8:
                    a = chart.WallsInternal.Width;
                    b = chart.WallsInternal.Depth;
                    break;

                default:
                    a = chart.WallsInternal.Depth;
                    b = chart.WallsInternal.Width;
                    break;
            }
            // The receding side b is shifted sideways by b·sin(rotation) and up by
            // b·sin(elevation) on screen.
            float num7 = b * ((float) Math.Sin((num3 * 3.1415926535897931) / 180.0));
            float num8 = b * ((float) Math.Sin((chart.Elevation * 3.1415926535897931) / 180.0));
            // Corners 0–3 are the floor quad and 4–7 the same corners raised by the wall height,
            // so i and i+4 are always joined by a vertical edge.
            PointF[] pts = new PointF[8];
            UtilDrawing.InitPointFArray(pts);

            // Each octant orders the floor corners so that the wall and gridline index choices
            // below match the side the viewer sees.
            switch (num5)
            {
                case 0:
                case 8:
                    // Octant 0 example: center (200, 300), a = 300, shift 50, rise 40. This gives
                    // X values 25, 325, 375, 75 and Y values 320, 320, 280, 280. The quad spans
                    // 25–375 and 280–320, centered on (200, 300).
                    pts[0].X = ef.X - ((a + num7) / ((float) 2));
                    pts[1].X = pts[0].X + a;
                    pts[2].X = pts[1].X + num7;
                    pts[3].X = pts[0].X + num7;
                    pts[0].Y = ef.Y + (num8 / 2f);
                    pts[1].Y = pts[0].Y;
                    pts[2].Y = pts[1].Y - num8;
                    pts[3].Y = pts[2].Y;
                    break;

                case 1:
                    // Octant 1 starts at the same left point but steps first along the receding
                    // side; the near corners sit lower, at Y + rise/2.
                    pts[0].X = ef.X - ((a + num7) / ((float) 2));
                    pts[1].X = pts[0].X + num7;
                    pts[2].X = pts[1].X + a;
                    pts[3].X = pts[0].X + a;
                    pts[0].Y = ef.Y - (num8 / 2f);
                    pts[1].Y = pts[0].Y + num8;
                    pts[2].Y = pts[1].Y;
                    pts[3].Y = pts[0].Y;
                    break;

                case 2:
                    // Octant 2 swaps corners 0 and 1 relative to octant 1, so corner 0 is the one
                    // shifted right by the receding offset.
                    pts[1].X = ef.X - ((a + num7) / ((float) 2));
                    pts[0].X = pts[1].X + num7;
                    pts[2].X = pts[1].X + a;
                    pts[3].X = pts[0].X + a;
                    pts[0].Y = ef.Y - (num8 / 2f);
                    pts[1].Y = pts[0].Y + num8;
                    pts[2].Y = pts[1].Y;
                    pts[3].Y = pts[0].Y;
                    break;

                case 3:
                    // Octant 3 swaps corners 0 and 1 of the octant 0 layout, and the receding side
                    // goes downward on screen.
                    pts[1].X = ef.X - ((a + num7) / ((float) 2));
                    pts[0].X = pts[1].X + a;
                    pts[2].X = pts[1].X + num7;
                    pts[3].X = pts[2].X + a;
                    pts[0].Y = ef.Y - (num8 / 2f);
                    pts[1].Y = pts[0].Y;
                    pts[2].Y = pts[1].Y + num8;
                    pts[3].Y = pts[2].Y;
                    break;

                case 4:
                    // Octants 4–7 mirror the first four: the extreme corner is placed at the right
                    // end (center + half span) and the others step left.
                    pts[0].X = ef.X + ((a + num7) / ((float) 2));
                    pts[1].X = pts[0].X - a;
                    pts[2].X = pts[1].X - num7;
                    pts[3].X = pts[2].X + a;
                    pts[0].Y = ef.Y - (num8 / 2f);
                    pts[1].Y = pts[0].Y;
                    pts[2].Y = pts[1].Y + num8;
                    pts[3].Y = pts[2].Y;
                    break;

                case 5:
                    pts[0].X = ef.X + ((a + num7) / ((float) 2));
                    pts[1].X = pts[0].X - num7;
                    pts[2].X = pts[1].X - a;
                    pts[3].X = pts[0].X - a;
                    pts[0].Y = ef.Y + (num8 / 2f);
                    pts[1].Y = pts[0].Y - num8;
                    pts[2].Y = pts[1].Y;
                    pts[3].Y = pts[0].Y;
                    break;

                case 6:
                    pts[1].X = ef.X + ((a + num7) / ((float) 2));
                    pts[0].X = pts[1].X - num7;
                    pts[2].X = pts[1].X - a;
                    pts[3].X = pts[0].X - a;
                    pts[0].Y = ef.Y + (num8 / 2f);
                    pts[1].Y = pts[0].Y - num8;
                    pts[2].Y = pts[1].Y;
                    pts[3].Y = pts[0].Y;
                    break;

                case 7:
                    pts[1].X = ef.X + ((a + num7) / ((float) 2));
                    pts[0].X = pts[1].X - a;
                    pts[2].X = pts[1].X - num7;
                    pts[3].X = pts[2].X - a;
                    pts[0].Y = ef.Y + (num8 / 2f);
                    pts[1].Y = pts[0].Y;
                    pts[2].Y = pts[1].Y - num8;
                    pts[3].Y = pts[2].Y;
                    break;
            }
            // Top corners share the floor's X and sit one wall height higher. Screen Y grows
            // downward, hence the subtraction.
            pts[4].X = pts[0].X;
            pts[5].X = pts[1].X;
            pts[6].X = pts[2].X;
            pts[7].X = pts[3].X;
            pts[4].Y = pts[0].Y - ((float)chart.WallsInternal.Height);
            pts[5].Y = pts[1].Y - ((float)chart.WallsInternal.Height);
            pts[6].Y = pts[2].Y - ((float)chart.WallsInternal.Height);
            pts[7].Y = pts[3].Y - ((float)chart.WallsInternal.Height);
            // Copies the eight corners into the shared CubePoints list, in index order 0–7.
            for (int i = 0; i <= 7; i++)
            {
                PointF tf2 = new PointF(pts[i].X, pts[i].Y);
                chart.WallsInternal.CubePoints.Add(tf2);
            }
            // Six-point layout read by RenderGridLines. 0→1 is the axis direction along which
            // positions are spaced, and each gridline runs from 0's offset through 2's offset to
            // 4's offset. Entries 3 and 5 are not read there.
            PointF[] pfListPoints = new PointF[6];
            UtilDrawing.InitPointFArray(pfListPoints);
            RectangleF bounds;
            // Layout used when isDisplayAxisSameAsBar is true: the floor is the 0-3-7-4 side face,
            // and the walls are the 0-1-2-3 quad and the 2-3-7-6 face.
            if (isDisplayAxisSameAsBar)
            {
                // The floor here is filled when elevation is zero too; the other layout needs a
                // positive elevation.
                if (chart.Elevation >= 0)
                {
                    PointF[] fArray2 = new PointF[] { pts[0], pts[3], pts[7], pts[4] };
                    bounds = getRectFrom4Point(fArray2);
                    // The brush is sized to the polygon's bounding box (from getRectFrom4Point),
                    // so gradient or texture fills line up with that face.
                    using (Brush brush = AreaHelperChart2003.GetAreaBrush(chart.FloorInternal.AreaInternal, bounds))
                    {
                        PointF[] fArray3 = new PointF[] { pts[0], pts[3], pts[7], pts[4] };
                        g.FillPolygon(brush, fArray3);
                    }
                }
                PointF[] fArray4 = new PointF[] { pts[0], pts[1], pts[2], pts[3] };
                bounds = getRectFrom4Point(fArray4);
                using (Brush brush2 = AreaHelperChart2003.GetAreaBrush(chart.WallsInternal.AreaInternal, bounds))
                {
                    PointF[] fArray5 = new PointF[] { pts[0], pts[1], pts[2], pts[3] };
                    g.FillPolygon(brush2, fArray5);
                }
                PointF[] fArray6 = new PointF[] { pts[2], pts[3], pts[7], pts[6] };
                bounds = getRectFrom4Point(fArray6);
                using (Brush brush3 = AreaHelperChart2003.GetAreaBrush(chart.WallsInternal.AreaInternal, bounds))
                {
                    PointF[] fArray7 = new PointF[] { pts[2], pts[3], pts[7], pts[6] };
                    g.FillPolygon(brush3, fArray7);
                }
                // Value gridlines are spaced along 0→1. With reversed plot order the pairs are
                // swapped so positions count from corner 1.
                if (!chart.ValueAxisInternal.IsPlotOrderReversed)
                {
                    pfListPoints[0] = pts[0];
                    pfListPoints[1] = pts[1];
                    pfListPoints[2] = pts[3];
                    pfListPoints[3] = pts[2];
                    pfListPoints[4] = pts[7];
                    pfListPoints[5] = pts[6];
                }
                else
                {
                    pfListPoints[0] = pts[1];
                    pfListPoints[1] = pts[0];
                    pfListPoints[2] = pts[2];
                    pfListPoints[3] = pts[3];
                    pfListPoints[4] = pts[6];
                    pfListPoints[5] = pts[7];
                }
                RenderGridLines(g, chart.ValueAxisInternal, pfListPoints);
                // Category gridlines are spaced along 0→4, across the floor face and up the
                // 2-3-7-6 wall.
                if (!chart.CategoryAxisInternal.IsPlotOrderReversed)
                {
                    pfListPoints[0] = pts[0];
                    pfListPoints[1] = pts[4];
                    pfListPoints[2] = pts[3];
                    pfListPoints[3] = pts[7];
                    pfListPoints[4] = pts[2];
                    pfListPoints[5] = pts[6];
                }
                else
                {
                    pfListPoints[0] = pts[4];
                    pfListPoints[1] = pts[0];
                    pfListPoints[2] = pts[7];
                    pfListPoints[3] = pts[3];
                    pfListPoints[4] = pts[6];
                    pfListPoints[5] = pts[2];
                }
                RenderGridLines(g, chart.CategoryAxisInternal, pfListPoints);
                // Floor border first, then the wall border over the shared edges. The edge 0–3 is
                // part of both.
                DrawsFloorBorder(g, chart, pts, isDisplayAxisSameAsBar);
                using (Aspose.Cells.Internal.Rendering.GarmenixPen pen = LineHelperChart2003.GetLinePen(chart.WallsInternal.BorderInternal))
                {
                    g.DrawLine(pen, pts[0], pts[1]);
                    g.DrawLine(pen, pts[1], pts[2]);
                    g.DrawLine(pen, pts[2], pts[3]);
                    g.DrawLine(pen, pts[0], pts[3]);
                    g.DrawLine(pen, pts[2], pts[6]);
                    g.DrawLine(pen, pts[6], pts[7]);
                    g.DrawLine(pen, pts[7], pts[3]);
                }
            }
            else
            {
                // In the default layout the floor is the bottom quad 0-1-2-3, filled only when
                // seen from above.
                if (chart.Elevation > 0)
                {
                    PointF[] fArray8 = new PointF[] { pts[0], pts[1], pts[2], pts[3] };
                    bounds = getRectFrom4Point(fArray8);
                    using (Brush brush4 = AreaHelperChart2003.GetAreaBrush(chart.FloorInternal.AreaInternal, bounds))
                    {
                        PointF[] fArray9 = new PointF[] { pts[0], pts[1], pts[2], pts[3] };
                        g.FillPolygon(brush4, fArray9);
                    }
                }
                using (Aspose.Cells.Internal.Rendering.GarmenixPen pen2 = LineHelperChart2003.GetLinePen(chart.WallsInternal.BorderInternal))
                {
                    // Each octant pair fills the two back walls visible from that viewing angle,
                    // then lays value, category and series gridlines across them.
                    switch (num5)
                    {
                        case 0:
                        case 1:
                        case 8:
                            {
                                // The GraphicsPath is built only to get the face's bounds for the
                                // brush, and is disposed right after the fill.
                                GraphicsPath path = new GraphicsPath();
                                PointF[] fArray10 = new PointF[] { pts[0], pts[3], pts[7], pts[4] };
                                path.AddPolygon(fArray10);
                                using (Brush brush5 = AreaHelperChart2003.GetAreaBrush(chart.WallsInternal.AreaInternal, Aspose.Cells.Internal.Porting.PalDrawingUtil.GetGraphicsPathBounds(path)))
                                {
                                    PointF[] fArray11 = new PointF[] { pts[0], pts[3], pts[7], pts[4] };
                                    g.FillPolygon(brush5, fArray11);
                                }
                                path.Dispose();
                                GraphicsPath path2 = new GraphicsPath();
                                PointF[] fArray12 = new PointF[] { pts[2], pts[3], pts[7], pts[6] };
                                path2.AddPolygon(fArray12);
                                using (Brush brush6 = AreaHelperChart2003.GetAreaBrush(chart.WallsInternal.AreaInternal, Aspose.Cells.Internal.Porting.PalDrawingUtil.GetGraphicsPathBounds(path2)))
                                {
                                    PointF[] fArray13 = new PointF[] { pts[2], pts[3], pts[7], pts[6] };
                                    g.FillPolygon(brush6, fArray13);
                                }
                                path2.Dispose();
                                // Value gridlines rise along 0→4 and run across the faces through
                                // corners 3 and 2.
                                if (!chart.ValueAxisInternal.IsPlotOrderReversed)
                                {
                                    pfListPoints[0] = pts[0];
                                    pfListPoints[1] = pts[4];
                                    pfListPoints[2] = pts[3];
                                    pfListPoints[3] = pts[7];
                                    pfListPoints[4] = pts[2];
                                    pfListPoints[5] = pts[6];
                                }
                                else
                                {
                                    pfListPoints[0] = pts[4];
                                    pfListPoints[1] = pts[0];
                                    pfListPoints[2] = pts[7];
                                    pfListPoints[3] = pts[3];
                                    pfListPoints[4] = pts[6];
                                    pfListPoints[5] = pts[2];
                                }
                                RenderGridLines(g, chart.ValueAxisInternal, pfListPoints);
                                // Category gridlines are spaced along 0→1 and run through 3 and
                                // then up through 7.
                                if (!chart.CategoryAxisInternal.IsPlotOrderReversed)
                                {
                                    pfListPoints[0] = pts[0];
                                    pfListPoints[1] = pts[1];
                                    pfListPoints[2] = pts[3];
                                    pfListPoints[3] = pts[2];
                                    pfListPoints[4] = pts[7];
                                    pfListPoints[5] = pts[6];
                                }
                                else
                                {
                                    pfListPoints[0] = pts[1];
                                    pfListPoints[1] = pts[0];
                                    pfListPoints[2] = pts[2];
                                    pfListPoints[3] = pts[3];
                                    pfListPoints[4] = pts[6];
                                    pfListPoints[5] = pts[7];
                                }
                                RenderGridLines(g, chart.CategoryAxisInternal, pfListPoints);
                                // Series gridlines are spaced along 1→2, which is the depth
                                // direction of the floor in this octant.
                                if (!chart.SeriesAxisInternal.IsPlotOrderReversed)
                                {
                                    pfListPoints[0] = pts[1];
                                    pfListPoints[1] = pts[2];
                                    pfListPoints[2] = pts[0];
                                    pfListPoints[3] = pts[3];
                                    pfListPoints[4] = pts[4];
                                    pfListPoints[5] = pts[7];
                                }
                                else
                                {
                                    pfListPoints[0] = pts[2];
                                    pfListPoints[1] = pts[1];
                                    pfListPoints[2] = pts[3];
                                    pfListPoints[3] = pts[0];
                                    pfListPoints[4] = pts[7];
                                    pfListPoints[5] = pts[4];
                                }
                                RenderGridLines(g, chart.SeriesAxisInternal, pfListPoints);
                                // Floor border, then the vertical and top edges of both filled
                                // walls.
                                DrawsFloorBorder(g, chart, pts, isDisplayAxisSameAsBar);
                                g.DrawLine(pen2, pts[0], pts[4]);
                                g.DrawLine(pen2, pts[3], pts[7]);
                                g.DrawLine(pen2, pts[2], pts[6]);
                                g.DrawLine(pen2, pts[0], pts[3]);
                                g.DrawLine(pen2, pts[3], pts[2]);
                                g.DrawLine(pen2, pts[7], pts[4]);
                                g.DrawLine(pen2, pts[7], pts[6]);
                                break;
                            }
                        case 2:
                        case 3:
                            {
                                // Octants 2 and 3 fill the 0-3-7-4 and 0-1-5-4 faces. The gridline
                                // pairs are re-chosen so that each axis still steps along its own
                                // edge.
                                PointF[] fArray14 = new PointF[] { pts[0], pts[3], pts[7], pts[4] };
                                bounds = getRectFrom4Point(fArray14);
                                using (Brush brush7 = AreaHelperChart2003.GetAreaBrush(chart.WallsInternal.AreaInternal, bounds))
                                {
                                    PointF[] fArray15 = new PointF[] { pts[0], pts[3], pts[7], pts[4] };
                                    g.FillPolygon(brush7, fArray15);
                                }
                                PointF[] fArray16 = new PointF[] { pts[0], pts[1], pts[5], pts[4] };
                                bounds = getRectFrom4Point(fArray16);
                                using (Brush brush8 = AreaHelperChart2003.GetAreaBrush(chart.WallsInternal.AreaInternal, bounds))
                                {
                                    PointF[] fArray17 = new PointF[] { pts[0], pts[1], pts[5], pts[4] };
                                    g.FillPolygon(brush8, fArray17);
                                }
                                if (!chart.ValueAxisInternal.IsPlotOrderReversed)
                                {
                                    pfListPoints[0] = pts[1];
                                    pfListPoints[1] = pts[5];
                                    pfListPoints[2] = pts[0];
                                    pfListPoints[3] = pts[4];
                                    pfListPoints[4] = pts[3];
                                    pfListPoints[5] = pts[7];
                                }
                                else
                                {
                                    pfListPoints[0] = pts[5];
                                    pfListPoints[1] = pts[1];
                                    pfListPoints[2] = pts[4];
                                    pfListPoints[3] = pts[0];
                                    pfListPoints[4] = pts[7];
                                    pfListPoints[5] = pts[3];
                                }
                                RenderGridLines(g, chart.ValueAxisInternal, pfListPoints);
                                if (!chart.CategoryAxisInternal.IsPlotOrderReversed)
                                {
                                    pfListPoints[0] = pts[3];
                                    pfListPoints[1] = pts[2];
                                    pfListPoints[2] = pts[0];
                                    pfListPoints[3] = pts[1];
                                    pfListPoints[4] = pts[4];
                                    pfListPoints[5] = pts[5];
                                }
                                else
                                {
                                    pfListPoints[0] = pts[2];
                                    pfListPoints[1] = pts[3];
                                    pfListPoints[2] = pts[1];
                                    pfListPoints[3] = pts[0];
                                    pfListPoints[4] = pts[5];
                                    pfListPoints[5] = pts[4];
                                }
                                RenderGridLines(g, chart.CategoryAxisInternal, pfListPoints);
                                if (!chart.SeriesAxisInternal.IsPlotOrderReversed)
                                {
                                    pfListPoints[0] = pts[1];
                                    pfListPoints[1] = pts[2];
                                    pfListPoints[2] = pts[0];
                                    pfListPoints[3] = pts[3];
                                    pfListPoints[4] = pts[4];
                                    pfListPoints[5] = pts[7];
                                }
                                else
                                {
                                    pfListPoints[0] = pts[2];
                                    pfListPoints[1] = pts[1];
                                    pfListPoints[2] = pts[3];
                                    pfListPoints[3] = pts[0];
                                    pfListPoints[4] = pts[7];
                                    pfListPoints[5] = pts[4];
                                }
                                RenderGridLines(g, chart.SeriesAxisInternal, pfListPoints);
                                DrawsFloorBorder(g, chart, pts, isDisplayAxisSameAsBar);
                                g.DrawLine(pen2, pts[0], pts[4]);
                                g.DrawLine(pen2, pts[3], pts[7]);
                                g.DrawLine(pen2, pts[1], pts[5]);
                                g.DrawLine(pen2, pts[0], pts[3]);
                                g.DrawLine(pen2, pts[0], pts[1]);
                                g.DrawLine(pen2, pts[7], pts[4]);
                                g.DrawLine(pen2, pts[4], pts[5]);
                                break;
                            }
                        case 4:
                        case 5:
                            {
                                // Octants 4 and 5 fill the 0-1-5-4 and 1-2-6-5 faces. Value
                                // gridlines rise along 0→4 and cross both faces.
                                RectangleF ef5 = getRectFrom4Point(new PointF[] { pts[0], pts[1], pts[5], pts[4] });
                                using (Brush brush9 = AreaHelperChart2003.GetAreaBrush(chart.WallsInternal.AreaInternal, ef5))
                                {
                                    g.FillPolygon(brush9, new PointF[] { pts[0], pts[1], pts[5], pts[4] });
                                }
                                ef5 = getRectFrom4Point(new PointF[] { pts[1], pts[2], pts[6], pts[5] });
                                using (Brush brush10 = AreaHelperChart2003.GetAreaBrush(chart.WallsInternal.AreaInternal, ef5))
                                {
                                    g.FillPolygon(brush10, new PointF[] { pts[1], pts[2], pts[6], pts[5] });
                                }
                                if (!chart.ValueAxisInternal.IsPlotOrderReversed)
                                {
                                    pfListPoints[0] = pts[0];
                                    pfListPoints[1] = pts[4];
                                    pfListPoints[2] = pts[1];
                                    pfListPoints[3] = pts[5];
                                    pfListPoints[4] = pts[2];
                                    pfListPoints[5] = pts[6];
                                }
                                else
                                {
                                    pfListPoints[0] = pts[4];
                                    pfListPoints[1] = pts[0];
                                    pfListPoints[2] = pts[5];
                                    pfListPoints[3] = pts[1];
                                    pfListPoints[4] = pts[6];
                                    pfListPoints[5] = pts[2];
                                }
                                RenderGridLines(g, chart.ValueAxisInternal, pfListPoints);
                                if (!chart.CategoryAxisInternal.IsPlotOrderReversed)
                                {
                                    pfListPoints[0] = pts[3];
                                    pfListPoints[1] = pts[2];
                                    pfListPoints[2] = pts[0];
                                    pfListPoints[3] = pts[1];
                                    pfListPoints[4] = pts[4];
                                    pfListPoints[5] = pts[5];
                                }
                                else
                                {
                                    pfListPoints[0] = pts[2];
                                    pfListPoints[1] = pts[3];
                                    pfListPoints[2] = pts[1];
                                    pfListPoints[3] = pts[0];
                                    pfListPoints[4] = pts[5];
                                    pfListPoints[5] = pts[4];
                                }
                                RenderGridLines(g, chart.CategoryAxisInternal, pfListPoints);
                                if (!chart.SeriesAxisInternal.IsPlotOrderReversed)
                                {
                                    pfListPoints[0] = pts[3];
                                    pfListPoints[1] = pts[0];
                                    pfListPoints[2] = pts[2];
                                    pfListPoints[3] = pts[1];
                                    pfListPoints[4] = pts[6];
                                    pfListPoints[5] = pts[5];
                                }
                                else
                                {
                                    pfListPoints[0] = pts[0];
                                    pfListPoints[1] = pts[3];
                                    pfListPoints[2] = pts[1];
                                    pfListPoints[3] = pts[2];
                                    pfListPoints[4] = pts[5];
                                    pfListPoints[5] = pts[6];
                                }
                                RenderGridLines(g, chart.SeriesAxisInternal, pfListPoints);
                                DrawsFloorBorder(g, chart, pts, isDisplayAxisSameAsBar);
                                g.DrawLine(pen2, pts[0], pts[4]);
                                g.DrawLine(pen2, pts[1], pts[5]);
                                g.DrawLine(pen2, pts[2], pts[6]);
                                g.DrawLine(pen2, pts[0], pts[1]);
                                g.DrawLine(pen2, pts[1], pts[2]);
                                g.DrawLine(pen2, pts[4], pts[5]);
                                g.DrawLine(pen2, pts[5], pts[6]);
                                break;
                            }
                        case 6:
                        case 7:
                            {
                                // Octants 6 and 7 fill the 1-2-6-5 and 2-3-7-6 faces. Value
                                // gridlines rise from corner 3.
                                PointF[] fArray18 = new PointF[] { pts[1], pts[2], pts[6], pts[5] };
                                bounds = getRectFrom4Point(fArray18);
                                using (Brush brush11 = AreaHelperChart2003.GetAreaBrush(chart.WallsInternal.AreaInternal, bounds))
                                {
                                    PointF[] fArray19 = new PointF[] { pts[1], pts[2], pts[6], pts[5] };
                                    g.FillPolygon(brush11, fArray19);
                                }
                                PointF[] fArray20 = new PointF[] { pts[2], pts[3], pts[7], pts[6] };
                                bounds = getRectFrom4Point(fArray20);
                                using (Brush brush12 = AreaHelperChart2003.GetAreaBrush(chart.WallsInternal.AreaInternal, bounds))
                                {
                                    PointF[] fArray21 = new PointF[] { pts[2], pts[3], pts[7], pts[6] };
                                    g.FillPolygon(brush12, fArray21);
                                }
                                if (!chart.ValueAxisInternal.IsPlotOrderReversed)
                                {
                                    pfListPoints[0] = pts[3];
                                    pfListPoints[1] = pts[7];
                                    pfListPoints[2] = pts[2];
                                    pfListPoints[3] = pts[6];
                                    pfListPoints[4] = pts[1];
                                    pfListPoints[5] = pts[5];
                                }
                                else
                                {
                                    pfListPoints[0] = pts[7];
                                    pfListPoints[1] = pts[3];
                                    pfListPoints[2] = pts[6];
                                    pfListPoints[3] = pts[2];
                                    pfListPoints[4] = pts[5];
                                    pfListPoints[5] = pts[1];
                                }
                                RenderGridLines(g, chart.ValueAxisInternal, pfListPoints);
                                if (!chart.CategoryAxisInternal.IsPlotOrderReversed)
                                {
                                    pfListPoints[0] = pts[0];
                                    pfListPoints[1] = pts[1];
                                    pfListPoints[2] = pts[3];
                                    pfListPoints[3] = pts[2];
                                    pfListPoints[4] = pts[7];
                                    pfListPoints[5] = pts[6];
                                }
                                else
                                {
                                    pfListPoints[0] = pts[1];
                                    pfListPoints[1] = pts[0];
                                    pfListPoints[2] = pts[2];
                                    pfListPoints[3] = pts[3];
                                    pfListPoints[4] = pts[6];
                                    pfListPoints[5] = pts[7];
                                }
                                RenderGridLines(g, chart.CategoryAxisInternal, pfListPoints);
                                if (!chart.SeriesAxisInternal.IsPlotOrderReversed)
                                {
                                    pfListPoints[0] = pts[3];
                                    pfListPoints[1] = pts[0];
                                    pfListPoints[2] = pts[2];
                                    pfListPoints[3] = pts[1];
                                    pfListPoints[4] = pts[6];
                                    pfListPoints[5] = pts[5];
                                }
                                else
                                {
                                    pfListPoints[0] = pts[0];
                                    pfListPoints[1] = pts[3];
                                    pfListPoints[2] = pts[1];
                                    pfListPoints[3] = pts[2];
                                    pfListPoints[4] = pts[5];
                                    pfListPoints[5] = pts[6];
                                }
                                RenderGridLines(g, chart.SeriesAxisInternal, pfListPoints);
                                DrawsFloorBorder(g, chart, pts, isDisplayAxisSameAsBar);
                                g.DrawLine(pen2, pts[3], pts[7]);
                                g.DrawLine(pen2, pts[1], pts[5]);
                                g.DrawLine(pen2, pts[2], pts[6]);
                                g.DrawLine(pen2, pts[2], pts[3]);
                                g.DrawLine(pen2, pts[1], pts[2]);
                                g.DrawLine(pen2, pts[6], pts[7]);
                                g.DrawLine(pen2, pts[5], pts[6]);
                            }
                            break;
                    }
                }
            }
            // Distance in pixels from the walls' edge to the point where the value axis crosses.
            // Zero means no extra category axis line is drawn.
            int axisHeight = GetAxisHeight(chart.ValueAxisInternal, isDisplayAxisSameAsBar);
            if (axisHeight != 0)
            {
                PointF[] apexPointsOfXAxis = Chart3DHelperChart2003.GetApexPointsOfXAxis(chart);
                if (isDisplayAxisSameAsBar)
                {
                    // Bar layout: a line one wall height long, shifted right by that distance from
                    // entry 2 of the apex points.
                    LineHelperChart2003.RenderLine(g, apexPointsOfXAxis[2].X + axisHeight, apexPointsOfXAxis[2].Y, apexPointsOfXAxis[2].X + axisHeight, apexPointsOfXAxis[2].Y - chart.WallsInternal.Height, (LineRender) chart.CategoryAxisInternal.AxisLineInternal);
                }
                else
                {
                    // Default layout: a line from apex entry 2 to entry 3, raised by that
                    // distance.
                    LineHelperChart2003.RenderLine(g, apexPointsOfXAxis[2].X, apexPointsOfXAxis[2].Y - axisHeight, apexPointsOfXAxis[3].X, apexPointsOfXAxis[3].Y - axisHeight, (LineRender) chart.CategoryAxisInternal.AxisLineInternal);
                }
            }
        }

        /// <summary>
        /// Outlines the floor with the floor's own border pen, and only for positive elevation;
        /// otherwise the floor is not visible from above. The quad matches the floor that was
        /// filled: 0-3-7-4 in the bar layout, 0-1-2-3 otherwise.
        /// </summary>
        private static void DrawsFloorBorder(AbstractGraphics g, ChartRender2003 chart, PointF[] points, bool isDisplayAxisSameAsBar)
        {
            using (Aspose.Cells.Internal.Rendering.GarmenixPen pen = LineHelperChart2003.GetLinePen(chart.FloorInternal.BorderInternal))
            {
                if (chart.Elevation > 0)
                {
                    if (isDisplayAxisSameAsBar)
                    {
                        g.DrawLine(pen, points[0], points[3]);
                        g.DrawLine(pen, points[3], points[7]);
                        g.DrawLine(pen, points[7], points[4]);
                        g.DrawLine(pen, points[4], points[0]);
                    }
                    else
                    {
                        g.DrawLine(pen, points[0], points[1]);
                        g.DrawLine(pen, points[1], points[2]);
                        g.DrawLine(pen, points[2], points[3]);
                        g.DrawLine(pen, points[3], points[0]);
                    }
                }
            }
        }

        /// <summary>
        /// Draws major then minor gridlines for one axis across two wall faces, using the six-point
        /// layout built by the caller. A position's offset from the minimum, multiplied by the
        /// per-unit step along points[0]→points[1], shifts corners 0, 2 and 4. The two segments
        /// 0'→2' and 2'→4' are then drawn.
        /// </summary>
        private static void RenderGridLines(AbstractGraphics g, AxisRender2003 axis, PointF[] points)
        {
            double num3;
            ChartRender2003 chart = axis.Chart;
            TimeUnitChart baseUnitScale = axis.BaseUnitScale;
            // Logarithmic axes are converted by GetLogValue before any spacing is worked out, so
            // gridlines are evenly spaced in log units.
            double logValue = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.MaxValue) : axis.MaxValue;
            double num2 = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.MinValue) : axis.MinValue;
            double num6 = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.MajorUnit) : axis.MajorUnit;
            double num8 = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.MinorUnit) : axis.MinorUnit;
            // Span of the axis in units: the base-unit count + 1 for a time-scale category axis,
            // otherwise max − min.
            if ((axis.AxisType == AxisTypeChart.Category) && (axis.CategoryType == CategoryTypeChart.TimeScale))
            {
                num3 = AxisHelperChart2003.GetCountOfbaseUnit(baseUnitScale, (int) logValue, (int) num2, chart.IsDate1904) + 1;
            }
            else
            {
                num3 = logValue - num2;
            }
            // Per-unit screen step. For example, points[0] (0, 200) and points[1] (0, 0) over span
            // 100 give (0, −2).
            double num4 = (points[1].X - points[0].X) / num3;
            double num5 = (points[1].Y - points[0].Y) / num3;
            // A major unit of zero or less skips major lines. In the non-time path this also means
            // every pass moves the position forward.
            if (axis.MajorGridLinesInternal.IsVisible && (num6 > 0.0))
            {
                double num24;
                if ((axis.AxisType == AxisTypeChart.Category) && (axis.CategoryType == CategoryTypeChart.TimeScale))
                {
                    num24 = AxisHelperChart2003.GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int) num6, (int) num2, chart.IsDate1904);
                }
                else
                {
                    // The first line is one unit past the minimum, so no line is drawn at the
                    // minimum itself. With min 0, max 100 and unit 25, lines fall at 25, 50, 75
                    // and 100, at Y 150, 100, 50 and 0 in the example above.
                    num24 = num2 + num6;
                }
                // Working copies of the three corners. Each is overwritten on every pass from the
                // fixed originals, so offsets never accumulate.
                PointF pointf = UtilDrawing.DeepClone(points[0]);
                PointF pointf2 = UtilDrawing.DeepClone(points[2]);
                PointF pointf3 = UtilDrawing.DeepClone(points[4]);
                // Inclusive upper bound: a line lands on the maximum when the units divide evenly.
                while ((num24 <= logValue) || (((axis.AxisType == AxisTypeChart.Category) && (axis.CategoryType == CategoryTypeChart.TimeScale)) && (num24 <= logValue)))
                {
                    double num30;
                    if ((axis.AxisType == AxisTypeChart.Category) && (axis.CategoryType == CategoryTypeChart.TimeScale))
                    {
                        // On a time scale the offset is counted in base units from the minimum, so
                        // uneven steps such as months still map onto the evenly spaced step.
                        num30 = AxisHelperChart2003.GetCountOfbaseUnit(baseUnitScale, (int) num24, (int) num2, chart.IsDate1904);
                    }
                    else
                    {
                        num30 = num24 - num2;
                    }
                    pointf.X = points[0].X + ((float) (num4 * num30));
                    pointf.Y = points[0].Y + ((float) (num5 * num30));
                    pointf2.X = points[2].X + ((float) (num4 * num30));
                    pointf2.Y = points[2].Y + ((float) (num5 * num30));
                    pointf3.X = points[4].X + ((float) (num4 * num30));
                    pointf3.Y = points[4].Y + ((float) (num5 * num30));
                    LineHelperChart2003.RenderLine(g, pointf, pointf2, (LineRender) axis.MajorGridLinesInternal);
                    LineHelperChart2003.RenderLine(g, pointf2, pointf3, (LineRender) axis.MajorGridLinesInternal);
                    if ((axis.AxisType == AxisTypeChart.Category) && (axis.CategoryType == CategoryTypeChart.TimeScale))
                    {
                        num24 = AxisHelperChart2003.GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int) num6, (int) num24, chart.IsDate1904);
                    }
                    else
                    {
                        num24 += num6;
                    }
                }
            }
            // Minor lines follow the same rules with the minor unit. They are drawn after the
            // major lines, so any minor line on the same spot paints over the major one.
            if (axis.MinorGridLinesInternal.IsVisible && (num8 > 0.0))
            {
                double num25;
                if ((axis.AxisType == AxisTypeChart.Category) && (axis.CategoryType == CategoryTypeChart.TimeScale))
                {
                    // The time-scale path steps by axis.MinorUnit as stored, not by the
                    // log-converted value used in the other path.
                    num25 = AxisHelperChart2003.GetNextScale(axis.BaseUnitScale, axis.MinorUnitScale, (int) axis.MinorUnit, (int) num2, chart.IsDate1904);
                }
                else
                {
                    num25 = num2 + num8;
                }
                PointF pointf4 = UtilDrawing.DeepClone(points[0]);
                PointF pointf5 = UtilDrawing.DeepClone(points[2]);
                PointF pointf6 = UtilDrawing.DeepClone(points[4]);
                while ((num25 <= logValue) || (((axis.AxisType == AxisTypeChart.Category) && (axis.CategoryType == CategoryTypeChart.TimeScale)) && (num25 <= logValue)))
                {
                    double num31;
                    if ((axis.AxisType == AxisTypeChart.Category) && (axis.CategoryType == CategoryTypeChart.TimeScale))
                    {
                        num31 = AxisHelperChart2003.GetCountOfbaseUnit(baseUnitScale, (int) num25, (int) num2, chart.IsDate1904);
                    }
                    else
                    {
                        num31 = num25 - num2;
                    }
                    pointf4.X = points[0].X + ((float) (num4 * num31));
                    pointf4.Y = points[0].Y + ((float) (num5 * num31));
                    pointf5.X = points[2].X + ((float) (num4 * num31));
                    pointf5.Y = points[2].Y + ((float) (num5 * num31));
                    pointf6.X = points[4].X + ((float) (num4 * num31));
                    pointf6.Y = points[4].Y + ((float) (num5 * num31));
                    LineHelperChart2003.RenderLine(g, pointf4, pointf5, (LineRender) axis.MinorGridLinesInternal);
                    LineHelperChart2003.RenderLine(g, pointf5, pointf6, (LineRender) axis.MinorGridLinesInternal);
                    if ((axis.AxisType == AxisTypeChart.Category) && (axis.CategoryType == CategoryTypeChart.TimeScale))
                    {
                        num25 = AxisHelperChart2003.GetNextScale(axis.BaseUnitScale, axis.MinorUnitScale, (int) axis.MinorUnit, (int) num25, axis.Chart.IsDate1904);
                    }
                    else
                    {
                        num25 += num8;
                    }
                }
            }
        }

        /// <summary>
        /// Converts CrossAt into pixels along the wall: (CrossAt − min)/(max − min) × length, or
        /// (max − CrossAt)/(max − min) × length when plot order is reversed. The length is the wall
        /// height, or the width when isDisplayAxisSameAsBar. Example: min 0, max 100, CrossAt 25
        /// and height 200 give 50, or 150 reversed.
        /// </summary>
        private static int GetAxisHeight(AxisRender2003 axis, bool isDisplayAxisSameAsBar)
        {
            ChartRender2003 chart = axis.Chart;
            // All three values go through the same log conversion, so the crossing fraction is
            // taken in the axis's own scale.
            double num = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.CrossAt) : axis.CrossAt;
            double logValue = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.MaxValue) : axis.MaxValue;
            double num2 = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.MinValue) : axis.MinValue;
            if (axis.IsPlotOrderReversed)
            {
                num = logValue - num;
            }
            else
            {
                num -= num2;
            }
            float num5 = chart.WallsInternal.Height;
            if (isDisplayAxisSameAsBar)
            {
                num5 = chart.WallsInternal.Width;
            }
            // The cast truncates toward zero, so a crossing point less than one pixel from the
            // edge gives 0 and no line is drawn.
            return (int) ((num / (logValue - num2)) * num5);
        }

        /// <summary>
        /// Only the two 3-D pie types have no floor or walls; both public entry points check this
        /// first.
        /// </summary>
        private static bool IsNotShownWalls(ChartRender2003 chart)
        {
            switch (chart.Type)
            {
                case ChartTypeChart.Pie3D:
                case ChartTypeChart.Pie3DExploded:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True for the types with a separate depth (series) axis: Area3D, Line3D and the four
        /// plain 3-D column shapes. AdjustWalls then gives each series its own depth row.
        /// </summary>
        internal static bool IsHasSeriesAxis(ChartRender2003 chart)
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
            }
            return false;
        }

        /// <summary>
        /// Bounding rectangle of the given points, used only to size fill brushes for wall and
        /// floor faces. The variables named height and width actually hold the minimum and maximum
        /// Y.
        /// </summary>
        private static RectangleF getRectFrom4Point(PointF[] points)
        {
            // Minimums start near int.MaxValue so the first point always replaces them; maximums
            // start at 0.
            float height = 2.1474836e+09f;
            float width = 0f;
            float x = 2.1474836e+09f;
            float right = 0f;
            for (int i = 0; i < points.Length; i++)
            {
                PointF tf = points[i];
                if (tf.X < x)
                {
                    x = tf.X;
                }
                if (tf.X > right)
                {
                    right = tf.X;
                }
                if (tf.Y < height)
                {
                    height = tf.Y;
                }
                if (tf.Y > width)
                {
                    width = tf.Y;
                }
            }
            // Each value is cast to int, so coordinates truncate toward zero: a left edge of 10.7
            // becomes 10, and a width of 19.5 becomes 19.
            return new RectangleF((float)(int)x, (float)(int)height, (float)(int)(right - x), (float)(int)(width - height));
        }
    }
}
