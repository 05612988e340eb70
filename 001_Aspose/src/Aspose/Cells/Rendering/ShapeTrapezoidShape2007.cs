/*
 * Renders a trapezoid whose two short-side corners are inset by sp, an amount taken from the first
 * adjust value. CalcSp turns the adjust value into that inset and caps it. GenerateRoundedGraph
 * builds the outline with the narrow side at the top or bottom, depending on LineDrawType.
 * TextRect uses the same inset to shrink the text box, and GetConnectionPoints returns four snap
 * points computed from a rectangle alone.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Geometries;
using Aspose.Cells.Internal.Rendering;
namespace Aspose.Cells.Rendering
{
    internal class ShapeTrapezoidShape2007 : BaseShape
    {
        internal ShapeTrapezoidShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {

        }

        /// <summary>
        /// sp = min(width, height) * adjust / Proportion, with 25000 used when there is no geometry
        /// or no adjust value. It is capped at half the width; at that cap the two narrow-side
        /// corners meet and the outline becomes a triangle. For example, width 60 caps sp at 30.
        /// </summary>
        private float CalcSp(RectangleF rectangle)
        {
            float sp;
            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count > 0)
                {
                    sp = System.Math.Min(rectangle.Width, rectangle.Height) * (Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion);
                }
                else
                {
                    sp = System.Math.Min(rectangle.Width, rectangle.Height) * (25000.0f / Proportion);
                }
            }
            else
            {
                sp = System.Math.Min(rectangle.Width, rectangle.Height) * (25000.0f / Proportion);
            }
            float max = rectangle.Width / 2f;
            //正常的最大值不会超过直径的1/2
            if (sp > max)
            {
                sp = max;
            }
            return sp;
        }
        /// <summary>
        /// A zero or negative inset gives a plain rectangle. Otherwise the four corners are joined
        /// in order, clockwise from the narrow side.
        /// </summary>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            GraphicsPath gp = new GraphicsPath();
            float sp = CalcSp(rectangle);
            if (sp <= 0)
            {
                gp.AddRectangle(rectangle);
                gp.CloseFigure();
                return gp;
            }
            PointF[] pts = new PointF[4];
            // Values 1 and 4 put the narrow side on top, because a horizontal mirror of this
            // symmetric shape looks the same. Values 2 and 3 put the narrow side at the bottom.
            if (_shape.LineDrawType == 1 || _shape.LineDrawType == 4)
            {
                pts[0] = new PointF(sp + rectangle.X, rectangle.Y);
                pts[1] = new PointF(rectangle.Width - sp + rectangle.X, rectangle.Y);
                pts[2] = new PointF(rectangle.Width + rectangle.X, rectangle.Height + rectangle.Y);
                pts[3] = new PointF(rectangle.X, rectangle.Height + rectangle.Y);
                gp.AddLine(pts[0], pts[1]); gp.AddLine(pts[1], pts[2]); gp.AddLine(pts[2], pts[3]); gp.AddLine(pts[3], pts[0]);
            }
            if (_shape.LineDrawType == 2 || _shape.LineDrawType == 3)//垂直翻转   顺时针180
            {
                pts[0] = new PointF(rectangle.X, rectangle.Y);
                pts[1] = new PointF(rectangle.Width + rectangle.X, rectangle.Y);
                pts[2] = new PointF(rectangle.Width - sp + rectangle.X, rectangle.Height + rectangle.Y);
                pts[3] = new PointF(sp + rectangle.X, rectangle.Height + rectangle.Y);
                gp.AddLine(pts[0], pts[1]); gp.AddLine(pts[1], pts[2]); gp.AddLine(pts[2], pts[3]); gp.AddLine(pts[3], pts[0]);

            }
            gp.CloseFigure();

            return gp;
        }
        internal override RectangleF TextRect(RectangleF rectText)
        {
            // The base adjustment runs first, and the inset is then taken from the shape's
            // OriginalRect, not from the text box.
            rectText = base.TextRect(rectText);

            RectangleF rectangle = this._shape.OriginalRect;
            float sp = CalcSp(rectangle);
            // A near-zero inset leaves the base text box unchanged.
            if (sp < 0.00001)
            {
                return rectText;
            }

            //原直角三角形两直角边
            float h = rectangle.Width * 0.8f;
            // w = sp*h/(sp+h) is always smaller than sp. For width 100 and sp 25, h is 80 and w is
            // about 19.05. With height 50, w2 is about 9.52, so the box shrinks by about 38.1
            // across and 19.05 down.
            float w = sp * h / (sp + h);
            //子类形长宽Width/Height = Original长宽Width/Height
            float w2 = rectangle.Height / rectangle.Width * w;
            // The vertical inset w2 scales w by height over width, so the text box keeps the
            // shape's proportions.
            rectText.X += w;
            rectText.Y += w2;
            rectText.Width -= w * 2;
            rectText.Height -= w2 * 2;
            return rectText;
        }

        /// <summary>
        /// Returns the top and bottom midpoints and the midpoints of the two slanted sides. The
        /// inset is min(width, height) * 0.25, or that minimum times the raw adjust value used as a
        /// fraction. For a 100 by 80 box at the origin with no adjust, a is 20 and the side points
        /// are (10, 40) and (90, 40).
        /// </summary>
        internal static PointF[] GetConnectionPoints(RectangleF r, Aspose.Cells.Drawing.Geometry geometry)
        {
            float width = r.Width;
            float height = r.Height;
            float left = r.X;
            float top = r.Y;
            float right = r.X + width;
            float bottom = r.Y + height;
            float x = left + width / 2;
            float y = top + height / 2;

            float a = (float)(Math.Min(width, height) * 0.25);
            if (geometry != null)
            {
                if (geometry.ShapeAdjustValues.Count > 0)
                {
                    a = (float)(System.Math.Min(width, height) * geometry.ShapeAdjustValues[0].Value);
                }

            }
            PointF[] pts = new PointF[4];
            pts[0] = new PointF(x, top);
            pts[1] = new PointF(left + a / 2, y);
            pts[2] = new PointF(x, bottom);
            pts[3] = new PointF(right - a / 2, y);

            return pts;
        }
    }

}
