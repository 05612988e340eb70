/// <summary>
/// Converts rows of three-byte pixels into palette indices packed several to a byte. Each pixel
/// becomes an ARGB value with full alpha, and the palette lookup maps it to an index. Indices above
/// maxColorIndex fall back to defaultColorIndex. Bits fill each output byte from startShift
/// downward in steps of bitsPerPixel.
/// </summary>
internal sealed class Argb32BitPacker : BitPackFilterBase
{
    protected override void PackBits(byte[] source, int sourceOffset, int length, int width, int height, byte[] target, int targetOffset, int targetStride, int startShift)
    {
        for (int row = 0; row < height; row++)
        {
            int sourceIndex = sourceOffset + sourceStride * row;
            int targetIndex = row * targetStride + targetOffset;
            int shift = startShift;
            for (int column = 0; column < width; column++)
            {
                byte red = source[sourceIndex++];
                byte green = source[sourceIndex++];
                byte blue = source[sourceIndex++];
                int color = -16777216 | red << 16 | green << 8 | blue;
                int index = PaletteLookup.FindIndex(color);
                if (index > maxColorIndex)
                {
                    index = defaultColorIndex;
                }
                byte bits = (byte)(index << shift);
                currentByte |= bits;
                shift -= bitsPerPixel;
                // The byte is stored once the shift drops below zero, for example after shifts 6,
                // 4, 2 and 0 at two bits per pixel, or at row end even if it is only partly
                // filled, so each row starts on a fresh target byte.
                if (shift < 0 || column + 1 == width)
                {
                    shift = firstShift;
                    target[targetIndex++] = currentByte;
                    currentByte = 0;
                }
            }
        }
    }
}
