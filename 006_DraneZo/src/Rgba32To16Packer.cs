/// <summary>
/// Packs four-byte pixels into two-byte values, keeping only the first three bytes of each pixel
/// and scaling each to five bits. The first byte fills bits 0–4, the second bits 5–9 and the third
/// bits 10–14, and the low byte is written first.
/// </summary>
internal sealed class Rgba32To16Packer : PixelConverter
{
    protected override void PackPixels(byte[] source, int sourceOffset, int length, int width, int height, byte[] target, int targetOffset, int targetStride)
    {
        for (int row = 0; row < height; row++)
        {
            int sourceIndex, targetIndex, column, packed;
            int rowStart = sourceOffset + sourceStride * row;
            targetIndex = row * targetStride + targetOffset;
            for (column = 0; column < width; column++)
            {
                sourceIndex = column * 4 + rowStart;
                byte first = source[sourceIndex++];
                byte second = source[sourceIndex++];
                byte third = source[sourceIndex];
                // Dividing by 255/31 and adding 0.5 rounds to the nearest step: 255 gives 31, and
                // 128 gives 16.
                packed = 31 & (int)(first / 8.225806451612904 + 0.5) | (31 & (int)(second / 8.225806451612904 + 0.5)) << 5 | (31 & (int)(third / 8.225806451612904 + 0.5)) << 10;
                target[targetIndex++] = (byte)(packed & 255);
                target[targetIndex++] = (byte)((packed & 65280) >> 8);
            }
        }
    }
}
