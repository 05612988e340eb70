/*
 * Builds a flat hexagon whose left and right ends come to points, and keeps text in the band
 * between those points. GenerateRoundedGraph stores the corner inset sp in a field and
 * GetInnerRect reads it, so text placement assumes the outline was generated first.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Internal.Rendering;
namespace Aspose.Cells.Rendering
{
    internal class FlowchartPreparationShape2003 : BaseShape
    {
        float sp = 0;
        internal FlowchartPreparationShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, (BaseShapeDrawing)shape)
        {

        }
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            GraphicsPath path = new GraphicsPath();
            // sp is 24% of the shorter side. A 100 by 50 rectangle gives 12 and the points (12,
            // 0), (88, 0), (100, 25), (88, 50), (12, 50), (0, 25) relative to the offset. A zero
            // or negative size falls back to a plain rectangle.
            sp = Math.Min(rectangle.Width, rectangle.Height) * 0.24f;
            if (sp <= 0)
            {
                path.AddRectangle(rectangle);
                path.CloseFigure();
                return path;
            }
            PointF[] pts = new PointF[6];
            // Points are placed from _offsetX and _offsetY; rectangle.X and rectangle.Y are not
            // read here.
            pts[0] = new PointF(sp + _offsetX, _offsetY);
            pts[1] = new PointF(rectangle.Width - sp + _offsetX, _offsetY);
            pts[2] = new PointF(rectangle.Width + _offsetX, rectangle.Height / 2 + _offsetY);
            pts[3] = new PointF(rectangle.Width - sp + _offsetX, rectangle.Height + _offsetY);
            pts[4] = new PointF(sp + _offsetX, rectangle.Height + _offsetY);
            pts[5] = new PointF(_offsetX, rectangle.Height / 2 + _offsetY);

            path.AddLine(pts[0], pts[1]);
            path.AddLine(pts[1], pts[2]);
            path.AddLine(pts[2], pts[3]);
            path.AddLine(pts[3], pts[4]);
            path.AddLine(pts[4], pts[5]);
            path.AddLine(pts[5], pts[0]);
            path.CloseFigure();
            return path;

        }
        internal override void DrawText(RectangleF rectText)
        {
            rectText = GetInnerRect(rectText);
            base.DrawText(rectText);
        }

        private RectangleF GetInnerRect(RectangleF rectangle)
        {
            // With sp = 12 and width 100, the text gets x + 12 and width 76.
            float x = rectangle.X + sp;
            float y = rectangle.Y;
            RectangleF rect1 = new RectangleF(x, y, rectangle.Width - 2 * sp, rectangle.Height);
            return rect1;
        }
    }
}
