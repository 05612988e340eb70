/*
 * Builds the outline of a punched-tape flowchart symbol: a band whose top and bottom edges are
 * each a two-arc wave, with straight sides between them. GenerateRoundedGraph only returns the
 * path. LineDrawType 1 and 3 give one wave phase, 2 and 4 give the mirrored phase, and any other
 * value returns an empty path. Text is kept in the middle 60% of the height, and
 * GetConnectionPoints places four anchor points on the wave's centre lines and the sides.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.Rendering
{
    internal class FlowchartPunchedTapeShape2007 : BaseShape
    {
        internal FlowchartPunchedTapeShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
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
            switch (_shape.LineDrawType)
            {
                case 1:
                case 3:
                    // Each arc covers half the width and 20% of the height, so each wave fits
                    // within the top or bottom 10% band. On the top edge, the negative sweep from
                    // 180° passes 270° and arches up, and the second arc passes 90° and dips down.
                    gp.AddArc(x, y, 0.5f * width, 0.2f * height, 180, -180);
                    gp.AddArc(x + 0.5f * width, y, 0.5f * width, 0.2f * height, 180, 180);
                    // The sides join the centre lines of the two waves. For a height of 100 they
                    // run from y+10 to y+90.
                    gp.AddLine(x + width, y + 0.1f * height, x + width, y + 0.9f * height);
                    gp.AddArc(x + 0.5f * width, y + 0.8f * height, 0.5f * width, 0.2f * height, 0, -180);
                    gp.AddArc(x, y + 0.8f * height, 0.5f * width, 0.2f * height, 0, 180);
                    gp.AddLine(x, y + 0.9f * height, x, y + 0.1f * height);
                    break;
                case 2:
                // Cases 2 and 4 flip each sweep sign, so the top edge dips first and then arches,
                // and the bottom edge is mirrored the same way.
                case 4:
                    gp.AddArc(x, y, 0.5f * width, 0.2f * height, 180, 180);
                    gp.AddArc(x + rectangle.Width * 0.5f, y, 0.5f * width, 0.2f * height, 180, -180);
                    gp.AddLine(x + width, y + 0.1f * height, x + width, y + 0.9f * height);
                    gp.AddArc(x + rectangle.Width * 0.5f, y + 0.8f * height, 0.5f * width, 0.2f * height, 0, 180);
                    gp.AddArc(x, y + 0.8f * height, 0.5f * width, 0.2f * height, 0, -180);
                    gp.AddLine(x, y + 0.9f * height, x, y + 0.1f * height);
                    break;
            }
            return gp;
        }

        internal override void DrawText(RectangleF rectText)
        {
            rectText = GetInnerRect(rectText);
            base.DrawText(rectText);
        }

        private RectangleF GetInnerRect(RectangleF rectangle)
        {
            float x = rectangle.X;
            // The text band runs from 20% to 80% of the height, clear of both wave bands. A height
            // of 100 gives y+20 and a band 60 tall.
            float y = rectangle.Y + rectangle.Height * 0.2f;

            RectangleF rect = new RectangleF(x, y, rectangle.Width, rectangle.Height * 0.6f);
            return rect;
        }

        internal static PointF[] GetConnectionPoints(RectangleF r)
        {
            float x = r.X;
            float y = r.Y;
            float right = r.X + r.Width;
            float bottom = r.Y + r.Height;
            float pJ = x + r.Width / 2;
            float pO = y + r.Height / 2;
            // Here width holds r.Height, so the top and bottom points are inset 10% of the height
            // onto the wave centre lines. Example: (0,0,200,100) gives (100,10), (0,50), (100,90)
            // and (200,50).
            float width = r.Height;

            PointF[] points = new PointF[4];
            points[0] = new PointF(pJ, y + 0.1f * width);
            points[1] = new PointF(x, pO);
            points[2] = new PointF(pJ, bottom - 0.1f * width);
            points[3] = new PointF(right, pO);

            return points;
        }


    }
}
