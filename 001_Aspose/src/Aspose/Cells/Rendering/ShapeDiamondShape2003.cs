/*
 * Draws a diamond by giving the base shape a four-point outline through the midpoints of the
 * bounding box edges, and a centred text box half the shape's width and height.
 */
using System.Drawing;
using Aspose.Cells.Internal.Rendering;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// ShapeDiamondShape2003。
    /// </summary>
    internal class ShapeDiamondShape2003 : BaseShape
    {
        /// <summary>
        /// 创建菱形
        /// </summary>
        internal ShapeDiamondShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) : base(g, x, y, shape)
        {
        }

        /// <summary>
        /// 主要图层
        /// </summary>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            GraphicsPath gp = new GraphicsPath();
            PointF[] pointfs = new PointF[4];

            // Only the rectangle's width and height are used, placed at _offsetX/_offsetY.
            // Example: width 80, height 40 at offset (0,0) gives (40,0), (80,20), (40,40), (0,20).
            pointfs[0] = new PointF(rectangle.Width / 2 + _offsetX, _offsetY);
            pointfs[1] = new PointF(rectangle.Width + _offsetX, rectangle.Height / 2 + _offsetY);
            pointfs[2] = new PointF(rectangle.Width / 2 + _offsetX, rectangle.Height + _offsetY);
            pointfs[3] = new PointF(_offsetX, rectangle.Height / 2 + _offsetY);

            gp.AddLine(pointfs[0], pointfs[1]);
            gp.AddLine(pointfs[1], pointfs[2]);
            gp.AddLine(pointfs[2], pointfs[3]);
            gp.AddLine(pointfs[3], pointfs[0]);
            gp.CloseFigure();
            return gp;
        }

        /// <summary>
        /// 绘图文本
        /// </summary>
        internal override void DrawText()
        {
            // The centred half-size box is the largest upright rectangle that fits inside the
            // diamond. Example: ActualRect width 80 gives X + 20 and width 40.
            RectangleF rect = new RectangleF(_shape.ActualRect.X + _shape.ActualRect.Width * 0.25f, _shape.ActualRect.Y + _shape.ActualRect.Height * 0.25f, _shape.ActualRect.Width * 0.5f, _shape.ActualRect.Height * 0.5f);
            base.DrawText(rect);
        }
    }
}
