/*
 * Draws a regular pentagon from five fixed-ratio points in the rectangle, pointing up or down
 * according to LineDrawType. It also supplies a text rectangle inset from the slanted sides and
 * six connection points laid out for the upward form.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    internal class ShapeRegularPentagonShape2007 : BaseShape
    {
        internal ShapeRegularPentagonShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
        }
        internal override RectangleF TextRect(RectangleF rectText)
        { 
            // The offsets come from the shape's own size, not rectText: 20% of the width off each
            // side and 24% of the height off the top only. For a 100 by 80 shape, the text moves
            // 20 right and 19.2 down and loses 40 of width and 19.2 of height.
            float xOffset = _shape.OriginalRect.Width * 0.2f;
            float yOffset = _shape.OriginalRect.Height * 0.24f;
            rectText.X += xOffset;
            rectText.Y += yOffset;
            rectText.Width -= 2 * xOffset;
            rectText.Height -= 1f * yOffset;

            return base.TextRect(rectText);
        }
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            GraphicsPath gp = new GraphicsPath();
            PointF[] pentPoints = new PointF[5];
            switch (_shape.LineDrawType)
            {
                // Cases 1 and 4 point up: the apex is at the top centre, the side vertices at 38%
                // of the height, and the base vertices at 19% and 81% of the width. For 100 by 80
                // with zero offsets, this gives (50,0), (100,30.4), (81,80), (19,80), (0,30.4).
                case 1:
                case 4:
                    pentPoints[0] = new PointF(rectangle.Width / 2 + _offsetX, _offsetY);
                    pentPoints[1] = new PointF(rectangle.Width + _offsetX, rectangle.Height / 2 - rectangle.Height / 2 * 0.240f + _offsetY);
                    pentPoints[2] = new PointF(rectangle.Width / 2 + rectangle.Width / 2 * 0.62f + _offsetX, rectangle.Height + _offsetY);
                    pentPoints[3] = new PointF(rectangle.Width / 2 - rectangle.Width / 2 * 0.62f + _offsetX, rectangle.Height + _offsetY);
                    pentPoints[4] = new PointF(_offsetX, rectangle.Height / 2 - rectangle.Height / 2 * 0.240f + _offsetY);
                    break;
                // Cases 2 and 3 are the same pentagon upside down, with the side vertices at 62%
                // of the height and the apex at the bottom centre.
                case 2:
                case 3:
                    pentPoints[0] = new PointF(_offsetX + rectangle.Width / 2 * 0.38f, _offsetY);
                    pentPoints[1] = new PointF(rectangle.Width / 2 + rectangle.Width / 2 * 0.62f + _offsetX, _offsetY);
                    pentPoints[2] = new PointF(rectangle.Width + _offsetX, rectangle.Height / 2 + rectangle.Height / 2 * 0.24F + _offsetY);
                    pentPoints[3] = new PointF(rectangle.Width / 2 + _offsetX, _offsetY + rectangle.Height);
                    pentPoints[4] = new PointF(_offsetX, rectangle.Height / 2 + rectangle.Height / 2 * 0.24F + _offsetY);
                    break;
                // Any other value leaves all points at (0,0), so the path has no area.
                default:
                    break;
            }
            gp.AddLine(pentPoints[0], pentPoints[1]);
            gp.AddLine(pentPoints[1], pentPoints[2]);
            gp.AddLine(pentPoints[2], pentPoints[3]);
            gp.AddLine(pentPoints[3], pentPoints[4]);
            gp.AddLine(pentPoints[4], pentPoints[0]);
            gp.CloseFigure();
            return gp;
        }
        internal static PointF[] GetConnectionPoints(RectangleF r)
        {
            float x1 = r.X;
            float y1 = r.Y;
            float x2 = r.X + r.Width;
            float y2 = r.Y + r.Height;

            float cx = x1 + r.Width / 2;
            float cy = y1 + r.Height / 2;

            float widthRate = r.Width;
            float heightRate = r.Height;

            // The points follow the upward form whatever LineDrawType is: top apex, left vertex,
            // bottom-left, bottom centre, bottom-right, right vertex. For 100 by 80 at the origin
            // they are (50,0), (0,30.4), (19,80), (50,80), (81,80), (100,30.4).
            PointF[] pPts = new PointF[6];
            pPts[0] = new PointF(cx, y1);
            pPts[1] = new PointF(x1, cy - heightRate / 2 * 0.24f);
            pPts[2] = new PointF(cx - widthRate / 2 * 0.62f, y2);
            pPts[3] = new PointF(cx, y2);
            pPts[4] = new PointF(cx + widthRate / 2 * 0.62f, y2);
            pPts[5] = new PointF(x2, pPts[1].Y);
            return pPts;
        }
    }
}
