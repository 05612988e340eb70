/*
 * Draws a chart-wall style shape on a graphics canvas. The constructor first applies a flip
 * transform chosen by the context's FlipType. DrawWalls fills the frame rectangle, then draws
 * three joined line segments through four points taken from the frame's adjustments or from
 * built-in defaults. It then calls DrawLabel. DrawLabel recomputes the same points and offsets so
 * that the text box lines up with the filled rectangle.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;

internal sealed class WallRenderer : ShapeBase
{
    internal WallRenderer(RenderContext context, float left, float top, ShapeOptions2 options) : base(context, left, top, options)
    {
        // FlipType 2 maps y to height - y, 3 maps both x to width - x and y to height - y, and 4
        // maps x to width - x. For example, with a height of 200, y = 30 becomes 170. Type 1 and
        // any other value leave the transform unchanged.
        switch (RenderContext2.FlipType)
        {
        case 2:
            var verticalScaleX = 1f;
            float verticalShearY = 0;
            float verticalShearX = 0;
            var verticalScaleY = -1f;
            float verticalOffsetX = 0;
            var verticalBounds = RenderContext2.GetBounds();
            Matrix verticalFlip = new Matrix(verticalScaleX, verticalShearY, verticalShearX, verticalScaleY, verticalOffsetX, verticalBounds.Height);

            // Restore runs before each flip is multiplied in, so the flip is combined with the
            // restored transform.
            GraphicsCanvas.Restore();
            GraphicsCanvas.MultiplyTransform(verticalFlip);
            break;

        case 3:
            var bothScaleX = -1f;
            float bothShearY = 0;
            float bothShearX = 0;
            var bothScaleY = -1f;
            var widthBounds = RenderContext2.GetBounds();
            float bothOffsetX = widthBounds.Width;
            var heightBounds = RenderContext2.GetBounds();
            Matrix bothFlip = new Matrix(bothScaleX, bothShearY, bothShearX, bothScaleY, bothOffsetX, heightBounds.Height);

            GraphicsCanvas.Restore();
            GraphicsCanvas.MultiplyTransform(bothFlip);
            break;
            

        case 4:

            var horizontalScaleX = -1f;
            float horizontalShearY = 0;
            float horizontalShearX = 0;
            var horizontalScaleY = 1f;
            var horizontalBounds = RenderContext2.GetBounds();
            Matrix horizontalFlip = new Matrix(horizontalScaleX, horizontalShearY, horizontalShearX, horizontalScaleY, horizontalBounds.Width, 0);

            GraphicsCanvas.Restore();
            GraphicsCanvas.MultiplyTransform(horizontalFlip);
            break;
            

        case 1:
            break;
        }
    }

    internal override void DrawWalls()
    {
        float secondX, secondY, firstX, firstY, thirdX, thirdY, fourthX, fourthY, minX, maxX, left, top, width, height, offsetY, minY, maxY, offsetX, overflowX, overflowY;
        GraphicsPath fillPath = new GraphicsPath();

        left = RenderContext2.GetLeft();
        top = RenderContext2.GetTop();
        width = RenderContext2.GetWidth();
        height = RenderContext2.GetHeight();

        firstX = 0;
        firstY = 0;
        secondX = 0;
        secondY = 0;
        thirdX = 0;
        thirdY = 0;
        fourthX = 0;
        fourthY = 0;
        // Adjustments are read as Y,X pairs (even index is Y, odd is X), each a fraction of
        // ShapeScale scaled by the wall size. They are read only when at least eight entries are
        // present.
        if (RenderContext2.GetFrame() != null)
        {
            if (RenderContext2.GetFrame().Adjustments.Count > 7)
            {
                firstX = Convert.ToSingle(RenderContext2.GetFrame().Adjustments[1]) / ShapeScale * RenderContext2.GetWidth();
                firstY = Convert.ToSingle(RenderContext2.GetFrame().Adjustments[0]) / ShapeScale * RenderContext2.GetHeight();
                secondX = Convert.ToSingle(RenderContext2.GetFrame().Adjustments[3]) / ShapeScale * RenderContext2.GetWidth();
                secondY = Convert.ToSingle(RenderContext2.GetFrame().Adjustments[2]) / ShapeScale * RenderContext2.GetHeight();
                thirdX = Convert.ToSingle(RenderContext2.GetFrame().Adjustments[5]) / ShapeScale * RenderContext2.GetWidth();
                thirdY = Convert.ToSingle(RenderContext2.GetFrame().Adjustments[4]) / ShapeScale * RenderContext2.GetHeight();
                fourthX = Convert.ToSingle(RenderContext2.GetFrame().Adjustments[7]) / ShapeScale * RenderContext2.GetWidth();
                fourthY = Convert.ToSingle(RenderContext2.GetFrame().Adjustments[6]) / ShapeScale * RenderContext2.GetHeight();
            } else
            {
                firstX = -8333f / ShapeScale * RenderContext2.GetWidth();
                firstY = 18750f / ShapeScale * RenderContext2.GetHeight();
                secondX = -16667f / ShapeScale * RenderContext2.GetWidth();
                secondY = 18750f / ShapeScale * RenderContext2.GetHeight();
                thirdX = -16667f / ShapeScale * RenderContext2.GetWidth();
                thirdY = 100000f / ShapeScale * RenderContext2.GetHeight();
                fourthX = -8333f / ShapeScale * RenderContext2.GetWidth();
                fourthY = 112963f / ShapeScale * RenderContext2.GetHeight();
            }
        } else
        {
            firstX = -8333f / ShapeScale * RenderContext2.GetWidth();
            firstY = 18750f / ShapeScale * RenderContext2.GetHeight();
            secondX = -16667f / ShapeScale * RenderContext2.GetWidth();
            secondY = 18750f / ShapeScale * RenderContext2.GetHeight();
            thirdX = -16667f / ShapeScale * RenderContext2.GetWidth();
            thirdY = 100000f / ShapeScale * RenderContext2.GetHeight();
            fourthX = -8333f / ShapeScale * RenderContext2.GetWidth();
            fourthY = 112963f / ShapeScale * RenderContext2.GetHeight();

        }

        // Minimum of the four values, built from nested comparisons. For X values -5, -10, -10 and
        // -5, minX is -10. The three lines that follow compute maxX, minY and maxY the same way.
        minX = thirdX > (firstX > secondX ? secondX : firstX) ? (firstX > secondX ? secondX : firstX) : thirdX;
        minX = fourthX > minX ? minX : fourthX;

        maxX = thirdX < (firstX < secondX ? secondX : firstX) ? (firstX < secondX ? secondX : firstX) : thirdX;
        maxX = fourthX < maxX ? maxX : fourthX;

        minY = thirdY > (firstY > secondY ? secondY : firstY) ? (firstY > secondY ? secondY : firstY) : thirdY;
        minY = fourthY > minY ? minY : fourthY;

        maxY = thirdY < (firstY < secondY ? secondY : firstY) ? (firstY < secondY ? secondY : firstY) : thirdY;
        maxY = fourthY < maxY ? maxY : fourthY;

        offsetX = 0;
        overflowX = 0;
        offsetY = 0;
        overflowY = 0;

        // A negative minimum becomes a positive shift for both the rectangle and the lines. With
        // minX = -10, offsetX is 10, so the leftmost point lands exactly on the original left
        // edge.
        if (minX < 0)
        {
            offsetX = -minX;
        }

        // The overflow past the width or height is used only when IsLocked2 mirrors the points.
        if (maxX > width)
        {
            overflowX = maxX - width;
        }

        if (maxY > height)
        {
            overflowY = maxY - height;
        }

        if (minY < 0)
        {
            offsetY = -minY;
        }

        // IsLocked2 mirrors x about the width. After mirroring, the smallest x is width - maxX,
        // which equals -overflowX when maxX exceeds the width. Using overflowX as the shift
        // therefore keeps the points inside on the left.
        if (RenderContext2.IsLocked2())
        {
            firstX = -firstX + width;
            secondX = -secondX + width;
            thirdX = -thirdX + width;
            fourthX = -fourthX + width;

            offsetX = overflowX;
        }

        // This block tests the same flag as the one above, so X and Y are always mirrored
        // together.
        if (RenderContext2.IsLocked2())
        {
            firstY = -firstY + height;
            secondY = -secondY + height;
            thirdY = -thirdY + height;
            fourthY = -fourthY + height;

            offsetY = overflowY;
        }

        // Only the position moves; the rectangle keeps the frame's width and height.
        RectangleF rectangle = new RectangleF(left + offsetX, top + offsetY, width, height);
        GraphicsPath boundsPath = new GraphicsPath();

        boundsPath.AddRectangle(rectangle);

        // The fill brush is built from the bounds path. The fill is skipped when the left handle
        // reports no fill. Both paths and the brush are disposed before the lines are drawn.
        Brush fillBrush = ShapeGeometry.CreateFillBrush(RenderContext2.GetLeftHandle(), boundsPath);

        LinePen pen = ShapeGeometry.CreatePen(RenderContext2.GetRightHandle());

        if (!RenderContext2.GetLeftHandle().IsNoFill())
        {
            fillPath.AddRectangle(rectangle);
            GraphicsCanvas.FillPath(fillBrush, fillPath);
        }
        fillPath.Dispose();
        boundsPath.Dispose();
        fillBrush?.Dispose();

        // The segments run first to second, second to third and third to fourth. The fourth point
        // is not joined back to the first.
        GraphicsCanvas.DrawLine(pen, left + firstX + offsetX, top + firstY + offsetY, left + secondX + offsetX, top + secondY + offsetY);
        GraphicsCanvas.DrawLine(pen, left + secondX + offsetX, top + secondY + offsetY, left + thirdX + offsetX, top + thirdY + offsetY);

        GraphicsCanvas.DrawLine(pen, left + thirdX + offsetX, top + thirdY + offsetY, left + fourthX + offsetX, top + fourthY + offsetY);

        // The label is drawn last, so its text sits on top of the fill and the lines.
        DrawLabel();
    }

    /// <summary>
    /// Repeats DrawWalls' point, offset and mirror steps so that the text rectangle gets the same
    /// offsetX and offsetY as the filled rectangle.
    /// </summary>
    internal override void DrawLabel()
    {
        float firstX, firstY, secondX, secondY, thirdX, thirdY, fourthX, fourthY, width, height, minX, maxX, minY, maxY, overflowX, overflowY, offsetX, offsetY, margin;
        float left = RenderContext2.GetLeft();
        float top = RenderContext2.GetTop();

        width = RenderContext2.GetWidth();
        height = RenderContext2.GetHeight();
        firstX = 0;
        firstY = 0;
        secondX = 0;
        secondY = 0;
        thirdX = 0;
        thirdY = 0;
        fourthX = 0;
        fourthY = 0;

        if (RenderContext2.GetFrame() != null && RenderContext2.GetFrame().Adjustments.Count > 7)
        {
            firstX = Convert.ToSingle(RenderContext2.GetFrame().Adjustments[1]) / ShapeScale * RenderContext2.GetWidth();
            firstY = Convert.ToSingle(RenderContext2.GetFrame().Adjustments[0]) / ShapeScale * RenderContext2.GetHeight();
            secondX = Convert.ToSingle(RenderContext2.GetFrame().Adjustments[3]) / ShapeScale * RenderContext2.GetWidth();
            secondY = Convert.ToSingle(RenderContext2.GetFrame().Adjustments[2]) / ShapeScale * RenderContext2.GetHeight();
            thirdX = Convert.ToSingle(RenderContext2.GetFrame().Adjustments[5]) / ShapeScale * RenderContext2.GetWidth();
            thirdY = Convert.ToSingle(RenderContext2.GetFrame().Adjustments[4]) / ShapeScale * RenderContext2.GetHeight();
            fourthX = Convert.ToSingle(RenderContext2.GetFrame().Adjustments[7]) / ShapeScale * RenderContext2.GetWidth();
            fourthY = Convert.ToSingle(RenderContext2.GetFrame().Adjustments[6]) / ShapeScale * RenderContext2.GetHeight();

        }
        else
        {
            firstX = -8333f / ShapeScale * RenderContext2.GetWidth();
            firstY = 18750f / ShapeScale * RenderContext2.GetHeight();
            secondX = -16667f / ShapeScale * RenderContext2.GetWidth();
            secondY = 18750f / ShapeScale * RenderContext2.GetHeight();
            thirdX = -16667f / ShapeScale * RenderContext2.GetWidth();
            thirdY = 100000f / ShapeScale * RenderContext2.GetHeight();
            fourthX = -8333f / ShapeScale * RenderContext2.GetWidth();
            fourthY = 112963f / ShapeScale * RenderContext2.GetHeight();
        }

        minX = thirdX > (firstX > secondX ? secondX : firstX) ? (firstX > secondX ? secondX : firstX) : thirdX;
        minX = fourthX > minX ? minX : fourthX;

        maxX = thirdX < (firstX < secondX ? secondX : firstX) ? (firstX < secondX ? secondX : firstX) : thirdX;
        maxX = fourthX < maxX ? maxX : fourthX;

        minY = thirdY > (firstY > secondY ? secondY : firstY) ? (firstY > secondY ? secondY : firstY) : thirdY;
        minY = fourthY > minY ? minY : fourthY;

        maxY = thirdY < (firstY < secondY ? secondY : firstY) ? (firstY < secondY ? secondY : firstY) : thirdY;
        maxY = fourthY < maxY ? maxY : fourthY;

        offsetX = 0;
        overflowX = 0;

        offsetY = 0;
        overflowY = 0;

        if (minX < 0)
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

        if (minY < 0)
        {
            offsetY = -minY;
        }

        if (RenderContext2.IsLocked2())
        {
            firstX = -firstX + width;
            secondX = -secondX + width;
            thirdX = -thirdX + width;
            fourthX = -fourthX + width;

            offsetX = overflowX;
        }

        if (RenderContext2.IsLocked2())
        {
            firstY = -firstY + height;
            secondY = -secondY + height;
            thirdY = -thirdY + height;
            fourthY = -fourthY + height;

            offsetY = overflowY;
        }

        RectangleF rectangle = new RectangleF(left + offsetX, top + offsetY, width, height);
        // When a line is drawn, the box is inset by half the line weight on every side. A weight
        // of 2 moves each edge in by 1 and shrinks the width and height by 2.
        if (!RenderContext2.GetRightHandle().IsNoLine())
        {
            rectangle.Inflate(-RenderContext2.GetRightHandle().GetWeight() / 2, -RenderContext2.GetRightHandle().GetWeight() / 2);
        }
        margin = ShapeGeometry.GetFontMarginUnit(RenderContext2.GetFont());
        // The horizontal alignment is compared with both the Left/Right and the Top/Bottom values.
        // Left or Top moves the box right by the font margin without changing its width; Bottom or
        // Right shrinks the width by the margin.
        if (RenderContext2.GetHorizontalAlignment() == TextAlignmentType.Left || RenderContext2.GetHorizontalAlignment() == TextAlignmentType.Top)
        {
            rectangle.X += margin;
        }
        else if (RenderContext2.GetHorizontalAlignment() == TextAlignmentType.Bottom || RenderContext2.GetHorizontalAlignment() == TextAlignmentType.Right)
        {
            rectangle.Width -= margin;
        }

        // When the text equals the table string, the method returns before drawing.
        if (RenderContext2.GetText().Equals(StringTable.GetString(-301373166)))
        {
            return;
        }

        ShapeGeometry.DrawTextBox(GraphicsCanvas, RenderContext2, rectangle, RenderContext2.GetText(), RenderContext2.GetOrientation(), RenderContext2.GetFont(), RenderContext2.GetFontColor(), RenderContext2.GetHorizontalAlignment(), RenderContext2.GetVerticalAlignment(), RenderContext2.GetTextDirection());
    }
}
