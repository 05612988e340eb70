/*
 * Pattern node holding encoded image bytes, a tile size and a transform, built from an image fill
 * or a hatch fill. The image-fill path keeps JPEG bytes as the fill encodes them and re-encodes
 * other kinds as PNG. Both paths then pass the bytes through ApplyTransparency. OnBeforeWrite
 * emits the pattern header entries and resources, and Write draws the image once into a
 * width-by-height rectangle.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

internal sealed class ScaledImageNode : DrawableBase
{
    private byte[] imageData;

    private int width;

    private int height;

    private bool smooth;

    private TransformMatrix4 transform;

    private int tileWidth;

    private int tileHeight;

    internal ScaledImageNode(GenerationContext generation, ImageFill2 fill)
        : base(generation)
    {
        // This image is used only for its kind and size, and the finally block disposes it even if
        // encoding throws.
        ManagedImage image = new ManagedImage(fill, true);
        try
        {
            if (image.GetImageKind() == ImageKind2.Jpeg)
            {
                imageData = fill.EncodeImage();
            }
            else
            {
                using MemoryStream destination = new MemoryStream();
                image.Save7(destination, ImageKind2.Png);
                imageData = UtilityHelpers.ReadAllBytes(destination);
            }
            imageData = ApplyTransparency(imageData);
            width = image.GetWidth();
            height = image.GetHeight();
            smooth = true;
            transform = fill.GetTransform();
            if (fill.GetWrapMode() == WrapMode.Clamp)
            {
                // A clamped fill gets a tile twice the larger of page size and image size.
                // Example: a 100x50 image on a 600x800 page gives a 1200x1600 tile.
                tileWidth = (int)(Math.Max(generation.GetHost().GetPageSize().GetWidth(), (float)width) * 2f);
                tileHeight = (int)(Math.Max(generation.GetHost().GetPageSize().GetHeight(), (float)height) * 2f);
            }
            else
            {
                // Other wrap modes tile at the image's own size.
                tileWidth = width;
                tileHeight = height;
            }
        }
        finally
        {
            image.Dispose();
        }
    }

    internal ScaledImageNode(GenerationContext generation, HatchFill hatch)
        : base(generation)
    {
        imageData = ApplyTransparency(GlyphBitmapCache.GetBitmap(hatch));
        // Hatch bitmaps use 8 for width, height and both tile dimensions.
        int size = (height = (tileHeight = (tileWidth = 8)));
        width = size;
    }

    private ScaledImageNode(ScaledImageNode source)
        : base(source.GetContext())
    {
        // Shares the source's byte array instead of copying it.
        imageData = source.imageData;
        width = source.width;
        height = source.height;
        smooth = source.smooth;
        transform = source.transform;
        tileWidth = source.tileWidth;
        tileHeight = source.tileHeight;
    }

    internal ScaledImageNode Normalize()
    {
        // Compares with == and returns this unchanged when the base transform matches the
        // session's current graphics transform. Otherwise it returns a copy under the same
        // context.
        if (GetBaseTransform() == context.GetSession().GetGraphicsState().GetTransform())
        {
            return this;
        }
        return new ScaledImageNode(this);
    }

    internal override void OnBeforeWrite(ContentWriter3 writer)
    {
        base.OnBeforeWrite(writer);
        writer.WriteNamedInt(StringDecoder2.GetString(1580246739), 1);
        writer.WriteNamedInt(StringDecoder2.GetString(1580246754), 3);
        writer.WriteNamedRectangle(StringDecoder2.GetString(1580293016), new RectangleF(0f, 0f, width, height));
        writer.WriteNamedInt(StringDecoder2.GetString(1580246668), tileWidth);
        writer.WriteNamedInt(StringDecoder2.GetString(1580246659), tileHeight);
        writer.WriteRaw(StringDecoder2.GetString(1580293026));
        writer.WriteDictionaryStart();
        Context.WriteResources(writer);
        writer.WriteDictionaryEnd();
        WriteTransform(writer);
    }

    public override void Write(ContentWriter3 writer)
    {
        Renderer.DrawImage(imageData, null, new RectangleF(0f, 0f, width, height), null, smooth, null);
        base.Write(writer);
    }

    protected override int GetSortIndex()
    {
        return 1;
    }

    protected override TransformMatrix4 GetTransform()
    {
        return transform;
    }

    private byte[] ApplyTransparency(byte[] data)
    {
        // Re-encodes only when replacement is enabled and a transparent color is set. Otherwise
        // the input array is returned as is.
        if (GetContext().GetSettings().GetReplaceTransparency() && GetContext().GetSettings().GetTransparentColor() != null)
        {
            using ManagedImage image = new ManagedImage(data);
            image.ReplaceTransparentColor(GetContext().GetSettings().GetTransparentColor());
            using MemoryStream destination = new MemoryStream();
            // The output keeps JPEG data as JPEG and writes every other kind as PNG.
            if (image.GetImageKind() == ImageKind2.Jpeg)
            {
                image.Save7(destination, ImageKind2.Jpeg);
            }
            else
            {
                image.Save7(destination, ImageKind2.Png);
            }
            return destination.ToArray();
        }
        return data;
    }
}
