/*
 * Renders 3D chart columns either as flat-sided boxes or as smooth rounded bodies built from
 * elliptical rings of points. The box path takes eight corner points, outlines them, then paints
 * two side faces and a cap chosen by chart Rotation and Elevation. The smooth path samples a
 * bottom ring and a top ring into tables keyed by whole degrees 0–360, copies keys 0–359 onto the
 * chart point, and passes both tables to RenderSmoothShape3DByPoints. That method paints side
 * strips between the rings, then the cap, half arc and outline. GetMaxMinXPoint finds each ring's
 * minimum-X and maximum-X points, which bound the strip sweep and anchor the silhouette lines, and
 * DrawHalfArc strokes the ring points between two angles.
 */
using System.Drawing;
using System.Collections;
using System.Drawing.Drawing2D;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal.Rendering;
using System;
namespace Aspose.Cells.Rendering
{	
	using Aspose.Cells.Rendering;
	internal partial struct ColumnHelperChart2003
	{
        /// <summary>
        /// Draws a box from corner points. Points 0–3 form one quad, points 4–7 form the matching
        /// quad, and an edge joins point n to point n+4. The caller must supply at least four
        /// points, and eight whenever height is non-zero. A height of zero draws only the first
        /// quad as a flat filled shape.
        /// </summary>
        private static void RenderlaneShape3DByPoints(AbstractGraphics g, ChartRender2003 chart, ChartPointRender2003 chartPoint, System.Drawing.PointF[] points, float height)
        {
            AreaRender2003 area = chartPoint.AreaInternal;
            // One border pen serves every outline below and is disposed when the method ends. Its
            // alpha decides whether the faces get a separate edge stroke.
            using (GarmenixPen pen = LineHelperChart2003.GetLinePen(chartPoint.BorderInternal))
            {
                // The first quad's four edges are drawn in every case, before any fill.
                g.DrawLine(pen, points[0], points[1]);
                g.DrawLine(pen, points[1], points[2]);
                g.DrawLine(pen, points[2], points[3]);
                g.DrawLine(pen, points[0], points[3]);
                // The second quad's edges and the four connecting edges are drawn only when height
                // is non-zero.
                if (height != 0)
                {
                    g.DrawLine(pen, points[4], points[5]);
                    g.DrawLine(pen, points[5], points[6]);
                    g.DrawLine(pen, points[6], points[7]);
                    g.DrawLine(pen, points[4], points[7]);
                    g.DrawLine(pen, points[0], points[4]);
                    g.DrawLine(pen, points[1], points[5]);
                    g.DrawLine(pen, points[2], points[6]);
                    g.DrawLine(pen, points[3], points[7]);
                }
                
                // Side faces are named by their corners: A = 0-1-5-4, B = 1-2-6-5, C = 2-3-7-6, D
                // = 3-0-4-7. Each 45-degree band of Rotation picks two adjacent faces. The first
                // face is filled with the two-argument brush and the second with factor .5, and
                // both are outlined afterwards. A Rotation above 360 matches no band, so no side
                // face is painted.
                if (height != 0)
                {
                    // This first band takes every Rotation up to 45, negatives included, plus
                    // exactly 360. Example: Rotation 30 fills face A plain and face B with .5,
                    // while Rotation 60 falls to the next band and swaps those two factors.
                    if (chart.Rotation <= 45 || chart.Rotation == 360)
                    {
                        GraphicsPath p = new GraphicsPath();
                        p.AddPolygon(new PointF[] { points[0], points[1], points[5], points[4] });

                        using (Brush b = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(p)))
                        {
                            // A fully transparent border skips the outline pass below. In that
                            // case the edge shared by this band's two faces (here 1–5) is stroked
                            // first, with a pen made from the face brush, and then the face is
                            // filled.
                            if (pen.Color.A == 0)
                            {
                                using (GarmenixPen aPen = new GarmenixPen(b))
                                {
                                    g.DrawLine(aPen, points[1].X, points[1].Y, points[5].X, points[5].Y);
                                }
                            }
                            g.FillPath(b, p);
                        }

                        GraphicsPath p2 = new GraphicsPath();
                        p2.AddPolygon(new PointF[] { points[1], points[2], points[6], points[5] });

                        using (Brush b2 = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(p2), .5f))
                        {
                            g.FillPath(b2, p2);
                        }
                        // Outlines come only after both fills, so neither fill can paint over
                        // them.
                        if (pen.Color.A != 0)
                        {
                            g.DrawPath(pen, p);
                            g.DrawPath(pen, p2);
                        }
                    }
                    else if (chart.Rotation > 45 && (chart.Rotation <= 90))
                    {
                        GraphicsPath p2 = new GraphicsPath();
                        p2.AddPolygon(new PointF[] { points[1], points[2], points[6], points[5] });

                        using (Brush b = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(p2)))
                        {
                            if (pen.Color.A == 0)
                            {
                                using (GarmenixPen aPen = new GarmenixPen(b))
                                {
                                    g.DrawLine(aPen, points[1].X, points[1].Y, points[5].X, points[5].Y);
                                }
                            }
                            g.FillPath(b, p2);
                        }

                        GraphicsPath p = new GraphicsPath();
                        p.AddPolygon(new PointF[] { points[0], points[1], points[5], points[4] });

                        using (Brush b2 = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(p), .5f))
                        {
                            g.FillPath(b2, p);
                        }
                        if (pen.Color.A != 0)
                        {
                            g.DrawPath(pen, p2);
                            g.DrawPath(pen, p);
                        }
                    }
                    else if (chart.Rotation > 90 && (chart.Rotation <= 135))
                    {
                        // From 90 to 135 the pair moves to faces B and C, and the edge stroked
                        // under a transparent border becomes 2–6.
                        GraphicsPath p = new GraphicsPath();
                        p.AddPolygon(new PointF[] { points[1], points[2], points[6], points[5] });
                        using (Brush b = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(p)))
                        {
                            if (pen.Color.A == 0)
                            {
                                using (GarmenixPen aPen = new GarmenixPen(b))
                                {
                                    g.DrawLine(aPen, points[2].X, points[2].Y, points[6].X, points[6].Y);
                                }
                            }
                            g.FillPath(b, p);
                        }

                        GraphicsPath p2 = new GraphicsPath();
                        p2.AddPolygon(new PointF[] { points[2], points[3], points[7], points[6] });
                        using (Brush b2 = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(p2), .5f))
                        {
                            g.FillPath(b2, p2);
                        }
                        if (pen.Color.A != 0)
                        {
                            g.DrawPath(pen, p);
                            g.DrawPath(pen, p2);
                        }
                    }
                    else if (chart.Rotation > 135 && (chart.Rotation <= 180))
                    {
                        // From 135 to 180 face C is filled plain and face B gets .5, still sharing
                        // edge 2–6.
                        GraphicsPath p = new GraphicsPath();
                        p.AddPolygon(new PointF[] { points[2], points[3], points[7], points[6] });

                        using (Brush b = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(p)))
                        {
                            if (pen.Color.A == 0)
                            {
                                using (GarmenixPen aPen = new GarmenixPen(b))
                                {
                                    g.DrawLine(aPen, points[2].X, points[2].Y, points[6].X, points[6].Y);
                                }
                            }
                            g.FillPath(b, p);
                        }

                        GraphicsPath p2 = new GraphicsPath();
                        p2.AddPolygon(new PointF[] { points[1], points[2], points[6], points[5] });

                        using (Brush b2 = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(p2), .5f))
                        {
                            g.FillPath(b2, p2);
                        }
                        if (pen.Color.A != 0)
                        {
                            g.DrawPath(pen, p);
                            g.DrawPath(pen, p2);
                        }
                    }
                    else if (chart.Rotation > 180 && (chart.Rotation <= 225))
                    {
                        // From 180 to 225 faces C and D are used, C plain, and the shared edge is
                        // 3–7.
                        GraphicsPath p = new GraphicsPath();
                        p.AddPolygon(new PointF[] { points[2], points[3], points[7], points[6] });

                        using (Brush b = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(p)))
                        {
                            if (pen.Color.A == 0)
                            {
                                using (GarmenixPen aPen = new GarmenixPen(b))
                                {
                                    g.DrawLine(aPen, points[3].X, points[3].Y, points[7].X, points[7].Y);
                                }
                            }
                            g.FillPath(b, p);
                        }

                        GraphicsPath p2 = new GraphicsPath();
                        p2.AddPolygon(new PointF[] { points[3], points[0], points[4], points[7] });

                        using (Brush b2 = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(p2), .5f))
                        {
                            g.FillPath(b2, p2);
                        }
                        if (pen.Color.A != 0)
                        {
                            g.DrawPath(pen, p);
                            g.DrawPath(pen, p2);
                        }
                    }
                    else if (chart.Rotation > 225 && (chart.Rotation <= 270))
                    {
                        // From 225 to 270 face D is plain and face C gets .5, sharing edge 3–7.
                        GraphicsPath p = new GraphicsPath();
                        p.AddPolygon(new PointF[] { points[3], points[0], points[4], points[7] });

                        using (Brush b = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(p)))
                        {
                            if (pen.Color.A == 0)
                            {
                                using (GarmenixPen aPen = new GarmenixPen(b))
                                {
                                    g.DrawLine(aPen, points[3].X, points[3].Y, points[7].X, points[7].Y);
                                }
                            }
                            g.FillPath(b, p);
                        }

                        GraphicsPath p2 = new GraphicsPath();
                        p2.AddPolygon(new PointF[] { points[2], points[3], points[7], points[6] });

                        using (Brush b2 = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(p2), .5f))
                        {
                            g.FillPath(b2, p2);
                        }
                        if (pen.Color.A != 0)
                        {
                            g.DrawPath(pen, p);
                            g.DrawPath(pen, p2);
                        }
                    }
                    else if (chart.Rotation > 270 && (chart.Rotation <= 315))
                    {
                        // From 270 to 315 face D is plain and face A gets .5, sharing edge 0–4.
                        GraphicsPath p = new GraphicsPath();
                        p.AddPolygon(new PointF[] { points[3], points[0], points[4], points[7] });

                        using (Brush b = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(p)))
                        {
                            if (pen.Color.A == 0)
                            {
                                using (GarmenixPen aPen = new GarmenixPen(b))
                                {
                                    g.DrawLine(aPen, points[0].X, points[0].Y, points[4].X, points[4].Y);
                                }
                            }
                            g.FillPath(b, p);
                        }

                        GraphicsPath p2 = new GraphicsPath();
                        p2.AddPolygon(new PointF[] { points[0], points[1], points[5], points[4] });

                        using (Brush b2 = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(p2), .5f))
                        {
                            g.FillPath(b2, p2);
                        }
                        if (pen.Color.A != 0)
                        {
                            g.DrawPath(pen, p);
                            g.DrawPath(pen, p2);
                        }

                    }
                    else if (chart.Rotation > 315 && chart.Rotation < 360)
                    {
                        // This last band stops below 360 because exactly 360 was already taken by
                        // the first branch.
                        GraphicsPath p = new GraphicsPath();
                        p.AddPolygon(new PointF[] { points[0], points[1], points[5], points[4] });

                        using (Brush b = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(p)))
                        {
                            if (pen.Color.A == 0)
                            {
                                using (GarmenixPen aPen = new GarmenixPen(b))
                                {
                                    g.DrawLine(aPen, points[0].X, points[0].Y, points[4].X, points[4].Y);
                                }
                            }
                            g.FillPath(b, p);
                        }

                        GraphicsPath p2 = new GraphicsPath();
                        p2.AddPolygon(new PointF[] { points[3], points[0], points[4], points[7] });

                        using (Brush b2 = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(p2), .5f))
                        {
                            g.FillPath(b2, p2);
                        }
                        if (pen.Color.A != 0)
                        {
                            g.DrawPath(pen, p);
                            g.DrawPath(pen, p2);
                        }
                    }
                    
                    // The cap depends on the signs of Elevation and height; inside this block
                    // height is non-zero, so height <= 0 means negative. For positive Elevation, a
                    // negative height fills quad 4–7 with factor 2/3 and a positive height fills
                    // quad 0–3 with factor 0. For negative Elevation these choices swap. An
                    // Elevation of exactly 0 paints no cap.
                    if (chart.Elevation > 0)
                    {
                        if (height <= 0)
                        {
                            GraphicsPath p = new GraphicsPath();
                            p.AddPolygon(new PointF[] { points[4], points[5], points[6], points[7] });

                            using (Brush b = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(p), 2.0f / 3.0f))
                            {
                                g.FillPath(b, p);
                            }
                            g.DrawPath(pen, p);
                        }
                        else
                        {
                            GraphicsPath p = new GraphicsPath();
                            p.AddPolygon(new PointF[] { points[0], points[1], points[2], points[3] });

                            using (Brush b = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(p), 0f))
                            {
                                g.FillPath(b, p);
                            }
                            g.DrawPath(pen, p);
                        }
                    }
                    else if (chart.Elevation < 0)
                    {
                        if (height <= 0)
                        {
                            GraphicsPath p = new GraphicsPath();
                            p.AddPolygon(new PointF[] { points[0], points[1], points[2], points[3] });

                            using (Brush b = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(p), 0f))
                            {
                                g.FillPath(b, p);
                            }
                            g.DrawPath(pen, p);
                        }
                        else
                        {
                            GraphicsPath p = new GraphicsPath();
                            p.AddPolygon(new PointF[] { points[4], points[5], points[6], points[7] });

                            using (Brush b = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(p), 2.0f / 3.0f))
                            {
                                g.FillPath(b, p);
                            }
                            g.DrawPath(pen, p);
                        }
                    }
                }
                else
                {
                    // Flat case with height 0: only quad 0–3 is used. It is filled with factor 2/3
                    // for positive Elevation and with 0 otherwise, zero Elevation included, then
                    // outlined.
                    GraphicsPath p = new GraphicsPath();
                    p.AddPolygon(new PointF[] { points[0], points[1], points[2], points[3] });
                    Brush b;
                    if (chart.Elevation > 0)
                    {
                        b = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(p), 2.0f / 3.0f);
                    }
                    else
                    {
                        b = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(p), 0f);
                    }
                    
                    g.FillPath(b, p);
                    // This brush sits outside a using block, so it is disposed by hand after the
                    // fill and before the outline.
                    if (b != null)
                        b.Dispose();
                    g.DrawPath(pen, p);
                }
            }
        }
		

		/// <summary>
		/// Samples a smooth column's bottom and top rings at every whole degree, records them on
		/// the chart point, and renders the shape. Each pass i from 0 to 180 computes one x on a
		/// circle of diameter shapeWidth × paraBottom (or × paraTop) around xCenter. That x serves
		/// two keys, i and 360 - i, which share the depth y = wallsDepth · sin(i). The two keys
		/// differ only in the last argument passed to GetOneColumn3DPoint.
		/// </summary>
		private static void RenderSmoothShape3D( AbstractGraphics g, ChartPointRender2003 chartPoint, 
		    ChartRender2003 chart, float valsaVo, float shapeWidth, float wallsDepth, float categoryAxisY, float height, float paraTop, float paraBottom)
		{
			float z;
			// z is twice the distance from each ring point's x to the walls' xCenter. Which side
			// of wallX the point lies on selects argument pair 0/3 or pair 1/2.
			float wallX = chart.WallsInternal.xCenter;
            SeriesRender2003 series = chartPoint.ChartPoints.ASeries;
            // Both tables are keyed by boxed int degrees, and the ContainsKey guards below keep
            // the first value stored for a key.
            Hashtable htPointBottom = new Hashtable();
            Hashtable htPointTop = new Hashtable();
            // Example: valsaVo 10 and shapeWidth 20 give xCenter 20, so with paraBottom 1 the
            // bottom ring spans x from 10 to 30.
            float xCenter = valsaVo + shapeWidth / 2;
            // Keys i and 360 - i together cover 0 to 360, so each table ends with 361 entries. At
            // i = 0 the keys 0 and 360 are distinct and both are added. At i = 180 both keys are
            // 180, so only the 360 - i entry, with argument 0 or 1, is stored.
            for (int i = 0; i <= 180; i++)
            {
                double angle = i * Math.PI / 180;
                float y = (float)(wallsDepth * Math.Sin(angle));
                float x = (float)(xCenter + shapeWidth * paraBottom / 2 * Math.Cos(angle));
                // Worked example with wallX 25 and the ring above. At i = 0, x = 30 > 25, so z =
                // 10, key 360 gets argument 1 and key 0 gets argument 2. At i = 90, x = 20 ≤ 25,
                // so z = 10 again, key 270 gets argument 0 and key 90 gets argument 3.
                if (x <= wallX)
                {
                    z = 2 * (wallX - x);
                    if (!htPointBottom.ContainsKey(360 - i))
                        htPointBottom.Add(360 - i, GetOneColumn3DPoint(chart, categoryAxisY, z, y * paraBottom, 0));
                    if (!htPointBottom.ContainsKey(i))
                        htPointBottom.Add(i, GetOneColumn3DPoint(chart, categoryAxisY, z, y * paraBottom, 3));
                }
                else
                {
                    z = 2 * (x - wallX);
                    if (!htPointBottom.ContainsKey(360 - i))
                        htPointBottom.Add(360 - i, GetOneColumn3DPoint(chart, categoryAxisY, z, y * paraBottom, 1));
                    if (!htPointBottom.ContainsKey(i))
                        htPointBottom.Add(i, GetOneColumn3DPoint(chart, categoryAxisY, z, y * paraBottom, 2));
                }

                // The top ring repeats the bottom computation with paraTop scaling both radius and
                // depth. It then shifts each point's Y by height, so a height of 0 adds no shift.
                x = (float)(xCenter + shapeWidth * paraTop / 2 * Math.Cos(angle));
                if (x <= wallX)
                {
                    z = 2 * (wallX - x);
                    if (!htPointTop.ContainsKey(360 - i))
                    {
                        PointF p = GetOneColumn3DPoint(chart, categoryAxisY, z, y * paraTop, 0);
                        p.Y += height;
                        htPointTop.Add(360 - i, p);
                    }
                    if (!htPointTop.ContainsKey(i))
                    {
                        PointF p = GetOneColumn3DPoint(chart, categoryAxisY, z, y * paraTop, 3);
                        p.Y += height;
                        htPointTop.Add(i, p);
                    }
                }
                else
                {
                    z = 2 * (x - wallX);
                    if (!htPointTop.ContainsKey(360 - i))
                    {
                        PointF p = GetOneColumn3DPoint(chart, categoryAxisY, z, y * paraTop, 1);
                        p.Y += height;
                        htPointTop.Add(360 - i, p);
                    }
                    if (!htPointTop.ContainsKey(i))
                    {
                        PointF p = GetOneColumn3DPoint(chart, categoryAxisY, z, y * paraTop, 2);
                        p.Y += height;
                        htPointTop.Add(i, p);
                    }
                }
            }
            // Key 360 is not copied, so each list gains exactly 360 points in key order 0–359. The
            // tables themselves, key 360 included, go on to the renderer.
            for (int i = 0; i < 360; i++)
            {
                chartPoint.BottomPoints.Add(htPointBottom[i]);
                chartPoint.TopPoints.Add(htPointTop[i]);
            }
           
            // The side strips cover the sweep from 180 to 360 degrees; the renderer shifts both
            // ends by chart Rotation.
            RenderSmoothShape3DByPoints(g, chartPoint,htPointBottom, htPointTop, height, 180, 360);
		}
        /// <summary>
        /// Computes one point at a given angle in degrees, using the same x and argument-choice
        /// rules as RenderSmoothShape3D. The radius is shapeWidth / 2 with no para scaling on x.
        /// The incoming wallsDepth is replaced by that radius times the sine of the angle, then
        /// scaled by paraBottom.
        /// </summary>
        private static PointF GetOneElipsePoint(AbstractGraphics g, ChartPointRender2003 chartPoint,
            ChartRender2003 chart, float valsaVo, float shapeWidth, float wallsDepth, float categoryAxisY,
            float height, float paraTop, float paraBottom, double angle)
        {
            float z;
            float wallX = chart.WallsInternal.xCenter;
            float xCenter = valsaVo + shapeWidth / 2;
            double r = angle*Math.PI / 180;
            wallsDepth = (float)((shapeWidth/2) * Math.Sin(r));
            float x = (float)(xCenter + (shapeWidth / 2) * Math.Cos(r));
            if (x <= wallX)
            {
                z = 2 * (wallX - x);
                
                // Angles from 180 to 360 inclusive take argument 0 or 1, matching the 360 - i keys
                // of RenderSmoothShape3D. In that range the sine, and so the depth passed on, is
                // zero or negative. Example: angle 270 gives depth -shapeWidth/2 · paraBottom,
                // with x equal to xCenter up to rounding.
                if (angle >= 180 && angle <= 360)
                    return GetOneColumn3DPoint(chart, categoryAxisY, z, wallsDepth * paraBottom, 0);
                else
                    return GetOneColumn3DPoint(chart, categoryAxisY, z, wallsDepth * paraBottom, 3);
            }
            else
            {
                z = 2 * (x - wallX);
              
                if (angle >= 180 && angle <= 360)
                    return GetOneColumn3DPoint(chart, categoryAxisY, z, wallsDepth * paraBottom, 1);
                else

                    return GetOneColumn3DPoint(chart, categoryAxisY, z, wallsDepth * paraBottom, 2);
            }
        }

        /// <summary>
        /// Paints a smooth column from two ring tables holding PointF values under integer keys 0
        /// to 360. When height is non-zero, narrow quads between matching bottom and top points are
        /// painted across the sweep from startAngle to endAngle, both shifted by chart Rotation.
        /// After that, the cap, half arc and silhouette lines are drawn with the border pen.
        /// </summary>
        private static void RenderSmoothShape3DByPoints(AbstractGraphics g, ChartPointRender2003 chartPoint, Hashtable htPointBottom, Hashtable htPointTop
            , float height, int startAngle, int endAngle)
        {
            ChartRender2003 chart = chartPoint.Chart;
            // While the chart is only calculating, nothing is drawn.
            if (chart.IsCalculating)
            {
            }
            else
            {
                SeriesRender2003 series = chartPoint.ChartPoints.ASeries;
                AreaRender2003 area = chartPoint.AreaInternal;

                int rotation = chart.Rotation;
                PointF pMaxBottom; PointF pMinBottom;
                int iMaxAngleBottom; int iMinAngleBottom;
                // Each ring's minimum-X and maximum-X points bound the strip sweep and become the
                // silhouette edges; their keys feed DrawHalfArc.
                GetMaxMinXPoint(htPointBottom, out pMaxBottom, out pMinBottom, out iMaxAngleBottom, out iMinAngleBottom);

                PointF pMaxTop; PointF pMinTop;
                int iMaxAngleTop; int iMinAngleTop;
                GetMaxMinXPoint(htPointTop, out pMaxTop, out pMinTop, out iMaxAngleTop, out iMinAngleTop);
                if (height != 0)
                {
                    float factor = 0.5f;
                    // The step in degrees shrinks as the bottom ring's X extent grows, clamped to
                    // 1–10. Example: an extent of 72 gives 5, an extent of 20 gives 18 clamped to
                    // 10, and an extent of 720 gives 0.5 raised to 1. A zero extent gives positive
                    // infinity, which clamps to 10.
                    float step = 360f / (pMaxBottom.X - pMinBottom.X);
                    if (step > 10)
                    {
                        step = 10;
                    }
                    else if (step < 1)
                    {
                        step = 1;
                    }
                    // currentAngle runs as a float over absolute angles, for example 200 to 380
                    // when rotation is 20. It is reduced modulo 360 only when used as a table key.
                    for (float currentAngle = startAngle + rotation; currentAngle <= endAngle + rotation; currentAngle = currentAngle + step)
                    {
                        // The cast truncates, so a fractional angle such as 201.5 reads key 201.
                        int curAngle = (int)(currentAngle % 360);
                        PointF p1 = (PointF)htPointBottom[curAngle];
                        PointF p2 = (PointF)htPointTop[curAngle];
                        // The first strip starts at the minimum-X points instead of the table
                        // entry for its angle.
                        if (currentAngle == startAngle + rotation)
                        {
                            p1 = pMinBottom;
                            p2 = pMinTop;
                        }
                        float angle = step;
                        // At these fixed offsets from startAngle, some gated by rotation, the
                        // strip widens to two steps. The tests compare the float offset exactly,
                        // so they match only when currentAngle lands on those whole values.
                        if ((currentAngle - startAngle == 45 && rotation <= 30) || (currentAngle - startAngle == 135 && rotation > 30)
                            || currentAngle - startAngle == 90 || currentAngle - startAngle == 180
                            || (currentAngle - startAngle == 225 && rotation > 120) || currentAngle - startAngle == 270
                            || (currentAngle - startAngle == 315 && rotation > 210) || currentAngle - startAngle == 360
                            || (currentAngle - startAngle == 405 && rotation > 300) || currentAngle - startAngle == 450)
                        {
                            angle = 2 * step;
                        }
                        // The first strip is shortened so later strips land on multiples of step
                        // whenever startAngle is one. Example: rotation 20 and step 3 give angle 3
                        // - 2 = 1, so the sweep goes 200, 201, 204 and onward.
                        if (currentAngle == startAngle + rotation)
                        {
                            angle = step - (rotation % step);
                        }
                        // Past the sweep end the target key is clamped to (endAngle + rotation)
                        // mod 360. Any strip that reaches the end takes the maximum-X points
                        // instead, closing the body at the other silhouette.
                        int toAngle = currentAngle + angle > endAngle + rotation ? ((endAngle + rotation) % 360) : (int)((currentAngle + angle) % 360);
                        PointF p3 = (PointF)htPointBottom[toAngle];
                        PointF p4 = (PointF)htPointTop[toAngle];
                        if (currentAngle + angle >= endAngle + rotation)
                        {
                            p3 = pMaxBottom;
                            p4 = pMaxTop;
                        }
                        // Each strip is the quad bottom-from, bottom-to, top-to, top-from.
                        GraphicsPath p = new GraphicsPath();
                        p.AddLine(p1, p3);
                        p.AddLine(p3, p4);
                        p.AddLine(p4, p2);
                        p.AddLine(p2, p1);

                        // factor is piecewise linear in the offset from startAngle, rising to 1 at
                        // a rotation-dependent peak and falling after it. Example for rotation
                        // 0–30: offset 0 gives 0.75, offset 30 about 0.917, offset 45 gives 1.125
                        // - 0.125 = 1, and offset 180 gives 0.625. A rotation outside 0–360
                        // matches no branch, so factor keeps its initial 0.5.
                        if (rotation >= 0 && rotation <= 30)
                        {
                            if ((currentAngle - startAngle) < 45)
                            {
                                factor = 0.75f + 0.5f * ((currentAngle - startAngle) / 90);
                            }
                            else
                            {
                                factor = 1.125f - 0.5f * ((currentAngle - startAngle) / 180);
                            }
                        }
                        else if (rotation > 30 && rotation <= 120)
                        {
                            // For rotation 31–120 the peak is at offset 135. The rising side gives
                            // 0.625 + 0.5 · 135/180 = 1, and the falling side gives 1.375 - 0.375
                            // = 1.
                            if ((currentAngle - startAngle) < 135)
                            {
                                factor = 0.625f + 0.5f * ((currentAngle - startAngle) / 180);
                            }
                            else
                            {
                                factor = 1.375f - 0.5f * ((currentAngle - startAngle) / 180);
                            }
                        }
                        else if (rotation > 120 && rotation <= 210)
                        {
                            // The later bands shift the offset before scaling, so each one peaks
                            // where the shifted offset equals 135. Those peaks fall at offsets
                            // 225, 315 and 405, where 0.625 + 0.5 · 0.75 = 1.
                            if ((currentAngle - startAngle) < 225)
                            {
                                factor = 0.625f + 0.5f * ((currentAngle - startAngle - 270 + 180) / 180);
                            }
                            else
                            {
                                factor = 1.375f - 0.5f * ((currentAngle - startAngle - 270 + 180) / 180);
                            }
                        }
                        else if (rotation > 210 && rotation <= 300)
                        {
                            if ((currentAngle - startAngle) < 315)
                            {
                                factor = 0.625f + 0.5f * ((currentAngle - startAngle - 180) / 180);
                            }
                            else
                            {
                                factor = 1.375f - 0.5f * ((currentAngle - startAngle - 180) / 180);
                            }
                        }
                        else if (rotation > 300 && rotation <= 360)
                        {
                            if ((currentAngle - startAngle) < 405)
                            {
                                factor = 0.625f + 0.5f * ((currentAngle - startAngle - 270) / 180);
                            }
                            else
                            {
                                factor = 1.375f - 0.5f * ((currentAngle - startAngle - 270) / 180);
                            }
                        }
                        // An exact 1 is lowered by 1/90, so the brush never receives factor 1 and
                        // the peak strip gets about 0.9889.
                        if (factor == 1)
                        {
                            factor = factor - 0.011111111f;
                        }
                        // Each strip is stroked with a pen made from its own fill brush, not the
                        // border pen, and is then filled.
                        using (Brush brush = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(p), factor))
                        {
                            using (GarmenixPen pen = new GarmenixPen(brush))
                            {
                                g.DrawPath(pen, p);
                            }
                            g.FillPath(brush, p);
                        }
                        p.Dispose();
                        // The loop header adds step, so subtracting step here makes the net
                        // advance equal to angle. That advance may be one step, two steps, or the
                        // shortened first step.
                        currentAngle = currentAngle + angle - step;
                    }
                }

                // The cap and outline pass runs whether or not any strips were painted.
                using (GarmenixPen pen = LineHelperChart2003.GetLinePen(chartPoint.BorderInternal))
                {
                    GraphicsPath p1 = new GraphicsPath();
                    GraphicsPath p2 = new GraphicsPath();
                    // Both arrays are sized from the bottom table, but the copy reads keys 0 to
                    // 360. The tables must therefore hold at least those 361 keys, as
                    // RenderSmoothShape3D builds them.
                    PointF[] points1 = new PointF[htPointBottom.Count];
                    PointF[] points2 = new PointF[htPointBottom.Count];

                    UtilDrawing.InitPointFArray(points1);
                    UtilDrawing.InitPointFArray(points2);
                    for (int i = 0; i <= 360; i++)
                    {
                        points1[i] = (PointF)htPointBottom[i];
                        points2[i] = (PointF)htPointTop[i];
                    }
                    
                    // AddCurve threads a cardinal spline through all 361 ring points in key order.
                    p1.AddCurve(points1);
                    p2.AddCurve(points2);

                    // When Elevation and height have opposite signs, the top ring is filled with
                    // factor .7 and a half arc is drawn through the bottom table. When their signs
                    // match, the bottom ring is filled with factor 0 and the half arc uses the top
                    // table. With height 0 the bottom ring is filled, with .7 for positive
                    // Elevation and 0 for negative, and no arc is drawn. Brush bounds come from
                    // the top ring's path in every case.
                    if (chart.Elevation > 0)
                    {
                        if (height < 0)
                        {
                            using (Brush b = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(p2), .7f))
                            {
                                g.FillPath(b, p2);
                            }
                            g.DrawPath(pen, p2);
                            DrawHalfArc(g, iMaxAngleBottom, iMinAngleBottom, htPointBottom, pen);
                        }
                        else if (height > 0)
                        {
                            using (Brush b = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(p2), 0))
                            {
                                g.FillPath(b, p1);
                            }
                            g.DrawPath(pen, p1);
                            // This half arc walks the top table between the bottom ring's extreme
                            // keys.
                            DrawHalfArc(g, iMaxAngleBottom, iMinAngleBottom, htPointTop, pen);
                        }
                        else
                        {
                            using (Brush b = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(p2), .7f))
                            {
                                g.FillPath(b, p1);
                            }
                            g.DrawPath(pen, p1);
                        }
                    }
                    else if (chart.Elevation < 0)
                    {
                        if (height < 0)
                        {
                            using (Brush b = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(p2), 0))
                            {
                                g.FillPath(b, p1);
                            }
                            g.DrawPath(pen, p1);
                            // This half arc walks the top table between its own extreme keys.
                            DrawHalfArc(g, iMaxAngleTop, iMinAngleTop,htPointTop, pen);
                        }
                        else if (height > 0)
                        {
                            using (Brush b = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(p2), .7f))
                            {
                                g.FillPath(b, p2);
                            }
                            g.DrawPath(pen, p2);
                            DrawHalfArc(g, iMaxAngleBottom, iMinAngleBottom, htPointBottom, pen);
                        }
                        else
                        {
                            using (Brush b = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(p2), 0))
                            {
                                g.FillPath(b, p1);
                            }
                            g.DrawPath(pen, p1);
                        }
                    }
                    else
                    {
                        // With Elevation exactly 0 nothing is filled, and each ring becomes a
                        // straight line between its minimum-X and maximum-X points.
                        g.DrawLine(pen, pMinBottom.X, pMinBottom.Y, pMaxBottom.X, pMaxBottom.Y);
                        g.DrawLine(pen, pMinTop.X, pMinTop.Y, pMaxTop.X, pMaxTop.Y);
                    }
                  
                    // With non-zero height, the minimum-X points and the maximum-X points of the
                    // two rings are joined, closing the shape's sides.
                    if (height != 0)
                    {
                        g.DrawLine(pen, pMinBottom.X, pMinBottom.Y, pMinTop.X, pMinTop.Y);
                        g.DrawLine(pen, pMaxBottom.X, pMaxBottom.Y, pMaxTop.X, pMaxTop.Y);
                    }
                }
            }
        }

        /// <summary>
        /// Scans a ring table for its minimum-X and maximum-X points and their integer keys.
        /// PointF.Empty marks a value as not yet set, so an empty table returns Empty points and
        /// keys 0. Strict comparisons keep the first point met on a tie, and Hashtable enumeration
        /// order is unspecified, so with tied X values the returned key can be any of them.
        /// </summary>
        private static void GetMaxMinXPoint(Hashtable htPoint, out PointF max, out PointF min, out int maxAngle, out int minAngle)
        {
            max = PointF.Empty;
            min = PointF.Empty;
            maxAngle = 0;
            minAngle = 0;
            IDictionaryEnumerator enu = htPoint.GetEnumerator();
            while (enu.MoveNext())
            {
                PointF p = (PointF)enu.Value;
                if (max == PointF.Empty || p.X > max.X)
                {
                    max = p;
                    maxAngle = (int)enu.Key;
                }
                if (min == PointF.Empty || p.X < min.X)
                {
                    min = p;
                    minAngle = (int)enu.Key;
                }
            }
        
        }
        /// <summary>
        /// Copies PointF entries from an ArrayList into a new array, reversing the order when
        /// isRevered is true, so [a, b, c] becomes [c, b, a]. An empty list gives an empty array,
        /// and every element must be a PointF for the cast to succeed.
        /// </summary>
        internal static PointF[] ArrayListToArray(ArrayList list, bool isRevered)
        {
            PointF[] p = new PointF[list.Count];
            UtilDrawing.InitPointFArray(p);
            for (int i = 0; i < list.Count; i++)
            {
                if (isRevered)
                    p[list.Count - 1 - i] = (PointF)list[i];
                else
                    p[i] = (PointF)list[i];

            }
            return p;
        }
        /// <summary>
        /// Strokes a spline with the given pen through the table points from minAngle up to
        /// maxAngle in one-degree steps, wrapping past 359. The table needs integer keys for every
        /// visited angle modulo 360.
        /// </summary>
        internal static void DrawHalfArc(AbstractGraphics g,int maxAngle, int minAngle,Hashtable htPoint,GarmenixPen pen)
        {
            // When the range crosses 0, maxAngle is lifted by 360 so the loop still climbs.
            // Example: minAngle 300 and maxAngle 20 become 300 to 380, giving 81 points read from
            // keys 300–359 and then 0–20.
            if (minAngle > maxAngle)
            {
                maxAngle += 360;
            }
            // After the adjustment maxAngle is never below minAngle, so the length is maxAngle -
            // minAngle + 1, one slot per visited degree.
            PointF[] p2 = new PointF[Math.Abs(maxAngle - minAngle + 1)];
            UtilDrawing.InitPointFArray(p2);
            int z = 0;
            for (int i = minAngle; i <= maxAngle; i++)
            {
                // i % 360 maps 360 onto key 0, so key 360 itself is never read here.
                p2[z] = (PointF)htPoint[i%360];
                z++;
            }
           
            GraphicsPath p = new GraphicsPath();
            p.AddCurve(p2);
            g.DrawPath(pen, p);
        }
	}
}
