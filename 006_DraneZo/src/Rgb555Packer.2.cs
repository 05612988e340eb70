/// <summary>
/// Turns 16-bit RGB555 pixels into palette indices and packs several indices into each destination
/// byte, highest bits first. Each pixel is widened to an opaque 0xAARRGGBB value and looked up
/// through epze. The index is shifted into the shared accumulator ddhq, which is written out and
/// cleared once the shift goes negative or the row ends.
/// </summary>
internal sealed class Rgb555Packer : twq
{
    protected override void PackRgb555(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride, int startShift)
    {
        for (int row = 0; row < height; row++)
        {
            int shift, x, rgb555, index;

            int rowStart = sourceOffset + cjnl * row;

            int dst = row * destinationStride + destinationOffset;

            shift = startShift;

            for (x = 0; x < width; x++)
            {
                int offset = x * epzh;
                rgb555 = source[rowStart + offset] | (source[rowStart + offset + 1] << 8);
                // Each 5-bit field is scaled back to 0–255 by 255/31 and rounded, so 31 becomes
                // 255 and 16 becomes 132.
                int red = (int)(8.225806451612904 * (((rgb555 & 0x7c00) >> 10) & 0x1f) + 0.5);
                int green = (int)(8.225806451612904 * (((rgb555 & 0x3e0) >> 5) & 0x1f) + 0.5);
                int blue = (int)(8.225806451612904 * (((rgb555) & 0x1f) & 0x1f) + 0.5);
                int currPix = unchecked((int)0xff000000) | (red << 16) | (green << 8) | blue; //255 << 24
                index = epze.__n4502bd57a9e45c574d4f9bd0(currPix);
                if (index > epzd) index = cjnv;
                byte bits = (byte)(index << shift);
                ddhq |= bits;
                shift -= cjnh;
                // Flushing at the row end writes a partly filled last byte and leaves ddhq at 0,
                // so no bits carry into the next row.
                if ((shift < 0) || (x + 1 == width))
                {
                    shift = epzf;
                    destination[dst++] = ddhq;
                    ddhq = 0;
                }

            }
        }
    }
}
