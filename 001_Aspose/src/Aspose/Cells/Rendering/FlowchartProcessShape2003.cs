/*
 * Outlines the shape as a plain rectangle over the given bounds. With no DrawText override here,
 * text uses the rectangle passed to the base class unchanged.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

using Aspose.Cells.Internal.Rendering;
namespace Aspose.Cells.Rendering
{
    internal class FlowchartProcessShape2003 : BaseShape
    {
        internal FlowchartProcessShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, (BaseShapeDrawing)shape)
        {

        }
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(rectangle);
            return path;
        }
    }
}
