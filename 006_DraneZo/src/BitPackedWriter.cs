/*
 * Packs rows of three-byte colour pixels into palette indexes several bits wide, filling each
 * output byte from the high shift downward. pendingByte collects bits across pixels. It is written
 * and cleared whenever the shift runs out or a row ends, so each row starts on a fresh byte.
 */
using System.Resources;
using System.Runtime.CompilerServices;

internal sealed class BitPackedWriter : BitPackWriterBase
{
    private byte pendingByte;

    protected override void bfsc(byte[] source, int sourceOffset, int count, int width, int height, byte[] destination, int destinationOffset, int destinationStride, int initialShift)
    {
        for (int row = 0; row < height; row++)
        {
            int rowStart = sourceOffset + this.aylt * row;
            int targetIndex = row * destinationStride + destinationOffset;
            int shift = initialShift;
            int position = rowStart;
            for (int column = 0; column < width; column++)
            {
                int index = position;
                byte red = source[index++];
                byte green = source[index++];
                byte blue = source[index];
                int color = -16777216 | blue << 16 | green << 8 | red;
                int paletteIndex = ColorQuantizer.dckw(color);
                if (paletteIndex > this.bfrw)
                {
                    paletteIndex = this.aymd;
                }
                byte bits = (byte)(paletteIndex << shift);
                this.pendingByte |= bits;
                shift -= this.aylp;
                // Example: with an initial shift of 6 and aylp of 2, pixels land at shifts 6, 4, 2
                // and 0, and the byte is written after the fourth pixel.
                if (shift < 0 || column + 1 == width)
                {
                    shift = this.bfry;
                    destination[targetIndex++] = this.pendingByte;
                    this.pendingByte = 0;
                }
                position += this.bfsa;
            }
        }
    }
}
