/*
 * Draws the flowchart connector as an ellipse that fills the shape's rectangle, so equal width and
 * height give a circle. Before the base text drawing, the text box is replaced by the rectangle
 * that ShapeHelperShape2003 derives from the ellipse's bounds.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Defines flowchart connector
    /// </summary>
    internal class FlowchartConnectorShape2003 : BaseShape
    {
        /// <summary>
        /// Constructor of flowchart connector
        /// </summary>
        /// <param name="g"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="shape"></param>
        internal FlowchartConnectorShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, (shape))
        {
        }

        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            GraphicsPath gp = new GraphicsPath();
            gp.AddEllipse(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
           return gp;
        }

        internal override void DrawText(RectangleF rectText)
        {
            rectText = ShapeHelperShape2003.GetInnerRectOfEllipse(rectText);
            base.DrawText(rectText);
        }
    }
}
