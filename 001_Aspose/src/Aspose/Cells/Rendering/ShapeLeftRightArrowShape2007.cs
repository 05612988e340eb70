/*
 * Draws a double-headed horizontal block arrow and keeps the text box that fits its shaft.
 * GenerateRoundedGraph builds a ten-point outline from the first two adjust values. On the normal
 * path it also stores the text area in mTextRect. TextRect just returns that field, so it gives
 * the shaft box only after the outline has been generated. GetConnectionPoints works on its own,
 * from a separate list of fractions.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.TextBoxes;
namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Summary description for ShapeLeftRightArrowShape2007.
    /// </summary>
    internal class ShapeLeftRightArrowShape2007 : BaseShape
    {

        /// <summary>
        /// Text area shared between GenerateRoundedGraph and TextRect. It starts as the whole shape
        /// box from the constructor and keeps its last value when the outline collapses.
        /// </summary>
        RectangleF mTextRect = new RectangleF();
        internal ShapeLeftRightArrowShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
            mTextRect = new RectangleF(x, y, shape.OriginalRect.Width, shape.OriginalRect.Height);
        }
        /// <summary>
        /// Only the rectangle's size is used; positions come from _offsetX/_offsetY. Each head is W
        /// - extruGraphWidth long, which works out to min(W, H) times adjust value 1 over
        /// Proportion. The shaft is adjust value 0 times the height. Example: 200 by 40, both
        /// values half of Proportion: shaft 20, spaceRatio 5, extruGraphWidth 180, each head 20
        /// long.
        /// </summary>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float rightGraphHeight = 1;
            float extruGraphWidth = 1;
            PointF[] p = new PointF[10];
            GraphicsPath gPath = new GraphicsPath();
            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count > 1)
                {
                    rightGraphHeight = rectangle.Height * (Convert.ToSingle(_shape.Geometry.AdjustValues[0])) / Proportion;
                    float spaceRatio;
                    if (rectangle.Width > rectangle.Height)
                        spaceRatio = rectangle.Width / rectangle.Height;
                    else
                        spaceRatio = 1;
                    extruGraphWidth = rectangle.Width * (1 - (Convert.ToSingle(_shape.Geometry.AdjustValues[1])) / (Proportion * spaceRatio));
                }
                else
                {
                    //设置默认系统值
                    rightGraphHeight = rectangle.Height * (50000f / Proportion);
                    float spaceRatio = rectangle.Width > rectangle.Height ? rectangle.Width / rectangle.Height : 1;
                    extruGraphWidth = rectangle.Width * (1 - 50000f / (Proportion * spaceRatio));
                }
            }
            else
            {
                //设置默认系统值
                rightGraphHeight = rectangle.Height * (50000f / Proportion);
                float spaceRatio = rectangle.Width > rectangle.Height ? rectangle.Width / rectangle.Height : 1;
                extruGraphWidth = rectangle.Width * (1 - 50000f / (Proportion * spaceRatio));
            }
            // A non-positive shaft with zero-length heads gives open lines: the left middle to the
            // right middle, plus the full right edge.
            if ((rightGraphHeight <= 0) && extruGraphWidth == rectangle.Width)
            {
                p[0] = new PointF(_offsetX, rectangle.Height / 2 + _offsetY);
                p[1] = new PointF(rectangle.Width + _offsetX, _offsetY);
                p[2] = new PointF(rectangle.Width + _offsetX, rectangle.Height / 2 + _offsetY);
                p[3] = new PointF(rectangle.Width + _offsetX, rectangle.Height + _offsetY);
                gPath.AddLine(p[0], p[2]);
                gPath.AddLine(p[1], p[2]);
                gPath.AddLine(p[2], p[3]);
                return gPath;
            }
            // A non-positive shaft with heads at least as long as the width gives a triangle
            // pointing right, from the two left corners to the right middle.
            if ((rightGraphHeight <= 0) && (extruGraphWidth <= 0))
            {
                p[0] = new PointF(_offsetX, _offsetY);
                p[1] = new PointF(rectangle.Width + _offsetX, rectangle.Height / 2 + _offsetY);
                p[2] = new PointF(_offsetX, rectangle.Height + _offsetY);
                gPath.AddLine(p[0], p[1]);
                gPath.AddLine(p[1], p[2]);
                gPath.AddLine(p[2], p[0]);
                return gPath;
            }
            else
            {

                // All four draw types produce the same points. The outline goes from the left tip
                // to the left head's top corner and along the shaft top to the right head base at
                // x = extruGraphWidth. It continues around the right tip and back along the shaft
                // bottom.
                switch (_shape.LineDrawType)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                        p[0] = new PointF(_offsetX, rectangle.Height / 2 + _offsetY);
                        p[1] = new PointF(rectangle.Width - extruGraphWidth + _offsetX,
                        _offsetY);
                        p[2] = new PointF(rectangle.Width - extruGraphWidth + _offsetX,
                        (rectangle.Height - rightGraphHeight) / 2 + _offsetY);
                        p[3] = new PointF(extruGraphWidth + _offsetX,
                        (rectangle.Height - rightGraphHeight) / 2 + _offsetY);
                        p[4] = new PointF(extruGraphWidth + _offsetX, _offsetY);
                        p[5] = new PointF(rectangle.Width + _offsetX,rectangle.Height / 2  + _offsetY);
                        p[6] = new PointF(extruGraphWidth + _offsetX,rectangle.Height + _offsetY);
                        p[7] = new PointF(extruGraphWidth + _offsetX,(rectangle.Height - rightGraphHeight) / 2 + rightGraphHeight + _offsetY);
                        p[8] = new PointF(rectangle.Width - extruGraphWidth + _offsetX,rectangle.Height - (rectangle.Height - rightGraphHeight) / 2 + _offsetY);
                        p[9] = new PointF(rectangle.Width - extruGraphWidth + _offsetX, rectangle.Height + _offsetY);

                        break;
                    default:
                        break;
                }
                gPath.AddLine(p[0], p[1]);
                gPath.AddLine(p[1], p[2]);
                gPath.AddLine(p[2], p[3]);
                gPath.AddLine(p[3], p[4]);
                gPath.AddLine(p[4], p[5]);
                gPath.AddLine(p[5], p[6]);
                gPath.AddLine(p[6], p[7]);
                gPath.AddLine(p[7], p[8]);
                gPath.AddLine(p[8], p[9]);
                gPath.AddLine(p[9], p[0]);
                gPath.CloseFigure();
                // dty is how far past each head base a head's sloped edge crosses the shaft top: L
                // * (H - shaft) / H. The text box reaches that far into both heads, so its width
                // is the shaft length W - 2L plus 2 * dty, and its height is the shaft. Example
                // above: dty 10, giving a box from x 10 to 190 and y 10 to 30, relative to the
                // offsets.
                float dty = (p[2].Y - p[1].Y) / (p[0].Y - p[1].Y) * (p[1].X - p[0].X);
                mTextRect = new RectangleF(p[2].X - dty, p[2].Y, 2*extruGraphWidth-rectangle.Width+2*dty, rightGraphHeight);
                return gPath;
            }
        }

        /// <summary>
        /// Returns whatever GenerateRoundedGraph last stored, so call it only after the outline has
        /// been built.
        /// </summary>
        internal override RectangleF TextRect(RectangleF rectText)
        {
            return mTextRect;
        }
        #region ConnectionPoint
        /// <summary>
        /// Gives eight glue points, in this order: the right head base's top corner, the shaft top
        /// at the centre, the left head base's top corner, the left tip, the left head's bottom
        /// corner, the shaft bottom at the centre, the right head's bottom corner, and the right
        /// tip. arrowNeck plays the role of extruGraphWidth. Example: 200 by 40 with defaults gives
        /// ratio 5 and arrowNeck 180, so the head bases sit at left + 180 and right - 180.
        /// </summary>
        internal static PointF[] GetConnectionPoints(RectangleF r, Aspose.Cells.Drawing.Geometry geometry)
        {
            float left = r.X;
            float top = r.Y;
            float right = r.X + r.Width;
            float bottom = r.Y + r.Height;
            float centerX = left + r.Width / 2f;
            float centerY = top + r.Height / 2f;

            float width = r.Width;
            float height = r.Height;
            float ratio = width > height ? width / height : 1f;

            float arrowRadius = height / 2f;
            float arrowNeck = width * (1f - 0.5f / ratio);
            // The list is used only when it holds at least two entries, used as fractions
            // without Proportion scaling.
            if (geometry != null && geometry.ShapeAdjustValues.Count > 1)
            {
                arrowRadius = height * (float)geometry.ShapeAdjustValues[0].Value;
                arrowNeck = width * (1f - (float)geometry.ShapeAdjustValues[1].Value / ratio);
            }
            PointF[] points = new PointF[8];
            points[0] = new PointF(left + arrowNeck, top);
            points[1] = new PointF(centerX, top + (height - arrowRadius) / 2f);
            points[2] = new PointF(right - arrowNeck, top);
            points[3] = new PointF(left, centerY);
            points[4] = new PointF(points[2].X, bottom);
            points[5] = new PointF(centerX, bottom - (height - arrowRadius) / 2f);
            points[6] = new PointF(points[0].X, bottom);
            points[7] = new PointF(right, centerY);
            return points;
        }
        #endregion
    }
}
