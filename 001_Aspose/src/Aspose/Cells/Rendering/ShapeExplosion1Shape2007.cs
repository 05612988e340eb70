/*
 * Draws an explosion shape as a fixed jagged 28-point polygon scaled into the given rectangle. Its
 * text goes in a fixed inner box, not one derived from the polygon. DrawText adjusts that box for
 * the outline weight, the alignment and the margins before passing it to UtilShape2007.DrawText.
 * GetConnectionPoints returns four of the polygon's vertices scaled into a bounding rectangle.
 */
using Aspose.Cells.Drawing;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Draw Explosion1 Shape using DrawingML
    /// </summary>
    internal class ShapeExplosion1Shape2007 : BaseShape
    {
        /// <summary>
        /// create graphics path for explosion shape.
        /// </summary>
        internal ShapeExplosion1Shape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, shape)
        {
        }

        /// <summary>
        /// Generate the graphics path of the shape
        /// </summary>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float x = rectangle.X;
            float y = rectangle.Y;
            float width = rectangle.Width;
            float height = rectangle.Height;
            // Each vertex is a fraction of the width and height. Index 6 touches the top, 10 the
            // right, 22 the bottom and 26 the left, so the polygon reaches all four sides of the
            // rectangle; AddPolygon closes it back to the first vertex.
            PointF[] points = new[]{
                new PointF(x+0.0557f*width,y+0.3832f*height),
                new PointF(x+0.2516f*width,y+0.3641f*height),
                new PointF(x+0.2103f*width,y+0.1712f*height),
                new PointF(x+0.3979f*width,y+0.2962f*height),
                new PointF(x+0.4516f*width,y+0.0898f*height),
                new PointF(x+0.532f*width,y+0.2038f*height),
                new PointF(x+0.6866f*width,y+0f*height),
                new PointF(x+0.6742f*width,y+0.269f*height),
                new PointF(x+0.8351f*width,y+0.1495f*height),
                new PointF(x+0.7588f*width,y+0.3044f*height),
                new PointF(x+1f*width,y+0.3098f*height),
                new PointF(x+0.7876f*width,y+0.4375f*height),
                new PointF(x+0.8474f*width,y+0.5245f*height),
                new PointF(x+0.7588f*width,y+0.5734f*height),
                new PointF(x+0.8742f*width,y+0.7228f*height),
                new PointF(x+0.6784f*width,y+0.6658f*height),
                new PointF(x+0.6928f*width,y+0.8043f*height),
                new PointF(x+0.5649f*width,y+0.7391f*height),
                new PointF(x+0.5402f*width,y+0.875f*height),
                new PointF(x+0.4598f*width,y+0.8043f*height),
                new PointF(x+0.4062f*width,y+0.913f*height),
                new PointF(x+0.3505f*width,y+0.8397f*height),
                new PointF(x+0.2287f*width,y+1f*height),
                new PointF(x+0.2247f*width,y+0.8451f*height),
                new PointF(x+0.0619f*width,y+0.8261f*height),
                new PointF(x+0.1567f*width,y+0.712f*height),
                new PointF(x+0f*width,y+0.5978f*height),
                new PointF(x+0.1835f*width,y+0.538f*height)};
            GraphicsPath result = new GraphicsPath();
            result.AddPolygon(points);
            return result;
        }

        /// <summary>
        /// draw text
        /// </summary>
        internal override void DrawText()
        {
            // Fixed inner box as fractions of ActualRect; for a 200×100 rect at the origin it is
            // (56, 36, 74, 40).
            RectangleF textRect = new RectangleF(_shape.ActualRect.X + _shape.ActualRect.Width * 0.28f, _shape.ActualRect.Y + _shape.ActualRect.Height * 0.36f, _shape.ActualRect.Width * 0.37f, _shape.ActualRect.Height * 0.4f);
            if (!_shape.Line.IsNoLine)
            {
                // Shrinks each side by half the line weight so the text stays inside the stroke;
                // weight 2 turns the example into (57, 37, 72, 38).
                textRect.Inflate(-(_shape.Line.Weight / 2), -(_shape.Line.Weight / 2));
            }

            float len = UtilShape2007.GetTextOffSetWidth(_shape.Font);
            // Left or Top moves the box right by the font-based offset without narrowing it.
            // Bottom or Right narrows it by the same amount, and other alignments leave it
            // unchanged.
            if (_shape.TextHorizontalAlignment == TextAlignmentType.Left || _shape.TextHorizontalAlignment == TextAlignmentType.Top)
            {
                textRect.X += len;
            }
            else if (_shape.TextHorizontalAlignment == TextAlignmentType.Bottom || _shape.TextHorizontalAlignment == TextAlignmentType.Right)
            {
                textRect.Width -= len;
            }

            // Margins shift the box's position rather than shrink it.
            textRect.X += (float)(_shape.TextFrame.LeftMargin);
            textRect.Y += (float)(_shape.TextFrame.TopMargin);

            // Text that is exactly a single newline draws nothing.
            if (_shape.Text.Equals("\n"))
            {
            }
            else
            {
                UtilShape2007.DrawText(
                    _graphics,
                    _shape,
                    textRect,
                    _shape.Text,
                    _shape.TextOrientation,
                    _shape.Font,
                    _shape.FontColor,
                    _shape.TextHorizontalAlignment,
                    _shape.TextVerticalAlignment,
                    _shape.TextDirection);
            }
        }

        /// <summary>
        /// get connection point
        /// </summary>
        internal static PointF[] GetConnectionPoints(RectangleF r)
        {
            float x = r.X;
            float y = r.Y;
            float right = r.X + r.Width;
            float bottom = r.Y + r.Height;
            float middleX = x + r.Width / 2;
            float middleY = y + r.Height / 2;
            float width = r.Width;
            float height = r.Height;
            PointF[] result = new PointF[4];
            // These are vertices 4, 26, 18 and 10 of the polygon, in top, left, bottom, right
            // order; the left and right points lie on the rectangle's edges.
            result[0] = new PointF(x + 0.4516f * width, y + 0.0898f * height);
            result[1] = new PointF(x, y + 0.5978f * height);
            result[2] = new PointF(x + 0.5402f * width, y + 0.875f * height);
            result[3] = new PointF(right, y + 0.3098f * height);
            return result;
        }
    }
}
