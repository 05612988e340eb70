/*
 * Builds a rectangle whose two diagonal corner pairs can be rounded with different radii, and the
 * inset area used for its text. Both radii come from the first two adjust values when at least two
 * exist. Otherwise the first radius is 16% of the shorter side and the second is zero, so a single
 * adjust value is not used. With LeftTop2RightBottom or RightBottom2LeftTop, the first radius
 * rounds the top-left and bottom-right corners and the second rounds the other pair; the two _T
 * types swap the pairs. DrawText applies GetInnerRect to OriginalRect before calling the base
 * DrawText overload.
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
    /// <summary>
    /// ShapeRoundDiagonalCornerRectangleShape2007
    /// </summary>
    internal class ShapeRoundDiagonalCornerRectangleShape2007 : BaseShape
    {
        internal ShapeRoundDiagonalCornerRectangleShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape) { }

        /// <summary>
        /// 获取生成圆角的图形。
        /// </summary>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            // diameter0F and diameter1F act as radii, since each arc box is twice their size;
            // recPts holds the six edge points used when only one pair is rounded.
            float diameter0F = 0, diameter1F = 0;
            PointF[] recPts = new PointF[6];
            GraphicsPath path = new GraphicsPath();

            if (_shape.Geometry != null)
            {
                // Both radii need at least two adjust values; each is a fraction of the shorter
                // side, scaled through ShapeShape2007.Proportion.
                if (_shape.Geometry.AdjustValues.Count > 1)
                {
                    diameter0F = System.Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / ShapeShape2007.Proportion;
                    diameter1F = System.Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(_shape.Geometry.AdjustValues[1]) / ShapeShape2007.Proportion;
                }
                else
                {
                    // Default: 16% of the shorter side for the first pair and square corners for
                    // the second, so a 100 x 50 rectangle gets a radius of 8.
                    diameter0F = System.Math.Min(rectangle.Width, rectangle.Height) * 0.16f;
                    diameter1F = 0;
                }
            }
            else
            {
                diameter0F = System.Math.Min(rectangle.Width, rectangle.Height) * 0.16f;
                diameter1F = 0;
            }
            // The outline is a plain rectangle when the first radius is not positive and the
            // second is zero.
            if (diameter0F <= 0 && diameter1F == 0)
            {
                path.AddRectangle(rectangle);
                path.CloseFigure();
                return path;
            }

            // Both arc boxes start at the top-left corner with a side twice the radius; each
            // branch moves them to the corner being drawn before adding the arc.
            RectangleF arc0F = new RectangleF(rectangle.Location, new SizeF(diameter0F * 2F, diameter0F * 2F));
            RectangleF arc1F = new RectangleF(rectangle.Location, new SizeF(diameter1F * 2F, diameter1F * 2F));
            // All four corners are rounded. GraphicsPath joins each arc to the next with a
            // straight edge, so only the arcs are added, clockwise from the top-left.
            if (diameter0F != 0 && diameter1F != 0)
            {
                switch (_shape.LineDrawType)
                {
                    case LineDrawEnum.LeftTop2RightBottom:
                    case LineDrawEnum.RightBottom2LeftTop:
                        // Top-left and bottom-right use the first radius; top-right and
                        // bottom-left use the second. For 100 x 50 with radii 8 and 4, the boxes
                        // are (0,0,16,16), (92,0,8,8), (84,34,16,16) and (0,42,8,8).
                        path.AddArc(arc0F, 180, 90);
                        arc1F.X = rectangle.Right - diameter1F * 2F;
                        path.AddArc(arc1F, 270, 90);

                        arc0F.X = rectangle.Right - diameter0F * 2F;
                        arc0F.Y = rectangle.Bottom - diameter0F * 2F;
                        path.AddArc(arc0F, 0, 90);
                        arc1F.X = rectangle.Left;
                        arc1F.Y = rectangle.Bottom - diameter1F * 2F;
                        path.AddArc(arc1F, 90, 90);
                        break;
                    case LineDrawEnum.LeftTop2RightBottom_T:
                    case LineDrawEnum.RightBottom2LeftTop_T:
                        // The _T types start with the second radius at top-left, so the two pairs
                        // trade places.
                        path.AddArc(arc1F, 180, 90);
                        arc0F.X = rectangle.Right - diameter0F * 2F;
                        path.AddArc(arc0F, 270, 90);

                        arc1F.X = rectangle.Right - diameter1F * 2F;
                        arc1F.Y = rectangle.Bottom - diameter1F * 2F;
                        path.AddArc(arc1F, 0, 90);
                        arc0F.X = rectangle.Left;
                        arc0F.Y = rectangle.Bottom - diameter0F * 2F;
                        path.AddArc(arc0F, 90, 90);
                        break;
                }
            }
            else if (diameter0F != 0 && diameter1F == 0)
            {
                // Only the first pair is rounded; the other two corners are sharp points joined by
                // straight lines.
                switch (_shape.LineDrawType)
                {
                    case LineDrawEnum.LeftTop2RightBottom:
                    case LineDrawEnum.RightBottom2LeftTop:
                        // Non-_T layout: arcs at top-left and bottom-right, with lines through the
                        // sharp top-right and bottom-left corners. recPts[0], [2], [3] and [5] are
                        // where the straight edges meet the arcs.
                        recPts[0] = new PointF(diameter0F + rectangle.X, rectangle.Y);
                        recPts[1] = new PointF(rectangle.Right, rectangle.Y);
                        recPts[2] = new PointF(rectangle.Right, rectangle.Bottom - diameter0F);
                        recPts[3] = new PointF(rectangle.Right - diameter0F, rectangle.Bottom);
                        recPts[4] = new PointF(rectangle.X, rectangle.Bottom);
                        recPts[5] = new PointF(rectangle.X, diameter0F + rectangle.Y);
                        path.AddArc(arc0F, 180, 90);
                        path.AddLine(recPts[0], recPts[1]);
                        path.AddLine(recPts[1], recPts[2]);
                        arc0F.X = rectangle.Right - diameter0F * 2F;
                        arc0F.Y = rectangle.Bottom - diameter0F * 2F;
                        path.AddArc(arc0F, 0, 90);
                        path.AddLine(recPts[3], recPts[4]);
                        // This line ends at the start of the top-left arc, and CloseFigure below
                        // joins the two.
                        path.AddLine(recPts[4], recPts[5]);
                        break;
                    case LineDrawEnum.LeftTop2RightBottom_T:
                    case LineDrawEnum.RightBottom2LeftTop_T:
                        // _T layout: the first radius rounds top-right and bottom-left, while
                        // top-left and bottom-right stay sharp.
                        recPts[0] = new PointF(rectangle.X, rectangle.Y);
                        recPts[1] = new PointF(rectangle.Right - diameter0F, rectangle.Y);
                        recPts[2] = new PointF(rectangle.Right, diameter0F + rectangle.Y);
                        recPts[3] = new PointF(rectangle.Right, rectangle.Bottom);
                        recPts[4] = new PointF(diameter0F + rectangle.X, rectangle.Bottom);
                        recPts[5] = new PointF(rectangle.X, rectangle.Bottom - diameter0F);
                        path.AddLine(recPts[0], recPts[1]);
                        arc0F.X = rectangle.Right - diameter0F * 2F;
                        path.AddArc(arc0F, 270, 90);
                        path.AddLine(recPts[2], recPts[3]);
                        path.AddLine(recPts[3], recPts[4]);
                        arc0F.X = rectangle.Left;
                        arc0F.Y = rectangle.Bottom - diameter0F * 2F;
                        path.AddArc(arc0F, 90, 90);
                        path.AddLine(recPts[5], recPts[0]);
                        break;
                }
            }
            else if (diameter0F == 0 && diameter1F != 0)
            {
                // Only the second pair is rounded. Non-_T puts its arcs at top-right and
                // bottom-left, the corners the second radius owns when both are set.
                switch (_shape.LineDrawType)
                {
                    case LineDrawEnum.LeftTop2RightBottom:
                    case LineDrawEnum.RightBottom2LeftTop:
                        recPts[0] = new PointF(rectangle.X, rectangle.Y);
                        recPts[1] = new PointF(rectangle.Right - diameter1F, rectangle.Y);
                        recPts[2] = new PointF(rectangle.Right, diameter1F + rectangle.Y);
                        recPts[3] = new PointF(rectangle.Right, rectangle.Bottom);
                        recPts[4] = new PointF(diameter1F + rectangle.X, rectangle.Bottom);
                        recPts[5] = new PointF(rectangle.X, rectangle.Bottom - diameter1F);
                        path.AddLine(recPts[0], recPts[1]);
                        arc1F.X = rectangle.Right - diameter1F * 2F;
                        path.AddArc(arc1F, 270, 90);
                        path.AddLine(recPts[2], recPts[3]);
                        path.AddLine(recPts[3], recPts[4]);
                        arc1F.X = rectangle.Left;
                        arc1F.Y = rectangle.Bottom - diameter1F * 2F;
                        path.AddArc(arc1F, 90, 90);
                        path.AddLine(recPts[5], recPts[0]);
                        break;
                    case LineDrawEnum.LeftTop2RightBottom_T:
                    case LineDrawEnum.RightBottom2LeftTop_T:
                        // _T layout with only the second radius: arcs at top-left and
                        // bottom-right.
                        recPts[0] = new PointF(diameter1F + rectangle.X, rectangle.Y);
                        recPts[1] = new PointF(rectangle.Right, rectangle.Y);
                        recPts[2] = new PointF(rectangle.Right, rectangle.Bottom - diameter1F);
                        recPts[3] = new PointF(rectangle.Right - diameter1F, rectangle.Bottom);
                        recPts[4] = new PointF(rectangle.X, rectangle.Bottom);
                        recPts[5] = new PointF(rectangle.X, diameter1F + rectangle.Y);
                        path.AddArc(arc1F, 180, 90);
                        path.AddLine(recPts[0], recPts[1]);
                        path.AddLine(recPts[1], recPts[2]);
                        arc1F.X = rectangle.Right - diameter1F * 2F;
                        arc1F.Y = rectangle.Bottom - diameter1F * 2F;
                        path.AddArc(arc1F, 0, 90);
                        path.AddLine(recPts[3], recPts[4]);
                        path.AddLine(recPts[4], recPts[5]);
                        break;
                }
            }
            // Closes the last segment back to the start of the figure.
            path.CloseFigure();
            return path;
        }

        internal override void DrawText()
        {
            // Text layout starts from OriginalRect, so GetInnerRect recomputes the radii from that
            // rectangle, not from the one given to GenerateRoundedGraph.
            RectangleF rectTextLayout = _shape.OriginalRect;

            rectTextLayout = GetInnerRect(rectTextLayout);
            DrawText(rectTextLayout);
        }


        /// <summary>
        /// Returns the text area: the rectangle inset equally on all four sides by a third of the
        /// larger radius, whatever the LineDrawType.
        /// </summary>
        private RectangleF GetInnerRect(RectangleF rectangle)
        {
            float diameter0F = 0, diameter1F = 0;

            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count > 1)
                {
                    diameter0F = System.Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / ShapeShape2007.Proportion;
                    diameter1F = System.Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(_shape.Geometry.AdjustValues[1]) / ShapeShape2007.Proportion;
                }
                else
                {
                    diameter0F = System.Math.Min(rectangle.Width, rectangle.Height) * 0.16f;
                    diameter1F = 0f;
                }
            }
            else
            {
                diameter0F = System.Math.Min(rectangle.Width, rectangle.Height) * 0.16f;
                diameter1F = 0f;
            }
            // Unlike GenerateRoundedGraph, the rectangle is returned unchanged only when both
            // radii are non-positive.
            if (diameter0F <= 0 && diameter1F <= 0)
            {
                return rectangle;
            }
            RectangleF rect = new RectangleF(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);

            // Example: 100 x 50 with the default radius 8 gives an inset of about 2.67 on every
            // side, so the text area is about (2.67, 2.67, 94.67, 44.67).
            float delt0 = diameter0F / 3;
            float delt1 = diameter1F / 3;
            float delt = ((delt0 > delt1) ? delt0 : delt1);

            float left = delt, top = delt, right = delt, bottom = delt;

            rect.X += left;
            rect.Width -= left;
            rect.Width -= right;
            rect.Y += top;
            rect.Height -= top;
            rect.Height -= bottom;

            return rect;
        }
    }
}
