/*
 * Builds the path of a rectangle with a vertical accent line and a three-segment leader, running
 * from point b through c and d to the end point a, and draws the shape's text. Eight adjust
 * values, or built-in defaults, set the offsets of b, c, d and a from the rectangle's top-left
 * corner, scaled by the shape's width and height. An offset that reaches left of or above the
 * rectangle becomes a margin that moves the rectangle right or down. Horizontal or vertical flips
 * mirror the offsets and use the opposite margin. The constructor sets a mirror transform from
 * LineDrawType, and GenerateRoundedGraph and DrawText repeat the same offset and margin arithmetic
 * so that the text lands where the path is.
 */
namespace Aspose.Cells.Rendering
{
    using System;
    using System.Drawing.Drawing2D;
    using System.Drawing;
    using Aspose.Cells.Internal.Rendering;

    internal class AccentBorderCallout3Shape2007 : BaseShape
    {
        internal AccentBorderCallout3Shape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
            // Chooses a mirror transform from LineDrawType, where W and H are the width and height
            // of ActualRect. Case 2 maps (x, y) to (x, H - y), case 3 to (W - x, H - y) and case 4
            // to (W - x, y). Case 1 and any other value leave the current transform as it is.
            switch (_shape.LineDrawType)
            {
                case 1:
                    break;
                case 2:
                    Matrix matrix = new Matrix(1, 0, 0, -1, 0f, _shape.ActualRect.Height);
                    // Each flipping case calls RestoreRootTransorm before MultiplyTransform. Keep
                    // that order, because MultiplyTransform combines the matrix with whatever
                    // transform is current when it runs.
                    _graphics.RestoreRootTransorm();
                    _graphics.MultiplyTransform(matrix);
                    break;
                case 3:
                    Matrix matrix1 = new Matrix(-1, 0, 0, -1, _shape.ActualRect.Width, _shape.ActualRect.Height);
                    _graphics.RestoreRootTransorm();
                    _graphics.MultiplyTransform(matrix1);
                    break;
                case 4:
                    Matrix matrix2 = new Matrix(-1, 0, 0, 1, _shape.ActualRect.Width, 0);
                    _graphics.RestoreRootTransorm();
                    _graphics.MultiplyTransform(matrix2);
                    break;
            }
        }

        /// <summary>
        /// Returns the path for the given rectangle. The offsets scale by _shape.Width and
        /// _shape.Height, while the rectangle added to the path takes its origin and size from the
        /// argument.
        /// </summary>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            GraphicsPath path = new GraphicsPath();
            float x = rectangle.X;
            float y = rectangle.Y;
            float width = rectangle.Width;
            float height = rectangle.Height;
            float dxb = 0;
            float dyb = 0;
            float dxc = 0;
            float dyc = 0;
            float dxd = 0;
            float dyd = 0;
            float dxa = 0;
            float dya = 0;
            // A null Geometry and a list with fewer than eight values both fall back to the same
            // built-in defaults.
            if (_shape.Geometry != null){
                // The list is used once it holds at least eight entries, because indices 0 to 7 are
                // read. Even indices scale by height and odd ones by width, so an adjust value
                // equal to Proportion gives the full width or height.
                if (_shape.Geometry.AdjustValues.Count > 7)
                {
                    dxb = (Convert.ToSingle(_shape.Geometry.AdjustValues[1]) / Proportion) * _shape.Width;
                    dyb = (Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion) * _shape.Height;
                    dxc = (Convert.ToSingle(_shape.Geometry.AdjustValues[3]) / Proportion) * _shape.Width;
                    dyc = (Convert.ToSingle(_shape.Geometry.AdjustValues[2]) / Proportion) * _shape.Height;
                    dxd = (Convert.ToSingle(_shape.Geometry.AdjustValues[5]) / Proportion) * _shape.Width;
                    dyd = (Convert.ToSingle(_shape.Geometry.AdjustValues[4]) / Proportion) * _shape.Height;
                    dxa = (Convert.ToSingle(_shape.Geometry.AdjustValues[7]) / Proportion) * _shape.Width;
                    dya = (Convert.ToSingle(_shape.Geometry.AdjustValues[6]) / Proportion) * _shape.Height;
                }
                else
                {
                    dxb = (-8333f / Proportion) * _shape.Width;
                    dyb = (18750f / Proportion) * _shape.Height;
                    dxc = (-16667f / Proportion) * _shape.Width;
                    dyc = (18750f / Proportion) * _shape.Height;
                    dxd = (-16667f / Proportion) * _shape.Width;
                    dyd = (100000f / Proportion) * _shape.Height;
                    dxa = (-8918f / Proportion) * _shape.Width;
                    dya = (112963f / Proportion) * _shape.Height;
                }
            }
            else
            {
                dxb = (-8333f / Proportion) * _shape.Width;
                dyb = (18750f / Proportion) * _shape.Height;
                dxc = (-16667f / Proportion) * _shape.Width;
                dyc = (18750f / Proportion) * _shape.Height;
                dxd = (-16667f / Proportion) * _shape.Width;
                dyd = (100000f / Proportion) * _shape.Height;
                dxa = (-8918f / Proportion) * _shape.Width;
                dya = (112963f / Proportion) * _shape.Height;
            }
            // The nested conditionals take the smallest of dxb, dxc and dxd, and the next line
            // folds in dxa. The three pairs after it do the same for the largest x and for the
            // smallest and largest y.
            float xmin = (dxd > (dxb > dxc ? dxc : dxb) ? (dxb > dxc ? dxc : dxb) : dxd);
            xmin = (dxa > xmin ? xmin : dxa);
            float xmax = (dxd < (dxb < dxc ? dxc : dxb) ? (dxb < dxc ? dxc : dxb) : dxd);
            xmax = (dxa < xmax ? xmax : dxa);
            float ymin = (dyd > (dyb > dyc ? dyc : dyb) ? (dyb > dyc ? dyc : dyb) : dyd);
            ymin = (dya > ymin ? ymin : dya);
            float ymax = (dyd < (dyb < dyc ? dyc : dyb) ? (dyb < dyc ? dyc : dyb) : dyd);
            ymax = (dya < ymax ? ymax : dya);
            float lmargin = 0;
            float rmargin = 0;
            float tmargin = 0;
            float bmargin = 0;
            // Extents beyond the rectangle become margins. For example, with width 100 and x
            // offsets -10, -20, -20 and -9, xmin is -20, so lmargin is 20 and the rectangle moves
            // 20 to the right to make room for the leader. xmax is -9, so rmargin stays 0.
            if (xmin < 0)
            {
                lmargin = -xmin;
            }
            if (xmax > width)
            {
                rmargin = xmax - width;
            }
            if (ymax > height)
            {
                bmargin = ymax - height;
            }
            if (ymin < 0)
            {
                tmargin = -ymin;
            }
            // Mirroring must come after the margins, which are taken from the unflipped offsets.
            // In the example above the offsets become 110, 120, 120 and 109, so the leader now
            // sticks out on the right, and lmargin takes rmargin's value of 0.
            if (_shape.IsHorizonalFlipped)
            {
                dxb = -dxb + width;
                dxc = -dxc + width;
                dxd = -dxd + width;
                dxa = -dxa + width;
                lmargin = rmargin; 
            }
            if (_shape.IsVerticalFlipped)
            {
                dyb = -dyb + height;
                dyc = -dyc + height; 
                dyd = -dyd + height; 
                dya = -dya + height;
                tmargin = bmargin;
            }
            // The rectangle keeps its own size and only its origin moves by the margins, so x +
            // offset + margin below places every point in the same shifted frame.
            RectangleF m0 = new RectangleF(x + lmargin, y + tmargin, width, height);
            path.AddRectangle(m0);
            // The leader is added as three separate segments: b to c, c to d and d to a.
            // StartFigure between them gives each segment its own open figure, so they are not
            // joined into one polyline.
            path.AddLine(x + dxb + lmargin, y + dyb + tmargin, x + dxc + lmargin, y + dyc + tmargin);
            path.StartFigure();
            path.AddLine(x + dxc + lmargin, y + dyc + tmargin, x + dxd + lmargin, y + dyd + tmargin);
            path.StartFigure();
            path.AddLine(x + dxd + lmargin, y + dyd + tmargin, x + dxa + lmargin, y + dya + tmargin);
            path.StartFigure();
            // Vertical accent line at point b's x, spanning the rectangle's full height.
            path.AddLine(x + dxb + lmargin, y + tmargin, x + dxb + lmargin, y + height + tmargin);
            return path;
        }
        /// <summary>
        /// Repeats GenerateRoundedGraph's offset, margin and flip steps, here using the shape's own
        /// position and size. A change to either copy must be made in both, or the text drifts from
        /// the shape.
        /// </summary>
        internal override void DrawText()
        {
            float x = _shape.X;
            float y = _shape.Y;
            float width = _shape.Width;
            float height = _shape.Height;
            float dxb = 0;
            float dyb = 0;
            float dxc = 0;
            float dyc = 0;
            float dxd = 0;
            float dyd = 0;
            float dxa = 0;
            float dya = 0;
            if (_shape.Geometry != null && _shape.Geometry.AdjustValues.Count > 7)
            {
                dxb = (Convert.ToSingle(_shape.Geometry.AdjustValues[1]) / Proportion) * _shape.Width;
                dyb = (Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion) * _shape.Height;
                dxc = (Convert.ToSingle(_shape.Geometry.AdjustValues[3]) / Proportion) * _shape.Width;
                dyc = (Convert.ToSingle(_shape.Geometry.AdjustValues[2]) / Proportion) * _shape.Height;
                dxd = (Convert.ToSingle(_shape.Geometry.AdjustValues[5]) / Proportion) * _shape.Width;
                dyd = (Convert.ToSingle(_shape.Geometry.AdjustValues[4]) / Proportion) * _shape.Height;
                dxa = (Convert.ToSingle(_shape.Geometry.AdjustValues[7]) / Proportion) * _shape.Width;
                dya = (Convert.ToSingle(_shape.Geometry.AdjustValues[6]) / Proportion) * _shape.Height;
            }
            else
            {
                dxb = (-8333f / Proportion) * _shape.Width;
                dyb = (18750f / Proportion) * _shape.Height;
                dxc = (-16667f / Proportion) * _shape.Width;
                dyc = (18750f / Proportion) * _shape.Height;
                dxd = (-16667f / Proportion) * _shape.Width;
                dyd = (100000f / Proportion) * _shape.Height;
                dxa = (-8918f / Proportion) * _shape.Width;
                dya = (112963f / Proportion) * _shape.Height;
            }
            float xmin = (dxd > (dxb > dxc ? dxc : dxb) ? (dxb > dxc ? dxc : dxb) : dxd);
            xmin = (dxa > xmin ? xmin : dxa);
            float xmax = (dxd < (dxb < dxc ? dxc : dxb) ? (dxb < dxc ? dxc : dxb) : dxd);
            xmax = (dxa < xmax ? xmax : dxa);
            float ymin = (dyd > (dyb > dyc ? dyc : dyb) ? (dyb > dyc ? dyc : dyb) : dyd);
            ymin = (dya > ymin ? ymin : dya);
            float ymax = (dyd < (dyb < dyc ? dyc : dyb) ? (dyb < dyc ? dyc : dyb) : dyd);
            ymax = (dya < ymax ? ymax : dya);
            float lmargin = 0;
            float rmargin = 0;
            float tmargin = 0;
            float bmargin = 0;
            if (xmin < 0)
            {
                lmargin = -xmin;
            }
            if (xmax > width)
            {
                rmargin = xmax - width;
            }
            if (ymax > height)
            {
                bmargin = ymax - height;
            }
            if (ymin < 0)
            {
                tmargin = -ymin;
            }
            if (_shape.IsHorizonalFlipped)
            {
                dxb = -dxb + width;
                dxc = -dxc + width;
                dxd = -dxd + width;
                dxa = -dxa + width;
                lmargin = rmargin; 
            }
            if (_shape.IsVerticalFlipped)
            {
                dyb = -dyb + height;
                dyc = -dyc + height; 
                dyd = -dyd + height; 
                dya = -dya + height;
                tmargin = bmargin;
            }
            RectangleF m0 = new RectangleF(x + lmargin, y + tmargin, width, height);
            // When a line is drawn, each side of the text rectangle moves in by half the line
            // weight. A weight of 2 moves each side in by 1, so width and height each lose 2.
            if (!_shape.Line.IsNoLine)
            {
                m0.Inflate(-_shape.Line.Weight / 2f, -_shape.Line.Weight / 2f);
            }
            float m = UtilShape2007.GetTextOffSetWidth(_shape.Font);
            // Left or Top moves the box right by the font-based offset m without narrowing it.
            // Bottom or Right keeps X and narrows the box by m. Any other alignment leaves the box
            // unchanged.
            if (_shape.TextHorizontalAlignment == TextAlignmentType.Left || _shape.TextHorizontalAlignment == TextAlignmentType.Top)
            {
                m0.X += m;
            }
            else if (_shape.TextHorizontalAlignment == TextAlignmentType.Bottom || _shape.TextHorizontalAlignment == TextAlignmentType.Right)
            {
                m0.Width -= m;
            }
            // A text that is exactly one line break draws nothing. The rectangle is still built
            // before this check.
            if (_shape.Text.Equals("\n"))
            {
                return;
            }
            UtilShape2007.DrawText(_graphics, _shape, m0, _shape.Text, _shape.TextOrientation, _shape.Font, _shape.FontColor, _shape.TextHorizontalAlignment, _shape.TextVerticalAlignment, _shape.TextDirection);
        }
    }
}
