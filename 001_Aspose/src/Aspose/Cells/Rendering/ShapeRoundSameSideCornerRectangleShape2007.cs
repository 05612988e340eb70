/*
 * Builds a rectangle whose top corner pair and bottom corner pair can be rounded with separate
 * radii, and the text area inside it. The first two adjust values give the radii when at least two
 * exist. Otherwise the first radius is 16% of the shorter side and the second is zero.
 * LeftTop2RightBottom and RightBottom2LeftTop_T round the top corners with the first radius and
 * the bottom corners with the second; LeftTop2RightBottom_T and RightBottom2LeftTop reverse this.
 * TextRect exposes GetInnerRect, which repeats the radius calculation and the same grouping, so a
 * change must be made in both methods.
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
    /// ShapeRoundSameSideCornerRectangleShape2007
    /// </summary>
    internal class ShapeRoundSameSideCornerRectangleShape2007 : BaseShape
    {
        internal ShapeRoundSameSideCornerRectangleShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape) { }

        /// <summary>
        /// 获取生成圆角的图形。
        /// </summary>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            // recPts only holds the two ends of the straight edge drawn when one pair of corners
            // stays square.
            float diameter0F = 0, diameter1F = 0;
            PointF[] recPts = new PointF[5];
            GraphicsPath path = new GraphicsPath();
            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count > 1)
                {
                    // Each radius is a fraction of the shorter side scaled through
                    // ShapeShape2007.Proportion; a single adjust value is not enough and gives the
                    // default below.
                    diameter0F = System.Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / ShapeShape2007.Proportion;
                    diameter1F = System.Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(_shape.Geometry.AdjustValues[1]) / ShapeShape2007.Proportion;
                }
                else
                {
                    // Default for a 100 x 50 rectangle: the first radius is 8 and the second is 0,
                    // so with LeftTop2RightBottom only the top corners are rounded.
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
            // Both pairs are rounded: four arcs clockwise from the top-left, each box twice its
            // radius, and GraphicsPath joins consecutive arcs with straight edges.
            if (diameter0F != 0 && diameter1F != 0)
            {
                if (_shape.LineDrawType == LineDrawEnum.LeftTop2RightBottom || _shape.LineDrawType == LineDrawEnum.RightBottom2LeftTop_T)
                {
                    // Top arcs use the first radius and bottom arcs the second. For 100 x 50 with
                    // radii 8 and 4, the boxes are (0,0,16,16), (84,0,16,16), (92,42,8,8) and
                    // (0,42,8,8).
                    RectangleF arc0F = new RectangleF(rectangle.Location, new SizeF(diameter0F * 2F, diameter0F * 2F));
                    RectangleF arc1F = new RectangleF(rectangle.Location, new SizeF(diameter1F * 2F, diameter1F * 2F));
                    path.AddArc(arc0F, 180, 90);
                    arc0F.X = rectangle.Right - diameter0F * 2F;
                    path.AddArc(arc0F, 270, 90);
                    arc1F.X = rectangle.Right - diameter1F * 2F;
                    arc1F.Y = rectangle.Bottom - diameter1F * 2F;
                    path.AddArc(arc1F, 0, 90);
                    arc1F.X = rectangle.Left;
                    path.AddArc(arc1F, 90, 90);
                    path.CloseFigure();
                }
                else if (_shape.LineDrawType == LineDrawEnum.LeftTop2RightBottom_T || _shape.LineDrawType == LineDrawEnum.RightBottom2LeftTop)
                {
                    RectangleF arc0F = new RectangleF(rectangle.Location, new SizeF(diameter0F * 2F, diameter0F * 2F));
                    RectangleF arc1F = new RectangleF(rectangle.Location, new SizeF(diameter1F * 2F, diameter1F * 2F));
                    // The same four arcs with the radii swapped: the second radius on top and the
                    // first at the bottom.
                    path.AddArc(arc1F, 180, 90);
                    arc1F.X = rectangle.Right - diameter1F * 2F;
                    path.AddArc(arc1F, 270, 90);
                    arc0F.X = rectangle.Right - diameter0F * 2F;
                    arc0F.Y = rectangle.Bottom - diameter0F * 2F;
                    path.AddArc(arc0F, 0, 90);
                    arc0F.X = rectangle.Left;
                    path.AddArc(arc0F, 90, 90);
                    path.CloseFigure();
                }
            }
            else if (diameter0F != 0 && diameter1F == 0)
            {
                // Only the first radius is non-zero, so one pair is rounded and the opposite edge
                // is a straight line between two sharp corners.
                if (_shape.LineDrawType == LineDrawEnum.LeftTop2RightBottom || _shape.LineDrawType == LineDrawEnum.RightBottom2LeftTop_T)
                {
                    RectangleF arc0F = new RectangleF(rectangle.Location, new SizeF(diameter0F * 2F, diameter0F * 2F));
                    // Draws the top arcs and then a line from the bottom-right to the bottom-left
                    // corner. The path joins the top-right arc to that line, and CloseFigure joins
                    // the bottom-left corner back to the first arc.
                    path.AddArc(arc0F, 180, 90);
                    arc0F.X = rectangle.Right - diameter0F * 2F;
                    path.AddArc(arc0F, 270, 90);

                    recPts[0] = new PointF(rectangle.Right, rectangle.Bottom);
                    recPts[1] = new PointF(rectangle.X, rectangle.Bottom);
                    path.AddLine(recPts[0], recPts[1]);
                    path.CloseFigure();
                }
                else if (_shape.LineDrawType == LineDrawEnum.LeftTop2RightBottom_T || _shape.LineDrawType == LineDrawEnum.RightBottom2LeftTop)
                {
                    // Draws the bottom arcs with the first radius, starting at bottom-right. The
                    // top edge runs left to right, and closing the figure returns to the
                    // bottom-right arc.
                    RectangleF arc0F = new RectangleF(rectangle.Location, new SizeF(diameter0F * 2F, diameter0F * 2F));
                    arc0F.X = rectangle.Right - diameter0F * 2F;
                    arc0F.Y = rectangle.Bottom - diameter0F * 2F;
                    path.AddArc(arc0F, 0, 90);
                    arc0F.X = rectangle.Left;
                    path.AddArc(arc0F, 90, 90);

                    recPts[0] = new PointF(rectangle.X, rectangle.Y);
                    recPts[1] = new PointF(rectangle.Right, rectangle.Y);
                    path.AddLine(recPts[0], recPts[1]);
                    path.CloseFigure();
                }
            }
            else if (diameter0F == 0 && diameter1F != 0)
            {
                // Only the second radius is non-zero: the rounded pair is on the bottom for this
                // group and on the top for the other.
                if (_shape.LineDrawType == LineDrawEnum.LeftTop2RightBottom || _shape.LineDrawType == LineDrawEnum.RightBottom2LeftTop_T)
                {
                    RectangleF arc1F = new RectangleF(rectangle.Location, new SizeF(diameter1F * 2F, diameter1F * 2F));
                    arc1F.X = rectangle.Right - diameter1F * 2F;
                    arc1F.Y = rectangle.Bottom - diameter1F * 2F;
                    path.AddArc(arc1F, 0, 90);
                    arc1F.X = rectangle.Left;
                    path.AddArc(arc1F, 90, 90);

                    recPts[0] = new PointF(rectangle.X, rectangle.Y);
                    recPts[1] = new PointF(rectangle.Right, rectangle.Y);
                    path.AddLine(recPts[0], recPts[1]);
                    path.CloseFigure();
                }
                else if (_shape.LineDrawType == LineDrawEnum.LeftTop2RightBottom_T || _shape.LineDrawType == LineDrawEnum.RightBottom2LeftTop)
                {
                    RectangleF arc1F = new RectangleF(rectangle.Location, new SizeF(diameter1F * 2F, diameter1F * 2F));
                    path.AddArc(arc1F, 180, 90);
                    arc1F.X = rectangle.Right - diameter1F * 2F;
                    path.AddArc(arc1F, 270, 90);

                    recPts[0] = new PointF(rectangle.Right, rectangle.Bottom);
                    recPts[1] = new PointF(rectangle.X, rectangle.Bottom);
                    path.AddLine(recPts[0], recPts[1]);
                    path.CloseFigure();
                }
            }

            // 最后闭合曲线
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// The text area comes from GetInnerRect applied to the rectangle passed in.
        /// </summary>
        internal override RectangleF TextRect(RectangleF rectText)
        {
            return GetInnerRect(rectText);
        }

        /// <summary>
        /// Insets each side by half of a third of a radius: left and right by the larger radius,
        /// top and bottom by the radius of their own corner pair.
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
                diameter1F = 0;
            }
            // Returns the rectangle unchanged under the same condition that makes
            // GenerateRoundedGraph draw a plain rectangle.
            if (diameter0F <= 0 && diameter1F == 0)
            {
                return rectangle;
            }

            RectangleF rect = new RectangleF(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);

            // Example: 100 x 50 with default radii 8 and 0 under LeftTop2RightBottom. The thirds
            // are about 2.67 and 0, so X and Y move in about 1.33, the width becomes about 97.33
            // and the height about 48.67.
            float delt0 = diameter0F / 3;
            float delt1 = diameter1F / 3;
            float delt, left = 0, top = 0, right = 0, bottom = 0;
            if (_shape.LineDrawType == LineDrawEnum.LeftTop2RightBottom ||
                _shape.LineDrawType == LineDrawEnum.RightBottom2LeftTop_T)
            {
                delt = ((delt0 > delt1) ? delt0 : delt1);
                left = delt;
                right = delt;
                top = delt0;
                bottom = delt1;
            }
            else
            {
                // The other group gives the second radius to the top inset and the first to the
                // bottom, matching the swapped pairs in GenerateRoundedGraph.
                delt = ((delt0 > delt1) ? delt0 : delt1);
                left = delt;
                right = delt;
                top = delt1;
                bottom = delt0;
            }
            rect.X += left / 2;
            rect.Width -= left / 2;
            rect.Width -= right / 2;
            rect.Y += top / 2;
            rect.Height -= top / 2;
            rect.Height -= bottom / 2;

            // When the shape has characters and a non-zero text rotation, the inset rectangle is
            // passed with OriginalRect and the shape's Rotation to
            // UtilShape2003.GetRotationRectFromOriginRect, and that result is returned instead.
            if (_shape.CharsList.Count > 0 && _shape.TextRotation != 0d)
            {
                rect = UtilShape2003.GetRotationRectFromOriginRect(_shape.OriginalRect, (float)_shape.Rotation, rect);
            }
            return rect;
        }
    }
}
