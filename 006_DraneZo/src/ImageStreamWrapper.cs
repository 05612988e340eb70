/*
 * Pairs a CCITT encoder with the parameters that describe it. Filter wraps the output stream in a
 * BlockEncodingStream, using Ccitt3 for the Ccitt3 style and Ccitt4 otherwise, and passes the
 * vertical DPI and the pixel width. Apply writes the matching entries, which include a K value,
 * the width and the height.
 */
using System;
using System.IO;

internal sealed class ImageStreamWrapper : StreamFilter5
{
    private readonly MarkerStyle style;
    private readonly PixelRect dimensions;

    internal ImageStreamWrapper(MarkerStyle style, PixelRect dimensions)
    {
        this.style = style;
        this.dimensions = dimensions;
    }

    internal override Stream Filter(Stream stream)
    {
        CompressionMethod2 method = style == MarkerStyle.Ccitt3 ? CompressionMethod2.Ccitt3 : CompressionMethod2.Ccitt4;
        return new BlockEncodingStream(stream, method, (float)dimensions.GetDpiY(), dimensions.GetWidth());
    }

    internal override void Apply(StreamTableWriter writer)
    {
        writer.WriteEntry(StringDecoder2.GetString(1580291004), StringDecoder2.GetString(1580290994));
        writer.WriteToken(StringDecoder2.GetString(1580290648));
        writer.WriteEntry(StringDecoder2.GetString(1580290662), GetKValue());
        writer.WriteEntry(StringDecoder2.GetString(1580290681), dimensions.GetWidth());
        writer.WriteEntry(StringDecoder2.GetString(1580290574), dimensions.GetHeight());
        writer.WriteToken(StringDecoder2.GetString(1580290562));
    }

    /// <summary>
    /// Returns 0 for Ccitt3 and -1 for Ccitt4, and throws for any other style. Apply therefore
    /// works only with those two styles, whereas Filter falls back to Ccitt4.
    /// </summary>
    private int GetKValue()
    {
        if (style == MarkerStyle.Ccitt3)
        {
            return 0;
        }
        if (style == MarkerStyle.Ccitt4)
        {
            return -1;
        }
        throw new InvalidOperationException(StringDecoder2.GetString(1580290581));
    }
}
