/*
 * Draws a filled rectangle, a three-segment line through four computed points and a vertical line
 * through the first point, then lays text into the rectangle. The constructor can first multiply a
 * flip into the transform of buce. Render and DrawOutline each take the four points from the
 * frame's list or from fixed defaults. They then shift the points so that any reaching left of or
 * above the box push the box right or down. Render draws the geometry and then calls DrawOutline,
 * which repeats the point math only to place the text rectangle.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class BorderRenderer2 : ShapeBase
{
    internal BorderRenderer2(RenderContext context, float offsetX, float offsetY, ShapeOptions2 options) : base(context, offsetX, offsetY, options)
    {
        // buci.xau chooses the flip: 4 mirrors across the box's vertical centre line, 2 across its
        // horizontal one and 3 across both. Any other value leaves the transform alone. Each flip
        // calls Restore on buce before multiplying the matrix in.
        switch (buci.xau)
        {
            case 4:
                {
                    // Maps x to Width - x, so on a 200-wide box a point at x = 10 lands at x = 190
                    // while y stays.
                    Matrix flipHorizontal = new Matrix(-1f, 0f, 0f, 1f, Convert.ToSingle(buci.GetBounds().Width), 0f);
                    buce.Restore();
                    buce.MultiplyTransform(flipHorizontal);
                    break;
                }
            case 2:
                {
                    // Maps y to Height - y with x unchanged.
                    Matrix flipVertical = new Matrix(1f, 0f, 0f, -1f, 0f, Convert.ToSingle(buci.GetBounds().Height));
                    buce.Restore();
                    buce.MultiplyTransform(flipVertical);
                    break;
                }
            case 3:
                {
                    Matrix flipBoth = new Matrix(-1f, 0f, 0f, -1f, Convert.ToSingle(buci.GetBounds().Width), Convert.ToSingle(buci.GetBounds().Height));
                    buce.Restore();
                    buce.MultiplyTransform(flipBoth);
                    break;
                }
        }
    }

    /// <summary>
    /// Computes the four points and fills the shifted rectangle when GetLeftHandle().aqmb() is
    /// false. It draws the lines with the pen built from the right handle and ends by calling
    /// DrawOutline for the text.
    /// </summary>
    internal override void Render()
    {
        GraphicsPath fillPath = new GraphicsPath();
        float left = buci.GetLeft();
        float top = buci.GetTop();
        float width = buci.GetWidth();
        float height = buci.GetHeight();
        float x1 = 0f;
        float y1 = 0f;
        float x2 = 0f;
        float y2 = 0f;
        float x3 = 0f;
        float y3 = 0f;
        float x4 = 0f;
        float y4 = 0f;
        if (buci.GetFrame() != null)
        {
            // Odd entries are x values and even entries are y values, each a fraction of
            // ScaleLimit applied to width or height. A value of half ScaleLimit on a 200-wide
            // shape gives 100. The list is read only when it holds eight entries.
            if (buci.GetFrame().buyr.Count > 7)
            {
                x1 = Convert.ToSingle(buci.GetFrame().buyr[1]) / ScaleLimit * buci.GetWidth();
                y1 = Convert.ToSingle(buci.GetFrame().buyr[0]) / ScaleLimit * buci.GetHeight();
                x2 = Convert.ToSingle(buci.GetFrame().buyr[3]) / ScaleLimit * buci.GetWidth();
                y2 = Convert.ToSingle(buci.GetFrame().buyr[2]) / ScaleLimit * buci.GetHeight();
                x3 = Convert.ToSingle(buci.GetFrame().buyr[5]) / ScaleLimit * buci.GetWidth();
                y3 = Convert.ToSingle(buci.GetFrame().buyr[4]) / ScaleLimit * buci.GetHeight();
                x4 = Convert.ToSingle(buci.GetFrame().buyr[7]) / ScaleLimit * buci.GetWidth();
                y4 = Convert.ToSingle(buci.GetFrame().buyr[6]) / ScaleLimit * buci.GetHeight();
            }
            else
            {
                // A frame whose list holds fewer than eight entries gets the same fixed fractions
                // as no frame. Their negative x fractions put the default points left of the box,
                // and y4 has the largest y fraction.
                x1 = -8333f / ScaleLimit * buci.GetWidth();
                y1 = 18750f / ScaleLimit * buci.GetHeight();
                x2 = -16667f / ScaleLimit * buci.GetWidth();
                y2 = 18750f / ScaleLimit * buci.GetHeight();
                x3 = -16667f / ScaleLimit * buci.GetWidth();
                y3 = 100000f / ScaleLimit * buci.GetHeight();
                x4 = -8333f / ScaleLimit * buci.GetWidth();
                y4 = 112963f / ScaleLimit * buci.GetHeight();
            }
        }
        else
        {
            x1 = -8333f / ScaleLimit * buci.GetWidth();
            y1 = 18750f / ScaleLimit * buci.GetHeight();
            x2 = -16667f / ScaleLimit * buci.GetWidth();
            y2 = 18750f / ScaleLimit * buci.GetHeight();
            x3 = -16667f / ScaleLimit * buci.GetWidth();
            y3 = 100000f / ScaleLimit * buci.GetHeight();
            x4 = -8333f / ScaleLimit * buci.GetWidth();
            y4 = 112963f / ScaleLimit * buci.GetHeight();
        }
        // Nested ternaries take the smallest and largest of the four x and the four y values; x =
        // -5, -10, -10, -5 gives minX = -10 and maxX = -5.
        float minX = (x3 > ((x1 > x2) ? x2 : x1)) ? ((x1 > x2) ? x2 : x1) : x3;
        minX = ((x4 > minX) ? minX : x4);
        float maxX = (x3 < ((x1 < x2) ? x2 : x1)) ? ((x1 < x2) ? x2 : x1) : x3;
        maxX = ((x4 < maxX) ? maxX : x4);
        float minY = (y3 > ((y1 > y2) ? y2 : y1)) ? ((y1 > y2) ? y2 : y1) : y3;
        minY = ((y4 > minY) ? minY : y4);
        float maxY = (y3 < ((y1 < y2) ? y2 : y1)) ? ((y1 < y2) ? y2 : y1) : y3;
        maxY = ((y4 < maxY) ? maxY : y4);
        float shiftX = 0f;
        float overflowX = 0f;
        float shiftY = 0f;
        float overflowY = 0f;
        // A negative minimum becomes a positive shift that moves the box and every point right or
        // down by that amount. With minX = -10 the rectangle starts at left + 10 and the leftmost
        // point sits exactly at left. The overflow values record how far points reach past the far
        // edge and are used only when an axis is mirrored below.
        if (minX < 0f)
        {
            shiftX = 0f - minX;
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
            shiftY = 0f - minY;
        }
        // When IsPrinted is true, x values are mirrored to width - x and the shift switches to the
        // old right overflow, because a point that stuck out on one side now sticks out on the
        // other. On a 100-wide box, x = -10 becomes 110, and with no right overflow shiftX becomes
        // 0.
        if (buci.IsPrinted())
        {
            x1 = 0f - x1 + width;
            x2 = 0f - x2 + width;
            x3 = 0f - x3 + width;
            x4 = 0f - x4 + width;
            shiftX = overflowX;
        }
        // IsLocked2 mirrors y the same way and takes shiftY from the bottom overflow.
        if (buci.IsLocked2())
        {
            y1 = 0f - y1 + height;
            y2 = 0f - y2 + height;
            y3 = 0f - y3 + height;
            y4 = 0f - y4 + height;
            shiftY = overflowY;
        }
        // The fill brush is built over this shifted rectangle, so it matches the box and not the
        // points.
        RectangleF bounds = new RectangleF(left + shiftX, top + shiftY, width, height);
        GraphicsPath boundsPath = new GraphicsPath();
        boundsPath.AddRectangle(bounds);
        Brush brush = ShapeGeometry.CreateFillBrush(buci.GetLeftHandle(), boundsPath);
        LinePen pen = ShapeGeometry.CreatePen(buci.GetRightHandle());
        if (!buci.GetLeftHandle().aqmb())
        {
            fillPath.AddRectangle(bounds);
            buce.FillPath(brush, fillPath);
        }
        // The three segments run from x1,y1 to x2,y2 to x3,y3 to x4,y4. The fourth line is
        // vertical at x1 and spans the full box height whatever y1 is.
        buce.DrawLine(pen, left + x1 + shiftX, top + y1 + shiftY, left + x2 + shiftX, top + y2 + shiftY);
        buce.DrawLine(pen, left + x2 + shiftX, top + y2 + shiftY, left + x3 + shiftX, top + y3 + shiftY);
        buce.DrawLine(pen, left + x3 + shiftX, top + y3 + shiftY, left + x4 + shiftX, top + y4 + shiftY);
        buce.DrawLine(pen, left + x1 + shiftX, top + shiftY, left + x1 + shiftX, top + height + shiftY);
        fillPath.Dispose();
        boundsPath.Dispose();
        brush.Dispose();
        // DrawOutline recomputes the points from scratch, so it does not see the local values
        // changed above.
        DrawOutline();
    }

    /// <summary>
    /// Repeats the point and shift math of Render to find the same shifted rectangle, then only
    /// draws text into it; no lines are drawn here.
    /// </summary>
    internal override void DrawOutline()
    {
        float left = buci.GetLeft();
        float top = buci.GetTop();
        float width = buci.GetWidth();
        float height = buci.GetHeight();
        float x1 = 0f;
        float y1 = 0f;
        float x2 = 0f;
        float y2 = 0f;
        float x3 = 0f;
        float y3 = 0f;
        float x4 = 0f;
        float y4 = 0f;
        // Joins Render's two checks in one condition: a null frame or a list shorter than eight
        // entries gets the defaults.
        if (buci.GetFrame() != null && buci.GetFrame().buyr.Count > 7)
        {
            x1 = Convert.ToSingle(buci.GetFrame().buyr[1]) / ScaleLimit * buci.GetWidth();
            y1 = Convert.ToSingle(buci.GetFrame().buyr[0]) / ScaleLimit * buci.GetHeight();
            x2 = Convert.ToSingle(buci.GetFrame().buyr[3]) / ScaleLimit * buci.GetWidth();
            y2 = Convert.ToSingle(buci.GetFrame().buyr[2]) / ScaleLimit * buci.GetHeight();
            x3 = Convert.ToSingle(buci.GetFrame().buyr[5]) / ScaleLimit * buci.GetWidth();
            y3 = Convert.ToSingle(buci.GetFrame().buyr[4]) / ScaleLimit * buci.GetHeight();
            x4 = Convert.ToSingle(buci.GetFrame().buyr[7]) / ScaleLimit * buci.GetWidth();
            y4 = Convert.ToSingle(buci.GetFrame().buyr[6]) / ScaleLimit * buci.GetHeight();
        }
        else
        {
            x1 = -8333f / ScaleLimit * buci.GetWidth();
            y1 = 18750f / ScaleLimit * buci.GetHeight();
            x2 = -16667f / ScaleLimit * buci.GetWidth();
            y2 = 18750f / ScaleLimit * buci.GetHeight();
            x3 = -16667f / ScaleLimit * buci.GetWidth();
            y3 = 100000f / ScaleLimit * buci.GetHeight();
            x4 = -8333f / ScaleLimit * buci.GetWidth();
            y4 = 112963f / ScaleLimit * buci.GetHeight();
        }
        float minX = (x3 > ((x1 > x2) ? x2 : x1)) ? ((x1 > x2) ? x2 : x1) : x3;
        minX = ((x4 > minX) ? minX : x4);
        float maxX = (x3 < ((x1 < x2) ? x2 : x1)) ? ((x1 < x2) ? x2 : x1) : x3;
        maxX = ((x4 < maxX) ? maxX : x4);
        float minY = (y3 > ((y1 > y2) ? y2 : y1)) ? ((y1 > y2) ? y2 : y1) : y3;
        minY = ((y4 > minY) ? minY : y4);
        float maxY = (y3 < ((y1 < y2) ? y2 : y1)) ? ((y1 < y2) ? y2 : y1) : y3;
        maxY = ((y4 < maxY) ? maxY : y4);
        float shiftX = 0f;
        float overflowX = 0f;
        float shiftY = 0f;
        float overflowY = 0f;
        if (minX < 0f)
        {
            shiftX = 0f - minX;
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
            shiftY = 0f - minY;
        }
        if (buci.IsPrinted())
        {
            x1 = 0f - x1 + width;
            x2 = 0f - x2 + width;
            x3 = 0f - x3 + width;
            x4 = 0f - x4 + width;
            shiftX = overflowX;
        }
        if (buci.IsLocked2())
        {
            y1 = 0f - y1 + height;
            y2 = 0f - y2 + height;
            y3 = 0f - y3 + height;
            y4 = 0f - y4 + height;
            shiftY = overflowY;
        }
        RectangleF rect = new RectangleF(left + shiftX, top + shiftY, width, height);
        // When bera() on the right handle is false, the rectangle shrinks by half of berj() on
        // every side. For example, berj() = 4 takes 2 from each edge and 4 from the width and the
        // height.
        if (!buci.GetRightHandle().bera())
        {
            rect.Inflate(0f - buci.GetRightHandle().berj() / 2f, 0f - buci.GetRightHandle().berj() / 2f);
        }
        float value = ShapeGeometry.GetFontMarginUnit(buci.GetFont());
        // Left or Top alignment moves the rectangle right by the font margin unit and keeps its
        // width. Bottom or Right trims that amount from the width instead. Other alignments leave
        // the rectangle as it is.
        if (buci.GetHorizontalAlignment() == Aspose.Cells.TextAlignmentType.Left || buci.GetHorizontalAlignment() == Aspose.Cells.TextAlignmentType.Top)
        {
            rect.X += value;
        }
        else if (buci.GetHorizontalAlignment() == Aspose.Cells.TextAlignmentType.Bottom || buci.GetHorizontalAlignment() == Aspose.Cells.TextAlignmentType.Right)
        {
            rect.Width -= value;
        }
        // Text is drawn only when it differs from one fixed table string.
        if (!buci.GetText().Equals(StringTable.xjd(-301373166)))
        {
            ShapeGeometry.DrawTextBox(buce, buci, rect, buci.GetText(), buci.GetOrientation(), buci.GetFont(), buci.GetFontColor(), buci.GetHorizontalAlignment(), buci.GetVerticalAlignment(), buci.GetTextDirection());
        }
    }
}
