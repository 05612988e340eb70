/*
 * Renders a rectangle with one wavy edge drawn as a single cubic Bézier. GenerateRoundedGraph uses
 * LineDrawType to pick which edge waves and which way it tilts. Types 1 and 4 wave along the
 * bottom and types 2 and 3 along the top, each pair mirrored left to right. DrawText narrows the
 * text rectangle to the 80% band away from the wave, and GetInnerRect keys on the same type
 * numbers so the band follows the outline.
 */
namespace Aspose.Cells.Rendering
{
    using Aspose.Cells;
    using Aspose.Cells.Drawing;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    internal class FlowchartDocumentShape2003 : BaseShape
    {
        internal FlowchartDocumentShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) : base(g, x, y, shape)
        {
        }

        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            GraphicsPath path = new GraphicsPath();
            PointF[] tfArray = new PointF[4];
            // Each case adds the edges in order around the rectangle. With CloseFigure at the end
            // they form one closed outline.
            switch (this._shape.LineDrawType)
            {
                case 1:
                    tfArray[0] = new PointF(rectangle.X, rectangle.Y);
                    tfArray[1] = new PointF(rectangle.X + rectangle.Width, rectangle.Y);
                    tfArray[2] = new PointF(rectangle.X + rectangle.Width, rectangle.Y + (0.8f * rectangle.Height));
                    // Type 1 bottom: the right corner is raised to 0.8 of the height and the left
                    // to 0.93. With height 100 the curve runs from 80 on the right to 93 on the
                    // left.
                    tfArray[3] = new PointF(rectangle.X, rectangle.Y + (0.93f * rectangle.Height));
                    PointF point3 = new PointF(rectangle.X + (rectangle.Width / 2f), rectangle.Y + (rectangle.Height * 1.13f));
                    PointF point4 = new PointF(rectangle.X + (rectangle.Width / 2f), rectangle.Y + (0.8f * rectangle.Height));
                    path.AddLine(tfArray[0], tfArray[1]);
                    path.AddLine(tfArray[1], tfArray[2]);
                    // Both control points sit at mid-width, at 80 and 113 for height 100. The
                    // lower one pulls the curve down past the left end to form the wave.
                    path.AddBezier(tfArray[2], point4, point3, tfArray[3]);
                    path.AddLine(tfArray[3], tfArray[0]);
                    break;

                case 2:
                    // Type 2 moves the wave to the top. The left end sits at 0.07 of the height
                    // and the right end at 0.2, which are 7 and 20 for height 100.
                    tfArray[0] = new PointF(rectangle.X, rectangle.Y + (rectangle.Height * 0.07f));
                    tfArray[1] = new PointF(rectangle.X + rectangle.Width, rectangle.Y + (rectangle.Height * 0.2f));
                    tfArray[2] = new PointF(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height);
                    tfArray[3] = new PointF(rectangle.X, rectangle.Y + rectangle.Height);
                    // These controls mirror the bottom case through the top edge, at -13 and 20
                    // for height 100, so the wave can rise above rectangle.Y.
                    PointF point = new PointF(rectangle.X + (rectangle.Width / 2f), rectangle.Y - (rectangle.Height * 0.13f));
                    PointF point2 = new PointF(rectangle.X + (rectangle.Width / 2f), rectangle.Y + (0.2f * rectangle.Height));
                    path.AddBezier(tfArray[0], point, point2, tfArray[1]);
                    path.AddLine(tfArray[1], tfArray[2]);
                    path.AddLine(tfArray[2], tfArray[3]);
                    path.AddLine(tfArray[3], tfArray[0]);
                    break;

                case 3:
                    tfArray[0] = new PointF(rectangle.X, rectangle.Y + (rectangle.Height * 0.2f));
                    tfArray[1] = new PointF(rectangle.X + rectangle.Width, rectangle.Y + (rectangle.Height * 0.07f));
                    tfArray[2] = new PointF(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height);
                    tfArray[3] = new PointF(rectangle.X, rectangle.Y + rectangle.Height);
                    // These assignments reuse the locals declared in the case 2 section, since all
                    // switch sections share one scope in C#. The same holds for point3 and point4
                    // in case 4, which are declared in case 1.
                    point = new PointF(rectangle.X + (rectangle.Width / 2f), rectangle.Y - (rectangle.Height * 0.13f));
                    point2 = new PointF(rectangle.X + (rectangle.Width / 2f), rectangle.Y + (0.2f * rectangle.Height));
                    // Type 3 swaps the end heights and passes the controls in reverse order,
                    // mirroring type 2 left to right.
                    path.AddBezier(tfArray[0], point2, point, tfArray[1]);
                    path.AddLine(tfArray[1], tfArray[2]);
                    path.AddLine(tfArray[2], tfArray[3]);
                    path.AddLine(tfArray[3], tfArray[0]);
                    break;

                case 4:
                    tfArray[0] = new PointF(rectangle.X, rectangle.Y);
                    tfArray[1] = new PointF(rectangle.X + rectangle.Width, rectangle.Y);
                    tfArray[2] = new PointF(rectangle.X + rectangle.Width, rectangle.Y + (0.93f * rectangle.Height));
                    tfArray[3] = new PointF(rectangle.X, rectangle.Y + (0.8f * rectangle.Height));
                    point3 = new PointF(rectangle.X + (rectangle.Width / 2f), rectangle.Y + (rectangle.Height * 1.13f));
                    point4 = new PointF(rectangle.X + (rectangle.Width / 2f), rectangle.Y + (0.8f * rectangle.Height));
                    path.AddLine(tfArray[0], tfArray[1]);
                    path.AddLine(tfArray[1], tfArray[2]);
                    // Type 4 mirrors type 1: the right end is at 0.93 and the left end at 0.8,
                    // with the controls reversed.
                    path.AddBezier(tfArray[2], point3, point4, tfArray[3]);
                    path.AddLine(tfArray[3], tfArray[0]);
                    break;
            }
            path.CloseFigure();
            return path;
        }

        internal override void DrawText(RectangleF rectText)
        {
            rectText = this.GetInnerRect(rectText);
            base.DrawText(rectText);
        }

        private RectangleF GetInnerRect(RectangleF rectangle)
        {
            float x = rectangle.X;
            float y = rectangle.Y;
            // Types 2 and 3 have the wave on top, so their band starts 0.2 of the height down.
            // Types 1 and 4 keep the top edge.
            switch (this._shape.LineDrawType)
            {
                case 1:
                    break;

                case 2:
                    y = rectangle.Y + (rectangle.Height * 0.2f);
                    break;

                case 3:
                    y = rectangle.Y + (rectangle.Height * 0.2f);
                    break;

                case 4:
                    break;
            }
            // Every type keeps the full width and 0.8 of the height. For height 100 the band is 20
            // to 100 with a top wave and 0 to 80 with a bottom one. All of the wave's control and
            // end points lie in the remaining 0.2, so the curve stays outside the band.
            return new RectangleF(x, y, rectangle.Width, rectangle.Height * 0.8f);
        }
    }
}
