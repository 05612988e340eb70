/*
 * Plain mutable record of image header values: sizes, dimensions, resolutions, data offset and
 * length, bit depth, planes, compression and color count.
 */
using System;

internal sealed class ImageHeader
{
    public int Version;

    public long FileSize;

    public int HeaderSize;

    public long Width;

    public long Height;

    public long XResolution;

    public long YResolution;

    public long DataOffset;

    public long DataLength;

    public int BitsPerPixel;

    public int Planes;

    public int Compression;

    public int ColorCount;
}
