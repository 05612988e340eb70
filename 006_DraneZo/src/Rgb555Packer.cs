/// <summary>
/// Packs four-byte pixels into two-byte 15-bit colors, using the first three bytes and skipping the
/// fourth. Each byte is divided by 255/31 and rounded, so 255 gives 31 and 128 gives 16. The first
/// byte lands in bits 0–4, the second in 5–9 and the third in 10–14, and the result is written low
/// byte first.
/// </summary>
internal sealed class Rgb555Packer : PixelConverterBase
{
    protected override void ConvertPixels(byte[] source, 
        int sourceOffset, 
        int sourceLength, 
        int width, 
        int height, 
        byte[] target, 
        int targetOffset, 
        int targetStride)
    {
        for (int row = 0; row < height; row++)
        {
            int sourceIndex, targetIndex, column, packed;
            int rowStart = sourceOffset + SourceStride * row;
            targetIndex = row * targetStride + targetOffset;
            for (column = 0; column < width; column++)
            {
                sourceIndex = column * 4 + rowStart;
                byte first = source[sourceIndex++];
                byte second = source[sourceIndex++];
                byte third = source[sourceIndex];
                packed = (31 & (int)(first / 8.225806451612904 + 0.5)) | (31 & (int)
               (second / 8.225806451612904 + 0.5)) << 5 | (31 & (int)(third / 8.225806451612904 + 0.5)) << 
                10;
                target[targetIndex++] = (byte
               )packed;
                target[targetIndex++] = (byte)((packed & 65280) >> 8);
            }
        }
    }
}
