internal sealed partial class PixelBitPacker : BitPackWriterBase
{
    /// <summary>
    /// Packs each row of two-byte pixels into palette indices. Each pixel's 5-bit fields are
    /// widened to an opaque ARGB color, and ColorQuantizer.dckw picks its index. Indices are ORed
    /// into fvbt starting at bit startShift and moving down aylp bits per pixel.
    /// </summary>
    protected override void bfsc(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride, int startShift)
    {
        for (int row = 0; row < height; row++)
        {
            int shift, column, pixel, colorIndex;
            int rowStart = sourceOffset + aylt * row;
            int destinationIndex = row * destinationStride + destinationOffset;
            shift = startShift;
            for (column = 0; column < width; column++)
            {
                int pixelOffset = column * bfsa;
                // Pixels are little-endian, so the first byte is the low half.
                pixel = source[rowStart + pixelOffset] | source[rowStart + pixelOffset + 1] << 8;
                // 8.225806451612904 is 255/31, so a 5-bit field of 31 becomes (int)(255 + 0.5) =
                // 255, and 0 stays 0.
                int red = (int)(8.225806451612904 * ((pixel & 31744) >> 10) + 0.5);
                int green = (int)(8.225806451612904 * ((pixel & 992) >> 5) + 0.5);
                int blue = (int)(8.225806451612904 * (pixel & 31) + 0.5);
                int argb = -16777216 | red << 16 | green << 8 | blue;
                colorIndex = ColorQuantizer.dckw(argb);
                // Any index above bfrw is replaced by aymd.
                if (colorIndex > bfrw) colorIndex = aymd;
                byte bits = (byte)(colorIndex << shift);
                fvbt |= bits;
                shift -= aylp;
                // A byte is written when the shift drops below 0 or the row ends. Every row
                // therefore ends on a whole byte and starts with fvbt at zero, and each later byte
                // restarts at bfry.
                if (shift < 0 || column + 1 == width)
                {
                    shift = bfry;
                    destination[destinationIndex++] = fvbt;
                    fvbt = 0;
                }
            }
        }
    }
}
