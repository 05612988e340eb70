/*
 * Draws a callout as a box plus a line, and shifts the box so the whole figure stays inside the
 * shape's bounds. The constructor may multiply a reflection into the canvas transform, chosen by
 * RenderContext2.xau. DrawBorderRectangles and DrawBottomBorder each turn four frame values, or
 * fixed fallbacks when fewer than four exist, into offsets relative to the box. Each then moves
 * the box right and down by however far the line reaches past the box's left or top edge. When
 * IsPrinted or IsLocked2 is true, the offsets are reflected and the opposite overflow is used;
 * DrawBorderRectangles fills and strokes, then calls DrawBottomBorder, which passes the same
 * shifted rectangle to base.lyf.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class CalloutLineShape : ShapeBase
{
    internal CalloutLineShape(RenderContext context, float valueX, float valueY, ShapeOptions2 options)
        : base(context, valueX, valueY, (ShapeObject)options)
    {
        // Each Matrix is (m11, m12, m21, m22, dx, dy), mapping x to m11*x + m21*y + dx and y to
        // m12*x + m22*y + dy. Case 2 reflects vertically (y becomes height - y), case 3 reflects
        // both axes, and case 4 reflects horizontally (x becomes width - x). For example, with
        // bounds of 200 by 100, case 3 maps (10, 20) to (190, 80); any other value leaves the
        // canvas transform unchanged.
        switch (RenderContext2.xau)
        {
            case 2:
            {
                float num = 1f;
                float x3 = 0f;
                float y3 = 0f;
                float num2 = -1f;
                float x4 = 0f;
                RectangleF g4 = RenderContext2.GetBounds();
                Matrix transform = new Matrix(num, x3, y3, num2, x4, g4.Height);
                GraphicsCanvas.Restore();
                GraphicsCanvas.MultiplyTransform(transform);
                break;
            }
            case 3:
            {
                float num4 = -1f;
                float x2 = 0f;
                float y2 = 0f;
                float num3 = -1f;
                RectangleF g = RenderContext2.GetBounds();
                float width = g.Width;
                g = RenderContext2.GetBounds();
                Matrix transform = new Matrix(num4, x2, y2, num3, width, g.Height);
                GraphicsCanvas.Restore();
                GraphicsCanvas.MultiplyTransform(transform);
                break;
            }
            case 4:
            {
                float num7 = -1f;
                float x = 0f;
                float y = 0f;
                float num5 = 1f;
                RectangleF g3 = RenderContext2.GetBounds();
                Matrix transform = new Matrix(num7, x, y, num5, g3.Width, 0f);
                GraphicsCanvas.Restore();
                GraphicsCanvas.MultiplyTransform(transform);
                break;
            }
        }
    }

    internal override void DrawBorderRectangles()
    {
        GraphicsPath graphicsPath = new GraphicsPath();
        float left = RenderContext2.GetLeft();
        float top = RenderContext2.GetTop();
        float num = RenderContext2.GetWidth();
        float num2 = RenderContext2.GetHeight();
        float num3 = 0f;
        float num4 = 0f;
        float num5 = 0f;
        float num6 = 0f;
        // Frame entries 1 and 3 become horizontal offsets and entries 0 and 2 vertical offsets;
        // each is divided by ShapeScale and multiplied by the box width or height, so it scales
        // with the box. With no frame, or fewer than four entries, fixed defaults are used
        // instead.
        if (RenderContext2.GetFrame() != null)
        {
            if (RenderContext2.GetFrame().buyr.Count > 3)
            {
                num3 = Convert.ToSingle(RenderContext2.GetFrame().buyr[1]) / ShapeScale * RenderContext2.GetWidth();
                num4 = Convert.ToSingle(RenderContext2.GetFrame().buyr[3]) / ShapeScale * RenderContext2.GetWidth();
                num5 = Convert.ToSingle(RenderContext2.GetFrame().buyr[0]) / ShapeScale * RenderContext2.GetHeight();
                num6 = Convert.ToSingle(RenderContext2.GetFrame().buyr[2]) / ShapeScale * RenderContext2.GetHeight();
            }
            else
            {
                num3 = -8333f / ShapeScale * RenderContext2.GetWidth();
                num4 = -38333f / ShapeScale * RenderContext2.GetWidth();
                num5 = 18750f / ShapeScale * RenderContext2.GetHeight();
                num6 = 112500f / ShapeScale * RenderContext2.GetHeight();
            }
        }
        else
        {
            num3 = -8333f / ShapeScale * RenderContext2.GetWidth();
            num4 = -38333f / ShapeScale * RenderContext2.GetWidth();
            num5 = 18750f / ShapeScale * RenderContext2.GetHeight();
            num6 = 112500f / ShapeScale * RenderContext2.GetHeight();
        }
        // num7 and num8 are the line's leftmost and rightmost x, and num9 and num10 its top and
        // bottom y; num11 to num14 hold how far those extremes fall outside the box on the left,
        // right, top and bottom.
        float num7 = ((num3 <= num4) ? num3 : num4);
        float num8 = ((num3 < num4) ? num4 : num3);
        float num9 = ((num5 <= num6) ? num5 : num6);
        float num10 = ((num5 < num6) ? num6 : num5);
        float num11 = 0f;
        float num12 = 0f;
        float num13 = 0f;
        float num14 = 0f;
        // Example with width 100, num3 -20 and num4 130: num7 is -20 and num8 is 130, so num11 is
        // 20 and num12 is 30; the box moves to left+20 and the line ends land at left+0 and
        // left+150.
        if (num7 < 0f)
        {
            num11 = 0f - num7;
        }
        if (num8 > num)
        {
            num12 = num8 - num;
        }
        if (num10 > num2)
        {
            num14 = num10 - num2;
        }
        if (num9 < 0f)
        {
            num13 = 0f - num9;
        }
        // Reflects x offsets as width - x and shifts by the right-hand overflow instead; in the
        // example num3 becomes 120, num4 becomes -30 and the shift is 30, again putting the
        // leftmost point at left+0. IsLocked2 does the same vertically using the height.
        if (RenderContext2.IsPrinted())
        {
            num3 = 0f - num3 + num;
            num4 = 0f - num4 + num;
            num11 = num12;
        }
        if (RenderContext2.IsLocked2())
        {
            num5 = 0f - num5 + num2;
            num6 = 0f - num6 + num2;
            num13 = num14;
        }
        RectangleF rect = new RectangleF(left + num11, top + num13, num, num2);
        GraphicsPath graphicsPath2 = new GraphicsPath();
        graphicsPath2.AddRectangle(rect);
        Brush brush = ShapeGeometry.CreateFillBrush(RenderContext2.GetLeftHandle(), graphicsPath2);
        LinePen pen = ShapeGeometry.CreatePen(RenderContext2.GetRightHandle());
        // The box is filled only when the left handle's aqmb() returns false; both lines are drawn
        // either way.
        if (!RenderContext2.GetLeftHandle().aqmb())
        {
            graphicsPath.AddRectangle(rect);
            GraphicsCanvas.FillPath(brush, graphicsPath);
        }
        // The first line joins the two frame points; the second is vertical at the first x offset
        // and spans the box's full height.
        GraphicsCanvas.DrawLine(pen, left + num3 + num11, top + num5 + num13, left + num4 + num11, top + num6 + num13);
        GraphicsCanvas.DrawLine(pen, left + num3 + num11, top + num13, left + num3 + num11, top + num2 + num13);
        // DrawBottomBorder recomputes the offsets and shift on its own, so both methods must keep
        // the same offset math or the border will not line up with the fill.
        DrawBottomBorder();
    }

    internal override void DrawBottomBorder()
    {
        float num = RenderContext2.GetLeft();
        float num2 = RenderContext2.GetTop();
        float num3 = RenderContext2.GetWidth();
        float num4 = RenderContext2.GetHeight();
        float num5 = 0f;
        float num6 = 0f;
        float num7 = 0f;
        float num8 = 0f;
        // Same offset and shift computation as in DrawBorderRectangles, with the null-frame and
        // short-frame cases merged into one condition.
        if (RenderContext2.GetFrame() != null && RenderContext2.GetFrame().buyr.Count > 3)
        {
            num5 = Convert.ToSingle(RenderContext2.GetFrame().buyr[1]) / ShapeScale * RenderContext2.GetWidth();
            num6 = Convert.ToSingle(RenderContext2.GetFrame().buyr[3]) / ShapeScale * RenderContext2.GetWidth();
            num7 = Convert.ToSingle(RenderContext2.GetFrame().buyr[0]) / ShapeScale * RenderContext2.GetHeight();
            num8 = Convert.ToSingle(RenderContext2.GetFrame().buyr[2]) / ShapeScale * RenderContext2.GetHeight();
        }
        else
        {
            num5 = -8333f / ShapeScale * RenderContext2.GetWidth();
            num6 = -38333f / ShapeScale * RenderContext2.GetWidth();
            num7 = 18750f / ShapeScale * RenderContext2.GetHeight();
            num8 = 112500f / ShapeScale * RenderContext2.GetHeight();
        }
        float num9 = ((num5 <= num6) ? num5 : num6);
        float num10 = ((num5 < num6) ? num6 : num5);
        float num11 = ((num7 <= num8) ? num7 : num8);
        float num12 = ((num7 < num8) ? num8 : num7);
        float num13 = 0f;
        float num14 = 0f;
        float num15 = 0f;
        float num16 = 0f;
        if (num9 < 0f)
        {
            num13 = 0f - num9;
        }
        if (num10 > num3)
        {
            num14 = num10 - num3;
        }
        if (num12 > num4)
        {
            num16 = num12 - num4;
        }
        if (num11 < 0f)
        {
            num15 = 0f - num11;
        }
        if (RenderContext2.IsPrinted())
        {
            num5 = 0f - num5 + num3;
            num6 = 0f - num6 + num3;
            num13 = num14;
        }
        if (RenderContext2.IsLocked2())
        {
            num7 = 0f - num7 + num4;
            num8 = 0f - num8 + num4;
            num15 = num16;
        }
        // Keeps the box size and applies the same shift as the filled rectangle.
        RectangleF drawingBounds_m = new RectangleF(num + num13, num2 + num15, num3, num4);
        base.lyf(drawingBounds_m);
    }
}
