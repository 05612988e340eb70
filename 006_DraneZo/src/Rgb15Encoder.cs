/// <summary>
/// Packs 4-byte source pixels into 2-byte 15-bit values. Each of the first three bytes is scaled
/// from 0–255 to 0–31 by dividing by 255/31 and rounding, the fourth byte is ignored, and each
/// result is written low byte first.
/// </summary>
internal sealed class Rgb15Encoder : ConverterBase
{
    protected override void EncodeBlocks(byte[] source, int sourceOffset, int format, int width, int height, byte[] target, int targetOffset, int targetStride) {
        for (int row = 0; row < height; row++)
        {
            int rowStart = sourceOffset + bffa * row;
            int targetIndex = row * targetStride + targetOffset;
            for (int column = 0; column < width; column++)
            {
                int index = column * 4 + rowStart;
                byte first = source[index++];
                byte second = source[index++];
                byte third = source[index];
                // Example: 128 gives 15.56 + 0.5, truncated to 16, and 255 gives 31. The first
                // byte fills bits 0–4 and the third bits 10–14, so bit 15 is always 0.
                int packed = (31 & (int)(first / 8.225806451612904 + 0.5)) | ((31 & (int)(second / 8.225806451612904 + 0.5)) << 5) | ((31 & (int)(third / 8.225806451612904 + 0.5)) << 10);
                target[targetIndex++] = (byte)packed;
                target[targetIndex++] = (byte)((packed & 65280) >> 8);
            }
        }
    }
}
