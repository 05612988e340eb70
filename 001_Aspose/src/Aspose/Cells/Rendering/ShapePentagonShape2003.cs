/*
 * Builds a five-sided arrow outline, a rectangle with one pointed end, and draws the shape's text.
 * GenerateRoundedGraph sets the length of the point from the first adjust value or a default. It
 * lays out the points pointing right, or pointing left for cases 3 and 4. DrawText places the text
 * over the shape's original rectangle, inset for the border and the alignment, and hands it to
 * UtilShape2003.DrawText.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing;

using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Effects;
using Aspose.Cells.FileFormats;
using Aspose.Cells.Rendering;
using Aspose.Cells.Rendering.Text;
using Aspose.Cells.Shapes;

namespace Aspose.Cells.Rendering
{
    //Compatible with Microsoft Excel 2003
    internal class ShapePentagonShape2003 : BaseShape
    {
        internal ShapePentagonShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {

        }

        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float x = rectangle.X, y = rectangle.Y, width = rectangle.Width, height = rectangle.Height;
            float arrowshorten = 0;


            // Only the first adjust value is read, as the x where the point begins; arrowshorten
            // is the length from there to the tip. Example: a value of three quarters of
            // Proportion on width 100 gives 25.
            if (_shape.Geometry.AdjustValues.Count > 0)
            {
                arrowshorten = width - width * (Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion);
            }
            else
            {
                arrowshorten = width - width * (15894f / Proportion);
            }


            GraphicsPath path = new GraphicsPath();

            float _height = (height - arrowshorten) / 2;

            PointF[] points = new PointF[5];
            // Cases 1 and 2 share a layout because the outline is symmetric top to bottom; 3 and 4
            // put the point on the left.
            switch (_shape.LineDrawType)
            {
                case 1:
                case 2://mirroring in x axis
                    points[0] = new PointF(
                        x,
                        y);

                    points[1] = new PointF(
                        x + width - arrowshorten,
                        y);

                    points[2] = new PointF(
                        x + width,
                        y + height / 2);
                    points[3] = new PointF(
                        x + width - arrowshorten,
                        y + height);
                    points[4] = new PointF(
                        x,
                        y + height);
                    path.AddPolygon(points);
                    break;
                case 3://180 degree
                case 4://mirroring in y axis

                    points[0] = new PointF(
                        x + width,
                        y);
                    points[1] = new PointF(
                        x + arrowshorten,
                        y);
                    points[2] = new PointF(
                        x,
                        y + height / 2);
                    points[3] = new PointF(
                        x + arrowshorten,
                        y + height);
                    points[4] = new PointF(
                        x + width,
                        y + height);

                    // The five AddLine calls trace the same edges as the polygon above, ending
                    // back at points[0].
                    path.AddLine(points[0], points[1]);
                    path.AddLine(points[1], points[2]);
                    path.AddLine(points[2], points[3]);
                    path.AddLine(points[3], points[4]);
                    path.AddLine(points[4], points[0]);
                    break;
            }

            return path;
        }

        internal override void DrawText()
        {
            // Resets to the root transform so the text uses the same coordinates as OriginalRect,
            // whatever transform drawing the outline left in place.
            _graphics.RestoreRootTransorm();
            RectangleF bounds = _shape.OriginalRect;


            if (!_shape.Line.IsNoLine)
            {
                // Negative inflation moves each edge in by half the line weight, so width and
                // height shrink by the full weight. Example: weight 2 moves every edge in by 1.
                bounds.Inflate(-_shape.Line.Weight / 2, -_shape.Line.Weight / 2);
            }

            float margin = 0;
            // Automatic padding from the font size, applied only to whichever side has a zero
            // margin.
            float autoOffSet = UtilShape2003.GetTextOffSetWidth(_shape.Font.Size);

            // Left or Top alignment pads the left edge; Right or Bottom trims the right edge
            // instead. Margins are cast to int, so a margin under 1 counts as zero and still gets
            // the padding.
            if (_shape.TextHorizontalAlignment == TextAlignmentType.Left || _shape.TextHorizontalAlignment == TextAlignmentType.Top)
            {
                if ((int)_shape.TextFrame.LeftMargin == 0)
                    bounds.X += autoOffSet;
                bounds.X += margin;
            }
            else if (_shape.TextHorizontalAlignment == TextAlignmentType.Bottom || _shape.TextHorizontalAlignment == TextAlignmentType.Right)
            {
                if ((int)_shape.TextFrame.RightMargin == 0)
                    bounds.Width -= autoOffSet;
                bounds.Width -= margin;
            }


            // At a rotation of 270 the text box is moved down by a fixed 11.
            if (_shape.Rotation == 270)
            {
                bounds.Y += 11;
            }
            // Text made of a single newline draws nothing, so the call below is skipped.
            if (_shape.Text.Equals("\n"))
            {
                return;
            }

            UtilShape2003.DrawText(
                _graphics,
                _shape,
                bounds,
                _shape.Text,
                _shape.TextOrientation,
                _shape.Font,
                _shape.FontColor,
                _shape.TextHorizontalAlignment,
                _shape.TextVerticalAlignment);
        }
    }
}
