/*
 * Draws the flowchart process shape as a plain rectangle that fills the bounds it is given,
 * keeping the base class's text handling.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
namespace Aspose.Cells.Rendering
{
    class FlowchartProcessShape2007 : BaseShape
    {
        internal FlowchartProcessShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {


        }
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            GraphicsPath gp = new GraphicsPath();
            gp.AddRectangle(rectangle);
            return gp;
        }
    }
}
