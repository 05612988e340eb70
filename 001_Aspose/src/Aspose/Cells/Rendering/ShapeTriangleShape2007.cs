/*
 * Renders an isosceles or skewed triangle whose apex position along its base comes from the first
 * adjust value. GenerateRoundedGraph places the apex and base for each LineDrawType and returns a
 * closed three-line path. TextRect delegates to GetInnerRect, which finds the apex the same way
 * for the text box passed in and returns a box inside the triangle. GetConnectionPoints returns
 * six snap points from a rectangle and a Geometry.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Geometries;
using Aspose.Cells.Internal.Rendering;
namespace Aspose.Cells.Rendering
{
    internal class ShapeTriangleShape2007 : BaseShape
    {
        internal ShapeTriangleShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {

        }

        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {

            GraphicsPath gp = new GraphicsPath();
            PointF[] pts = new PointF[3];

            // adam is the apex distance from the left side: width * adjust / Proportion, or half
            // the width when there is no geometry or no adjust value.
            float adam;
            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count > 0)
                {
                    adam = (rectangle.Width
                        * System.Convert.ToSingle(_shape.Geometry.AdjustValues[0])
                        / Proportion);


                }
                else
                {
                    adam = rectangle.Width / 2;
                }

            }
            else
            {
                adam = rectangle.Width / 2;
            }
            // LineDrawType picks the orientation: 1 is the plain triangle, 4 is a horizontal
            // mirror, 2 is a vertical flip and 3 is both flips.
            switch (_shape.LineDrawType)
            {
                case 1:
                    // Plain: the apex is on the top edge at adam, and the base runs along the
                    // bottom.
                    pts[0] = new PointF(adam + rectangle.X, rectangle.Y);
                    pts[1] = new PointF(rectangle.Width + rectangle.X, rectangle.Height + rectangle.Y);
                    pts[2] = new PointF(rectangle.X, rectangle.Height + rectangle.Y);
                    break;
                case 4:
                    // Horizontal mirror: the apex is measured from the right side, so with width
                    // 100 and adam 30 it lands at x 70.
                    pts[0] = new PointF(rectangle.Width + rectangle.X - adam, rectangle.Y);
                    pts[1] = new PointF(rectangle.Width + rectangle.X, rectangle.Height + rectangle.Y);
                    pts[2] = new PointF(rectangle.X, rectangle.Height + rectangle.Y);
                    break;
                case 2:
                    // Vertical flip: the base is along the top, and the apex is on the bottom edge
                    // at adam.
                    pts[0] = new PointF(rectangle.X, rectangle.Y);
                    pts[1] = new PointF(rectangle.Width + rectangle.X, rectangle.Y);
                    pts[2] = new PointF(adam + rectangle.X, rectangle.Height + rectangle.Y);
                    break;
                case 3:
                    // Both flips: the apex is on the bottom edge at width - adam, and the base is
                    // along the top.
                    pts[0] = new PointF(rectangle.Width + rectangle.X - adam, rectangle.Height + rectangle.Y);
                    pts[1] = new PointF(rectangle.Width + rectangle.X, rectangle.Y);
                    pts[2] = new PointF(rectangle.X, rectangle.Y);
                    break;
            }

            gp.AddLine(pts[0], pts[1]);
            gp.AddLine(pts[1], pts[2]);
            gp.AddLine(pts[2], pts[0]);
            gp.CloseFigure();
            return gp;
        }

        internal override RectangleF TextRect(RectangleF rectText)
        {
            // The triangle's text box comes only from GetInnerRect; the base class adjustment is
            // not applied.
            return this.GetInnerRect(rectText);
        }

        private RectangleF GetInnerRect(RectangleF rectangle)
        {
            // adam is computed from the width of the rectangle passed in, which here is the text
            // box, not the shape's box.
            float adam;
            GraphicsPath gp = new GraphicsPath();
            PointF[] pts = new PointF[3];

            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count > 0)
                {
                    adam = (rectangle.Width
                        * System.Convert.ToSingle(_shape.Geometry.AdjustValues[0])
                        / Proportion);


                }
                else
                {
                    adam = rectangle.Width / 2;
                }

            }
            else
            {
                adam = rectangle.Width / 2;
            }
            // Mirrored and unmirrored types share points, so a mirrored apex does not move the
            // text box. Only the vertical flip changes which half is used.
            switch (_shape.LineDrawType)
            {
                case 1:
                case 4:
                    pts[0] = new PointF(adam + rectangle.X, rectangle.Y);
                    pts[1] = new PointF(rectangle.Width + rectangle.X, rectangle.Height + rectangle.Y);
                    pts[2] = new PointF(rectangle.X, rectangle.Height + rectangle.Y);
                    break;

                case 2:
                case 3:
                    pts[0] = new PointF(rectangle.X, rectangle.Y);
                    pts[1] = new PointF(rectangle.Width + rectangle.X, rectangle.Y);
                    pts[2] = new PointF(adam + rectangle.X, rectangle.Height + rectangle.Y);
                    break;
            }

            // The box starts at the midpoint of the edge from the first to the third point, and
            // for types 2 and 3 it takes the wider top half. For type 1 with width 100, height 80
            // and adam 50, this gives x = 25, y = 40, width 50 and height 40.
            float x = (pts[2].X + pts[0].X) / 2;
            float y = (pts[1].Y + pts[0].Y) / 2;
            float apexX = (_shape.LineDrawType == 2 || _shape.LineDrawType == 3) ? pts[2].X : pts[0].X;
            float width = (pts[1].X + apexX) / 2 - x;
            //稍微调整一下。
            float height = rectangle.Height / 2;
            gp.Dispose();
            return new RectangleF(x, y, width, height);
        }
        /// <summary>
        /// Returns the apex, the midpoint of the left side, the bottom-left corner, the point on
        /// the base below the apex, the bottom-right corner and the midpoint of the right side.
        /// adam is width times the raw adjust value used as a fraction, or half the width by
        /// default.
        /// </summary>
        internal static PointF[] GetConnectionPoints(RectangleF rect, Aspose.Cells.Drawing.Geometry geometry)
        {
            float left = rect.X;
            float top = rect.Y;
            float right = rect.X + rect.Width;
            float bottom = rect.Y + rect.Height;
            float x = left + rect.Width / 2;
            float y = top + rect.Height / 2;
            PointF[] pts = new PointF[6];
            float adam = rect.Width / 2;
            if (geometry != null)
            {
                if (geometry.ShapeAdjustValues.Count > 0)
                {
                    adam = (float)(rect.Width * geometry.ShapeAdjustValues[0].Value);
                }

            }
            // For a 100 by 80 box at the origin with the default adam of 50, the points are (50,
            // 0), (25, 40), (0, 80), (50, 80), (100, 80) and (75, 40).
            pts[0] = new PointF(left + adam, top);
            pts[1] = new PointF(left + adam / 2, y);
            pts[2] = new PointF(left, bottom);
            pts[3] = new PointF(pts[0].X, pts[2].Y);
            pts[4] = new PointF(right, pts[2].Y);
            pts[5] = new PointF(left + (rect.Width + adam) / 2, pts[1].Y);

            return pts;
        }
    }

}
