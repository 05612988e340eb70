/*
 * Writes brushes and images as nested elements through CharacterListFilter. WriteBrush dispatches
 * on the brush type to the solid, texture or linear-gradient writer; any other type throws. A
 * texture brush is first transcoded into image bytes and bounds, then handed to WriteImage.
 * WriteImage registers the bytes with the resource cache and writes an element naming that
 * resource, with source and destination rectangles, an optional transform and the tile mode. Each
 * writer closes every element it opens before returning, so output written by callers around these
 * calls stays correctly nested.
 */
using System;
using System.Drawing;

internal static class BrushWriter
{
    internal static void WriteBrush(CharacterListFilter writer, ResourceCacheBase resolver, IPaint brush)
    {
        // The handled cases return directly, and the default case breaks out of the switch. Only
        // unlisted brush types reach the throw below.
        switch (brush.Type)
        {
            default:
                break;
            case FillKind.Solid:
                WriteSolidBrush(writer, (IColorProvider)brush);
                return;
            case FillKind.Texture:
                WriteTextureBrush(writer, resolver, (IRasterImage)brush);
                return;
            case FillKind.LinearGradient:
                WriteLinearGradientBrush(writer, (IBoundedElement)brush);
                return;
        }

        throw new NotSupportedException(StringDecoder2.GetString(1580335273));
    }

    internal static void WriteImage(CharacterListFilter writer, ResourceCacheBase resolver, byte[] image, RectangleF bounds, TileMode repeatStyle, IPathBuilder4 srcRect)
    {
        // The name of the entry the cache returns is written below as the element's reference to
        // the image data.
        ResourceEntry entry = resolver.GetOrCreateElement(image);
        writer.StartElement(StringDecoder2.GetString(1580253118));
        writer.WriteAttribute(StringDecoder2.GetString(1580252745), entry.GetEntryName());
        PixelRect imageSize = entry.GetEntryKind();
        // The source rectangle covers the whole image, starting at the origin, with its scaled
        // size passed through GraphicsHelpers.InchesToPixels.
        RectangleF srcRectangle = new RectangleF(0f, 0f, (float)GraphicsHelpers.InchesToPixels(imageSize.GetScaledWidth()), (float)GraphicsHelpers.InchesToPixels(imageSize.GetScaledHeight()));
        writer.WriteRectangle(StringDecoder2.GetString(1580252763), srcRectangle);
        // A zero or negative bound falls back to the image's scaled size, here without the pixel
        // conversion. For example, bounds (10, 20, 0, 50) with a scaled width of 3 give (10, 20,
        // 3, 50).
        RectangleF dstRect = new RectangleF(bounds.X, bounds.Y, bounds.Width > 0f ? bounds.Width : (float)imageSize.GetScaledWidth(), bounds.Height > 0f ? bounds.Height : (float)imageSize.GetScaledHeight());
        writer.WriteRectangle(StringDecoder2.GetString(1580252777), dstRect);
        writer.WriteAttribute(StringDecoder2.GetString(1580252798), StringDecoder2.GetString(1580252683));
        writer.WriteAttribute(StringDecoder2.GetString(1580252696), StringDecoder2.GetString(1580252683));
        // The transform attribute is written only when a matrix is supplied.
        if (srcRect != null)
        {
            writer.WriteMatrix(StringDecoder2.GetString(1580252708), srcRect);
        }

        writer.WriteAttribute(StringDecoder2.GetString(1580252724), GraphicsHelpers.TileModeName(repeatStyle));
        writer.EndElement();
    }

    private static void WriteSolidBrush(CharacterListFilter writer, IColorProvider brush)
    {
        writer.StartElement(StringDecoder2.GetString(1580252869));
        writer.WriteColor(StringDecoder2.GetString(1580723133), brush.FillColor());
        writer.EndElement();
    }

    private static void WriteLinearGradientBrush(CharacterListFilter writer, IBoundedElement brush)
    {
        writer.StartElement(StringDecoder2.GetString(1580252883));
        writer.WriteAttribute(StringDecoder2.GetString(1580252917), StringDecoder2.GetString(1580252683));
        // C# remainder keeps the sign of the dividend, so -90 % 360 is -90, and adding 360 gives
        // 270. This brings every angle into 0 to 360.
        float num = brush.__ncce87b14b079762048a6dd53() % 360f;
        if (num < 0f)
        {
            num += 360f;
        }

        string x1 = StringDecoder2.GetString(1580252807);
        string x2 = StringDecoder2.GetString(1580252822);
        // The angle picks which corners of the bounds become the start and end points. Within
        // 0.0001 of 0 or 360 runs along the top edge left to right. For example, 45 runs top-left
        // to bottom-right, 200 runs bottom-right to top-left, and 300 runs bottom-left to
        // top-right. A tiny negative angle that rounds to exactly 360 after the addition is also
        // caught by this first test.
        if (num < 0.0001f || Math.Abs(num - 360f) < 0.0001f)
        {
            writer.WriteFloatPair(x1, brush.GetBounds().X, brush.GetBounds().Y);
            writer.WriteFloatPair(x2, brush.GetBounds().Right, brush.GetBounds().Y);
        }
        else if (Math.Abs(num - 90f) < 0.0001f)
        {
            writer.WriteFloatPair(x1, brush.GetBounds().X, brush.GetBounds().Y);
            writer.WriteFloatPair(x2, brush.GetBounds().X, brush.GetBounds().Bottom);
        }
        else if (num < 90f)
        {
            writer.WriteFloatPair(x1, brush.GetBounds().X, brush.GetBounds().Y);
            writer.WriteFloatPair(x2, brush.GetBounds().Right, brush.GetBounds().Bottom);
        }
        else if (Math.Abs(num - 180f) < 0.0001f)
        {
            writer.WriteFloatPair(x1, brush.GetBounds().Right, brush.GetBounds().Y);
            writer.WriteFloatPair(x2, brush.GetBounds().X, brush.GetBounds().Y);
        }
        else if (num < 180f)
        {
            writer.WriteFloatPair(x1, brush.GetBounds().Right, brush.GetBounds().Y);
            writer.WriteFloatPair(x2, brush.GetBounds().X, brush.GetBounds().Bottom);
        }
        else if (Math.Abs(num - 270f) < 0.0001f)
        {
            writer.WriteFloatPair(x1, brush.GetBounds().Right, brush.GetBounds().Bottom);
            writer.WriteFloatPair(x2, brush.GetBounds().Right, brush.GetBounds().Y);
        }
        else if (num < 270f)
        {
            writer.WriteFloatPair(x1, brush.GetBounds().Right, brush.GetBounds().Bottom);
            writer.WriteFloatPair(x2, brush.GetBounds().X, brush.GetBounds().Y);
        }
        else if (num < 360f)
        {
            writer.WriteFloatPair(x1, brush.GetBounds().X, brush.GetBounds().Bottom);
            writer.WriteFloatPair(x2, brush.GetBounds().Right, brush.GetBounds().Y);
        }

        // TileFlipX writes one value for this attribute, and every other layout writes the other
        // value.
        if (brush.GetLayout() == TileMode.TileFlipX)
        {
            writer.WriteAttribute(StringDecoder2.GetString(1580252839), StringDecoder2.GetString(1580252848));
        }
        else
        {
            writer.WriteAttribute(StringDecoder2.GetString(1580252839), StringDecoder2.GetString(1580251462));
        }

        if (brush.GetRegion() != null)
        {
            writer.WriteMatrix(StringDecoder2.GetString(1580252708), brush.GetRegion());
        }

        // The stops sit in their own child element. That is why two EndElement calls close this
        // method: the first closes the stops, the second closes the gradient.
        writer.StartElement(StringDecoder2.GetString(1580251477));
        // Stops are written in the order GetPoints yields them, with each stop's GetWidth used as
        // its position.
        foreach (IColorSetting stop in brush.GetPoints())
        {
            WriteGradientStop(writer, stop.GetColor(), stop.GetWidth());
        }

        writer.EndElement();
        writer.EndElement();
    }

    /// <summary>
    /// Writes one stop as its own element, holding a colour and a float position.
    /// </summary>
    private static void WriteGradientStop(CharacterListFilter writer, Color color, float position)
    {
        writer.StartElement(StringDecoder2.GetString(1580251405));
        writer.WriteColor(StringDecoder2.GetString(1580723133), color);
        writer.WriteFloat(StringDecoder2.GetString(1580251422), position);
        writer.EndElement();
    }

    private static void WriteTextureBrush(CharacterListFilter writer, ResourceCacheBase resolver, IRasterImage texBrush)
    {
        // The texture source is transcoded using the cache's context. The resulting byte array and
        // bounds are passed to WriteImage unchanged.
        Tuple<byte[], RectangleF> transcoded = ImageTranscoder.TranscodeImage(resolver.GetContext(), texBrush.__necbf5daff9a843a08673119c());
        byte[] imageBytes = transcoded.Item1;
        RectangleF imageBounds = transcoded.Item2;
        // Clone is called on the region before the call, so a null region throws here rather than
        // skipping the transform as WriteImage would.
        WriteImage(writer, resolver, imageBytes, imageBounds, texBrush.GetLayout(), texBrush.GetRegion().Clone());
    }
}
