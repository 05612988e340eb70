/*
 * Draws a rectangular text box. DrawShapeGraph first calls DrawRectangleBase to paint the shadow,
 * 3D format, fill and outline, then picks a text rectangle, mirrors it horizontally when the
 * combined flips call for that, and passes it to DrawText. CalculateActualAvailableRect shrinks a
 * text rectangle by the text frame margins, or sizes it to one measured sample character when that
 * character is wider than the space between the margins. All drawing uses the inherited _graphics
 * and _shape fields, which the constructor passes to the base.
 */
using System;
using System.Drawing;
using Aspose.Cells.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using Aspose.Cells.Rendering;
using Aspose.Cells.Internal.Rendering;
using System.Drawing.Imaging;

namespace Aspose.Cells.Rendering
{
    class TextBoxShape2007: BaseShape
    {
        #region constructor

        internal TextBoxShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
           : base(g, x, y, shape)
       {
        }

        #endregion constructor

        #region Private functions

        /// <summary>
        /// Paints the layers in this order: outer shadow, 3D format, fill, then outline, so each
        /// layer covers the one before it.
        /// </summary>
        private void DrawRectangleBase(AbstractGraphics g, BaseShapeDrawing shape)
        {
            bool isFill = !shape.Fill.IsNoFill;
            bool isLine = !shape.Line.IsNoLine;
            
            ThreeDFormat threeD=shape.SourceShape.InnerThreeDFormat;
            if (threeD != null && threeD.ContourWidth>0)
            {
                // Converts the contour width from points to device pixels. For example, at 96 DPI
                // a width of 6 gives 8 pixels, so the shadow rectangle grows by 8 in each
                // direction and shifts back by 4 to stay centred.
                float edgeWidth = (float)(UnitHelper.DPI * threeD.ContourWidth /72);
                DrawOuterShadow(g, _x - edgeWidth / 2, _y - edgeWidth / 2, shape.Width + edgeWidth, shape.Height + edgeWidth, isFill, isLine);
                Draw3DFormat(g, _x, _y, shape.Width, shape.Height);
            }
            else
            {
                DrawOuterShadow(g, _x, _y, shape.Width, shape.Height, isFill, isLine);
                Draw3DFormat(g, _x, _y, shape.Width, shape.Height);
            }

            if (isFill)
            {
                GraphicsPath shapePath = new GraphicsPath();
                shapePath.AddRectangle(shape.OriginalRect);

                // The brush and the path are both disposed right after the fill.
                Brush brush = UtilShape2007.GetFillBrush(shape.Fill, shapePath);
                g.FillRectangle(brush, shape.OriginalRect);
                brush.Dispose();
                shapePath.Dispose();
            }
            if (isLine)
            {
                // Saves the arrowhead styles and clears them so GetPen sees no arrowheads. They
                // are put back at the end of this block, so the shape's line format is the same
                // after drawing.
                ArrowheadStyleType beginStyle = shape.Line.BeginheadStyle;
                ArrowheadStyleType endStyle = shape.Line.EndheadStyle;
                shape.Line.BeginheadStyle = ArrowheadStyleType.None;
                shape.Line.EndheadStyle = ArrowheadStyleType.None;
                GarmenixPen p = UtilShape2007.GetPen(shape.Line);
                // Both branches draw the same rectangle. Only thin lines on shapes outside groups
                // and charts can also get the ActiveX inner lines below.
                if(shape.Line.Weight<=1 && !shape.IsInGroup && !shape.IsInChart)
                {
                    g.DrawRectangle(p, shape.X, shape.Y, shape.Width, shape.Height);
                    if (shape.IsUpdateActiveXControl)
                    {
                        p.Dispose();
                        // Replaces the pen with a grey one and draws two lines along the top and
                        // left edges, each inset by the line weight.
                        p = new GarmenixPen(Color.FromArgb(255, 105, 105, 105));
                        g.DrawLine(p, shape.ActualRect.X + shape.Line.Weight, shape.ActualRect.Y + shape.Line.Weight, shape.ActualRect.X + shape.Width - shape.Line.Weight, shape.ActualRect.Y + shape.Line.Weight);
                        g.DrawLine(p, shape.ActualRect.X + shape.Line.Weight, shape.ActualRect.Y + shape.Line.Weight, shape.ActualRect.X + shape.Line.Weight, shape.ActualRect.Y + shape.Height - shape.Line.Weight);
                    }
                }
                else
                {
                    g.DrawRectangle(p, shape.X, shape.Y, shape.Width, shape.Height);

                }
                // Disposes whichever pen is current: the one from GetPen, or the grey pen that
                // replaced it.
                p.Dispose();

                shape.Line.BeginheadStyle = beginStyle;
                shape.Line.EndheadStyle = endStyle;
            }
        }

        #endregion Private functions

        #region Protected internal functions

        /// <summary>
        /// Draws the shape graph and its text.
        /// </summary>
        internal override void DrawShapeGraph()
        {
            DrawRectangleBase(_graphics, _shape);
            GraphicsState state = null;
            // When neither the shape nor its parent has a fill, the graphics state is saved and
            // anti-aliased text is turned on. The state is restored after DrawText.
            if(_shape.Fill.IsNoFill && _shape.ParentIsNoFill)
            {
                state = _graphics.Save();
                _graphics.SetTextRenderingHint(System.Drawing.Text.TextRenderingHint.AntiAlias, false);
            }
            RectangleF rectText = new RectangleF(_shape.OriginalRect.Location, _shape.OriginalRect.Size);
            // Text of exactly one character uses ActualRect instead of OriginalRect.
            if (_shape.Text.Length == 1)
            {
                rectText = new RectangleF(_shape.ActualRect.Location, _shape.ActualRect.Size);
            }
            bool isHFlip = _shape.IsHorizonalFlipped;
            bool isVFlip = _shape.IsVerticalFlipped;
            // Unless the shape is rendered alone, each enclosing group's flip toggles the shape's
            // own flip with XOR, so two flipped ancestors cancel each other out.
            if (!_shape.IsRenderAlone)
                for (GroupShape p = _shape.SourceShape.ShapeParent as GroupShape; p != null; p = p.ShapeParent as GroupShape)
                {
                    isHFlip ^= p.IsFlippedHorizontally;
                    isVFlip ^= p.IsFlippedVertically;
                }
            float centerX = rectText.X + rectText.Width / 2;
            float centerY = rectText.Y + rectText.Height / 2;
            // Only flip types 2 and 4 change the transform. The matrix maps x to 2·centerX − x,
            // which mirrors about the text centre: with centerX 50, x = 30 becomes 70.
            int flip = UtilShape2007.GetFlipType(isHFlip, isVFlip);
            switch (flip)
            {
                case 2:
                case 4:
                    Matrix matrix = new Matrix(-1, 0, 0, 1, centerX * 2, 0);
                    _graphics.MultiplyTransform(matrix);
                    matrix.Dispose();
                    break;
            }
            DrawText(rectText);
            if(_shape.Fill.IsNoFill && _shape.ParentIsNoFill)
            {
                _graphics.Restore(state);
            }
        }

        /// <summary>
        /// Returns a plain rectangle path with no rounding, whatever rectangle is given.
        /// </summary>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rect)
        {
            GraphicsPath graphicsPath = new GraphicsPath();
            graphicsPath.AddRectangle(rect);
            return graphicsPath;
        }
        /// <summary>
        /// calculate the available rect.
        /// </summary>
        internal override RectangleF CalculateActualAvailableRect(RectangleF rectText)
        {
            // Chooses the sample character to measure: the first character that is not a newline,
            // or "A" when the text is null, empty or made only of newlines. For example, "\n\nB"
            // gives "B".
            string flag = String.Empty;

            if (null == _shape.Text || String.Empty == _shape.Text)
            {
                flag = "A";
            }
            else
            {
                for (int n = 0, len = _shape.Text.Length; n < len; n++)
                {
                    flag = _shape.Text[n].ToString();
                    if ('\n' != _shape.Text[n])
                    {
                        break;
                    }
                    if (n == len - 1)
                    {
                        flag = "A";
                    }
                }
            }
            SizeF sizeText = UtilDrawing.MeasureString(_graphics, _shape.IsCallByPdf, flag, _shape.Font);
            
            // Width left for text after the left and right margins are taken off.
            double textFrameWidth = rectText.Width - _shape.TextFrame.LeftMargin - _shape.TextFrame.RightMargin;
            
            if (TextAlignmentType.Center == _shape.TextHorizontalAlignment)
            {
                // For centred text that is wider than the inner width, the rectangle becomes
                // exactly the character's width, centred on the old one. Example: X 0, width 20,
                // character 30 gives X −5, width 30.
                if (sizeText.Width > textFrameWidth)
                {
                    rectText.X = rectText.X + rectText.Width / 2 - sizeText.Width / 2;
                    rectText.Width = sizeText.Width;
                }
                else
                {
                    rectText.X +=(float) _shape.TextFrame.LeftMargin;
                    rectText.Width -= (float)(_shape.TextFrame.LeftMargin + _shape.TextFrame.RightMargin);
                }
            }
            else
            {
                // For other alignments, an overwide character starts at the left margin if it fits
                // after that margin alone. Otherwise it is aligned to the right edge if it fits in
                // the full width. If it fits in neither, the rectangle is left unchanged.
                if (sizeText.Width > textFrameWidth)
                {
                    double textWidth = rectText.Width - _shape.TextFrame.LeftMargin;
                    if (textWidth > sizeText.Width)
                    {
                        rectText.X +=(float) _shape.TextFrame.LeftMargin;
                        rectText.Width = sizeText.Width;
                    }
                    else
                    {
                        if (rectText.Width > sizeText.Width)
                        {
                            rectText.X += rectText.Width - sizeText.Width;
                            rectText.Width = sizeText.Width;
                        }
                        else
                        {
                        }
                    }
                }
                else
                {
                    rectText.X +=(float) _shape.TextFrame.LeftMargin;
                    rectText.Width -= (float)(_shape.TextFrame.LeftMargin + _shape.TextFrame.RightMargin);
                }
            }
            // When the font height does not fit between the top and bottom margins, top-aligned
            // text drops only the top margin and bottom-aligned text drops only the bottom margin.
            // Any other alignment drops both margins.
            int textHeight = _shape.Font.Height;
            if (textHeight > rectText.Height - _shape.TextFrame.TopMargin - _shape.TextFrame.BottomMargin)
            {
                if (TextAlignmentType.Top == _shape.TextVerticalAlignment)
                {
                    rectText.Y += (float) _shape.TextFrame.TopMargin;
                    rectText.Height -= (float)_shape.TextFrame.TopMargin;
                }
                else if (TextAlignmentType.Bottom == _shape.TextVerticalAlignment)
                {
                    rectText.Height -= (float)_shape.TextFrame.BottomMargin;
                }
                else
                {
                    rectText.Y += (float) _shape.TextFrame.TopMargin;
                    rectText.Height -= (float) (_shape.TextFrame.TopMargin + _shape.TextFrame.BottomMargin);
                }
            }
            else
            {
                rectText.Y +=(float) _shape.TextFrame.TopMargin;
                rectText.Height -= (float)(_shape.TextFrame.TopMargin+ _shape.TextFrame.BottomMargin);
            }
            return rectText;
        }

        #endregion Protected internal functions
        /// <summary>
        /// Returns the four edge midpoints in the order top, left, bottom, right. For example, the
        /// rectangle (0,0,100,50) gives (50,0), (0,25), (50,50), (100,25).
        /// </summary>
        internal static PointF[] GetConnectionPoints(RectangleF r)
        {

            float left = r.X;
            float top = r.Y;
            float right = r.X + r.Width;
            float bottom = r.Y + r.Height;
            float medX = left + r.Width / 2;
            float medY = top + r.Height / 2;
            PointF p1 = new PointF(medX, top);
            PointF p2 = new PointF(left, medY);
            PointF p3 = new PointF(medX, bottom);
            PointF p4 = new PointF(right, medY);
            PointF[] points = { p1, p2, p3, p4 };
            return points;
        }

    }
}
