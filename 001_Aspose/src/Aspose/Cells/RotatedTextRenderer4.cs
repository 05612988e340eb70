/*
 * Draws a rectangle, three joined line segments and a fourth vertical line as an outline, plus a
 * text box, on a canvas mirrored when the context asks for it. The constructor applies one of
 * three mirror transforms chosen by RenderContext2.xau. BuildOutlinePath and Render share the same
 * point logic. Eight frame values, or fixed defaults, are scaled to the shape's size, and their
 * extremes decide how far the figure is shifted so no point lies left of or above its box.
 * IsPrinted and IsLocked2 then mirror the points horizontally and vertically. BuildOutlinePath
 * turns the points into a path, while Render uses only the shift to place and draw the text.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;

namespace Aspose.Cells
{
    internal sealed class RotatedTextRenderer4 : ShapeBase
    {
        internal RotatedTextRenderer4(RenderContext canvas, float offsetX, float offsetY, ShapeOptions2 options)
                : base(canvas, offsetX, offsetY, options)
        {
            // Values 2, 3 and 4 pick a mirror, and any other value leaves the transform as it is.
            // Each case calls Restore before MultiplyTransform, so the mirror is added on top of
            // what Restore leaves.
            switch (RenderContext2.xau)
            {
                case 2:
                    {
                        // Maps (x, y) to (x, height - y): a top-to-bottom flip within the bounds.
                        Matrix matrix4 = new Matrix(1f, 0f, 0f, -1f, 0f, RenderContext2.GetBounds().Height);
                        GraphicsCanvas.Restore();
                        GraphicsCanvas.MultiplyTransform(matrix4);
                        break;
                    }
                case 3:
                    {
                        // Maps (x, y) to (width - x, height - y), flipping both axes, the same as
                        // a half turn about the bounds' center.
                        Matrix matrix3 = new Matrix(-1f, 0f, 0f, -1f, RenderContext2.GetBounds().Width, RenderContext2.GetBounds().Height);
                        GraphicsCanvas.Restore();
                        GraphicsCanvas.MultiplyTransform(matrix3);
                        break;
                    }
                case 4:
                    {
                        // Maps (x, y) to (width - x, y): a left-to-right flip.
                        Matrix matrix2 = new Matrix(-1f, 0f, 0f, 1f, RenderContext2.GetBounds().Width, 0f);
                        GraphicsCanvas.Restore();
                        GraphicsCanvas.MultiplyTransform(matrix2);
                        break;
                    }
            }
        }

        /// <summary>
        /// Points are scaled by the context's width and height, but overflow is checked against
        /// bounds.Width and bounds.Height and the path is placed at bounds.X and bounds.Y.
        /// </summary>
        internal override GraphicsPath BuildOutlinePath(RectangleF bounds)
        {
            GraphicsPath graphicsPath = new GraphicsPath();

            float x = bounds.X;
            float y = bounds.Y;
            float width = bounds.Width;
            float height = bounds.Height;

            float x1 = 0f;
            float y1 = 0f;
            float x2 = 0f;
            float y2 = 0f;
            float x3 = 0f;
            float y3 = 0f;
            float x4 = 0f;
            float y4 = 0f;

            if (RenderContext2.GetFrame() != null)
            {
                // Indices 0 to 7 are read, so the list is used only when it holds eight values.
                // Odd indices give x and even ones give y.
                if (RenderContext2.GetFrame().buyr.Count > 7)
                {
                    x1 = Convert.ToSingle(RenderContext2.GetFrame().buyr[1]) / ShapeScale * RenderContext2.GetWidth();
                    y1 = Convert.ToSingle(RenderContext2.GetFrame().buyr[0]) / ShapeScale * RenderContext2.GetHeight();
                    x2 = Convert.ToSingle(RenderContext2.GetFrame().buyr[3]) / ShapeScale * RenderContext2.GetWidth();
                    y2 = Convert.ToSingle(RenderContext2.GetFrame().buyr[2]) / ShapeScale * RenderContext2.GetHeight();
                    x3 = Convert.ToSingle(RenderContext2.GetFrame().buyr[5]) / ShapeScale * RenderContext2.GetWidth();
                    y3 = Convert.ToSingle(RenderContext2.GetFrame().buyr[4]) / ShapeScale * RenderContext2.GetHeight();
                    x4 = Convert.ToSingle(RenderContext2.GetFrame().buyr[7]) / ShapeScale * RenderContext2.GetWidth();
                    y4 = Convert.ToSingle(RenderContext2.GetFrame().buyr[6]) / ShapeScale * RenderContext2.GetHeight();
                }
                else
                {
                    // Defaults are used when the frame holds fewer than eight values. All four x
                    // values are negative, so the default points lie left of the box.
                    x1 = -8333f / ShapeScale * RenderContext2.GetWidth();
                    y1 = 18750f / ShapeScale * RenderContext2.GetHeight();
                    x2 = -16667f / ShapeScale * RenderContext2.GetWidth();
                    y2 = 18750f / ShapeScale * RenderContext2.GetHeight();
                    x3 = -16667f / ShapeScale * RenderContext2.GetWidth();
                    y3 = 100000f / ShapeScale * RenderContext2.GetHeight();
                    x4 = -8918f / ShapeScale * RenderContext2.GetWidth();
                    y4 = 112963f / ShapeScale * RenderContext2.GetHeight();
                }
            }
            else
            {
                // Same defaults when there is no frame at all.
                x1 = -8333f / ShapeScale * RenderContext2.GetWidth();
                y1 = 18750f / ShapeScale * RenderContext2.GetHeight();
                x2 = -16667f / ShapeScale * RenderContext2.GetWidth();
                y2 = 18750f / ShapeScale * RenderContext2.GetHeight();
                x3 = -16667f / ShapeScale * RenderContext2.GetWidth();
                y3 = 100000f / ShapeScale * RenderContext2.GetHeight();
                x4 = -8918f / ShapeScale * RenderContext2.GetWidth();
                y4 = 112963f / ShapeScale * RenderContext2.GetHeight();
            }

            // The nested ternaries take the smallest of x1, x2 and x3, and the next line folds in
            // x4; maxX, minY and maxY are found the same way.
            float minX = x3 > (x1 > x2 ? x2 : x1) ? (x1 > x2 ? x2 : x1) : x3;
            minX = x4 > minX ? minX : x4;

            float maxX = x3 < (x1 < x2 ? x2 : x1) ? (x1 < x2 ? x2 : x1) : x3;
            maxX = x4 < maxX ? maxX : x4;

            float minY = y3 > (y1 > y2 ? y2 : y1) ? (y1 > y2 ? y2 : y1) : y3;
            minY = y4 > minY ? minY : y4;

            float maxY = y3 < (y1 < y2 ? y2 : y1) ? (y1 < y2 ? y2 : y1) : y3;
            maxY = y4 < maxY ? maxY : y4;

            float shiftX = 0f;
            float overflowRight = 0f;
            float shiftY = 0f;
            float overflowBottom = 0f;

            // A negative minimum becomes a positive shift: minX = -12 gives shiftX = 12, which
            // moves the leftmost point onto bounds.X. Overflow past the width or height is kept
            // apart for the mirrored cases.
            if (minX < 0f) shiftX = 0f - minX;
            if (maxX > width) overflowRight = maxX - width;
            if (maxY > height) overflowBottom = maxY - height;
            if (minY < 0f) shiftY = 0f - minY;

            // Mirroring turns x into width - x, so a point that overflowed right now lies left of
            // 0 by overflowRight. Width 100 and maxX 120 give overflowRight 20; that point lands
            // at -20, and shiftX = 20 brings it back to 0. The unmirrored shiftX is dropped.
            if (RenderContext2.IsPrinted())
            {
                x1 = -x1 + width;
                x2 = -x2 + width;
                x3 = -x3 + width;
                x4 = -x4 + width;
                shiftX = overflowRight;
            }

            // Vertical counterpart: y becomes height - y and overflowBottom replaces shiftY.
            if (RenderContext2.IsLocked2())
            {
                y1 = -y1 + height;
                y2 = -y2 + height;
                y3 = -y3 + height;
                y4 = -y4 + height;
                shiftY = overflowBottom;
            }

            // The rectangle moves by the same shift as the lines, so the whole figure stays
            // together.
            RectangleF rectangleF = new RectangleF(x + shiftX, y + shiftY, width, height);
            graphicsPath.AddRectangle(rectangleF);
            // Each StartFigure makes the next segment its own open figure instead of joining it to
            // the one before.
            graphicsPath.AddLine(x + x1 + shiftX, y + y1 + shiftY, x + x2 + shiftX, y + y2 + shiftY);
            graphicsPath.StartFigure();
            graphicsPath.AddLine(x + x2 + shiftX, y + y2 + shiftY, x + x3 + shiftX, y + y3 + shiftY);
            graphicsPath.StartFigure();
            graphicsPath.AddLine(x + x3 + shiftX, y + y3 + shiftY, x + x4 + shiftX, y + y4 + shiftY);
            graphicsPath.StartFigure();
            // Last comes a vertical line at x1 running the full height of the box.
            graphicsPath.AddLine(x + x1 + shiftX, y + shiftY, x + x1 + shiftX, y + height + shiftY);

            return graphicsPath;
        }

        /// <summary>
        /// Repeats the point and shift logic of BuildOutlinePath using the context's left, top,
        /// width and height, then lays out the text in the shifted box and draws it.
        /// </summary>
        internal override void Render()
        {
            float left = RenderContext2.GetLeft();
            float top = RenderContext2.GetTop();
            float width = RenderContext2.GetWidth();
            float height = RenderContext2.GetHeight();
            float x1 = 0f;
            float y1 = 0f;
            float x2 = 0f;
            float y2 = 0f;
            float x3 = 0f;
            float y3 = 0f;
            float x4 = 0f;
            float y4 = 0f;

            // Frame values are used only when Frame is non-null and its list holds eight values,
            // matching the branches of BuildOutlinePath.
            if (RenderContext2.GetFrame() != null && RenderContext2.GetFrame().buyr.Count > 7)
            {
                x1 = Convert.ToSingle(RenderContext2.GetFrame().buyr[1]) / ShapeScale * RenderContext2.GetWidth();
                y1 = Convert.ToSingle(RenderContext2.GetFrame().buyr[0]) / ShapeScale * RenderContext2.GetHeight();
                x2 = Convert.ToSingle(RenderContext2.GetFrame().buyr[3]) / ShapeScale * RenderContext2.GetWidth();
                y2 = Convert.ToSingle(RenderContext2.GetFrame().buyr[2]) / ShapeScale * RenderContext2.GetHeight();
                x3 = Convert.ToSingle(RenderContext2.GetFrame().buyr[5]) / ShapeScale * RenderContext2.GetWidth();
                y3 = Convert.ToSingle(RenderContext2.GetFrame().buyr[4]) / ShapeScale * RenderContext2.GetHeight();
                x4 = Convert.ToSingle(RenderContext2.GetFrame().buyr[7]) / ShapeScale * RenderContext2.GetWidth();
                y4 = Convert.ToSingle(RenderContext2.GetFrame().buyr[6]) / ShapeScale * RenderContext2.GetHeight();
            }
            else
            {
                x1 = -8333f / ShapeScale * RenderContext2.GetWidth();
                y1 = 18750f / ShapeScale * RenderContext2.GetHeight();
                x2 = -16667f / ShapeScale * RenderContext2.GetWidth();
                y2 = 18750f / ShapeScale * RenderContext2.GetHeight();
                x3 = -16667f / ShapeScale * RenderContext2.GetWidth();
                y3 = 100000f / ShapeScale * RenderContext2.GetHeight();
                x4 = -8918f / ShapeScale * RenderContext2.GetWidth();
                y4 = 112963f / ShapeScale * RenderContext2.GetHeight();
            }

            float minX = x3 > (x1 > x2 ? x2 : x1) ? (x1 > x2 ? x2 : x1) : x3;
            minX = x4 > minX ? minX : x4;

            float maxX = x3 < (x1 < x2 ? x2 : x1) ? (x1 < x2 ? x2 : x1) : x3;
            maxX = x4 < maxX ? maxX : x4;

            float minY = y3 > (y1 > y2 ? y2 : y1) ? (y1 > y2 ? y2 : y1) : y3;
            minY = y4 > minY ? minY : y4;

            float maxY = y3 < (y1 < y2 ? y2 : y1) ? (y1 < y2 ? y2 : y1) : y3;
            maxY = y4 < maxY ? maxY : y4;

            float shiftX = 0f;
            float overflowRight = 0f;
            float shiftY = 0f;
            float overflowBottom = 0f;

            if (minX < 0f) shiftX = 0f - minX;
            if (maxX > width) overflowRight = maxX - width;
            if (maxY > height) overflowBottom = maxY - height;
            if (minY < 0f) shiftY = 0f - minY;

            if (RenderContext2.IsPrinted())
            {
                x1 = -x1 + width;
                x2 = -x2 + width;
                x3 = -x3 + width;
                x4 = -x4 + width;
                shiftX = overflowRight;
            }

            if (RenderContext2.IsLocked2())
            {
                y1 = -y1 + height;
                y2 = -y2 + height;
                y3 = -y3 + height;
                y4 = -y4 + height;
                shiftY = overflowBottom;
            }

            // Here the points supply only the shift; the text box keeps the full width and height.
            RectangleF rectangleF = new RectangleF(left + shiftX, top + shiftY, width, height);

            // When bera() is false, the box shrinks on every side by half of berj(), so berj() = 2
            // trims 1 unit from each edge.
            if (!RenderContext2.GetRightHandle().bera())
            {
                rectangleF.Inflate(-(RenderContext2.GetRightHandle().berj() / 2f), -(RenderContext2.GetRightHandle().berj() / 2f));
            }

            // Left and Top alignments push the box right by the font margin, while Bottom and
            // Right narrow it by the same amount; other alignments leave it unchanged.
            float margin = ShapeGeometry.GetFontMarginUnit(RenderContext2.GetFont());

            if (RenderContext2.GetHorizontalAlignment() == TextAlignmentType.Left || RenderContext2.GetHorizontalAlignment() == TextAlignmentType.Top)
            {
                rectangleF.X += margin;
            }
            else if (RenderContext2.GetHorizontalAlignment() == TextAlignmentType.Bottom || RenderContext2.GetHorizontalAlignment() == TextAlignmentType.Right)
            {
                rectangleF.Width -= margin;
            }

            // Text equal to this string-table value is not drawn. Equals is called on GetText(),
            // so it must not return null.
            if (RenderContext2.GetText().Equals(StringTable.xjd(-301373166)))
            {
                return;
            }

            string text = RenderContext2.GetText();

            // The text box is drawn on GraphicsCanvas, the same canvas the constructor
            // transformed, with orientation, font, color, alignment and direction read from the
            // context.
            ShapeGeometry.DrawTextBox(GraphicsCanvas, RenderContext2, rectangleF, text, RenderContext2.GetOrientation(), RenderContext2.GetFont(), RenderContext2.GetFontColor(), RenderContext2.GetHorizontalAlignment(), RenderContext2.GetVerticalAlignment(), RenderContext2.GetTextDirection());
        }
    }
}
