/*
 * Draws a downward ribbon as five separate paths: a central band, a notched end piece on each
 * side, and two small fold pieces at the band's lower corners. The constructor may replace the
 * graphics transform with a flip matrix chosen by LineDrawType, so all later drawing happens in
 * that mirrored space. DrawShapeGraph asks GetPath for each part by its sign, 0 to 4. It fills
 * every part before stroking any, then draws the text and disposes what it created. GetPath
 * rewrites the fields m_width and m_height from the adjust values on each call before using them.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// This type is intended to be used internally by Aspose components and third-party components.
    /// Any API at any time may be changed or removed.
    /// </summary>
    internal class ShapeDownRibbonShape2003 : BaseShape
    {
        //These Float variables are tempoary
		private float m_width = 0;
        /// <summary>
        /// Both fields are set by GetPath: m_width is half the central band's width, and m_height
        /// is how far below the top the end pieces begin.
        /// </summary>
        private float m_height = 0;
        /// <summary>
        /// The transform is set here, before DrawShapeGraph runs, so every path it draws is given
        /// in the flipped space.
        /// </summary>
        internal ShapeDownRibbonShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) : base(g, x, y, shape)
        {
            switch (_shape.LineDrawType)
            {
                case 1: // When flip vertical
                    // Matrix (1,0,0,-1,0,H) maps y to H - y, which mirrors the shape top to bottom
                    // within its actual height; RestoreRootTransorm is called first so the flip is
                    // multiplied onto the restored root transform.
                    Matrix mFlipV = new Matrix(1, 0, 0, -1, 0, _shape.ActualRect.Height);
                    _graphics.RestoreRootTransorm();
                    _graphics.MultiplyTransform(mFlipV);
                    break;
                // LineDrawType 2 leaves the transform unchanged.
                case 2: // When flip horizontal
                    break;
                case 3:// When flip both horizontal and vertical
                    // (-1,0,0,-1,W,H) maps (x, y) to (W - x, H - y), a half turn within the actual
                    // rectangle.
                    Matrix mFlipV_H = new Matrix(-1, 0, 0, -1, _shape.ActualRect.Width, _shape.ActualRect.Height);
                    _graphics.RestoreRootTransorm();
                    _graphics.MultiplyTransform(mFlipV_H);
                    break;
                case 4://When RotationAngle = 180
                    // (-1,0,0,1,W,0) maps x to W - x and leaves y unchanged, which is a left-right
                    // mirror.
                    Matrix mFlip = new Matrix(-1, 0, 0, 1, _shape.ActualRect.Width, 0);
                    _graphics.RestoreRootTransorm();
                    _graphics.MultiplyTransform(mFlip);
                    break;
                default:
                    break;
            }
        }

        internal override void DrawShapeGraph()
        {
            float x = _shape.X;

            float y = _shape.Y;

            float width = _shape.Width;

            float height = _shape.Height;
            RectangleF rectangle = new RectangleF(x, y, width, height);
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(rectangle);
            Brush brush = UtilShape2003.GetFillBrush(_shape.Fill, path);

            GarmenixPen pen = UtilShape2003.GetPen(_shape.Line);

            // Signs 0 to 2 are the band and the two end pieces, and all three use the plain fill
            // brush.
            GraphicsPath p1 = GetPath(x, y, width, height, 0);
            Brush b1 = UtilShape2003.GetFillBrush(_shape.Fill, p1);

            GraphicsPath p2 = GetPath(x, y, width, height, 1);
            Brush b2 = UtilShape2003.GetFillBrush(_shape.Fill, p2);

            GraphicsPath p3 = GetPath(x, y, width, height, 2);
            Brush b3 = UtilShape2003.GetFillBrush(_shape.Fill, p3);

            GraphicsPath p4 = GetPath(x, y, width, height, 3);
            // The two fold pieces use the GetFillBrush overload with 0.8f and 0, so their fill
            // differs from that of the other three parts.
            Brush b4 = UtilShape2003.GetFillBrush(_shape.Fill, p4, 0.8f, 0);

            GraphicsPath p5 = GetPath(x, y, width, height, 4);
            Brush b5 = UtilShape2003.GetFillBrush(_shape.Fill, p5, 0.8f, 0);
            // All fills come before any stroke, so no later fill can cover an outline that was
            // already drawn.
            if (!_shape.Fill.IsNoFill)
            {
                _graphics.FillPath(b1, p1);
                _graphics.FillPath(b2, p2);
                _graphics.FillPath(b3, p3);
                _graphics.FillPath(b4, p4);
                _graphics.FillPath(b5, p5);
            }

            if (!_shape.Line.IsNoLine)
            {
                _graphics.DrawPath(pen, p1);
                _graphics.DrawPath(pen, p2);
                _graphics.DrawPath(pen, p3);
                _graphics.DrawPath(pen, p4);
                _graphics.DrawPath(pen, p5);
            }
            // Text is drawn after the outlines, so it sits on top of the ribbon.
            DrawText();

            DisposeAll(path, brush, p1, b1, p2, b2, p3, b3, p4, b4, p5, b5, pen);
        }

        /// <summary>
        /// Disposes the items in the order given and skips null entries.
        /// </summary>
        private static void DisposeAll(params IDisposable[] items)
        {
            foreach (IDisposable item in items)
            {
                if (item != null)
                    item.Dispose();
            }
        }

        /// <summary>
        /// sign selects the part: 0 is the band, 1 the left end, 2 the right end, 3 the left fold,
        /// and 4 the right fold; any value other than 0 to 3 also draws the right fold.
        /// </summary>
        internal GraphicsPath GetPath(float startX, float startY, float width, float height, int sign)
        {
            GraphicsPath ribbonRender = new GraphicsPath();

            // With two adjust values, the first sets the height and the second sets the band
            // width; the band narrows as the second value grows, because it is scaled from
            // Proportion minus that value.
            if (_shape.Geometry.AdjustValues.Count == 2)
            {
				m_height=_shape.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value)/Proportion;
				m_width=_shape.Width /3 * Convert.ToSingle((Proportion - ((AgdShape)_shape.Geometry.AdjustValues[1]).Value))/Proportion;
   
            }
            else if (_shape.Geometry.AdjustValues.Count == 1)
            {
                // A single value is matched by ID separately for height and for width; a dimension
                // whose ID does not match takes its default.
                if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == (int)AdjValueIDs.PIESLICE_OUT_ADJ )
                {
                    m_height = _shape.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
                }
                else
                {
                    m_height = _shape.Height * 5452f / Proportion;
                }
                if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == (int)AdjValueIDs.RIBBON_V1)
                {
                    m_width = _shape.Width / 3 * Convert.ToSingle((Proportion - ((AgdShape)_shape.Geometry.AdjustValues[0]).Value)) / Proportion;
                }
                else
                {
                    m_width = _shape.Width / 3 * 18753f / Proportion;
                }

            }
            else
            {
                m_height = _shape.Height * 5452f / Proportion;
                m_width = _shape.Width / 3 * 18753f / Proportion;
            }
            // width_top is the x offset of the band's left edge, and the band spans width_top to
            // width - width_top. For width 300 and m_width 90, width_top is 60 and the band covers
            // x+60 to x+240.
            float width_top = width/2 - m_width;
            float lower_height = height - m_height;
            // difference equals m_height up to float rounding; the end pieces begin this far below
            // the top, and each arc is half of it tall. For height 100 and m_height 25,
            // lower_height is 75 and the arcs are 12.5 high.
            float difference = height - lower_height;
            if (sign == 0)
            {
                //左下半圆弧
                ribbonRender.AddArc(startX + width_top, startY + lower_height, 0.0555f * width, difference / 2, 180, 90);
                ribbonRender.AddLine(startX + width_top + 0.0277f * width, startY + lower_height, startX + width - 0.0277f * width - width_top, startY + lower_height);
                ribbonRender.AddArc(startX + width - 0.0555f * width - width_top, startY + lower_height, 0.0555f * width, difference / 2, -90, 90);
                // StartFigure keeps this lower strip as its own open figure, so no closing line
                // joins it to the outline that follows.
                ribbonRender.StartFigure();//左下半圆弧结束

                //右上半圆弧
                ribbonRender.AddLine(startX + width - width_top, startY + height - 3 * difference / 4, startX + width - width_top, startY + difference / 4);
                ribbonRender.AddArc(startX + width - 0.0555f * width - width_top, startY, 0.0555f * width, difference / 2, 0, -90);
                ribbonRender.AddLine(startX + width - width_top - 0.0277f * width, startY, startX + width_top + 0.0277f * width, startY);
                ribbonRender.AddArc(startX + width_top, startY, 0.0555f * width, difference / 2, 270, -90);
                ribbonRender.AddLine(startX + width_top, startY + difference / 4, startX + width_top, startY + height - 3 * difference / 4);
                //右上半圆弧结束
            }
            else if (sign == 1)
            {
                // The left end runs from the left edge at depth difference over to the band, down
                // the band edge and around a small curl. It then goes to the bottom-left corner,
                // in to a notch point 0.125 of the width from the edge halfway down the lower
                // part, and back out.
                ribbonRender.AddLine(startX, startY + difference, startX + width_top, startY + difference);
                ribbonRender.AddLine(startX + width_top, startY + difference, startX + width_top, startY + height - 3 * difference / 4);

                ribbonRender.AddArc(startX + width_top, startY + lower_height, 0.0555f * width, difference / 2, 180, -90);
                ribbonRender.AddLine(startX + width_top + 0.0277f * width, startY + height - difference / 2, startX + width_top + 0.1f * width, startY + height - difference / 2);
                ribbonRender.AddArc(startX + width_top + 0.0722f * width, startY + lower_height + difference / 2, 0.0555f * width, difference / 2, 270, 180);
                ribbonRender.AddLine(startX, startY + height, startX + 0.125f * width, startY + difference + lower_height / 2);
                ribbonRender.AddLine(startX + 0.125f * width, startY + difference + lower_height / 2, startX, startY + difference);
                ribbonRender.CloseFigure();
            }
            else if (sign == 2)
            {
                ribbonRender.AddLine(startX + width, startY + difference, startX + width - width_top, startY + difference);
                ribbonRender.AddLine(startX + width - width_top, startY + difference, startX + width - width_top, startY + height - 3 * difference / 4);

                ribbonRender.AddArc(startX + width - 0.0555f * width - width_top, startY + lower_height, 0.0555f * width, difference / 2, 0, 90);
                ribbonRender.AddArc(startX + width - width_top - 0.1277f * width, startY + lower_height + difference / 2, 0.0555f * width, difference / 2, 270, -180);
                // This mirrors sign 1 about the centre: 0.875 is 1 - 0.125, and 0.1277 is 0.0555 +
                // 0.0722.
                ribbonRender.AddLine(startX + width, startY + height, startX + 0.875f * width, startY + difference + lower_height / 2);
                ribbonRender.AddLine(startX + 0.875f * width, startY + difference + lower_height / 2, startX + width, startY + difference);
                ribbonRender.CloseFigure();
            }
            else if (sign == 3)
            {
                ribbonRender.AddArc(startX + width_top, startY + lower_height, 0.0555f * width, difference / 2, 270, -180);
                ribbonRender.AddArc(startX + width_top + 0.0722f * width, startY + lower_height + difference / 2, 0.0555f * width, difference / 2, 270, 90);
                ribbonRender.StartFigure();

                ribbonRender.AddLine(startX + width_top + 0.1277f * width, startY + height - difference / 4, startX + width_top + 0.1277f * width, startY + lower_height);
                ribbonRender.AddLine(startX + width_top + 0.1277f * width, startY + lower_height, startX + width_top + 0.0277f * width, startY + lower_height);

            }
            else
            {
                // This is the mirror of sign 3 on the band's right side, with offsets subtracted
                // from width - width_top.
                ribbonRender.AddArc(startX + width - 0.0555f * width - width_top, startY + lower_height, 0.0555f * width, difference / 2, 270, 180);
                ribbonRender.AddArc(startX + width - width_top - 0.1277f * width, startY + lower_height + difference / 2, 0.0555f * width, difference / 2, 270, -90);
                ribbonRender.StartFigure();
                ribbonRender.AddLine(startX + width - width_top - 0.1277f * width, startY + height - difference / 4, startX + width - width_top - 0.1277f * width, startY + lower_height);
                ribbonRender.AddLine(startX + width - width_top - 0.1277f * width, startY + lower_height, startX + width - width_top - 0.0277f * width, startY + lower_height);

            }
            // The caller owns the returned path and must dispose it, as DrawShapeGraph does.
            return ribbonRender;
        }
    }
}
