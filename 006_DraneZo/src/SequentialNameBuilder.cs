/*
 * Builds sequential file names for images. A per-instance counter supplies the number, and the
 * extension comes from a format chosen by source kind. For raster data the format is detected from
 * the bytes.
 */
using System;

internal sealed class SequentialNameBuilder
{
    internal enum SourceKind
    {
        Raster = 0,
        Emf = 1,
        Wmf = 2
    }

    /// <summary>
    /// The counter starts at 1 and belongs to this instance, so the first name uses 1 and the next
    /// uses 2.
    /// </summary>
    private int counter = 1;

    public SequentialNameBuilder()
    {
    }

    internal String NextName()
    {
        // The post-increment returns the current value and then advances the counter.
        int current = counter++;
        return StringTable5.Lookup(-844737651) + current.ToString(StringTable5.Lookup(-844737086));
    }

    public ImageFormat2 ResolveFormat(byte[] data, SourceKind kind)
    {
        switch (kind)
        {
            // Emf and Wmf are taken from the kind alone, and the data is not inspected.
            case SourceKind.Emf:
                return ImageFormat2.Emf;
            case SourceKind.Wmf:
                return ImageFormat2.Wmf;
            case SourceKind.Raster:
                switch (ImageCodec.DetectFormat(data))
                {
                    case ImageKind.Png:
                        return ImageFormat2.Png;
                    case ImageKind.Jpeg:
                        return ImageFormat2.Jpeg;
                    case ImageKind.Bmp:
                        return ImageFormat2.Bmp;
                    case ImageKind.Gif:
                        return ImageFormat2.Gif;
                    case ImageKind.Tiff:
                        return ImageFormat2.Tiff;
                }
                // A raster image that is not PNG, JPEG, BMP, GIF or TIFF falls through to the
                // exception.
                break;
        }
        throw new InvalidOperationException(StringTable5.Lookup(-844737646));
    }

    public String BuildFileName(byte[] data, SourceKind kind, out ImageFormat2 format)
    {
        // The format is resolved before NextName runs, so a detection failure throws without
        // consuming a counter value.
        format = ResolveFormat(data, kind);
        return NextName() + FormatHelper.gugf(format);
    }
}
