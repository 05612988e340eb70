/*
 * Builds an image pattern brush from a raster image. The constructor keeps JPEG bytes as they are
 * and re-encodes any other format as PNG. It may then flatten the result onto the host background
 * color, and it records the pixel size, the region transform and the tile step. OnPrepare writes
 * the pattern entries, the state block and the transform in a fixed order. Render draws the stored
 * bytes at their pixel size and then defers to the base.
 */
using System;
using System.Drawing;
using System.IO;

internal sealed class ImageBrush : BrushBase
{
    private byte[] imageData;

    private int width;

    private int height;

    private bool interpolate;

    private IPathBuilder4 transform;

    private int tileWidth;

    private int tileHeight;

    internal ImageBrush(RenderContext4 context, IRasterImage image)
        : base(context)
    {
        using (IBitmapContext bitmap = layoutHost.GetOptions().CreateBitmap(image))
        {
            using (IImageDecoder2 decoder = layoutHost.GetOptions().CreateDecoder(image.GetData()))
            {
                // JPEG input keeps its original bytes; every other format is re-encoded from the
                // bitmap as PNG at quality 100.
                if (decoder.GetHeader() == ImageFormat3.Jpeg)
                {
                    imageData = image.GetData();
                }
                else
                {
                    MemoryStream stream = new MemoryStream();
                    bitmap.Serialize(stream, ImageFormat3.Png, 100);
                    imageData = DataHelpers.ReadAllBytes(stream);
                }
                // This runs after the format choice, so flattening sees the final bytes, while
                // width and height still come from the source bitmap.
                imageData = ApplyBackground(imageData);
                width = bitmap.GetWidth();
                height = bitmap.GetHeight();
                interpolate = true;
                transform = ((IGraphicsFactory)layoutHost.GetOptions()).MultiplyMatrix(image.GetRegion());
                // Clamp spaces tiles at twice the larger of page and image size: a 600-wide page
                // with a 200-wide image gives a step of 1200. Other layouts step by the image
                // size, so copies sit side by side.
                if (image.GetLayout() == TileMode.Clamp)
                {
                    tileWidth = (int)(Math.Max(context.GetFactory().GetPageSize().GetWidth(), width) * 2f);
                    tileHeight = (int)(Math.Max(context.GetFactory().GetPageSize().GetHeight(), height) * 2f);
                }
                else
                {
                    tileWidth = width;
                    tileHeight = height;
                }
            }
        }
    }

    internal override void OnPrepare(StreamTableWriter writer)
    {
        base.OnPrepare(writer);
        // Entry names come from StringDecoder2. The entries are two fixed integers, the image's
        // bounding box at pixel size, and the two tile steps.
        writer.WriteNameInteger(StringDecoder2.GetString(1580246739), 1);
        writer.WriteNameInteger(StringDecoder2.GetString(1580246754), 3);
        writer.WriteNameRectangle(StringDecoder2.GetString(1580293016), new RectangleF(0f, 0f, width, height));
        writer.WriteNameInteger(StringDecoder2.GetString(1580246668), tileWidth);
        writer.WriteNameInteger(StringDecoder2.GetString(1580246659), tileHeight);
        writer.WriteRaw(StringDecoder2.GetString(1580293026));
        // The State.Write output sits between WriteBeginEntry and WriteEndArray, and the transform
        // is written only after it.
        writer.WriteBeginEntry();
        State.Write(writer);
        writer.WriteEndArray();
        WriteTransform(writer);
    }

    public override void Render(StreamTableWriter writer)
    {
        Painter.DrawImage(imageData, new RectangleF(0f, 0f, width, height), interpolate);
        base.Render(writer);
    }

    protected override int GetPaintValue()
    {
        return 1;
    }

    protected override IPathBuilder4 GetTransform()
    {
        return transform;
    }

    private byte[] ApplyBackground(byte[] data)
    {
        // Without a host background color, the bytes are returned unchanged.
        if (!GetLayoutHost().GetHost().HasBackgroundColor())
        {
            GetLayoutHost().GetHost().GetBackgroundColor();
        }
        else
        {
            using (IBitmapContext bitmap = layoutHost.GetOptions().CreateBitmap(data))
            {
                bitmap.Clear(GetLayoutHost().GetHost().GetBackgroundColor());
                using (MemoryStream stream = new MemoryStream())
                {
                    using (IImageDecoder2 decoder = layoutHost.GetOptions().CreateDecoder(data))
                    {
                        // The re-encoded output keeps the input's family: JPEG stays JPEG, and
                        // everything else becomes PNG.
                        if (decoder.GetHeader() == ImageFormat3.Jpeg)
                        {
                            bitmap.Serialize(stream, ImageFormat3.Jpeg, 100);
                        }
                        else
                        {
                            bitmap.Serialize(stream, ImageFormat3.Png, 100);
                        }
                    }
                    data = stream.ToArray();
                }
            }
        }
        return data;
    }
}
