/*
 * Draws a callout made of a full-height box on one side and an arrow running from it to the
 * opposite edge, and puts text in the box. GenerateRoundedGraph turns four adjust values into the
 * shaft thickness, head half-width, head length and box width. It builds an eleven-point polygon
 * whose side depends on LineDrawType and stores the box bounds in mTextRect. DrawText reads that
 * field, so the geometry must be generated before text is drawn; until then the text uses the
 * whole shape rectangle.
 */
using Aspose.Cells.Rendering;
using System;
using System.Linq;
using System.Drawing;

using System.Drawing.Drawing2D;
using Aspose.Cells.Internal.Rendering;
namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Draws the left-arrow callout and keeps the text rectangle its geometry produces.
    /// </summary>
    internal class ShapeLeftArrowCalloutShape2007 : BaseShape
    {
        private RectangleF mTextRect = new RectangleF();

        internal ShapeLeftArrowCalloutShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
            mTextRect = new RectangleF(x, y, shape.OriginalRect.Width, shape.OriginalRect.Height);
        }
        /// <summary>
        /// Position comes from _offsetX and _offsetY and size from OriginalRect; the rectangle
        /// argument is not read.
        /// </summary>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float x = this._offsetX;
            float y = this._offsetY;
            float w = this._shape.OriginalRect.Width;
            float h = this._shape.OriginalRect.Height;
            float dx1 = 0;
            float dy1 = 0;
            float dx2 = 0;
            float dy2 = 0;
            float x2 = 0;
            float x3 = 0;
            float y2 = 0;
            float bottom = 0;
            float min = Math.Min(w, h);
            if (this._shape.Geometry != null)
            {
                // Indices 0 to 3 are read only when the list holds at least four values.
                if (this._shape.Geometry.AdjustValues.Count > 3)
                {
                    dx1 = min * (Convert.ToSingle(this._shape.Geometry.AdjustValues[0]) / Proportion);
                    dy1 = min * Convert.ToSingle(this._shape.Geometry.AdjustValues[1]) / Proportion;
                    dx2 = min * Convert.ToSingle(this._shape.Geometry.AdjustValues[2]) / Proportion;
                    dy2 = w * Convert.ToSingle(this._shape.Geometry.AdjustValues[3]) / Proportion;
                }
                else
                {
                    dx1 = min * (25000 / Proportion);
                    dy1 = min * (25000 / Proportion);
                    dx2 = min * (25000 / Proportion);
                    dy2 = w * (64616 / Proportion);
                }
            }
            else
            {
                dx1 = min * (25000 / Proportion);
                dy1 = min * (25000 / Proportion);
                dx2 = min * (25000 / Proportion);
                dy2 = w * (64616 / Proportion);
            }
            // x2 is the box width and x3 is w minus the head length. y2 is the offset from the top
            // to a wing, and bottom is the offset from the top to the shaft's edge, half a shaft
            // thickness above the middle. Example with fractions 0.25, 0.25, 0.25, 0.64616 on w
            // 200, h 100: dx1 = dy1 = dx2 = 25, x2 ≈ 129.2, x3 = 175, y2 = 25, bottom = 37.5.
            x2 = dy2;
            x3 = w - dx2;
            y2 = h / 2 - dy1;
            bottom = h / 2 - dx1 / 2;
            GraphicsPath newGraphicsPath = new GraphicsPath();
            PointF[] pathPoints = new PointF[11];
            switch (this._shape.LineDrawType)
            {
                // Box at the right, tip at the left middle; points go clockwise from the box's
                // top-left corner.
                case 1:
                case 2:
                    pathPoints[0] = new PointF(x + w - x2, y);
                    pathPoints[1] = new PointF(x + w, y);
                    pathPoints[2] = new PointF(x + w, y + h);
                    pathPoints[3] = new PointF(x + w - x2, y + h);
                    pathPoints[4] = new PointF(x + w - x2, y + h - bottom);
                    pathPoints[5] = new PointF(x + dx2, y + h - bottom);
                    pathPoints[6] = new PointF(x + dx2, y + h - y2);
                    pathPoints[7] = new PointF(x, y + h / 2);
                    pathPoints[8] = new PointF(x + dx2, y + y2);
                    pathPoints[9] = new PointF(x + dx2, y + bottom);
                    pathPoints[10] = new PointF(x + w - x2, y + bottom);
                    break;
                // Mirrored: the box spans x to x + x2 and the tip is at the right middle.
                case 4:
                case 3:
                    pathPoints[0] = new PointF(x, y);
                    pathPoints[1] = new PointF(x + x2, y);
                    pathPoints[2] = new PointF(x + x2, y + bottom);
                    pathPoints[3] = new PointF(x + x3, y + bottom);
                    pathPoints[4] = new PointF(x + x3, y + y2);
                    pathPoints[5] = new PointF(x + w, y + h / 2);
                    pathPoints[6] = new PointF(x + x3, y + h - y2);
                    pathPoints[7] = new PointF(x + x3, y + h - bottom);
                    pathPoints[8] = new PointF(x + x2, y + h - bottom);
                    pathPoints[9] = new PointF(x + x2, y + h);
                    pathPoints[10] = new PointF(x, y + h);
                    break;
            }
            // The text goes in the full-height callout box: first point to second for width and
            // second point to the box's bottom edge for height.
            mTextRect = new RectangleF(pathPoints[0].X, pathPoints[0].Y, pathPoints[1].X - pathPoints[0].X, Math.Max(pathPoints[2].Y, pathPoints[10].Y) - pathPoints[1].Y);
            // AddPolygon closes the figure itself.
            newGraphicsPath.AddPolygon(pathPoints);
            return newGraphicsPath;
        }
        internal override void DrawText()
        {
            base.DrawText(mTextRect);
        }
        /// <summary>
        /// Returns the box's top centre, the left tip, the box's bottom centre and the right
        /// middle, assuming the box sits at the right. The box width adj4 is a plain fraction of w:
        /// 0.64616 by default, or the fourth ShapeAdjustValues entry when more than three exist.
        /// </summary>
        internal static PointF[] GetConnectionPoints(RectangleF r, Aspose.Cells.Drawing.Geometry geometry)
        {
            float x = r.X;
            float y = r.Y;
            float right = r.X + r.Width;
            float bottom = r.Y + r.Height;
            float midX = r.X + r.Width / 2.0f;
            float midY = r.Y + r.Height / 2.0f;
            float w = r.Width;
            float h = r.Height;
            var adj4 = w * 0.64616f;
            if (geometry != null)
            {
                if (geometry.ShapeAdjustValues.Count > 3)
                    adj4 = w * (float)geometry.ShapeAdjustValues[3].Value;
            }
            PointF[] pathPoints = new PointF[]{
                                new PointF(right-adj4/2, y),
new PointF(x,midY),
new PointF(right-adj4/2,bottom),
new PointF(right, midY)
};
            return pathPoints;
        }
    }
}
