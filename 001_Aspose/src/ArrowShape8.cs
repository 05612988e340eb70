/*
 * Builds a twelve-vertex polygon outline whose proportions come from up to three adjustment values
 * on the frame, each divided by ShapeScale and multiplied by a side of the bounding rectangle. The
 * constructor first mirrors the canvas according to the context's flip mode. The path that
 * CreatePath returns is therefore drawn inside that mirrored coordinate system and is not flipped
 * itself.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ArrowShape8 : ShapeBase
{
    internal ArrowShape8(RenderContext context, float offsetX, float offsetY, ShapeRenderer2 shape)
        : base(context, offsetX, offsetY, (ShapeObject)shape)
    {
        Matrix matrix;
        // Mode 2 maps y to height minus y, mode 4 maps x to width minus x, and mode 3 does both.
        // Each case restores the canvas before multiplying, so the mirror is applied to the
        // restored transform. Any other mode leaves the transform as the base constructor set it.
        switch (RenderContext2.FlipMode)
        {
            case 2:
                matrix = new Matrix(1f, 0f, 0f, -1f, 0f, RenderContext2.GetHeight());
                GraphicsCanvas.Restore();
                GraphicsCanvas.MultiplyTransform(matrix);
                break;
            case 3:
                matrix = new Matrix(-1f, 0f, 0f, -1f, RenderContext2.GetWidth(), RenderContext2.GetHeight());
                GraphicsCanvas.Restore();
                GraphicsCanvas.MultiplyTransform(matrix);
                break;
            case 4:
                matrix = new Matrix(-1f, 0f, 0f, 1f, RenderContext2.GetWidth(), 0f);
                GraphicsCanvas.Restore();
                GraphicsCanvas.MultiplyTransform(matrix);
                break;
            default:
                break;
        }
    }

    internal override GraphicsPath CreatePath(RectangleF c)
    {
        float left = c.X;
        float top = c.Y;
        float width = c.Width;
        float height = c.Height;
        float widthA = 0f;
        float widthB = 0f;
        float widthC = 0f;
        float heightA = 0f;
        float heightB = 0f;
        float heightC = 0f;
        // Counts other than one, two or three, including zero and more than three, fall through to
        // the built-in values 9146, 18486 and 6314. Each fraction is a value divided by
        // ShapeScale, times the side length. For example, with width 200 and an adjustment of half
        // ShapeScale, widthA is 100.
        if (RenderContext2.GetFrame().Adjustments.Count == 3)
        {
            widthA = width * (Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale);
            widthB = width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetRow()) / ShapeScale;
            widthC = width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[2]).GetRow()) / ShapeScale;
            heightA = height * (Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale);
            heightB = height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetRow()) / ShapeScale;
            heightC = height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[2]).GetRow()) / ShapeScale;
        }
        else if (RenderContext2.GetFrame().Adjustments.Count == 2)
        {
            widthA = width * 9146f / ShapeScale;
            widthB = width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale;
            widthC = width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetRow()) / ShapeScale;
            heightA = height * 9146f / ShapeScale;
            heightB = height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale;
            heightC = height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetRow()) / ShapeScale;
        }
        else if (RenderContext2.GetFrame().Adjustments.Count == 1)
        {
            // A single adjustment sets only the first fraction, and the other two keep their
            // defaults.
            widthA = width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale;
            widthB = width * 18486f / ShapeScale;
            widthC = width * 6314f / ShapeScale;
            heightA = height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale;
            heightB = height * 18486f / ShapeScale;
            heightC = height * 6314f / ShapeScale;
        }
        else
        {
            widthA = width * 9146f / ShapeScale;
            widthB = width * 18486f / ShapeScale;
            widthC = width * 6314f / ShapeScale;
            heightA = height * 9146f / ShapeScale;
            heightB = height * 18486f / ShapeScale;
            heightC = height * 6314f / ShapeScale;
        }
        GraphicsPath graphicsPath = new GraphicsPath();
        // Vertex 6 is the only point on the top edge, centred between left + widthA and the right
        // edge. Vertex 0 lies on the left edge, vertex 7 on the right edge and vertex 11 on the
        // bottom edge. AddPolygon closes the outline from vertex 11 back to vertex 0.
        PointF[] points = new PointF[12]
        {
            new PointF(left, top + (height - heightA) / 2f + heightA),
            new PointF(left + widthC, top + heightA),
            new PointF(left + widthC, top + (height - heightB) + heightA),
            new PointF(left + widthA + (width - widthB), top + (height - heightB) + heightA),
            new PointF(left + widthA + (width - widthB), top + heightC),
            new PointF(left + widthA, top + heightC),
            new PointF(left + widthA + (width - widthA) / 2f, top),
            new PointF(left + width, top + heightC),
            new PointF(left + widthB, top + heightC),
            new PointF(left + widthB, top + heightB),
            new PointF(left + widthC, top + heightB),
            new PointF(left + widthC, top + height)
        };
        graphicsPath.AddPolygon(points);
        return graphicsPath;
    }
}
