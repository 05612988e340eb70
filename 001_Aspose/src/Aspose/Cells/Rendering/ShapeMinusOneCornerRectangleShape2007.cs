/*
 * Builds the outline of a rectangle with one corner cut off by a straight diagonal, and the
 * reduced area used for its text. GenerateRoundedGraph and GetInnerRect each compute the same cut
 * length, from the first adjust value or as 16% of the shorter side when there is none. Both pick
 * the cut corner from _shape.LineDrawType, so a change to either rule must be made in both
 * methods. DrawText takes the shape's OriginalRect, shrinks it with GetInnerRect and passes the
 * result to the base DrawText overload.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;
using Aspose.Cells.Rendering.StringFormat;
using Aspose.Cells.Rendering.TextBlock;

namespace Aspose.Cells.Rendering
{
    ///<summary>
    /// ShapeMinusOneCornerRectangleShape2007
    ///</summary>
    internal class ShapeMinusOneCornerRectangleShape2007 : BaseShape
    {
        internal ShapeMinusOneCornerRectangleShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape) { }

        /// <summary>
        /// 获取生成圆角的图形。
        /// </summary>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            GraphicsPath path = new GraphicsPath();

            float diameter = 0;
            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count > 0)
                {
                    // The adjust value is divided by ShapeShape2007.Proportion and applied to
                    // Math.Min(Width, Height), so the cut is a fraction of the shorter side and
                    // both legs of the cut have the same length.
                    diameter = System.Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / ShapeShape2007.Proportion;
                }
                else
                {
                    // With no adjust values, or no geometry at all, the default is 16% of the
                    // shorter side: a 100 x 50 rectangle gets a cut of 8.
                    diameter = System.Math.Min(rectangle.Width, rectangle.Height) * 0.16f;
                }
            }
            else
            {
                diameter = System.Math.Min(rectangle.Width, rectangle.Height) * 0.16f;
            }
            // A zero or negative cut length gives a plain closed rectangle, so the point table
            // below is only built for a positive cut.
            if (diameter <= 0)
            {
                path.AddRectangle(rectangle);
                path.CloseFigure();
                return path;
            }

            // Five points: the four corners, with the cut corner replaced by two points that lie
            // the cut length away along each adjacent edge.
            PointF[] recPts = new PointF[5];
            switch (_shape.LineDrawType)
            {
                // Top-right corner cut. For 100 x 50 at the origin with a cut of 8, the points are
                // (0,0), (92,0), (100,8), (100,50), (0,50).
                case LineDrawEnum.LeftTop2RightBottom:
                    recPts[0] = new PointF(rectangle.X, rectangle.Y);
                    recPts[1] = new PointF(rectangle.Right - diameter, rectangle.Y);
                    recPts[2] = new PointF((rectangle.Right), diameter + rectangle.Y);
                    recPts[3] = new PointF(rectangle.Right, rectangle.Bottom);
                    recPts[4] = new PointF(rectangle.X, rectangle.Bottom);
                    break;
                // Bottom-right corner cut: the right edge stops the cut length above the bottom.
                case LineDrawEnum.LeftTop2RightBottom_T:
                    recPts[0] = new PointF(rectangle.X, rectangle.Y);
                    recPts[1] = new PointF(rectangle.Right, rectangle.Y);
                    recPts[2] = new PointF(rectangle.Right, rectangle.Bottom - diameter);
                    recPts[3] = new PointF(rectangle.Right - diameter, rectangle.Bottom);
                    recPts[4] = new PointF(rectangle.X, rectangle.Bottom);
                    break;
                // Bottom-left corner cut.
                case LineDrawEnum.RightBottom2LeftTop:
                    recPts[0] = new PointF(rectangle.X, rectangle.Y);
                    recPts[1] = new PointF(rectangle.Right, rectangle.Y);
                    recPts[2] = new PointF(rectangle.Right, rectangle.Bottom);
                    recPts[3] = new PointF(diameter + rectangle.X, rectangle.Bottom);
                    recPts[4] = new PointF(rectangle.X, rectangle.Bottom - diameter);
                    break;
                // Top-left corner cut.
                case LineDrawEnum.RightBottom2LeftTop_T:
                    recPts[0] = new PointF(diameter + rectangle.X, rectangle.Y);
                    recPts[1] = new PointF(rectangle.Right, rectangle.Y);
                    recPts[2] = new PointF(rectangle.Right, rectangle.Bottom);
                    recPts[3] = new PointF(rectangle.X, rectangle.Bottom);
                    recPts[4] = new PointF(rectangle.X, diameter + rectangle.Y);
                    break;
            }
            // The segments run in table order and the last returns to the first point, giving one
            // closed pentagon.
            path.AddLine(recPts[0], recPts[1]);
            path.AddLine(recPts[1], recPts[2]);
            path.AddLine(recPts[2], recPts[3]);
            path.AddLine(recPts[3], recPts[4]);
            path.AddLine(recPts[4], recPts[0]);

            // 最后闭合曲线
            path.CloseFigure();
            return path;
        }

        internal override void DrawText()
        {
            // Text uses the shape's OriginalRect rather than the rectangle given to
            // GenerateRoundedGraph, so the cut length is recomputed from this rectangle.
            RectangleF rectTextLayout = _shape.OriginalRect;
            rectTextLayout = GetInnerRect(rectTextLayout);
            DrawText(rectTextLayout);

        }


        /// <summary>
        /// Insets the rectangle by half the cut length on the two sides that meet at the cut
        /// corner; the other two sides are unchanged.
        /// </summary>
        private RectangleF GetInnerRect(RectangleF rectangle)
        {
            float diameter = 0;
            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count > 0)
                {
                    diameter = System.Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / ShapeShape2007.Proportion;
                }
                else
                {
                    diameter = System.Math.Min(rectangle.Width, rectangle.Height) * 0.16f;
                }
            }
            else
            {
                diameter = System.Math.Min(rectangle.Width, rectangle.Height) * 0.16f;
            }
            if (diameter <= 0)
            {
                return rectangle;
            }
            RectangleF rect = new RectangleF(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);

            // Example: a cut of 8 gives an inset of 4, so for LeftTop2RightBottom a 100 x 50
            // rectangle at the origin becomes (0, 4, 96, 46).
            float delt = diameter / 2f;
            float left = 0;
            float top = 0;
            float right = 0;
            float bottom = 0;
            switch (_shape.LineDrawType)
            {
                case LineDrawEnum.LeftTop2RightBottom:
                    top = delt;
                    right = delt;
                    break;
                case LineDrawEnum.LeftTop2RightBottom_T:
                    right = delt;
                    bottom = delt;
                    break;
                case LineDrawEnum.RightBottom2LeftTop:
                    left = delt;
                    bottom = delt;
                    break;
                case LineDrawEnum.RightBottom2LeftTop_T:
                    left = delt;
                    top = delt;
                    break;
            }
           
            rect.X += left;
            rect.Width -= left;
            rect.Width -= right;
            rect.Y += top;
            rect.Height -= top;
            rect.Height -= bottom;

            return rect;
        }


        /// <summary>
        /// 获取矩形的连接点。
        /// </summary>
        /// <param name="r">矩形格式。</param>
        static internal PointF[] GetConnectionPoints(RectangleF r)
        {
            float fLeft = r.X;
            float fTop = r.Y;
            float fRight = r.X + r.Width;
            float fBottom = r.Y + r.Height;
            float fX = fLeft + r.Width / 2;
            float fY = fTop + r.Height / 2;

            PointF p3 = new PointF(fX, fTop);
            PointF p1 = new PointF(fLeft, fY);
            PointF p2 = new PointF(fX, fBottom);
            PointF p0 = new PointF(fRight, fY);
            // The points are ordered right, bottom, left and top edge midpoints: for a 100 x 50
            // rectangle at the origin, (100,25), (50,50), (0,25), (50,0).
            PointF[] points = new PointF[] { p0, p2, p1, p3 };
            return points;
        }
    }
}
