/*
 * Serializes brush resources as nested objects through MarkupWriter. WriteBrush picks a writer
 * from the brush kind. Texture brushes load their image bytes relative to the resource base URI,
 * then pass through WriteImageBrush, which registers the image with the ResourceContext2 before
 * describing it. Linear gradients turn a normalized angle into a start point and an end point on
 * the brush bounds, then write their stops into a nested object. Every writer closes each
 * BeginObject with a matching EndObject, so the output nesting stays balanced even when one writer
 * calls another.
 */
using System;
using System.Drawing;

static class BrushWriter
{
    /// <summary>
    /// Casts the brush to the interface that matches its kind, so a brush whose Type disagrees with
    /// its runtime type fails at the cast. Any kind other than the three listed falls through to
    /// the NotSupportedException.
    /// </summary>
    internal static void WriteBrush(MarkupWriter context, ResourceContext2 resources, ITypedResource brush)
    {
        switch (brush.Type)
        {
            case BrushKind.Solid:
                WriteSolidBrush(context, (IColorSource)brush);
                return;
            case BrushKind.Texture:
                WriteTextureBrush(context, resources, (IPageRenderer3)brush);
                return;
            case BrushKind.LinearGradient:
                WriteLinearGradient(context, (IBoundedElement)brush);
                return;
        }
        throw new NotSupportedException(StringTable2.Get(936497223));
    }

    internal static void WriteImageBrush(MarkupWriter context, ResourceContext2 resources, byte[] data, RectangleF bBox, ImageTileMode tileMode, IMatrix2 matrix)
    {
        // The image is registered with the resource context first, so the name written below
        // refers to an entry that already exists there.
        ImageData image = resources.AddImage(data);
        context.BeginObject(StringTable2.Get(936601324));
        context.WriteEntry(StringTable2.Get(936601331), image.GetName());
        ImageSize size = image.GetSize();
        // The bound starts at the origin and rounds the image size up to whole units: an image
        // 12.3 by 7 gives a bound of 13 by 7.
        RectangleF bound = new RectangleF(0, 0, (float)MathConvert.Ceiling(size.GetWidth()), (float)MathConvert.Ceiling(size.GetHeight()));
        context.WriteValue(StringTable2.Get(936601217), bound);
        // The cell keeps the X and Y of bBox, but a zero or negative width or height falls back to
        // the unrounded image size. With bBox width 0 and an image width of 12.3, the cell is 12.3
        // wide while the bound above is 13.
        RectangleF cell = new RectangleF(bBox.X, bBox.Y, bBox.Width > 0 ? bBox.Width : (float)size.GetWidth(), bBox.Height > 0 ? bBox.Height : (float)size.GetHeight());
        context.WriteValue(StringTable2.Get(936601235), cell);
        context.WriteEntry(StringTable2.Get(936601260), StringTable2.Get(936601265));
        context.WriteEntry(StringTable2.Get(936601154), StringTable2.Get(936601265));
        // The matrix entry is left out when no matrix is given.
        if (matrix != null)
        {
            context.WriteValue(StringTable2.Get(936601174), matrix);
        }
        context.WriteEntry(StringTable2.Get(936601190), MathConvert.ToTileName(tileMode));
        context.EndObject();
    }

    private static void WriteSolidBrush(MarkupWriter context, IColorSource brush)
    {
        context.BeginObject(StringTable2.Get(936601207));
        context.WriteValue(StringTable2.Get(936656509), brush.GetColor());
        context.EndObject();
    }

    private static void WriteLinearGradient(MarkupWriter context, IBoundedElement brush)
    {
        context.BeginObject(StringTable2.Get(936601113));
        context.WriteEntry(StringTable2.Get(936601127), StringTable2.Get(936601265));

        // C# remainder keeps the sign of the dividend, so negative angles need the correction
        // below: -90 % 360 is -90, which becomes 270, and 450 becomes 90. The result lies in [0,
        // 360).
        float angle = brush.GetZoom() % 360f;
        if (angle < 0)
        {
            angle = 360 + angle;
        }

        RectangleF bound;

        // The near-equality checks come before the matching range checks, so a value within 0.0001
        // of 0, 90, 180, 270 or 360 takes the axis-aligned path. For example, 89.99995 goes
        // vertical instead of falling into the under-90 case. Here the gradient runs from the
        // top-left corner to the top-right corner.
        if (angle < 0.0001f || Math.Abs(angle - 360) < 0.0001f)
        {
            bound = brush.GetBounds();
            context.WriteValue(StringTable2.Get(936601141), bound.X, bound.Y);
            context.WriteValue(StringTable2.Get(936601540), bound.Right, bound.Y);
        }
        else if (Math.Abs(angle - 90) < 0.0001f)
        {
            bound = brush.GetBounds();
            context.WriteValue(StringTable2.Get(936601141), bound.X, bound.Y);
            context.WriteValue(StringTable2.Get(936601540), bound.X, bound.Bottom);
        }
        else if (angle < 90)
        {
            // Between 0 and 90 the gradient runs diagonally. For example, 45 goes from (X, Y) to
            // (Right, Bottom).
            bound = brush.GetBounds();
            context.WriteValue(StringTable2.Get(936601141), bound.X, bound.Y);
            context.WriteValue(StringTable2.Get(936601540), bound.Right, bound.Bottom);
        }
        else if (Math.Abs(angle - 180) < 0.0001f)
        {
            bound = brush.GetBounds();
            context.WriteValue(StringTable2.Get(936601141), bound.Right, bound.Y);
            context.WriteValue(StringTable2.Get(936601540), bound.X, bound.Y);
        }
        else if (angle < 180)
        {
            // Between 90 and 180, for example 135, the gradient runs from (Right, Y) to (X,
            // Bottom).
            bound = brush.GetBounds();
            context.WriteValue(StringTable2.Get(936601141), bound.Right, bound.Y);
            context.WriteValue(StringTable2.Get(936601540), bound.X, bound.Bottom);
        }
        else if (Math.Abs(angle - 270) < 0.0001f)
        {
            bound = brush.GetBounds();
            context.WriteValue(StringTable2.Get(936601141), bound.Right, bound.Bottom);
            context.WriteValue(StringTable2.Get(936601540), bound.Right, bound.Y);
        }
        else if (angle < 270)
        {
            // Between 180 and 270, for example 225, the gradient runs from (Right, Bottom) back to
            // (X, Y).
            bound = brush.GetBounds();
            context.WriteValue(StringTable2.Get(936601141), bound.Right, bound.Bottom);
            context.WriteValue(StringTable2.Get(936601540), bound.X, bound.Y);
        }
        else if (angle < 360)
        {
            // Between 270 and 360, for example 315, the gradient runs from (X, Bottom) to (Right,
            // Y).
            bound = brush.GetBounds();
            context.WriteValue(StringTable2.Get(936601141), bound.X, bound.Bottom);
            context.WriteValue(StringTable2.Get(936601540), bound.Right, bound.Y);
        }

        // TileFlipX selects one of two values for this entry, and every other tile mode selects
        // the second value.
        if (brush.GetTransform() == ImageTileMode.TileFlipX)
        {
            context.WriteEntry(StringTable2.Get(936601557), StringTable2.Get(936601594));
        }
        else
        {
            context.WriteEntry(StringTable2.Get(936601557), StringTable2.Get(936601588));
        }
        if (brush.GetMatrix() != null)
        {
            context.WriteValue(StringTable2.Get(936601174), brush.GetMatrix());
        }
        // The stops get their own nested object. It is closed before the gradient object, so the
        // two EndObject calls below must stay in this order.
        context.BeginObject(StringTable2.Get(936601479));

        // Stops are written in the order GetRanges yields them, and no sorting or range check is
        // done on their positions.
        foreach (GradientStop stop in brush.GetRanges())
        {
            WriteGradientStop(context, stop.Color(), stop.Position());
        }
        context.EndObject();
        context.EndObject();
    }

    private static void WriteGradientStop(MarkupWriter context, Color color, float offset)
    {
        context.BeginObject(StringTable2.Get(936601535));
        context.WriteValue(StringTable2.Get(936656509), color);
        context.WriteValue(StringTable2.Get(936601420), offset);
        context.EndObject();
    }

    private static void WriteTextureBrush(MarkupWriter context, ResourceContext2 resources, IPageRenderer3 brush)
    {
        // The loader resolves the image data against the resource base URI and returns the bytes
        // with a rectangle. That rectangle becomes the bBox, so a zero size in it falls back to
        // the image size in WriteImageBrush.
        Tuple<byte[], RectangleF> loaded = ImageLoader.Load(resources.GetBaseUri(), brush.GetImageData());
        byte[] data = loaded.Item1;
        RectangleF bBox = loaded.Item2;
        WriteImageBrush(context, resources, data, bBox, brush.GetTransform(), brush.GetMatrix().Clone());
    }
}
