/*
 * Image header fields: width, height, data offset and length, checksum, an int palette and a list
 * of row offsets.
 */
using System.Collections.Generic;

internal sealed class ImageHeader
{
    public int Width;
    public long Offset;
    public int Height;
    public List<int> RowOffsets;
    public int[] Palette;
    public long DataLength;
    public long Checksum;
}
