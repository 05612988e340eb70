/*
 * Draws a shape made of a frame rectangle and three line segments through four points, plus its
 * text, with optional mirroring. The constructor reads RenderContext2.xau; for 2, 3 and 4 it
 * multiplies a mirror matrix onto GraphicsCanvas after calling Restore. BuildPath and DrawText
 * compute the same four points, either from eight values in the frame's buyr list or from built-in
 * defaults. Both then shift the points so their bounding box does not start left of or above the
 * frame, and mirror them when IsLocked2 holds. BuildPath turns the points into a path; DrawText
 * uses only the resulting offset to place the text box.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells
{
    internal sealed class RotatedTextRenderer2 : ShapeBase
    {
        internal RotatedTextRenderer2(RenderContext context, float offsetX, float offsetY, ShapeOptions2 options)
            : base(context, offsetX, offsetY, options)
        {
            int flipMode = RenderContext2.xau;
            RectangleF bounds;
            // Values 1 and any unlisted value leave the canvas transform unchanged.
            switch (flipMode)
            {
                default:
                    return;
                case 2:
                    {
                        float m11 = 1f;
                        float m12 = 0f;
                        float m21 = 0f;
                        float m22 = -1f;
                        float dx = 0f;
                        bounds = RenderContext2.GetBounds();
                        // Maps y to height − y. For a bounds height of 100, a point at y = 30
                        // lands at y = 70, while x stays the same.
                        Matrix flipVertical = new Matrix(m11, m12, m21, m22, dx, bounds.Height);
                        GraphicsCanvas.Restore();
                        GraphicsCanvas.MultiplyTransform(flipVertical);
                        return;
                    }
                case 3:
                    {
                        float m11 = -1f;
                        float m12 = 0f;
                        float m21 = 0f;
                        float m22 = -1f;
                        bounds = RenderContext2.GetBounds();
                        float dx = bounds.Width;
                        bounds = RenderContext2.GetBounds();
                        // Negates both axes and then translates by the bounds width and height.
                        // This maps (x, y) to (width − x, height − y), a flip about both centre
                        // lines.
                        Matrix flipBoth = new Matrix(m11, m12, m21, m22, dx, bounds.Height);
                        GraphicsCanvas.Restore();
                        GraphicsCanvas.MultiplyTransform(flipBoth);
                        return;
                    }
                case 1:
                    return;
                case 4:
                    {
                        float m11 = -1f;
                        float m12 = 0f;
                        float m21 = 0f;
                        float m22 = 1f;
                        bounds = RenderContext2.GetBounds();
                        // Maps x to width − x and leaves y unchanged, a flip about the vertical
                        // centre line.
                        Matrix flipHorizontal = new Matrix(m11, m12, m21, m22, bounds.Width, 0f);
                        GraphicsCanvas.Restore();
                        GraphicsCanvas.MultiplyTransform(flipHorizontal);
                        return;
                    }
            }
        }

        internal override GraphicsPath BuildPath(RectangleF rect)
        {
            GraphicsPath path = new GraphicsPath();
            float x2, y2, x1, y1, x3, y3, x4, y4, offsetX, offsetY;
            float left = rect.X;
            float top = rect.Y;
            float width = rect.Width;
            float height = rect.Height;
            x1 = 0f;
            y1 = 0f;
            x2 = 0f;
            y2 = 0f;
            x3 = 0f;
            y3 = 0f;
            x4 = 0f;
            y4 = 0f;
            if (RenderContext2.GetFrame() != null)
            {
                if (RenderContext2.GetFrame().buyr.Count > 7)
                {
                    // Frame values come in y,x pairs, which is why odd indexes feed x. Each is
                    // scaled by width or height over ShapeScale. They are used only when at
                    // least 8 values exist.
                    x1 = System.Convert.ToSingle(RenderContext2.GetFrame().buyr[1]) / ShapeScale * RenderContext2.GetWidth();
                    y1 = System.Convert.ToSingle(RenderContext2.GetFrame().buyr[0]) / ShapeScale * RenderContext2.GetHeight();
                    x2 = System.Convert.ToSingle(RenderContext2.GetFrame().buyr[3]) / ShapeScale * RenderContext2.GetWidth();
                    y2 = System.Convert.ToSingle(RenderContext2.GetFrame().buyr[2]) / ShapeScale * RenderContext2.GetHeight();
                    x3 = System.Convert.ToSingle(RenderContext2.GetFrame().buyr[5]) / ShapeScale * RenderContext2.GetWidth();
                    y3 = System.Convert.ToSingle(RenderContext2.GetFrame().buyr[4]) / ShapeScale * RenderContext2.GetHeight();
                    x4 = System.Convert.ToSingle(RenderContext2.GetFrame().buyr[7]) / ShapeScale * RenderContext2.GetWidth();
                    y4 = System.Convert.ToSingle(RenderContext2.GetFrame().buyr[6]) / ShapeScale * RenderContext2.GetHeight();
                }
                else
                {
                    // With fewer than eight frame values, fixed default coordinates are used,
                    // scaled by ShapeScale and the context size in the same way.
                    x1 = -8333f / ShapeScale * RenderContext2.GetWidth();
                    y1 = 18750f / ShapeScale * RenderContext2.GetHeight();
                    x2 = -16667f / ShapeScale * RenderContext2.GetWidth();
                    y2 = 18750f / ShapeScale * RenderContext2.GetHeight();
                    x3 = -16667f / ShapeScale * RenderContext2.GetWidth();
                    y3 = 100000f / ShapeScale * RenderContext2.GetHeight();
                    x4 = -8333f / ShapeScale * RenderContext2.GetWidth();
                    y4 = 112963f / ShapeScale * RenderContext2.GetHeight();
                }
            }
            else
            {
                // A missing frame uses the same defaults as a short one.
                x1 = -8333f / ShapeScale * RenderContext2.GetWidth();
                y1 = 18750f / ShapeScale * RenderContext2.GetHeight();
                x2 = -16667f / ShapeScale * RenderContext2.GetWidth();
                y2 = 18750f / ShapeScale * RenderContext2.GetHeight();
                x3 = -16667f / ShapeScale * RenderContext2.GetWidth();
                y3 = 100000f / ShapeScale * RenderContext2.GetHeight();
                x4 = -8333f / ShapeScale * RenderContext2.GetWidth();
                y4 = 112963f / ShapeScale * RenderContext2.GetHeight();
            }
            // Nested ternaries first take the minimum of x1 and x2, then of that and x3, then of
            // that and x4. The next three pairs do the same for maximum x and for y. For x values
            // −5, −10, −10 and −5, minX is −10 and maxX is −5.
            float minX = x3 > ((!(x1 > x2)) ? x1 : x2) ? ((!(x1 > x2)) ? x1 : x2) : x3;
            minX = x4 > minX ? minX : x4;
            float maxX = x3 < ((!(x1 < x2)) ? x1 : x2) ? ((!(x1 < x2)) ? x1 : x2) : x3;
            maxX = x4 < maxX ? maxX : x4;
            float minY = y3 > ((!(y1 > y2)) ? y1 : y2) ? ((!(y1 > y2)) ? y1 : y2) : y3;
            minY = y4 > minY ? minY : y4;
            float maxY = y3 < ((!(y1 < y2)) ? y1 : y2) ? ((!(y1 < y2)) ? y1 : y2) : y3;
            maxY = y4 < maxY ? maxY : y4;
            offsetX = 0f;
            float overflowX = 0f;
            offsetY = 0f;
            float overflowY = 0f;
            // A negative minimum becomes a positive shift that moves the leftmost point onto the
            // left edge. With minX = −10, offsetX is 10, so every point and the rectangle move
            // right by 10.
            if (minX < 0f)
            {
                offsetX = -minX;
            }
            // Overflow past the right or bottom edge is only recorded here. It is used as the
            // offset only in the mirrored case below.
            if (maxX > width)
            {
                overflowX = maxX - width;
            }
            if (maxY > height)
            {
                overflowY = maxY - height;
            }
            if (minY < 0f)
            {
                offsetY = -minY;
            }
            // Mirroring maps x to width − x, which makes the new minimum width − maxX. That is
            // exactly −overflowX, so using overflowX as the offset puts the mirrored points back
            // inside. For example, width 100 and maxX 120 give a mirrored minimum of −20 and an
            // offset of 20.
            if (RenderContext2.IsLocked2())
            {
                x1 = -x1 + width;
                x2 = -x2 + width;
                x3 = -x3 + width;
                x4 = -x4 + width;
                offsetX = overflowX;
            }
            // The same IsLocked2 test gates both axes, so x and y are always mirrored together.
            if (RenderContext2.IsLocked2())
            {
                y1 = -y1 + height;
                y2 = -y2 + height;
                y3 = -y3 + height;
                y4 = -y4 + height;
                offsetY = overflowY;
            }
            // The rectangle keeps the frame's size and moves only by the offset that was computed.
            RectangleF frame = new RectangleF(left + offsetX, top + offsetY, width, height);
            path.AddRectangle(frame);
            // The segments run p1→p2, p2→p3 and p3→p4. StartFigure keeps each one a separate open
            // figure, so none of them joins the rectangle or closes back to p1.
            path.AddLine(left + x1 + offsetX, top + y1 + offsetY, left + x2 + offsetX, top + y2 + offsetY);
            path.StartFigure();
            path.AddLine(left + x2 + offsetX, top + y2 + offsetY, left + x3 + offsetX, top + y3 + offsetY);
            path.StartFigure();
            path.AddLine(left + x3 + offsetX, top + y3 + offsetY, left + x4 + offsetX, top + y4 + offsetY);
            return path;
        }

        internal override void DrawText()
        {
            float x1, y1, x2, y2, x3, y3, x4, y4, width, height, minX, maxX, minY, maxY, offsetX, offsetY, overflowX, overflowY, margin;
            float left = RenderContext2.GetLeft();
            float top = RenderContext2.GetTop();
            width = RenderContext2.GetWidth();
            height = RenderContext2.GetHeight();
            x1 = 0f;
            y1 = 0f;
            x2 = 0f;
            y2 = 0f;
            x3 = 0f;
            y3 = 0f;
            x4 = 0f;
            y4 = 0f;
            // Here the null test and the eight-value test are combined. The result matches
            // BuildPath's nested checks, but positions come from the context's left, top, width
            // and height.
            if (RenderContext2.GetFrame() != null && RenderContext2.GetFrame().buyr.Count > 7)
            {
                x1 = System.Convert.ToSingle(RenderContext2.GetFrame().buyr[1]) / ShapeScale * RenderContext2.GetWidth();
                y1 = System.Convert.ToSingle(RenderContext2.GetFrame().buyr[0]) / ShapeScale * RenderContext2.GetHeight();
                x2 = System.Convert.ToSingle(RenderContext2.GetFrame().buyr[3]) / ShapeScale * RenderContext2.GetWidth();
                y2 = System.Convert.ToSingle(RenderContext2.GetFrame().buyr[2]) / ShapeScale * RenderContext2.GetHeight();
                x3 = System.Convert.ToSingle(RenderContext2.GetFrame().buyr[5]) / ShapeScale * RenderContext2.GetWidth();
                y3 = System.Convert.ToSingle(RenderContext2.GetFrame().buyr[4]) / ShapeScale * RenderContext2.GetHeight();
                x4 = System.Convert.ToSingle(RenderContext2.GetFrame().buyr[7]) / ShapeScale * RenderContext2.GetWidth();
                y4 = System.Convert.ToSingle(RenderContext2.GetFrame().buyr[6]) / ShapeScale * RenderContext2.GetHeight();
            }
            else
            {
                x1 = -8333f / ShapeScale * RenderContext2.GetWidth();
                y1 = 18750f / ShapeScale * RenderContext2.GetHeight();
                x2 = -16667f / ShapeScale * RenderContext2.GetWidth();
                y2 = 18750f / ShapeScale * RenderContext2.GetHeight();
                x3 = -16667f / ShapeScale * RenderContext2.GetWidth();
                y3 = 100000f / ShapeScale * RenderContext2.GetHeight();
                x4 = -8333f / ShapeScale * RenderContext2.GetWidth();
                y4 = 112963f / ShapeScale * RenderContext2.GetHeight();
            }
            minX = x3 > ((!(x1 > x2)) ? x1 : x2) ? ((!(x1 > x2)) ? x1 : x2) : x3;
            minX = x4 > minX ? minX : x4;
            maxX = x3 < ((!(x1 < x2)) ? x1 : x2) ? ((!(x1 < x2)) ? x1 : x2) : x3;
            maxX = x4 < maxX ? maxX : x4;
            minY = y3 > ((!(y1 > y2)) ? y1 : y2) ? ((!(y1 > y2)) ? y1 : y2) : y3;
            minY = y4 > minY ? minY : y4;
            maxY = y3 < ((!(y1 < y2)) ? y1 : y2) ? ((!(y1 < y2)) ? y1 : y2) : y3;
            maxY = y4 < maxY ? maxY : y4;
            offsetX = 0f;
            overflowX = 0f;
            offsetY = 0f;
            overflowY = 0f;
            if (minX < 0f)
            {
                offsetX = -minX;
            }
            if (maxX > width)
            {
                overflowX = maxX - width;
            }
            if (maxY > height)
            {
                overflowY = maxY - height;
            }
            if (minY < 0f)
            {
                offsetY = -minY;
            }
            if (RenderContext2.IsLocked2())
            {
                x1 = -x1 + width;
                x2 = -x2 + width;
                x3 = -x3 + width;
                x4 = -x4 + width;
                offsetX = overflowX;
            }
            if (RenderContext2.IsLocked2())
            {
                y1 = -y1 + height;
                y2 = -y2 + height;
                y3 = -y3 + height;
                y4 = -y4 + height;
                offsetY = overflowY;
            }
            // From all the point work, only offsetX and offsetY reach the text box.
            RectangleF textRect = new RectangleF(left + offsetX, top + offsetY, width, height);
            // When the right handle's bera() is false, the box shrinks inward by half of berj() on
            // every side. For example, berj() = 4 removes 2 from each edge, which makes the box 4
            // narrower and 4 shorter.
            if (!(RenderContext2.GetRightHandle().bera()))
            {
                textRect.Inflate(-(RenderContext2.GetRightHandle().berj() / 2f), -(RenderContext2.GetRightHandle().berj() / 2f));
            }
            margin = ShapeGeometry.GetFontMarginUnit(RenderContext2.GetFont());
            // Left or Top alignment shifts the box right by one font margin without narrowing it.
            // Bottom or Right alignment narrows it by the margin instead.
            if (RenderContext2.GetHorizontalAlignment() == TextAlignmentType.Left || RenderContext2.GetHorizontalAlignment() == TextAlignmentType.Top)
            {
                textRect.X += margin;
            }
            else if (RenderContext2.GetHorizontalAlignment() == TextAlignmentType.Bottom || RenderContext2.GetHorizontalAlignment() == TextAlignmentType.Right)
            {
                textRect.Width -= margin;
            }
            // Text equal to this table string is not drawn at all. Padding and alignment are still
            // computed before this check.
            if (RenderContext2.GetText().Equals(StringTable.xjd(-301373166)))
            {
                return;
            }
            ShapeGeometry.DrawTextBox(GraphicsCanvas, RenderContext2, textRect, RenderContext2.GetText(), RenderContext2.GetOrientation(), RenderContext2.GetFont(), RenderContext2.GetFontColor(), RenderContext2.GetHorizontalAlignment(), RenderContext2.GetVerticalAlignment(), RenderContext2.GetTextDirection());
        }
    }
}
