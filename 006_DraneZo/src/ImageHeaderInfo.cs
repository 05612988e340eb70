/*
 * Records an image header as public mutable fields, with 64-bit offsets, lengths, checksum and
 * timestamp alongside 32-bit version, flags, dimensions, bit depth and color type, and performs no
 * validation.
 */
using System;

internal sealed class ImageHeaderInfo
{
    public int Version;
    public long Offset;
    public int Flags;
    public long Length;
    public long DataStart;
    public long DataEnd;
    public long Checksum;
    public long Timestamp;
    public long Reserved;
    public int Width;
    public int Height;
    public int BitDepth;
    public int ColorType;
}
