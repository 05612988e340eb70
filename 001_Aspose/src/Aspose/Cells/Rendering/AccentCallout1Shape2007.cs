/*
 * Draws a filled rectangle with a one-segment leader from point a to point l and a vertical accent
 * line through a, then draws its text. Four adjust values, or built-in defaults, set the offsets
 * of a and l from the rectangle's top-left corner, scaled by the shape's width and height. Offsets
 * that reach left of or above the rectangle move it right or down by that amount. The constructor
 * sets a mirror transform from LineDrawType. DrawShapeGraph paints and then calls DrawText, which
 * repeats the same offset and margin arithmetic to place the rectangle it passes to the base
 * DrawText.
 */
namespace Aspose.Cells.Rendering
{
    using System;
    using System.Drawing.Drawing2D;
    using System.Drawing;
    using Aspose.Cells.Internal.Rendering;

    internal class AccentCallout1Shape2007 : BaseShape
    {
        internal AccentCallout1Shape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
            // Values 2, 3 and 4 mirror the graphics vertically, both ways, or horizontally across
            // ActualRect, each after RestoreRootTransorm. Value 1 and any other value keep the
            // current transform.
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

        internal override void DrawShapeGraph()
        {
            GraphicsPath path = new GraphicsPath();
            float x = _shape.X;
            float y = _shape.Y;
            float width = _shape.Width;
            float height = _shape.Height;
            float dxa = 0;
            float dxl = 0;
            float dya = 0;
            float dyl = 0;
            if (_shape.Geometry != null)
            {
                // Indices 0 to 3 are read once the list holds at least four entries. Even
                // indices scale by height and odd ones by width.
                if (_shape.Geometry.AdjustValues.Count > 3)
                {
                    dxa = (Convert.ToSingle(_shape.Geometry.AdjustValues[1]) / Proportion) * _shape.Width;
                    dxl = (Convert.ToSingle(_shape.Geometry.AdjustValues[3]) / Proportion) * _shape.Width;
                    dya = (Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion) * _shape.Height;
                    dyl = (Convert.ToSingle(_shape.Geometry.AdjustValues[2]) / Proportion) * _shape.Height;
                }
                else
                {
                    dxa = (-8333f / Proportion) * _shape.Width;
                    dxl = (-38333f / Proportion) * _shape.Width;
                    dya = (18750f / Proportion) * _shape.Height;
                    dyl = (112500f / Proportion) * _shape.Height;
                }
            }
            else
            {
                dxa = (-8333f / Proportion) * _shape.Width;
                dxl = (-38333f / Proportion) * _shape.Width;
                dya = (18750f / Proportion) * _shape.Height;
                dyl = (112500f / Proportion) * _shape.Height;
            }
            // With only two points, each min and max is a single comparison. For example, with
            // width 100 and x offsets -8 and -38, xmin is -38, giving lmargin 38. xmax is -8, so
            // rmargin stays 0.
            float xmin = dxa > dxl ? dxl : dxa;
            float xmax = dxa < dxl ? dxl : dxa;
            float ymin = dya > dyl ? dyl : dya;
            float ymax = dya < dyl ? dyl : dya;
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
            // Flips mirror the offsets about the width or height after the margins are taken from
            // the unflipped values, then use the opposite margin. In the example the x offsets
            // become 108 and 138, and lmargin becomes 0.
            if (_shape.IsHorizonalFlipped)
            {
                dxa = -dxa + width;
                dxl = -dxl + width;
                lmargin = rmargin;
            }
            if (_shape.IsVerticalFlipped)
            {
                dya = -dya + height;
                dyl = -dyl + height;
                tmargin = bmargin;
            }
            RectangleF rect = new RectangleF(x + lmargin, y + tmargin, width, height);
            // The brush is built over a rectangle path of its own, which is disposed below
            // together with the fill path and the brush. With no fill, path stays empty and only
            // the lines are drawn.
            GraphicsPath brushpath = new GraphicsPath();
            brushpath.AddRectangle(rect);
            Brush brush = UtilShape2007.GetFillBrush(_shape.Fill, brushpath);
            GarmenixPen pen = UtilShape2007.GetPen(_shape.Line);
            // Only the rectangle's interior is painted. Its edges are not stroked, so the two
            // lines below are the only strokes.
            if (!_shape.Fill.IsNoFill)
            {
                path.AddRectangle(rect);
                _graphics.FillPath(brush, path);
            }
            // First comes the leader from a to l, then the accent line at a's x across the
            // rectangle's full height.
            _graphics.DrawLine(pen, (x + dxa + lmargin), (y + dya + tmargin), (x + dxl + lmargin), (y + dyl + tmargin));
            _graphics.DrawLine(pen, x + dxa + lmargin, y + tmargin, x + dxa + lmargin, y + height + tmargin);
            path.Dispose();
            brushpath.Dispose();
            if (brush != null)
            {
                brush.Dispose();
            }
            // Text is drawn last, so it lies over the fill and the lines.
            DrawText();
        }

        /// <summary>
        /// Rebuilds the same rectangle as DrawShapeGraph, margins and flips included, and hands it
        /// to the base DrawText. The two copies of this arithmetic must stay in step.
        /// </summary>
        internal override void DrawText()
        {
            float x = _shape.X;
            float y = _shape.Y;
            float width = _shape.Width;
            float height = _shape.Height;
            float dxa = 0;
            float dxl = 0;
            float dya = 0;
            float dyl = 0;
            if (_shape.Geometry != null && _shape.Geometry.AdjustValues.Count > 3)
            {
                dxa = (Convert.ToSingle(_shape.Geometry.AdjustValues[1]) / Proportion) * _shape.Width;
                dxl = (Convert.ToSingle(_shape.Geometry.AdjustValues[3]) / Proportion) * _shape.Width;
                dya = (Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion) * _shape.Height;
                dyl = (Convert.ToSingle(_shape.Geometry.AdjustValues[2]) / Proportion) * _shape.Height;
            }
            else
            {
                dxa = (-8333f / Proportion) * _shape.Width;
                dxl = (-38333f / Proportion) * _shape.Width;
                dya = (18750f / Proportion) * _shape.Height;
                dyl = (112500f / Proportion) * _shape.Height;
            }
            float xmin = dxa > dxl ? dxl : dxa;
            float xmax = dxa < dxl ? dxl : dxa;
            float ymin = dya > dyl ? dyl : dya;
            float ymax = dya < dyl ? dyl : dya;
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
                dxa = -dxa + width;
                dxl = -dxl + width;
                lmargin = rmargin;
            }
            if (_shape.IsVerticalFlipped)
            {
                dya = -dya + height;
                dyl = -dyl + height;
                tmargin = bmargin;
            }
            RectangleF rect = new RectangleF(x + lmargin, y + tmargin, width, height);
            base.DrawText(rect);
        }
    }
}
