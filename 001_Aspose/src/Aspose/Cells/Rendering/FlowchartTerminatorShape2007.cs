/*
 * Draws the flowchart terminator as a rounded bar: two half-ellipse ends, each 0.3 of the width,
 * joined by straight top and bottom edges. Text is inset using the margins that fit inside one
 * end's ellipse.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
namespace Aspose.Cells.Rendering
{
    class FlowchartTerminatorShape2007 : BaseShape
    {
        internal FlowchartTerminatorShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, (BaseShapeDrawing)shape)
        {


        }
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float X = rectangle.X;
            float Y = rectangle.Y;
            float W = rectangle.Width;
            float H = rectangle.Height;

            GraphicsPath gp = new GraphicsPath();
            // The right end is the right half of an ellipse spanning X+0.7W..X+W. It sweeps 180
            // degrees from the top (270) to the bottom. The next line then runs back along the
            // bottom between the two ellipse centres at 0.85W and 0.15W.
            gp.AddArc(X + 0.7f * W, Y, 0.3f * W, H, 270, 180);
            gp.AddLine(X + 0.85f * W, Y + H, X + 0.15f * W, Y + H);
            // The left end sweeps from the bottom (90) to the top, and the last line closes the
            // top edge back to where the right arc starts.
            gp.AddArc(X, Y, 0.3f * W, H, 90, 180);
            gp.AddLine(X + 0.15f * W, Y, X + 0.85f * W, Y);

            return gp;
        }

        internal override void DrawText(RectangleF rectText)
        {
            rectText = this.GetInnerRect(rectText);
            base.DrawText(rectText);
        }

        private RectangleF GetInnerRect(RectangleF rectangle)
        {



            // The left end's full ellipse, before it is halved.
            RectangleF ellipseRect = new RectangleF(rectangle.X, rectangle.Y, rectangle.Width*0.3f, rectangle.Height);
            RectangleF rectInEllipse = ShapeHelperShape2007.GetInnerRectOfEllipse(ellipseRect);

            // The inset of the ellipse's inner rectangle from the bounds' corner is used as a
            // margin on all four sides. The text area therefore spans both ends and keeps this
            // distance from every edge.
            float deltaX = rectInEllipse.X - rectangle.X;
            float deltaY = rectInEllipse.Y - rectangle.Y;
            float X = rectInEllipse.X ;
            float Y = rectInEllipse.Y ;
            RectangleF rect = new RectangleF(X, Y, rectangle.Width-2*deltaX, rectangle.Height-2*deltaY);
            return rect;
        }

    }
}
