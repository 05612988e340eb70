/*
 * Builds the outline of a sequential-access storage symbol: a 300° elliptical arc plus a straight
 * tail that runs from the arc's open end out to one corner of the box and along one edge.
 * LineDrawType 1 to 4 picks which corner gets the tail, and any other value returns an empty path.
 * Text goes into the rectangle that the ellipse helper derives from the box.
 */
using System;

using System.Drawing;
using System.Drawing.Drawing2D;

using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.Rendering
{
    internal class FlowchartSequentialAccessStorageShape2007 : BaseShape
    {
        internal FlowchartSequentialAccessStorageShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
        }

        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float x = rectangle.X;
            float y = rectangle.Y;
            float width = rectangle.Width;
            float height = rectangle.Height;

            GraphicsPath gp = new GraphicsPath();

            // p and q are a point on the ellipse at 315° in the maths convention, with y flipped
            // for the screen by the sign before the sine. The sign chosen in each case sets which
            // quadrant the point lands in. Example: a 100×100 box at the origin gives (85.36,
            // 85.36) in case 1.
            double p, q;
            switch (_shape.LineDrawType)
            {
                case 1:
                    p = x + width / 2 + width / 2 * Math.Cos(ShapeMath.ToRadians(315));
                    q = y + height / 2 - height / 2 * Math.Sin(ShapeMath.ToRadians(315));

                    // The arc starts at 45° in clockwise screen angles, which is the point (p,q),
                    // and runs 300° counterclockwise. The tail then goes from the bottom centre to
                    // the bottom-right corner, up to q, and back to (p,q), closing the figure.
                    gp.AddArc(x, y, width, height, 45, -300);
                    gp.AddLine(x + width / 2, y + height, x + width, y + height);
                    gp.AddLine(x + width, y + height, x + width, (float)q);
                    gp.AddLine(x + width, (float)q, (float)p, (float)q);
                    break;
                case 2:
                    // Case 2 mirrors case 1 top to bottom: the arc starts at -45° (upper right),
                    // and the tail runs along the top edge to the top-right corner.
                    gp.AddArc(x, y, width, height, -45, 300);
                    p = x + width / 2 + width / 2 * Math.Cos(ShapeMath.ToRadians(315));
                    q = y + height / 2 + height / 2 * Math.Sin(ShapeMath.ToRadians(315));

                    gp.AddLine(x + width / 2, y, x + width, y);
                    gp.AddLine(x + width, y, x + width, (float)q);
                    gp.AddLine(x + width, (float)q, (float)p, (float)q);
                    break;
                case 3:
                    // Case 3 starts the arc at the top centre and uses p,q in the upper left. The
                    // tail runs left to the box edge, up to the top-left corner, and back to the
                    // top centre where the arc began.
                    gp.AddArc(x, y, width, height, 270, 300);
                    p = x + width / 2 - width / 2 * Math.Cos(ShapeMath.ToRadians(315));
                    q = y + height / 2 + height / 2 * Math.Sin(ShapeMath.ToRadians(315));

                    gp.AddLine((float)p, (float)q, x, (float)q);
                    gp.AddLine(x, (float)q, x, y);
                    gp.AddLine(x, y, x + width / 2, y);
                    break;
                case 4:
                    // Case 4 mirrors case 3 top to bottom, with the tail going to the bottom-left
                    // corner and back to the bottom centre.
                    gp.AddArc(x, y, width, height, 90, -300);
                    p = x + width / 2 - width / 2 * Math.Cos(ShapeMath.ToRadians(315));
                    q = y + height / 2 - height / 2 * Math.Sin(ShapeMath.ToRadians(315));

                    gp.AddLine((float)p, (float)q, x, (float)q);
                    gp.AddLine(x, (float)q, x, y + height);
                    gp.AddLine(x, y + height, x + width / 2, y + height);
                    break;
            }
            return gp;
        }

        internal override void DrawText(RectangleF rectText)
        {
            rectText = ShapeHelperShape2007.GetInnerRectOfEllipse(rectText);
            base.DrawText(rectText);
        }
    }
}
