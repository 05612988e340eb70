/*
 * Draws a filled rectangle with a three-segment leader, running from point b through c and d to
 * the end point a, plus a vertical accent line through b, then draws its text. Eight adjust
 * values, or built-in defaults, set the offsets of the four points from the rectangle's top-left
 * corner, scaled by the shape's width and height. Offsets that reach left of or above the
 * rectangle move it right or down by that amount. Flips mirror the offsets and use the opposite
 * margin. The constructor sets a mirror transform from LineDrawType. DrawShapeGraph paints and
 * calls DrawText, which repeats the same arithmetic to find the text rectangle.
 */
namespace Aspose.Cells.Rendering
{
    using System;
    using System.Drawing.Drawing2D;
    using System.Drawing;
    using Aspose.Cells.Internal.Rendering;

    internal class AccentCallout3Shape2007 : BaseShape
    {
        internal AccentCallout3Shape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
            // W and H here are the width and height of ActualRect. Value 2 maps (x, y) to (x, H -
            // y), 3 to (W - x, H - y) and 4 to (W - x, y), each calling RestoreRootTransorm before
            // MultiplyTransform. Value 1 or any other value leaves the transform untouched.
            switch (_shape.LineDrawType)
            {
                case 1:
                    break;
                case 2:
                    Matrix matrix = new Matrix(1, 0, 0, -1, 0f, _shape.ActualRect.Height);
                    _graphics.RestoreRootTransorm();
                    _graphics.MultiplyTransform(matrix);
                    break;
                case 3:
                    Matrix m4 = new Matrix(-1, 0, 0, -1, _shape.ActualRect.Width, _shape.ActualRect.Height);
                    _graphics.RestoreRootTransorm();
                    _graphics.MultiplyTransform(m4);
                    break;
                case 4:
                    Matrix m6 = new Matrix(-1, 0, 0, 1, _shape.ActualRect.Width, 0);
                    _graphics.RestoreRootTransorm();
                    _graphics.MultiplyTransform(m6);
                    break;
            }
        }

        internal override void DrawShapeGraph()
        {
            GraphicsPath path = new GraphicsPath();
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
            if (_shape.Geometry != null)
            {
                // The list is used only with at least eight entries, because indices 0 to 7 are
                // read. Even indices scale by height and odd ones by width, so an adjust value
                // equal to Proportion spans the full side.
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
                    // With these defaults dxa uses the same factor as dxb, so the end point a
                    // shares its x with point b and with the accent line.
                    dxb = (-8333f / Proportion) * _shape.Width;
                    dyb = (18750f / Proportion) * _shape.Height;
                    dxc = (-16667f / Proportion) * _shape.Width;
                    dyc = (18750f / Proportion) * _shape.Height;
                    dxd = (-16667f / Proportion) * _shape.Width;
                    dyd = (100000f / Proportion) * _shape.Height;
                    dxa = (-8333f / Proportion) * _shape.Width;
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
                dxa = (-8333f / Proportion) * _shape.Width;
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
            // Only the parts beyond the rectangle count. For example, with height 100 and y
            // offsets 19, 19, 100 and 113, ymin is 19, so tmargin stays 0. ymax is 113, so bmargin
            // is 13.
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
            // Flipping comes after the margins, which are taken from the unflipped offsets. With a
            // vertical flip the example's y offsets become 81, 81, 0 and -13, so the leader now
            // rises 13 above the top. tmargin takes bmargin's 13, which moves the rectangle down
            // to make room.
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
            RectangleF rect = new RectangleF(x + lmargin, y + tmargin, width, height);
            // The brush gets its own rectangle path, while path receives the rectangle only when
            // there is a fill. Both paths are disposed after drawing, and the brush is disposed
            // only if GetFillBrush returned one.
            GraphicsPath brushpath = new GraphicsPath();
            brushpath.AddRectangle(rect);
            Brush brush = UtilShape2007.GetFillBrush(_shape.Fill, brushpath);
            GarmenixPen pen = UtilShape2007.GetPen(_shape.Line);
            // Only the rectangle's interior is painted, and no border is stroked around it.
            if (!_shape.Fill.IsNoFill)
            {
                path.AddRectangle(rect);
                _graphics.FillPath(brush, path);
            }
            // Each leader segment is a separate DrawLine call, so the pen draws three unjoined
            // strokes: b to c, c to d and d to a.
            _graphics.DrawLine(pen, (x + dxb + lmargin), (y + dyb + tmargin), (x + dxc + lmargin), (y + dyc + tmargin));
            _graphics.DrawLine(pen, x + dxc + lmargin, y + dyc + tmargin, x + dxd + lmargin, y + dyd + tmargin);
            _graphics.DrawLine(pen, (x + dxd + lmargin), (y + dyd + tmargin), (x + dxa + lmargin), (y + dya + tmargin));
            // Accent line at point b's x, from the rectangle's top to its bottom.
            _graphics.DrawLine(pen, (x + dxb + lmargin), (y + tmargin), (x + dxb + lmargin), (y + height + tmargin));
            path.Dispose();
            brushpath.Dispose();
            if (brush != null)
            {
                brush.Dispose();
            }
            // Text is drawn after the fill and the lines, so it sits on top.
            DrawText();
        }

        /// <summary>
        /// Repeats DrawShapeGraph's offset, margin and flip steps to get the same rectangle. If
        /// either copy changes, the other must change with it, or the text and the shape will no
        /// longer line up.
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
                dxa = (-8333f / Proportion) * _shape.Width;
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
            // With a visible line, each side moves in by half the line weight. A weight of 3 moves
            // each side in by 1.5, so width and height each shrink by 3.
            if (!_shape.Line.IsNoLine)
            {
                m0.Inflate(-_shape.Line.Weight / 2f, -_shape.Line.Weight / 2f);
            }
            // Left or Top moves the box right by the font-based offset m and keeps its width.
            // Bottom or Right keeps X and narrows the box by m. Any other alignment leaves the box
            // alone.
            float m = UtilShape2007.GetTextOffSetWidth(_shape.Font);
            if (_shape.TextHorizontalAlignment == TextAlignmentType.Left || _shape.TextHorizontalAlignment == TextAlignmentType.Top)
            {
                m0.X += m;
            }
            else if (_shape.TextHorizontalAlignment == TextAlignmentType.Bottom || _shape.TextHorizontalAlignment == TextAlignmentType.Right)
            {
                m0.Width -= m;
            }
            // A text that is exactly one line break draws nothing, though the rectangle is still
            // computed before this check.
            if (_shape.Text.Equals("\n"))
            {
                return;
            }
            UtilShape2007.DrawText(_graphics, _shape, m0, _shape.Text, _shape.TextOrientation, _shape.Font, _shape.FontColor, _shape.TextHorizontalAlignment, _shape.TextVerticalAlignment, _shape.TextDirection);
        }
    }
}
