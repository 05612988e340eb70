/*
 * Renders a teardrop shape: a circle with one corner pulled out into a point whose reach comes
 * from the shape's first adjust value. The constructor applies a mirror transform chosen by
 * LineDrawType. DrawShapeGraph builds a custom Geometry2D from named guide formulas and one path,
 * turns it into GraphicsPaths inside the shape's box, then fills, strokes and draws text inside a
 * saved graphics state. TextRect shrinks the text box to the square that fits inside the round
 * body. GetConnectionPoints computes the eight snap points from a rectangle and a Geometry without
 * touching any graphics.
 */
using System;
using System.Drawing;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Geometries;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Drawing.Geometries.Core;
using Aspose.Cells.Drawing.Geometries.Core.Enums;
using Aspose.Cells.Drawing.Geometries.Core.Types;
using Aspose.Cells.Drawing.Geometries.Core.Primitives;
using Aspose.Cells.Render;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// A teardrop shape drawn on the shared BaseShape graphics; mirroring happens once in the
    /// constructor, and drawing happens later in DrawShapeGraph.
    /// </summary>
    internal class ShapeTeardropShape2007 : BaseShape
    {
        internal ShapeTeardropShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
            // LineDrawType picks the mirror. Value 1 and any value not listed leave the transform
            // unchanged. Values 2, 3 and 4 map a point (x, y) to (x, H - y), (W - x, H - y) and (W
            // - x, y), where W and H are the ActualRect size. For example, with W 100 and H 60,
            // the point (10, 5) goes to (10, 55), (90, 55) or (90, 5).
            switch (_shape.LineDrawType)
            {

                case 1:
                    break;
                case 2:
                    System.Drawing.Drawing2D.Matrix flipV = new System.Drawing.Drawing2D.Matrix(1, 0, 0, -1, 0f, _shape.ActualRect.Height);
                    // RestoreRootTransorm is called before each MultiplyTransform, so the flip is
                    // composed onto the transform that call leaves in place rather than onto the
                    // current one.
                    _graphics.RestoreRootTransorm();
                    _graphics.MultiplyTransform(flipV);
                    break;
                case 3:
                    System.Drawing.Drawing2D.Matrix flipHV = new System.Drawing.Drawing2D.Matrix(-1, 0, 0, -1, _shape.ActualRect.Width, _shape.ActualRect.Height);
                    _graphics.RestoreRootTransorm();
                    _graphics.MultiplyTransform(flipHV);
                    break;
                case 4:
                    System.Drawing.Drawing2D.Matrix flipH = new System.Drawing.Drawing2D.Matrix(-1, 0, 0, 1, _shape.ActualRect.Width, 0f);
                    _graphics.RestoreRootTransorm();
                    _graphics.MultiplyTransform(flipH);
                    break;
            }
        }
        internal override void DrawShapeGraph()
        {
            // The adjust value sets how far the tip reaches. It is read from AdjustValues[0] with
            // Convert.ToInt64, and it is 100000 when there is no geometry or the list is empty.
            long value = 0;
            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count > 0)
                {
                    value = System.Convert.ToInt64(_shape.Geometry.AdjustValues[0]);
                }
                else
                {
                    value = 100000;
                }
            }
            else
            {
                value = 100000;
            }
            // One adjust value named "adj", the guide formulas evaluated in list order, eight
            // connection sites, one adjust handle and a single path (move, arc, two quadratic
            // Béziers, two arcs, close). The "a" guide is a Pin with limits 0 and 200000, the same
            // range the adjust handle carries.
            Geometry2D aKgeo = new Geometry2D(new AdjustValueEx[] { new AdjustValueEx("adj", value) },
                  new GeometryGuideEx[] { 
            new GeometryGuideEx("a", GeometryGuideOperationEx .Pin, 0, 27273042316901, 200000, false   ),
            new GeometryGuideEx("r2", GeometryGuideOperationEx .Sqrt, 2, 0, 0, false  ),
            new GeometryGuideEx("tw", GeometryGuideOperationEx .MultiplyDivide, -27273042329630, -27273042329613, 1, false  ),
            new GeometryGuideEx("th", GeometryGuideOperationEx .MultiplyDivide, -27273042329631, -27273042329613, 1, false  ),
            new GeometryGuideEx("sw", GeometryGuideOperationEx .MultiplyDivide, -27273042329614, -27273042329612, 100000, false  ),
            new GeometryGuideEx("sh", GeometryGuideOperationEx .MultiplyDivide, -27273042329615, -27273042329612, 100000, false  ),
            new GeometryGuideEx("dx1", GeometryGuideOperationEx .Cos, -27273042329616, 2700000, 0, false  ),
            new GeometryGuideEx("dy1", GeometryGuideOperationEx .Sin, -27273042329617, 2700000, 0, false  ),
            new GeometryGuideEx("x1", GeometryGuideOperationEx .AddSubtract, -27273042329606, -27273042329618, 0, false  ),
            new GeometryGuideEx("y1", GeometryGuideOperationEx .AddSubtract, -27273042329607, 0, -27273042329619, false  ),
            new GeometryGuideEx("x2", GeometryGuideOperationEx .AddDivide, -27273042329606, -27273042329620, 2, false  ),
            new GeometryGuideEx("y2", GeometryGuideOperationEx .AddDivide, -27273042329607, -27273042329621, 2, false  ),
            new GeometryGuideEx("idx", GeometryGuideOperationEx .Cos, -27273042329630, 2700000, 0, false  ),
            new GeometryGuideEx("idy", GeometryGuideOperationEx .Sin, -27273042329631, 2700000, 0, false  ),
            new GeometryGuideEx("il", GeometryGuideOperationEx .AddSubtract, -27273042329606, 0, -27273042329624, false  ),
            new GeometryGuideEx("ir", GeometryGuideOperationEx .AddSubtract, -27273042329606, -27273042329624, 0, false  ),
            new GeometryGuideEx("it", GeometryGuideOperationEx .AddSubtract, -27273042329607, 0, -27273042329625, false  ),
            new GeometryGuideEx("ib", GeometryGuideOperationEx .AddSubtract, -27273042329607, -27273042329625, 0, false  ),
            new GeometryGuideEx("wd2", GeometryGuideOperationEx .MultiplyDivide, -27273042329602, 1, 2, true  ),
            new GeometryGuideEx("hd2", GeometryGuideOperationEx .MultiplyDivide, -27273042329603, 1, 2, true  ),
            new GeometryGuideEx("cd4", GeometryGuideOperationEx .MultiplyDivide, -27273042329601, 1, 4, true  ),
            new GeometryGuideEx("cd2", GeometryGuideOperationEx .MultiplyDivide, -27273042329601, 1, 2, true  ),
            new GeometryGuideEx("3cd4", GeometryGuideOperationEx .MultiplyDivide, -27273042329601, 3, 4, true  )
          },
                 new ConnectionSite[]{
                 new ConnectionSite(-27273042329610,-27273042329607,0),
            new ConnectionSite(-27273042329627,-27273042329629,-27273042329632),
            new ConnectionSite(-27273042329606,-27273042329611,-27273042329632),
            new ConnectionSite(-27273042329626,-27273042329629,-27273042329632),
            new ConnectionSite(-27273042329608,-27273042329607,-27273042329633),
            new ConnectionSite(-27273042329626,-27273042329628,-27273042329634),
            new ConnectionSite(-27273042329606,-27273042329609,-27273042329634),
            new ConnectionSite(-27273042329620,-27273042329621,-27273042329634),
                  },
                  new AdjustHandle[] {
                    new AdjustHandle(false,27273042316901,0,200000,long.MaxValue,long.MaxValue,long.MaxValue, -27273042329620,-27273042329609)
                  },
            new PathEx[] { new PathEx(new PathCommandEx[]{  PathCommandEx.MoveTo ,
                                                     PathCommandEx.ArcTo ,
                                                     PathCommandEx.QuadBezierTo ,
                                                     PathCommandEx.QuadBezierTo ,
            PathCommandEx.ArcTo ,
            PathCommandEx.ArcTo ,PathCommandEx.Close } ,
                                                new long[]{-27273042329608, -27273042329607, -27273042329630,-27273042329631,   -27273042329633, -27273042329632, -27273042329622,  -27273042329609, -27273042329620, -27273042329621, -27273042329610, -27273042329623,
                                                           -27273042329610,-27273042329607,-27273042329630,-27273042329631,   0,  -27273042329632, -27273042329630, -27273042329631,   -27273042329632,  -27273042329632 },
                                                0 ,0, PathFillModeEx.Normal ,true, true )},
                new AdjustmentPoint(-27273042329626, -27273042329628),
                 new AdjustmentPoint(-27273042329627, -27273042329629)
             );
            // Marks the geometry as custom so that it is built from the guides and path given
            // above.
            aKgeo.Preset = ShapeTypeEx.Custom;
            float x, y;
            float w, h;
            x = _offsetX;
            y = _offsetY;
            // The path box starts at the draw offset and uses the OriginalRect size. The
            // constructor's flip matrices use the ActualRect size instead.
            w = _shape.OriginalRect.Width;
            h = _shape.OriginalRect.Height;
            RectangleF childRectangle = new RectangleF(
                     x,
                     y,
                     w,
                     h);
            // The saved state is restored after the text is drawn, so the anti-alias setting and
            // the flip from the constructor stay in effect for the fill, the stroke and the text.
            System.Drawing.Drawing2D.GraphicsState state = _graphics.Save();
            _graphics.SetSmoothingMode(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
            // One pen is built before the loop and reused for every path.
            GarmenixPen p = UtilShape2007.GetPen(_shape.Line);
            System.Drawing.Drawing2D.GraphicsPath[] g_Path = aKgeo.CreateShapeElements(childRectangle.X, childRectangle.Y, childRectangle.Width, childRectangle.Height);
            int pathCounts = g_Path.Length;
            // Returns when no path was produced, before anything is filled or stroked.
            if (pathCounts == 0) return;
            for (int i = 0; i < pathCounts; i++)
            {
                // Each path gets its own brush from GetFillBrush, because the brush is built
                // against that path. The brush is disposed right after the fill.
                if (!_shape.Fill.IsNoFill)
                {
                    System.Drawing.Brush b = UtilShape2007.GetFillBrush(_shape.Fill, g_Path[i]);
                    _graphics.FillPath(b, g_Path[i]);
                    b.Dispose();
                }
                if (!_shape.Line.IsNoLine)
                {
                    _graphics.DrawPath(p, g_Path[i]);
                }
            }
            // The text is drawn after the paths so it sits on top of the fill.
            this.DrawText();
            _graphics.Restore(state);

        }
        internal override RectangleF TextRect(RectangleF rectText)
        {
            // rate = 0.5 - sqrt(2)/4, about 0.1464. Insetting each side by that fraction leaves a
            // box sqrt(2)/2 of the size, with its corners on the ellipse inside the shape box at
            // 45 degrees. For example, width 200 gives mx of about 29.3 and a text width of about
            // 141.4.
            float rate = 0.5f - (float)Math.Sqrt(2f) / 4;
            float mx = _shape.OriginalRect.Width * rate;
            float my = _shape.OriginalRect.Height * rate;
            rectText.X += mx;
            rectText.Y += my;
            rectText.Width -= 2 * mx;
            rectText.Height -= 2 * my;
            // The base class adjusts the rectangle after the inset, so its own rules apply to the
            // smaller box.
            rectText = base.TextRect(rectText);
            return rectText;
        }

        /// <summary>
        /// Returns eight points: 0, 2, 4 and 6 are the right, bottom, left and top edge midpoints.
        /// Points 1, 3 and 5 sit on the ellipse at 45 degrees, and point 7 is the tip, set by adam.
        /// For a 100 by 100 box at the origin with adam 0.5, point 7 is (75, 25).
        /// </summary>
        internal static PointF[] GetConnectionPoints(RectangleF r, Aspose.Cells.Drawing.Geometry geometry)
        {
            float left = r.X;
            float top = r.Y;
            float right = r.X + r.Width;
            float bottom = r.Y + r.Height;
            float x = left + r.Width / 2;
            float y = top + r.Height / 2;
            float width = r.Width;
            float height = r.Height;
            float adam = 1;
            if (geometry != null)
            {
                if (geometry.ShapeAdjustValues.Count > 0)
                {
                    // The raw ShapeAdjustValues value is used as a fraction here. It is not scaled
                    // like AdjustValues in DrawShapeGraph. With no adjust value, adam stays 1 and
                    // point 7 sits on the top-right corner, matching the drawn default.
                    adam = (float)(geometry.ShapeAdjustValues[0].Value);
                }

            }
            // This is the same inset fraction as in TextRect, so points 1, 3 and 5 match the
            // corners of the text box.
            float a = (float)(0.5 - Math.Sqrt(2) / 4);
            PointF[] pts = new PointF[8];
            pts[0] = new PointF(right, y);
            pts[1] = new PointF(left + width * (1 - a), top + height * (1 - a));
            pts[2] = new PointF(x, bottom);
            pts[3] = new PointF(left + width * a, top + height * (1 - a));
            pts[4] = new PointF(left, y);
            pts[5] = new PointF(left + width * a, top + height * a);
            pts[6] = new PointF(x, top);
            pts[7] = new PointF(x + adam * width / 2, y - adam * height / 2);
            return pts;
        }
    }
}
