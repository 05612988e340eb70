/// <summary>
/// Copies the first three bytes of every 4-byte source pixel into three consecutive destination
/// bytes, dropping the fourth; source rows step by cqqa and destination rows by dstStride. For
/// width 2, bytes 0–2 and 4–6 of a row become 6 output bytes.
/// </summary>
internal sealed class RgbaToRgbConverter : PixelConverter
{
    protected override void aciu(byte[] src, int srcOffset, int startX, int width, int height, byte[] dst, int dstOffset, int dstStride)
    {
        int destIndex;
        int row;
        int srcIndex;
        int column;
        int rowStart;
        for (row = 0; row < height; row++)
        {
            rowStart = srcOffset + cqqa * row;
            destIndex = row * dstStride + dstOffset;
            for (column = 0; column < width; column++)
            {
                srcIndex = column * 4 + rowStart;
                var first = src[srcIndex++];
                var second = src[srcIndex++];
                var third = src[srcIndex];
                dst[destIndex++] = first;
                dst[destIndex++] = second;
                dst[destIndex++] = third;
            }
        }
    }
}
