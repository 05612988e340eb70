/*
 * Draws a curved right arrow. It describes the shape as a Geometry2D built from three adjust
 * values, a list of named guides, five connection sites, three adjust handles and three path
 * definitions, and lets that object produce GraphicsPath elements sized to the shape's original
 * rectangle. DrawShapeGraph fills and strokes those paths inside a saved graphics state and then
 * draws the text. GetConnectionPoints does not use Geometry2D; it estimates five connection points
 * with float arithmetic on a plain rectangle.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Geometries;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Drawing.Charts;
using Aspose.Cells.Rendering.GraphicsPaths;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Uses the _shape, _graphics, _offsetX, _offsetY and DrawText members inherited from
    /// BaseShape.
    /// </summary>
    class ShapeCurvedRightArrowShape2007 : BaseShape
    {
        internal ShapeCurvedRightArrowShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape) { }

        /// <summary>
        /// Reads the three adjust values, builds the geometry, turns it into paths placed at the
        /// shape's offset, and paints those paths from the last index down to index 0 before
        /// drawing the text.
        /// </summary>
        internal override void DrawShapeGraph()
        {
            long adjustValue11 = 0L;
            long adjustValue21 = 0L;
            long adjustValue31 = 0L;

            if (_shape.Geometry != null)
            {
                // All three values are read only when the geometry holds more than two. If it
                // holds one or two, those are ignored and all three defaults apply.
                // Convert.ToInt64 throws if a stored value cannot be converted.
                if (_shape.Geometry.AdjustValues.Count > 2)
                {
                    adjustValue11 = Convert.ToInt64(_shape.Geometry.AdjustValues[0]);
                    adjustValue21 = Convert.ToInt64(_shape.Geometry.AdjustValues[1]);
                    adjustValue31 = Convert.ToInt64(_shape.Geometry.AdjustValues[2]);
                }
                else
                {
                    // Default raw values 25000, 50000 and 25000. They are passed to Geometry2D
                    // unscaled, so here they are integers and not fractions.
                    adjustValue11 = 25000;
                    adjustValue21 = 50000;
                    adjustValue31 = 25000;
                }
            }
            else
            {
                adjustValue11 = 25000;
                adjustValue21 = 50000;
                adjustValue31 = 25000;
            }

            // The adjust values are registered as adj1, adj2 and adj3 so the guides can refer to
            // them. The large numeric arguments are passed exactly as given. Only the last four
            // guides (hd2, cd2, cd4, 3cd4) carry a true final flag. The two AdjustmentPoint
            // arguments come after the path list.
            Geometry2D shapPath = new Geometry2D(
                
                    new AdjustValueEx[] {
                        new AdjustValueEx("adj1", adjustValue11),
                        new AdjustValueEx("adj2", adjustValue21),
                        new AdjustValueEx("adj3", adjustValue31) },

                        new GeometryGuideEx[] { 
                        new GeometryGuideEx("maxAdj2", GeometryGuideOperationEx.MultiplyDivide, 50000, -27273042329603L, -27273042329604L, false), 
                        new GeometryGuideEx("a2", GeometryGuideOperationEx.AdjustableValue, 0L, 27273042316902L, -27273042329612L, false), 
                        new GeometryGuideEx("a1", GeometryGuideOperationEx.AdjustableValue, 0L, 27273042316901L, -27273042329613L, false), 
                        new GeometryGuideEx("th", GeometryGuideOperationEx.MultiplyDivide, -27273042329604L, -27273042329614L, 100000L, false), 
                        new GeometryGuideEx("aw", GeometryGuideOperationEx.MultiplyDivide, -27273042329604L, -27273042329613L, 100000L, false), 
                        new GeometryGuideEx("q1", GeometryGuideOperationEx.AddDivide, -27273042329615L, -27273042329616L, 4L, false), 
                        new GeometryGuideEx("hR", GeometryGuideOperationEx.AddSubtract, -27273042329653L, 0L, -27273042329617L, false), 
                        new GeometryGuideEx("q7", GeometryGuideOperationEx.MultiplyDivide, -27273042329618L, 2L, 1L, false), 
                        new GeometryGuideEx("q8", GeometryGuideOperationEx.MultiplyDivide, -27273042329619L, -27273042329619L, 1L, false), 
                        new GeometryGuideEx("q9", GeometryGuideOperationEx.MultiplyDivide, -27273042329615L, -27273042329615L, 1L, false), 
                        new GeometryGuideEx("q10", GeometryGuideOperationEx.AddSubtract, -27273042329620L, 0L, -27273042329621L, false), 
                        new GeometryGuideEx("q11", GeometryGuideOperationEx.SquareRoot, -27273042329622L, 0L, 0L, false), 
                        new GeometryGuideEx("idx", GeometryGuideOperationEx.MultiplyDivide, -27273042329623L, -27273042329602L, -27273042329619L, false), 
                        new GeometryGuideEx("maxAdj3", GeometryGuideOperationEx.MultiplyDivide, 100000L, -27273042329624L, -27273042329604L, false), 
                        new GeometryGuideEx("a3", GeometryGuideOperationEx.AdjustableValue, 0L, 27273042316903L, -27273042329625L, false), 
                        new GeometryGuideEx("ah", GeometryGuideOperationEx.MultiplyDivide, -27273042329604L, -27273042329626L, 100000L, false), 
                        new GeometryGuideEx("y3", GeometryGuideOperationEx.AddSubtract, -27273042329618L, -27273042329615L, 0L, false), 
                        new GeometryGuideEx("q2", GeometryGuideOperationEx.MultiplyDivide, -27273042329602L, -27273042329602L, 1L, false), 
                        new GeometryGuideEx("q3", GeometryGuideOperationEx.MultiplyDivide, -27273042329627L, -27273042329627L, 1L, false), 
                        new GeometryGuideEx("q4", GeometryGuideOperationEx.AddSubtract, -27273042329629L, 0L, -27273042329630L, false), 
                        new GeometryGuideEx("q5", GeometryGuideOperationEx.SquareRoot, -27273042329631L, 0L, 0L, false), 
                        new GeometryGuideEx("dy", GeometryGuideOperationEx.MultiplyDivide, -27273042329632L, -27273042329618L, -27273042329602L, false), 
                        new GeometryGuideEx("y5", GeometryGuideOperationEx.AddSubtract, -27273042329618L, -27273042329633L, 0L, false), 
                        new GeometryGuideEx("y7", GeometryGuideOperationEx.AddSubtract, -27273042329628L, -27273042329633L, 0L, false), 
                        new GeometryGuideEx("q6", GeometryGuideOperationEx.AddSubtract, -27273042329616L, 0L, -27273042329615L, false), 
                        new GeometryGuideEx("dh", GeometryGuideOperationEx.MultiplyDivide, -27273042329636L, 1L, 2L, false), 
                        new GeometryGuideEx("y4", GeometryGuideOperationEx.AddSubtract, -27273042329634L, 0L, -27273042329637L, false), 
                        new GeometryGuideEx("y8", GeometryGuideOperationEx.AddSubtract, -27273042329635L, -27273042329637L, 0L, false), 
                        new GeometryGuideEx("aw2", GeometryGuideOperationEx.MultiplyDivide, -27273042329616L, 1L, 2L, false), 
                        new GeometryGuideEx("y6", GeometryGuideOperationEx.AddSubtract, -27273042329611L, 0L, -27273042329640L, false), 
                        new GeometryGuideEx("x1", GeometryGuideOperationEx.AddSubtract, -27273042329610L, 0L, -27273042329627L, false), 
                        new GeometryGuideEx("swAng", GeometryGuideOperationEx.ArcTan2, -27273042329627L, -27273042329633L, 0L, false), 
                        new GeometryGuideEx("stAng", GeometryGuideOperationEx.AddSubtract, -27273042329654L, 0L, -27273042329643L, false), 
                        new GeometryGuideEx("mswAng", GeometryGuideOperationEx.AddSubtract, 0L, 0L, -27273042329643L, false), 
                        new GeometryGuideEx("ix", GeometryGuideOperationEx.AddSubtract, -27273042329610L, 0L, -27273042329624L, false), 
                        new GeometryGuideEx("iy", GeometryGuideOperationEx.AddDivide, -27273042329618L, -27273042329628L, 2L, false), 
                        new GeometryGuideEx("q12", GeometryGuideOperationEx.MultiplyDivide, -27273042329615L, 1L, 2L, false), 
                        new GeometryGuideEx("dang2", GeometryGuideOperationEx.ArcTan2, -27273042329624L, -27273042329648L, 0L, false), 
                        new GeometryGuideEx("swAng2", GeometryGuideOperationEx.AddSubtract, -27273042329649L, 0L, -27273042329655L, false), 
                        new GeometryGuideEx("swAng3", GeometryGuideOperationEx.AddSubtract, -27273042329655L, -27273042329649L, 0L, false), 
                        new GeometryGuideEx("stAng3", GeometryGuideOperationEx.AddSubtract, -27273042329654L, 0L, -27273042329649L, false), 
                        new GeometryGuideEx("hd2", GeometryGuideOperationEx.MultiplyDivide, -27273042329603L, 1L, 2L, true), 
                        new GeometryGuideEx("cd2", GeometryGuideOperationEx.MultiplyDivide, -27273042329601L, 1L, 2L, true), 
                        new GeometryGuideEx("cd4", GeometryGuideOperationEx.MultiplyDivide, -27273042329601L, 1L, 4L, true), 
                        new GeometryGuideEx("3cd4", GeometryGuideOperationEx.MultiplyDivide, -27273042329601L, 3L, 4L, true) },

                        new ConnectionSite[] { 
                        new ConnectionSite(-27273042329608L, -27273042329647L, -27273042329654L), 
                        new ConnectionSite(-27273042329642L, -27273042329639L, -27273042329655L), 
                        new ConnectionSite(-27273042329610L, -27273042329641L, 0L), 
                        new ConnectionSite(-27273042329642L, -27273042329638L, 0L), 
                        new ConnectionSite(-27273042329610L, -27273042329648L, 0L) },

                        new AdjustHandle[] { 
                        new AdjustHandle(false, long.MaxValue, long.MaxValue, long.MaxValue, 27273042316901L, 0L, -27273042329613L, -27273042329642L, -27273042329634L), 
                        new AdjustHandle(false, long.MaxValue, long.MaxValue, long.MaxValue, 27273042316902L, 0L, -27273042329612L, -27273042329610L, -27273042329638L), 
                        new AdjustHandle(false, 27273042316903L, 0L, -27273042329625L, long.MaxValue, long.MaxValue, long.MaxValue, -27273042329642L, -27273042329611L) },

                        new PathEx[] { 
                        new PathEx(
                            new PathCommandEx[] { PathCommandEx.MoveTo, PathCommandEx.ArcTo, PathCommandEx.LineTo, PathCommandEx.LineTo, PathCommandEx.LineTo, PathCommandEx.LineTo, PathCommandEx.ArcTo, PathCommandEx.Close},
                            new long[] { -27273042329608L, -27273042329618L, -27273042329602L, -27273042329618L, -27273042329654L, -27273042329645L, -27273042329642L, -27273042329638L, -27273042329610L, -27273042329641L, -27273042329642L, -27273042329639L, -27273042329642L, -27273042329635L, -27273042329602L, -27273042329618L, -27273042329644L, -27273042329643L}, 
                            0, 0,  PathFillModeEx.Normal, false, false), 
                        new PathEx(
                            new PathCommandEx[] { PathCommandEx.MoveTo, PathCommandEx.ArcTo, PathCommandEx.ArcTo, PathCommandEx.Close }, 
                            new long[] { -27273042329610L, -27273042329615L, -27273042329602L, -27273042329618L, -27273042329656L, -27273042329650L, -27273042329602L, -27273042329618L, -27273042329652L, -27273042329651L}, 
                            0, 0, PathFillModeEx.DarkenLess, false, false), 
                        new PathEx(
                            new PathCommandEx[] { PathCommandEx.MoveTo, PathCommandEx.ArcTo, PathCommandEx.LineTo, PathCommandEx.LineTo, PathCommandEx.LineTo, PathCommandEx.LineTo, PathCommandEx.ArcTo, 
                            PathCommandEx.LineTo, PathCommandEx.ArcTo, PathCommandEx.LineTo, PathCommandEx.ArcTo },
                            new long[] { -27273042329608L, -27273042329618L, -27273042329602L, -27273042329618L, -27273042329654L, -27273042329645L, -27273042329642L, -27273042329638L, -27273042329610L, -27273042329641L, -27273042329642L, -27273042329639L, -27273042329642L, -27273042329635L, -27273042329602L, -27273042329618L, -27273042329644L, -27273042329643L, -27273042329608L, -27273042329618L, -27273042329602L, -27273042329618L, -27273042329654L, -27273042329655L, -27273042329610L, -27273042329615L, -27273042329602L, -27273042329618L, -27273042329656L, -27273042329650L}, 
                            0, 0, PathFillModeEx.None, true, false) },

                            new AdjustmentPoint(-27273042329608L, -27273042329609L),
                            new AdjustmentPoint(-27273042329610L, -27273042329611L)
                );

            shapPath.Preset = ShapeTypeEx.Custom;

            // The position comes from the renderer's offsets, while the size comes from
            // OriginalRect. A shape drawn at a new offset keeps its original dimensions.
            float _x = this._offsetX;
            float _y = this._offsetY;

            float width = _shape.OriginalRect.Width;
            float height = _shape.OriginalRect.Height;

            RectangleF bounds = new RectangleF(_x, _y, width, height);

            // The graphics state is saved before anti-aliasing is switched on. The Restore call at
            // the end then undoes the smoothing change for later drawing.
            System.Drawing.Drawing2D.GraphicsState g=_graphics.Save();
            _graphics.SetSmoothingMode(SmoothingMode.AntiAlias,true);
            // One pen is built from the line format and reused to stroke every path in the loop.
            Aspose.Cells.Internal.Rendering.GarmenixPen pen = UtilShape2007.GetPen(_shape.Line);

            // The path elements are created in absolute coordinates from the bounds. Their number
            // and order are decided by Geometry2D.
            GraphicsPath[] newPathList = shapPath.CreateShapeElements(bounds.X, bounds.Y, bounds.Width, bounds.Height);
            int gpLen = newPathList.Length;
            // If no path is produced, the method returns without drawing anything, including the
            // text.
            if (gpLen == 0)
            {
                return;
            }
            // The loop starts at gpLen - 2, so the last element returned is never filled or
            // stroked here. The others are painted from higher index to lower, so index 0 ends up
            // on top. Example: with 3 elements, index 1 is painted first and index 0 second. With
            // 1 element, the loop body never runs.
            for (int i = gpLen - 2; i >= 0; i--)
            {
                if (!_shape.Fill.IsNoFill)
                {
                    Brush brush = UtilShape2007.GetFillBrush(_shape.Fill, newPathList[i]);
                    // Every path except index 0 has its brush passed through ShadingColorConvert.
                    // This gives those faces a different tone from the main body at index 0.
                    if (i != 0)
                        UtilShape2007.ConvertBrush(brush, new ShadingColorConvert());
                    _graphics.FillPath(brush, newPathList[i]);
                    // A new brush is created for each path, because it depends on that path. It is
                    // disposed right after filling.
                    brush.Dispose();
                }
                // The stroke is drawn after the fill, so the outline stays visible on top of that
                // path's fill.
                if (!_shape.Line.IsNoLine)
                {
                    _graphics.DrawPath(pen, newPathList[i]);
                }
            }
            // Text is drawn while the anti-aliasing setting is still active, before the state is
            // restored.
            DrawText();
            _graphics.Restore(g);
        }

        /// <summary>
        /// Returns five points in this order: the left edge point, a point near the bottom right of
        /// the curve, the right edge at the lower arrow level, the matching upper point, and the
        /// right edge near the top. The adjust lengths are scaled by the smaller side of the
        /// rectangle.
        /// </summary>
        internal static PointF[] GetConnectionPoints(RectangleF r, Geometry geometry)
        {
            float left = r.X;
            float top = r.Y;
            float right = r.X + r.Width;
            float bottom = r.Y + r.Height;
            float centerX = r.X + r.Width / 2f;
            float centerY = r.Y + r.Height / 2f;

            float width = r.Width;
            float height = r.Height;
            float minWH = Math.Min(width, height);
            float adjustValue1 = minWH * 0.25f;
            float adjustValue2 = minWH * 0.5f;
            float adjustValue3 = minWH * 0.25f;

            // Here each ShapeAdjustValues value is used as a fraction of minWH (for example 0.25).
            // This differs from the raw integers that DrawShapeGraph passes to Geometry2D.
            if (geometry != null && geometry.ShapeAdjustValues.Count > 2)
            {
                adjustValue1 = minWH * (float)geometry.ShapeAdjustValues[0].Value;
                adjustValue2 = minWH * (float)geometry.ShapeAdjustValues[1].Value;
                adjustValue3 = minWH * (float)geometry.ShapeAdjustValues[2].Value;
            }

            // Example: a rectangle of width 100 and height 200 with the default fractions gives
            // minWH 100, adjustValue1 25, adjustValue2 50 and adjustValue3 25. Then a = (50 - 25)
            // / 2 = 12.5 and b = (200 - 25 - 12.5) / 2 = 81.25. So points[0] = (0, 93.75),
            // points[2] = (100, 175) and points[4] = (100, 12.5).
            float a = (adjustValue2 - adjustValue1) / 2f;
            float b = (height - adjustValue1 - a) / 2;

            PointF[] points = new PointF[5];
            points[0] = new PointF(left, top + (height - a) / 2f);
            // This is an ellipse-style vertical offset at horizontal distance adjustValue3 from
            // the right edge. With fractions no greater than 1, adjustValue3 is at most the width,
            // so the root's argument stays between 0 and 1. In the example: 118.75 + 81.25 *
            // sqrt(0.9375), which is about 197.42, at x = 75.
            points[1] = new PointF(right - adjustValue3, bottom - b + b * (float)Math.Sqrt(1 - (adjustValue3 * adjustValue3) / (width * width)));
            points[2] = new PointF(right, bottom - adjustValue2 / 2);
            // This point shares points[1]'s x and sits adjustValue2 higher. In the example that is
            // about (75, 147.42).
            points[3] = new PointF(points[1].X, points[1].Y - adjustValue2);
            points[4] = new PointF(right, top + adjustValue1 / 2);
            return points;
        }
    }
}
